using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvneZo.Models;
using EvneZo.MVVM;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Composes a mail: the recipient and an optional copy are picked from the address book,
    /// subject and text start from the caller's and can be replaced by a stored template. After
    /// the dialog closes, SelectContact is the recipient, or null when the user cancelled.
    /// </summary>
    public sealed class DialogMailMessageViewModel : BaseDialogViewModel
    {
        private string subject;
        private string message;
        private string from;
        private string replyTo;
        private MailContacts selectContact;
        private MailContacts selectCCContact;
        private string selectTemplate;
        private string errorMessage;

        public IList<MailContacts> Contacts { get; private set; }

        public IList<MailTemplate> Templates { get; private set; }

        public string Subject
        {
            get => subject;
            set => SetProperty(ref subject, value);
        }

        public string Message
        {
            get => message;
            set => SetProperty(ref message, value);
        }

        public string From
        {
            get => from;
            set => SetProperty(ref from, value);
        }

        public string ReplyTo
        {
            get => replyTo;
            set => SetProperty(ref replyTo, value);
        }

        public MailContacts SelectContact
        {
            get => selectContact;
            set => SetProperty(ref selectContact, value);
        }

        public MailContacts SelectCCContact
        {
            get => selectCCContact;
            set => SetProperty(ref selectCCContact, value);
        }

        /// <summary>
        /// The text of the chosen template; choosing one replaces the message with it.
        /// </summary>
        public string SelectTemplate
        {
            get => selectTemplate;
            set
            {
                if (SetProperty(ref selectTemplate, value) && !string.IsNullOrWhiteSpace(value))
                    Message = value;
            }
        }

        public string ErrorMessage
        {
            get => errorMessage;
            set => SetProperty(ref errorMessage, value);
        }

        public void Init(string subject, string message, string from, string replyTo)
        {
            Subject = subject;
            Message = message;
            From = from;
            ReplyTo = replyTo;
            Contacts = (DatabaseRepository.GetMailContacts() ?? Enumerable.Empty<MailContacts>()).ToList();
            Templates = (DatabaseRepository.GetMailTemplates() ?? Enumerable.Empty<MailTemplate>()).ToList();
            // With a single contact it is already the recipient.
            SelectContact = Contacts.Count == 1 ? Contacts[0] : null;
            SelectCCContact = null;
            ErrorMessage = null;
        }

        /// <summary>
        /// A recipient with an email is required, and the copy must go to someone else.
        /// </summary>
        protected override Task OnSaveDialogAsync()
        {
            if (string.IsNullOrWhiteSpace(SelectContact?.Email))
            {
                ErrorMessage = "Escolha o destinatário";
                return Task.CompletedTask;
            }
            if (SelectCCContact != null && string.Equals(SelectCCContact.Email, SelectContact.Email, System.StringComparison.OrdinalIgnoreCase))
                SelectCCContact = null;
            return base.OnSaveDialogAsync();
        }

        protected override void OnCancelDialog()
        {
            SelectContact = null;
            base.OnCancelDialog();
        }

        protected override void OnCloseDialog()
        {
            SelectContact = null;
            base.OnCloseDialog();
        }
    }
}
