using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Books a room (a new admission) or changes or cancels an existing booking: room, customer,
    /// booking type, start and end. A booking is saved only when it ends after it starts and does
    /// not overlap another booking of the same room.
    /// </summary>
    public sealed class DialogBookingAdmissionViewModel : BaseDialogViewModel
    {
        private BookingAdmission admission;
        private BookingRoom selectedRoom;
        private string message;

        public DialogBookingAdmissionViewModel()
        {
            ChooseCustomerCommand = new RelayCommand(OnChooseCustomer);
            DeleteCommand = new AsyncRelayCommand(OnDelete, () => !IsNew);
        }

        public BookingAdmission Admission
        {
            get => admission;
            private set => SetProperty(ref admission, value);
        }

        public bool IsNew => Admission == null || Admission.Id == 0;

        public IEnumerable<BookingRoom> Rooms { get; private set; }

        public IList<BookingType> BookingTypes { get; private set; }

        /// <summary>
        /// The booked room; changing it moves the booking.
        /// </summary>
        public BookingRoom SelectedRoom
        {
            get => selectedRoom;
            set
            {
                SetProperty(ref selectedRoom, value);
                if (Admission != null && value != null)
                    Admission.Room = value;
            }
        }

        public string Message
        {
            get => message;
            set => SetProperty(ref message, value);
        }

        /// <summary>
        /// With no admission, a new one is made for the room with its default type and period.
        /// </summary>
        public void Init(BookingRoom room, BookingAdmission admission, IEnumerable<BookingRoom> rooms)
        {
            Rooms = rooms;
            BookingTypes = (DatabaseRepository.GetBookingTypes() ?? Enumerable.Empty<BookingType>()).ToList();
            Message = null;

            if (admission == null)
            {
                var (start, end) = GetDefaultPeriod(room, DateTime.Now);
                admission = new BookingAdmission
                {
                    Room = room,
                    Start = start,
                    End = end,
                    BookingType = BookingTypes.FirstOrDefault(t => t.Id == room?.DefaultBookingTypeId && t.DeviceId == room?.DefaultBookingTypeDeviceId)
                };
            }
            else if (admission.BookingTypeId > 0)
            {
                // Set before edit mode, so the stored end is kept.
                admission.BookingType = BookingTypes.FirstOrDefault(t => t.Id == admission.BookingTypeId && t.DeviceId == admission.BookingTypeDeviceId);
            }

            // From here a change of start or type moves the end by the type's duration.
            admission.SetEditMode();
            Admission = admission;
            SelectedRoom = rooms?.FirstOrDefault(r => r.Id == admission.RoomId && r.DeviceId == admission.RoomDeviceId) ?? room;
            OnPropertyChanged(nameof(IsNew));
            DeleteCommand.NotifyCanExecuteChanged();
        }

        /// <summary>
        /// The room's default hours, today: from its start hour (or now) to its end hour, on the
        /// next day when that hour is not after the start; without an end hour the room's minutes,
        /// or else one day.
        /// </summary>
        public static (DateTime Start, DateTime End) GetDefaultPeriod(BookingRoom room, DateTime now)
        {
            var start = room?.DefaultStartHour != null ? now.Date.Add(room.DefaultStartHour.Value) : now;
            DateTime end;
            if (room?.DefaultEndHour != null)
            {
                end = now.Date.Add(room.DefaultEndHour.Value);
                while (end <= start)
                    end = end.AddDays(1);
            }
            else
            {
                end = room?.Minutes > 0 ? start.AddMinutes(room.Minutes) : start.AddDays(1);
            }
            return (start, end);
        }

        public RelayCommand ChooseCustomerCommand { get; }
        private void OnChooseCustomer()
        {
            var vm = new DialogChooseCustomerViewModel();
            vm.Init();
            MainWindow.ShowDialog(vm, true);
            if (vm.DialogCanceled || vm.Customer == null)
                return;
            Admission.Customer = vm.Customer;
            Admission.CustomerName = vm.Customer.Name;
        }

        protected override async Task OnSaveDialogAsync()
        {
            if (Admission.Room == null && Admission.RoomId == 0)
            {
                Message = "Escolha a sala";
                return;
            }
            if (Admission.End <= Admission.Start)
            {
                Message = "A data de fim tem de ser posterior à data de início";
                return;
            }
            var collision = await DatabaseRepository.CheckBookingAdmissionDateCollisionAsync(Admission);
            if (collision != null)
            {
                Message = $"A sala já está reservada de {collision.Start:g} a {collision.End:g} ({collision.CustomerName})";
                return;
            }

            var error = await DatabaseRepository.BookingAdmissionUpdateAsync(Admission);
            if (!string.IsNullOrEmpty(error))
            {
                Message = error;
                return;
            }
            await base.OnSaveDialogAsync();
        }

        public AsyncRelayCommand DeleteCommand { get; }
        /// <summary>
        /// Cancels the booking with a reason; the room's open bills are cancelled with it.
        /// </summary>
        private async Task OnDelete()
        {
            var reason = MainWindow.ShowMessageInput(AppResources.BookingRoom, "Motivo do cancelamento da reserva", null, true);
            if (string.IsNullOrWhiteSpace(reason))
                return;
            Admission.Reason = reason.Trim();
            await DatabaseRepository.BookingAdmissionDeleteAsync(Admission);
            DialogCanceled = false;
            MainWindow.CloseDialog();
        }
    }
}
