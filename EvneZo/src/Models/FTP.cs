/*
 * Holds one FTP account: its id, username, password and URL.
 */
namespace EvneZo.Models
{
    public sealed class FTP
    {
        public int Id { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string URL { get; set; }
    }
}
