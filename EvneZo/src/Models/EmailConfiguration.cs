/*
 * Holds SMTP connection settings: host, port, the SSL and StartTls flags, and a Docs string.
 */
namespace EvneZo.Models
{
    public sealed class EmailConfiguration
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public bool SSL { get; set; }
        public bool StartTls { get; set; }

        public string Docs { get; set; }
    }

}
