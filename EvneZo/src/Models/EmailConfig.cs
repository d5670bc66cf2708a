/*
 * Holds SMTP account settings and template names. Fields marked ObservableProperty get generated
 * properties that notify on change: Email, SmtpHost, SmtpPort, SmtpUsername, UseSSL and StartTls.
 * The other members are plain auto-properties.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace EvneZo.Models
{
    public sealed partial class EmailConfig : ObservableObject
    {
        [ObservableProperty]
        private string email;

        public int Id { get; set; }
        public string Name { get; set; }
        public string EmailAccount { get; set; }
        public string TemplateSAFT { get; set; }
        public string TemplateDocument { get; set; }
        public string SmtpPassword { get; set; }


        [ObservableProperty]
        private string smtpHost;

        [ObservableProperty]
        private int smtpPort;

        [ObservableProperty]
        private string smtpUsername;

        [ObservableProperty]
        private bool useSSL;

        [ObservableProperty]
        private bool startTls;

        public string SystemDefaultCredentials { get; set; }



        /// <summary>
        /// IsValid requires a non-blank Email, SmtpHost, SmtpUsername and SmtpPassword and a port
        /// above zero. For example, port 0 fails. UseSSL, StartTls and the templates are not
        /// checked.
        /// </summary>
        public bool IsValid()
        {
            return
                !string.IsNullOrWhiteSpace(Email) &&
                !string.IsNullOrWhiteSpace(SmtpHost) &&
                !string.IsNullOrWhiteSpace(SmtpUsername) &&
                !string.IsNullOrWhiteSpace(SmtpPassword) &&
                SmtpPort > 0;
        }


    }

}
