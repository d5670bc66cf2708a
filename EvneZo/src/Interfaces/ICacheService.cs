/*
 * Declares a settable store of session state: organization, current user, local device, printers,
 * scale, license, billing numbering, document types, report formats and a local service process.
 * It also holds flags for admin status, simple login, training mode, receipt VAT report and AT
 * webservice logging. A permission check takes one module at a time.
 */
using EvneZo.Models;
using System.Diagnostics;
using System.Text;

namespace EvneZo.Interfaces
{
    public interface ICacheService
    {
        Encoding Utf8Encoding { get; }
        bool IsUserAdmin { get; set; }
        bool UseSimpleLogin { get; set; }
        bool IntrainingMode { get; set; }
        bool UseReceiptVatReport { get; set; }
        /// <summary>
        /// Nullable, so an unset value can be told apart from an explicit false.
        /// </summary>
        bool? OpenCashDrawerOnDocumentSave { get; set; }
        bool LogATWebservice { get; set; }
        string? ReportMargins { get; set; }
        Organization Organization { get; set; }
        User CurrentUser { get; set; }
        LocalDevice LocalDevice { get; set; }
        CustomerDisplay CustomerDisplay { get; set; }
        PrintConfiguration PrintConfiguration { get; set; }
        RollPrinter RollPrinter { get; set; }
        Scale Scale { get; set; }
        License License { get; set; }
        LicenseStatus LicenseStatus { get; set; }
        BillingNumber[] BillingNumbersPOS { get; set; }
        UserDeniedModule[] UserDeniedModules { get; set; }
        Partner? Partner { get; set; }
        int[][]? PosLogo { get; set; }
        byte[]? PosRollLogo { get; set; }
        IEnumerable<BillingDocumentType> DocumentTypes { get; set; }
        /// <summary>
        /// The handle is nullable and stays null when no local service process is held.
        /// </summary>
        Process? LocalServiceProcess { get; set; }
        ReportPaperPrinterFormat? ReportPaperPrinterFormat { get; set; }
        ReportThermalPrinterFormat? ReportThermalPrinterFormat { get; set; }
        bool HavePermission(AppModule module);
    }
}
