/*
 * Builds the POS selling screen's state: the action button list, the billing document being
 * edited, the customer and billing number placed on it, pending table or room documents, and the
 * paged product grid. InitBillingDocument and InitFromPendingDocument share the current Document,
 * DocumentLines and SelectedDocumentLine, and InitFromPendingDocument writes into whatever
 * Document is current. Line edits go through UpdateDocument, which copies DocumentLines back into
 * Document before totals are recalculated. GetProductsPageAsync and
 * GetProductsBySubCategoryPageAsync compute an item offset and page size that leave grid slots for
 * the navigation tiles. ProcessProductsFound then fills Products and appends those tiles using the
 * same page arithmetic.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Extensions;
using EvneZo.Icons;
using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;
using EvneZo.Services;

namespace EvneZo.ViewModels;

public sealed partial class PosSellingPageViewModel : BasePageViewModel
{
    /// <summary>
    /// Rebuilds PosActions from scratch on each call, so repeated calls never duplicate buttons;
    /// the order of the Add calls is the order the buttons appear in, and each button is gated by a
    /// LocalDevice flag or a view-model property.
    /// </summary>
    private void InitPosActions()
    {
        PosActions ??= [];
        PosActions.Clear();

        // Add sellers buttons on devices that can sell
        if (LocalDevice.ShowSellersButton)
        {
            // Seller buttons are numbered 1 to NumberOfSellersButtons; each takes the name of the
            // seller whose Number matches, else the formatted SellerNumber text. With three
            // buttons and only seller 2 defined, the captions are the formatted 1, seller 2's name
            // and the formatted 3.
            for (var i = 1; i <= LocalDevice.NumberOfSellersButtons; i++)
            {
                var seller = sellers?.FirstOrDefault(s => s.Number == i);
                PosActions.Add(
                    new MenuOptions
                    {
                        Command = SelectSellerCommand, CommandParameter = i,
                        Text = seller?.Name ?? string.Format(CultureInfo.CurrentCulture, AppResources.SellerNumber, i),
                        Icon = PackIconMaterialKind.AccountTie
                    }
                );
            }
        }

        // The generic seller button passes 0 as its parameter rather than a seller number, and its
        // caption is SellerNumber formatted with the literal "n".
        if (LocalDevice.ShowSellerNButton)
        {
            PosActions.Add(new MenuOptions
            {
                Command = SelectSellerCommand, CommandParameter = 0,
                Text = string.Format(AppResources.SellerNumber, "n"),
                Icon = PackIconMaterialKind.AccountTie
            });
        }

        // Add tare buttons to devices that use Scale module
        if (LocalDevice.ShowScaleTareButton)
        {
            // Both this tare button and the fixed-tare button below are gated by the same
            // ShowScaleTareButton flag, so they appear or disappear together.
            PosActions.Add(
                new MenuOptions
                {
                    Command = TarePlateCommand, Text = AppResources.Tare, Icon = PackIconMaterialKind.Scale
                }
            );
        }

        if (LocalDevice.ShowScaleTareButton)
        {
            PosActions.Add(
                new MenuOptions
                {
                    Command = FixTareCommand, Text = AppResources.TareFix, Icon = PackIconMaterialKind.Scale
                }
            );
        }

        if (LocalDevice.ShowScaleRemoveTareButton)
        {
            PosActions.Add(
                new MenuOptions
                {
                    Command = RemoveTareCommand, Text = AppResources.TareOff, Icon = PackIconMaterialKind.Scale
                }
            );
        }

        // Add function to show stocks
        if (LocalDevice.ShowStockButton)
        {
            PosActions.Add(
                new MenuOptions
                {
                    Command = OpenStocksCommand, Text = AppResources.Stock,
                    Icon = PackIconMaterialKind.PlusBoxMultipleOutline
                }
            );
        }

        // Add function to show the change
        if (LocalDevice.ShowChangeButton)
        {
            PosActions.Add(
                new MenuOptions
                {
                    Command = OpenLastDocumentChangeCommand, Text = AppResources.Change,
                    Icon = PackIconMaterialKind.CashRegister
                }
            );
        }

        // Add function to open cash drawer
        if (LocalDevice.ShowOpenCashDrawer)
        {
            PosActions.Add(
                new MenuOptions
                {
                    Command = OpenCashDrawerCommand, Text = AppResources.CashDrawer,
                    Icon = PackIconMaterialKind.ArchiveArrowDownOutline
                }
            );
        }

        // Add function to show ecommerce orders
        if (LocalDevice.ShowEcommerceButton)
        {
            PosActions.Add(
                new MenuOptions
                {
                    Command = ShowEcommerceOrdersCommand, Text = AppResources.Ecommerce,
                    Icon = PackIconMaterialKind.FileCloudOutline
                }
            );
        }

        // Add function to print a receipt on devices that can sell
        if (LocalDevice.ShowReceiptButton)
        {
            PosActions.Add(
                new MenuOptions
                {
                    Command = ReceiptCommand, Text = AppResources.Receipt,
                    Icon = PackIconMaterialKind.FileCheckOutline
                }
            );
        }

        // Add function to select a document for devolution
        if (LocalDevice.ShowDevolutionButton)
        {
            PosActions.Add(
                new MenuOptions
                {
                    Command = DevolutionCommand, Text = AppResources.Devolution, Icon = PackIconMaterialKind.Sync
                }
            );
        }

        if (LocalDevice.ShowBillingNumbersButton)
        {
            PosActions.Add(
                new MenuOptions
                {
                    Command = ChangeBillingNumberCommand, Text = AppResources.UIChangeBillingNumber,
                    Icon = PackIconMaterialKind.TagMultipleOutline
                }
            );
        }

        if (LocalDevice.ShowCustomersButton)
        {
            PosActions.Add(
                new MenuOptions
                {
                    Command = ChangeCustomerCommand, Text = AppResources.UICustomerShortcut,
                    Icon = PackIconMaterialKind.AccountSearch
                }
            );
        }

        if (LocalDevice.ShowETaxFreeButton)
        {
            PosActions.Add(
                new MenuOptions
                {
                    Command = SetETaxFreeCommand, Text = AppResources.ETaxFree, Icon = PackIconMaterialKind.Web
                }
            );
        }

        if (LocalDevice.ShowPayButton)
        {
            // The Pay button is bound to SaveDocumentCommand, not to a separate payment command.
            PosActions.Add(
                new MenuOptions
                {
                    Command = SaveDocumentCommand, Text = AppResources.Pay,
                    Icon = PackIconMaterialKind.CurrencyEur
                }
            );
        }

        if (LocalDevice.ShowPrintDirectButton)
        {
            PosActions.Add(
                new MenuOptions
                {
                    Command = PrintDocumentDirectCommand, Text = AppResources.UISaveAndPrint,
                    Icon = PackIconMaterialKind.PrinterPos
                }
            );
        }

        if (LocalDevice.ShowGiftCardButton)
        {
            PosActions.Add(
                new MenuOptions
                {
                    Command = ActivateGiftCardCommand, Text = AppResources.GiftCard,
                    Icon = PackIconMaterialKind.WalletGiftcard
                }
            );
        }

        // The working-desk and pending-document buttons depend on view-model state rather than
        // LocalDevice flags, so they reflect whatever those properties hold when this method runs.
        if (CanOpenCloseWorkingDesk)
        {
            PosActions.Add(
                new MenuOptions
                {
                    Command = OpenCloseWorkingCashDeskCommand, Text = AppResources.UICloseWorkingDesk,
                    Icon = PackIconMaterialKind.CashRegister
                }
            );
        }

        // Add function to save pending documents
        if (CanSavePendingDocument)
        {
            PosActions.Add(
                new MenuOptions
                {
                    Command = SaveDocumentAsPendingCommand, Text = AppResources.Tables,
                    Icon = PackIconMaterialKind.ViewDashboard
                }
            );
        }
    }

    /// <summary>
    /// Order numbering applies only when the device enables it and no table is selected; in every
    /// other case orderNumbering is cleared so later code sees no active order number.
    /// </summary>
    private void InitOrderNumbering()
    {
        if (!LocalDevice.UseOrderNumberingSystem || Table != null)
        {
            orderNumbering = null;
            return;
        }

        orderNumbering = DatabaseRepository.GetOrderNumbering();
        // TableName doubles as the order caption: the literal "PEDIDO: # " followed by the number
        // read from the repository.
        TableName = $"PEDIDO: # {orderNumbering.Number}";
    }

    /// <summary>
    /// Creates a fresh, empty document, makes it current and appends it to OpenedDocuments, so it
    /// becomes an extra open document rather than replacing the others. Its type starts as FS but
    /// is overwritten by the billing number when one exists.
    /// </summary>
    private void InitBillingDocument()
    {
        Transport = null;
        var newDoc = new DocumentHeader();
        // DocumentLines is cleared before the snapshot below, so the new document always starts
        // with an empty line array.
        InitDocumentLines();
        newDoc.Status = DocumentStatus.Normal;
        newDoc.TypeId = DocumentType.FS;
        newDoc.DocumentDate = DateTime.Now;
        newDoc.Total = 0;
        newDoc.AffectedValue = 0;
        newDoc.VATValue = 0;
        newDoc.Discount = 0;
        newDoc.CreatorUserId = CacheService.CurrentUser.UserId;
        newDoc.DocumentLines = DocumentLines.ToArray();
        SelectedDocumentLine = null;
        // A configured DefaultCustomer replaces the current Customer; otherwise the previous
        // customer carries over to the new document.
        if (DefaultCustomer != null)
        {
            Customer = DefaultCustomer;
        }

        SetCustomerOnDocument(newDoc, Customer);

        if (DefaultBillingNumber != null)
        {
            BillingNumber = DefaultBillingNumber;
        }

        if (Organization != null && newDoc.Organization == null)
        {
            newDoc.Organization = Organization;
            newDoc.DecimalPlaces = Organization.DecimalPlaces;
            newDoc.DecimalPlacesTaxes = Organization.DecimalPlacesTaxes;
        }

        // Runs after the organization is set, and sets TypeId and the tax-included mode from the
        // billing number; a null BillingNumber leaves the FS type in place.
        InitDocumentBillingNumber(newDoc, BillingNumber);
        PendingDocument = null;
        // Clearing PendingDocument and PendingDocumentId keeps the new document from being linked
        // to a table or room document that was loaded earlier.
        newDoc.PendingDocumentId = 0;
        newDoc.WithholdingValue = null;
        OpenedDocuments ??= [];
        OpenedDocuments.Add(newDoc);
        Document = newDoc;
        DocumentChanged();
        UpdateDocumentsOpenedInfo();
        CustomerCard = null;
    }

    /// <summary>
    /// Copies the customer's identity, tax and address data onto the document, then refreshes line
    /// taxes and fills the display properties. A null customer leaves both the document and the
    /// display fields untouched.
    /// </summary>
    private void SetCustomerOnDocument(DocumentHeader document, Customer customer)
    {
        // The three display fields are reset first, so any field the rules below do not set stays
        // null, for example no address is shown for the literal tax number "999999990".
        if (customer == null) return;
        CustomerName = null;
        CustomerTaxID = null;
        CustomerAddress = null;
        document.Customer = customer;
        document.CustomerId = customer.Id;
        document.CustomerDeviceId = customer.DeviceId;
        document.CustomerName = customer.Name;
        document.CustomerTaxID = customer.TaxRegistrationNumber;
        // When the customer has no tax registration country, the document country falls back to
        // "PT".
        document.CustomerCountry = customer.TaxRegistrationNumberCountry?.Code ?? "PT";
        document.CustomerAddress = customer.FullAddress;

        if (customer.Address != null)
        {
            document.CustomerZipCodeId = customer.Address.ZipCodeId;
            document.CustomerBuildingNr = customer.Address.BuildingNumber;
            document.CustomerFloorNr = customer.Address.FloorNumber;
            // A ZipCodeId of 1 or less replaces the full address on the document with the
            // address's DetailAddress alone.
            if (customer.Address.ZipCodeId <= 1)
            {
                document.CustomerAddress = customer.Address.DetailAddress;
            }
        }
        else
        {
            document.CustomerZipCodeId = null;
            document.CustomerBuildingNr = null;
            document.CustomerFloorNr = null;
        }

        // Line taxes are refreshed after the customer is set, since they may depend on the
        // customer data just copied.
        RefreshDocumentLinesTaxes();
        // A customer named "Desconhecido" is shown only as "NIF: " plus its tax number, with no
        // tax ID or address. Any other customer shows its name, plus tax ID and address unless the
        // tax number is "999999990" or the address is the literal "Desconhecido".
        if (string.Equals(customer.Name, "Desconhecido", StringComparison.OrdinalIgnoreCase))
        {
            CustomerName = "NIF: " + customer.TaxRegistrationNumber;
        }
        else
        {
            CustomerName = customer.Name;
            if (!string.Equals(customer.TaxRegistrationNumber, "999999990", StringComparison.OrdinalIgnoreCase))
            {
                // is it not 999999990
                CustomerTaxID = customer.TaxRegistrationNumber;
                if (!string.Equals(customer.FullAddress, "Desconhecido", StringComparison.OrdinalIgnoreCase))
                {
                    // and does it not have address 'Desconhecido'
                    CustomerAddress = customer.FullAddress;
                }
            }
        }
    }

    /// <summary>
    /// Initializes the billing document from the default cache documents
    /// </summary>
    private void InitBillingDocumentFromCache(IEnumerable<DocumentHeader> cacheDocuments)
    {
        // Replaces all open documents with the cached ones. An empty or null input falls back to
        // one fresh document; otherwise the first cached document becomes current and its lines
        // fill DocumentLines.
        Transport = null;
        OpenedDocuments.Clear();
        DocumentLines.Clear();
        if (cacheDocuments == null || !cacheDocuments.Any())
        {
            InitBillingDocument();
            return;
        }

        // Each cached document is given the current organization, and its lines are given the
        // device's simple-line display mode before they are shown.
        foreach (var document in cacheDocuments)
        {
            document.Organization = Organization;
            foreach (var line in document.DocumentLines)
            {
                line.UseSimpleLine = LocalDevice.UseSimplePOSLine;
            }
        }

        OpenedDocuments.AddRange(cacheDocuments);
        Document = OpenedDocuments[0];
        DocumentLines.AddRange(Document.DocumentLines);
        DocumentChanged();
        UpdateDocumentsOpenedInfo();
        CustomerCard = null;
    }

    /// <summary>
    /// Keeps the same DocumentLines collection instance when it already exists, so anything bound
    /// to it sees the Clear rather than a new collection.
    /// </summary>
    private void InitDocumentLines()
    {
        if (DocumentLines == null)
        {
            DocumentLines = [];
        }
        else
        {
            DocumentLines.Clear();
        }
    }

    /// <summary>
    /// Reloads the line list, selection, customer and billing number from the current Document. The
    /// first line is selected when there is one, and the customer falls back to DefaultCustomer.
    /// </summary>
    private void RefreshBillingDocumentProperties()
    {
        if (DocumentLines == null)
        {
            DocumentLines = [];
        }
        else
        {
            DocumentLines.Clear();
        }

        DocumentLines.AddRange(Document.DocumentLines);
        if (DocumentLines.Count > 0)
        {
            SelectedDocumentLine = DocumentLines[0];
        }

        Customer = Document.Customer;
        Customer ??= DefaultCustomer;

        if (DefaultBillingNumber != null)
        {
            BillingNumber = DefaultBillingNumber;
        }

        // BillingNumber ends up as the document's own billing number, which may be null.
        BillingNumber = Document.BillingNumber;
        PendingDocument = null;
        Document.WithholdingValue = null;
        DocumentChanged();
    }

    /// <summary>
    /// A null billing number leaves the document unchanged. Otherwise the document's billing
    /// number, id and type are set, and totals are recalculated only when the tax-included mode
    /// actually flips, for example a document without tax included moving to a billing number with
    /// tax included.
    /// </summary>
    private void InitDocumentBillingNumber(DocumentHeader doc, BillingNumber billingNumber)
    {
        if (billingNumber == null) return;
        doc.BillingNumber = billingNumber;
        doc.BillingNumberId = billingNumber.Id;
        doc.TypeId = billingNumber.DocTypeId;
        if (doc.IsTaxIncluded != billingNumber.IsTaxIncluded)
        {
            doc.IsTaxIncluded = billingNumber.IsTaxIncluded;
            doc.UpdateTotalsSummary();
            DocumentChanged();
        }
    }

    /// <summary>
    /// Loads the active billing numbers, keeps only those with DocumentTypeId 1 to 3, 7, 8 or 15,
    /// and picks the default. The default is the type stored in the "POSDefaultDocument" preference
    /// when it is above 0, otherwise type 2.
    /// </summary>
    private void InitBillingNumbers()
    {
        var billingNumbers = DatabaseRepository.GetBillingNumbersActive();
        if (billingNumbers != null)
        {
            // We don't need BillingNumbers that doesn't have a usage
            BillingNumbers = billingNumbers.Where(c => c.DocumentTypeId <= 3 || c.DocumentTypeId == 7 ||
                                                       c.DocumentTypeId == 8 || c.DocumentTypeId == 15);
            var posDefaultDoc = DatabaseRepository.GetPreferences("POSDefaultDocument", 0);
            DefaultBillingNumber = BillingNumbers.FirstOrDefault(c => posDefaultDoc > 0
                ? c.DocumentTypeId == posDefaultDoc
                : c.DocumentTypeId == 2);
        }

        // No BillingNumbers, try updating the database to see if there are new
        if (billingNumbers == null || !billingNumbers.Any())
        {
            var updateDb = MainWindow.ShowMessageBox(new MessageBoxOptions
            {
                Header = AppResources.Warning, Message = AppResources.MissingBillingNumbersTryUpdate,
                ShowCancel = true, AlertType = AlertType.Error
            });

            if (!updateDb)
            {
                this.Navigate(new MainPageViewModel());
                return;
            }

            MainWindow.SetWaitingIndicator(true);
            try
            {
                var cancellationToken = new CancellationTokenSource();
                MainWindow.RunTaskWithWaitingIndicator(async () =>
                {
                    await ApiService.UpdateDatabaseAsync(forceUpdate: true, cancellationToken.Token)
                        .DiscardContext();
                    Refresh();
                }, cancellationToken);
            }
            catch (Exception e)
            {
                LoggerService.LogException(e);
            }

            MainWindow.SetWaitingIndicator(false);
        }


        // If neither the preference nor type 2 matched, the default falls back to the billing
        // number with the lowest DocumentTypeId. An existing BillingNumber is kept, since it is
        // only assigned when null.
        DefaultBillingNumber ??=
            BillingNumbers.OrderBy(c => c.DocumentTypeId).FirstOrDefault();
        BillingNumber ??= DefaultBillingNumber;
        // The correction billing number is looked up in the unfiltered list, as the first entry
        // whose DocTypeId is NC.
        CorrectionBillingNumber = billingNumbers.FirstOrDefault(c => c.DocTypeId == DocumentType.NC);
    }

    /// <summary>
    /// Loads a table's or room's pending documents into the open documents. With docId above 0 only
    /// the document matching both docId and docDeviceId is loaded, with an error notice when none
    /// matches; otherwise every pending document is loaded.
    /// </summary>
    private void InitWorkingDocumentsFromTableCard(IEnumerable<DocumentHeader> workingDocuments, int docId = 0,
        int docDeviceId = 0)
    {
        if (workingDocuments == null || !workingDocuments.Any())
        {
            // There are no open documents
            return;
        }

        if (docId > 0)
        {
            var doc = workingDocuments.FirstOrDefault(c => c.Id == docId && c.DeviceId == docDeviceId);
            if (doc == null)
            {
                NotificationService.ShowError("Não foi possível carregar o documento", null, false,
                    "Fechar");
                return;
            }

            InitFromPendingDocument(doc);
            return;
        }

        // Set first pending document as current
        InitFromPendingDocument(workingDocuments.FirstOrDefault());
        // Open all new pending documents
        foreach (var doc in workingDocuments.Skip(1))
        {
            // The order matters: InitFromPendingDocument writes into the current Document, so a
            // new document must be made current before each further pending document is loaded.
            InitBillingDocument(); // Creates a new pending document
            InitFromPendingDocument(doc); // Load it from the current table/room
        }

        // The number of open documents may have changed, so the previous and next document
        // commands re-evaluate whether they can run.
        UpdateDocumentsOpenedInfo();
        PreviousOpenedDocumentCommand.NotifyCanExecuteChanged();
        NextOpenedDocumentCommand.NotifyCanExecuteChanged();
    }

    /// <summary>
    /// Does not replace Document; it copies the pending document's id, device id and lines into the
    /// current Document and records them as the pending link. The default billing number, table,
    /// room and customer are then applied, and totals are recalculated.
    /// </summary>
    private void InitFromPendingDocument(DocumentHeader pendingDoc)
    {
        if (pendingDoc == null)
        {
            NotificationService.ShowError("Não foi possível carregar o documento", null, false, "Fechar");
            return;
        }

        PendingDocument = pendingDoc;
        Document.Id = pendingDoc.Id;
        Document.DeviceId = pendingDoc.DeviceId;
        Document.PendingDocumentId = pendingDoc.Id;
        Document.PendingDocumentDeviceId = pendingDoc.DeviceId;
        Document.Status = DocumentStatus.Normal;
        // The current document takes the pending document's own line collection, so both refer to
        // the same lines.
        Document.DocumentLines = pendingDoc.DocumentLines;
        InitDocumentLines();
        foreach (var l in Document.DocumentLines)
        {
            l.UseSimpleLine = LocalDevice.UseSimplePOSLine;
        }

        DocumentLines.AddRange(Document.DocumentLines.ToArray());
        SelectedDocumentLine = DocumentLines.FirstOrDefault();
        InitDocumentBillingNumber(Document, DefaultBillingNumber);

        // The table is looked up from the pending document only when none is already selected,
        // which assumes TableDeviceId is set whenever TableId is.
        if (PendingDocument.TableId.HasValue && Table == null)
        {
            Table = DatabaseRepository.TableGet(PendingDocument.TableId.Value, PendingDocument.TableDeviceId.Value);
        }

        if (Table != null)
        {
            // Adds the Table info to the Document so we don't have to recalculate on each update
            Document.TableId = Table.Id;
            Document.TableDeviceId = Table.DeviceId;
            // A customer is read from the pending document only when a table is set and the
            // customer id is above 0.
            if (PendingDocument.CustomerId.GetValueOrDefault(0) > 0)
            {
                Customer = DatabaseRepository.GetCustomerById(PendingDocument.CustomerId.Value,
                    PendingDocument.CustomerDeviceId.Value);
            }
        }

        if (Room != null)
        {
            // Adds the Room info to the Document so we don't have to recalculate on each update
            Document.RoomId = Room.Id;
            Document.RoomDeviceId = Room.DeviceId;

            // If the room has a booking, mark the document with the booking's customer
            if (Room.BookingAdmission != null)
            {
                // This runs after the table step, so a room booking's customer replaces any
                // customer taken from the pending document.
                Customer = DatabaseRepository.GetCustomerById(Room.BookingAdmission.CustomerId,
                    Room.BookingAdmission.CustomerDeviceId);
            }
        }

        UpdateDocument();
    }

    /// <summary>
    /// After removal the first remaining line is selected, or null when the document is now empty,
    /// and totals are recalculated.
    /// </summary>
    private void RemoveSelectedLine()
    {
        if (SelectedDocumentLine == null)
        {
            return;
        }

        DocumentLines.Remove(SelectedDocumentLine);
        SelectedDocumentLine = DocumentLines.FirstOrDefault();
        UpdateDocument();
    }

    /// <summary>
    /// Pushes the UI line list into the document as a new list before recalculating, so every edit
    /// made to DocumentLines must pass through here to reach the document's totals.
    /// </summary>
    private void UpdateDocument()
    {
        Document.DocumentLines = DocumentLines.ToList();
        Document.UpdateTotalsSummary();
        DocumentChanged();
    }

    /// <summary>
    /// A quantity of 0 or less removes the selected line instead of updating it. With
    /// applyDiscountToAllLines every line gets newDiscount.
    /// </summary>
    private void UpdateLineValues(decimal newQuantity, decimal newDiscount, bool applyDiscountToAllLines)
    {
        if (SelectedDocumentLine == null)
        {
            return;
        }

        // Remove line from the document
        if (newQuantity <= 0)
        {
            RemoveSelectedLine();
            return;
        }

        if (applyDiscountToAllLines)
        {
            foreach (var line in DocumentLines)
            {
                line.Discount = newDiscount;
            }
        }

        // The product is loaded lazily when the line has none, using 0 for a missing id or device
        // id, so that stock can be refreshed for it.
        SelectedDocumentLine.Product ??= DatabaseRepository.GetProductActiveById(
            SelectedDocumentLine.ProductId.GetValueOrDefault(),
            SelectedDocumentLine.ProductDeviceId.GetValueOrDefault());
        UpdateProductStock(SelectedDocumentLine.Product);
        UpdateDocument();
    }

    /// <summary>
    /// Stores the filter and its type and restarts paging at page 0. When exactly one product
    /// matches and the caller asks for it, that product is added with its QuantityToBill (0 when
    /// unset), then discounts, totals and the maximum document total are checked, and the search
    /// text is cleared.
    /// </summary>
    private async Task FilterProducts(string filter, ProductFilter filterType, bool addToDocumentIfOnlyOneFound = false)
    {
        productFilter = filter;
        productPage = 0;
        this.filterType = filterType;
        await GetProductsPageAsync();

        // With the the filter, if there's only one result, it selects that one
        SelectedProduct = Products?.FirstOrDefault();
        if (SelectedProduct?.Product is { } && numberOfProducts == 1 && addToDocumentIfOnlyOneFound)
        {
            await DoAddToDocument(SelectedProduct.Product,
                SelectedProduct.Product.QuantityToBill.GetValueOrDefault(0));
            CheckForDiscounts();
            UpdateDocument();
            ValidationsService.CheckDocumentTotal(Document, fs_MaxTotal);
            SearchProducts = string.Empty;
        }
    }

    /// <summary>
    /// The count is read before the page is loaded, because the page method uses numberOfProducts
    /// to decide which navigation tiles need slots.
    /// </summary>
    private async Task FilterProductsBySubCategory(SubCategories subCategory)
    {
        productPage = 0;
        numberOfProducts = await GetProductsBySubCategoryCountAsync(subCategory);
        await GetProductsBySubCategoryPageAsync(subCategory);
    }

    /// <summary>
    /// Counts the matching products, then fetches one page whose offset and size leave grid slots
    /// for the navigation tiles that ProcessProductsFound adds afterwards.
    /// </summary>
    private async Task GetProductsPageAsync()
    {
        int catId;
        int catDeviceId;
        // The category is ignored, passing ids 0, when no category is selected or when searching
        // by barcode, by product barcode or across all products.
        if (SelectedCategory?.Category is not { } ||
            filterType is ProductFilter.Barcode or ProductFilter.All or ProductFilter.ProductBarcode)
        {
            catId = 0;
            catDeviceId = 0;
        }
        else
        {
            (catId, catDeviceId) = (SelectedCategory.Category.Id, SelectedCategory.Category.DeviceId);
        }

        numberOfProducts = await DatabaseRepository.ProductsCountPOSAsync(productFilter, catId, catDeviceId,
            LocalDevice.HideProductsNoStock, filterType);

        int productsPerPage = LocalDevice.NumColumnsProductsPOS * LocalDevice.NumRowsProductsPOS;
        // Without navigation tiles the offset is simply pages times slots per page, for example 40
        // on page 2 of a 20-slot grid.
        var productLimit = productsPerPage * productPage;

        if (LocalDevice.ProductNavigationInfo != default(ProductNavigationInfo))
        {
            if (productPage > 0)
            {
                // Page 0 shows at most slots minus one products (next tile) and later pages slots
                // minus two (previous and next). With 20 slots, page 1 starts at 20·1−1−0 = 19 and
                // page 2 at 40−1−2 = 37.
                productLimit = productsPerPage * productPage - 1 - 2 * (productPage - 1);

                // We need less products on each page because we'll add the navigation buttons
                // Subtract the previous button, when left nav button exists
            }

            // pagEnd is the number of products shown up to the end of this page if it had no next
            // tile: with 20 slots, 20 on page 0, 38 on page 1 and 56 on page 2.
            var pagEnd = productsPerPage * (productPage + 1) - 2 * productPage;

            // With 20 slots and 50 products, page 1 has pagEnd 38 below 50, so it fetches 20−1−1 =
            // 18 products from offset 19; page 2 has pagEnd 56, so it fetches 19 from offset 37,
            // of which 13 exist.
            if (pagEnd < numberOfProducts)
            {
                // Subtract the next button, when right nav button exists
                productsPerPage--;
            }
            else if (pagEnd == numberOfProducts && LocalDevice.CanEditProductsOnPOS)
            {
                // Subtract the product add, when right nav button exists
                productsPerPage--;
            }

            if (productPage > 0)
            {
                // Subtract the previous button, when left nav button exists
                productsPerPage--;
            }
        }

        var productsResult = await DatabaseRepository.ProductsRangePOSAsync(productLimit, productsPerPage, productFilter,
            catId, catDeviceId, LocalDevice.HideProductsNoStock, filterType);
        ProcessProductsFound(productsResult);
        UpdateProductPaggerInfo();
        NextPageCommand.NotifyCanExecuteChanged();
        PreviousPageCommand.NotifyCanExecuteChanged();
    }

    /// <summary>
    /// Pages products of one subcategory using the same offset formula as GetProductsPageAsync,
    /// reading numberOfProducts from FilterProductsBySubCategory.
    /// </summary>
    private async Task GetProductsBySubCategoryPageAsync(SubCategories subCategory)
    {
        int productsPerPage = LocalDevice.NumColumnsProductsPOS * LocalDevice.NumRowsProductsPOS;
        // The repository takes an item offset: page 0 shows one product less than the slots (next
        // button), each later page two less (previous and next), as in GetProductsPageAsync.
        int productOffset = productPage > 0 ? productsPerPage * productPage - 1 - 2 * (productPage - 1) : 0;
        if ((productPage + 1) * productsPerPage > numberOfProducts)
        {
            // Subtract the next button, when right nav button exists
            productsPerPage--;
        }
        else if ((productPage + 1) * productsPerPage == numberOfProducts && LocalDevice.CanEditProductsOnPOS)
        {
            // Subtract the product add, when right nav button exists
            productsPerPage--;
        }

        if (productPage > 0)
        {
            // Subtract the previous button, when left nav button exists
            productsPerPage--;
        }

        var productsResult = await DatabaseRepository.GetProductsBySubCategoryAsync(productOffset, productsPerPage,
            subCategory);
        ProcessProductsFound(productsResult);
        UpdateProductPaggerInfo();
        NextPageCommand.NotifyCanExecuteChanged();
        PreviousPageCommand.NotifyCanExecuteChanged();
    }

    private async Task<int> GetProductsBySubCategoryCountAsync(SubCategories subCategory)
    {
        return await DatabaseRepository.GetProductsBySubCategoryCountAsync(subCategory);
    }

    /// <summary>
    /// Prepares each product for display by defaulting POSName to Name, FontSize to 16 and Color to
    /// the theme color, applying the table's price level and refreshing stock. It then rebuilds
    /// Products and appends the navigation and add-product tiles.
    /// </summary>
    private void ProcessProductsFound(IEnumerable<Product> productsFound)
    {
        foreach (var product in productsFound)
        {
            if (string.IsNullOrWhiteSpace(product.POSName))
                product.POSName = product.Name;
            if (product.FontSize <= 0)
                product.FontSize = 16;
            if (string.IsNullOrWhiteSpace(product.Color))
                product.Color = themeColor;

            product.HideProductCode = LocalDevice.HideProductCode;
            // A table whose UsePrice is not UnitPrice replaces each product's UnitPrice with the
            // chosen price field, keeping UnitPrice when that field is null; this changes the
            // product objects themselves.
            if (Table != null && Table.UsePrice != ProductPrice.UnitPrice && productsFound != null
                              && productsFound.Any())
            {
                switch (Table.UsePrice)
                {
                    case ProductPrice.UnitPrice:
                        break;
                    case ProductPrice.PurchasePrice:
                        product.UnitPrice = product.PurchasePrice ?? product.UnitPrice;
                        break;
                    case ProductPrice.Pvp2:
                        product.UnitPrice = product.PVP2 ?? product.UnitPrice;
                        break;
                    case ProductPrice.Pvp3:
                        product.UnitPrice = product.PVP3 ?? product.UnitPrice;
                        break;
                    case ProductPrice.Pvp4:
                        product.UnitPrice = product.PVP4 ?? product.UnitPrice;
                        break;
                    case ProductPrice.Pvp5:
                        product.UnitPrice = product.PVP5 ?? product.UnitPrice;
                        break;
                    case ProductPrice.Pvp6:
                        product.UnitPrice = product.PVP6 ?? product.UnitPrice;
                        break;
                }
            }

            UpdateProductStock(product);
        }

        // Products is cleared rather than recreated when it exists, keeping the same collection
        // instance for bindings.
        if (Products == null)
            Products = [];
        else
            Products.Clear();

        foreach (var product in productsFound)
        {
            Products.Add(new PosItem(product, AddToDocumentCommand, EditProductCommand, height: 0,
                LocalDevice.ProductMainInfo));
        }

        // Uses the same pagEnd arithmetic as the page fetch, so the tiles added here match the
        // slots that were left free.
        if (LocalDevice.ProductNavigationInfo != default(ProductNavigationInfo))
        {
            var pagEnd = LocalDevice.NumColumnsProductsPOS *
                         LocalDevice.NumRowsProductsPOS * (productPage + 1) - 2 * productPage;
            if (productPage > 0)
            {
                Products.Add(new PosItem(PosItemAction.NAV_LEFT, PreviousPageCommand));
            }

            if (pagEnd < numberOfProducts)
            {
                Products.Add(new PosItem(PosItemAction.NAV_RIGHT, NextPageCommand));
            }
            else if (pagEnd == numberOfProducts && LocalDevice.CanEditProductsOnPOS)
            {
                Products.Add(new PosItem(PosItemAction.NAV_RIGHT, NextPageCommand));
            }

            // The add-product tile appears only when the current page ends before pagEnd, which
            // means at least one slot is left after the products. With 20 slots and 15 products,
            // page 0 has pagEnd 20, so it shows 15 products and the add tile.
            if (LocalDevice.CanEditProductsOnPOS && pagEnd > numberOfProducts)
            {
                Products.Add(new PosItem(PosItemAction.PLUS_PRODUCT, NewProductCommand));
            }
        }
    }
}
