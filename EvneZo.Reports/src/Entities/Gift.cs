using EvneZo.Reports.Entities;

namespace EvneZo.Reports.Entities
{
    // Classe auxiliar com os dados
    // para o Report da impressão dos vouchers
    public sealed class Gift : ReportBase
    {
        /// <summary>
        /// Total and ValidUntil are preformatted text; the layout prints them without formatting.
        /// </summary>
        public string OrgName { get; set; }
        public byte[] Logo { get; set; }
        public string Title { get; set; }
        public string Total { get; set; }
        public string From { get; set; }
        public string To { get; set; }
        public string ValidUntil { get; set; }
        public string Code { get; set; }
        public string Notes { get; set; }
    }
}
