using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Extensions;
using EvneZo.Infrastructure;
using EvneZo.Models;
using EvneZo.Resources.Strings;
using EvneZo.ViewDialogModels;

namespace EvneZo.ViewModels;

/// <summary>
/// The state, commands and page events of the till. PosSellingPageViewModel.cs holds the document and product
/// helpers and InitPosActions, which binds the action buttons to the commands declared here.
/// </summary>
public sealed partial class PosSellingPageViewModel
{
    private IEnumerable<Seller> sellers;
    private OrderNumbering orderNumbering;
    private string productFilter;
    private int productPage;
    private ProductFilter filterType;
    private int numberOfProducts;
    private decimal fs_MaxTotal;
    private string themeColor;

    private IEnumerable<Vat> vats;
    private IEnumerable<TaxExemption> taxExemptions;
    private IEnumerable<ProductTempVat> productTempVats;
    private IEnumerable<PriceDiscount> priceDiscounts;
    private ETaxFree eTaxFree;
    private DocumentHeader lastDocument;
    private IEnumerable<MeasureUnit> measureUnits;

    [ObservableProperty] private ObservableCollection<MenuOptions> posActions;
    [ObservableProperty] private LocalDevice localDevice;
    [ObservableProperty] private Organization organization;
    [ObservableProperty] private Table table;
    [ObservableProperty] private BookingRoom room;
    [ObservableProperty] private string tableName;
    [ObservableProperty] private TransportDocument transport;
    [ObservableProperty] private DocumentHeader document;
    [ObservableProperty] private ObservableCollection<DocumentLine> documentLines;
    [ObservableProperty] private DocumentLine selectedDocumentLine;
    [ObservableProperty] private List<DocumentHeader> openedDocuments;
    [ObservableProperty] private string documentsOpenedInfo;
    [ObservableProperty] private DocumentHeader pendingDocument;
    [ObservableProperty] private Customer customer;
    [ObservableProperty] private Customer defaultCustomer;
    [ObservableProperty] private LoyaltyCustomer customerCard;
    [ObservableProperty] private string customerName;
    [ObservableProperty] private string customerTaxID;
    [ObservableProperty] private string customerAddress;
    [ObservableProperty] private BillingNumber billingNumber;
    [ObservableProperty] private IEnumerable<BillingNumber> billingNumbers;
    [ObservableProperty] private BillingNumber defaultBillingNumber;
    [ObservableProperty] private BillingNumber correctionBillingNumber;
    [ObservableProperty] private ObservableCollection<PosItem> categories;
    [ObservableProperty] private PosItem selectedCategory;
    [ObservableProperty] private ObservableCollection<PosItem> products;
    [ObservableProperty] private PosItem selectedProduct;
    [ObservableProperty] private string productsPaggerInfo;
    [ObservableProperty] private string searchProducts;
    [ObservableProperty] private bool canOpenCloseWorkingDesk;
    [ObservableProperty] private bool canSavePendingDocument;

    #region Page events

    /// <summary>
    /// data is the Table chosen on the tables page, the BookingAdmission of a booked room, or null
    /// for a plain sale.
    /// </summary>
    public override async Task OnInitAsync(object data)
    {
        // The licence check comes first, as on the other selling pages.
        if (DatabaseRepository.CheckLicense() == LicenseStatus.Invalid)
        {
            MainWindow.ShowMessageBox(AppResources.Error, AppResources.LicenseInValid, false, 20,
                Icons.PackIconMaterialKind.InformationOutline, AlertType.Info);
            Navigate(new MainPageViewModel());
            return;
        }

        LocalDevice = CacheService.LocalDevice;
        Organization = CacheService.Organization ?? DatabaseRepository.GetCurrentOrganization();
        themeColor = ThemeService.CurrentThemeColor();
        vats = DatabaseRepository.GetVats();
        taxExemptions = DatabaseRepository.TaxExemptionsGet();
        productTempVats = DatabaseRepository.GetProductTempVats(DateTime.Now);
        priceDiscounts = DatabaseRepository.GetPriceDiscounts();
        sellers = DatabaseRepository.GetSellersActive();
        // Zero leaves the legal limit of 100 to ValidationsService.CheckDocumentTotal.
        fs_MaxTotal = DatabaseRepository.GetPreferences("FS_MaxTotal", 0m);
        CanOpenCloseWorkingDesk = LocalDevice.MustUseWorkingCashDesk;
        CanSavePendingDocument = LocalDevice.UseTables;

        var posConfiguration = DatabaseRepository.GetPosConfiguration();
        if (posConfiguration?.DefaultCustomerId > 0 && posConfiguration.DefaultCustomerDeviceId.HasValue)
        {
            DefaultCustomer = DatabaseRepository.GetCustomerById(posConfiguration.DefaultCustomerId.Value,
                posConfiguration.DefaultCustomerDeviceId.Value);
        }

        DefaultCustomer ??= DatabaseRepository.GetDefaultCustomer();

        InitBillingNumbers();
        if (DefaultBillingNumber == null)
        {
            // InitBillingNumbers already left the page or started a database update.
            return;
        }

        if (data is Table selectedTable)
        {
            Table = selectedTable;
            TableName = selectedTable.PosDisplayName;
        }
        else if (data is BookingAdmission admission)
        {
            Room = await DatabaseRepository.BookingRoomGetByIdAsync(admission.RoomId, admission.RoomDeviceId);
            if (Room != null)
            {
                Room.BookingAdmission = admission;
                TableName = Room.Name;
            }
        }

        InitOrderNumbering();
        InitBillingDocument();
        await LoadPendingDocumentsAsync();
        InitPosActions();

        if (LocalDevice.UseScale && CacheService.Scale != null && !WeightScaleService.IsScaleOpen)
        {
            WeightScaleService.OpenScale(CacheService.Scale);
        }

        var categoriesForPos = DatabaseRepository.ProductCategoriesGetActiveForPOS() ?? [];
        Categories = new ObservableCollection<PosItem>(categoriesForPos.Select(c => new PosItem(c, FilterCategoryCommand)));
        SelectedCategory = Categories.FirstOrDefault(c => c.Category.Id == posConfiguration?.DefaultCategoryId &&
                                                          c.Category.DeviceId == posConfiguration?.DefaultCategoryDeviceId)
                           ?? Categories.FirstOrDefault();
        await FilterProducts(string.Empty, ProductFilter.Code);
    }

    /// <summary>
    /// Opens the pending documents of the table or room the page was opened on. A room without a
    /// pending document starts its sale on the booking's customer.
    /// </summary>
    private async Task LoadPendingDocumentsAsync()
    {
        IEnumerable<DocumentHeader> pendingDocuments = null;
        if (Table != null)
        {
            pendingDocuments = await DatabaseRepository.GetTablePendingDocumentAsync(Table.Id, Table.DeviceId);
        }
        else if (Room != null)
        {
            var roomDocument = await DatabaseRepository.GetBookingAdmissionPendingDocumentAsync(Room.BookingAdmission.Id, Room.BookingAdmission.DeviceId);
            if (roomDocument == null)
            {
                Document.RoomId = Room.Id;
                Document.RoomDeviceId = Room.DeviceId;
                Document.AdmissionId = Room.BookingAdmission?.Id;
                Document.AdmissionDeviceId = Room.BookingAdmission?.DeviceId;
                if (Room.BookingAdmission != null)
                {
                    Customer = DatabaseRepository.GetCustomerById(Room.BookingAdmission.CustomerId,
                        Room.BookingAdmission.CustomerDeviceId);
                    SetCustomerOnDocument(Document, Customer);
                }

                return;
            }

            pendingDocuments = [roomDocument];
        }

        if (pendingDocuments == null)
        {
            return;
        }

        foreach (var pending in pendingDocuments)
        {
            if (pending.DocumentLines == null || !pending.DocumentLines.Any())
            {
                pending.DocumentLines = DatabaseRepository.GetPendingDocumentLines(pending.Id, pending.DeviceId, true);
            }
        }

        InitWorkingDocumentsFromTableCard(pendingDocuments);
        // A customer loaded from the table or booking is written onto the document.
        SetCustomerOnDocument(Document, Customer);
        UpdateDocument();
    }

    #endregion

    #region Commands

    /// <summary>
    /// Number 0 is the "n" button: the seller number is then asked on the keypad.
    /// </summary>
    [RelayCommand]
    private void OnSelectSeller(int number)
    {
        if (number == 0)
        {
            var keypad = new DialogKeypadPageViewModel
            {
                WindowCustomTitle = string.Format(CultureInfo.CurrentCulture, AppResources.SellerNumber, "n")
            };
            MainWindow.ShowDialog(keypad, true);
            if (keypad.DialogCanceled)
            {
                return;
            }

            number = (int)keypad.Value;
        }

        var seller = sellers?.FirstOrDefault(s => s.Number == number);
        if (seller == null)
        {
            NotificationService.ShowError(string.Format(CultureInfo.CurrentCulture, AppResources.SellerNumber, number), null,
                false, "Fechar");
            return;
        }

        Document.SellerId = seller.Id;
    }

    [RelayCommand]
    private async Task OnTarePlate()
    {
        await WeightScaleService.TarePlate();
    }

    [RelayCommand]
    private async Task OnFixTare()
    {
        await WeightScaleService.FixTare();
    }

    [RelayCommand]
    private async Task OnRemoveTare()
    {
        await WeightScaleService.RemoveTare();
    }

    [RelayCommand]
    private void OnOpenStocks()
    {
        Navigate(new PosStocksTouchPageViewModel());
    }

    /// <summary>
    /// Shows the change popup for the last document sold here, or the last one stored on this
    /// device, with its reprint enabled.
    /// </summary>
    [RelayCommand]
    private async Task OnOpenLastDocumentChange()
    {
        var last = lastDocument ?? await DatabaseRepository.GetLastDocumentAsync();
        if (last == null)
        {
            return;
        }

        var popup = new PopupDocumentTotalChangeViewModel();
        popup.Init(last, LocalDevice.ShowOpenCashDrawer, LocalDevice.CanPrintGiftReport, true);
        MainWindow.ShowFlyout(popup);
    }

    [RelayCommand]
    private void OnOpenCashDrawer()
    {
        PrintingService.OpenCashDrawer();
    }

    [RelayCommand]
    private void OnShowEcommerceOrders()
    {
        var dialog = new DialogEcommerceOrdersViewModel();
        dialog.Init(false);
        MainWindow.ShowDialog(dialog, true);
    }

    /// <summary>
    /// Opens the unpaid invoices, where a receipt is issued by marking them paid.
    /// </summary>
    [RelayCommand]
    private void OnReceipt()
    {
        var dialog = new DialogInvoicesToPayViewModel();
        dialog.Init();
        dialog.InitPaggerAsync().SafeFireAndForget();
        MainWindow.ShowDialog(dialog, true);
    }

    /// <summary>
    /// Turns the current sale into a credit note on the document whose number is typed: the
    /// document's lines and customer are copied, and lines not returned can then be removed.
    /// </summary>
    [RelayCommand]
    private void OnDevolution()
    {
        if (CorrectionBillingNumber == null)
        {
            MainWindow.ShowMessageBox(AppResources.Error, AppResources.NoBillingNumbers, false);
            return;
        }

        var number = MainWindow.ShowMessageInput(AppResources.Devolution, AppResources.DocNumber, null, true);
        if (string.IsNullOrWhiteSpace(number))
        {
            return;
        }

        var original = DatabaseRepository.GetBillingDocumentsRange(0, 1, number.Trim(), null, null, 0, 0, 0, 0, true,
            "dh.DocumentDate", SortDirection.DESC)?.Data?.FirstOrDefault();
        if (original == null || original.DocumentLines == null)
        {
            MainWindow.ShowMessageBox(AppResources.Error, AppResources.DocNumber + ": " + number, false);
            return;
        }

        InitDocumentLines();
        original.BillingNumber ??= DatabaseRepository.GetBillingNumber(original.BillingNumberId);
        foreach (var originalLine in original.DocumentLines)
        {
            var line = originalLine.DeepClone();
            line.Id = 0;
            line.AssociatedDocName = original.GetSaftID();
            line.AssociatedDocId = original.Id;
            line.AssociatedDocDeviceId = original.DeviceId;
            line.AssociatedDocLineId = originalLine.Id;
            line.AssociatedDocLineDeviceId = originalLine.DeviceId;
            line.UseSimpleLine = LocalDevice.UseSimplePOSLine;
            DocumentLines.Add(line);
        }

        Document.AssociatedDocument = original;
        Document.AssociatedDocumentId = original.Id;
        Document.AssociatedDocumentDeviceId = original.DeviceId;
        if (original.CustomerId > 0 && original.CustomerDeviceId.HasValue)
        {
            Customer = DatabaseRepository.GetCustomerById(original.CustomerId.Value, original.CustomerDeviceId.Value);
            SetCustomerOnDocument(Document, Customer);
        }

        BillingNumber = CorrectionBillingNumber;
        InitDocumentBillingNumber(Document, CorrectionBillingNumber);
        SelectedDocumentLine = DocumentLines.FirstOrDefault();
        UpdateDocument();
    }

    [RelayCommand]
    private void OnChangeBillingNumber()
    {
        var dialog = new DialogBillingNumbersViewModel();
        dialog.Init(BillingNumber, BillingNumbers?.ToArray() ?? []);
        MainWindow.ShowDialog(dialog, true);
        if (dialog.BillingNumber == null)
        {
            return;
        }

        BillingNumber = dialog.BillingNumber;
        InitDocumentBillingNumber(Document, BillingNumber);
        // The document type can change the VAT of every line (GC and FC are exempt).
        RefreshDocumentLinesTaxes();
        UpdateDocument();
    }

    [RelayCommand]
    private void OnChangeCustomer()
    {
        var dialog = new DialogChooseCustomerViewModel();
        dialog.Init();
        MainWindow.ShowDialog(dialog, true);
        if (dialog.Customer == null)
        {
            return;
        }

        Customer = dialog.Customer;
        SetCustomerOnDocument(Document, Customer);
        // The customer's loyalty card, if any, is offered as payment in the payment popup.
        CustomerCard = string.IsNullOrWhiteSpace(Customer.TaxRegistrationNumber)
            ? null
            : DatabaseRepository.GetCustomerLoyaltyFromTaxID(Customer.TaxRegistrationNumber);
        UpdateDocument();
    }

    /// <summary>
    /// Fills the e-tax-free form that the next payment sends with the document. Cancelling keeps
    /// the form already filled.
    /// </summary>
    [RelayCommand]
    private async Task OnSetETaxFree()
    {
        var dialog = new DialogETaxFreeViewModel();
        await dialog.InitAsync(eTaxFree, Document, vats, taxExemptions);
        MainWindow.ShowDialog(dialog, true);
        if (!dialog.DialogCanceled && dialog.EtaxFree != null)
        {
            eTaxFree = dialog.EtaxFree;
        }
    }

    /// <summary>
    /// Pay: opens the payment popup, which saves the document and prints it.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanSaveDocument))]
    private void OnSaveDocument()
    {
        var popup = CreatePaymentPopup();
        if (popup != null)
        {
            MainWindow.ShowFlyout(popup);
        }
    }

    private bool CanSaveDocument()
    {
        return Document != null && DocumentLines != null && DocumentLines.Count > 0 && Document.Total > 0;
    }

    /// <summary>
    /// Save and print: pays the total with the default payment mechanism without showing the
    /// payment popup.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanSaveDocument))]
    private async Task OnPrintDocumentDirect()
    {
        var popup = CreatePaymentPopup();
        if (popup != null)
        {
            await popup.DoPrintDocumentAsync();
        }
    }

    /// <summary>
    /// Activates the gift card whose code is typed.
    /// </summary>
    [RelayCommand]
    private async Task OnActivateGiftCard()
    {
        var code = MainWindow.ShowMessageInput(AppResources.GiftCard, AppResources.Code, null, true);
        if (string.IsNullOrWhiteSpace(code))
        {
            return;
        }

        var giftCard = await DatabaseRepository.GiftCardsGetAsync(code.Trim());
        if (giftCard == null)
        {
            MainWindow.ShowMessageBox(AppResources.Error, AppResources.GiftCardNotFound, false);
            return;
        }

        giftCard.IsActive = true;
        await DatabaseRepository.GiftCardUpdateAsync(giftCard);
    }

    /// <summary>
    /// Opens a working cash desk with the cash counted on the keypad when none is open for the
    /// user, and otherwise shows the closing popup.
    /// </summary>
    [RelayCommand]
    private async Task OnOpenCloseWorkingCashDesk()
    {
        var workingCashDesk = DatabaseRepository.GetWorkingCashDeskOpened(CacheService.CurrentUser.UserId);
        if (workingCashDesk == null)
        {
            var keypad = new DialogKeypadPageViewModel { WindowCustomTitle = AppResources.OpeningBalanceCash };
            MainWindow.ShowDialog(keypad, true);
            if (!keypad.DialogCanceled)
            {
                await DatabaseRepository.WorkingCaskDeskAddAsync(keypad.Value);
            }

            return;
        }

        var popup = new PopupWorkingCashDeskOperationsViewModel
        {
            WorkingCashDesk = workingCashDesk,
            OnCashDeskClosed = () => Navigate(new MainPageViewModel())
        };
        MainWindow.ShowFlyout(popup);
    }

    /// <summary>
    /// Saves the opened documents with lines as pending documents of the table or room. A sale
    /// without a table goes to the tables page, where the chosen table receives it.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanSaveDocumentAsPending))]
    private async Task OnSaveDocumentAsPending()
    {
        UpdateDocument();
        DocumentHeader current = null;
        foreach (var openedDocument in OpenedDocuments.Where(d => d.DocumentLines != null && d.DocumentLines.Any()).ToArray())
        {
            var pending = openedDocument.DeepClone();
            pending.DocumentDate = DateTime.Now;
            if (Table != null)
            {
                pending.TableId = Table.Id;
                pending.TableDeviceId = Table.DeviceId;
            }

            if (Room != null)
            {
                pending.RoomId = Room.Id;
                pending.RoomDeviceId = Room.DeviceId;
                pending.AdmissionId = Room.BookingAdmission?.Id;
                pending.AdmissionDeviceId = Room.BookingAdmission?.DeviceId;
            }

            var result = await DatabaseRepository.AddPendingDocumentAsync(pending);
            if (!string.IsNullOrWhiteSpace(result))
            {
                MainWindow.ShowMessageBox(AppResources.Error, result, false, dialogIcon: Icons.PackIconMaterialKind.InformationOutline);
                return;
            }

            if (ReferenceEquals(openedDocument, Document))
            {
                current = pending;
            }
        }

        if (Room != null)
        {
            Navigate(new RoomBookingPageViewModel());
            return;
        }

        Navigate(new TablesPageViewModel(Table == null ? current : null));
    }

    private bool CanSaveDocumentAsPending()
    {
        return Document != null && DocumentLines != null && DocumentLines.Count > 0;
    }

    [RelayCommand(CanExecute = nameof(CanPreviousOpenedDocument))]
    private void OnPreviousOpenedDocument()
    {
        SwitchOpenedDocument(-1);
    }

    private bool CanPreviousOpenedDocument()
    {
        return OpenedDocumentIndex() > 0;
    }

    [RelayCommand(CanExecute = nameof(CanNextOpenedDocument))]
    private void OnNextOpenedDocument()
    {
        SwitchOpenedDocument(1);
    }

    private bool CanNextOpenedDocument()
    {
        var index = OpenedDocumentIndex();
        return index >= 0 && index < OpenedDocuments.Count - 1;
    }

    [RelayCommand(CanExecute = nameof(CanNextPage))]
    private async Task OnNextPage()
    {
        productPage++;
        await GetProductsPageAsync();
    }

    /// <summary>
    /// Mirrors the NAV_RIGHT tile rule of ProcessProductsFound when the tiles are inside the grid.
    /// </summary>
    private bool CanNextPage()
    {
        if (LocalDevice == null)
        {
            return false;
        }

        var productsPerPage = LocalDevice.NumColumnsProductsPOS * LocalDevice.NumRowsProductsPOS;
        if (LocalDevice.ProductNavigationInfo == default(ProductNavigationInfo))
        {
            return productsPerPage * (productPage + 1) < numberOfProducts;
        }

        var pagEnd = productsPerPage * (productPage + 1) - 2 * productPage;
        return pagEnd < numberOfProducts || (pagEnd == numberOfProducts && LocalDevice.CanEditProductsOnPOS);
    }

    [RelayCommand(CanExecute = nameof(CanPreviousPage))]
    private async Task OnPreviousPage()
    {
        productPage--;
        await GetProductsPageAsync();
    }

    private bool CanPreviousPage()
    {
        return productPage > 0;
    }

    [RelayCommand]
    private async Task OnFilterCategory(PosItem item)
    {
        SelectedCategory = item;
        SearchProducts = string.Empty;
        await FilterProducts(string.Empty, ProductFilter.Code);
    }

    /// <summary>
    /// A barcode read or a typed search: a single match is added to the sale at once.
    /// </summary>
    [RelayCommand]
    private async Task OnSearchProducts()
    {
        await FilterProducts(SearchProducts, ProductFilter.All, true);
    }

    [RelayCommand]
    private async Task OnAddToDocument(PosItem item)
    {
        if (item?.Product == null)
        {
            return;
        }

        SelectedProduct = item;
        await DoAddToDocument(item.Product, item.Product.QuantityToBill.GetValueOrDefault(0));
        CheckForDiscounts();
        UpdateDocument();
        ValidationsService.CheckDocumentTotal(Document, fs_MaxTotal);
    }

    /// <summary>
    /// A long press on a product opens the products list on it.
    /// </summary>
    [RelayCommand]
    private void OnEditProduct(PosItem item)
    {
        Navigate(new ProductsPageViewModel { Search = item?.Product?.Code });
    }

    [RelayCommand]
    private void OnNewProduct()
    {
        Navigate(new ProductsPageViewModel());
    }

    [RelayCommand]
    private void OnRemoveLine()
    {
        RemoveSelectedLine();
    }

    #endregion

    #region Helpers used by PosSellingPageViewModel.cs

    /// <summary>
    /// A line edited in the lines grid (quantity, discount) ends its edit on the selected line:
    /// the document is then recomputed.
    /// </summary>
    partial void OnSelectedDocumentLineChanged(DocumentLine value)
    {
        if (value != null)
        {
            value.OnEndEdit = line => UpdateLineValues(line.Quantity, line.Discount, false);
        }
    }

    private void DocumentChanged()
    {
        SaveDocumentCommand.NotifyCanExecuteChanged();
        PrintDocumentDirectCommand.NotifyCanExecuteChanged();
        SaveDocumentAsPendingCommand.NotifyCanExecuteChanged();
    }

    private void UpdateDocumentsOpenedInfo()
    {
        DocumentsOpenedInfo = OpenedDocuments == null || OpenedDocuments.Count == 0
            ? string.Empty
            : $"{OpenedDocumentIndex() + 1}/{OpenedDocuments.Count}";
        PreviousOpenedDocumentCommand.NotifyCanExecuteChanged();
        NextOpenedDocumentCommand.NotifyCanExecuteChanged();
    }

    /// <summary>
    /// Recomputes the VAT of every line for the current customer and document type.
    /// </summary>
    private void RefreshDocumentLinesTaxes()
    {
        if (DocumentLines == null)
        {
            return;
        }

        var documentType = Document?.TypeId ?? DocumentType.FS;
        foreach (var documentLine in DocumentLines.Where(l => l.Product != null))
        {
            var line = documentLine;
            DocumentLine.GetProductVatInfo(ref line, Customer, line.Product, vats, taxExemptions,
                ProductTempVatOf(line.Product), documentType);
        }
    }

    /// <summary>
    /// Shows the stock left after the quantities already in the sale, for products that move
    /// stock.
    /// </summary>
    private void UpdateProductStock(Product product)
    {
        if (product == null || product.ChangeStock == false)
        {
            return;
        }

        var inDocument = DocumentLines?.Where(l => l.ProductId == product.Id && l.ProductDeviceId == product.DeviceId)
            .Sum(l => l.Quantity) ?? 0;
        product.StockInfo = (product.StockQuantity - inDocument).ToString("N" + product.QuantityDecimalPlaces,
            CultureInfo.CurrentCulture);
    }

    /// <summary>
    /// Adds the quantity to the product's line, or makes a new line with the product's VAT and
    /// price for the current customer. A quantity of zero or less counts as one; a product whose
    /// unit asks for its value takes the weight on the scale instead.
    /// </summary>
    private async Task DoAddToDocument(Product product, decimal quantity)
    {
        // A product sold by a unit that asks for its value (KG) is weighed on the scale.
        if (LocalDevice.UseScale && WeightScaleService.IsScaleOpen &&
            (measureUnits ??= DatabaseRepository.GetMeasureUnitsActive()).Any(u => u.AskForValue && u.Code == product.MeasureUnitCode))
        {
            quantity = await ReadWeightAsync(product.UnitPrice);
            if (quantity <= 0)
            {
                return;
            }
        }

        if (quantity <= 0)
        {
            quantity = 1;
        }

        var line = DocumentLines.FirstOrDefault(l => l.ProductId == product.Id && l.ProductDeviceId == product.DeviceId &&
                                                     l.MenuId == Guid.Empty && l.AssociatedDocId == null);
        if (line != null)
        {
            line.Quantity += quantity;
        }
        else
        {
            line = new DocumentLine
            {
                LineDate = DateTime.Now,
                Quantity = quantity,
                UserId = CacheService.CurrentUser?.UserId,
                UseSimpleLine = LocalDevice.UseSimplePOSLine
            };
            DocumentLine.GetProductBillingInfoForCustomer(ref line, Customer, product, vats, taxExemptions,
                ProductTempVatOf(product), Document.TypeId);
            DocumentLines.Add(line);
        }

        SelectedDocumentLine = line;
        UpdateProductStock(product);
    }

    /// <summary>
    /// The weight the scale reads for the product's unit price; 0 when none arrives in 5 seconds.
    /// </summary>
    private async Task<decimal> ReadWeightAsync(decimal price)
    {
        var weight = new TaskCompletionSource<decimal>(TaskCreationOptions.RunContinuationsAsynchronously);
        WeightScaleService.WeightReceived = w => weight.TrySetResult(w);
        WeightScaleService.ReadFromScale(price);
        return await Task.WhenAny(weight.Task, Task.Delay(5000)) == weight.Task ? weight.Task.Result : 0;
    }

    /// <summary>
    /// Applies today's store discounts to the lines of their categories or subcategories. A line
    /// that already has a discount keeps it.
    /// </summary>
    private void CheckForDiscounts()
    {
        if (priceDiscounts == null || DocumentLines == null)
        {
            return;
        }

        // WeekDay is read as ISO (Monday 1 to Sunday 7); 0 means every day.
        var today = DateTime.Now.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)DateTime.Now.DayOfWeek;
        foreach (var priceDiscount in priceDiscounts.Where(p => p.WeekDay <= 0 || p.WeekDay == today))
        {
            foreach (var line in DocumentLines.Where(l => l.Product != null && l.Discount == 0))
            {
                var category = priceDiscount.PriceDiscountCategories?.FirstOrDefault(c =>
                    (c.CategoryId == line.Product.CategoryId && c.CategoryDeviceId == line.Product.CategoryDeviceId) ||
                    (line.Product.SubCategory != null && c.SubCategoryId == line.Product.SubCategory.Id &&
                     c.SubCategoryDeviceId == line.Product.SubCategory.DeviceId));
                if (category != null)
                {
                    line.Discount = category.Discount ?? priceDiscount.Discount;
                }
            }
        }
    }

    private void UpdateProductPaggerInfo()
    {
        var productsPerPage = Math.Max(LocalDevice.NumColumnsProductsPOS * LocalDevice.NumRowsProductsPOS, 1);
        var pages = Math.Max((int)Math.Ceiling((decimal)numberOfProducts / productsPerPage), 1);
        ProductsPaggerInfo = $"{productPage + 1}/{pages}";
    }

    #endregion

    #region Private methods

    private ProductTempVat ProductTempVatOf(Product product)
    {
        return productTempVats?.FirstOrDefault(t => t.ProductId == product.Id && t.ProductDeviceId == product.DeviceId);
    }

    private int OpenedDocumentIndex()
    {
        return OpenedDocuments?.FindIndex(d => ReferenceEquals(d, Document)) ?? -1;
    }

    private void SwitchOpenedDocument(int step)
    {
        var index = OpenedDocumentIndex() + step;
        if (index < 0 || index >= OpenedDocuments.Count)
        {
            return;
        }

        UpdateDocument();
        Document = OpenedDocuments[index];
        RefreshBillingDocumentProperties();
        SetCustomerOnDocument(Document, Customer);
        UpdateDocumentsOpenedInfo();
    }

    /// <summary>
    /// Prepares the payment popup for the current document; null when a check fails.
    /// </summary>
    private PopupPrintBillingDocumentViewModel CreatePaymentPopup()
    {
        UpdateDocument();
        if (!ValidationsService.CheckDocumentTotal(Document, fs_MaxTotal) || !ValidationsService.CheckForCustomer(Document))
        {
            return null;
        }

        Document.Transport = Transport;
        Document.CustomerCard = CustomerCard;
        Document.DocumentDate = DateTime.Now;
        var products = DocumentLines.Where(l => l.Product != null).Select(l => l.Product).ToArray();
        var popup = new PopupPrintBillingDocumentViewModel();
        popup.Init(new PrintBillingDocumentPubSub
        {
            Document = Document,
            UseTables = Table != null,
            ShowChangePopup = LocalDevice.ShowChangeAfterPrinting,
            LocalDevice = LocalDevice,
            Allergenics = products.Select(p => p.Allergenic).Where(a => !string.IsNullOrWhiteSpace(a)).Distinct().ToArray(),
            AllergenicFiles = products.Where(p => p.AllergenicBlob != null).Select(p => p.AllergenicBlob).ToArray()
        }, eTaxFree, OnDocumentPaid);
        return popup;
    }

    /// <summary>
    /// After a saved payment: closes the pending document it came from, links the order number,
    /// and moves on to the next opened document or a new sale.
    /// </summary>
    private void OnDocumentPaid(PrintBillingDocumentChangePubSub result)
    {
        if (result == null || result.PrintCanceled || result.SwitchSimpleView || result.SwitchCompleteView)
        {
            return;
        }

        if (Document.PendingDocumentId > 0)
        {
            DatabaseRepository.ClosePendingDocument(new DocumentHeader
            {
                Id = Document.PendingDocumentId.Value,
                DeviceId = Document.PendingDocumentDeviceId.GetValueOrDefault(),
                SystemModifiedDate = DateTime.Now
            });
        }

        if (orderNumbering != null)
        {
            orderNumbering.DocId = Document.Id;
            orderNumbering.DocDeviceId = Document.DeviceId;
            DatabaseRepository.UpdateOrderNumbering(orderNumbering);
        }

        lastDocument = Document;
        eTaxFree = null;
        OpenedDocuments.RemoveAll(d => ReferenceEquals(d, Document));
        if (OpenedDocuments.Count > 0)
        {
            Document = OpenedDocuments[0];
            RefreshBillingDocumentProperties();
            UpdateDocumentsOpenedInfo();
        }
        else
        {
            InitBillingDocument();
        }

        InitOrderNumbering();
    }

    #endregion
}
