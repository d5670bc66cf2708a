/*
 * Carries the organisation's print settings as one flat object: footer texts, bank details, report
 * width and margin, and a set of boolean switches for what documents and reports show and how
 * totals are grouped. It has no logic of its own. A new instance has every switch false, every
 * number zero and every string null, so all options start off until a row is loaded into it.
 */
using System;

namespace EvneZo.Models
{
    /// <summary>
    /// The organisation's document and report printing options (single-row table
    /// PrintConfiguration). A newer LastModifiedDate from the server replaces the local row.
    /// </summary>
    public sealed class PrintConfiguration
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int OrganizationId { get; set; }
        public DateTime LastModifiedDate { get; set; }
        /// <summary>
        /// Three separate footer lines plus GiftFooterMessage; any of them may be null.
        /// </summary>
        public string FooterMessage1 { get; set; }
        public string FooterMessage2 { get; set; }
        public string FooterMessage3 { get; set; }
        public string GiftFooterMessage { get; set; }
        /// <summary>
        /// Bank details kept as free text; nothing here checks their format or requires any of them
        /// to be set.
        /// </summary>
        public string NIB { get; set; }
        public string IBAN { get; set; }
        public string SwiftBic { get; set; }
        public string BanckingOther { get; set; }
        /// <summary>
        /// Plain integers with no unit or range enforced here; zero when unset.
        /// </summary>
        public int ReportWidth { get; set; }
        public int ReportLeftMargin { get; set; }
        public bool AutoFit { get; set; }
        public bool GroupSameProducts { get; set; }
        public bool PrintBarcode { get; set; }
        public bool PrintBillingSettlementValue { get; set; }
        public bool PrintDiscountLines { get; set; }
        public bool PrintGroup { get; set; }
        public bool PrintLineDescription { get; set; }
        public bool PrintRowNumber { get; set; }
        public bool PrintMeasureUnit { get; set; }
        public bool ShowCashDesckLines { get; set; }
        public bool ShowCashDeskValues { get; set; }
        public bool ShowChange { get; set; }
        public bool ShowContact { get; set; }
        public bool ShowContactCellPhone { get; set; }
        public bool ShowContactEmail { get; set; }
        public bool ShowContactFax { get; set; }
        public bool ShowContactWebsite { get; set; }
        public bool ShowDevice { get; set; }
        public bool ShowDocumentsCreated { get; set; }
        public bool ShowOperator { get; set; }
        public bool ShowPrintPreview { get; set; }
        public bool ShowQtSum { get; set; }
        public bool ShowTaxResume { get; set; }
        public bool TotalsByCategory { get; set; }
        public bool TotalsByDevice { get; set; }
        public bool TotalsByDocument { get; set; }
        public bool TotalsByPaymentMechanism { get; set; }
        public bool TotalsByProduct { get; set; }
        public bool TotalsByProductType { get; set; }
        public bool TotalsByBillingNumber { get; set; }
        public bool TotalsByWithholding { get; set; }
        public bool UsePrintTool { get; set; }
    }
}
