using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Models;
using EvneZo.MVVM;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Keeps the address book the SAF-T mail picks its recipients from. Saving replaces the stored
    /// contacts with the list shown.
    /// </summary>
    public sealed class DialogMailContactsViewModel : BaseDialogViewModel
    {
        private MailContacts selectedContact;
        private string message;

        public DialogMailContactsViewModel()
        {
            AddContactCommand = new RelayCommand(OnAddContact);
            DeleteContactCommand = new RelayCommand(OnDeleteContact);
        }

        public ObservableCollection<MailContacts> Contacts { get; } = new ObservableCollection<MailContacts>();

        public MailContacts SelectedContact
        {
            get => selectedContact;
            set => SetProperty(ref selectedContact, value);
        }

        public string Message
        {
            get => message;
            set => SetProperty(ref message, value);
        }

        public void Init()
        {
            Contacts.Clear();
            foreach (var contact in DatabaseRepository.GetMailContacts() ?? Enumerable.Empty<MailContacts>())
                Contacts.Add(contact);
            SelectedContact = Contacts.FirstOrDefault();
            Message = null;
        }

        public RelayCommand AddContactCommand { get; }
        private void OnAddContact()
        {
            var contact = new MailContacts();
            Contacts.Add(contact);
            SelectedContact = contact;
        }

        public RelayCommand DeleteContactCommand { get; }
        private void OnDeleteContact()
        {
            if (SelectedContact == null)
                return;
            Contacts.Remove(SelectedContact);
            SelectedContact = Contacts.FirstOrDefault();
        }

        /// <summary>
        /// Returns the first broken rule, or null: every contact needs a name and a valid email,
        /// and no email appears twice.
        /// </summary>
        public string Validate()
        {
            foreach (var contact in Contacts)
            {
                if (string.IsNullOrWhiteSpace(contact.Name))
                    return "Indique o nome de todos os contactos";
                if (string.IsNullOrWhiteSpace(contact.Email) || !DatabaseRepository.ValidateEmail(contact.Email.Trim()))
                    return $"O email de {contact.Name} não é válido";
            }
            var repeated = Contacts.GroupBy(c => c.Email.Trim().ToLowerInvariant()).FirstOrDefault(g => g.Count() > 1);
            if (repeated != null)
                return $"O email {repeated.Key} está repetido";
            return null;
        }

        protected override async Task OnSaveDialogAsync()
        {
            Message = Validate();
            if (Message != null)
                return;

            foreach (var contact in Contacts)
            {
                contact.Name = contact.Name.Trim();
                contact.Email = contact.Email.Trim();
            }
            // The repository writes ids and the encrypted values back onto these objects, so the
            // list is not shown again after saving.
            DatabaseRepository.UpdateMailContacts(Contacts.ToList());
            await base.OnSaveDialogAsync();
        }
    }
}
