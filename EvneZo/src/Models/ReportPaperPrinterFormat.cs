/*
 * Composite format strings for the contact, bank and registry lines on paper reports, each holding
 * a {0} placeholder. Init returns a fresh instance filled with Portuguese defaults, with Id left
 * at 0. The properties are plain auto-properties even though the class derives from
 * NotifyPropertyChanged.
 */
using EvneZo.MVVM;

namespace EvneZo.Models
{
    public sealed class ReportPaperPrinterFormat : NotifyPropertyChanged
    {
        public int Id { get; set; }

        public string ContactTelefoneFormat { get; set; }
        public string ContactCellPhoneFormat { get; set; }
        public string ContactFaxFormat { get; set; }
        public string ContactEmailFormat { get; set; }
        public string ContactWebsiteFormat { get; set; }

        public string IbanFormat { get; set; }
        public string SwiftBicFormat { get; set; }
        public string JointStockFormat { get; set; }
        public string RegistryOfficeFormat { get; set; }

        /// <summary>
        /// Each call builds a new object, so editing one result never changes another.
        /// JointStockFormat uses {0:C}, which formats its argument as currency under the current
        /// culture.
        /// </summary>
        public static ReportPaperPrinterFormat Init()
        {
            return new ReportPaperPrinterFormat()
            {
                ContactTelefoneFormat = "Tef: {0} (Chamada para a rede fixa nacional)",
                ContactCellPhoneFormat = "Tel: {0} (Chamada para a rede móvel nacional)",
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
