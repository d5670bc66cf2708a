/*
 * Holds one internal-document line as plain settable properties. Its one computed member, Total,
 * multiplies the two discounts instead of adding them and treats a null Discount2 as zero. For
 * example, Quantity 2 × UnitPrice 10 with Discount 10 and Discount2 5 gives 20 × 0.90 × 0.95 =
 * 17.10, not the 17.00 that a combined 15 % would give. Each reference to another row comes as an
 * Id/DeviceId pair.
 */
using System;

namespace EvneZo.Models
{
    /// <summary>
    /// A line of an internal document (table InternalDocumentLine). AssociatedSupplierDoc* points
    /// at the supplier document the line settles; the Max* values bound what may still be entered.
    /// </summary>
    public sealed class InternalDocumentLine
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int DocumentId { get; set; }
        public int DocumentDeviceId { get; set; }
        public DateTime LineDate { get; set; }
        public string UserId { get; set; }
        /// <summary>
        /// Null when the line names no product; ProductCode and ProductName are still stored on the
        /// line itself.
        /// </summary>
        public int? ProductId { get; set; }
        public int? ProductDeviceId { get; set; }
        public string ProductCode { get; set; }
        public string ProductName { get; set; }
        public string ProductSerialNumber { get; set; }
        /// <summary>
        /// Holds the text read by ProductBatchLine.Parse, so a blank value yields no batch list at
        /// all rather than an empty one.
        /// </summary>
        public string ProductLot { get; set; }
        public string Description { get; set; }
        public string Reason { get; set; }
        public decimal Quantity { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal Discount { get; set; }
        public decimal? Discount2 { get; set; }
        public decimal VATPercentage { get; set; }
        public int? VatsHistoryId { get; set; }
        public string VatExceptionCode { get; set; }
        public string VatExceptionReason { get; set; }
        public string MeasureUnit { get; set; }
        public decimal? Length { get; set; }
        public decimal? Width { get; set; }
        public decimal? Height { get; set; }
        public decimal? Radius { get; set; }
        public decimal? Qt { get; set; }
        public int? AssociatedDocLineId { get; set; }
        public int? AssociatedDocLineDeviceId { get; set; }
        public string AssociatedDocName { get; set; }
        public int? AssociatedSupplierDocId { get; set; }
        public int? AssociatedSupplierDocDeviceId { get; set; }
        public int? AssociatedSupplierLineId { get; set; }
        public int? AssociatedSupplierLineDeviceId { get; set; }
        /// <summary>
        /// Quantity × price with both discounts compounded, rounded to 2 places, as DocumentLine.Total.
        /// </summary>
        public decimal Total => AccountRounding.Round(Quantity * UnitPrice * (1 - Discount * 0.01M) * (1 - Discount2.GetValueOrDefault() * 0.01M));
        public decimal MaxQuantity { get; set; }
        public decimal MaxUnitPrice { get; set; }
        public decimal MaxReceiptValue { get; set; }
        /// <summary>
        /// A callback that takes a line; nothing in this class invokes it, so assigning a property
        /// here does not call it.
        /// </summary>
        public Action<InternalDocumentLine> Edited { get; set; }
    }
}
