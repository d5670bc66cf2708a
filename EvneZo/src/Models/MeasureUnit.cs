/*
 * Describes a unit of measure by id, device id, organization, code and description. IsActive and
 * AskForValue store through the base class's SetProperty with their own names, unlike the plain
 * auto-properties. ToString returns Code, which may be null.
 */
namespace EvneZo.Models
{
    using System;
    using EvneZo.MVVM;

    public sealed class MeasureUnit : NotifyPropertyChanged
    {
        public int Id { get; set; }

        public int DeviceId { get; set; }

        public int OrganizationId { get; set; }

        public String Code { get; set; }

        public string Description { get; set; }

        private bool isactive;
        public bool IsActive
        {
            get => isactive;
            set => this.SetProperty(ref isactive, value, nameof(this.IsActive));
        }

        private bool askForValue;

        public override string ToString()
        {
            return Code;
        }
        public bool AskForValue
        {
            get => askForValue;
            set => this.SetProperty(ref askForValue, value, nameof(this.AskForValue));
        }
    }
}
