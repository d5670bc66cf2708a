// Stand-in for Dibal's ScaleConnector program: the vendor's bridge between the till and a Dibal
// scale, which 001's ScaleDibalService reaches over TCP (Scale.IP/Port, default 127.0.0.1:9090)
// and, when no process named ScaleConnector runs, starts from Scale.ScaleConnectorPath.
// It answers the '#'-delimited text commands the service sends, one command per read, with one
// reply per command: status 1 and the value for the getters the service parses ("#1#value#",
// weights in thousandths), "#1#" for the others, and status 0 ("#0#", which the service reads as
// a failure) for a command it does not know, one whose argument does not parse, and any command
// but "#I#" while the devices are not open ("#I#" opens them, "#C#" closes them). It holds one
// scale: a plate that settles through the weights given at start (each weight read, WG/WL/WD,
// moves it to the next; WE answers 1, stable, once it is at the last), a tare (TS sets it in
// grams, TP takes the weight on the plate, TR clears it, TF/TT fix it), and answers the net
// weight (gross - tare). Every command is echoed to stdout as "CMD <text>".
// Start: stubs/ScaleConnector/bin/Debug/net10.0/ScaleConnector [--port 9090] [--weight 1.250[,1.248,...]]
// (run through the apphost, so that its process is named ScaleConnector as the service looks for).
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;

int port = 9090;
var readings = new Queue<int>(new[] { 1250 });
for (int i = 0; i + 1 < args.Length; i += 2)
{
    if (args[i] == "--port") port = int.Parse(args[i + 1], CultureInfo.InvariantCulture);
    if (args[i] == "--weight") readings = new Queue<int>(args[i + 1].Split(',').Select(w => (int)(decimal.Parse(w, CultureInfo.InvariantCulture) * 1000)));
}

int grossGrams = readings.Dequeue();
int tareGrams = 0;
bool fixTare = false;
bool open = false;
var gate = new object();

var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"LISTENING {((IPEndPoint)listener.LocalEndpoint).Port}");

while (true)
{
    var client = listener.AcceptTcpClient();
    _ = Task.Run(() => Serve(client));
}

void Serve(TcpClient client)
{
    using (client)
    {
        var stream = client.GetStream();
        var buffer = new byte[4096];
        int read;
        while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
        {
            string command = Encoding.UTF8.GetString(buffer, 0, read);
            string reply;
            lock (gate)
            {
                Console.WriteLine($"CMD {command}");
                reply = Answer(command.Split('#', StringSplitOptions.RemoveEmptyEntries));
            }
            var bytes = Encoding.UTF8.GetBytes(reply);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}

string Answer(string[] fields)
{
    string code = fields.Length > 0 ? fields[0] : string.Empty;
    if (code == "I")
    {
        open = true;
        return "#1#";
    }

    if (!open)
    {
        return "#0#";
    }

    switch (code)
    {
        case "C":
            open = false;
            return "#1#";
        case "TS" when fields.Length > 1 && int.TryParse(fields[1], NumberStyles.None, CultureInfo.InvariantCulture, out int tare):
            tareGrams = tare;
            return "#1#";
        case "TP":
            tareGrams = grossGrams;
            return "#1#";
        case "TR":
            tareGrams = 0;
            fixTare = false;
            return "#1#";
        case "TF":
            fixTare = true;
            return "#1#";
        case "TT":
            return $"#1#{(fixTare ? 1 : 0)}#";
        case "TG":
            return $"#1#{tareGrams}#";
        case "WZ":
            grossGrams = 0;
            readings.Clear();
            return "#1#";
        case "WG":
        case "WL":
            return $"#1#{Read()}#";
        case "WE":
            return $"#1#{Stable()}#";
        case "WD":
            int stable = Stable();
            return $"#1#{Read()}#{stable}#{tareGrams}#";
        default:
            return "#0#";
    }
}

// The net weight on the plate; the plate then moves on to its next reading, if any.
int Read()
{
    int net = grossGrams - tareGrams;
    if (readings.Count > 0) grossGrams = readings.Dequeue();
    return net;
}

int Stable() => readings.Count == 0 ? 1 : 0;
