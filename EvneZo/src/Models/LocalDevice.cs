namespace EvneZo.Models;

/// <summary>
/// Settings for one POS device. Initializers give the values a new instance starts with; properties
/// without one start at 0, false or null.
/// </summary>
public sealed class LocalDevice
{
    #region Identification
    public int Id { get; set; }

    /// <summary>
    /// LocalSettings.UpdateLocalDeviceUpdate overwrites AppServerCode and the database, backup,
    /// document-limit and device-auth values below from LocalSettings. Edits made only on this
    /// object are replaced there.
    /// </summary>
    public string AppServerCode { get; set; }

    public string StoreInfo { get; set; }

    public int EscFiscalLineHeight { get; set; }

    public int DeviceId { get; set; }

    public string License { get; set; }

    /// <summary>
    /// Read from the current Windows user's desktop each time an instance is created.
    /// </summary>
    public string SaftFolder { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
    public bool CreateDatabaseBackups { get; set; }
    public string DatabaseBackupFolder { get; set; }
    public string DatabaseFolder { get; set; }
    public int NumMaxDocuments { get; set; }
    public bool IsDeviceAuth { get; set; }
    /// <summary>
    /// In LocalSettings the default for this value is a .db file path, not a folder.
    /// </summary>
    public string DatabaseFolderTrainingMode { get; set; }

    #endregion

    #region Config devices

    public string Name
    {
        get; set;
    }
    /// <summary>
    /// POS has or uses tables
    /// </summary>
    public bool UseTables { get; set; }

    /// <summary>
    /// Show or use scheduler
    /// </summary>
    public bool UseScheduler { get; set; }

    /// <summary>
    /// Batch close all forms and enter in pos mode on load.
    /// </summary>
    public bool LoadOnFullScreen { get; set; }

    /// <summary>
    /// Login window, see App Logon Details
    /// </summary>
    public bool ShowSimplifiedLogin { get; set; }

    /// <summary>
    /// Optimize borders Margins and Paddings
    /// </summary>
    public bool OptimizeForTouch { get; set; }

    public int ListItemHeight { get; set; } = 150;

    public int ListItemWidth { get; set; } = 150;

    /// <summary>
    /// Number of columns products on POS
    /// </summary>
    public int NumColumnsProductsPOS { get; set; } = 4;

    /// <summary>
    /// Number of rows products on POS
    /// </summary>
    public int NumRowsProductsPOS { get; set; } = 4;

    /// <summary>
    /// Number of columns categories on POS
    /// </summary>
    public int NumColumnsCategoriesPOS { get; set; } = 4;

    /// <summary>
    /// Number of columns rooms on POS
    /// </summary>
    public int NumColumnsRoomsPOS { get; set; } = 4;

    /// <summary>
    /// Size rooms on POS
    /// </summary>
    public int RoomsHeightPOS { get; set; } = 150;

    public int FavoriteProductsHeightPOS { get; set; } = 150;

    public int NumColumnsFavoriteProductsPOS { get; set; } = 5;

    /// <summary>
    /// Number of columns tables on POS
    /// </summary>
    public int NumColumnsTablesPOS { get; set; } = 4;

    /// <summary>
    /// Number of rows tables on POS
    /// </summary>
    public int NumRowsTablesPOS { get; set; } = 4;

    /// <summary>
    /// Size products on POS.
    /// </summary>
    public int ProductItemHeight { get; set; } = 100;

    /// <summary>
    /// Size category item on POS.
    /// </summary>
    public int CategoryItemWidth { get; set; } = 90;

    /// <summary>
    /// Size category item on POS.
    /// </summary>
    public int CategoryItemHeight { get; set; } = 80;

    /// <summary>
    /// Number of products on page POS
    /// </summary>
    public int NumProductsPagging { get; set; } = 10;


    /// <summary>
    /// Only shows products that have stock.
    /// </summary>
    public bool HideProductsNoStock { get; set; } = false;

    /// <summary>
    /// Shows a warning if product stock is low.
    /// </summary>
    public bool ShowWarningLowStock { get; set; } = false;

    public bool ShowTransportBillingDocuments { get; set; } = false;

    /// <summary>
    /// Shows exit button on POS categories
    /// </summary>
    public bool ShowExitButtonOnCategories { get; set; }

    /// <summary>
    /// Shows search on POS products
    /// </summary>
    public bool ShowProductSearchOnPOS { get; set; } = false;

    /// <summary>
    /// Max entries to show on charts
    /// </summary>
    public int ChartMaxTop { get; set; } = 10;

    /// <summary>
    /// Width of the order lines column in every layout built from a device. The * products column
    /// takes whatever space the other columns leave.
    /// </summary>
    public int PosLinesWidth { get; set; } = 350;

    /// <summary>
    /// Name of the printer on kitchen
    /// </summary>
    public string PrinterNameKitchen { get; set; }

    /// <summary>
    /// Name of the printer on roll
    /// </summary>
    public string PrinterNameRoll { get; set; }

    /// <summary>
    /// Name of the printer on A4
    /// </summary>
    public string PrinterNameA4 { get; set; }

    /// <summary>
    /// Name of the printer or label rolls
    /// </summary>
    public string PrinterNameLabels { get; set; }

    /// <summary>
    /// Name of the printer on A5
    /// </summary>
    public string PrinterNameA5 { get; set; }

    public string PrinterConfigName { get; set; }

    /// <summary>
    /// USB vendor and product ids are kept as text; no format is enforced here.
    /// </summary>
    public string UsbVID { get; set; }

    public string UsbPID { get; set; }

    /// <summary>
    /// Defaults to TOP. Layouts.GetLayout builds a left or right layout only for LEFT or RIGHT and
    /// a top layout for anything else, passing LinesFullHeight as maxLinesHeight.
    /// </summary>
    public LayoutInfo PosLayoutInfo { get; set; } = LayoutInfo.TOP;

    public ProductNavigationInfo ProductNavigationInfo { get; set; } = ProductNavigationInfo.INTERNAL;

    /// <summary>
    /// Has no initializer, so it starts at 0. With NumColumnsCategoriesPOS it becomes the column
    /// count of the category strips in the TOP layout. In LEFT and RIGHT, where the strips are
    /// vertical, it becomes the row count.
    /// </summary>
    public int NumColumnsSubCategoriesPOS { get; set; }

    /// <summary>
    /// Number os sellers buttons on POS categories
    /// </summary>
    public int NumberOfSellersButtons { get; set; }

    /// <summary>
    /// Lines full height for POS
    /// </summary>
    public bool LinesFullHeight { get; set; }

    /// <summary>
    /// Main element on products PO
    /// </summary>
    public PosProductMainInfo ProductMainInfo { get; set; }

    /// <summary>
    /// The user can alter device configurations
    /// </summary>
    public bool UserCanAlterConfiguration { get; set; }

    /// <summary>
    /// Confirm before print the billing document
    /// </summary>
    public bool ConfirmBeforePrintBillingDoc { get; set; }

    /// <summary>
    /// Show the change after print the billing document
    /// </summary>
    public bool ShowChangeAfterPrinting { get; set; }

    /// <summary>
    /// Show change button on sell button area
    /// </summary>
    public bool ShowChangeButton { get; set; }

    /// <summary>
    /// Show the open cash drawer button
    /// </summary>
    public bool ShowOpenCashDrawer { get; set; }
    /// <summary>
    /// Show pay button on sell buttons area
    /// </summary>
    public bool ShowPayButton { get; set; }
    /// <summary>
    /// Show gift card button on sell buttons area
    /// </summary>
    public bool ShowGiftCardButton { get; set; }
    /// <summary>
    /// Show devolution button on sell buttons area
    /// </summary>
    public bool ShowDevolutionButton { get; set; }

    /// <summary>
    /// Print allergenic information
    /// </summary>
    public bool PrintAllergenic { get; set; }

    /// <summary>
    /// Hide product code
    /// </summary>
    public bool HideProductCode { get; set; }

    /// <summary>
    /// Edit the products information on pos
    /// </summary>
    public bool CanEditProductsOnPOS { get; set; }

    /// <summary>
    /// Show customer on pos
    /// </summary>
    public bool ShowCustomer { get; set; }

    public bool ShowDocumentTotals { get; set; }

    /// <summary>
    /// Show stock button on pos
    /// </summary>
    public bool ShowStockButton { get; set; }

    /// <summary>
    /// Show e-Tax-free button on pos
    /// </summary>
    public bool ShowETaxFreeButton { get; set; }

    //Show receipt button on pos
    public bool ShowReceiptButton { get; set; }

    public bool ShowEcommerceButton { get; set; }

    public bool ShowScaleTareButton { get; set; }

    public bool ShowScaleRemoveTareButton { get; set; }

    public bool ShowSellersButton { get; set; }

    public bool ShowSellerNButton { get; set; }

    public bool ShowBillingNumbersButton { get; set; }

    /// <summary>
    /// Show customer button on pos
    /// </summary>
    public bool ShowCustomersButton { get; set; }

    /// <summary>
    /// Show direct to print page
    /// </summary>
    public bool ShowPrintDirectButton { get; set; }

    /// <summary>
    /// show keypad
    /// </summary>
    public bool ShowKeypad { get; set; }

    /// <summary>
    /// show actions to be implemented in each selected line, option and availability will be relative to the type of line
    /// </summary>
    public bool ShowLineActionsArea { get; set; }

    /// <summary>
    /// Show duplicate line button
    /// </summary>
    public bool ShowDuplicateLineButton { get; set; }

    /// <summary>
    /// Show edit line button
    /// </summary>
    public bool ShowEditLineButton { get; set; }

    /// <summary>
    /// Show delete line button
    /// </summary>
    public bool ShowDeleteLineButton { get; set; }

    /// <summary>
    /// Show the button to change quantity to a new value
    /// </summary>
    public bool ShowSetLineQuantityButton { get; set; }

    /// <summary>
    /// Show the button that decrements the quantity by one or the set value in the selector if it exists
    /// </summary>
    public bool ShowRemoveLineQuantityButton { get; set; }

    /// <summary>
    /// Show the button that increments the quantity by one or the set value in the selector if it exists
    /// </summary>
    public bool ShowAddLineQuantityButton { get; set; }

    /// <summary>
    /// Show the button to update the price of the selected line
    /// </summary>
    public bool ShowSetLinePriceButton { get; set; }

    /// <summary>
    /// Show the button to update observations of the selected line
    /// </summary>
    public bool ShowSetLineObservationsButton { get; set; }

    /// <summary>
    /// Can print gift reports
    /// </summary>
    public bool CanPrintGiftReport { get; set; }

    /// <summary>
    /// Must use working cash desk
    /// </summary>
    public bool MustUseWorkingCashDesk { get; set; }

    /// <summary>
    /// Multiple opens documents
    /// </summary>
    public bool CanHaveMultipleDocuments { get; set; }

    /// <summary>
    /// Product categories grouped by category
    /// </summary>
    public bool GroupByCategory { get; set; }

    /// <summary>
    /// Products with simplified line
    /// </summary>
    public bool UseSimplePOSLine { get; set; }

    /// <summary>
    /// When a room is selected, open selling page directly
    /// </summary>
    public bool OpenSellingPageDirect { get; set; }

    /// <summary>
    /// Order POS product lines by its internal code number.
    /// </summary>
    public bool OrderLinesByProductCode { get; set; }

    /// <summary>
    /// Order POS product lines by its name.
    /// </summary>
    public bool OrderLinesByProductName { get; set; }

    /// <summary>
    /// Shows line editor after product selection
    /// </summary>
    public bool ShowLineEditorAfterProductSelection { get; set; }

    /// <summary>
    /// Cache products and categories information
    /// </summary>
    public bool CacheProducts { get; set; }

    /// <summary>
    /// Ignores close the application before closing all threads
    /// </summary>
    public bool IgnoreCloseApp { get; set; }

    /// <summary>
    /// When a table is selected, add a button on table pos to insert new orders with numbering for a specif table
    /// </summary>
    public bool UseOrderNumberingSystem { get; set; }

    /// <summary>
    /// The only flag in this class that starts true.
    /// </summary>
    public bool LoadDocumentLines { get; set; } = true;

    #endregion

    #region Peripherials

    /// <summary>
    /// Device ids are nullable, and null means no id is stored. The Use* flags below are separate
    /// values and are not derived from these ids.
    /// </summary>
    public int? RollPrinterId { get; set; }

    public int? CustomerDisplayId { get; set; }

    public int? ScalesId { get; set; }

    public int? CashDrawerId { get; set; }

    public bool UseCustomerDisplay { get; set; }

    public bool UseSecondScreen { get; set; } 

    public bool UseScale { get; set; }

    public bool UseCashDrawer { get; set; }

    /// <summary>
    /// The cash machine that takes cash payments, null for none; IP and Port address a Cashlogy.
    /// </summary>
    public CoinerMachineType? CoinerMachineType { get; set; }

    public string CoinerMachineIP { get; set; }

    public int CoinerMachinePort { get; set; }

    #endregion

    #region Report Events

    /// <summary>
    /// Report ids per document code. Each is nullable and is null when no report id is stored for
    /// that code.
    /// </summary>
    public int? ReportFT { get; set; }

    public int? ReportFR { get; set; }

    public int? ReportFS { get; set; }

    public int? ReportFTAF { get; set; }

    public int? ReportFRAF { get; set; }

    public int? ReportFSAF { get; set; }

    public int? ReportRC { get; set; }

    public int? ReportNC { get; set; }

    public int? ReportNCAF { get; set; }

    public int? ReportGT { get; set; }

    public int? ReportGD { get; set; }

    /// <summary>
    /// Order close
    /// </summary>
    public int? ReportOC { get; set; }

    public int? ReportGift { get; set; }

    #endregion
}
