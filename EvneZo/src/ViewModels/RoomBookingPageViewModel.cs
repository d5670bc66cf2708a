using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Extensions;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.ViewDialogModels;

namespace EvneZo.ViewModels
{
  public sealed class RoomBookingPageViewModel : BasePageViewModel
  {
    #region Constructors

    public RoomBookingPageViewModel()
    {
      // Commands
      EditBookingRoomsCommand = new AsyncRelayCommand(OnEditBookingRooms);
      SearchCommand = new RelayCommand(OnSearch);
      SelectRoomCommand = new AsyncRelayCommand<BookingRoom>(OnSelectRoom);
    }

    #endregion // Constructors

    #region BasePageViewModel

    /// <summary>
    /// Access is checked first; without the permission the method returns before any rooms, booking
    /// types or admissions are loaded.
    /// </summary>
    public override async Task OnInitAsync(object data)
    {
      // Controllo che l'utente abbia i perimsessi di accesso sul modulo dei tavoli/prenotazioni
      if (!CacheService.HavePermission(AppModule.RoomBooking))
      {
        // Visualizzo messaggio di errore
        MainWindow.ShowMessageBox(Resources.Strings.AppResources.Error,
          Resources.Strings.AppResources.NoPermission,
          false,
          20,
          Icons.PackIconMaterialKind.InformationOutline,
          AlertType.Error);

        // Navigo alla pagina principale
        Navigate<MainPageViewModel>(new MainPageViewModel());

        // Navigation has already been requested, so the rest of the initialisation is skipped.
        return;
      }

      // Recupero i possibili tipi di prenotazione che il cliente puo' richiedere
      BookingTypes = DatabaseRepository.GetBookingTypes();

      // Carico i tavoli presenti nel sistema
      LoadRooms();

      canEditTableDocuments = true;
      // Controllo se e' effettivamente possibile emettere tavoli stampando documenti
      if (CacheService.LocalDevice.MustUseWorkingCashDesk && DatabaseRepository.GetWorkingCashDeskOpen(CacheService.CurrentUser.UserId) <= 0)
      {
        canEditTableDocuments = false;
        ErrorMessage = Resources.Strings.AppResources.NoWorkingCashDeskOpenedTable;
      }

      // Controllo se l'utente puo' aprire un nuovo tavolo oppure no
      if (DatabaseRepository.GetBillingNumbersActive(null, DocumentType.CM, false) == null)
      {
        // SCONTRINO NON TROVATO
        canEditTableDocuments = false;
        ErrorMessage = Resources.Strings.AppResources.NoTableBillingNumber;
      }

      // Admissions are attached after LoadRooms because they are matched against the rooms already
      // in Rooms.
      await FillRoomsAdmissions();
    }

    #endregion // BasePageViewModel

    #region Properties

    public string ErrorMessage
    {
      get { return errorMessage; }
      set
      {
        SetProperty(ref errorMessage, value);
      }
    }

    public bool PrintRoom
    {
      get { return printRoom; }
      set
      {
        SetProperty(ref printRoom, value);
      }
    }

    public bool EditRoomAdmission
    {
      get { return editRoomAdmission; }
      set
      {
        SetProperty(ref editRoomAdmission, value);
      }
    }

    public BookingRoom SelectedRoom
    {
      get { return selectedRoom; }
      set
      {
        SetProperty(ref selectedRoom, value);
      }
    }

    public ObservableCollection<BookingRoom> Rooms
    {
      get { return rooms; }
      set
      {
        SetProperty(ref rooms, value);
      }
    }

    public IEnumerable<BookingAdmission> BookingAdmissions
    {
      get { return bookingAdmissions; }
      set
      {
        SetProperty(ref bookingAdmissions, value);
      }
    }

    public IEnumerable<BookingType> BookingTypes { get; private set; }

    public string Search
    {
      get { return search; }
      set
      {
        SetProperty(ref search, value);
      }
    }

    #endregion // Properties

    #region Commands

    public AsyncRelayCommand EditBookingRoomsCommand { get; }
    private async Task OnEditBookingRooms()
    {
      // Visualizzo la pagina per mostrare i diversi tavoli di prenotazione
      var dlgViewModel = new DialogBookingRoomsViewModel();
      dlgViewModel.Init();
      MainWindow.ShowDialog(dlgViewModel, true);

      // Rileggo la lista dei tavoli
      LoadRooms();
      // The dialog is modal, so rooms are reloaded only after it closes, and admissions are then
      // reattached to the new list.
      await FillRoomsAdmissions();
    }

    public RelayCommand SearchCommand { get; }
    private void OnSearch()
    {
      // With no rooms loaded there is nothing to filter, so the displayed list is left as is.
      if (allRooms == null || !allRooms.Any())
        return;

      if (string.IsNullOrWhiteSpace(Search))
        InitRooms(allRooms);
      else
        InitRooms(allRooms.Where(c => c.Name.Contains(Search)).ToArray());
    }

    public AsyncRelayCommand<BookingRoom> SelectRoomCommand { get; }
    private async Task OnSelectRoom(BookingRoom room)
    {
      SelectedRoom = room;
      await SelectRoom();
    }

    #endregion // Commands

    #region Private Methods

    private void LoadRooms()
    {
      // Creo la collezione dei tavoli ma solamente al primo caricamento
      if (Rooms == null)
        Rooms = new ObservableCollection<BookingRoom>();
      else
        Rooms.Clear();

      // Controllo se ci sono tavoli da visualizzare
      allRooms = DatabaseRepository.BookingRoomsGetActive();
      if (allRooms != null && allRooms.Any())
      {
        // Rooms gets only active rooms, while allRooms keeps the full list returned by the
        // repository and is the source for searching.
        Rooms.AddRange(allRooms.Where(c => c.IsActive).ToArray());
        // After a reload the first room is selected, or null when the list is empty.
        SelectedRoom = Rooms.FirstOrDefault();
      }
    }

    private void InitRooms(IEnumerable<BookingRoom> existingRooms)
    {
      // An empty or null input leaves the current list unchanged instead of clearing it.
      if (existingRooms == null || !existingRooms.Any())
        return;

      Rooms.Clear();
      if (string.IsNullOrWhiteSpace(Search))
        Rooms.AddRange(existingRooms);
      else
        Rooms.AddRange(existingRooms.Where(c => c.Name.Contains(Search)));
    }

    private async Task FillRoomsAdmissions()
    {
      // Controllo se ci sono rooms
      if (Rooms != null && Rooms.Count > 0)
      {
        // Recupero le prenotazioni attive (se ci sono)
        BookingAdmissions = await DatabaseRepository.BookingAdmissionGetAllAsync();
        if (BookingAdmissions != null)
        {
          // Visualizzo l'indicazione se ci sono dei documenti associati ai tavoli
          foreach (var bookingRoom in Rooms)
            bookingRoom.BookingInfo = null;

          // Rooms are matched on the Id and DeviceId pair. Once a room has ContainsDocument set,
          // later admissions for it are skipped, so the first admission in the returned order
          // wins.
          foreach (var admission in BookingAdmissions)
          {
            var room = Rooms.FirstOrDefault(c => c.Id == admission.RoomId && c.DeviceId == admission.RoomDeviceId);
            if (room != null && !room.ContainsDocument)
            {
              // A BookingTypeId of zero or less means no type, and BookingType stays as loaded. A
              // null BookingTypes list also leaves it null.
              if (admission.BookingTypeId > 0)
                admission.BookingType = BookingTypes?.FirstOrDefault(b => b.Id == admission.BookingTypeId && b.DeviceId == admission.BookingTypeDeviceId);

              room.BookingAdmission = admission;
              room.ContainsDocument = true;
              // BookingInfo shows the booking span as short dates in the current culture, e.g.
              // "01/03/2024 - 04/03/2024".
              room.BookingInfo = $"{admission.Start.ToShortDateString()} - {admission.End.ToShortDateString()}";
            }
          }
        }
      }
    }

    /// <summary>
    /// The branches are checked in a fixed order: print mode, then edit mode, then a room waiting
    /// for cleaning, then a new booking on a free room, and finally opening sales for a booked
    /// room. Only the first match runs.
    /// </summary>
    private async Task SelectRoom()
    {
      // In base all'operazione che si vuole eseguire devo stamapre i tavoli associati oppure associare i tavoli agli ordini
      if (PrintRoom)
      {
        // Stampa del conto del tavolo
        var pendingDoc = await DatabaseRepository.BookingRoomGetPropertiesAsync(SelectedRoom.Id, SelectedRoom.DeviceId);
        if (pendingDoc == null || pendingDoc.PendingDocument == null)
          return;

        await PrintPendingDocument(pendingDoc.PendingDocument);
      }
      else if (EditRoomAdmission) // Tasto modifica
      {
        // Recupero la prenotazione del tavolo/room
        if (SelectedRoom.BookingAdmission == null)
        {
          // The admission is fetched from the database only when it isn't already cached on the
          // room. If none exists, the edit dialog is not opened.
          var bookedRoom = await DatabaseRepository.BookingRoomGetPropertiesAsync(SelectedRoom.Id, SelectedRoom.DeviceId);
          if (bookedRoom == null || bookedRoom.BookingAdmission == null)
            return;

          SelectedRoom.BookingAdmission = bookedRoom.BookingAdmission;
        }

        // Chiedo se si vuole modificare la prenotazione
        var dlgViewModel = new DialogBookingAdmissionViewModel();
        dlgViewModel.Init(SelectedRoom, SelectedRoom.BookingAdmission, Rooms);
        MainWindow.ShowDialog(dlgViewModel, true);
        LoadRooms();
        await FillRoomsAdmissions();
      }
      else if (SelectedRoom != null && SelectedRoom.IsWaitingCleaning)
      {
        // Mantengo lo stato dei tavoli persistente tra i pc, una volta pulito il tavolo va chiamato
        // Chiedo all'utente se puo' attivare il tavolo dopo la pulizia
        var variable = MainWindow.ShowMessageBox(Resources.Strings.AppResources.BookingRoom,
          Resources.Strings.AppResources.CleanBookingRoom,
          true,
          20,
          Icons.PackIconMaterialKind.InformationOutline,
          AlertType.Info);

        // Dopo la pulizia del tavolo, portandolo in stato di pronto
        if (variable == true)
        {
          SelectedRoom.IsWaitingCleaning = false;
          // The cleaned state is written to the database so it is shared across workstations, and
          // then the list is rebuilt from it.
          DatabaseRepository.BookingRoomUpdate(SelectedRoom);
          LoadRooms();
          await FillRoomsAdmissions();
        }
      }
      else if(canEditTableDocuments && SelectedRoom!= null && SelectedRoom.IsActive && !SelectedRoom.ContainsDocument)
      {
        var dlgViewModel = new DialogBookingAdmissionViewModel();
        dlgViewModel.Init(SelectedRoom, null, Rooms);
        MainWindow.ShowDialog(dlgViewModel, true);
        LoadRooms();
        await FillRoomsAdmissions();
      }
      else if (canEditTableDocuments && SelectedRoom != null && SelectedRoom.IsActive)
      {
        // This branch is reached only when ContainsDocument is true. FillRoomsAdmissions sets that
        // flag together with BookingAdmission.
        SelectedRoom.BookingAdmission.NavigateToBooking = true;
        this.Navigate<PosSellingPageViewModel>(new PosSellingPageViewModel(), SelectedRoom.BookingAdmission);
      }
    }

    private async Task PrintPendingDocument(DocumentHeader document)
    {
      if (document == null)
        return;

      // The billing number and pending lines are loaded onto the header before printing, so the
      // printed bill reflects the current lines.
      document.BillingNumber = DatabaseRepository.GetBillingNumber(document.BillingNumberId);
      document.DocumentLines = DatabaseRepository.GetPendingDocumentLines(document.Id, document.DeviceId, false);

      // Stampa del conto: NON verra' stampato nessun documento di prova
      if (PrintRoom)
        await PrintingService.PrintPendingBillingDocument(document);

      // Print mode works for one selection only. Once a bill has been sent, the next selection
      // falls back to the normal actions.
      PrintRoom = false;
    }

    #endregion // Private Methods

    #region Private Members

    private IEnumerable<BookingRoom> allRooms;
    private bool canEditTableDocuments;
    private string errorMessage;
    private bool printRoom;
    private bool editRoomAdmission;
    private BookingRoom selectedRoom;
    private ObservableCollection<BookingRoom> rooms;
    private IEnumerable<BookingAdmission> bookingAdmissions;
    private string search;

    #endregion // Private Members
  }
}
