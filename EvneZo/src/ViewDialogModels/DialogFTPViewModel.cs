using System;
using System.IO;
using System.Threading.Tasks;
using EvneZo.Models;
using EvneZo.MVVM;
using FluentFTP;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Edits the FTP server the database backup goes to and, on confirm, stores it, takes a fresh
    /// backup into the backup folder and uploads it there. The dialog stays open with the reason
    /// when the backup or the upload fails.
    /// </summary>
    public sealed class DialogFTPViewModel : BaseDialogViewModel
    {
        private FTP ftp;
        private string url;
        private string username;
        private string password;
        private string message;
        private bool isLoading;

        public string URL { get => url; set => SetProperty(ref url, value); }
        public string Username { get => username; set => SetProperty(ref username, value); }
        public string Password { get => password; set => SetProperty(ref password, value); }
        public string Message { get => message; set => SetProperty(ref message, value); }
        public bool IsLoading { get => isLoading; set => SetProperty(ref isLoading, value); }

        /// <summary>
        /// The remote path of the last uploaded backup, or null.
        /// </summary>
        public string UploadedFile { get; private set; }

        public async Task InitAsync()
        {
            ftp = await Task.Run(DatabaseRepository.GetFTP) ?? new FTP();
            URL = ftp.URL;
            Username = ftp.Username;
            Password = ftp.Password;
            Message = null;
            UploadedFile = null;
        }

        /// <summary>
        /// Reads the server from the address: "host", "host:port" or "ftp://host:port/folder";
        /// the port defaults to 21 and the file goes to the folder (the root when none). Returns
        /// null when the address is not an FTP address.
        /// </summary>
        public static (string Host, int Port, string RemotePath)? GetTarget(string address, string fileName)
        {
            if (string.IsNullOrWhiteSpace(address))
                return null;
            address = address.Trim();
            if (!address.Contains("://"))
                address = "ftp://" + address;
            if (!Uri.TryCreate(address, UriKind.Absolute, out var uri) || uri.Scheme != "ftp" || string.IsNullOrEmpty(uri.Host))
                return null;
            var folder = Uri.UnescapeDataString(uri.AbsolutePath).TrimEnd('/');
            return (uri.Host, uri.IsDefaultPort || uri.Port <= 0 ? 21 : uri.Port, folder + "/" + fileName);
        }

        /// <summary>
        /// Takes the backup and uploads it; returns null on success, or the reason it failed.
        /// </summary>
        public async Task<string> UploadBackupAsync()
        {
            if (GetTarget(URL, "x") == null)
                return "Indique o endereço do servidor FTP (ftp://servidor:porta/pasta)";

            var backupFolder = LocalSettingsManager.GetLocalSettings()?.DatabaseBackupFolder;
            var backupFile = await Task.Run(() => DatabaseRepository.BackupDatabase(backupFolder ?? string.Empty));
            if (string.IsNullOrWhiteSpace(backupFile) || !File.Exists(backupFile))
                return "Não foi possível criar a cópia de segurança";

            var target = GetTarget(URL, Path.GetFileName(backupFile)).Value;
            try
            {
                using var client = new AsyncFtpClient(target.Host, Username ?? string.Empty, Password ?? string.Empty, target.Port);
                await client.Connect();
                var status = await client.UploadFile(backupFile, target.RemotePath, FtpRemoteExists.Overwrite, true);
                await client.Disconnect();
                if (status != FtpStatus.Success)
                    return "O envio para o servidor FTP falhou";
                UploadedFile = target.RemotePath;
                return null;
            }
            catch (Exception ex)
            {
                LoggerService.LogException(ex);
                return ex.Message;
            }
        }

        protected override async Task OnSaveDialogAsync()
        {
            ftp.URL = URL?.Trim();
            ftp.Username = Username;
            ftp.Password = Password;
            DatabaseRepository.UpdateFTP(ftp);
            // A first save inserts the row; it is read back so a retry updates it.
            if (ftp.Id == 0)
                ftp = DatabaseRepository.GetFTP() ?? ftp;

            IsLoading = true;
            Message = await UploadBackupAsync();
            IsLoading = false;
            if (Message != null)
                return;
            await base.OnSaveDialogAsync();
        }
    }
}
