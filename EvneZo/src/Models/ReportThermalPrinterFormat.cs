/*
 * Holds the same composite format strings as the paper variant, plus BusinessNameFormat, for
 * thermal printer reports. Init fills the defaults. The two telephone lines put a » mark after the
 * number instead of wrapping the note in parentheses.
 */
using EvneZo.MVVM;

namespace EvneZo.Models
{
    public sealed class ReportThermalPrinterFormat : NotifyPropertyChanged
    {
        public int Id { get; set; }

        /// <summary>
        /// Init does not set this one, so it stays null on a default instance and callers must
        /// handle that.
        /// </summary>
        public string BusinessNameFormat { get; set; }

        public string ContactTelefoneFormat { get; set; }
        public string ContactCellPhoneFormat { get; set; }
        public string ContactFaxFormat { get; set; }
        public string ContactEmailFormat { get; set; }
        public string ContactWebsiteFormat { get; set; }

        public string IbanFormat { get; set; }
        public string SwiftBicFormat { get; set; }
        public string JointStockFormat { get; set; }
        public string RegistryOfficeFormat { get; set; }

        public static ReportThermalPrinterFormat Init()
        {
            return new ReportThermalPrinterFormat()
            {
                ContactTelefoneFormat = "Tef: {0}» Chamada para a rede fixa nacional",
                ContactCellPhoneFormat = "Tel: {0}» Chamada para a rede móvel nacional",
                ContactFaxFormat = "Fax: {0}",
                ContactEmailFormat = "Email: {0}",
                ContactWebsiteFormat = "Web: {0}",

                IbanFormat = "IBAN: {0}",
                SwiftBicFormat = "BIC/SWIFT: {0}",
                JointStockFormat = "Capital Social: {0:C}",
                RegistryOfficeFormat = "Conservatória/Nº Registo: {0}"
            };
        }
    }
}
