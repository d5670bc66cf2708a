// Stand-in for the customer pole display that 001's CustomerDisplayService writes to through
// Models/ExternalDevicesCOM (CustomerDisplay.PortName and its serial settings). It sits on one end
// of a pseudo-terminal pair whose other end is the display's port, e.g.
//   socat -d -d pty,raw,echo=0,link=/tmp/ttyDisplayApp pty,raw,echo=0,link=/tmp/ttyDisplayDevice
// and keeps a display of two lines of --columns characters, as ExternalDevicesCOM drives it:
// bytes 11 64 initialise, 12 clears, 13 moves to the top left; other bytes are characters written
// from the cursor on, the first line running into the second. After every read it prints the
// display to stdout as "DISPLAY [line 1][line 2]" (trailing blanks cut).
// Start: dotnet stubs/PoleDisplay/bin/Debug/net10.0/PoleDisplay.dll <port path> [--columns 20]
using System.Globalization;

string path = args[0];
int columns = 20;
for (int i = 1; i + 1 < args.Length; i++)
{
    if (args[i] == "--columns") columns = int.Parse(args[i + 1], CultureInfo.InvariantCulture);
}

var screen = new char[columns * 2];
Array.Fill(screen, ' ');
int cursor = 0;
bool afterInit = false;

using var port = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 0);
Console.WriteLine($"OPEN {path}");

var buffer = new byte[256];
int read;
while ((read = port.Read(buffer, 0, buffer.Length)) > 0)
{
    for (int i = 0; i < read; i++)
    {
        byte b = buffer[i];
        if (b == 11)
        {
            afterInit = true;
            continue;
        }

        if (afterInit && b == 64)
        {
            afterInit = false;
            continue;
        }

        afterInit = false;
        if (b == 12)
        {
            Array.Fill(screen, ' ');
            cursor = 0;
        }
        else if (b == 13)
        {
            cursor = 0;
        }
        else if (cursor < screen.Length)
        {
            screen[cursor++] = (char)b;
        }
    }

    var text = new string(screen);
    Console.WriteLine($"DISPLAY [{text[..columns].TrimEnd()}][{text[columns..].TrimEnd()}]");
}
