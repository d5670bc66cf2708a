using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

namespace EvneZo.Services.Printer
{
    /// <summary>
    /// A printer reached over the network on its raw port (9100 style): what is written is
    /// buffered and sent as it is on Flush. Serves the roll printer set to PrintPosLan and the
    /// page printers whose name is a network address ("host" or "host:port").
    /// </summary>
    public sealed class NetworkThermalPrinter : ThermalPrinter
    {
        public const int DefaultPort = 9100;

        private readonly string host;
        private readonly int port;
        private readonly MemoryStream buffer = new MemoryStream();
        private TcpClient client;

        public NetworkThermalPrinter(string host, int port)
        {
            if (string.IsNullOrWhiteSpace(host))
            {
                throw new ArgumentException("The printer has no network address.", nameof(host));
            }

            this.host = host.Trim();
            this.port = port > 0 ? port : DefaultPort;
        }

        /// <summary>
        /// A printer named by its network address: "host" or "host:port" (port 9100 when none).
        /// </summary>
        public static NetworkThermalPrinter FromAddress(string address)
        {
            if (string.IsNullOrWhiteSpace(address))
            {
                throw new ArgumentException("No printer is set for this output.", nameof(address));
            }

            int colon = address.LastIndexOf(':');
            if (colon > 0 && int.TryParse(address.Substring(colon + 1), out int port))
            {
                return new NetworkThermalPrinter(address.Substring(0, colon), port);
            }

            return new NetworkThermalPrinter(address, DefaultPort);
        }

        public override bool Connected => client?.Connected == true;

        public override void Connect()
        {
            if (!Connected)
            {
                client = new TcpClient(host, port);
            }
        }

        public override void WriteRaw(params byte[] data)
        {
            buffer.Write(data, 0, data.Length);
        }

        public override void WriteEscPos(IEnumerable<byte[]> commands)
        {
            foreach (byte[] command in commands)
            {
                WriteRaw(command);
            }
        }

        public override void Flush()
        {
            Connect();
            NetworkStream stream = client.GetStream();
            buffer.WriteTo(stream);
            stream.Flush();
            buffer.SetLength(0);
        }

        public override void Disconnect()
        {
            client?.Dispose();
            client = null;
        }
    }
}
