using EvneZo.Models;
using Xunit;

namespace EvneZo.App.Tests;

public class PaymentRulesTests
{
    /// <summary>
    /// What the payment popup takes off the total before cash: an open credit note, a gift card's
    /// balance (a discount card is refused), the loyalty balance only when asked for; and the change.
    /// </summary>
    [Fact]
    public async Task Credit_note_gift_card_and_loyalty_reduce_what_is_paid_in_cash_and_give_change()
    {
        await Till.StartAsync();
        await Till.Db.GiftCardsInsertAsync(new[]
        {
            new GiftCard { Code = "OFERTA10", Total = 10m, IsActive = true, CreatedDate = DateTime.Now },
            new GiftCard { Code = "DESC5", Total = 10m, Discount = 5m, IsActive = true, CreatedDate = DateTime.Now },
        });
        var pos = await Till.OpenAsync();

        // A credit note of 9.00 for a returned cap.
        await Till.AddAsync(pos, "ACE01");
        var sale = await PosSaleTests.PayCashAsync(pos, 9m);
        App.Instance.Shell.Answers["ShowMessageInput"] = a => sale.Number.ToString();
        pos.DevolutionCommand.Execute(null);
        var refund = Till.Pay(pos);
        await refund.PrintDocumentCommand.ExecuteAsync(null);
        var note = refund.Document;

        // The next sale of 25.00 is paid by the note, the gift card and cash.
        await Till.AddAsync(pos, "VES02");
        var popup = Till.Pay(pos);
        popup.CorrectionDocumentsFilter = note.Number.ToString();
        await popup.SearchCorrectionDocumentsCommand.ExecuteAsync(null);
        if (popup.SelectedCorrectiveDocuments == null)
        {
            popup.CorrectiveDocument = popup.CorrectiveDocuments.Single(d => d.Id == note.Id);
            popup.AddCorrectionDocumentCommand.Execute(null);
        }

        Assert.Equal(16m, popup.TotalToPay);
        popup.SearchGiftCards = "DESC5";
        await popup.SearchGiftCardsCommand.ExecuteAsync(null);
        Assert.Contains(App.Instance.Shell.Calls, c => c.Method == "ShowMessageBox" && c.Args.Contains(Resources.Strings.AppResources.GiftCardDiscountCannotUsedAsPayment));
        Assert.Equal(16m, popup.TotalToPay);
        popup.SearchGiftCards = "OFERTA10";
        await popup.SearchGiftCardsCommand.ExecuteAsync(null);
        Assert.Equal(6m, popup.TotalToPay);
        popup.PaymentAmount = 10m;
        Assert.Equal(4m.ToString("C"), popup.Change);
        await popup.PrintDocumentCommand.ExecuteAsync(null);

        var paid = await Till.Db.GetBillingDocumentAsync(popup.Document.Id, popup.Document.DeviceId);
        Assert.Equal((25m, 10m, 10m), (paid.Total, paid.PaymentGiftCard, paid.PaymentCustomer));
        Assert.Contains($"NC NCDEMO/{note.Number}", paid.TotalToPayDescription);
        Assert.Equal(9m, (await Till.Db.GetBillingDocumentAsync(note.Id, note.DeviceId)).CreditUsedValue);
        Assert.Equal(10m, (await Till.Db.GiftCardsGetAsync("OFERTA10")).TotalUsed);

        // A loyalty card of 100 points at 10 points a euro pays 10.00, but only when asked.
        var options = Till.Db.GetLoyaltyOptions();
        options.DiscountValue = 10m;
        await Till.AddAsync(pos, "VES02");
        pos.CustomerCard = new LoyaltyCustomer { TotalPoints = 100m };
        var loyalty = Till.Pay(pos);
        Assert.Equal(25m, loyalty.TotalToPay);
        loyalty.SetDocumentPaymentCommand.Execute(null);
        Assert.Equal((15m, 10m), (loyalty.TotalToPay, loyalty.CustomerCardBalance));
        loyalty.CancelPrintingCommand.Execute(null);
        options.DiscountValue = 0m;
    }
}
