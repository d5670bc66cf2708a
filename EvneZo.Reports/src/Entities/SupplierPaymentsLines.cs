/*
 * Holds one supplier payment for a report and also serves as the payment row of
 * ReportSupplierDocHeader. Dates appear both as DateTime and as strings, and nothing here keeps
 * the two in step.
 */
using System;

namespace EvneZo.Reports.Entities
{
    public sealed class SupplierPaymentsLines :ReportBase 
    {
        public string DateString { get; set; }
        public DateTime Date { get; set; }
        public string Description { get; set; }
        public string SupplierTaxID { get; set; }
        public int SupplierDeviceId { get; set; }
        public string Name { get; set; }
        public decimal Total { get; set; }
        public decimal TotalToPay { get; set; }
        public string Document { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string DocumentDateString { get; set; }
        public string PaymentType { get; set; }
        public string Bank { get; set; }
        public string Supplier { get; set; }
        /// <summary>
        /// Done and DoneDate are set separately; a true Done does not by itself fill DoneDate.
        /// </summary>
        public bool Done { get; set; }
        public DateTime? DoneDate { get; set; }
    }
}
