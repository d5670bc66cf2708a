using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Keeps the list of bookable rooms: add, rename, (de)activate, set their default hours and
    /// booking type, and remove rooms that have no open bill. Saving stores every room shown and
    /// marks it for synchronisation.
    /// </summary>
    public sealed class DialogBookingRoomsViewModel : BaseDialogViewModel
    {
        private BookingRoom selectedRoom;
        private string message;

        public DialogBookingRoomsViewModel()
        {
            AddRoomCommand = new RelayCommand(OnAddRoom);
            DeleteRoomCommand = new RelayCommand(OnDeleteRoom);
        }

        public ObservableCollection<BookingRoom> Rooms { get; } = new ObservableCollection<BookingRoom>();

        public IList<BookingType> BookingTypes { get; private set; }

        public BookingRoom SelectedRoom
        {
            get => selectedRoom;
            set
            {
                SetProperty(ref selectedRoom, value);
                OnPropertyChanged(nameof(SelectedRoomBookingType));
            }
        }

        /// <summary>
        /// The default booking type of the selected room.
        /// </summary>
        public BookingType SelectedRoomBookingType
        {
            get => SelectedRoom == null ? null : BookingTypes?.FirstOrDefault(t => t.Id == SelectedRoom.DefaultBookingTypeId && t.DeviceId == SelectedRoom.DefaultBookingTypeDeviceId);
            set
            {
                if (SelectedRoom == null)
                    return;
                SelectedRoom.DefaultBookingTypeId = value?.Id;
                SelectedRoom.DefaultBookingTypeDeviceId = value?.DeviceId;
                OnPropertyChanged();
            }
        }

        public string Message
        {
            get => message;
            set => SetProperty(ref message, value);
        }

        public void Init()
        {
            BookingTypes = (DatabaseRepository.GetBookingTypes() ?? Enumerable.Empty<BookingType>()).ToList();
            Rooms.Clear();
            foreach (var room in (DatabaseRepository.BookingRoomsGet() ?? Enumerable.Empty<BookingRoom>()).OrderBy(r => r.Name))
                Rooms.Add(room);
            SelectedRoom = Rooms.FirstOrDefault();
            Message = null;
        }

        public RelayCommand AddRoomCommand { get; }
        private void OnAddRoom()
        {
            var room = new BookingRoom { Name = $"{AppResources.BookingRoom} {Rooms.Count + 1}", IsActive = true };
            Rooms.Add(room);
            SelectedRoom = room;
        }

        public RelayCommand DeleteRoomCommand { get; }
        /// <summary>
        /// A room not yet saved is only taken off the list; a stored one is deleted at once, unless
        /// it has an open bill.
        /// </summary>
        private void OnDeleteRoom()
        {
            if (SelectedRoom == null)
                return;
            if (SelectedRoom.Id > 0 && !DatabaseRepository.BookingRoomDelete(SelectedRoom))
            {
                Message = $"A sala {SelectedRoom.Name} tem uma conta aberta e não pode ser apagada";
                return;
            }
            Rooms.Remove(SelectedRoom);
            SelectedRoom = Rooms.FirstOrDefault();
        }

        /// <summary>
        /// Returns the first broken rule, or null: every room has a name, and no name is used
        /// twice.
        /// </summary>
        public string Validate()
        {
            if (Rooms.Any(r => string.IsNullOrWhiteSpace(r.Name)))
                return "Indique o nome de todas as salas";
            var repeated = Rooms.GroupBy(r => r.Name.Trim().ToLowerInvariant()).FirstOrDefault(g => g.Count() > 1);
            if (repeated != null)
                return $"A sala {repeated.First().Name.Trim()} está repetida";
            return null;
        }

        protected override async Task OnSaveDialogAsync()
        {
            Message = Validate();
            if (Message != null)
                return;

            foreach (var room in Rooms)
            {
                room.Name = room.Name.Trim();
                room.MarkToUpdate = true;
            }
            await Task.Run(() => DatabaseRepository.BookingRoomUpdate(Rooms.ToList()));
            await base.OnSaveDialogAsync();
        }
    }
}
