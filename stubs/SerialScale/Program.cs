// Stand-in for a serial weighing scale that 001's ScaleSerialService reads (Scale.PortName,
// protocols DELTA, TISA and ZA182 of Models/ScaleComunication). It sits on one end of a
// pseudo-terminal pair whose other end is the scale's port, e.g.
//   socat -d -d pty,raw,echo=0,link=/tmp/ttyScaleApp pty,raw,echo=0,link=/tmp/ttyScaleDevice
// and holds one weight. DELTA: on "D" CR LF it answers "+012.345" CR LF (sign, 3 digits, '.', 3
// digits). TISA: on "98" + 5 price digits (cents per kg) + XOR + CR LF it answers 18 bytes: "99",
// '0' (status), 2 + 3 weight digits, 8 digits of the amount (weight times the price sent, in
// cents; unread by the app), CR LF. ZA182 asks nothing: every 500 ms it sends SOH '*' 'S' ' ' +
// 6 weight characters ("01.250") + "kg " + ETX EOT. A request that is not its protocol's frame
// (wrong command, a price that is not 5 digits, a wrong XOR) gets no answer, as on the scale.
// Each request is echoed to stdout as "REQ <decimal bytes>".
// Start: dotnet stubs/SerialScale/bin/Debug/net10.0/SerialScale.dll <port path> <DELTA|TISA|ZA182> [--weight 1.250]
using System.Globalization;
using System.Text;

string path = args[0];
string protocol = args[1].ToUpperInvariant();
decimal weight = 1.250m;
for (int i = 2; i + 1 < args.Length; i++)
{
    if (args[i] == "--weight") weight = decimal.Parse(args[i + 1], CultureInfo.InvariantCulture);
}

using var port = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 0);
Console.WriteLine($"OPEN {path} {protocol}");

if (protocol == "ZA182")
{
    var frame = new List<byte> { 0x01, 0x2a, (byte)'S', (byte)' ' };
    frame.AddRange(Encoding.ASCII.GetBytes(weight.ToString("00.000", CultureInfo.InvariantCulture)[..6]));
    frame.AddRange(Encoding.ASCII.GetBytes("kg "));
    frame.AddRange(new byte[] { 0x03, 0x04 });
    while (true)
    {
        port.Write(frame.ToArray());
        port.Flush();
        Thread.Sleep(500);
    }
}

var request = new List<byte>();
var buffer = new byte[256];
int read;
while ((read = port.Read(buffer, 0, buffer.Length)) > 0)
{
    for (int i = 0; i < read; i++)
    {
        request.Add(buffer[i]);
        if (buffer[i] != 0x0a)
        {
            continue;
        }

        Console.WriteLine("REQ " + string.Join(" ", request));
        byte[]? reply = protocol == "TISA" ? Tisa(request.ToArray()) : Delta(request.ToArray());
        request.Clear();
        if (reply != null)
        {
            port.Write(reply);
            port.Flush();
        }
    }
}

byte[]? Delta(byte[] frame)
{
    if (Encoding.ASCII.GetString(frame) != "D\r\n")
    {
        return null;
    }

    string text = (weight < 0 ? "-" : "+") + Math.Abs(weight).ToString("000.000", CultureInfo.InvariantCulture);
    return Encoding.ASCII.GetBytes(text + "\r\n");
}

byte[]? Tisa(byte[] frame)
{
    if (frame.Length != 10 || frame[0] != '9' || frame[1] != '8' || frame[8] != '\r'
        || frame[2..7].Any(b => b < '0' || b > '9') || frame[2..7].Aggregate((byte)1, (x, b) => (byte)(x ^ b)) != frame[7])
    {
        return null;
    }

    decimal price = int.Parse(Encoding.ASCII.GetString(frame, 2, 5), CultureInfo.InvariantCulture);
    string digits = weight.ToString("00.000", CultureInfo.InvariantCulture).Replace(".", "");
    string amount = Math.Round(weight * price).ToString("00000000", CultureInfo.InvariantCulture);
    return Encoding.ASCII.GetBytes("990" + digits + amount + "\r\n");
}
