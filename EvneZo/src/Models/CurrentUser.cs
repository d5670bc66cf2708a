/*
 * Holds the signed-in user's profile and static checks that classify a username string. The admin
 * and demo checks test the raw username for a case-insensitive prefix. The per-account checks
 * first pass it through GetCleanUsername, then compare what remains with one of the fixed account
 * constants. AppUser and User extend the profile with stored account data, and the small types
 * that follow carry credentials, a denied module with its localized label, and a module on/off
 * choice.
 */
using System;
using System.Text.Json.Serialization;

namespace EvneZo.Models;

public class CurrentUser : MVVM.NotifyPropertyChanged
{
    // These prefixes identify administrator or demo accounts
    private const string ADMIN = "admin:";
    private const string DEMO = "demo:";
    /// <summary>
    /// Fixed account names; each account check below compares one of these, ignoring case, with the
    /// username after its admin or demo prefix is removed.
    /// </summary>
    private const string USER_STORE = "loja@pos-demo.example";
    private const string USER_BAR = "bar@pos-demo.example";
    private const string USER_RESTAURANTE = "restaurante@pos-demo.example";
    private const string USER_SERVICES = "servicos@pos-demo.example";
    private const string USER_FRUTARIA = "frutaria@pos-demo.example";
    private const string USER_PADARIA = "padaria@pos-demo.example";
    private const string USER_PEIXARIA = "peixaria@pos-demo.example";
    private const string USER_TALHO = "talho@pos-demo.example";

    public string UserName { get; set; }

    public string Name { get; set; }

    private byte[] logo;
    /// <summary>
    /// Logo goes through SetProperty, while UserName and Name are plain auto-properties whose
    /// setters raise nothing of their own.
    /// </summary>
    public byte[] Logo
    {
        get => logo;
        set => SetProperty(ref logo, value);
    }

    /// <summary>
    /// Both prefix checks return false for null or empty input and ignore case, so "ADMIN:x" and
    /// "admin:x" both count as admin; they look only at the start of the raw string.
    /// </summary>
    public static bool IsUserNameAdmin(string username) => !string.IsNullOrEmpty(username) && username.StartsWith(ADMIN, StringComparison.OrdinalIgnoreCase); 
    public static bool IsUserNameDemo(string username) =>  !string.IsNullOrEmpty(username) && username.StartsWith(DEMO, StringComparison.OrdinalIgnoreCase);
    /// <summary>
    /// GetCleanUsername returns an empty string when neither prefix is present, so these checks
    /// succeed only for prefixed usernames: "demo:" followed by the store constant matches, while
    /// the bare store constant cleans to an empty string and gives false.
    /// </summary>
    public static bool IsUserNameStore(string username) => string.Equals(GetCleanUsername(username), USER_STORE, StringComparison.OrdinalIgnoreCase);
    public static bool IsUserNameBar(string username) => string.Equals(GetCleanUsername(username), USER_BAR, StringComparison.OrdinalIgnoreCase);
    public static bool IsUserNameRestaurante(string username) => string.Equals(GetCleanUsername(username), USER_RESTAURANTE, StringComparison.OrdinalIgnoreCase);
    public static bool IsUserNameServices(string username) => string.Equals(GetCleanUsername(username), USER_SERVICES, StringComparison.OrdinalIgnoreCase);
    public static bool IsUserNameFrutaria(string username) => string.Equals(GetCleanUsername(username), USER_FRUTARIA, StringComparison.OrdinalIgnoreCase);
    public static bool IsUserNamePeixaria(string username) => string.Equals(GetCleanUsername(username), USER_PEIXARIA, StringComparison.OrdinalIgnoreCase);
    public static bool IsUserNameTalho(string username) => string.Equals(GetCleanUsername(username), USER_TALHO, StringComparison.OrdinalIgnoreCase);
    public static bool IsUserNamePadaria(string username) => string.Equals(GetCleanUsername(username), USER_PADARIA, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Strips the admin or demo prefix and returns the rest; null, empty or unprefixed input all
    /// give an empty string, not the input itself.
    /// </summary>
    public static string GetCleanUsername(string username)
    {
        if (string.IsNullOrEmpty(username)) return string.Empty;
        // Replace with OrdinalIgnoreCase removes every occurrence of the prefix, not just the
        // leading one, so "admin:a admin:b" becomes "a b".
        if (username.StartsWith(ADMIN, StringComparison.OrdinalIgnoreCase)) return username.Replace(ADMIN, string.Empty, StringComparison.OrdinalIgnoreCase);
        if (username.StartsWith(DEMO, StringComparison.OrdinalIgnoreCase)) return username.Replace(DEMO, string.Empty, StringComparison.OrdinalIgnoreCase);
        return string.Empty; 
    }
}

/// <summary>
/// Stored account settings on top of the profile; all are plain auto-properties, so unlike Logo
/// their setters raise no notification.
/// </summary>
public class AppUser : CurrentUser
{
    public int Id { get; set; }

    public int DeviceId { get; set; }

    public string PasswordHash { get; set; }

    public bool? PasswordReset { get; set; }

    public int OrganizationId { get; set; }

    public int? WorkingOrganizationId { get; set; }

    public decimal? Commission { get; set; }

    public bool BlindCashDesk { get; set; }

    public bool AccessSelfCreatedBillingDocuments { get; set; }

    public bool SimpleOpenCloseCashDesk { get; set; }

    public string PosPinHash { get; set; }

    public int Order { get; set; }

    public bool IsActive { get; set; }
}

/// <summary>
/// Adds a string UserId alongside the inherited integer Id; UserDeniedModule also refers to a user
/// by a string UserId.
/// </summary>
public sealed class User : AppUser
{
    public string UserId { get; set; }
}

public sealed class UserAuth
{
    public string Username { get; set; }
    public string Password { get; set; }
}

public sealed class UserDeniedModule
{
    public string UserId { get; set; }

    public AppModule DeniedModule { get; set; }

    /// <summary>
    /// Looks up the localized label on each read; any AppModule value without an arm here gives an
    /// empty string.
    /// </summary>
    public string Description
    {
        get
        {
            return DeniedModule switch
            {
                AppModule.POS => Resources.Strings.AppResources.POS,
                AppModule.OpenCloseCashDesk => Resources.Strings.AppResources.OpenCloseCashDesk,
                AppModule.SyncWithServer => Resources.Strings.AppResources.SyncWithServer,
                AppModule.DatabaseConfiguration => Resources.Strings.AppResources.DatabaseConfiguration,
                AppModule.AppConfiguration => Resources.Strings.AppResources.AppConfiguration,
                AppModule.Tables => Resources.Strings.AppResources.Tables,
                AppModule.ListTables => Resources.Strings.AppResources.ListTables,
                AppModule.ListDocuments => Resources.Strings.AppResources.ListDocuments,
                AppModule.Purchases => Resources.Strings.AppResources.Purchases,
                AppModule.ListProducts => Resources.Strings.AppResources.ListProducts,
                AppModule.ListCustomers => Resources.Strings.AppResources.ListCustomers,
                AppModule.ListBillingNumbers => Resources.Strings.AppResources.ListBillingNumbers,
                AppModule.Statistics => Resources.Strings.AppResources.Statistics,
                AppModule.Scheduler => Resources.Strings.AppResources.Scheduler,
                AppModule.CustomerLoyalty => Resources.Strings.AppResources.CustomerLoyalty,
                AppModule.RoomBooking => Resources.Strings.AppResources.RoomBooking,
                _ => string.Empty,
            };
        }
    }
}

/// <summary>
/// Only IsOn goes through SetProperty, so changes to Module or Name after binding are not announced
/// by their setters.
/// </summary>
public sealed class ModuleSelection : MVVM.NotifyPropertyChanged
{
    private bool isOn;
    public bool IsOn
    {
        get => isOn;
        set => SetProperty(ref isOn, value);
    }

    public AppModule Module { get; set; }

    public string Name { get; set; }
}
