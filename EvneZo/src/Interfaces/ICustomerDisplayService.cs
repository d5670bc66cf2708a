/*
 * Drives a customer display: writing a message, clearing it, or showing its default message, each
 * for the given display settings.
 */
using EvneZo.Models;

namespace EvneZo.Interfaces
{
    public interface ICustomerDisplayService
    {
        void DisplayWriteToCustomerDisplay(CustomerDisplay display, string message);
        void DisplayCleanCustomerDisplay(CustomerDisplay display);
        void DisplayShowDefaultMessage(CustomerDisplay display);
    }
}
