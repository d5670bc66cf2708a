/*
 * Pairs a success flag with a message text.
 */
namespace EvneZo.Services
{
	public class ServerMessage
	{
		public bool Success { get; set; }

		public string Message { get; set; }
	}
}
