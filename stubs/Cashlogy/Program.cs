// Stand-in for a Cashlogy cash machine, which 001's Services/CoinerMachine/Cashlogy reaches over
// TCP at LocalDevice.CoinerMachineIP/CoinerMachinePort. It answers the text commands Cashlogy
// sends, one reply per command, matched by Cashlogy on its prefix, and keeps its state across
// connections: "#I#" (initialize) opens a session and gets "#0:#"; a charge
// "#C##1#1#<cents>#0#0#0#0#0#1#0#0#" (as sent) is taken only in an open session and gets
// "#0:<cents>#", the customer having inserted exactly the amount asked, which adds to the cash
// the machine holds; "#E#" (close) ends the open session with "#0:#". A charge or close with no
// session open, or a command not understood, gets "#ER:1#". With --refuse a charge gets
// "#WR:1#" (the machine gave up), which Cashlogy takes as a failed payment. Each command is
// echoed to stdout as "CMD <text>" and each accepted charge as "PAID <cents> HELD <cents held>".
// Start: dotnet stubs/Cashlogy/bin/Debug/net10.0/Cashlogy.dll [--port 8092] [--refuse]
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;

int port = 8092;
bool refuse = args.Contains("--refuse");
for (int i = 0; i + 1 < args.Length; i++)
{
    if (args[i] == "--port") port = int.Parse(args[i + 1], CultureInfo.InvariantCulture);
}

var gate = new object();
bool session = false;
long held = 0;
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
        var buffer = new byte[1024];
        int read;
        while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
        {
            string command = Encoding.UTF8.GetString(buffer, 0, read);
            string reply;
            lock (gate)
            {
                Console.WriteLine($"CMD {command}");
                reply = Answer(command);
            }
            var bytes = Encoding.UTF8.GetBytes(reply);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}

string Answer(string command)
{
    switch (command)
    {
        case "#I#":
            session = true;
            return "#0:#";
        case "#E#" when session:
            session = false;
            return "#0:#";
    }

    var fields = command.Split('#', StringSplitOptions.RemoveEmptyEntries);
    if (!session || fields.Length < 4 || fields[0] != "C"
        || !long.TryParse(fields[3], NumberStyles.None, CultureInfo.InvariantCulture, out long cents))
    {
        return "#ER:1#";
    }

    if (refuse)
    {
        return "#WR:1#";
    }

    held += cents;
    Console.WriteLine($"PAID {cents} HELD {held}");
    return $"#0:{cents}#";
}
