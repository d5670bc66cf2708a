/*
 * Seller with a string Id, a number, a name, a DocumentType and an active flag; SellerPayment
 * refers to a seller through a string SellerId.
 */
using System;

namespace EvneZo.Models
{
    public sealed class Seller
    {
        public string Id { get; set; }

        public int Number { get; set; }
        public string Name { get; set; }
        public DocumentType DocumentType { get; set; }

        public bool IsActive { get; set; }

        public DateTime SystemEntryDate { get; set; }
    }
}
