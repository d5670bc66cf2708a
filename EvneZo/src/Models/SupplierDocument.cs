/*
 * Supplier document header with totals, dates, type, status and revoke reason; only Total,
 * AffectedTotal and TypeId raise change notifications. Supplier, Lines, Payments, ReceiptTotal and
 * CreditTotal travel with the header but carry only the System.Text.Json ignore attribute.
 */
using Newtonsoft.Json;
using System;
using System.Text.Json.Serialization;

namespace EvneZo.Models
{
    public sealed class SupplierDocument : MVVM.NotifyPropertyChanged
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public int OrganizationId { get; set; }
        public int SupplierId { get; set; }
        public int SupplierDeviceId { get; set; }
        public string UserId { get; set; }
        public DateTime DocumentDate { get; set; }
        decimal total;
        public decimal Total { get { return total; } set { SetProperty(ref total, value); } }
        decimal affectedTotal;
        public decimal AffectedTotal { get { return affectedTotal; } set { SetProperty(ref affectedTotal, value); } }
        public decimal TransportTotal { get; set; }
        public bool TaxFree { get; set; }
        public bool Integrated { get; set; }
        DocumentType typeId;
        public DocumentType TypeId { get { return typeId; } set { SetProperty(ref typeId, value); } }
        /// <summary>
        /// A plain property, so status changes are not announced to bound views.
        /// </summary>
        public DocumentStatus Status { get; set; }
        public DateTime SystemEntryDate { get; set; }
        public DateTime LastUpdateDate { get; set; }
        public string RevokeReason { get; set; }
        /// <summary>
        /// The attribute is the System.Text.Json one, so Newtonsoft.Json still serializes these
        /// five properties and only System.Text.Json skips them.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public decimal ReceiptTotal { get; set; }
        [System.Text.Json.Serialization.JsonIgnore]
        public decimal CreditTotal { get; set; }
        [System.Text.Json.Serialization.JsonIgnore]
        public Supplier Supplier { get; set; }

        [System.Text.Json.Serialization.JsonIgnore]
        public SupplierDocLine[] Lines { get; set; }
        [System.Text.Json.Serialization.JsonIgnore]
        public CurrentAccountPayment[] Payments { get; set; }
    }
}
