/*
 * Takes one sale through the tax-free flow. The form is filled and checked and the sale is saved
 * with it. From the resume list the form is then sent to the tax authority, printed, exported as
 * XML and cancelled. The Till supplies a fake tax authority to answer the sending, and a Desktop
 * folder is created under the app's home before the export.
 */
using EvneZo.Models;
using EvneZo.Resources.Strings;
using EvneZo.ViewDialogModels;
using Xunit;

namespace EvneZo.App.Tests;

public class ETaxFreeTests
{
    [Fact]
    public async Task A_tax_free_form_is_filled_saved_with_the_sale_registered_at_the_AT_printed_saved_as_XML_and_cancelled()
    {
        using var till = new Till();
        using var at = till.TaxAuthority(taxFree: true);
        Directory.CreateDirectory(Path.Combine(App.Instance.Home, "Desktop"));
        // The shop's exemption for tax-free sales (article 14 of the VAT code).
        till.Db.TaxExemptionsUpdate(till.Db.TaxExemptionsGet().Append(new TaxExemption { Id = 99, Code = "M05", BillingDetail = "Artigo 14.º do CIVA", IsActive = true }).ToList());
        // A new sale of 40 units of the first product, saved only after the form is attached.
        var sale = till.NewDocument(DocumentType.FT, null, (till.Products[0], 40));
        var form = new DialogETaxFreeViewModel();
        await form.InitAsync(null, sale, till.Db.GetVats(), till.Db.TaxExemptionsGet());
        form.EtaxFree.TravelerName = "John Smith";
        form.EtaxFree.TravelerCardNumber = "P1234567";
        form.EtaxFree.TravelerCardType = "PASSAPORTE";
        form.EtaxFree.TravelerBirthdate = new DateTime(1980, 5, 1);
        // The country list comes from the vendor's data files, absent here: the codes as the pickers set them. A French
        // passport of a traveller living in Angola: the AT refuses a residence inside the EU.
        (form.EtaxFree.TravelerCardCountry, form.EtaxFree.TravelerResidenceCountry) = ("FR", "AO");
        form.CloseDialogCommand.Execute(null);
        // A line with no product class stops the form from closing, and setting a class lets it
        // close.
        Assert.Equal(AppResources.CheckLinesWithNoProductClass, form.Message);
        form.EtaxFree.Lines.First().ProductClass = "VES";
        // The message is cleared by hand so the next check can show it stays null.
        form.Message = null;
        form.CloseDialogCommand.Execute(null);
        Assert.Null(form.Message);
        sale.ETaxFree = form.EtaxFree;
        till.Save(sale);

        var resume = new DialogETaxFreeResumeViewModel();
        await resume.InitAsync();
        Assert.True(resume.NumberOfRecords >= 1);
        // The list may hold other records, so the sale's record is found by its document id.
        resume.SelectedRecord = resume.Records.Single(r => r.DocumentHeaderId == sale.Id);
        await resume.WebServiceCommand.ExecuteAsync(null);
        var sent = (await till.Db.GetETaxFreeRangeAsync(100, 0)).Single(r => r.DocumentHeaderId == sale.Id);
        // Sending stores the registry code returned, starting with TF, and a QR code holding the
        // card number; the single print on the roll shows the code.
        Assert.StartsWith("TF", sent.TaxFreeCommCode);
        Assert.Contains("C:P1234567", sent.QrCode);
        Assert.Contains("RegistryCode: " + sent.TaxFreeCommCode, Assert.Single(till.Printed(1)));

        await resume.FileXmlCommand.ExecuteAsync(null);
        // The file name is made from the document type, its number and a fixed suffix.
        string xml = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), $"{sale.TypeId}_{sale.Number}_eTaxFree.xml");
        var buyer = System.Xml.Linq.XDocument.Load(xml).Descendants().Single(e => e.Name.LocalName == "Buyer");
        // The birth date is written as year-month-day, and the residence country as chosen.
        Assert.Equal(("P1234567", "AO", "1980-05-01"), (buyer.Descendants().Single(e => e.Name.LocalName == "Number").Value,
            buyer.Elements().Single(e => e.Name.LocalName == "ResidenceCountryCode").Value, buyer.Elements().Single(e => e.Name.LocalName == "BirthDate").Value));

        await resume.CancelCommand.ExecuteAsync(null);
        // Cancelling stamps an annulment time on the stored record.
        Assert.NotNull((await till.Db.GetETaxFreeRangeAsync(100, 0)).Single(r => r.DocumentHeaderId == sale.Id).AnnulmentDateTime);
    }
}
