/*
 * Per-product VAT entry bounded by StartDate and EndDate. It holds a VatId, an optional
 * TaxExemptionId and six price columns PVP1 to PVP6, with VatCode and TaxExemptionCode carried
 * beside the ids. No check keeps StartDate before EndDate.
 */
using System;

namespace EvneZo.Models
{
    public sealed class ProductTempVat
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }

        public int ProductId { get; set; }
        public int ProductDeviceId { get; set; }

        public int VatId { get; set; }

        /// <summary>
        /// Null means no exemption is linked; TaxExemptionCode sits beside it and is not checked
        /// against it.
        /// </summary>
        public int? TaxExemptionId { get; set; }

        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        public decimal PVP1 { get; set; }
        public decimal PVP2 { get; set; }
        public decimal PVP3 { get; set; }
        public decimal PVP4 { get; set; }
        public decimal PVP5 { get; set; }
        public decimal PVP6 { get; set; }

        public string VatCode { get; set; }

        public string TaxExemptionCode { get; set; }
    }
}
