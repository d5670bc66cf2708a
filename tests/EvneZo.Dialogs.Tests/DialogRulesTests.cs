/*
 * Drives four validating dialogs through their save commands against a freshly seeded Desk:
 * customer edit, payment, revocation and transport. After each save the test reads the dialog's
 * Message, and a null Message means the save went through. Revocation and transport dialogs are
 * opened by the validations service, so the test scripts the shell's ShowDialog answer to act as
 * the user. That answer saves again and again inside the callback and collects each message in
 * order.
 */
using Dapper;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.ViewDialogModels;
using Microsoft.Data.Sqlite;
using Xunit;

namespace EvneZo.App.Tests;

/// <summary>
/// The rules of the dialogs that check what the user typed, driven through their save command as
/// the shell drives them.
/// </summary>
public class DialogRulesTests
{
    [Fact]
    public async Task A_customer_is_saved_only_with_a_name_and_a_tax_number_its_country_accepts()
    {
        using var desk = new Desk();
        var edit = new DialogCustomerEditViewModel();
        // Init with null opens a blank new customer.
        await edit.InitAsync(null);
        edit.Record.TaxRegistrationNumber = "123456789";
        await edit.SaveDialogCommand.ExecuteAsync(null);
        // The name is checked first, because this number is accepted later once a name is given.
        Assert.Equal("Indique o nome do cliente", edit.Message);

        // A Portuguese number must carry its check digit.
        edit.Record.Name = "Rui Costa";
        edit.Record.TaxRegistrationNumber = "123456780";
        await edit.SaveDialogCommand.ExecuteAsync(null);
        Assert.Equal("O número de contribuinte não é válido", edit.Message);
        // A refused save stores nothing, so Customer stays null.
        Assert.Null(edit.Customer);

        // Spaces around the number are trimmed before it is checked and stored, as the saved value
        // shows.
        edit.Record.TaxRegistrationNumber = " 123456789 ";
        await edit.SaveDialogCommand.ExecuteAsync(null);
        Assert.Null(edit.Message);
        Assert.False(edit.DialogCanceled);
        var saved = desk.Db.GetCustomerById(edit.Customer.Id, edit.Customer.DeviceId);
        Assert.Equal(("Rui Costa", "123456789"), (saved.Name, saved.TaxRegistrationNumber));

        // Once stored, a real number stays; the final consumer's may be replaced.
        await edit.InitAsync(saved);
        // A stored customer with a real number opens with the number locked.
        Assert.False(edit.CanEditTaxNumber);
        // An edit is stored encrypted, as the new customer was, and still reads back and is found in clear.
        edit.Record.Name = "Rui Costa Lda";
        await edit.SaveDialogCommand.ExecuteAsync(null);
        // The file is read directly, with pooling off so this connection is not kept open, and the
        // stored Name must not hold the clear text.
        using (var file = new SqliteConnection($"Data Source={new LocalSettings().DatabaseFolderTrainingMode};Pooling=False"))
            Assert.DoesNotContain("Rui", file.QuerySingle<string>("SELECT Name FROM Customer WHERE Id=@Id AND DeviceId=@DeviceId;", new { saved.Id, saved.DeviceId }));
        Assert.Equal(("Rui Costa Lda", "123456789"), (desk.Db.GetCustomerById(saved.Id, saved.DeviceId).Name, edit.Customer.TaxRegistrationNumber));
        // Searching by part of the new name still finds the customer.
        Assert.Contains(await desk.Db.GetCustomersAllAsync("Costa Lda", 0, 10, new FilterDataGridCustomer(), null, SortDirection.NONE), c => c.Id == saved.Id);
        var consumer = desk.Db.GetDefaultCustomer();
        Assert.Equal(DialogCustomerEditViewModel.FinalConsumerTaxID, consumer.TaxRegistrationNumber);
        await edit.InitAsync(consumer);
        Assert.True(edit.CanEditTaxNumber);

        // A foreign number needs no check digit, but still a number.
        await edit.InitAsync(null);
        edit.Record.Name = "Juan García";
        edit.Record.TaxRegistrationNumberCountryId = 73;
        // A blank number is refused even for a foreign country.
        edit.Record.TaxRegistrationNumber = " ";
        await edit.SaveDialogCommand.ExecuteAsync(null);
        Assert.Equal("O número de contribuinte não é válido", edit.Message);
        // A foreign number with letters is stored as typed.
        edit.Record.TaxRegistrationNumber = "X1234567L";
        await edit.SaveDialogCommand.ExecuteAsync(null);
        Assert.Null(edit.Message);
        Assert.Equal("X1234567L", desk.Db.GetCustomerById(edit.Customer.Id, edit.Customer.DeviceId).TaxRegistrationNumber);
    }

    [Fact]
    public async Task A_payment_is_above_zero_and_within_what_is_owed_and_a_part_is_spread_over_the_VAT_groups()
    {
        using var desk = new Desk();
        // 12.50 at the intermediate rate and 6.00 at the normal rate.
        var invoice = desk.Invoice(("PRA01", 1), ("BEB03", 1));
        var pay = new DialogPayDocumentPageViewModel();
        await pay.Init(invoice);
        // What is owed is the whole invoice, 12.50 plus 6.00.
        Assert.Equal(18.50m, pay.MissingPayment);

        // Zero and one cent over what is owed are both refused, and no receipt is made.
        foreach (var refused in new[] { 0m, 18.51m })
        {
            pay.Amount = refused;
            await pay.SaveDialogCommand.ExecuteAsync(null);
            Assert.NotNull(pay.Message);
            Assert.Null(pay.Receipt);
        }

        pay.Amount = 10m;
        await pay.SaveDialogCommand.ExecuteAsync(null);
        Assert.Null(pay.Message);
        // The part payment is split in proportion to each VAT group: 10 × 12.50 / 18.50 = 6.756,
        // rounded to 6.76 at 13%, and the remaining 3.24 at 23%.
        Assert.Equal(new[] { (13m, 6.76m), (23m, 3.24m) }, pay.Receipt.DocumentLines.Select(l => (l.VATPercentage, l.UnitPrice)).OrderBy(l => l.VATPercentage));
        Assert.Equal(10m, (await desk.Db.GetBillingDocumentAsync(invoice.Id, invoice.DeviceId)).ReceiptTotal);

        // What may still be paid is what is left.
        await pay.Init(invoice);
        // 18.50 less the 10 already received.
        Assert.Equal(8.50m, pay.MissingPayment);
    }

    [Fact]
    public async Task A_document_is_revoked_only_with_a_reason_that_fits_the_SAFT_field_and_ends_cancelled_with_it()
    {
        using var desk = new Desk();
        var invoice = desk.Invoice(("PRA02", 2));
        // Padded to exactly the maximum length, so one more character goes over it.
        string reason = "Preço errado".PadRight(DialogRevokeBillingDocViewModel.MaxReasonLength, '.');
        // Typed in turn: only spaces, one character too many, and the full-length reason wrapped
        // in spaces, which fits once trimmed.
        var typed = new Queue<string>(new[] { "  ", reason + "!", " " + reason + " " });
        var messages = new List<string>();
        desk.Shell.Answers["ShowDialog"] = a =>
        {
            // The user confirms each reason in turn until the dialog takes one.
            var revoke = (DialogRevokeBillingDocViewModel)a[0];
            // DialogCanceled stays true while saves are refused, so the loop stops at the first
            // reason taken.
            while (revoke.DialogCanceled && typed.Count > 0)
            {
                revoke.RevokeReason = typed.Dequeue();
                // The shell callback is synchronous, so it blocks on the async save.
                revoke.SaveDialogCommand.ExecuteAsync(null).GetAwaiter().GetResult();
                messages.Add(revoke.Message);
            }
            return true;
        };

        var (revoked, payload) = await App.Resolve<IValidationsService>().RevokeDocument(invoice);
        Assert.Equal(new[] { "Indique o motivo da anulação", "O motivo da anulação não pode ter mais de 50 caracteres", null }, messages);
        Assert.True(revoked);
        // A document of this month leaves no earlier SAF-T to produce again.
        Assert.Null(payload);
        var stored = await desk.Db.GetBillingDocumentAsync(invoice.Id, invoice.DeviceId);
        // The stored reason is the trimmed one.
        Assert.Equal((DocumentStatus.Canceled, reason), (stored.Status, stored.RevokeReason));
    }

    [Fact]
    public async Task Transport_needs_both_places_a_start_not_past_and_an_unloading_not_before_loading()
    {
        using var desk = new Desk();
        var places = new DialogBillingTransportViewModel();
        // Init with null opens an empty transport, and the loading place is checked before the
        // unloading place.
        places.Init(null);
        await places.SaveDialogCommand.ExecuteAsync(null);
        Assert.Equal("Indique o local de carga", places.Message);
        places.Transport.ShipFromAddress = new Address { DetailAddress = "Armazém" };
        await places.SaveDialogCommand.ExecuteAsync(null);
        Assert.Equal("Indique o local de descarga", places.Message);
        // A refused save leaves the dialog marked as cancelled.
        Assert.True(places.DialogCanceled);

        var messages = new List<string>();
        desk.Shell.Answers["ShowDialog"] = a =>
        {
            var transport = (DialogBillingTransportViewModel)a[0];
            void Save(DateTime cargo, DateTime? discharge)
            {
                (transport.Transport.CargoDate, transport.Transport.DischargeDate) = (cargo, discharge);
                transport.SaveDialogCommand.ExecuteAsync(null).GetAwaiter().GetResult();
                messages.Add(transport.Message);
            }
            // Spaces around the plate are trimmed on save, as the result shows.
            transport.Transport.VehicleID = " 12-AB-34 ";
            // A start five minutes ago is past and refused. An unloading before loading is refused
            // next. Loading in one hour and unloading in two is taken.
            Save(DateTime.Now.AddMinutes(-5), null);
            Save(DateTime.Now.AddHours(2), DateTime.Now.AddHours(1));
            Save(DateTime.Now.AddHours(1), DateTime.Now.AddHours(2));
            return true;
        };
        var validations = App.Resolve<IValidationsService>();
        // Returns the saved transport and whether the dialog was cancelled.
        var (saved, canceled) = await validations.ShowTransportDialog(null, desk.Db.GetDefaultCustomer());
        Assert.Equal(new[] { "A data de início do transporte não pode ser anterior à data atual", "A data de descarga não pode ser anterior à data de carga", null }, messages);
        Assert.False(canceled);
        Assert.Equal("12-AB-34", saved.VehicleID);

        // Closing the dialog without confirming cancels the transport.
        desk.Shell.Answers["ShowDialog"] = a => true;
        // No save runs in this callback, so no transport comes back.
        Assert.Equal((null, true), await validations.ShowTransportDialog(null, desk.Db.GetDefaultCustomer()));
    }
}
