/*
 * Runs the editing page for a purchase-order document (type NE), built on top of a DataTable grid
 * with one row per product, colour and unit price, and one quantity column per size. OnInit checks
 * the licence and the billing setup, then prepares the Document, the seller, the billing number
 * and the customer. The view later invokes InitDataSource, which runs Init to build the table,
 * optionally seeded from a source document. Every grid change flows through UpdateDocument, which
 * expands rows into DocumentLines, recomputes totals and saves a JSON draft. Printing stores the
 * document and its settlement schedule, prints it, starts background syncs and navigates away.
 */
using CommunityToolkit.Mvvm.Input;
using EvneZo.Extensions;
using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.Reports;
using CommunityToolkit.Mvvm.ComponentModel;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;
using EvneZo.Services;
using EvneZo.ViewDialogModels;
using EvneZo.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace EvneZo.ViewModels
{
    /// <summary>
    /// Page view model whose Items grid is the single source of truth for lines:
    /// Document.DocumentLines is rebuilt from the grid each time, never edited directly.
    /// </summary>
    public sealed class BackofficePurchaseOrderPageViewModel : BasePageViewModel, IDataViewViewModel
    {
        #region public parameters
        /// <summary>
        /// Hooks set by the view; OnInit adds Init to InitDataSource, and Init invokes InitColumns
        /// once the table and its size columns exist, so columns can be laid out from them.
        /// </summary>
        public Action InitColumns { get; set; }
        public Action InitDataSource { get; set; }

        /// <summary>
        /// View over the line table; each row holds product, colour, price and VAT data plus one
        /// decimal column per size code, and ListChanged on it triggers UpdateDocument.
        /// </summary>
        public DataView Items
        {
            get { return items; }
            set { SetProperty(ref items, value); }
        }

        /// <summary>
        /// Document being built; its line list and totals are regenerated by UpdateDocumentLines
        /// rather than kept in step row by row.
        /// </summary>
        public DocumentHeader Document
        {
            get { return document; }
            set { SetProperty(ref document, value); }
        }

        /// <summary>
        /// Index into Items.Table.Rows (not into the filtered view) used by the remove and
        /// change-line commands; set to the last row after an edit and reset to 0 after a removal.
        /// </summary>
        public int SelectedLineIndex
        {
            get { return selectedLineIndex; }
            set { SetProperty(ref selectedLineIndex, value); }
        }

        public IEnumerable<User> Users
        {
            get { return users; }
            set { SetProperty(ref users, value); }
        }

        public IEnumerable<BillingNumber> BillingNumbers
        {
            get { return billingNumbers; }
            set { SetProperty(ref billingNumbers, value); }
        }

        /// <summary>
        /// Selecting a billing number copies its id and document type into Document; UpdateDocument
        /// runs only when the tax-included flag actually changes.
        /// </summary>
        public BillingNumber BillingNumber
        {
            get { return billingNumber; }
            set
            {
                // Stays false unless IsTaxIncluded differs, so picking a number with the same flag
                // does not rebuild the lines or rewrite the draft file.
                bool updateDocument = false;
                SetProperty(ref billingNumber, value);
                Document.BillingNumber = billingNumber;
                Document.BillingNumberId = billingNumber.Id;
                Document.TypeId = billingNumber.DocTypeId;
                // Writes through the backing field, which refers to the same object as Document.
                if (Document.IsTaxIncluded != billingNumber.IsTaxIncluded)
                {
                    document.IsTaxIncluded = billingNumber.IsTaxIncluded;
                    updateDocument = true;
                }
                if (updateDocument)
                    UpdateDocument();
            }
        }

        public ObservableCollection<BillingSettlement> BillingSettlements
        {
            get { return billingSettlements; }
            set { SetProperty(ref billingSettlements, value); }
        }

        /// <summary>
        /// Assigning a customer copies its identity, tax and address data into Document, rebuilds
        /// the settlement selection, then reapplies VAT and settlement discounts to every grid row.
        /// </summary>
        public Customer Customer
        {
            get { return customer; }
            set
            {
                SetProperty(ref customer, value);
                    Document.Customer = customer;
                    Document.CustomerId = customer?.Id;
                    Document.CustomerDeviceId = customer?.DeviceId;
                    Document.CustomerName = customer?.Name;
                    Document.CustomerTaxID = customer?.TaxRegistrationNumber;
                    // Falls back to "PT" when the customer or its tax country is missing, so
                    // CustomerCountry is never left null.
                    Document.CustomerCountry = customer?.TaxRegistrationNumberCountry?.Code ?? "PT";
                    Document.CustomerAddress = customer?.FullAddress;
                // Zip code, building and floor come only from a structured address; without one
                // these three fields are cleared so values from a previous customer do not linger.
                if (customer?.Address != null)
                {
                    Document.CustomerZipCodeId = customer.Address.ZipCodeId;
                    Document.CustomerBuildingNr = customer.Address.BuildingNumber;
                    Document.CustomerFloorNr = customer.Address.FloorNumber;
                    // For zip code ids of 1 or less, CustomerAddress is replaced by the free-text
                    // DetailAddress instead of FullAddress.
                    if (customer.Address.ZipCodeId <= 1)
                        Document.CustomerAddress = customer.Address.DetailAddress;
                }
                else
                {
                    Document.CustomerZipCodeId = null;
                    Document.CustomerBuildingNr = null; ;
                    Document.CustomerFloorNr = null; ;
                }
                // Order matters: InitBillingSettlementsActive applies the first checked
                // settlement's discount, and RefreshDocumentLinesSettlements then overwrites it
                // with the minimum discount over the customer's own settlements, so the latter
                // wins when both apply.
                InitBillingSettlementsActive(customer);
                    RefreshDocumentLinesTaxes(customer);
                    RefreshDocumentLinesSettlements(customer);
            }
        }

        public TaxSummary[] TaxSummary
        {
            get { return taxSummary; }
            set { SetProperty(ref taxSummary, value); }
        }

        public IEnumerable<Vat> Vats 
        { 
            get => vats;
            set { SetProperty(ref vats, value); }
        }

        /// <summary>
        /// Every known settlement wrapped with a check flag; the checked ones drive the summary
        /// string, the line discount and the payment schedule built at print time.
        /// </summary>
        public ObservableCollection<SelectionHelpers<BillingSettlement>> BillingSettlementsActive
        {
            get { return billingSettlementsActive; }
            set { SetProperty(ref billingSettlementsActive, value); }
        }

        /// <summary>
        /// Checked settlement codes joined with "; ", kept current by
        /// UpdateCustomerBillingSettlementsString.
        /// </summary>
        public string CustomerBillingSettlementsString 
        { 
            get => customerBillingSettlementsString;
            set { SetProperty(ref customerBillingSettlementsString, value); } 
        }

        /// <summary>
        /// True while a print is in progress; it blocks a second print and makes CanClose skip the
        /// unsaved-changes prompt.
        /// </summary>
        public bool IsPrinting 
        { 
            get => isPrinting;
            set { SetProperty(ref isPrinting, value); }
        }

        #endregion

        #region private parameters
        /// <summary>
        /// Draft file written by UpdateDocument, read by OnInit when no source document is passed,
        /// and deleted when the user confirms leaving in CanClose.
        /// </summary>
        private const string TEMP_FILE = "PurchaseOrder.json";
        private Organization organization;
        /// <summary>
        /// Source document passed to OnInit; Init turns its lines into grid rows, and new rows take
        /// its Id and DeviceId as their associated document.
        /// </summary>
        private DocumentHeader baseDoc;
        private IEnumerable<TaxExemption> taxExemptions;
        private IList<ProductCategories> categories; 
        /// <summary>
        /// Loaded in Init; the size codes name the quantity columns, so UpdateDocumentLines,
        /// OnChangeLineDocument and ShowEditorProductsSizes depend on Init having run first.
        /// </summary>
        private Size[] sizes;
        /// <summary>
        /// Payment schedule produced by BuildDocumentSettlements just before it is inserted during
        /// printing.
        /// </summary>
        private List<BillingDocumentSettlement> documentSettlements;
        #endregion

        //VIEW Model Fields
        private DataView items;
        private DocumentHeader document;
        private int selectedLineIndex;
        private IEnumerable<User> users;
        private IEnumerable<BillingNumber> billingNumbers;
        private BillingNumber billingNumber;
        private ObservableCollection<BillingSettlement> billingSettlements;
        private Customer customer;
        private TaxSummary[] taxSummary;
        private IEnumerable<Vat> vats;
        private ObservableCollection<SelectionHelpers<BillingSettlement>> billingSettlementsActive;
        private string customerBillingSettlementsString;
        private bool isPrinting = false;

        //search fields
        public string searchProduct;

        /// <summary>
        /// Only wires the commands; all data loading happens later in OnInit and Init.
        /// </summary>
        public BackofficePurchaseOrderPageViewModel()
        {
            SearchProductsCommand = new AsyncRelayCommand(OnSearchProducts);
            PrintDocumentCommand = new AsyncRelayCommand(OnPrintDocument);
            ChangeCustomerCommand = new RelayCommand(OnChangeCustomer);
            EditCustomerCommand = new AsyncRelayCommand(OnEditCustomer);
            ChangeBillingNumberCommand = new RelayCommand(OnChangeBillingNumber);
            AddToDocumentCommand = new RelayCommand(OnAddToDocument);
            RemoveLineDocumentCommand = new RelayCommand(OnRemoveLineDocument);
            ChangeLineDocumentCommand = new RelayCommand(OnChangeLineDocument);
            EditBillingSettlementsCommand = new RelayCommand(OnEditBillingSettlements);
        }

        /// <summary>
        /// Lets the page close freely when nothing is priced or a print is running; otherwise asks
        /// the user whether to discard the changes.
        /// </summary>
        public override bool CanClose()
        {
            if (!IsPrinting && Document != null && Document.Total > 0)
            {
                var result = MainWindow.ShowMessageBox(AppResources.Exit, AppResources.ExitCancelChanges, true, 20);
                if (result == true)
                {
                    // Confirmed exit discards the draft file so the next visit starts empty.
                    FileService.DeleteTempFile(TEMP_FILE);
                    NotificationService.ClearMessages();
                }
                else
                {
                    // Declining rewrites the draft so it matches the current grid.
                    UpdateDocument();
                }
                // A null dialog result counts as false, so dismissing the box keeps the page open.
                return result.GetValueOrDefault();
            }
            return true;
        }

        /// <summary>
        /// Order of checks: licence validity, then licence type, device authorisation,
        /// organization, and the required billing numbers; each failure shows a message and leaves
        /// the page, except a missing organization, which returns silently.
        /// </summary>
        public override void OnInit(object data)
        {
            // Init is not called here; it runs when the view invokes InitDataSource, after this
            // method has set Document, Vats and the customer that Init and its row logic read.
            InitDataSource += Init;
            if (DatabaseRepository.CheckLicense()== LicenseStatus.Invalid)
            {
                MainWindow.ShowMessageBox(AppResources.Error, AppResources.LicenseInValid, false, 20);
                Navigate<MainPageViewModel>(new MainPageViewModel());
                return;
            }
            var license = DatabaseRepository.LicenseGetAsync();
            // Only the two Initial licence types reach the document setup; any other type falls to
            // the no-permission branch at the end.
            if (license.LicenseType == LicenseType.InitialAnual || license.LicenseType == LicenseType.InitialPerpetual)
            {
                var localSettings = LocalSettingsManager.GetLocalSettings();
                if (!localSettings.IsDeviceAuth && !localSettings.IntrainingMode)
                {
                    MainWindow.ShowMessageBox(AppResources.Error, AppResources.DeviceNotAuth, false, 20);
                    Navigate<MainPageViewModel>(new MainPageViewModel());
                }
                var hasNormalBillingNumbers = false;
                organization = CacheService.Organization;

                if (organization == null)
                    return;
                
                Vats = DatabaseRepository.GetVats();
                // With a source document, a new NE document is linked to it and takes its decimal
                // settings; with no source, d is instead read from the JSON draft and may end up
                // null.
                if (data != null && data is DocumentHeader d)
                {
                    Document = new DocumentHeader
                    {
                        DecimalPlaces = d.DecimalPlaces,
                        DecimalPlacesTaxes = d.DecimalPlacesTaxes,
                        Organization = organization,
                        OrganizationId = organization.Id,

                        Status = DocumentStatus.Normal,

                        TypeId = DocumentType.NE,
                        AssociatedDocumentId = d.AssociatedDocumentId,
                        AssociatedDocumentDeviceId = d.AssociatedDocumentDeviceId,
                        AssociatedDocumentType = d.AssociatedDocumentType,
                        AssociatedDocument = d,
                        DocumentDate = DateTime.Now
                    };
                    baseDoc = d;
                }
                else
                    d = FileService.ReadAsJson<DocumentHeader>(TEMP_FILE);
                // At least one active billing number with DocumentTypeId 15 is required; otherwise
                // the user is sent back before any document is created.
                var billingNumbers = DatabaseRepository.GetBillingNumbersActive();
                if (billingNumbers != null)
                    if (billingNumbers.Any(c => c.DocumentTypeId == 15))
                        hasNormalBillingNumbers = true;
                if (!hasNormalBillingNumbers)
                {
                    string message = $"{AppResources.MissingBillingRequirements}:{Environment.NewLine}- {AppResources.NoBillingNumbers}";
                    MainWindow.ShowMessageBox(AppResources.Error, message, false, 20);
                    GoBack();
                    return;
                }
                // Created only when no source document was passed, using the organization's
                // decimal settings.
                if (Document == null)
                    Document = new DocumentHeader
                    {
                        DecimalPlaces = organization.DecimalPlaces,
                        DecimalPlacesTaxes = organization.DecimalPlacesTaxes,
                        Organization = organization,
                        OrganizationId = organization.Id,
                        Status = DocumentStatus.Normal,
                        TypeId = DocumentType.NE,
                        DocumentDate = DateTime.Now
                    };
                // Customer data from the source document or the draft is copied so the customer
                // lookup below can reload the same customer by id.
                if (d != null)
                {
                    Document.CustomerAddress = d.CustomerAddress;
                    Document.CustomerBuildingNr = d.CustomerBuildingNr;
                    Document.CustomerFloorNr = d.CustomerFloorNr;

                    Document.CustomerId = d.CustomerId;
                    Document.CustomerDeviceId = d.CustomerDeviceId;
                    Document.CustomerName = d.CustomerName;
                    Document.CustomerTaxID = d.CustomerTaxID;
                    Document.CustomerZipCodeId = d.CustomerZipCodeId;
                }
                // User names are stored encrypted and are decrypted in place with the first device
                // value from local settings, so they can be shown and matched.
                Users = DatabaseRepository.GetUsersActive();
                if(Users!=null && Users.Any())
                {
                    foreach (var user in Users)
                    {
                        user.Name = CryptoString.Decrypt(user.Name, localSettings.Devices.Values.First());
                    }
                }
                // The seller defaults to the active user whose UserName matches the logged-in
                // user.
                Document.Seller = Users.FirstOrDefault(c => c.UserName == CacheService.CurrentUser.UserName);
                SelectedLineIndex = 0;
                // The list offered in the billing-number dialog is limited to the same
                // DocumentTypeId 15 filter used above.
                BillingNumbers = billingNumbers.Where(c => c.DocumentTypeId == 15); ;
                // Goes through the property setter, which writes the billing number id and type
                // into Document.
                BillingNumber = BillingNumbers.FirstOrDefault();
                Document.MinDocumentDate = DatabaseRepository.GetLastDocumentDate(BillingNumber.Id);
                // The date must come after the last document of this billing number: if the last
                // one is 10:00:05 and now is 10:00:03, the date becomes 10:00:06; otherwise the
                // current time is used.
                Document.DocumentDate = Document.MinDocumentDate >= DateTime.Now ? Document.MinDocumentDate.AddSeconds(1) : DateTime.Now;
                taxExemptions = DatabaseRepository.TaxExemptionsGet();
                BillingSettlements = new ObservableCollection<BillingSettlement>(DatabaseRepository.GetBillingSettlements());
                // A missing or zero CustomerId selects the default customer; the setter then
                // applies taxes and settlements.
                if (Document.CustomerId.GetValueOrDefault(0) == 0)
                {
                    Customer = DatabaseRepository.GetDefaultCustomer();
                }
                else
                {
                    Customer = DatabaseRepository.GetCustomerById(
                        Document.CustomerId.GetValueOrDefault(0),
                        Document.CustomerDeviceId.GetValueOrDefault(0));
                }
            }
            else
            {
                MainWindow.ShowMessageBox(AppResources.Error, AppResources.LicenseNoPermission, false, 20);
                this.Navigate<MainPageViewModel>(new MainPageViewModel());
            }
        }

        /// <summary>
        /// Builds the line grid: hidden id and VAT columns, the visible product columns, one
        /// decimal column per size, and VAT last, then merges the source document's lines into
        /// rows.
        /// </summary>
        private void Init()
        {
            // Captions on the visible columns give the grid headers; columns added without a
            // caption keep their column name.
            var table = new DataTable();

            var colDescription = new DataColumn("Description", typeof(string))
            {
                Caption = "Descrição",
            };
            var colCode = new DataColumn("ProductCode", typeof(string))
            {
                Caption = "Código",
            };
            var colName = new DataColumn("ProductName", typeof(string))
            {
                Caption = "Nome",
            };

            var colColor = new DataColumn("Color", typeof(string))
            {
                Caption = "Cor",
            };

            var colUnitPrice = new DataColumn("UnitPrice", typeof(decimal))
            {
                Caption = "Preço",
            };

            var colVat = new DataColumn("VATPercentage", typeof(decimal))
            {
                Caption = "IVA",
            };

            
            // Internal columns the editor and UpdateDocumentLines read back; they are not meant
            // for display.
            table.Columns.Add(new DataColumn("Id", typeof(Guid)));
            table.Columns.Add(new DataColumn("ProductId", typeof(int)));
            table.Columns.Add(new DataColumn("ProductDeviceId", typeof(int)));
            table.Columns.Add(new DataColumn("ProductVatId", typeof(int)));
            table.Columns.Add(new DataColumn("VatHistoryId", typeof(int)));
            table.Columns.Add(new DataColumn("AssociatedDocId", typeof(int)));
            table.Columns.Add(new DataColumn("AssociatedDocDeviceId", typeof(int)));
            table.Columns.Add(new DataColumn("VatExceptionReason", typeof(string)));
            table.Columns.Add(new DataColumn("VatExceptionCode", typeof(string)));
            table.Columns.Add(new DataColumn("Discount", typeof(decimal)));
            table.Columns.Add(colCode);
            table.Columns.Add(colName);
            table.Columns.Add(colColor);
            table.Columns.Add(colUnitPrice);
            table.Columns.Add(colDescription);


            // Size columns are named by size code, so a line's Size string must equal a code for
            // its quantity to be placed.
            sizes = DatabaseRepository.GetSize();
            if (sizes != null && sizes.Length > 0)
            {
                foreach (var s in sizes)
                {
                    table.Columns.Add(new DataColumn(s.Code, typeof(decimal)));
                }
            }

            // Added after the size columns, so VAT is the last column in the grid.
            table.Columns.Add(colVat);
            // Only a source document seeds rows; a draft restored from the file contributes
            // customer data but no lines.
            if (baseDoc != null)
            {
                if (baseDoc.DocumentLines != null && baseDoc.DocumentLines.Any())
                {
                    // BeginInit/EndInit bracket the bulk load of source lines.
                    table.BeginInit();
                    foreach (var line in baseDoc.DocumentLines)
                    {
                        // Source lines with the same product code and unit price (and colour, when
                        // the line has one) merge into one row: lines (X, 10, red, S, 2) and (X,
                        // 10, red, M, 3) give a single row with S=2 and M=3.
                        var search = table.AsEnumerable().Where(r => r.Field<string>("ProductCode") == line.ProductCode && r.Field<decimal>("UnitPrice") == line.UnitPrice);
                        // A blank colour adds no colour filter, so such a line joins the first row
                        // with the same code and price whatever that row's colour.
                        if (!string.IsNullOrWhiteSpace(line.Color))
                            search = search.Where(r => r.Field<string>("Color") == line.Color);
                        var row = search.FirstOrDefault();
                        // On a match, only the size cell is set, and only when the size is one of
                        // the table's columns.
                        if (row != null)
                        {
                            if (table.Columns.Contains(line.Size))
                                row[line.Size] = line.Quantity;
                        }
                        else
                        {
                            // No match starts a new row with a fresh Guid and copies the product,
                            // VAT and description data from the line.
                            var row2 = table.NewRow();
                            row2["Id"] = Guid.NewGuid();
                            row2["ProductId"] = line.ProductId;
                            row2["ProductDeviceId"] = line.ProductDeviceId;
                            // The id of the VAT that owns the line's VAT history.
                            row2["ProductVatId"] = Vats.Where(c => c.VatHistory?.Any(h => h.Id == line.VatsHistoryId) == true).Select(c => c.Id).FirstOrDefault();
                            row2["VatHistoryId"] = line.VatsHistoryId;
                            // Links each row to the line's own associated document, or to the
                            // source document itself when the line has none.
                            row2["AssociatedDocId"] = line.AssociatedDocId ?? line.DocumentId;
                            row2["AssociatedDocDeviceId"] = line.AssociatedDocDeviceId ?? line.DocumentDeviceId;
                            row2["VatExceptionReason"] = line.VatExceptionReason;
                            row2["VatExceptionCode"] = line.VatExceptionCode;
                            row2["VATPercentage"] = line.VATPercentage;
                            row2["Description"] = line.Description;
                            row2["ProductCode"] = line.ProductCode;
                            row2["ProductName"] = line.ProductName;
                            row2["Color"] = line.Color;
                            row2["UnitPrice"] = line.UnitPrice;
                            // Lines without a size, or with a size code the table lacks, create
                            // the row but carry no quantity, so UpdateDocumentLines produces no
                            // line from them.
                            if(!string.IsNullOrWhiteSpace(line.Size))
                            {
                                if(table.Columns.Contains(line.Size))
                                    row2[line.Size] = line.Quantity;
                            }
                            table.Rows.Add(row2);
                        }
                    }
                    // Ends the bulk load started with BeginInit.
                    table.EndInit();
                }
            }

            // Rows added after this point show in the grid through the table's DefaultView.
            Items = table.DefaultView;
            // Any list change in the view, including edits made in the grid, rebuilds the document
            // lines and saves the draft.
            Items.ListChanged += Items_ListChanged;
            // Invoked only after the size columns exist so the view can lay them out.
            this.InitColumns?.Invoke();
            // Produces the initial lines, totals and draft from any seeded rows.
            UpdateDocument();
        }

        /// <summary>
        /// Keeps Document and the draft file in step with every grid change.
        /// </summary>
        private void Items_ListChanged(object sender, ListChangedEventArgs e)
        {
            UpdateDocument();
        }

        #region command customer

        public RelayCommand ChangeCustomerCommand { get; }
        /// <summary>
        /// Opens the customer picker; a null result, such as a cancelled dialog, leaves the current
        /// customer unchanged.
        /// </summary>
        private void OnChangeCustomer()
        {
            var vm = new DialogChooseCustomerViewModel();
            vm.Init();
            MainWindow.ShowDialog(vm);
            // Assigning through the property reapplies customer data, taxes and discounts to the
            // document.
            if (vm.Customer != null)
            {
                Customer = vm.Customer;
            }
        }

        public AsyncRelayCommand EditCustomerCommand { get; }
        /// <summary>
        /// Opens the customer editor for the current customer, then reassigns the result so its
        /// changes reach the document.
        /// </summary>
        private async Task OnEditCustomer()
        {
            // System-owned customers, such as the default one, are not offered for editing.
            if (Customer == null || Customer.IsSystemOwned == true)
                return;
            var vm = new DialogCustomerEditViewModel();
            // Only the key fields are passed; InitAsync receives Id and DeviceId alone.
            var c = new Customer
            {
                Id = Customer.Id,
                DeviceId = Customer.DeviceId
            };
            await vm.InitAsync(c);
            MainWindow.ShowDialog(vm);
            if (vm.Customer != null)
                Customer = vm.Customer;
        }

        #endregion

        #region billingNumber command

        public RelayCommand ChangeBillingNumberCommand { get; }
        /// <summary>
        /// Offers a choice only when there is more than one NE billing number; with one or none
        /// nothing happens.
        /// </summary>
        private void OnChangeBillingNumber()
        {
            if (BillingNumbers != null)
            {
                if (BillingNumbers.Count(c => c.DocTypeId == DocumentType.NE) > 1)
                {
                    var vm = new DialogBillingNumbersViewModel();
                    vm.Init(BillingNumber, BillingNumbers.Where(c => c.DocTypeId == DocumentType.NE).ToArray());
                    MainWindow.ShowDialog(vm);
                    if (vm.BillingNumber != null)
                    {
                        BillingNumber = vm.BillingNumber;
                        // A different billing number has its own last document date, so the
                        // minimum date is reloaded.
                        Document.MinDocumentDate = DatabaseRepository.GetLastDocumentDate(BillingNumber.Id);
                        // The date only moves forward: it is pushed to one second after the
                        // minimum when it is not already later.
                        if (Document.DocumentDate <= Document.MinDocumentDate)
                        {
                            Document.DocumentDate = Document.MinDocumentDate.AddSeconds(1);
                        }
                    }
                }
            }
        }

        #endregion

        #region BillingSettlements command

        public RelayCommand EditBillingSettlementsCommand { get; }
        /// <summary>
        /// Settlement editing is available only when the organization uses offline storage.
        /// </summary>
        private void OnEditBillingSettlements()
        {
            if (organization.UseOfflineStorage)
            {
                var vm = new DialogBillingSettlementsViewModel();
                vm.Init(BillingSettlements);
                MainWindow.ShowDialog(vm);
                // The list is reloaded from the repository after the dialog, so edits made there
                // are picked up before the selection is rebuilt for the current customer.
                BillingSettlements.Clear();
                BillingSettlements.AddRange(DatabaseRepository.GetBillingSettlements());
                InitBillingSettlementsActive(Customer);
            }
        }

        #endregion

        #region product exceptions

        public RelayCommand RemoveLineDocumentCommand { get; }
        /// <summary>
        /// Deletes the row at SelectedLineIndex and rebuilds the document; a negative index or an
        /// empty table does nothing.
        /// </summary>
        private void OnRemoveLineDocument()
        {
            if (SelectedLineIndex < 0)
                return;
            if (Items.Table.Rows.Count <= 0)
                return;
            // The index addresses the table rows, not the possibly filtered view.
            DataRow selectedRow = Items.Table.Rows[SelectedLineIndex];
            if (selectedRow != null)
            {
                selectedRow.Delete();
                // Committing the deletion removes the row from Rows, so UpdateDocumentLines never
                // reads a deleted row, which would throw.
                Items.Table.AcceptChanges();
                // Selection returns to the first row after removal.
                SelectedLineIndex = 0;
                UpdateDocument();
            }
        }

        public RelayCommand ChangeLineDocumentCommand { get; }
        /// <summary>
        /// Reopens the size/colour editor for the selected row's product, prefilled with every
        /// positive quantity that product has across all of its rows.
        /// </summary>
        private void OnChangeLineDocument()
        {
            if (SelectedLineIndex < 0)
                return;
            DataRow selectedRow = Items.Table.Rows[SelectedLineIndex];
            if (selectedRow == null)
                return;
            int productId = selectedRow.Field<int>("ProductId");
            int productDeviceId = selectedRow.Field<int>("ProductDeviceId");
            int productVatId = selectedRow.Field<int>("ProductVatId");
            string productCode = selectedRow.Field<string>("ProductCode");
            string productName = selectedRow.Field<string>("ProductName");


            // Rows are gathered by product id and device id, not by code, so every colour and
            // price variant of the product is included.
            var rows = Items.Table.Select($"ProductId={productId} AND ProductDeviceId={productDeviceId}");
            if (rows == null || rows.Length == 0)
                return;
            // Each size cell greater than zero becomes one entry: a row with S=2 and M=0 yields
            // only the S entry.
            List<ProductColorSize> list = new List<ProductColorSize>();
            foreach (var row in rows)
            {
                // Sizes whose code is not a table column, or whose cell is DBNull, are skipped.
                foreach (var size in sizes)
                {
                    if (Items.Table.Columns.Contains(size.Code))
                    {
                        if (!row.IsNull(size.Code))
                        {
                            var quantity = row.Field<decimal>(size.Code);
                            if (quantity > 0)
                            {
                                // A row without a unit price is sent with price 0.
                                decimal price = 0;
                                if (!row.IsNull("UnitPrice"))
                                    price = row.Field<decimal>("UnitPrice");
                                list.Add(
                                new ProductColorSize
                                {
                                    ProductId = productId,
                                    ProductDeviceId = productDeviceId,
                                    Color = row.Field<string>("Color"),
                                    Size = size.Code,
                                    Quantity = quantity,
                                    Price = price,
                                    SizeId = size.Id,
                                    SizeDeviceId = size.DeviceId
                                });
                            }
                        }
                    }
                }
            }
            // The editor writes its quantities back into the rows, then the document is rebuilt
            // from the grid.
            ShowEditorProductsSizes(productId, productDeviceId, productCode, productName, productVatId, list);
            UpdateDocument();
        }

        #endregion

        #region add product to document

        public RelayCommand AddToDocumentCommand { get; }
        /// <summary>
        /// Lets the user pick products from the catalogue and adds each one; exceptions are logged
        /// and rethrown.
        /// </summary>
        private void OnAddToDocument()
        {
            try
            {
                // Categories are loaded once and reused by both the add and search dialogs.
                if (categories == null)
                {
                    categories = DatabaseRepository.ProductCategoriesGetActive();
                }
                var vm = new DialogChooseProductViewModel();
                vm.Init(false,categories, true);
                MainWindow.ShowDialog(vm);
                var products = vm.GetProducts();
                if (products == null)
                    return;
                // Each result is a six-part tuple; only the product is used.
                foreach (var (product, _, _, _, _, _) in products)
                {
                    AddProductToDocument(product);
                }
            }
            catch (Exception ex)
            {
                // Logged here and rethrown, so the failure still reaches the caller.
                LoggerService.LogException(ex);
                throw;
            }
        }

        #endregion

        #region search product

        public AsyncRelayCommand SearchProductsCommand { get; }
        /// <summary>
        /// An empty search clears the row filter; otherwise the first page of active products is
        /// searched, and the result count decides whether to warn, offer a choice, or add directly.
        /// </summary>
        private async Task OnSearchProducts()
        {
            // Clearing RowFilter undoes the product filter set by AddProductToDocument for an
            // existing product.
            if (string.IsNullOrWhiteSpace(SearchProduct))
            {
                Items.RowFilter = string.Empty;
                return;
            }
            // The search text is passed through unchanged; the other arguments are fixed values.
            var products = await DatabaseRepository.ProductsGetActiveAsync(0, 10, SearchProduct, 0, 0, false, ProductFilter.All, true);
            // Zero matches only shows a warning and adds nothing.
            if (products == null || products.NumberOfRows == 0)
            {
                NotificationService.ShowWarning($"Não foram encontrados produtos para a pesquisa: {SearchProduct}");
                return;
            }
            else if (products.NumberOfRows > 1)
            {
                // Several matches open the chooser preloaded with the results; a single match
                // skips the dialog.
                var vm = new DialogChooseProductViewModel();
                if (categories == null)
                {
                    categories = DatabaseRepository.ProductCategoriesGetActive();
                }
                vm.Init(SearchProduct, products.Data.ToArray(), categories, false);
                MainWindow.ShowDialog(vm);
                var productsToAdd = vm.GetProducts();
                if (productsToAdd != null)
                {
                    foreach (var (product, _, _, _, _, _) in productsToAdd)
                    {
                        AddProductToDocument(product);
                    }
                }
            }
            else
            {
                // Exactly one match is added directly.
                AddProductToDocument(products.Data.First());
            }
        }


        public string SearchProduct
        {
            get { return searchProduct; }
            set { SetProperty(ref searchProduct, value); }
        }

        #endregion

        #region printing
        public AsyncRelayCommand PrintDocumentCommand { get; }
        /// <summary>
        /// Stores the document, saves its payment schedule, prints it and leaves the page; a
        /// non-empty message from the store call means failure, keeps the page open and allows
        /// another attempt.
        /// </summary>
        private async Task OnPrintDocument()
        {
            // Nothing is printed for an empty or zero-total document, or while a print is already
            // running.
            if (Document == null || Document.DocumentLines == null || !Document.DocumentLines.Any() || Document.Total <= 0 || IsPrinting )
                return;
            // Set before any await so a second invocation during the awaits is rejected by the
            // guard above.
            IsPrinting = true;
            // Lines are rebuilt from the grid so the stored document matches what is shown.
            UpdateDocumentLines();
            // An empty or whitespace result is treated as success; any other text is shown to the
            // user as the error.
            var check = await DatabaseRepository.AddBillingDocumentAsync(Document,null);
            if (string.IsNullOrWhiteSpace(check))
            {
                try
                {
                    // Built after the store call, so it reads Document.Id and DeviceId as they
                    // stand after AddBillingDocumentAsync.
                    BuildDocumentSettlements();

                    // Receives the list from BuildDocumentSettlements; it stays null when no
                    // settlement is checked.
                    await DatabaseRepository.InsertBillingDocumentSettlementsAsync(documentSettlements);
                    
                    // Billing number, organization, address and contact are loaded here when
                    // missing, before the document is printed.
                    if (Document.BillingNumber == null)
                        Document.BillingNumber = DatabaseRepository.GetBillingNumber(Document.BillingNumberId);
                    if (Document.Organization == null)
                        Document.Organization = DatabaseRepository.GetCurrentOrganization();
                    if (Document.Organization.AddressId != null)
                        Document.Organization.FullAddress = await DatabaseRepository.AddressFullGetAsync(
                            (int)Document.Organization.AddressId, (int)Document.Organization.AddressDeviceId, true);
                    if (Document.Organization.Contact == null)
                        Document.Organization.Contact =
                            await DatabaseRepository.GetOrganizationContactAsync(Document.Organization.ContactId,
                                Document.Organization.ContactDeviceId);
                    // Printing uses default options.
                    await PrintingService.PrintBillingDocumentAsync(Document, new PrintOptions());
                    // Syncs are started without awaiting, so navigation does not wait for them.
                    DataSyncService.SyncBillingDocumentsEvneZo().SafeFireAndForget();
                    DataSyncService.SyncBillingDocumentsAT().SafeFireAndForget();
                    DataSyncService.SyncCustomersEvneZo().SafeFireAndForget();
                }
                catch (Exception exception)
                {
                    LoggerService.LogException(exception);
                }
                // Navigation happens even if settlement saving or printing throws, since the
                // document is already stored; the exception is only logged.
                Navigate<BillingDocumentsPageViewModel>(new BillingDocumentsPageViewModel());
            }
            else
            {
                // Only a failed store call releases the print lock.
                IsPrinting = false;
                MainWindow.ShowMessageBox(AppResources.Error, check, false, 20);
            }
        } 
        #endregion

        #region private methods

        /// <summary>
        /// Central refresh: rebuilds lines and totals from the grid, then saves the draft only when
        /// at least one line exists.
        /// </summary>
        private void UpdateDocument()
        {
            if (Document == null)
                return;
            UpdateDocumentLines();
            if (Document.DocumentLines != null && Document.DocumentLines.Any())
            {
                // An empty document is never written, so the draft file keeps the last non-empty
                // content.
                FileService.SaveAsJson(Document, TEMP_FILE);
            }
        }

        /// <summary>
        /// Doubles single quotes so quoted literals in DataTable.Select and RowFilter expressions
        /// stay well formed: O'Neil becomes O''Neil; null stays null.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// A product already in the grid (matched by code) is shown by filtering the view to it; a
        /// new product opens the size editor. Discounts and the document are refreshed either way.
        /// </summary>
        private void AddProductToDocument(Product product)
        {
            if (product == null)
                return;

            // Matches on code only, so any colour or price variant counts as already present.
            var selectResult = Items.Table.Select($"ProductCode='{EscapeFilterValue(product.Code)}'");
            var productRow = selectResult.FirstOrDefault();
            // The existing rows are filtered into view rather than duplicated; new quantities go
            // through the change-line command.
            if (productRow != null)
            {
                Items.RowFilter = $"ProductCode='{EscapeFilterValue(product.Code)}'";
            }
            else
            {
                // A new product starts with no prefilled quantities.
                ShowEditorProductsSizes(product.Id, product.DeviceId, product.Code, product.Name, product.VatId, null);
            }

            // The first checked settlement's discount is applied first, then the customer's
            // minimum settlement discount overrides it when the customer has settlements.
            CheckForDiscounts();
            RefreshDocumentLinesSettlements(Customer);
            UpdateDocument();
            Items.Table.AcceptChanges();
            Items = Items.Table.DefaultView;
        }

        /// <summary>
        /// Opens the colour/size editor and merges its quantities into the grid: entries are
        /// grouped by colour and price, and each group updates its matching row or creates a new
        /// one.
        /// </summary>
        private void ShowEditorProductsSizes(int productId, int productDeviceId, string productCode, string productName, int productVatId, IEnumerable<ProductColorSize> existingProductColorSizes)
        {
            var vm = new DialogChooseProductColorSizeViewModel();
            vm.Init(productId, productDeviceId, productCode, productName, existingProductColorSizes);
            MainWindow.ShowDialog(vm);

            // A cancelled or empty editor leaves the grid untouched.
            if (vm.ProductColorSizes != null && vm.ProductColorSizes.Any())
            {
                var productColorSizes = vm.ProductColorSizes;
                // VAT is resolved once for the product and the current customer and is used only
                // for new rows; existing rows keep their VAT columns.
                var vat = GetProductVatDetails(productVatId, Customer);
                // BeginInit/EndInit bracket the batch of row edits.
                Items.BeginInit();
                // Zero quantities are dropped; red at 10 with S and M and blue at 10 with S give
                // two groups, (red, 10) and (blue, 10), each becoming one row.
                foreach (var colorSize in productColorSizes.Where(c=>c.Quantity > 0).GroupBy(c => (c.Color, c.Price)))
                {
                    // A row is matched by code, colour and price; both strings are escaped, and
                    // the price is formatted straight into the expression.
                    var rows = Items.Table.Select($"ProductCode='{EscapeFilterValue(productCode)}' AND Color='{EscapeFilterValue(colorSize.Key.Color)}' AND UnitPrice='{colorSize.Key.Price}' ");
                    var row = rows.FirstOrDefault();
                    if (row != null)
                    {
                        foreach (var size in sizes)
                        {
                            // For each size, the entry is looked up by size id, size device id and
                            // the group price, plus colour ignoring case when the group has one.
                            var search = productColorSizes.Where(c => c.SizeId == size.Id && c.SizeDeviceId == size.DeviceId && c.Price == colorSize.Key.Price);
                            // A null group colour adds no colour filter.
                            if(colorSize.Key.Color!=null)
                                search = search.Where(c => colorSize.Key.Color.Equals(c.Color,StringComparison.OrdinalIgnoreCase));

                            var cs = search.FirstOrDefault();
                            if (cs?.Quantity>0)
                            {
                                row[size.Code] = cs.Quantity;
                            }
                        }
                    }
                    else
                    {
                        // A new row takes the product's VAT rate, exemption text and code (empty
                        // when none) and the history id, and gets a fresh Guid.
                        var dataRow = Items.Table.NewRow();
                        dataRow["Id"] = Guid.NewGuid();
                        dataRow["ProductId"] = productId;
                        dataRow["ProductDeviceId"] = productDeviceId;
                        dataRow["ProductVatId"] = productVatId;
                        dataRow["ProductCode"] = productCode;
                        dataRow["ProductName"] = productName;
                        dataRow["UnitPrice"] = colorSize.Key.Price;
                        dataRow["VATPercentage"] = vat.Tax;
                        dataRow["VatExceptionReason"] = vat.ExemptionDetails ?? string.Empty;
                        dataRow["VatExceptionCode"] = vat.ExemptionCode ?? string.Empty;
                        dataRow["VatHistoryId"] = vat.Id;
                        dataRow["Color"] = colorSize.Key.Color;
                        dataRow["Description"] = string.Empty;
                        // Rows added while a source document is present are linked to it;
                        // otherwise the link columns are DBNull, which UpdateDocumentLines reads
                        // back as null.
                        if (baseDoc != null)
                        {
                            dataRow["AssociatedDocId"] = baseDoc.Id;
                            dataRow["AssociatedDocDeviceId"] = baseDoc.DeviceId;
                        }
                        else
                        {
                            dataRow["AssociatedDocId"] = DBNull.Value;
                            dataRow["AssociatedDocDeviceId"] = DBNull.Value;
                        }

                        // Same per-size lookup as for existing rows; only positive quantities are
                        // written, so the other size cells stay DBNull.
                        foreach (var size in sizes)
                        {
                            var search = productColorSizes.Where(c => c.SizeId == size.Id && c.SizeDeviceId == size.DeviceId && c.Price == colorSize.Key.Price);
                            if (colorSize.Key.Color != null)
                                search = search.Where(c => colorSize.Key.Color.Equals(c.Color, StringComparison.OrdinalIgnoreCase));
                            var cs = search.FirstOrDefault();
                            if (cs?.Quantity>0)
                            {
                                dataRow[size.Code] = cs.Quantity;
                            }
                        }
                        
                        Items.Table.Rows.Add(dataRow);
                    }
                }
                Items.EndInit();

                // Points the selection at the last row so the change and remove commands act on
                // it.
                SelectedLineIndex = Items.Table.Rows.Count - 1;
            }
        }

        /// <summary>
        /// Expands the grid into DocumentLines, one per row and size with a positive quantity, then
        /// recomputes the totals and the tax summary.
        /// </summary>
        private void UpdateDocumentLines()
        {
            // Reset first so an empty grid leaves the document with no lines and zero totals.
            Document.DocumentLines = new DocumentLine[0];
            if (Items != null && Items.Table.Rows.Count > 0)
            {
                List<DocumentLine> list = new List<DocumentLine>();
                foreach (DataRow row in Items.Table.Rows)
                {
                    // Sizes come from Init; a row with S=2 and M=3 yields two lines that share
                    // every other field, with quantities 2 and 3.
                    foreach (var size in sizes)
                    {
                        // Read as nullable because unset size cells hold DBNull.
                        var quantity = row.Field<decimal?>(size.Code);
                        if (quantity.GetValueOrDefault(0) > 0)
                        {
                            list.Add(new DocumentLine
                            {
                                Color = row.Field<string>("Color"),
                                Size = size.Code,

                                AssociatedDocId = row.Field<int?>("AssociatedDocId"),
                                AssociatedDocDeviceId = row.Field<int?>("AssociatedDocDeviceId"),
                                ProductId = row.Field<int>("ProductId"),
                                ProductDeviceId = row.Field<int>("ProductDeviceId"),
                                ProductCode = row.Field<string>("ProductCode"),
                                ProductName = row.Field<string>("ProductName"),
                                UnitPrice = row.Field<decimal>("UnitPrice"),
                                VATPercentage = row.Field<decimal>("VATPercentage"),
                                VatsHistoryId = row.Field<int>("VatHistoryId"),
                                VatExceptionCode = row.Field<string>("VatExceptionCode"),
                                VatExceptionReason = row.Field<string>("VatExceptionReason"),
                                Discount = row.Field<decimal?>("Discount") ?? 0,
                                Quantity = quantity.Value
                            });
                        }
                    }
                }
                // Replaces the line list each time, so removed rows or zeroed sizes simply drop
                // out.
                Document.DocumentLines = list;

            }
            // The returned summary is exposed through TaxSummary for display.
            TaxSummary = Document.UpdateTotalsSummary();
        }

        /// <summary>
        /// Returns the VAT history entry to apply: for a tax-exempt customer, the first zero-rate
        /// entry still valid today across all VATs, carrying the exemption text and code; otherwise
        /// the first entry of the product's VAT that is still valid.
        /// </summary>
        private VatHistory GetProductVatDetails(int vatId, Customer customer)
        {
            // Returns null when Vats is not loaded or vatId is not positive.
            if (Vats!=null)
            {
                if(vatId>0)
                {
                    // For an exempt customer the product's own VAT is ignored and a zero rate is
                    // used.
                    if (customer.TaxExemptionId != null)
                    {
                        // An entry is valid when it has no end date or its end date is not yet
                        // past.
                        var vatZero = Vats.SelectMany(c => c.VatHistory).FirstOrDefault(c => c.Tax == 0 && DateTime.Now <= (c.EndDate ?? DateTime.MaxValue));
                        vatZero.ExemptionDetails = taxExemptions.FirstOrDefault(c => c.Id == (customer.TaxExemptionId ?? 0))?.BillingDetail;
                        vatZero.ExemptionCode = taxExemptions.FirstOrDefault(c => c.Id == (customer.TaxExemptionId ?? 0))?.Code;
                        return vatZero;
                    }
                    else
                    {
                        // The VAT is looked up by id; a missing VAT or one without history gives
                        // null.
                        var vat = Vats.FirstOrDefault(c => c.Id == vatId);
                        if(vat!=null)
                        {
                            if(vat.VatHistory!=null)
                            {
                                // The first entry still valid is taken, in the stored order of the
                                // history list.
                                return vat.VatHistory.FirstOrDefault(c => DateTime.Now <= (c.EndDate ?? DateTime.MaxValue));
                            }
                        }
                    }
                }
            }
            // Reached when no rule above produced a history entry.
            return null;
        }

        /// <summary>
        /// Reapplies VAT to every row for the given customer, so switching to or from a tax-exempt
        /// customer updates existing lines.
        /// </summary>
        private void RefreshDocumentLinesTaxes(Customer customer)
        {
            if (Items != null && Items.Table.Rows.Count > 0)
            {
                foreach (DataRow row in Items.Table.Rows)
                {
                    // Each row's own ProductVatId is used, so rows for different products can get
                    // different rates.
                    var vatInfo = GetProductVatDetails(row.Field<int>("ProductVatId"),customer);
                    row["VatHistoryId"] = vatInfo.Id;
                    row["VatExceptionReason"] = vatInfo.ExemptionDetails;
                    row["VatExceptionCode"] = vatInfo.ExemptionCode;
                    row["VATPercentage"] = vatInfo.Tax;
                }
                // Totals are recomputed here and again inside UpdateDocument, which also saves the
                // draft.
                Document.UpdateTotalsSummary();
                UpdateDocument();
            }
        }

        /// <summary>
        /// Sets every row's discount to the lowest discount among the given settlements, missing
        /// discounts counting as 0: discounts 5, 2 and none give 0 on every row.
        /// </summary>
        private void RefreshDocumentLinesSettlements(IEnumerable<BillingSettlement> settlements)
        {
            if (Items != null && Items.Table.Rows.Count > 0)
            {
                if (settlements != null && settlements.Any())
                {
                    // Even a minimum of 0 is written, clearing any earlier discount.
                    var minDiscount = settlements.Min(c => c.Discount ?? 0);

                    foreach (DataRow row in Items.Table.Rows)
                    {
                        row["Discount"] = minDiscount;
                    }
                    Document.UpdateTotalsSummary();
                    UpdateDocument();
                }
            }
        }

        /// <summary>
        /// Applies the customer's own settlements; nothing happens without rows, a customer or a
        /// settlement list.
        /// </summary>
        private void RefreshDocumentLinesSettlements(Customer customer)
        {
            // Reads the row count through the backing field, which is the same view as Items.
            if (Items != null && items.Table.Rows.Count > 0 && customer != null)
            {
                if (customer.CustomerBillingSettlements != null)
                {
                    RefreshDocumentLinesSettlements(customer.CustomerBillingSettlements);
                }
            }
        }

        /// <summary>
        /// Applies the discount of the first checked settlement to the rows.
        /// </summary>
        private void CheckForDiscounts()
        {
            UpdateBillingDocumentDiscount();
        }

        /// <summary>
        /// Splits the document total evenly across the checked settlements, giving the last one the
        /// rounding remainder so the amounts add up to the total exactly.
        /// </summary>
        private void BuildDocumentSettlements()
        {
            if (BillingSettlementsActive != null && BillingSettlementsActive.Count > 0)
            {
                var settlements = BillingSettlementsActive.Where(c => c.IsChecked).Select(c => c.Object);
                if (settlements != null && settlements.Any())
                {
                    // Each share is rounded to the document's decimal places with Math.Round's
                    // default midpoint-to-even rule.
                    var valorDivido = Math.Round(Document.Total / settlements.Count(),Document.DecimalPlaces);
                    List<decimal> pagamentos = new List<decimal>();
                    // Starts at 1, so all but the last settlement get the rounded share: a total
                    // of 100 over 3 settlements at 2 places gives 33.33 and 33.33.
                    for (var i = 1; i < settlements.Count(); i++)
                    {
                        pagamentos.Add(valorDivido);
                    }
                    // The last amount absorbs the difference: 100 - 66.66 = 33.34.
                    pagamentos.Add(Document.Total - pagamentos.Sum());
                    documentSettlements = new List<BillingDocumentSettlement>();
                    // Each payment date is the document date plus that settlement's PaymentInDays,
                    // or the document date itself when none is set.
                    for (int i = 0; i < settlements.Count(); i++)
                    {
                        BillingDocumentSettlement setl = new BillingDocumentSettlement()
                        {
                            PaymentDate = Document.DocumentDate.AddDays(settlements.ElementAt(i).PaymentInDays ?? 0),
                            PaymentAmount = pagamentos[i],
                            DocumentHeaderId = Document.Id,
                            DocumentHeaderDeviceId = Document.DeviceId,
                            SettlementCode = settlements.ElementAt(i).Code
                        };
                        documentSettlements.Add(setl);
                    }
                }
            }
        }

        /// <summary>
        /// Handler attached to each selection item so checking or unchecking refreshes the summary
        /// string.
        /// </summary>
        private void CheckedChanged(SelectionHelpers<BillingSettlement> billingSettlementActive)
        {
            UpdateCustomerBillingSettlementsString();
        }

        /// <summary>
        /// Joins the checked codes: A and B give "A; B; ", and the trailing separator is then cut
        /// to "A; B".
        /// </summary>
        private void UpdateCustomerBillingSettlementsString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var c in BillingSettlementsActive.Where(c => c.IsChecked))
            {
                sb.AppendFormat("{0}; ", c.Object.Code);
            }
            // Nothing is trimmed when no code is checked, so the string becomes empty.
            if (sb.Length > 2)
            {
                sb.Remove(sb.Length - 2, 2);
            }
            CustomerBillingSettlementsString = sb.ToString();
        }

        /// <summary>
        /// Inicializa a lista de <see cref="BillingSettlement"/> de acordo com a lista do cliente.
        /// </summary>
        /// <param name="customer">Cliente de onde ira buscar os pagamentos.</param>
        private void InitBillingSettlementsActive(Customer customer)
        {
            // The customer's seller is used only when no seller is set yet, so the logged-in user
            // chosen in OnInit is kept if found.
            if (!string.IsNullOrWhiteSpace(customer.SellerId) && Document.Seller == null)
            {
                Document.Seller = Users.FirstOrDefault(c => c.UserId == customer.SellerId);
            }

            // The existing collection is cleared rather than replaced when one already exists.
            if (BillingSettlementsActive == null)
                BillingSettlementsActive = new ObservableCollection<SelectionHelpers<BillingSettlement>>();
            else
                BillingSettlementsActive.Clear();
            // Without settlements or a customer the selection stays empty.
            if (BillingSettlements == null || customer == null)
                return;
            foreach (BillingSettlement billingSettlement in BillingSettlements)
            {
                SelectionHelpers<BillingSettlement> ac = new SelectionHelpers<BillingSettlement> { Object = billingSettlement };
                // A settlement starts checked when the customer's list contains one with the same
                // Id and DeviceId.
                if (customer.CustomerBillingSettlements == null)
                    ac.IsChecked = false;
                else
                    ac.IsChecked =
                    customer.CustomerBillingSettlements.Any(
                        c =>
                            c.Id == billingSettlement.Id &&
                            c.DeviceId == billingSettlement.DeviceId);

                // Subscribed so later check changes update the summary string.
                ac.CheckedChanged += CheckedChanged;

                BillingSettlementsActive.Add(ac);
            }
            // The summary and the discount are refreshed once after all items are built.
            UpdateCustomerBillingSettlementsString();
            UpdateBillingDocumentDiscount();
        }

        /// <summary>
        /// Writes the discount of the first checked settlement to every row, but only when it is
        /// greater than zero; otherwise the rows keep their discount.
        /// </summary>
        private void UpdateBillingDocumentDiscount()
        {
            if (Document != null && Items != null && BillingSettlementsActive != null)
            {
                // Only the first checked item counts; the discounts of later checked settlements
                // are ignored here.
                var billingSettlementChecked = BillingSettlementsActive.Where(c => c.IsChecked).Select(c => c.Object.Discount).FirstOrDefault();
                // A null or zero discount leaves the rows unchanged.
                if(billingSettlementChecked.GetValueOrDefault(0)>0)
                {
                    foreach (DataRow row in Items.Table.Rows)
                    {
                        row["Discount"] = billingSettlementChecked.Value;
                    }
                    // Commits the edits so the rows are back in the Unchanged state.
                    Items.Table.AcceptChanges();
                }
            }
        }

        #endregion
    }
}
