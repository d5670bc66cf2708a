/*
 * Bundles billing configuration: sequences of numbering series, VAT rates and history, payment
 * mechanisms, currencies, regions, discounts, settlements and retention taxes, plus single print,
 * POS and fiscal settings. Unset members stay null.
 */
using System.Collections.Generic;

namespace EvneZo.Models
{
    /// <summary>
    /// Dados de configuração da faturação
    /// </summary>
    public sealed class BillingData
    {
        public IEnumerable<BillingNumber> BillingNumber { get; set; }
        public IEnumerable<Vat> Vats { get; set; }
        public IEnumerable<VatHistory> VatHistory { get; set; }
        public IEnumerable<PaymentMechanism> PaymentMechanisms { get; set; }
        public IEnumerable<Currency> Currencies { get; set; }
        public IEnumerable<CountryRegion> CountryRegions { get; set; }
        public IEnumerable<PriceDiscount> PriceDiscounts { get; set; }
        public IEnumerable<BillingSettlement> BillingSettlements { get; set; }
        public IEnumerable<RetentionTax> RetentionTaxes { get; set; }
        /// <summary>
        /// A single object, not a sequence, despite the plural name.
        /// </summary>
        public PrintConfiguration PrintConfigurations { get; set; }
        public PosConfiguration PosConfiguration { get; set; }
        public FiscalComunication Fiscal { get; set; }
        /// <summary>
        /// Plain int that is zero when unset, just as IsDeviceAuth is false.
        /// </summary>
        public int NumMaxDocuments { get; set; }
        public bool IsDeviceAuth { get; set; }
    }
}
