using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Edits the SMTP account the app sends mail with (SAF-T, documents), can send a test mail with
    /// it, and saves it through the repository, which stores the account fields encrypted.
    /// </summary>
    public sealed class DialogMailCredentialsViewModel : BaseDialogViewModel
    {
        private EmailConfig mailCredentials;
        private string message;

        public DialogMailCredentialsViewModel()
        {
            TestCommand = new AsyncRelayCommand(OnTest);
        }

        public EmailConfig MailCredentials
        {
            get => mailCredentials;
            set => SetProperty(ref mailCredentials, value);
        }

        public string Message
        {
            get => message;
            set => SetProperty(ref message, value);
        }

        /// <summary>
        /// With no stored account a new one starts on port 587 with STARTTLS.
        /// </summary>
        public void Init(EmailConfig mailCredentials)
        {
            MailCredentials = mailCredentials ?? new EmailConfig { SmtpPort = 587, StartTls = true };
            Message = null;
        }

        /// <summary>
        /// Returns the first broken rule, or null: a valid sender address and a complete SMTP
        /// account (host, port above zero, user name and password).
        /// </summary>
        public string Validate()
        {
            if (string.IsNullOrWhiteSpace(MailCredentials.Email) || !DatabaseRepository.ValidateEmail(MailCredentials.Email.Trim()))
                return "Indique um email válido";
            if (!MailCredentials.IsValid())
                return AppResources.MailCredentialsMissingDefinitions;
            return null;
        }

        public AsyncRelayCommand TestCommand { get; }
        private async Task OnTest()
        {
            Message = Validate();
            if (Message != null)
                return;
            try
            {
                await EmailService.TestEmailAsync(MailCredentials);
                Message = AppResources.EmailSendOk;
            }
            catch (Exception ex)
            {
                LoggerService.LogException(ex);
                Message = ex.Message;
            }
        }

        protected override async Task OnSaveDialogAsync()
        {
            Message = Validate();
            if (Message != null)
                return;

            MailCredentials.Email = MailCredentials.Email.Trim();
            // The reply-to account defaults to the sender address.
            if (string.IsNullOrWhiteSpace(MailCredentials.EmailAccount))
                MailCredentials.EmailAccount = MailCredentials.Email;
            DatabaseRepository.UpdateMailCredentials(MailCredentials);
            await base.OnSaveDialogAsync();
        }
    }
}
