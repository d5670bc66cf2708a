using System;
using System.Collections.Generic;

namespace EvneZo.Reports.Entities
{
    /// <summary>
    /// A loyalty card holder with the points total and, when details are requested, the movements.
    /// </summary>
    public sealed class LoyaltyCustomer
    {
        public string CardNumber { get; set; }
        public string Name { get; set; }
        public string TaxNumber { get; set; }
        public string MobilePhone { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string AddressDetail { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public decimal TotalPoints { get; set; }
        public IEnumerable<LoyaltyMovement> Movements { get; set; }
    }
}
