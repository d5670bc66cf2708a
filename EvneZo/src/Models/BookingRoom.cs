/*
 * A bookable room as stored, plus screen-only state. The row properties are plain auto-properties,
 * while BookingAdmission, ContainsDocument and BookingInfo go through SetProperty so that a bound
 * view can follow their changes.
 */
using EvneZo.MVVM;
using System;

namespace EvneZo.Models
{
    /// <summary>
    /// A bookable room (table BookingRoom). BookingAdmission, PendingDocument, ContainsDocument and
    /// BookingInfo are screen state filled from the admissions and pending documents, not columns.
    /// </summary>
    public sealed class BookingRoom : NotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the three properties that call SetProperty. PendingDocument has no
        /// backing field: unlike its neighbours, it is a plain auto-property.
        /// </summary>
        private BookingAdmission bookingAdmission;
        private bool containsDocument;
        private string bookingInfo;

        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int OrganizationId { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
        public bool IsWaitingCleaning { get; set; }
        public DateTime CreationDate { get; set; }
        /// <summary>
        /// Both are nullable, so a room can have no default start or end hour.
        /// </summary>
        public TimeSpan? DefaultStartHour { get; set; }
        public TimeSpan? DefaultEndHour { get; set; }
        public int Minutes { get; set; }
        /// <summary>
        /// Default references come as nullable pairs, an id with its device id, matching this
        /// class's own Id and DeviceId.
        /// </summary>
        public int? DefaultBookingTypeId { get; set; }
        public int? DefaultBookingTypeDeviceId { get; set; }
        public int? DefaultProductId { get; set; }
        public int? DefaultProductDeviceId { get; set; }
        public bool MarkToUpdate { get; set; }
        public bool? Deleted { get; set; }

        public BookingAdmission BookingAdmission { get => bookingAdmission; set => SetProperty(ref bookingAdmission, value); }
        public DocumentHeader PendingDocument { get; set; }
        public bool ContainsDocument { get => containsDocument; set => SetProperty(ref containsDocument, value); }
        public string BookingInfo { get => bookingInfo; set => SetProperty(ref bookingInfo, value); }
    }
}
