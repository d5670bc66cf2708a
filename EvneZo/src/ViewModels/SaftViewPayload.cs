/*
 * Carries a self-billing flag with its customer and supplier, plus a start and end date, as plain
 * settable properties.
 */
using EvneZo.Models;
using System;

namespace EvneZo.ViewModels
{
    public class SaftViewPayload
    {
        public Boolean SelfBilling { get; set; }
        public Customer SelfBillingCustomer { get; set; }
        public Supplier SelfBillingSupplier { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
