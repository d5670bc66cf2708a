/*
 * Bundles customers, addresses and contacts as three independent sequences; the type itself does
 * not link entries across them.
 */
using System.Collections.Generic;

namespace EvneZo.Models
{
    /// <summary>
    /// Dados de sincronização dos clientes
    /// </summary>
    public sealed class ApiCustomersModel
    {
        public IEnumerable<Customer> Customers { get; set; }
        public IEnumerable<Address> CustomersAddress { get; set; }
        public IEnumerable<Contact> CustomersContacts { get; set; }
    }
}
