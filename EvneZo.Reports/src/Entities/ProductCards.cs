/*
 * Data for one product card: display name, code, name, main barcode with an optional barcode type
 * id, and a formatted unit price.
 */
namespace EvneZo.Reports.Entities
{
    public sealed class ProductCards : ReportBase
    {
        public string DisplayName { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string MainBarCode { get; set; }
        public int? BarcodeTypeId { get; set; }
        public string UnitPrice { get; set; }
    }
}
