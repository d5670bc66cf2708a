using System;

namespace EvneZo.Models
{
    /// <summary>
    /// A payment to a supplier or from a customer, on the current account (table
    /// CurrentAccountPayment). Done/DoneDate mark it settled by the internal receipt
    /// SupplierReceiptDocId.
    /// </summary>
    public sealed class CurrentAccountPayment
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int OrganizationId { get; set; }
        public int? CustomerId { get; set; }
        public int? CustomerDeviceId { get; set; }
        public int? SupplierId { get; set; }
        public int? SupplierDeviceId { get; set; }
        public string Description { get; set; }
        public Direction Direction { get; set; }
        public decimal Total { get; set; }
        public bool Done { get; set; }
        public DateTime? DoneDate { get; set; }
        public string Document { get; set; }
        public DateTime? DocumentDate { get; set; }
        public DateTime PaymentDate { get; set; }
        public int? BankId { get; set; }
        public int? BankDeviceId { get; set; }
        public int? PaymentTypeId { get; set; }
        public int? PaymentTypeDeviceId { get; set; }
        public int? SupplierDocId { get; set; }
        public int? SupplierDocDeviceId { get; set; }
        public int? SupplierReceiptDocId { get; set; }
        public int? SupplierReceiptDocDeviceId { get; set; }
    }
}
