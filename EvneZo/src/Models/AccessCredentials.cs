/*
 * A plain holder for device identifiers, user name, password and device name, with no behavior and
 * no change notification.
 */
using System;

namespace EvneZo.Models {
    public sealed class AccessCredentials
    {
        public Guid DeviceUniqueId { get; set; }
        public Guid DeviceLocalId { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string DeviceName { get; set; }
    }
}
