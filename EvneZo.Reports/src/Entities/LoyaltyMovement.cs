/*
 * One loyalty movement row: its date, with total, points and balance as decimals, plus the invoice
 * number and a description.
 */
using System;

namespace EvneZo.Reports.Entities
{
    public sealed class LoyaltyMovement
    {
        public DateTime DateOfMovement { get; set; }
        public decimal Total { get; set; }
        public decimal Points { get; set; }
        public decimal Balance { get; set; }
        public string InvoiceNumber { get; set; }
        public string Description { get; set; }
    }
}
