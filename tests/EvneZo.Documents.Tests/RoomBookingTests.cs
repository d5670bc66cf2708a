/*
 * Follows one room from setup to cleaning. The room is added through its editing dialog, and
 * booking is refused while no cash desk is open. Then a booking is made, the room opens the
 * selling page and its bill is printed. A pending sale is kept on the booking, and the
 * waiting-for-cleaning flag is cleared when the room is selected. The Till requires a working cash
 * desk, and the shell's dialog answer fills each dialog and runs its save.
 */
using EvneZo.Models;
using EvneZo.Resources.Strings;
using EvneZo.ViewDialogModels;
using EvneZo.ViewModels;
using Xunit;

namespace EvneZo.App.Tests;

public class RoomBookingTests
{
    [Fact]
    public async Task A_room_is_booked_only_with_an_open_cash_desk_then_billed_and_cleaned()
    {
        using var till = new Till(options: d => d.MustUseWorkingCashDesk = true);
        till.Shell.Answers["ShowMessageBox"] = a => true;
        till.Shell.Answers["ShowDialog"] = a =>
        {
            if (a[0] is DialogBookingRoomsViewModel rooms)
            {
                // The new room is booked by default for a day from midnight.
                rooms.AddRoomCommand.Execute(null);
                rooms.SelectedRoom.DefaultStartHour = rooms.SelectedRoom.DefaultEndHour = TimeSpan.Zero;
            }
            if (a[0] is DialogBookingAdmissionViewModel booking) booking.Admission.CustomerName = "Ana Reis";
            // Every dialog is saved from the callback, with the save run on the thread pool and
            // waited on.
            if (a[0] is EvneZo.MVVM.BaseDialogViewModel save) Task.Run(() => save.SaveDialogCommand.ExecuteAsync(null)).Wait();
            return true;
        };
        var vm = new RoomBookingPageViewModel();
        await vm.OnInitAsync(null);
        await vm.EditBookingRoomsCommand.ExecuteAsync(null);
        var room = Assert.Single(vm.Rooms);
        Assert.Equal(TimeSpan.Zero, room.DefaultStartHour);

        // No cash desk open: the free room can't be booked.
        await vm.SelectRoomCommand.ExecuteAsync(room);
        Assert.Equal(AppResources.NoWorkingCashDeskOpenedTable, vm.ErrorMessage);
        // The admission dialog is never opened.
        Assert.DoesNotContain(till.Shell.Calls, c => c.Method == "ShowDialog" && c.Args[0] is DialogBookingAdmissionViewModel);

        // An earlier stay in the room, closed: this booking's id is not the room's.
        await till.Db.BookingAdmissionUpdateAsync(new BookingAdmission { RoomId = room.Id, RoomDeviceId = room.DeviceId, Start = DateTime.Today.AddDays(-3), End = DateTime.Today.AddDays(-2), CloseDate = DateTime.Today.AddDays(-2), CustomerName = "Rui Sousa" });
        await till.Db.WorkingCaskDeskAddAsync(0);
        await vm.OnInitAsync(null);
        await vm.SelectRoomCommand.ExecuteAsync(vm.Rooms[0]);
        // Only one admission comes back, the new booking, not the closed stay.
        Assert.Equal("Ana Reis", Assert.Single(await till.Db.BookingAdmissionGetAllAsync()).CustomerName);
        room = vm.Rooms[0];
        Assert.True(room.ContainsDocument);
        // Selecting a room that holds a document opens the selling page.
        await vm.SelectRoomCommand.ExecuteAsync(room);
        Assert.IsType<PosSellingPageViewModel>(till.Shell.Pages.Last());

        var product = till.Products[0];
        till.Bill(null, room.Id, (product, 2));
        vm.PrintRoom = true;
        // With PrintRoom set, selecting the billed room prints its bill, with the product and the
        // default customer.
        await vm.SelectRoomCommand.ExecuteAsync(room);
        string printed = Assert.Single(till.Printed(1));
        Assert.Contains(product.Name, printed);
        Assert.Contains($"Cliente: {till.Db.GetDefaultCustomer().Name}", printed);

        // At the till the room's sale is kept on its booking and comes back with it.
        var pos = new PosSellingPageViewModel();
        await pos.OnInitAsync(room.BookingAdmission);
        await pos.AddToDocumentCommand.ExecuteAsync(pos.Products[0]);
        await pos.SaveDocumentAsPendingCommand.ExecuteAsync(null);
        var reopened = new PosSellingPageViewModel();
        await reopened.OnInitAsync(room.BookingAdmission);
        // A fresh selling page opened on the same booking finds the pending line again.
        Assert.Equal(pos.Products[0].Product.Id, Assert.Single(reopened.DocumentLines).ProductId);

        room.IsWaitingCleaning = true;
        till.Db.BookingRoomUpdate(room);
        await vm.OnInitAsync(null);
        await vm.SelectRoomCommand.ExecuteAsync(vm.Rooms[0]);
        // Selecting a room waiting for cleaning clears the flag in the database.
        Assert.False((await till.Db.BookingRoomGetByIdAsync(room.Id, room.DeviceId)).IsWaitingCleaning);
    }
}
