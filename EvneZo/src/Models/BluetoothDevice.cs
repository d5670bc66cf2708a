/*
 * Holds a Bluetooth device's name and address. ToString shows only the name when the address is
 * blank, and "Name: Address" otherwise.
 */
namespace EvneZo.Models {
    public sealed class BluetoothDevice {
        public string Name { get; set; }

        public string Address { get; set; }

        public override string ToString() {
            if (string.IsNullOrWhiteSpace(Address))
                return Name;
            return Name + ": " + Address;
        }
    }
}
