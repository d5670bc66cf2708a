/*
 * Describes a payment mechanism with code, name, description, active flag and organization, plus a
 * Value amount.
 */
using EvneZo.MVVM;
using Newtonsoft.Json;

namespace EvneZo.Models
{
    public sealed class PaymentMechanism : NotifyPropertyChanged
    {
        public int Id { get; set; }

        public int DeviceId { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        private bool isactive;
        public bool IsActive
        {
            get => isactive;
            set => this.SetProperty(ref isactive, value, nameof(this.IsActive));
        }

        public int OrganizationId { get; set; }

        private decimal paymentValue;

        /// <summary>
        /// Both Newtonsoft and System.Text.Json leave Value out of JSON, so a mechanism read from
        /// JSON starts at 0 and the amount never reaches serialized data.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public decimal Value
        {
            get => paymentValue;
            set => this.SetProperty(ref paymentValue, value, nameof(this.Value));
        }
    }
}
