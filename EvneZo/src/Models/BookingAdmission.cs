/*
 * A room booking for a customer, with a start, an end and a booking type. The Customer, Room and
 * BookingType objects are excluded from both JSON serializers, and setting them copies their ids
 * into the stored id fields. After SetEditMode has been called, changing Start or BookingType
 * recomputes End from the type's Duration in minutes.
 */
using EvneZo.MVVM;
using System;

namespace EvneZo.Models {
	public sealed class BookingAdmission : NotifyPropertyChanged {
		/// <summary>
		/// This stays false until SetEditMode and is never cleared. End is only derived
		/// automatically after that call, so values set earlier keep the End they were given.
		/// </summary>
		private bool inEditMode;
		#region "Database fields"

		public int Id { get; set; }

		public int DeviceId { get; set; }

		public int RoomId { get; set; }

		public int RoomDeviceId { get; set; }

		public int CustomerId { get; set; }

		public int CustomerDeviceId { get; set; }

		private string customerName;
		public string CustomerName {
			get {
				return customerName;
			}
			set {
				SetProperty(ref customerName, value);
			}
		}

		public int OrganizationId { get; set; }

		private DateTime start;
		public DateTime Start {
			get {
				return start;
			}
			set {
				SetProperty(ref start, value);

				// For example, setting Start to 10:00 with a 30-minute type gives an End of 10:30.
				if (bookingType != null && inEditMode)
					End = start.AddMinutes(bookingType.Duration);
			}
		}

		private DateTime end;
		public DateTime End {
			get {
				return end;
			}
			set {
				SetProperty(ref end, value);
			}
		}

		public DateTime? CloseDate { get; set; }

		public bool MarkToUpdate { get; set; }

		public string Description { get; set; }

		public DateTime CreationDate { get; set; }

		public int? BookingTypeId { get; set; }

		public int? BookingTypeDeviceId { get; set; }

		public bool? Deleted { get; set; }

		public string Reason { get; set; }
		#endregion

		#region "Not database fields"

		private Customer customer;
		[Newtonsoft.Json.JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public Customer Customer {
			get {
				return customer;
			}
			set {
				// A null customer leaves the previous CustomerId and CustomerDeviceId in place.
				customer = value;
				if (customer != null) {
					CustomerId = customer.Id;
					CustomerDeviceId = customer.DeviceId;
				}
			}
		}

		BookingRoom room;
		[Newtonsoft.Json.JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public BookingRoom Room {
			get {
				return room;
			}
			set {
				// As with Customer, a null room keeps the old room ids.
				room = value;
				if (room != null) {
					RoomId = room.Id;
					RoomDeviceId = room.DeviceId;
				}
			}
		}

		BookingType bookingType;
		[Newtonsoft.Json.JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public BookingType BookingType {
			get {
				return bookingType;
			}
			set {
				SetProperty(ref bookingType, value);

				// Unlike Customer and Room, a null type clears both ids.
				BookingTypeId = bookingType?.Id;
				BookingTypeDeviceId = bookingType?.DeviceId;

				if (bookingType != null && inEditMode)
					End = Start.AddMinutes(bookingType.Duration);
			}
		}

		[Newtonsoft.Json.JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public bool NavigateToBooking { get; set; }

		[Newtonsoft.Json.JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public int LeftMargin { get; set; }


		public override string ToString() {
			// Shows only month and day, so the year and time are left out.
			return Start.ToString("MM/dd") + "-" + End.ToString("MM/dd");
		}

		public void SetEditMode() {
			inEditMode = true;
		}

		#endregion


	}
}
