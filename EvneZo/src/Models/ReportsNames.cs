/*
 * Central list of report name constants used as string keys. As const fields, their values are
 * compiled into callers in other assemblies, so changing a value means rebuilding those callers.
 * Constants with ORDER in their names end in _Code, _Name, _Qt, _Value or _Points appended to a
 * base report name.
 */
namespace EvneZo.Models
{
    public sealed class ReportsNames
    {
        //
        // Impress Doc Report Names
        //
        public const string BILLING_RESUME_REPORT = "Resumo Mensal";

        /// <summary>
        /// Label report names; the A4 and roll versions differ only in their trailing word.
        /// </summary>
        public const string LABELS_REPORT_A4 = "Etiquetas A4";
        public const string LABELS_REPORT_ROLL = "Etiquetas Rolo";
        /// <summary>
        /// Bare format words, kept separate from the full report names that embed Roll or A4 as a
        /// suffix.
        /// </summary>
        public const string ROLL = "Roll";
        public const string A4 = "A4";
        public const string A5 = "A5";

        /// <summary>
        /// Point-of-sale report keys written as single PascalCase words, unlike the display names
        /// above.
        /// </summary>
        public const string POS_LABELS_REPORT = "PosLabelsReport";
        public const string POS_PRODUCT_LABELS_REPORT = "PosProductLabelsReport";
        public const string POS_ALLERGENICS_REPORT = "PosAllergenicsReport";

        //
        // New Save Report Generator Printouts
        // that support Integrity Checks
        //
        public const string SAFT_REPORTS = "SAFTReport";
        public const string BILLING_REPORTS = "BillingReports";
        public const string GIFT_CARD_REPORT = "GiftCardReport";

        //
        // New DevExpress Print Reports
        //
        public const string SAFT_DOCUMENTS_REPORT = "SAFTDocumentsReport";
        public const string BILLING_DOCUMENTS_REPORT = "BillingDocumentsReport";               //resumo documentos do filtro efetuado 
        public const string BILLING_DOCUMENTS_PAY_REPORT = "BillingDocumentsToPayReport";               //resumo documentos p/ pagamento 
        public const string BILLING_DOCUMENTS_DETAIL_PAY_REPORT= "BillingDocumentsDetailToPayReport";               //resumo documentos p/ pagamento 

        /// <summary>
        /// Billing resume in roll and A4 versions; FR_BILLING_RESUME_REPORT_A4 is a separate A4 key
        /// with an FR prefix.
        /// </summary>
        public const string BILLING_RESUME_REPORT_ROLL = "BillingResumeReportRoll";
        public const string BILLING_RESUME_REPORT_A4 = "BillingResumeReportA4";
        public const string FR_BILLING_RESUME_REPORT_A4 = "FRBillingResumeReportA4";

        public const string WORKING_CASH_DESK_REPORT_ROLL = "WorkingCashDeskReportRoll";
        public const string WORKING_CASH_DESK_REPORT_A4 = "WorkingCashDeskReportA4";

        public const string DASHBOARD_REPORT_A4 = "DashboardReportA4";
        public const string DASHBOARD_CHARTS_REPORT_A4 = "DashboardChartsReportA4";

        public const string TAXES_BY_DOC_TYPE_REPORT_A4 = "TaxesByDocTypeReportA4";
        public const string TAXES_BY_DOC_TYPE_DETAILS_REPORT_A4 = "TaxesByDocTypeDetailsReportA4";

        public const string PRODUCTS_REPORT_A4 = "ProductsReportA4";
        /// <summary>
        /// This key ends in _Code although its constant name has no ORDER part, so it is not
        /// derived from a plain base constant.
        /// </summary>
        public const string PRODUCTS_STOCK_WARNING_REPORT_A4 = "ProductsStockWarningReportA4_Code";
        public const string PRODUCTS_SELL_REPORT_A4 = "ProductsSellReportA4";
        /// <summary>
        /// Four sell-report orderings share the ProductsSellReportA4 base and add _Code, _Name, _Qt
        /// or _Value.
        /// </summary>
        public const string PRODUCTS_SELL_ORDER_CODE_REPORT_A4 = "ProductsSellReportA4_Code";
        public const string PRODUCTS_SELL_ORDER_NAME_REPORT_A4 = "ProductsSellReportA4_Name";
        public const string PRODUCTS_SELL_ORDER_QT_REPORT_A4 = "ProductsSellReportA4_Qt";
        public const string PRODUCTS_SELL_ORDER_VALUE_REPORT_A4 = "ProductsSellReportA4_Value";

        public const string LOYALTY_REPORT_A4 = "LoyaltyReportA4";
        public const string LOYALTY_DETAILS_REPORT_A4 = "LoyaltyDetailsReportA4";
        /// <summary>
        /// Loyalty orderings use _Name and _Points, each applied to both the summary base and the
        /// details base.
        /// </summary>
        public const string LOYALTY_ORDER_NAME_REPORT_A4 = "LoyaltyReportA4_Name";
        public const string LOYALTY_ORDER_POINTS_REPORT_A4 = "LoyaltyReportA4_Points";
        public const string LOYALTY_DETAILS_ORDER_NAME_REPORT_A4 = "LoyaltyDetailsReportA4_Name";
        public const string LOYALTY_DETAILS_ORDER_POINTS_REPORT_A4 = "LoyaltyDetailsReportA4_Points";

        /// <summary>
        /// Suppliers only have a by-name ordering key, with no plain base constant.
        /// </summary>
        public const string SUPPLIERS_ORDER_NAME_REPORT_A4 = "SuppliersReportA4_Name";

        public const string CUSTOMERS_REPORT_A4 = "CustomersReportA4";
        public const string CUSTOMERS_SELL_REPORT_A4 = "CustomersSellReportA4";
        public const string CUSTOMERS_SELL_DETAILS_REPORT_A4 = "CustomersSellDetailsReportA4";
        /// <summary>
        /// Customer sell orderings mirror the product ones with _Name, _Qt and _Value, for both the
        /// summary and the details base.
        /// </summary>
        public const string CUSTOMERS_SELL_ORDER_NAME_REPORT_A4 = "CustomersSellReportA4_Name";
        public const string CUSTOMERS_SELL_ORDER_QT_REPORT_A4 = "CustomersSellReportA4_Qt";
        public const string CUSTOMERS_SELL_ORDER_VALUE_REPORT_A4 = "CustomersSellReportA4_Value";
        public const string CUSTOMERS_SELL_DETAILS_ORDER_NAME_REPORT_A4 = "CustomersSellDetailsReportA4_Name";
        public const string CUSTOMERS_SELL_DETAILS_ORDER_QT_REPORT_A4 = "CustomersSellDetailsReportA4_Qt";
        public const string CUSTOMERS_SELL_DETAILS_ORDER_VALUE_REPORT_A4 = "CustomersSellDetailsReportA4_Value";

    }

}
