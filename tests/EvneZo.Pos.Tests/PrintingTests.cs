using System.Text;
using EvneZo.Models;
using Xunit;

namespace EvneZo.App.Tests;

public class PrintingTests
{
    /// <summary>
    /// A document whose series prints on A4 reaches the page printer as a PDF with its number,
    /// customer and total.
    /// </summary>
    [Fact]
    public async Task A4_series_sale_prints_a_pdf_with_number_customer_and_total_on_the_page_printer()
    {
        string jobs = Directory.CreateTempSubdirectory("posjobs").FullName;
        using var printer = new Stub("PrinterServer", $"--out {jobs} --port {{port}}");
        await Till.StartAsync(options: d => d.PrinterNameA4 = $"127.0.0.1:{printer.Port}");
        var pos = await Till.OpenAsync();
        pos.BillingNumber.PaperSizeId = (int)ReportPaperSizes.A4;
        await Till.AddAsync(pos, "VES03");
        var sale = await PosSaleTests.PayCashAsync(pos, 35m);

        string pdf = Till.PrinterJobs(jobs, printer.Port, "%%EOF");
        Assert.StartsWith("%PDF", pdf);
        Assert.Contains($"FS FSDEMO/{sale.Number}", pdf);
        Assert.Contains("Consumidor final", pdf);
        Assert.Contains(35m.ToString("C"), pdf);
    }

    /// <summary>
    /// The reports page prints the products sold in the chosen period, to the end of its last day, on the page printer.
    /// </summary>
    [Fact]
    public async Task Reports_page_prints_the_products_sold_in_the_period_on_the_page_printer()
    {
        string jobs = Directory.CreateTempSubdirectory("posjobs").FullName;
        using var printer = new Stub("PrinterServer", $"--out {jobs} --port {{port}}");
        await Till.StartAsync(options: d => d.PrinterNameA4 = $"127.0.0.1:{printer.Port}");
        var pos = await Till.OpenAsync();
        await Till.AddAsync(pos, "VES03");
        await PosSaleTests.PayCashAsync(pos, 35m);
        // CAL02 sold three times, one at a time; CAL01 twice, on a single line.
        await Till.AddAsync(pos, "CAL01");
        await Till.AddAsync(pos, "CAL01");
        await PosSaleTests.PayCashAsync(pos, 90m);
        for (int i = 0; i < 3; i++)
        {
            await Till.AddAsync(pos, "CAL02");
            await PosSaleTests.PayCashAsync(pos, 25m);
        }

        var page = new ViewModels.ReportsPageViewModel();
        await page.OnInitAsync(null);
        page.Report = nameof(Interfaces.IPrintingService.PrintProductsSell);
        page.OrderBy = "Qt";
        // A period of one day, today, as the date pickers give it.
        (page.StartDate, page.EndDate) = (DateTime.Today, DateTime.Today);
        await page.PrintReportCommand.ExecuteAsync(null);

        string pdf = Till.PrinterJobs(jobs, printer.Port, "Resumo faturação - Produtos");
        Assert.Contains("Resumo faturação - Produtos", pdf);
        // Ordered by the quantity sold in the period (other tests' sales of today are listed too).
        Assert.Matches(@"ProductsSell\[\d+\]\.Code: VES03", pdf);
        Assert.Matches(@"ProductsSell\[\d+\]\.Code: CAL02", pdf);
        var quantities = System.Text.RegularExpressions.Regex.Matches(pdf, @"ProductsSell\[\d+\]\.QuantityValue: ([\d.]+)")
            .Select(m => decimal.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture)).ToList();
        Assert.True(quantities.Count > 1);
        Assert.Equal(quantities.OrderByDescending(q => q), quantities);
    }

    /// <summary>
    /// The drawer button kicks the drawer through the roll printer (ESC p 0 25 250) only on a
    /// device that uses a drawer.
    /// </summary>
    [Fact]
    public async Task Cash_drawer_button_sends_the_kick_to_the_roll_printer_only_when_the_device_uses_a_drawer()
    {
        string jobs = Directory.CreateTempSubdirectory("posjobs").FullName;
        using var printer = new Stub("PrinterServer", $"--out {jobs} --port {{port}}");
        await Till.StartAsync(rollPrinter: new RollPrinter { PrintPosLan = true, PrintRawInput = true, PosPrinterLanAddress = "127.0.0.1", PosPrinterLanPort = printer.Port });
        var pos = await Till.OpenAsync();
        string kick = Encoding.Latin1.GetString(new byte[] { 0x1b, 0x70, 0, 25, 250 });

        pos.OpenCashDrawerCommand.Execute(null);
        Assert.DoesNotContain(kick, Till.PrinterJobs(jobs, printer.Port, kick, 2));
        App.SaveDevice(d => d.UseCashDrawer = true);
        pos = await Till.OpenAsync();
        pos.OpenCashDrawerCommand.Execute(null);
        Assert.Contains(kick, Till.PrinterJobs(jobs, printer.Port, kick));
    }
}
