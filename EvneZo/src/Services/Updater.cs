/*
 * Checks whether a newer release is available and, if so, downloads it and hands it to a separate
 * updater program. CheckForUpdatesAsync asks the server only when the network is up, the license
 * is valid and the license type is annual. It returns the server's release only when that release
 * is newer than the running version. DoUpdatesAsync runs that check, downloads the file into a
 * folder under the user's personal folder, starts the updater executable with the file path, and
 * then asks the main window to shut down.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using EvneZo.Interfaces;
using EvneZo.Models;

namespace EvneZo.Services
{
    public sealed class Updater : IUpdater
    {
        private readonly IApiService apiService;

        private readonly ILoggerService logService;

        private readonly IDatabaseRepository dataRep;

        public Updater(IApiService apiService, ILoggerService logService, IDatabaseRepository dataRep)
        {
            this.apiService = apiService;
            this.logService = logService;
            this.dataRep = dataRep;
        }

        /// <summary>Get current version</summary>
        public Version GetCurrentVersion()
        {
            return this.apiService.GetCurrentVersion();
        }

        /// <summary>Check if server have and update</summary>
        public async Task<DevicesVersion> CheckForUpdatesAsync()
        {
            // no network connection
            if (!this.apiService.IsNetworkAvailable())
                return null;
            // License is not valid
            LicenseStatus licenseStatus = this.dataRep.CheckLicense();
            // Both Valid and ValidExpirationNear count as licensed, so a license close to expiry
            // still gets updates.
            if (licenseStatus != LicenseStatus.Valid && licenseStatus != LicenseStatus.ValidExpirationNear)
                return null;
            // not have anual license or micro anual
            LicenseType licenseType = this.dataRep.LicenseGetAsync().LicenseType;
            // Only InitialAnual and MicroAnual licenses receive updates; every other type returns
            // null before the server is contacted.
            if (licenseType != LicenseType.InitialAnual && licenseType != LicenseType.MicroAnual)
                return null;

            DevicesVersion returnResult = await this.apiService.CheckForUpdatesAsync();
            // have some version and have download link
            if (returnResult != null && !string.IsNullOrEmpty(returnResult.DownloadLink))
            {
                Version current = this.GetCurrentVersion();
                // Version.Parse throws if ProductVersion is null or malformed, and nothing in this
                // method catches it.
                Version fromServer = Version.Parse(returnResult.ProductVersion);
                // Components compare numerically: running 1.2.0 against server 1.10.0 gives 2 <
                // 10, so CompareTo is negative and the update is offered; equal versions return
                // null.
                if (current.CompareTo(fromServer) < 0)
                    return returnResult;
            }

            return null;
        }

        /// <summary>Do the update and shutdown the app</summary>
        public async Task DoUpdatesAsync(IMainNotificationService mainNotification)
        {
            // This check sits outside the try block, so an exception from it reaches the caller
            // instead of being logged.
            DevicesVersion toDownload = await this.CheckForUpdatesAsync();
            if (toDownload != null)
            {
                try
                {
                    this.logService.LogInfo($"Update found: {toDownload.DownloadLink} {toDownload.DownloadFileName}");
                    using (WebClient myWebClient = new WebClient())
                    {
                        string updateFolder = Path.GetFullPath(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "EvneZo ERP"));
                        // Path.GetFileName drops any directory part of the server-supplied name,
                        // and the next check confirms the resolved path sits directly in
                        // updateFolder.
                        string downloadFileFullName = Path.GetFullPath(Path.Combine(updateFolder, Path.GetFileName(toDownload.DownloadFileName)));
                        if (!string.Equals(Path.GetDirectoryName(downloadFileFullName), updateFolder, StringComparison.OrdinalIgnoreCase))
                            throw new InvalidOperationException($"Invalid update file name: {toDownload.DownloadFileName}");
                        await myWebClient.DownloadFileTaskAsync(new Uri(toDownload.DownloadLink), downloadFileFullName);
                        this.logService.LogInfo($"Update download complete. Call Updater with parameter: {downloadFileFullName}");
                        // The path is quoted so a folder with spaces reaches the updater as one
                        // argument; the updater executable is looked up in the application's base
                        // directory and is not awaited.
                        Process.Start(new ProcessStartInfo
                        {
                            CreateNoWindow = true,
                            UseShellExecute = false,
                            RedirectStandardError = true,
                            RedirectStandardOutput = true,
                            Verb = "runas",
                            Arguments = $"\"{downloadFileFullName}\"",
                            FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EvneZo.Desktop.Updater.exe")
                        });
                    }
                    // save work notify the app so it can shutdown by itself
                    mainNotification.ShutDown();
                }
                catch(Exception e)
                {
                    // A failed download, path check or process start is only logged, and ShutDown
                    // is skipped because it comes after those steps inside the try.
                    this.logService.LogException(e);
                }
            }
        }
    }
}
