/*
 * A booking type with its duration, colour and an optional default product given as an id and
 * device id pair; none of its properties call SetProperty.
 */
using EvneZo.MVVM;

namespace EvneZo.Models
{
    public sealed class BookingType : NotifyPropertyChanged
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int OrganizationId { get; set; }
        public string Name { get; set; }
        public int Duration { get; set; }
        public string Color { get; set; }
        public bool MarkToUpdate { get; set; }
        public int? DefaultProductId { get; set; }
        public int? DefaultProductDeviceId { get; set; }
    }
}
