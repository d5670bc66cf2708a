/*
 * Declares listing the available printers as Printer models.
 */
using EvneZo.Models;
using System.Collections.Generic;

namespace EvneZo.Interfaces
{
    public interface IPrinterService
    {
        IEnumerable<Printer> GetAvailablePrinters();
    }
}
