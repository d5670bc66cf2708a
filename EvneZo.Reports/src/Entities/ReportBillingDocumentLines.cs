/*
 * Carries one line of a billing document for a report: product identity, dimensions, pricing, tax,
 * withholding and grouping data. Most amounts appear twice, once as a string and once as a decimal
 * with a Value suffix. Nothing in the class ties the two together, so whoever fills a line must
 * set both. GroupName and SumResume carry grouping text, and RowNumber is a string rather than a
 * count.
 */
using System;

namespace EvneZo.Reports.Entities
{
    public sealed class ReportBillingDocumentLines
    {
        public string Document { get; set; }

        /// <summary>
        /// Not nullable, so an unset line date is DateTime.MinValue rather than null.
        /// </summary>
        public DateTime LineDate { get; set; }
               
        public string VATPercentage { get; set; }
        public string UnitPrice { get; set; }
        public string Quantity { get; set; }
        public string Length { get; set; }
        public string Width { get; set; }
        public string Height { get; set; }
        public string Radius { get; set; }
        public string Qt { get; set; }
        public string Discount { get; set; }
        public string ProductCode { get; set; }
        public string ProductName { get; set; }
        public string ProductValues { get; set; }
        public string ProductSerialNumber { get; set; }
        public string ProductLot { get; set; }

        public string MeasureUnit { get; set; }
        public string Description { get; set; }
        public string ExemptionDetails { get; set; }
        public string AssociatedDocument { get; set; }
        public string Total { get; set; }
        //numericos
        public decimal VATPercentageValue { get; set; }
        public decimal UnitPriceValue { get; set; }
        public decimal QuantityValue { get; set; }
        /// <summary>
        /// WidthValue, LengthValue, HeightValue, RadiusValue and QtValue stay null when unset. The
        /// price, quantity and discount values are not nullable, so they default to zero instead.
        /// </summary>
        public decimal? WidthValue { get; set; }
        public decimal? LengthValue { get; set; }
        public decimal? HeightValue { get; set; }
        public decimal? RadiusValue { get; set; }
        public decimal? QtValue { get; set; }
        public decimal DiscountValue { get; set; }
        public decimal? WithholdingTax { get; set; }
        public string WithholdingDescription { get; set; }

        public decimal? TotalValue { get; set; }

        public decimal? Value { get; set; }
        public string GroupName { get; set; }
        public string SumResume { get; set; }


        public string RowNumber { get; set; }
        public Guid MenuId { get; set; }



    }
}
