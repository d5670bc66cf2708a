using EvneZo.Interfaces;
using System.Collections.Generic;
using System.Drawing.Printing;

namespace EvneZo.Services
{
    /// <summary>
    /// The printers installed on this (Windows) machine, by name.
    /// </summary>
    public sealed class PrinterService : IPrinterService
    {
        // Models.Printer: a bare "Printer" here would name the namespace EvneZo.Services.Printer.
        public IEnumerable<Models.Printer> GetAvailablePrinters()
        {
            var printers = new List<Models.Printer>();
            foreach (string name in PrinterSettings.InstalledPrinters)
            {
                printers.Add(new Models.Printer { Name = name });
            }

            return printers;
        }
    }
}
