/*
 * Declares setting a status message and a ShutDown request.
 */
namespace EvneZo.Interfaces
{
    public interface IMainNotificationService
    {
        void SetStatusMessage(string message);
        void ShutDown();
    }
}
