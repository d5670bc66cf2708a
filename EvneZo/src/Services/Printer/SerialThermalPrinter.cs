/*
 * Sends bytes to a roll printer over a serial port. WriteRaw and WriteEscPos only append to an
 * in-memory buffer, and nothing reaches the printer until Flush opens the port if needed and
 * writes the whole buffer in one call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using EvneZo.Models;

namespace EvneZo.Services.Printer
{
    /// <summary>
    /// A roll printer on a serial port (RollPrinter.PrintPosSerial), opened with the port values
    /// of its SerialDevice settings. What is written is buffered and sent on Flush.
    /// </summary>
    public sealed class SerialThermalPrinter : ThermalPrinter
    {
        private readonly SerialPort port;
        private readonly MemoryStream buffer = new MemoryStream();

        public SerialThermalPrinter(SerialDevice settings)
        {
            // Zero or negative baud rate and data bits fall back to 9600 and 8. Parity and
            // StopBits are names parsed without regard to case, e.g. "even" gives Parity.Even, and
            // unknown names fall back to None and One.
            port = new SerialPort(settings.PortName)
            {
                BaudRate = settings.BaudRate > 0 ? settings.BaudRate : 9600,
                DataBits = settings.DataBits > 0 ? settings.DataBits : 8,
                Parity = Enum.TryParse(settings.Parity, true, out Parity parity) ? parity : Parity.None,
                StopBits = Enum.TryParse(settings.StopBits, true, out StopBits stopBits) ? stopBits : StopBits.One,
            };
        }

        public override bool Connected => port.IsOpen;

        public override void Connect()
        {
            if (!port.IsOpen)
            {
                port.Open();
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

        /// <summary>
        /// The buffer is emptied after the write, so a later Flush sends only what was written
        /// since.
        /// </summary>
        public override void Flush()
        {
            Connect();
            byte[] data = buffer.ToArray();
            port.Write(data, 0, data.Length);
            buffer.SetLength(0);
        }

        public override void Disconnect()
        {
            port.Close();
        }
    }
}
