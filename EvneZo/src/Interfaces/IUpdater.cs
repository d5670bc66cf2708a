/*
 * Declares reading the current version, checking for updates as DevicesVersion, and applying them
 * while reporting through a notification service.
 */
using EvneZo.Models;
using System.Threading.Tasks;

namespace EvneZo.Interfaces
{
    public interface IUpdater
    {
        System.Version GetCurrentVersion();
        Task<DevicesVersion> CheckForUpdatesAsync();
        Task DoUpdatesAsync(IMainNotificationService mainNotification);
    }
}
