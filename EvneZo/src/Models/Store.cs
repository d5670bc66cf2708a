/*
 * Plain store record with name, owning organization, active flag and last update time; a null
 * AddressId and AddressDeviceId pair means no address is linked.
 */
using Newtonsoft.Json;
using System;
using System.Text.Json.Serialization;

namespace EvneZo.Models
{
    public sealed class Store
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int OrganizationId { get; set; }
        public int? AddressId { get; set; }
        public int? AddressDeviceId { get; set; }
        public bool IsActive { get; set; }
        public DateTime LastUpdateDate { get; set; }
    }
}
