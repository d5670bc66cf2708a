/*
 * Plain success flag with a message, returned by IDocumentSignSAFE.ParseOauthResult.
 */
namespace EvneZo.SAFE.Models;

public class MessageResult
{
	public bool Success { get; set; }
	public string Message { get; set; }
}
