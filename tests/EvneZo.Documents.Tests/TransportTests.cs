/*
 * One test follows a transport guide, saved with ship-from and ship-to addresses, through the
 * transport log popup and the SAF-T export. Under the training licence the popup refuses sending
 * and the set-number prompt. Importing a result file still stores the code the file names and
 * shows its errors through the shell. The day's SAF-T is then generated into a chosen folder, and
 * the guide's stock movement is read back from it.
 */
using System.Xml.Linq;
using EvneZo.Models;
using EvneZo.Resources.Strings;
using EvneZo.ViewDialogModels;
using EvneZo.ViewModels;
using Xunit;

namespace EvneZo.App.Tests;

public class TransportTests
{
    [Fact]
    public async Task The_AT_result_file_sets_the_transport_code_and_reports_its_errors_while_sending_is_refused_under_the_training_licence()
    {
        using var till = new Till();
        var guide = till.NewDocument(DocumentType.GT, null, (till.Products[0], 3));
        guide.Transport = new Models.TransportDocument
        {
            CargoDate = DateTime.Now.AddMinutes(5), VehicleID = "AA-00-BB",
            ShipFromAddress = new Address { DetailAddress = "Rua A 1", CountryId = 175, PostalCodeId = 2 },
            ShipToAddress = new Address { DetailAddress = "Rua B 2", CountryId = 175, PostalCodeId = 2 },
        };
        till.Save(guide);
        string result = Path.Combine(App.Instance.Home, "result.xml");
        // The DocumentNumber is built from the guide's series code and number, the same text the
        // SAF-T lookup below searches for.
        File.WriteAllText(result, $"<FileProcResult><DocumentInfo><DocumentNumber>GT {guide.BillingNumber.Code}/{guide.Number}</DocumentNumber><ATDocCodeID>ATX123</ATDocCodeID></DocumentInfo>"
            + "<Error><LineNumber>3</LineNumber><ErrorMessage>NIF inválido</ErrorMessage></Error></FileProcResult>");
        // The file picker is answered with the result file's path.
        till.Shell.Answers["ChooseFile"] = a => result;
        var vm = new PopupTransportDocumentsLogViewModel();
        await vm.InitAsync(guide);

        // The training licence has no annual licence type: the log stays empty and sending closed.
        Assert.Equal(AppResources.LicenseNoPermission, vm.Message);
        Assert.False(vm.SendDocumentCommand.CanExecute(null));
        vm.SelectedLog = new DocumentApiCode { Id = guide.Id, DeviceId = guide.DeviceId };
        vm.SetNumberCommand.Execute(null);
        Assert.DoesNotContain(till.Shell.Calls, c => c.Method == "ShowMessageInput");

        await vm.ImportSaftCommand.ExecuteAsync(null);
        Assert.Equal("ATX123", (await till.Db.GetBillingTransportAsync(guide.Id, guide.DeviceId)).DocumentCode);
        // Each error becomes one text line, line number first, ended by Environment.NewLine.
        Assert.Contains(till.Shell.Calls, c => c.Method == "SetTextAsync" && (string)c.Args[0] == "Linha 3: NIF inválido" + Environment.NewLine);

        // The day's SAF-T carries the guide's ship-to and ship-from addresses (the demo's postal code; validation off,
        // as the till's documents are signed with a throwaway key).
        string folder = Directory.CreateTempSubdirectory("saft").FullName;
        till.Shell.Answers["ChooseFolder"] = _ => folder;
        till.Shell.Answers["ShowDialog"] = _ => true;
        var saft = new SaftPageViewModel();
        saft.OnInit(new SaftViewPayload { StartDate = DateTime.Today, EndDate = DateTime.Today });
        (saft.SaftFolder, saft.ValidateFile) = (null, false);
        // The folder was set to null just above, so the export writes where the ChooseFolder
        // answer points, which is the folder searched next.
        await saft.GenerateSaftCommand.ExecuteAsync(null);
        // The SAF-T PT 1.04_01 namespace qualifies every element name looked up below.
        XNamespace ns = "urn:OECD:StandardAuditFile-Tax:PT_1.04_01";
        var movement = XDocument.Load(Directory.GetFiles(folder, "*.xml").Single()).Descendants(ns + "StockMovement").Single(m => m.Element(ns + "DocumentNumber")!.Value == $"GT {guide.BillingNumber.Code}/{guide.Number}");
        // The tuple is ship-to first: "Rua B 2" was saved as ShipToAddress and "Rua A 1" as
        // ShipFromAddress.
        Assert.Equal(("Rua B 2", "Rua A 1"), (movement.Element(ns + "ShipTo")!.Descendants(ns + "AddressDetail").Single().Value, movement.Element(ns + "ShipFrom")!.Descendants(ns + "AddressDetail").Single().Value));
    }
}
