using EvneZo.Interfaces;
using EvneZo.Models;

namespace EvneZo.Services
{
    /// <summary>
    /// The customer pole display on a serial port. Each call takes the display's settings
    /// (CacheService.CustomerDisplay: port, baud rate, data bits, parity, stop bits, width and the
    /// two default lines) and hands them to ExternalDevicesCOM, which keeps the port open between
    /// writes and writes on a background thread, so the calls return at once.
    /// </summary>
    public class CustomerDisplayService : ICustomerDisplayService
    {
        public void DisplayWriteToCustomerDisplay(CustomerDisplay display, string message)
        {
            ExternalDevicesCOM.DisplayWriteToCustomerDisplay(display, message);
        }

        public void DisplayCleanCustomerDisplay(CustomerDisplay display)
        {
            ExternalDevicesCOM.DisplayCleanCustomerDisplay(display);
        }

        public void DisplayShowDefaultMessage(CustomerDisplay display)
        {
            ExternalDevicesCOM.DisplayShowDefaultMessage(display);
        }
    }
}
