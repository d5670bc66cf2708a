/*
 * Holds vehicle workshop details tied to a document by id and device id. Mileage is kept as text,
 * not as a number.
 */
namespace EvneZo.Models
{
    public sealed class Workshop
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int DocumentId { get; set; }
        public int DocumentDeviceId { get; set; }
        public string Registration { get; set; }
        public string Mileage { get; set; }
        public string InsurancePolicy { get; set; }
        public string ProcessNumber { get; set; }
    }
}
