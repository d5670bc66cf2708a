/*
 * Declares info, warning and error notices with one shape: an optional header, a persistence flag,
 * a button caption defaulting to "Fechar" and a button action. It also declares clearing messages.
 */
using System;

namespace EvneZo.Interfaces
{
   public interface INotificationService
   {
        void ShowInfo(string message, string header = null, bool persistMessage = false, string btnDisplay = "Fechar", Action action = null);
        void ShowWarning(string message, string header = null, bool persistMessage = false, string btnDisplay = "Fechar", Action action = null);
        void ShowError(string message, string header = null, bool persistMessage = false, string btnDisplay = "Fechar", Action action = null);
        void ClearMessages();
   }
}
