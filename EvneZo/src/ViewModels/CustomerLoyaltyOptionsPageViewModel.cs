using CommunityToolkit.Mvvm.Input;
using EvneZo.MVVM;
using EvneZo.Models;
using System;
using System.Threading.Tasks;

namespace EvneZo.ViewModels
{
    /// <summary>
    /// Customer loyalty options page ViewModel
    /// </summary>
    public sealed class CustomerLoyaltyOptionsPageViewModel : BasePageViewModel
    {
        #region Members

        /// <summary>
        /// Both option sets are loaded in OnInit and saved together by the save command.
        /// </summary>
        private LoyaltyOptions options;
        private LoyaltyAppOptions appOptions;

        /// <summary>
        /// Set by a failed validation and cleared at the start of each save attempt.
        /// </summary>
        private string message;

        #endregion Members

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CustomerLoyaltyOptionsPageViewModel()
        {
            // Create the commands
            this.SaveCommand = new(OnSave);
            // Cancel saves nothing and returns to the initial page straight away.
            this.CancelCommand = new(OnCancel);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The options.
        /// </summary>
        public LoyaltyOptions Options
        {
            get { return options; }
            set
            {
                SetProperty(ref options, value);
            }
        }

        /// <summary>
        /// The app options.
        /// </summary>
        public LoyaltyAppOptions AppOptions
        {
            get { return appOptions; }
            set
            {
                SetProperty(ref appOptions, value);
            }
        }

        /// <summary>
        /// The validation message.
        /// </summary>
        public string Message
        {
            get { return message; }
            set
            {
                SetProperty(ref message, value);
            }
        }

        /// <summary>
        /// Called to save the options.
        /// </summary>
        public AsyncRelayCommand SaveCommand { get; }
        private async Task OnSave()
        {
            // OnUpdate acts as a re-entry guard, so a second save started while one is still
            // running is dropped.
            if (OnUpdate) { return; }
            this.Message = string.Empty;
            // The flag is set before validation, so every early return has to clear it again or
            // later saves stay blocked.
            this.OnUpdate = true;

            // Checks if the expiration months is not zero
            if (this.Options.ValidPointsInMonths == 0)
            {
                // Resets
                this.OnUpdate = false;
                // Informs, if a error has occurred
                this.Message = "A validade dos pontos deve ser maior do que zero.";
                // On this path nothing is saved and the page stays open to show the message.
                return;
            }

            // Both saves run off the UI thread, options first and app options second; if the first
            // throws, the second is not reached.
            await Task.Run(() =>
            {
                // Saves the options
                DatabaseRepository.SaveLoyaltyOptions(this.Options);
                DatabaseRepository.SaveLoyaltyAppOptions(this.AppOptions);
            });

            // Goes back to initial page
            this.Navigate<CustomerLoyaltyInitialPageViewModel>(new CustomerLoyaltyInitialPageViewModel());
        }

        /// <summary>
        /// Called to cancel.
        /// </summary>
        public RelayCommand CancelCommand { get; }
        private void OnCancel()
        {
            // Goes back to initial page
            this.Navigate<CustomerLoyaltyInitialPageViewModel>(new CustomerLoyaltyInitialPageViewModel());
        }

        #endregion Commands

        #region Methods

        public override void OnInit(object data)
        {
            // Reads run synchronously on the calling thread, and the save command later uses the
            // objects returned here.
            this.Options = DatabaseRepository.GetLoyaltyOptions();
            this.AppOptions = DatabaseRepository.GetLoyaltyAppOptions();
        }

        #endregion Methods
    }
}
