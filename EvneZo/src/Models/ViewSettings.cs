/*
 * Per-page settings for list views: a shared page size plus, for each page, boolean flags that
 * choose which grid columns are shown. Every flag is a private field wrapped by a property whose
 * setter goes through SetProperty, so a bound view can react when a column is toggled. The four
 * page classes share only ViewSettings, so a column added to one page's class appears in no other.
 * All flags start false, the default for bool, so a new instance shows no columns until values are
 * loaded or set.
 */
namespace EvneZo.Models;

/// <summary>
/// Base for every page settings class; unlike the four subclasses it is not sealed, and each of
/// them inherits Take.
/// </summary>
public class ViewSettings : MVVM.NotifyPropertyChanged
{
    /// <summary>
    /// Defaults to 10 for every page; it is a plain auto-property, so a change raises no
    /// notification from this setter, and nothing stops zero or negative values.
    /// </summary>
    public int Take { get; set; } = 10;
}

/// <summary>
/// Nineteen column flags for the product list: identity, stock and price columns, tax, category,
/// unit, active state and image.
/// </summary>
public sealed class View_PosProductsPage_Settings : ViewSettings
{
    /// <summary>
    /// Each block pairs a field with the property that passes that same field by ref to
    /// SetProperty; when copying a block, both names must change, or two properties end up writing
    /// one field.
    /// </summary>
    private bool column_OrderPOS_Visible;
    public bool Column_OrderPOS_Visible
    {
        get => column_OrderPOS_Visible;
        set => SetProperty(ref column_OrderPOS_Visible, value);
    }

    private bool column_Code_Visible;
    public bool Column_Code_Visible
    {
        get => column_Code_Visible;
        set => SetProperty(ref column_Code_Visible, value);
    }

    /// <summary>
    /// Code, Name and POSName are separate flags, so either name, both or neither can be shown
    /// beside the code.
    /// </summary>
    private bool column_Name_Visible;
    public bool Column_Name_Visible
    {
        get => column_Name_Visible;
        set => SetProperty(ref column_Name_Visible, value);
    }

    private bool column_POSName_Visible;
    public bool Column_POSName_Visible
    {
        get => column_POSName_Visible;
        set => SetProperty(ref column_POSName_Visible, value);
    }

    private bool column_MainBarCode_Visible;
    public bool Column_MainBarCode_Visible
    {
        get => column_MainBarCode_Visible;
        set => SetProperty(ref column_MainBarCode_Visible, value);
    }

    private bool column_StockQuantity_Visible;
    public bool Column_StockQuantity_Visible
    {
        get => column_StockQuantity_Visible;
        set => SetProperty(ref column_StockQuantity_Visible, value);
    }

    /// <summary>
    /// Average, purchase and unit price each have their own flag, so any mix of these columns can
    /// be shown.
    /// </summary>
    private bool column_AveragePrice_Visible;
    public bool Column_AveragePrice_Visible
    {
        get => column_AveragePrice_Visible;
        set => SetProperty(ref column_AveragePrice_Visible, value);
    }

    private bool column_PurchasePrice_Visible;
    public bool Column_PurchasePrice_Visible
    {
        get => column_PurchasePrice_Visible;
        set => SetProperty(ref column_PurchasePrice_Visible, value);
    }

    private bool column_UnitPrice_Visible;
    public bool Column_UnitPrice_Visible
    {
        get => column_UnitPrice_Visible;
        set => SetProperty(ref column_UnitPrice_Visible, value);
    }

    /// <summary>
    /// PVP2 through PVP6 are five separate flags with no grouping, so showing or hiding all of them
    /// takes five assignments.
    /// </summary>
    private bool column_PVP2_Visible;
    public bool Column_PVP2_Visible
    {
        get => column_PVP2_Visible;
        set => SetProperty(ref column_PVP2_Visible, value);
    }

    private bool column_PVP3_Visible;
    public bool Column_PVP3_Visible
    {
        get => column_PVP3_Visible;
        set => SetProperty(ref column_PVP3_Visible, value);
    }

    private bool column_PVP4_Visible;
    public bool Column_PVP4_Visible
    {
        get => column_PVP4_Visible;
        set => SetProperty(ref column_PVP4_Visible, value);
    }

    private bool column_PVP5_Visible;
    public bool Column_PVP5_Visible
    {
        get => column_PVP5_Visible;
        set => SetProperty(ref column_PVP5_Visible, value);
    }

    private bool column_PVP6_Visible;
    public bool Column_PVP6_Visible
    {
        get => column_PVP6_Visible;
        set => SetProperty(ref column_PVP6_Visible, value);
    }

    /// <summary>
    /// VatCode, CategoryCode and MeasureUnitCode each toggle one column on their own.
    /// </summary>
    private bool column_VatCode_Visible;
    public bool Column_VatCode_Visible
    {
        get => column_VatCode_Visible;
        set => SetProperty(ref column_VatCode_Visible, value);
    }

    private bool column_CategoryCode_Visible;
    public bool Column_CategoryCode_Visible
    {
        get => column_CategoryCode_Visible;
        set => SetProperty(ref column_CategoryCode_Visible, value);
    }

    private bool column_MeasureUnitCode_Visible;
    public bool Column_MeasureUnitCode_Visible
    {
        get => column_MeasureUnitCode_Visible;
        set => SetProperty(ref column_MeasureUnitCode_Visible, value);
    }

    /// <summary>
    /// IsActive exists on the product, customer and supplier pages, each with its own field, so
    /// hiding it on one page leaves the others untouched.
    /// </summary>
    private bool column_IsActive_Visible;
    public bool Column_IsActive_Visible
    {
        get => column_IsActive_Visible;
        set => SetProperty(ref column_IsActive_Visible, value);
    }

    /// <summary>
    /// Last product flag; Image is off by default like the rest.
    /// </summary>
    private bool column_Image_Visible;
    public bool Column_Image_Visible
    {
        get => column_Image_Visible;
        set => SetProperty(ref column_Image_Visible, value);
    }
}

/// <summary>
/// Sixteen flags for the customer list; eleven of its names also appear in the supplier settings,
/// but the two classes share no code, so a change to one is not mirrored in the other.
/// </summary>
public sealed class View_PosCustomersPage_Settings : ViewSettings
{
    /// <summary>
    /// DateOfBirth, DiscountPercent, IsFavorite, MaxCurrentAccount and Address appear only here,
    /// not among the supplier flags.
    /// </summary>
    private bool column_DateOfBirth_Visible;
    public bool Column_DateOfBirth_Visible
    {
        get => column_DateOfBirth_Visible;
        set => SetProperty(ref column_DateOfBirth_Visible, value);
    }

    private bool column_DiscountPercent_Visible;
    public bool Column_DiscountPercent_Visible
    {
        get => column_DiscountPercent_Visible;
        set => SetProperty(ref column_DiscountPercent_Visible, value);
    }

    private bool column_IsActive_Visible;
    public bool Column_IsActive_Visible
    {
        get => column_IsActive_Visible;
        set => SetProperty(ref column_IsActive_Visible, value);
    }

    private bool column_IsFavorite_Visible;
    public bool Column_IsFavorite_Visible
    {
        get => column_IsFavorite_Visible;
        set => SetProperty(ref column_IsFavorite_Visible, value);
    }

    private bool column_MaxCurrentAccount_Visible;
    public bool Column_MaxCurrentAccount_Visible
    {
        get => column_MaxCurrentAccount_Visible;
        set => SetProperty(ref column_MaxCurrentAccount_Visible, value);
    }

    private bool column_Number_Visible;
    public bool Column_Number_Visible
    {
        get => column_Number_Visible;
        set => SetProperty(ref column_Number_Visible, value);
    }

    private bool column_Name_Visible;
    public bool Column_Name_Visible
    {
        get => column_Name_Visible;
        set => SetProperty(ref column_Name_Visible, value);
    }

    private bool column_TaxRegistrationNumber_Visible;
    public bool Column_TaxRegistrationNumber_Visible
    {
        get => column_TaxRegistrationNumber_Visible;
        set => SetProperty(ref column_TaxRegistrationNumber_Visible, value);
    }

    /// <summary>
    /// Email, Fax, MobilePhone, ContactName, Telephone and Website are six contact columns, each
    /// toggled alone.
    /// </summary>
    private bool column_Email_Visible;
    public bool Column_Email_Visible
    {
        get => column_Email_Visible;
        set => SetProperty(ref column_Email_Visible, value);
    }

    private bool column_Fax_Visible;
    public bool Column_Fax_Visible
    {
        get => column_Fax_Visible;
        set => SetProperty(ref column_Fax_Visible, value);
    }

    private bool column_MobilePhone_Visible;
    public bool Column_MobilePhone_Visible
    {
        get => column_MobilePhone_Visible;
        set => SetProperty(ref column_MobilePhone_Visible, value);
    }

    private bool column_ContactName_Visible;
    public bool Column_ContactName_Visible
    {
        get => column_ContactName_Visible;
        set => SetProperty(ref column_ContactName_Visible, value);
    }

    private bool column_Telephone_Visible;
    public bool Column_Telephone_Visible
    {
        get => column_Telephone_Visible;
        set => SetProperty(ref column_Telephone_Visible, value);
    }

    private bool column_Website_Visible;
    public bool Column_Website_Visible
    {
        get => column_Website_Visible;
        set => SetProperty(ref column_Website_Visible, value);
    }

    private bool column_Address_Visible;
    public bool Column_Address_Visible
    {
        get => column_Address_Visible;
        set => SetProperty(ref column_Address_Visible, value);
    }

    private bool column_SelfBillingIndicator_Visible;
    public bool Column_SelfBillingIndicator_Visible
    {
        get => column_SelfBillingIndicator_Visible;
        set => SetProperty(ref column_SelfBillingIndicator_Visible, value);
    }
}

/// <summary>
/// Eleven flags for the supplier list, each with the same property name as a customer flag, though
/// declared in a different order starting with IsActive.
/// </summary>
public sealed class View_PosSuppliersPage_Settings : ViewSettings
{
    private bool column_IsActive_Visible;
    public bool Column_IsActive_Visible
    {
        get => column_IsActive_Visible;
        set => SetProperty(ref column_IsActive_Visible, value);
    }

    private bool column_Number_Visible;
    public bool Column_Number_Visible
    {
        get => column_Number_Visible;
        set => SetProperty(ref column_Number_Visible, value);
    }

    private bool column_Name_Visible;
    public bool Column_Name_Visible
    {
        get => column_Name_Visible;
        set => SetProperty(ref column_Name_Visible, value);
    }

    private bool column_TaxRegistrationNumber_Visible;
    public bool Column_TaxRegistrationNumber_Visible
    {
        get => column_TaxRegistrationNumber_Visible;
        set => SetProperty(ref column_TaxRegistrationNumber_Visible, value);
    }

    private bool column_Email_Visible;
    public bool Column_Email_Visible
    {
        get => column_Email_Visible;
        set => SetProperty(ref column_Email_Visible, value);
    }

    private bool column_Fax_Visible;
    public bool Column_Fax_Visible
    {
        get => column_Fax_Visible;
        set => SetProperty(ref column_Fax_Visible, value);
    }

    private bool column_MobilePhone_Visible;
    public bool Column_MobilePhone_Visible
    {
        get => column_MobilePhone_Visible;
        set => SetProperty(ref column_MobilePhone_Visible, value);
    }

    private bool column_ContactName_Visible;
    public bool Column_ContactName_Visible
    {
        get => column_ContactName_Visible;
        set => SetProperty(ref column_ContactName_Visible, value);
    }

    private bool column_Telephone_Visible;
    public bool Column_Telephone_Visible
    {
        get => column_Telephone_Visible;
        set => SetProperty(ref column_Telephone_Visible, value);
    }

    private bool column_Website_Visible;
    public bool Column_Website_Visible
    {
        get => column_Website_Visible;
        set => SetProperty(ref column_Website_Visible, value);
    }

    /// <summary>
    /// SelfBillingIndicator also ends the customer class, yet the two remain separate fields in
    /// separate classes.
    /// </summary>
    private bool column_SelfBillingIndicator_Visible;
    public bool Column_SelfBillingIndicator_Visible
    {
        get => column_SelfBillingIndicator_Visible;
        set => SetProperty(ref column_SelfBillingIndicator_Visible, value);
    }
}

/// <summary>
/// Fifteen flags for the billing document list: three dates, numbering fields, type and status,
/// customer name and tax id, and the amount columns from affected value to withholding.
/// </summary>
public sealed class View_BillingDocumentsPage_Settings : ViewSettings
{
    /// <summary>
    /// DocumentDate, SystemDate and ModifiedDate are three separate date columns that can be shown
    /// together or one at a time.
    /// </summary>
    private bool column_DocumentDate_Visible;
    public bool Column_DocumentDate_Visible
    {
        get => column_DocumentDate_Visible;
        set => SetProperty(ref column_DocumentDate_Visible, value);
    }

    private bool column_SystemDate_Visible;
    public bool Column_SystemDate_Visible
    {
        get => column_SystemDate_Visible;
        set => SetProperty(ref column_SystemDate_Visible, value);
    }

    private bool column_ModifiedDate_Visible;
    public bool Column_ModifiedDate_Visible
    {
        get => column_ModifiedDate_Visible;
        set => SetProperty(ref column_ModifiedDate_Visible, value);
    }

    private bool column_Number_Visible;
    public bool Column_Number_Visible
    {
        get => column_Number_Visible;
        set => SetProperty(ref column_Number_Visible, value);
    }

    private bool column_ATCUD_Visible;
    public bool Column_ATCUD_Visible
    {
        get => column_ATCUD_Visible;
        set => SetProperty(ref column_ATCUD_Visible, value);
    }

    private bool column_BillingNumber_Visible;
    public bool Column_BillingNumber_Visible
    {
        get => column_BillingNumber_Visible;
        set => SetProperty(ref column_BillingNumber_Visible, value);
    }

    private bool column_TypeId_Visible;
    public bool Column_TypeId_Visible
    {
        get => column_TypeId_Visible;
        set => SetProperty(ref column_TypeId_Visible, value);
    }

    /// <summary>
    /// This field's name does not match its property, Column_StatusString_Visible, the only member
    /// that reads or writes it; searching by the property's name will not find the field.
    /// </summary>
    private bool column_MaxCurrentAccounStatusString_Visible;
    public bool Column_StatusString_Visible
    {
        get => column_MaxCurrentAccounStatusString_Visible;
        set => SetProperty(ref column_MaxCurrentAccounStatusString_Visible, value);
    }

    private bool column_CustomerName_Visible;
    public bool Column_CustomerName_Visible
    {
        get => column_CustomerName_Visible;
        set => SetProperty(ref column_CustomerName_Visible, value);
    }

    /// <summary>
    /// CustomerName and CustomerTaxID each have their own flag, so the tax id can be shown without
    /// the name.
    /// </summary>
    private bool column_CustomerTaxID_Visible;
    public bool Column_CustomerTaxID_Visible
    {
        get => column_CustomerTaxID_Visible;
        set => SetProperty(ref column_CustomerTaxID_Visible, value);
    }

    /// <summary>
    /// AffectedValue, VATValue, Discount, Total and Withholding are the amount columns, each
    /// toggled on its own.
    /// </summary>
    private bool column_AffectedValue_Visible;
    public bool Column_AffectedValue_Visible
    {
        get => column_AffectedValue_Visible;
        set => SetProperty(ref column_AffectedValue_Visible, value);
    }

    private bool column_VATValue_Visible;
    public bool Column_VATValue_Visible
    {
        get => column_VATValue_Visible;
        set => SetProperty(ref column_VATValue_Visible, value);
    }

    private bool column_Discount_Visible;
    public bool Column_Discount_Visible
    {
        get => column_Discount_Visible;
        set => SetProperty(ref column_Discount_Visible, value);
    }

    private bool column_Total_Visible;
    public bool Column_Total_Visible
    {
        get => column_Total_Visible;
        set => SetProperty(ref column_Total_Visible, value);
    }

    /// <summary>
    /// Withholding is the last flag of the last page class; like the others it stays false until
    /// set.
    /// </summary>
    private bool column_Withholding_Visible;
    public bool Column_Withholding_Visible
    {
        get => column_Withholding_Visible;
        set => SetProperty(ref column_Withholding_Visible, value);
    }
}
