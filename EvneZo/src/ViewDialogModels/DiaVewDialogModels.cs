/*
 * Dialog view models for editing a user's properties and module permissions, and for managing
 * vehicles and their shared category lists. The user dialog turns a stored list of denied modules
 * into one on/off toggle per module. On save it writes back the user, the picture and a new denied
 * list built from the toggles that are off, and refreshes the cache when the edited user is the
 * one signed in. The vehicle categories dialog edits brands, models, fuels and colours as one
 * multi-line text each. The vehicle edit dialog splits those same texts into sorted pick lists and
 * reloads them after showing the categories dialog.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvneZo.ViewDialogModels
{
    public sealed partial class DialogUserPropertiesViewModel : BaseDialogViewModel
    {
        #region Fields

        /// <summary>
        /// Denied modules loaded for the user in Init; HavePermission reads it to set each toggle's
        /// starting state, and save builds a new list instead of changing this one.
        /// </summary>
        private IEnumerable<UserDeniedModule> userDeniedModules;

        [ObservableProperty]
        private User user;

        /// <summary>
        /// The generated Modules property holds the toggles whose IsOn values OnSaveDialogAsync
        /// turns into the denied list.
        /// </summary>
        [ObservableProperty]
        private IEnumerable<ModuleSelection> modules;

        [ObservableProperty]
        private ModuleSelection module;

        #endregion

        #region Public Methods

        /// <summary>
        /// Must run before a save, because OnSaveDialogAsync enumerates Modules, which stays null
        /// until this runs; each toggle starts on unless its module is in the user's denied list.
        /// </summary>
        public void Init(User user)
        {
            User = user;
            userDeniedModules = DatabaseRepository.GetUserDeniedModules(user.UserId);
            var mods = new[]
            {
                new ModuleSelection() { IsOn = HavePermission(AppModule.POS), Module = AppModule.POS, Name = AppResources.POS },
                new ModuleSelection() { IsOn = HavePermission(AppModule.OpenCloseCashDesk), Module = AppModule.OpenCloseCashDesk, Name = AppResources.OpenCloseCashDesk },
                new ModuleSelection() { IsOn = HavePermission(AppModule.SyncWithServer), Module= AppModule.SyncWithServer, Name = AppResources.SyncWithServer },
                new ModuleSelection() { IsOn = HavePermission(AppModule.Admin), Module = AppModule.Admin, Name = AppResources.Admin },
                new ModuleSelection() { IsOn = HavePermission(AppModule.DatabaseConfiguration), Module = AppModule.DatabaseConfiguration, Name= AppResources.DatabaseConfiguration },
                new ModuleSelection() { IsOn = HavePermission(AppModule.AppConfiguration), Module = AppModule.AppConfiguration, Name = AppResources.AppConfiguration },
                new ModuleSelection() { IsOn = HavePermission(AppModule.Tables), Module = AppModule.Tables, Name = AppResources.Tables },
                new ModuleSelection() { IsOn = HavePermission(AppModule.ListTables), Module = AppModule.ListTables, Name = AppResources.ListTables },
                new ModuleSelection() { IsOn = HavePermission(AppModule.ListDocuments), Module = AppModule.ListDocuments, Name = AppResources.ListDocuments },
                new ModuleSelection() { IsOn = HavePermission(AppModule.Purchases), Module = AppModule.Purchases, Name = AppResources.Purchases },
                new ModuleSelection() { IsOn = HavePermission(AppModule.ListProducts), Module = AppModule.ListProducts, Name = AppResources.ListProducts },
                new ModuleSelection() { IsOn = HavePermission(AppModule.ListCustomers), Module = AppModule.ListCustomers, Name = AppResources.ListCustomers },
                new ModuleSelection() { IsOn = HavePermission(AppModule.ListUsers), Module = AppModule.ListUsers, Name = AppResources.ListUsers },
                new ModuleSelection() { IsOn = HavePermission(AppModule.ListSuppliers), Module = AppModule.ListSuppliers, Name = AppResources.ListSuppliers },
                new ModuleSelection() { IsOn = HavePermission(AppModule.ListPaymentMechanisms), Module = AppModule.ListPaymentMechanisms, Name = AppResources.ListPaymentMechanisms },
                new ModuleSelection() { IsOn = HavePermission(AppModule.ListVats), Module = AppModule.ListVats, Name = AppResources.ListVats },
                new ModuleSelection() { IsOn = HavePermission(AppModule.ListReports), Module = AppModule.ListReports, Name = AppResources.ListReports },
                new ModuleSelection() { IsOn = HavePermission(AppModule.ListEcommerce), Module = AppModule.ListEcommerce, Name = AppResources.ListEcommerce },
                new ModuleSelection() { IsOn = HavePermission(AppModule.ListBillingNumbers), Module = AppModule.ListBillingNumbers, Name = AppResources.ListBillingNumbers },
                new ModuleSelection() { IsOn = HavePermission(AppModule.Statistics), Module = AppModule.Statistics, Name = AppResources.Statistics },
                new ModuleSelection() { IsOn = HavePermission(AppModule.Scheduler), Module = AppModule.Scheduler, Name = AppResources.Scheduler },
                new ModuleSelection() { IsOn = HavePermission(AppModule.CustomerLoyalty), Module = AppModule.CustomerLoyalty, Name = AppResources.CustomerLoyalty },
                new ModuleSelection() { IsOn = HavePermission(AppModule.RoomBooking), Module = AppModule.RoomBooking, Name = AppResources.RoomBooking },
                new ModuleSelection() { IsOn = HavePermission(AppModule.EditProducts), Module = AppModule.EditProducts, Name = AppResources.EditProducts },
                new ModuleSelection() { IsOn = HavePermission(AppModule.EditCategories), Module = AppModule.EditCategories, Name = AppResources.EditCategories },
                new ModuleSelection() { IsOn = HavePermission(AppModule.EditRoomsTables), Module = AppModule.EditRoomsTables, Name = AppResources.EditRoomsTables },
                new ModuleSelection() { IsOn = HavePermission(AppModule.SAFT), Module = AppModule.SAFT, Name = AppResources.SAFT },
            };
            // Sorted by the localized display name ignoring case, so the on-screen order follows
            // the resource strings, not the array order; OrderBy is deferred, so Modules stays a
            // query over mods and sorts again on each enumeration.
            Modules = mods.OrderBy(m => m.Name, StringComparer.OrdinalIgnoreCase);
        }

        [RelayCommand]
        private void OnExportUserImage()
        {
            // There is nothing to export without a stored picture.
            if (User is null || User.Logo is null)
                return;
            // The stored bytes are written unchanged, so the chosen filter only shapes the file
            // name; the content keeps whatever format Logo already holds.
            var destinationFile = FileService.SaveFile("JPG (*.jpg)|*.jpg|PNG (*.png)|*.png|GIF (*.gif)|*.gif|BMP (*.bmp)|*.bmp|TIFF (*.tiff)|*.tiff", "", "Guardar");
            if (!string.IsNullOrWhiteSpace(destinationFile))
                FileService.WriteBytes(destinationFile, User.Logo);
        }

        [RelayCommand]
        private async Task OnEditUserImage()
        {
            if (User is null)
                return;
            // File.Exists is false for a null, empty or missing path, so an unusable choice leaves
            // the picture as it is.
            var file = FileService.ChooseFile(Environment.GetFolderPath(Environment.SpecialFolder.CommonPictures));
            if (System.IO.File.Exists(file))
            {
                // The thumbnail, not the original file, becomes the user's picture, and it is
                // written to the database right away rather than waiting for save.
                User.Logo = ImageService.GetThumbnail(file, 100);
                if (User.Logo is not null)
                    await DatabaseRepository.UserImageUpdate(User.Logo, User.UserId);
            }
        }

        [RelayCommand]
        private async Task OnDeleteUserImage()
        {
            // The picture is cleared in the dialog too, so a later save does not write it back.
            User.Logo = null;
            // Storage is cleared immediately, without waiting for the dialog's save.
            await DatabaseRepository.UserImageUpdate(null, User.UserId);
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Returns true when no denials are loaded, so a null or empty list turns every toggle on;
        /// example: a denied list holding only Admin gives false for Admin and true for POS and
        /// every other module.
        /// </summary>
        private bool HavePermission(AppModule module)
        {
            if (userDeniedModules is null || !userDeniedModules.Any())
                return true;
            return !userDeniedModules.Any(u => u.DeniedModule == module);
        }

        protected override async Task OnSaveDialogAsync()
        {
            // OnUpdate stops a second save from starting while one is still awaiting the database.
            if (OnUpdate)
                return;
            OnUpdate = true;

            var modulestodeny = new List<UserDeniedModule>();
            // Only switched-off toggles become rows; turning off POS and Statistics yields two
            // UserDeniedModule entries, and leaving every toggle on yields an empty list.
            foreach (var module in Modules.Where(m => !m.IsOn)) 
                modulestodeny.Add(new UserDeniedModule() { UserId = User.UserId, DeniedModule = module.Module });

            // Properties are written synchronously, then the picture, then the denied list; the
            // picture write repeats what the image commands may already have stored.
            DatabaseRepository.UpdateUserProperties(User);
            await DatabaseRepository.UserImageUpdate(User.Logo, User.UserId);

            await DatabaseRepository.UpdateUserDeniedModulesAsync(User.UserId, modulestodeny);
            // User ids are compared ignoring case, and only edits to the signed-in user touch the
            // cache.
            if (string.Equals(User.UserId, CacheService.CurrentUser.UserId, StringComparison.OrdinalIgnoreCase))
            {
                // The menu is flagged for reload and the cached denials and user are replaced with
                // the just-saved values, so the running session picks up the new permissions.
                MenuCache.ForceReload = true;
                CacheService.UserDeniedModules = modulestodeny.ToArray();
                CacheService.CurrentUser = DatabaseRepository.UserGetById(User.UserId);
            }

            OnUpdate = false;
            // The base save runs last, after OnUpdate has been cleared.
            await base.OnSaveDialogAsync();
        }

        #endregion
    }

    public sealed partial class DialogVehicleCategoriesViewModel : BaseDialogViewModel
    {
        #region Constructors

        public DialogVehicleCategoriesViewModel()
        {
            // Commands are built by hand here rather than generated from attributes as in the user
            // dialog.
            SaveCommand = new AsyncRelayCommand(OnSave);
            CloseCommand = new RelayCommand(OnClose);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Each category is held as one text block; DialogVehicleEditViewModel splits the same
        /// stored text into one entry per line.
        /// </summary>
        private string brands;
        private string models;
        private string fuels;
        private string colors;

        #endregion

        /// <summary>
        /// Loads all four texts on a thread-pool thread; the vehicle edit dialog awaits this before
        /// showing the dialog, so the fields are filled when it appears.
        /// </summary>
        public async Task InitAsync()
        {
            await Task.Run(() =>
            {
                Brands = DatabaseRepository.GetVehicleBrands();
                Models = DatabaseRepository.GetVehicleModels();
                Fuels = DatabaseRepository.GetVehicleFuels();
                Colors = DatabaseRepository.GetVehicleColors();
            });
        }

        #region Properties

        public string Brands
        {
            get => brands;
            set => SetProperty(ref brands, value);
        }

        public string Models
        {
            get => models;
            set => SetProperty(ref models, value);
        }

        public string Fuels
        {
            get => fuels;
            set => SetProperty(ref fuels, value);
        }

        public string Colors
        {
            get => colors;
            set => SetProperty(ref colors, value);
        }

        #endregion

        #region SaveCommand

        public AsyncRelayCommand SaveCommand { get; private set; }

        private async Task OnSave()
        {
            // All four texts are written, changed or not, and the dialog closes only after every
            // write has finished.
            await Task.Run(() =>
                {
                    DatabaseRepository.UpdateVehicleBrands(Brands);
                    DatabaseRepository.UpdateVehicleModels(Models);
                    DatabaseRepository.UpdateVehicleFuels(Fuels);
                    DatabaseRepository.UpdateVehicleColors(Colors);
                }
            );
            MainWindow.CloseDialog();
        }

        #endregion

        #region CloseCommand

        public RelayCommand CloseCommand { get; private set; }

        private void OnClose()
        {
            // Closes without writing, so any edits to the four texts are dropped.
            MainWindow.CloseDialog();
        }

        #endregion
    }

    public sealed partial class DialogVehicleEditViewModel : BaseDialogViewModel
    {
        #region Constructors

        public DialogVehicleEditViewModel()
        {
            ShowVehicleCategoriesCommand = new AsyncRelayCommand(OnShowVehicleCategories);
            SearchCustomerCommand = new RelayCommand(OnSearchCustomer);
            DeleteCommand = new RelayCommand(OnDelete);
            SaveCommand = new RelayCommand(OnSave);
            CloseCommand = new RelayCommand(OnClose);
        }

        #endregion

        #region Fields

        private Vehicle vehicle;
        private Customer customer;
        private string[] brands;
        private string[] models;
        private string[] fuels;
        private string[] colors;

        #endregion

        #region Init

        /// <summary>
        /// A null vehicle starts a new active one; an existing vehicle with CustomerId above zero
        /// has its customer looked up by id and device id, while zero or less leaves Customer
        /// unset.
        /// </summary>
        public void Init(Vehicle vehicle)
        {
            Vehicle = vehicle;
            if (Vehicle is null)
                Vehicle = new() { IsActive = true };
            else if (Vehicle.CustomerId > 0)
                Customer = DatabaseRepository.GetCustomerById(Vehicle.CustomerId, Vehicle.CustomerDeviceId);
            // Category lists load on every Init, for new and existing vehicles alike.
            LoadCategoriesAsync();
        }

        #endregion

        #region Properties

        public Vehicle Vehicle
        {
            get => vehicle;
            set => SetProperty(ref vehicle, value);
        }

        public Customer Customer
        {
            get => customer;
            set => SetProperty(ref customer, value);
        }

        public string[] Brands
        {
            get => brands;
            set => SetProperty(ref brands, value);
        }

        public string[] Models
        {
            get => models;
            set => SetProperty(ref models, value);
        }

        public string[] Fuels
        {
            get => fuels;
            set => SetProperty(ref fuels, value);
        }

        public string[] Colors
        {
            get => colors;
            set => SetProperty(ref colors, value);
        }

        #endregion

        #region ShowVehicleCategoriesCommand

        public AsyncRelayCommand ShowVehicleCategoriesCommand { get; private set; }

        private async Task OnShowVehicleCategories()
        {
            // The categories view model is filled before it is shown.
            var vm = new DialogVehicleCategoriesViewModel();
            await vm.InitAsync();
            MainWindow.ShowDialog(vm, addOwner: true);
            // Reloaded after ShowDialog returns, so the pick lists match the category texts as
            // they are stored at that point.
            LoadCategoriesAsync();
        }

        #endregion

        #region SearchCustomerCommand

        public RelayCommand SearchCustomerCommand { get; private set; }

        private void OnSearchCustomer()
        {
            var vm = new DialogChooseCustomerViewModel();
            vm.Init();
            MainWindow.ShowDialog(vm, addOwner: true);
            // A null Customer from the chooser leaves the current customer and the vehicle's link
            // untouched.
            if (vm.Customer is not null)
            {
                Customer = vm.Customer;
                if (Customer is not null)
                {
                    // The vehicle keeps both ids, the same pair Init uses to look the customer up
                    // again.
                    Vehicle.CustomerId = Customer.Id;
                    Vehicle.CustomerDeviceId = Customer.DeviceId;
                }
            }
        }

        #endregion

        #region DeleteCommand

        public RelayCommand DeleteCommand { get; private set; }

        private void OnDelete()
        {
            // Deletion is keyed by registration and skipped when it is blank; the dialog stays
            // open afterwards.
            if (!string.IsNullOrWhiteSpace(Vehicle?.Registration))
                DatabaseRepository.DeleteVehicle(Vehicle.Registration);
        }

        #endregion

        #region SaveCommand

        public RelayCommand SaveCommand { get; private set; }

        private void OnSave()
        {
            // The dialog closes only after UpdateVehicle returns.
            DatabaseRepository.UpdateVehicle(Vehicle);
            MainWindow.CloseDialog();
        }

        #endregion

        #region CloseCommand

        public RelayCommand CloseCommand { get; private set; }

        private void OnClose()
        {
            // Clearing Vehicle marks a close without saving: after Close the property is null,
            // while after Save it still holds the edited vehicle.
            Vehicle = null;
            MainWindow.CloseDialog();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Reads the four category texts and turns each into a sorted array of its lines; a null
        /// text gives a null array, not an empty one.
        /// </summary>
        private void LoadCategoriesAsync()
        {
            var brands = DatabaseRepository.GetVehicleBrands();
            var models = DatabaseRepository.GetVehicleModels();
            var fuels = DatabaseRepository.GetVehicleFuels();
            var colors = DatabaseRepository.GetVehicleColors();
            // "\r\n" is listed first so Windows line ends split as one separator, and blank lines
            // are dropped; example: "Gas\r\nDiesel\n\nAudi" splits to Gas, Diesel, Audi and sorts
            // to Audi, Diesel, Gas.
            string[] separator = new string[] { "\r\n", "\n" };
            // OrderBy uses the default string comparer, which is culture-sensitive, unlike the
            // ordinal ignore-case sort used for the module list.
            Brands = brands is null ? null : brands.Split(separator, StringSplitOptions.RemoveEmptyEntries).OrderBy(c => c).ToArray();
            Models = models is null ? null : models.Split(separator, StringSplitOptions.RemoveEmptyEntries).OrderBy(c => c).ToArray();
            Fuels = fuels is null ? null : fuels.Split(separator, StringSplitOptions.RemoveEmptyEntries).OrderBy(c => c).ToArray();
            Colors = colors is null ? null : colors.Split(separator, StringSplitOptions.RemoveEmptyEntries).OrderBy(c => c).ToArray();
        }

        #endregion
    }
}
