/*
 * Backs the page that configures the database: the local server link, device flags, backup folder
 * and cleanup, manual and FTP backups, and the database folder. OnInit checks the permission,
 * loads local and app settings into the bound fields and then scans the backup folder. The Save
 * and Cancel commands set saveAllSettings before running GoToMainCommand, and OnGoToMain writes
 * the app settings back only when that flag is set. Choosing a backup folder or a database folder
 * writes local settings at once instead. CheckBackupFolder fills olderFiles, which the clean
 * command deletes and which decides whether that command is enabled.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;
using EvneZo.ViewDialogModels;

namespace EvneZo.ViewModels;

public sealed partial class DbManagementPageViewModel : BasePageViewModel
{
    #region Properties

    /// <summary>
    /// Checked by ValidateLocalServerConnection below; the backing field is declared with the other
    /// variables at the end of the class.
    /// </summary>
    [CustomValidation(typeof(DbManagementPageViewModel), nameof(ValidateLocalServerConnection))]
    public string LocalServerConnection
    {
        get => localServerConnection;
        set => SetProperty(ref localServerConnection, value);
    }

    #endregion

    #region ObservableProperties

    [ObservableProperty]
    private string message;

    [ObservableProperty]
    private string backupFolderCountMessage;

    [ObservableProperty]
    private bool showLoading;

    /// <summary>
    /// MainDevice, ShowLocalServerOutput and LocalServerConnection are copied from app settings in
    /// OnInit and written back only by a save.
    /// </summary>
    [ObservableProperty]
    private bool mainDevice;

    [ObservableProperty]
    private bool showLocalServerOutput;

    /// <summary>
    /// Seeded from local settings in OnInit and read by CheckBackupFolder to find the zip backups.
    /// </summary>
    [ObservableProperty]
    private string databaseBackupFolder;

    #endregion

    #region Commands

    [RelayCommand]
    private void OnSetDeviceCredentials()
    {
        DialogDeviceLocalServiceViewModel vm = new();
        vm.Init(LocalServerConnection);
        MainWindow.ShowDialog(vm, true);
    }

    [RelayCommand]
    private void OnChooseFolderForBackups()
    {
        // The picker opens at the current backup folder; an empty or whitespace result means
        // nothing was chosen, and the settings stay as they were.
        var result = FileService.ChooseFolder(DatabaseBackupFolder);
        if (string.IsNullOrWhiteSpace(result))
        {
            return;
        }
        DatabaseBackupFolder = result;
        // The folder is saved to the local settings immediately. It does not depend on
        // saveAllSettings, so cancelling does not undo it.
        localSettings.DatabaseBackupFolder = result;
        LocalSettingsManager.SaveLocalSettings(localSettings);
        CheckBackupFolder();
    }

    [RelayCommand]
    private void OnSaveSettings()
    {
        // Read by OnGoToMain to decide whether the app settings are written.
        saveAllSettings = true;
        GoToMainCommand.Execute(null);
    }

    [RelayCommand]
    private void OnCancelSettings()
    {
        saveAllSettings = false;
        GoToMainCommand.Execute(null);
    }

    [RelayCommand(CanExecute = nameof(CanCleanBackupFolder))]
    private async Task OnCleanBackupFolder()
    {
        // The deletion runs off the UI thread and the rescan back on it. CheckBackupFolder rebuilds
        // olderFiles afterwards, so the command becomes disabled once nothing is left to delete.
        await Task.Run(() =>
        {
            // olderFiles is the list from the last CheckBackupFolder call, so the folder is not
            // rescanned before deleting.
            foreach (var file in olderFiles)
            {
                System.IO.File.Delete(file.FullName);
            }
        });
        CheckBackupFolder();
    }

    [RelayCommand]
    private void OnDoDatabseBackup()
    {
        DialogChooseFolderViewModel vm = new();
        vm.Init(DatabaseBackupFolder);
        MainWindow.ShowDialog(vm, true);
        // An empty or whitespace SelectedFolderPath is treated as no choice, and the backup is
        // skipped.
        if (string.IsNullOrWhiteSpace(vm.SelectedFolderPath))
        {
            return;
        }
        // ShowLoading brackets the BackupDatabase call.
        ShowLoading = true;
        DatabaseRepository.BackupDatabase(vm.SelectedFolderPath);
        ShowLoading = false;
    }

    [RelayCommand]
    private async Task OnSaveBackupDatabase()
    {
        DialogFTPViewModel vm = new();
        // InitAsync is awaited so the dialog is ready before it is shown.
        await vm.InitAsync();
        MainWindow.ShowDialog(vm, true);
    }

    [RelayCommand]
    private void OnConfigMultiOrganization()
    {
        // The picker starts in the user's personal folder; a result that is not an existing
        // directory, empty included, ends the command.
        var result = FileService.ChooseFolder(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
        if (!Directory.Exists(result))
        {
            return;
        }
        if (MainWindow.ShowMessageBox(AppResources.Warning, $"Quer alterar a base de dados para a pasta: {result}", true, 20,
            Icons.PackIconMaterialKind.InformationOutline, AlertType.Warning) == true)
        {
            // The app opens the database in the chosen folder, and the upgrader and the service
            // find it there through empresas.config (008 LaunchSettings, full paths).
            localSettings.DatabaseFolder = result;
            LocalSettingsManager.SaveLocalSettings(localSettings);
            // The config maps the current organization's TaxID to evnezo.db inside the chosen
            // folder.
            FileService.ServiceSaveConfig(new System.Collections.Generic.Dictionary<string, string> { [DatabaseRepository.GetCurrentOrganization().TaxID] = Path.Combine(result, "evnezo.db") }, null, true);
        }
    }

    #endregion

    #region Metodos

    public override void OnInit(object data)
    {
        // Without the permission, an error box is shown and the page goes back to the main page
        // before any settings load.
        if (!CacheService.HavePermission(AppModule.DatabaseConfiguration))
        {
            MainWindow.ShowMessageBox(AppResources.Error, AppResources.NoPermission, false, 20,
                 Icons.PackIconMaterialKind.InformationOutline, AlertType.Error);
            Navigate(new MainPageViewModel());
            return;
        }
        localSettings = LocalSettingsManager.GetLocalSettings();
        DatabaseBackupFolder = localSettings.DatabaseBackupFolder;

        // When GetAppSettings returns null, the three bound fields keep their defaults and
        // OnGoToMain saves nothing.
        appsettings = AppSettings.GetAppSettings();
        if (appsettings != null)
        {
            LocalServerConnection = appsettings.LocalServerConnection;
            MainDevice = appsettings.MainDevice;
            ShowLocalServerOutput = appsettings.ShowLocalServerOutput;
        }
        CheckBackupFolder();
    }

    public override void OnGoToMain()
    {
        if (saveAllSettings && appsettings != null)
        {
            appsettings.LocalServerConnection = LocalServerConnection;
            appsettings.MainDevice = MainDevice;
            appsettings.ShowLocalServerOutput = ShowLocalServerOutput;
            AppSettings.SaveAppSettings(appsettings);
        }
        Navigate(new MainPageViewModel());
    }

    private void CheckBackupFolder()
    {
        // A missing folder leaves olderFiles and the count message from the previous scan.
        if (!Directory.Exists(DatabaseBackupFolder))
        {
            return;
        }
        var d = new DirectoryInfo(DatabaseBackupFolder);
        var files = d.EnumerateFiles("*.zip");
        // Example: zips last written 40, 35 and 10 days ago; the first two pass the over-30-days
        // filter (TimeSpan.Days counts whole days), newest creation first puts the 35-day one
        // first, Skip(1) keeps it, so only the 40-day file is marked for deletion.
        olderFiles = [.. files.Where(c => (DateTime.Now - c.LastWriteTime).Days > 30).OrderByDescending(c => c.CreationTime).Skip(1)];
        // The sum is in bytes; the division by 1048576 in the message turns it into megabytes.
        long backupSize = olderFiles.Sum(c => c.Length);
        // nº ficheiros total,        nº ficheiros a apagar, total de espaço das cópias, espaço livre em disco, espaço em disco da bd
        BackupFolderCountMessage = string.Format(AppResources.BackupFolderCountMessage, files.Count(), olderFiles.Length, backupSize / 1048576f, DatabaseRepository.ConvertByteToGigabyte(DatabaseRepository.GetTotalFreeSpace(Path.GetPathRoot(DatabaseBackupFolder))), DatabaseRepository.ConvertByteToMegabyte(DatabaseRepository.GetDbSize()));
        // Re-evaluates CanCleanBackupFolder so the clean button follows the new olderFiles.
        CleanBackupFolderCommand.NotifyCanExecuteChanged();
    }

    /// <summary>
    /// olderFiles is null until a scan has found the folder.
    /// </summary>
    private bool CanCleanBackupFolder() => olderFiles != null && olderFiles.Length > 0;

    public static ValidationResult ValidateLocalServerConnection(string serverUri)
    {
        // Null or empty is accepted; any other text must be an absolute well-formed URI, so a
        // relative path such as "/api" fails.
        if (string.IsNullOrEmpty(serverUri))
        {
            return ValidationResult.Success;
        }
        if (!string.IsNullOrEmpty(serverUri) && Uri.IsWellFormedUriString(serverUri, UriKind.Absolute))
        {
            return ValidationResult.Success;
        }
        return new ValidationResult(AppResources.LocalServerConnectionInvalid);
    }

    #endregion

    #region Variaveis

    private LocalSettings localSettings;
    private AppSettings appsettings;

    /// <summary>
    /// False by default, so leaving the page without the save command leaves the app settings
    /// unchanged.
    /// </summary>
    bool saveAllSettings;
    FileInfo[] olderFiles;
    private string localServerConnection;

    #endregion
}
