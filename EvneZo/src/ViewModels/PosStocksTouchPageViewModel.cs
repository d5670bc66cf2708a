/*
 * Drives a touch page that records counted stock quantities per product into a supplier document,
 * then saves the document's stock changes and prints it. OnInitAsync checks the license and device
 * authorization, loads categories and subcategories, and fills the first product page. The product
 * list always comes through GetProductsPageAsync, or through the subcategory query when a
 * subcategory is selected, and each loaded page is run through ProcessProductsFound. Picking a
 * product runs DoAddToDocument and then the keypad dialog, and every line change ends in
 * UpdateDocument, which recomputes totals and refreshes command states.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Icons;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;
using EvneZo.ViewDialogModels;

namespace EvneZo.ViewModels {
  public sealed class PosStocksTouchPageViewModel : BasePageViewModel
  {
    #region Constructors

    /// <summary>
    /// Binds each command to its handler; the commands given a CanExecute predicate stay disabled
    /// until NotifyCanExecuteChanged is raised by the setters and helpers below.
    /// </summary>
    public PosStocksTouchPageViewModel()
    {
      AddToDocumentCommand = new RelayCommand<Product?>(OnAddToDocument);
      ChangeLineQtCommand = new RelayCommand(OnChangeLineQt, CanChangeLineQt);
      SaveDocumentCommand = new AsyncRelayCommand(OnSaveDocument, CanSaveDocument);
      PrintStocksCommand = new RelayCommand(OnPrintStocks);
      FilterProductsCommand = new RelayCommand(OnFilterProducts, CanFilterProducts);
      SearchProductsCommand = new AsyncRelayCommand(OnSearchProducts);
      FilterMainCategoryCommand = new AsyncRelayCommand<ProductCategories>(OnFilterMainCategory);
      FilterSubCategoriesCommand = new AsyncRelayCommand<SubCategories>(OnFilterSubCategories);
      NextPageCommand = new AsyncRelayCommand(OnNextPage, CanNextPage);
      PreviousPageCommand = new AsyncRelayCommand(OnPreviousPage, CanPreviousPage);
      LastPageCommand = new AsyncRelayCommand(OnLastPage, CanLastPage);
      FirstPageCommand = new AsyncRelayCommand(OnFirstPage, CanFirstPage);
    }

    #endregion

    #region Page Events

    public override async Task OnInitAsync(object? data = null)
    {
      // The waiting indicator is turned off on each early return and at the end, so every exit
      // path clears it.
      MainWindow.SetWaitingIndicator(true);

      if(DatabaseRepository.CheckLicense() == LicenseStatus.Invalid)
      {
        MainWindow.SetWaitingIndicator(false);
        MainWindow.ShowMessageBox(AppResources.Error, AppResources.LicenseInValid, false, 20, PackIconMaterialKind.InformationOutline, AlertType.Info);
        Navigate(new MainPageViewModel());
        return;
      }

      localSettings = LocalSettingsManager.GetLocalSettings();
      LocalDevice = CacheService.LocalDevice;

      // Training mode lets an unauthorized device open the page; without it the user is sent back
      // to the main page.
      if(!localSettings.IsDeviceAuth && !localSettings.IntrainingMode)
      {
        MainWindow.SetWaitingIndicator(false);
        MainWindow.ShowMessageBox(AppResources.Error, AppResources.DeviceNotAuth, false, 20, PackIconMaterialKind.InformationOutline, AlertType.Info);
        Navigate(new MainPageViewModel());
        return;
      }

      // A page size of zero or less from the device settings falls back to 10 products per page.
      numberOfProductsOnPage = LocalDevice!.NumProductsPagging;
      if(numberOfProductsOnPage <= 0)
        numberOfProductsOnPage = 10;

      skip = 0;
      take = numberOfProductsOnPage;
      filterType = ProductFilter.Barcode;

      // Creates the empty document and line collection before any product is loaded, because
      // ProcessProductsFound and DoAddToDocument read DocumentLines.
      InitBillingDocument();

      organization = DatabaseRepository.GetCurrentOrganization();

      PosConfiguration posConfiguration = DatabaseRepository.GetPosConfiguration();
      Categories = DatabaseRepository.ProductCategoriesGetActiveForPOS();

      // The configured default category is used only when both its Id and DeviceId are set and
      // match a loaded category; otherwise the first category is taken.
      if(posConfiguration != null)
      {
        if(posConfiguration.DefaultCategoryId != null)
        {
          if(posConfiguration.DefaultCategoryDeviceId != null
            && Categories != null)
          {
            SelectedCategory = Categories.FirstOrDefault(c =>
                                                        c.Id == posConfiguration.DefaultCategoryId!.Value
                                                        && c.DeviceId == posConfiguration.DefaultCategoryDeviceId!.Value);
          }
        }
      }

      if(Categories != null && SelectedCategory == null)
      {
        SelectedCategory = Categories.FirstOrDefault();
      }

      if(SelectedCategory != null)
      {
        // On a new instance allSubCategories is still unset at this point, so this call lists the
        // category's products by code filter rather than by subcategory.
        await OnFilterMainCategory(SelectedCategory);
      }

      allSubCategories = DatabaseRepository.GetSubCategoriesActive();
      if(allSubCategories != null)
      {
        if(SelectedCategory != null)
        {
          // Filters by CategoryId alone and leaves a deferred query, unlike OnFilterMainCategory,
          // which also matches CategoryDeviceId and materializes the result.
          SubCategories = allSubCategories.Where(c => c.CategoryId == SelectedCategory.Id)
                          .OrderBy(c => c.Code);

          ContainsSubCategories = SubCategories != null && SubCategories.Any();
        }
      }

      HideProductCode = LocalDevice!.HideProductCode;

      AddToDocumentCommand.NotifyCanExecuteChanged();
      MainWindow.SetWaitingIndicator(false);
    }

    public override void OnGoToMain()
    {
      base.OnGoToMain();
    }

    #endregion

    #region Public properties

    public LocalDevice? LocalDevice
    {
      get { return localDevice; }
      set { SetProperty(ref localDevice, value); }
    }

    /// <summary>
    /// Drives the window's waiting indicator directly and raises no property change notification.
    /// </summary>
    public bool IsWaiting
    {
      get { return iswaiting; }
      set
      {
        iswaiting = value;
        MainWindow.SetWaitingIndicator(iswaiting);
      }
    }

    public bool HideProductCode
    {
      get { return hideProductCode; }
      set { SetProperty(ref hideProductCode, value); }
    }

    public Product? SelectedProduct
    {
      get { return selectedProduct; }
      set { SetProperty(ref selectedProduct, value); }
    }

    public IEnumerable<Product>? Products
    {
      get { return products; }
      set
      {
        // Each new product list re-evaluates the four paging commands, since their CanExecute
        // predicates depend on Products.
        SetProperty(ref products, value);
        PaggerChanged();
      }
    }

    public ProductCategories? SelectedCategory
    {
      get { return selectedCategory; }
      set
      {
        SetProperty(ref selectedCategory, value);

        // The filter popup requires a selected category, so its command is re-evaluated here.
        FilterProductsCommand.NotifyCanExecuteChanged();
      }
    }

    public SubCategories? SelectedSubCategory
    {
      get { return selectedSubCategory; }
      set { SetProperty(ref selectedSubCategory, value); }
    }

    public bool ContainsSubCategories
    {
      get { return containsSubCategories; }
      set { SetProperty(ref containsSubCategories, value); }
    }

    public IEnumerable<ProductCategories>? Categories
    {
      get { return categories; }
      set { SetProperty(ref categories, value); }
    }

    public IEnumerable<SubCategories>? SubCategories
    {
      get { return subCategories; }
      set { SetProperty(ref subCategories, value); }
    }

    public SupplierDocument? Document
    {
      get { return document; }
      set { SetProperty(ref document, value); }
    }

    public System.Collections.ObjectModel.ObservableCollection<SupplierDocLine>? DocumentLines
    {
      get { return documentLines; }
      set { SetProperty(ref documentLines, value); }
    }

    public SupplierDocLine? SelectedDocumentLine
    {
      get { return selectedDocumentLine; }
      set
      {
        SetProperty(ref selectedDocumentLine, value);
        // Changing the quantity needs a selected line, so this refreshes that command.
        ChangeLineQtCommand.NotifyCanExecuteChanged();
      }
    }

    public string? SearchProducts
    {
      get { return searchProducts; }
      set { SetProperty(ref searchProducts, value); }
    }

    public bool IsPrinting
    {
      get { return isPrinting; }
      set
      {
        SetProperty(ref isPrinting, value);
        // While saving, IsPrinting disables the save command so it cannot run twice at once.
        SaveDocumentCommand.NotifyCanExecuteChanged();
      }
    }

    public decimal TotalQuantity
    {
      get { return totalQuantity; }
      set { SetProperty(ref totalQuantity, value); }
    }

    public Supplier Supplier
    {
      get { return supplier; }
      set { SetProperty(ref supplier, value); }
    }

    #endregion

    #region Commands

    public RelayCommand<Product?> AddToDocumentCommand { get; }
    private void OnAddToDocument(Product? product)
    {
      DoAddToDocument(product);
    }

    public RelayCommand FilterProductsCommand { get; }
    private bool CanFilterProducts()
    {
      return Categories != null && Categories.Any() && SelectedCategory != null;
    }

    /// <summary>
    /// Opens the filter popup with the current categories; its callback switches the category and
    /// reloads the first page with the chosen filter text and type.
    /// </summary>
    private void OnFilterProducts()
    {
      PopupProductsFilterViewModel popupProductsFilterViewModel = new PopupProductsFilterViewModel();
      popupProductsFilterViewModel.Init(new FilterProductsPubSub { Categories = Categories, Category = SelectedCategory },
                                        async (FilterProductsChangePubSub c) =>
                                        {
                                          SelectedCategory = c.Category;
                                          await FilterProducts(c.Filter, c.FilterType);
                                        });

      MainWindow.ShowFlyout<PopupProductsFilterViewModel>(popupProductsFilterViewModel);
    }

    public AsyncRelayCommand SearchProductsCommand { get; }
    /// <summary>
    /// ProductFilter.All makes GetProductsPageAsync ignore the selected category, so the search
    /// spans all categories.
    /// </summary>
    private async Task OnSearchProducts()
    {
      await FilterProducts(SearchProducts!, ProductFilter.All);
    }

    public AsyncRelayCommand<ProductCategories> FilterMainCategoryCommand { get; }
    /// <summary>
    /// Selecting a category clears the search text and, when the category has subcategories, loads
    /// the first one ordered by Code; otherwise it lists the category's products with an empty code
    /// filter.
    /// </summary>
    private async Task OnFilterMainCategory(ProductCategories category)
    {
      SelectedCategory = category;
      SearchProducts = string.Empty;

      if(allSubCategories != null)
      {
        SubCategories = allSubCategories.Where(c => c.CategoryId == category.Id && c.CategoryDeviceId == category.DeviceId)
                        .OrderBy(c => c.Code).ToArray();

        if(SubCategories != null && SubCategories.Any())
        {
          ContainsSubCategories = true;
          await DoFilterSubCategoriesAsync(SubCategories.First());
        }
        else
        {
          ContainsSubCategories = false;
          await FilterProducts(string.Empty, ProductFilter.Code);
        }
      }
      else
      {
        ContainsSubCategories = false;
        await FilterProducts(string.Empty, ProductFilter.Code);
      }
    }

    public AsyncRelayCommand<SubCategories> FilterSubCategoriesCommand { get; }
    private async Task OnFilterSubCategories(SubCategories subCategory)
    {
      await DoFilterSubCategoriesAsync(subCategory);
    }

    public RelayCommand ChangeLineQtCommand { get; }
    private bool CanChangeLineQt()
    {
      return DocumentLines != null && DocumentLines.Count > 0 && SelectedDocumentLine != null;
    }

    /// <summary>
    /// Unlike AskForQuantity, a cancelled keypad leaves the line untouched, and the entered value
    /// replaces the line's quantity rather than adding to it.
    /// </summary>
    private void OnChangeLineQt()
    {
      DialogKeypadPageViewModel dialogKeypadModel = new DialogKeypadPageViewModel { WindowCustomTitle = AppResources.Quantity };
      MainWindow.ShowDialog<DialogKeypadPageViewModel>(dialogKeypadModel);

      if(dialogKeypadModel.DialogCanceled)
        return;

      SelectedDocumentLine!.Quantity = dialogKeypadModel.Value;

      // The stock preview is refreshed only if the line's product is on the current page, matched
      // by product code.
      Product? product = Products!.FirstOrDefault(c => c.Code == SelectedDocumentLine!.ProductCode);
      UpdateProductStockInfo(product, SelectedDocumentLine!.Quantity);

      if(SelectedDocumentLine.Quantity <= 0)
        RemoveSelectedLine();

      UpdateDocument();
    }

    public RelayCommand PrintStocksCommand { get; }
    private void OnPrintStocks()
    {
      PrintingService.PrintStocks(Document!, DocumentLines!);
    }

    public AsyncRelayCommand SaveDocumentCommand { get; }
    private bool CanSaveDocument()
    {
      return Document != null && DocumentLines != null && DocumentLines.Count > 0 && !IsPrinting;
    }
    /// <summary>
    /// Ordering matters: the stock update must succeed before printing and leaving for the selling
    /// page; a failure keeps the document open for another try.
    /// </summary>
    private async Task OnSaveDocument()
    {
      IsPrinting = true;

      // The supplier chosen on the page (bound by the view) goes on the document saved and printed.
      Document!.Supplier = Supplier;
      // With no supplier chosen, both supplier ids are stored as 0.
      Document.SupplierId = Supplier?.Id ?? 0;
      Document.SupplierDeviceId = Supplier?.DeviceId ?? 0;

      if(await DatabaseRepository.UpdateProductStocksAsync(Document!, DocumentLines!))
      {
        PrintingService.PrintStocks(Document!, DocumentLines!);

        Navigate(new PosSellingPageViewModel());
      }
      else
      {
        MainWindow.ShowMessageBox(AppResources.Error, AppResources.CannotSave, false, 20, PackIconMaterialKind.InformationOutline, AlertType.Info);
      }

      IsPrinting = false;
    }

    public AsyncRelayCommand NextPageCommand { get; }
    /// <summary>
    /// Example with 25 products at 10 per page: skip 0 and 10 are below 15, so Next is enabled; at
    /// skip 20 it is not.
    /// </summary>
    private bool CanNextPage()
    {
      return Products != null && Products.Any() && skip < numberOfProducts - numberOfProductsOnPage;
    }

    private async Task OnNextPage()
    {
      skip += numberOfProductsOnPage;
      await GetProductsPageAsync();
    }

    public AsyncRelayCommand PreviousPageCommand { get; }
    private bool CanPreviousPage()
    {
      return Products != null && Products.Any() && skip > 0;
    }

    private async Task OnPreviousPage()
    {
      skip -= numberOfProductsOnPage;
      await GetProductsPageAsync();
    }

    public AsyncRelayCommand LastPageCommand { get; }
    private bool CanLastPage()
    {
      // The last page starts at (numPages - 1) * page size, e.g. 3 pages of 10 gives skip 20.
      return Products != null && Products.Any() &&
             skip < (numPages - 1) * numberOfProductsOnPage;
    }

    private async Task OnLastPage()
    {
      skip = (numPages - 1) * numberOfProductsOnPage;
      await GetProductsPageAsync();
    }

    public AsyncRelayCommand FirstPageCommand { get; }
    private bool CanFirstPage()
    {
      return Products != null && Products.Any() && skip > 0;
    }

    private async Task OnFirstPage()
    {
      skip = 0;
      await GetProductsPageAsync();
    }

    #endregion

    #region Data fields

    /// <summary>
    /// Every active subcategory, loaded once in OnInitAsync and filtered per category without
    /// another database call.
    /// </summary>
    private IEnumerable<SubCategories>? allSubCategories;

    private int numberOfProductsOnPage;
    /// <summary>
    /// Total row count for the current filter, used for page limits; the subcategory path sets it
    /// from a separate count query.
    /// </summary>
    private int numberOfProducts;
    private int skip; //nº produtos a saltar
    private int take;
    private int numPages;
    /// <summary>
    /// Filter text passed to the product query with filterType on every page load, so paging keeps
    /// the last search.
    /// </summary>
    private string? productFilter;
    private ProductFilter filterType;
    private LocalSettings? localSettings;
    private Organization? organization;

    private LocalDevice? localDevice;
    private bool iswaiting;
    private bool hideProductCode;
    private Product? selectedProduct;
    private IEnumerable<Product>? products;
    private ProductCategories? selectedCategory;
    private SubCategories? selectedSubCategory;
    private bool containsSubCategories;
    private IEnumerable<ProductCategories>? categories;
    private IEnumerable<SubCategories>? subCategories;
    private SupplierDocument? document;
    private System.Collections.ObjectModel.ObservableCollection<SupplierDocLine>? documentLines;
    private SupplierDocLine? selectedDocumentLine;
    private string? searchProducts;
    private bool isPrinting;
    private decimal totalQuantity;
    private Supplier? supplier;

    #endregion

    #region Functions

    /// <summary>
    /// A product already on the document gets its quantity replaced through the keypad; otherwise a
    /// new line with quantity 1 is added and the keypad asks for the real value.
    /// </summary>
    private void DoAddToDocument(Product? product)
    {
      if(product != null)
        SelectedProduct = product;

      if(SelectedProduct != null)
      {
        // When the argument is null, the earlier SelectedProduct is used for the category checks.
        if(SelectedCategory == null || SelectedCategory!.Id != SelectedProduct.CategoryId || SelectedCategory!.DeviceId != SelectedProduct.CategoryDeviceId)
        {
          // Switches to the product's own category so new lines and stock previews use it; if that
          // category is not loaded, SelectedCategory becomes null.
          SelectedCategory = categories!.FirstOrDefault(c => c.Id == SelectedProduct!.CategoryId && c.DeviceId == SelectedProduct!.CategoryDeviceId);
        }

        var docLines = DocumentLines!.Where(l => l.ProductId == SelectedProduct!.Id && l.ProductDeviceId == SelectedProduct!.DeviceId);

        if(docLines != null && docLines.Count() == 1)
        {
          SupplierDocLine line = docLines.FirstOrDefault()!;
          SelectedDocumentLine = line;
          AskForQuantity(SelectedDocumentLine);
        }
        else
        {
          // The line Id is the negated product Id; UnitPrice is the purchase price (0 when
          // missing), which is what document totals are built from.
          SupplierDocLine newDocLine = new SupplierDocLine
          {
            Id = -SelectedProduct.Id,
            Quantity = 1,
            Category = SelectedCategory,
            ProductCode = SelectedProduct.Code,
            ProductName = SelectedProduct.Name,
            ProductId = SelectedProduct.Id,
            ProductDeviceId = SelectedProduct.DeviceId,
            UnitPrice = SelectedProduct.PurchasePrice.GetValueOrDefault(),
            SellingPrice = SelectedProduct.UnitPrice,
            DecimalPlaces = organization!.DecimalPlaces
          };

          // Shows the product's stock plus 1 before the keypad sets the final quantity.
          UpdateProductStockInfo(SelectedProduct, 1);

          DocumentLines!.Add(newDocLine);
          SelectedDocumentLine = newDocLine;
          AskForQuantity(SelectedDocumentLine);
        }

        UpdateDocument();
      }
    }

    /// <summary>
    /// Called after any change to the lines so quantity and save commands re-check their
    /// conditions.
    /// </summary>
    private void DocumentChanged()
    {
      ChangeLineQtCommand.NotifyCanExecuteChanged();
      SaveDocumentCommand.NotifyCanExecuteChanged();
    }

    /// <summary>
    /// Builds a fresh document dated now with zero affected total and an empty line list, and
    /// clears the line selection.
    /// </summary>
    private void InitBillingDocument()
    {
      SupplierDocument newDocument = new SupplierDocument();

      InitDocumentLines();

      newDocument.DocumentDate = DateTime.Now;
      newDocument.AffectedTotal = 0m;

      SelectedDocumentLine = null;
      Document = newDocument;
      DocumentChanged();
    }

    private void InitDocumentLines()
    {
      DocumentLines = new System.Collections.ObjectModel.ObservableCollection<SupplierDocLine>();
    }

    /// <summary>
    /// After removal the first remaining line is selected, or none when the list is empty.
    /// </summary>
    private void RemoveSelectedLine()
    {
      if(SelectedDocumentLine != null)
      {
        DocumentLines!.Remove(SelectedDocumentLine);
        SelectedDocumentLine = DocumentLines!.FirstOrDefault();

        UpdateDocument();
      }
    }

    private void UpdateDocument()
    {
      if(DocumentLines == null || DocumentLines.Count == 0)
      {
        Document!.Total = 0;
        Document!.AffectedTotal = 0;
        TotalQuantity = 0;
      }
      else
      {
        Document!.Total = DocumentLines.Sum(c => c.Quantity * c.UnitPrice);
        Document!.AffectedTotal = DocumentLines.Sum(c => c.Quantity * c.UnitPrice);
        TotalQuantity = DocumentLines.Sum(c => c.Quantity);
      }

      DocumentChanged();
    }

    /// <summary>
    /// Clears any subcategory so GetProductsPageAsync runs the filtered query, resets to the first
    /// page, then derives the page count from the row count it returned.
    /// </summary>
    private async Task FilterProducts(string filter, ProductFilter filterType)
    {
      SelectedSubCategory = null;
      productFilter = filter;
      skip = 0;
      this.filterType = filterType;
      await GetProductsPageAsync();

      // Page count rounds up: 25 products at 10 per page gives Ceiling(2.5) = 3.
      numPages = (int)Math.Ceiling((decimal)numberOfProducts / numberOfProductsOnPage);

      SelectedProduct = Products?.FirstOrDefault();
      // A search that yields exactly one product adds it to the document straight away, shows its
      // category and clears the search box.
      if(SelectedProduct != null && Products!.Count() == 1 && !string.IsNullOrWhiteSpace(SearchProducts))
      {
        DoAddToDocument(SelectedProduct);

        if(Categories != null && Categories.Any())
        {
          SelectedCategory = Categories.FirstOrDefault(c => c.Id == SelectedProduct!.CategoryId
                                                          && c.DeviceId == SelectedProduct!.CategoryDeviceId);
        }
        else
        {
          // With no loaded categories, the product's category is fetched from the database
          // instead.
          SelectedCategory = DatabaseRepository.ProductCategoryGet(SelectedProduct!.CategoryId!, SelectedProduct!.CategoryDeviceId!);
        }

        SearchProducts = string.Empty;
      }
    }

    /// <summary>
    /// Counts the subcategory's products before loading the page so numPages is known when the new
    /// Products list refreshes the paging commands.
    /// </summary>
    private async Task FilterProductsBySubCategory(SubCategories subCategory)
    {
      SelectedSubCategory = subCategory;
      skip = 0;

      numberOfProducts = await GetProductsBySubCategoryCountAsync(subCategory);

      numPages = (int)Math.Ceiling((decimal)numberOfProducts / numberOfProductsOnPage);

      await GetProductsBySubCategoryPageAsync(subCategory);
    }

    private async Task GetProductsPageAsync()
    {
      if(SelectedSubCategory != null)
      {
        await GetProductsBySubCategoryPageAsync(SelectedSubCategory);
        return;
      }

      int categId, devId;

      // The selected category limits results only for filter types other than Barcode, All and
      // ProductBarcode; for those three, 0 and 0 are passed so the query spans every category.
      if(SelectedCategory != null && filterType != ProductFilter.Barcode && filterType != ProductFilter.All && filterType != ProductFilter.ProductBarcode)
      {
        categId = SelectedCategory.Id;
        devId = SelectedCategory.DeviceId;
      }
      else
      {
        categId = 0;
        devId = 0;
      }

      PaggedData<Product> pData;

      // Uses the shared skip and take, so page commands only change skip and call this again.
      pData = await DatabaseRepository.ProductsGetActiveAsync(skip, take, productFilter, categId, devId, LocalDevice!.HideProductsNoStock, filterType, true);

      numberOfProducts = pData!.NumberOfRows;

      // With no rows, the list is cleared, so an empty search shows no products.
      if(pData.NumberOfRows > 0)
        ProcessProductsFound(pData.Data);
      else
        Products = Enumerable.Empty<Product>();
    }

    private async Task GetProductsBySubCategoryPageAsync(SubCategories subCategory)
    {
      var productsFound = await DatabaseRepository.GetProductsBySubCategoryAsync(skip, take, subCategory);

      ProcessProductsFound(productsFound);
    }

    private async Task<int> GetProductsBySubCategoryCountAsync(SubCategories subCategory)
    {
      return await DatabaseRepository.GetProductsBySubCategoryCountAsync(subCategory);
    }

    /// <summary>
    /// Uses the POS name for display when one is set, and shows each product's stock plus any
    /// quantity already on the document lines with its code.
    /// </summary>
    private void ProcessProductsFound(IEnumerable<Product> productsFound)
    {
      foreach(Product p in productsFound)
      {
        if(!string.IsNullOrWhiteSpace(p.POSName))
          p.Name = p.POSName!;

        decimal curQt = 0;

        // Example: two lines for the same code with 2 and 3 units add 5 to the shown stock.
        if(DocumentLines != null)
          curQt = DocumentLines.Where(c => c.ProductCode == p.Code).Sum(c => c.Quantity);

        UpdateProductStockInfo(p, curQt);
      }

      Products = productsFound;
    }

    private void PaggerChanged()
    {
      // Raising the change events makes the bound buttons call the CanExecute predicates again
      // with the new Products.
      FirstPageCommand.NotifyCanExecuteChanged();
      NextPageCommand.NotifyCanExecuteChanged();
      LastPageCommand.NotifyCanExecuteChanged();
      PreviousPageCommand.NotifyCanExecuteChanged();
    }

    private async Task DoFilterSubCategoriesAsync(SubCategories subCategory)
    {
      // Clears the search box so a later page load does not carry stale text into the view.
      SearchProducts = string.Empty;
      await FilterProductsBySubCategory(subCategory);
    }

    /// <summary>
    /// Sets StockInfo to stock plus the given quantity, formatted with no decimals; e.g. stock 12
    /// and quantity 3 shows 15.
    /// </summary>
    private void UpdateProductStockInfo(Product? product, decimal quantity)
    {
      if(product == null || SelectedCategory == null)
        return;

      // A product's own ChangeStock setting overrides its category's; when neither enables stock
      // tracking, StockInfo is left unchanged.
      if(product.ChangeStock.HasValue ? product.ChangeStock.Value : SelectedCategory.ChangeStock)
      {
        product.StockInfo = (product.StockQuantity + quantity).ToString("N0");
      }
    }

    /// <summary>
    /// Replaces the line's quantity with the keypad value and keeps three decimal places for it; a
    /// value of zero or less removes the line from the document instead.
    /// </summary>
    private void AskForQuantity(SupplierDocLine line)
    {
      DialogKeypadPageViewModel dialogKeypadModel = new DialogKeypadPageViewModel { WindowCustomTitle = AppResources.Quantity };
      MainWindow.ShowDialog<DialogKeypadPageViewModel>(dialogKeypadModel);

      if(dialogKeypadModel.Value <= 0)
      {
        DocumentLines!.Remove(line);
        SelectedDocumentLine = null;
      }
      else
      {
        line.DecimalPlaces = 3;
        line.Quantity = dialogKeypadModel.Value;
      }

      // Refreshes the stock preview and totals for either outcome, so the page always matches the
      // current lines.
      UpdateProductStockInfo(SelectedProduct, line.Quantity);
      UpdateDocument();
    }

    #endregion
  }
}
