/*
 * Declares second-screen support: listing screens, setting one up from a SecondScreenConfig, and
 * showing a document, a customer tax number, customer info or a closed message.
 */
using System.Collections.Generic;
using EvneZo.Models;

namespace EvneZo.Interfaces
{
    public interface IScreenService
    {
        IEnumerable<ScreenProperties> GetScreens();
        void InitSecondScreen(SecondScreenConfig screenConfig);
        void ShowBillingDocument(DocumentHeader document);
        void ShowCustomerTaxNumber(string number);
        void ShowCustomerInfo(Customer customer);
        void ShowClosedMessage();
    }
}
