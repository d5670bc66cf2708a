/*
 * Holds one line of a supplier document: VAT code, unit and selling price, quantity, discount,
 * product identity and category code. The numeric fields are non-nullable decimals and default to
 * zero.
 */
namespace EvneZo.Reports.Entities
{
    public sealed class ReportSupplierDocLine
    {

        public string VatCode { get; set; }

        public decimal UnitPrice { get; set; }

        public decimal SellingPrice { get; set; } 
        public decimal Quantity { get; set; }

        public decimal Discount { get; set; }
        public string ProductName { get; set; }
        public string ProductCode { get; set; }
        public string ProductBarcode { get; set; }
        public string ProductSerialNumber { get; set; }

        public string CategoryCode { get; set; }

    }
}
