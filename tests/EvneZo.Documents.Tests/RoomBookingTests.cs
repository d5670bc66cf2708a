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
            if (a[0] is DialogBookingRoomsViewModel rooms) rooms.AddRoomCommand.Execute(null);
            if (a[0] is DialogBookingAdmissionViewModel booking) booking.Admission.CustomerName = "Ana Reis";
            if (a[0] is EvneZo.MVVM.BaseDialogViewModel save) Task.Run(() => save.SaveDialogCommand.ExecuteAsync(null)).Wait();
            return true;
        };
        var vm = new RoomBookingPageViewModel();
        await vm.OnInitAsync(null);
        await vm.EditBookingRoomsCommand.ExecuteAsync(null);
        var room = Assert.Single(vm.Rooms);

        // No cash desk open: the free room can't be booked.
        await vm.SelectRoomCommand.ExecuteAsync(room);
        Assert.Equal(AppResources.NoWorkingCashDeskOpenedTable, vm.ErrorMessage);
        Assert.DoesNotContain(till.Shell.Calls, c => c.Method == "ShowDialog" && c.Args[0] is DialogBookingAdmissionViewModel);

        await till.Db.WorkingCaskDeskAddAsync(0);
        await vm.OnInitAsync(null);
        await vm.SelectRoomCommand.ExecuteAsync(vm.Rooms[0]);
        Assert.Equal("Ana Reis", Assert.Single(await till.Db.BookingAdmissionGetAllAsync()).CustomerName);
        room = vm.Rooms[0];
        Assert.True(room.ContainsDocument);
        await vm.SelectRoomCommand.ExecuteAsync(room);
        Assert.IsType<PosSellingPageViewModel>(till.Shell.Pages.Last());

        var product = till.Products[0];
        till.Bill(null, room.Id, (product, 2));
        vm.PrintRoom = true;
        await vm.SelectRoomCommand.ExecuteAsync(room);
        Assert.Contains(product.Name, Assert.Single(till.Printed(1)));

        room.IsWaitingCleaning = true;
        till.Db.BookingRoomUpdate(room);
        await vm.OnInitAsync(null);
        await vm.SelectRoomCommand.ExecuteAsync(vm.Rooms[0]);
        Assert.False((await till.Db.BookingRoomGetByIdAsync(room.Id, room.DeviceId)).IsWaitingCleaning);
    }
}
