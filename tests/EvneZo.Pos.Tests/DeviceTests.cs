using System.Diagnostics;
using EvneZo.Models;
using Xunit;

namespace EvneZo.App.Tests;

public class DeviceTests
{
    /// <summary>
    /// A product sold by the kilo takes its quantity from the scale: Dibal's connector over TCP, or
    /// a serial scale (DELTA) on a pseudo-terminal.
    /// </summary>
    [Theory]
    [InlineData(ScaleProtocol.DIBAL)]
    [InlineData(ScaleProtocol.DELTA)]
    public async Task Weighed_product_takes_its_quantity_from_the_scale(ScaleProtocol protocol)
    {
        using var pair = protocol == ScaleProtocol.DELTA ? new Pty() : null;
        // The scales table keeps no IP or port, so a Dibal scale saved in the settings is reached
        // at the connector's default, 127.0.0.1:9090.
        const int port = 9090;
        // The service looks for a process named ScaleConnector, so Dibal's runs as its own program.
        using var scale = protocol == ScaleProtocol.DIBAL
            ? new StandIn("ScaleConnector", $"--port {port} --weight 1.250", apphost: true)
            : new StandIn("SerialScale", $"{pair.Device} DELTA --weight 1.250");
        Assert.True(scale.WaitFor(protocol == ScaleProtocol.DIBAL ? port.ToString() : "OPEN"), scale.Output);
        await Till.StartAsync("demo:frutaria@pos-demo.example", d => d.UseScale = d.ShowScaleTareButton = true, scale: protocol == ScaleProtocol.DIBAL
            ? new Scale { ComunitationProtocol = protocol }
            : new Scale { ComunitationProtocol = protocol, PortName = pair.App, BaudRate = 9600 });
        var pos = await Till.OpenAsync();

        await Till.AddAsync(pos, "FRU01");
        var line = Assert.Single(pos.DocumentLines);
        Assert.Equal(("FRU01", 1.25m, 2.25m), (line.ProductCode, line.Quantity, pos.Document.Total));

        // The fixed-tare button fixes the tare (a command Dibal's connector has; the serial scales have none).
        pos.PosActions.Single(a => a.Text == Resources.Strings.AppResources.TareFix).Command.Execute(null);
        Assert.True(protocol != ScaleProtocol.DIBAL || scale.WaitFor("CMD #TF#"), scale.Output);
    }

    /// <summary>
    /// With a cash machine, cash is taken by it before the save: the amount owed reaches it, and a
    /// machine that gives up stops the save.
    /// </summary>
    [Fact]
    public async Task Cash_payment_goes_through_the_cash_machine_and_a_refused_one_saves_nothing()
    {
        void Machine(int port) => App.SaveDevice(d => (d.CoinerMachineType, d.CoinerMachineIP, d.CoinerMachinePort) = (CoinerMachineType.Cashlogy, "127.0.0.1", port));
        await Till.StartAsync();
        var pos = await Till.OpenAsync();
        await Till.AddAsync(pos, "VES01");

        using (var refusing = new Stub("Cashlogy", "--port {port} --refuse"))
        {
            Machine(refusing.Port);
            var popup = Till.Pay(pos);
            await popup.PrintDocumentCommand.ExecuteAsync(null);
            Assert.Equal(0, popup.Document.Number);
        }

        using var cashlogy = new Stub("Cashlogy", "--port {port}");
        Machine(cashlogy.Port);
        var sale = await PosSaleTests.PayCashAsync(pos, 12m);
        Assert.Equal(12m, sale.Total);
        Assert.True(cashlogy.WaitFor("PAID 1200"), cashlogy.Output);
    }

    /// <summary>The pole display shows the total to pay and the change during the payment.</summary>
    [Fact]
    public async Task Customer_display_shows_the_total_and_change_of_the_sale()
    {
        using var pair = new Pty();
        using var display = new StandIn("PoleDisplay", $"{pair.Device} --columns 20");
        Assert.True(display.WaitFor("OPEN"), display.Output);
        await Till.StartAsync(options: d => d.UseCustomerDisplay = true, display: new CustomerDisplay { PortName = pair.App, MaxColumns = 20, BaudRate = 9600 });
        var pos = await Till.OpenAsync();
        await Till.AddAsync(pos, "VES01");

        await PosSaleTests.PayCashAsync(pos, 20m);
        Assert.True(display.WaitFor("Total: 12.00"), display.Output);
        Assert.True(display.WaitFor("Troco: 8.00"), display.Output);
    }
}

/// <summary>A pseudo-terminal pair (socat) standing for a serial cable: the app's end and the device's.</summary>
internal sealed class Pty : IDisposable
{
    private readonly Process socat;

    public string App { get; } = Path.Combine(Path.GetTempPath(), "ttyApp" + Guid.NewGuid().ToString("N")[..8]);

    public string Device { get; } = Path.Combine(Path.GetTempPath(), "ttyDev" + Guid.NewGuid().ToString("N")[..8]);

    public Pty()
    {
        socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={App} pty,raw,echo=0,link={Device}") { RedirectStandardError = true })!;
        var until = DateTime.Now.AddSeconds(10);
        while (!(File.Exists(App) && File.Exists(Device)) && DateTime.Now < until) Thread.Sleep(50);
    }

    public void Dispose()
    {
        if (!socat.HasExited) socat.Kill();
        socat.WaitForExit();
        socat.Dispose();
    }
}

/// <summary>A stand-in of stubs/ that serves no TCP port of the test's choosing, or runs as its own program.</summary>
internal sealed class StandIn : IDisposable
{
    private readonly Process process;
    private readonly System.Text.StringBuilder output = new();

    public StandIn(string name, string arguments, bool apphost = false)
    {
        string folder = Path.GetDirectoryName(typeof(StandIn).Assembly.Location)!.Contains("Release") ? "Release" : "Debug";
        string bin = Path.Combine(Stub.RepositoryRoot, "stubs", name, "bin", folder, "net10.0", name);
        var start = apphost ? new ProcessStartInfo(bin, arguments) : new ProcessStartInfo("dotnet", $"{bin}.dll {arguments}");
        start.RedirectStandardOutput = start.RedirectStandardError = true;
        process = Process.Start(start)!;
        process.OutputDataReceived += (_, e) => { lock (output) output.AppendLine(e.Data); };
        process.ErrorDataReceived += (_, e) => { lock (output) output.AppendLine(e.Data); };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
    }

    public string Output { get { lock (output) return output.ToString(); } }

    public bool WaitFor(string text, int seconds = 10)
    {
        var until = DateTime.Now.AddSeconds(seconds);
        while (!Output.Contains(text))
        {
            if (DateTime.Now > until) return false;
            Thread.Sleep(50);
        }
        return true;
    }

    public void Dispose()
    {
        if (!process.HasExited) process.Kill(entireProcessTree: true);
        process.WaitForExit();
        process.Dispose();
    }
}
