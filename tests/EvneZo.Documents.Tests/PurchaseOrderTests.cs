using EvneZo.Models;
using EvneZo.Resources.Strings;
using EvneZo.ViewModels;
using Xunit;

namespace EvneZo.App.Tests;

public class PurchaseOrderTests
{
    [Fact]
    public async Task The_purchase_order_page_is_refused_under_the_training_licence_and_saves_no_order()
    {
        using var till = new Till();
        var page = new BackofficePurchaseOrderPageViewModel();
        page.OnInit(null);

        // The training licence has no annual licence type: the user is told and sent back to the main page.
        var refusal = Assert.Single(till.Shell.Calls, c => c.Method == "ShowMessageBox");
        Assert.Equal(AppResources.LicenseNoPermission, refusal.Args[1]);
        Assert.IsType<MainPageViewModel>(till.Shell.Pages.Last());

        await page.PrintDocumentCommand.ExecuteAsync(null);
        var today = till.Db.GetDocumentHeaders(till.Cache.Organization.Id, DateTime.Today, DateTime.Today.AddDays(1), null);
        Assert.DoesNotContain(today, d => d.TypeId == DocumentType.NE);
    }
}
