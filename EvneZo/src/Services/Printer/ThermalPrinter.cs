/*
 * Declares the abstract contract for a thermal printer backend: connection state, connecting and
 * disconnecting, writing raw bytes or ESC/POS command byte arrays, and flushing.
 */
using System.Collections.Generic;
using EvneZo.Icons;
using EvneZo.Infrastructure;
using EvneZo.ViewModels;

namespace EvneZo.Services.Printer
{
    /// <summary>
    /// ThermalPrinter base
    /// </summary>
    public abstract class ThermalPrinter
    {
        public abstract bool Connected { get; }
        public abstract void WriteRaw(params byte[] data);
        public abstract void Flush();
        public abstract void WriteEscPos(IEnumerable<byte[]> commands);
        public abstract void Connect();
        public abstract void Disconnect();
    }
}
