/*
 * Manages an organization's SAFE signing account from a dialog whose bound fields are set up by
 * Init. Cancelling asks the SAFE service first and removes the stored account only if the service
 * reports no error. Creating an account builds a request from the bound fields and opens a browser
 * dialog on the resulting URL. It then watches each navigation for an authorized redirect,
 * exchanges the result for a token pair, polls until access tokens appear, fetches a credential ID
 * and stores everything. Every database call is keyed by CacheService.Organization.Id.
 */
using System;
using System.Runtime.CompilerServices;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using CommunityToolkit.Mvvm.Input;
using EvneZo;
using EvneZo.Models;
using EvneZo.MVVM;
using CommunityToolkit.Mvvm.ComponentModel;
using EvneZo.SAFE.Models;
using EvneZo.Resources.Strings;

namespace EvneZo.ViewDialogModels
{
    public sealed partial class DialogSAFEViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// The generated properties feed the view, and OnCreateAccountSAFE copies five of them
        /// (Valid, Nif, Max, Email, Info) into the creation request.
        /// </summary>
        [ObservableProperty] private string nif;
        [ObservableProperty] private string info;
        [ObservableProperty] private string email;
        [ObservableProperty] private string valid;
        [ObservableProperty] private string max;
        [ObservableProperty] private string validUntil;
        /// <summary>
        /// Turned on by OnStartAccountCreation and off again as soon as creation is submitted, so
        /// the form is visible only between those two commands.
        /// </summary>
        [ObservableProperty] private bool showSafeAccountCreation = false;


        /// <summary>
        /// Call before creating an account, because Valid, Nif and Max are filled only here; Email
        /// and Info stay null unless the view sets them.
        /// </summary>
        public async Task Init()
        {
            Valid = AccountCreationRequest.FillValid();
            Nif = CacheService.Organization.TaxID;
            Max = "450000";
            ValidUntil = await SafeDatabaseService.GetSafeValidUntil(CacheService.Organization.Id);
        }

    [RelayCommand]
        async Task OnCancelAccountSAFE()
        {
            try
            {
                // The account is cancelled at SAFE first; the stored one is removed only when the
                // service accepted it.
                var config = await SafeDatabaseService.GetSafeConfig(CacheService.Organization.Id);
                // With no stored config there is nothing to cancel, so the command ends without
                // any message.
                if (config == null)
                {
                    return;
                }

                var error = await DocumentSignSAFE.CancelAccount(config, CancellationToken.None);
                // A non-empty string from the service is its error text, and the local record is
                // kept so it still matches SAFE.
                if (!string.IsNullOrEmpty(error))
                {
                    MainWindow.ShowMessageBox(new MessageBoxOptions { Header = AppResources.Error, Message = error, AlertType = AlertType.Error });
                    return;
                }

                await SafeDatabaseService.CancelAccount(CacheService.Organization.Id);
                // Re-read so the dialog shows whatever date the store holds after removal.
                ValidUntil = await SafeDatabaseService.GetSafeValidUntil(CacheService.Organization.Id);
            }
            catch (Exception e)
            {
                // Failures are only logged; the user sees no message.
                LoggerService.LogException(e);
            }
        }

        [RelayCommand]
        void OnStartAccountCreation()
        {
            ShowSafeAccountCreation = true;
        }


    [RelayCommand]
        void OnCreateAccountSAFE()
        {
            ShowSafeAccountCreation = false;

            var accountCreationRequest = new AccountCreationRequest {
                Valid = Valid,
                NIF = Nif,
                Max = Max,
                Email = Email,
                Info = Info
            };
                string url = DocumentSignSAFE.CreateAccountUrl(accountCreationRequest);
            var webBrowserViewModel = new DialogWebBrowserViewModel();
            webBrowserViewModel.Init(url, async (newUrl) =>
                {
                // Runs for every navigation; only a URL containing "/Authorized#", in any case,
                // goes on, so intermediate pages do nothing.
                if (newUrl.IndexOf("/Authorized#", StringComparison.OrdinalIgnoreCase) < 0)
                    {
                        return;
                    }

                    try
                    {


                        MessageResult result = DocumentSignSAFE.ParseOauthResult(newUrl);
                        // On success, result.Message carries the value passed on to
                        // SendCreateAccountRequest.
                        if (result == null || !result.Success)
                        {
                            MainWindow.ShowMessageBox(new MessageBoxOptions
                            {
                                Header = AppResources.Error,
                                Message = result?.Message ?? "Não foi possível ler o resultado da autenticação",
                                AlertType = AlertType.Error
                            });
                            return;
                        }

                        var createAccountRequst =  await DocumentSignSAFE.SendCreateAccountRequest(result.Message);
                    // ReadAccount polling needs both Token and AuthenticationContextId, so a
                    // missing one stops the flow here.
                    if (string.IsNullOrWhiteSpace(createAccountRequst?.Token) || string.IsNullOrWhiteSpace(createAccountRequst?.AuthenticationContextId))
                    {
                            MainWindow.ShowMessageBox(new MessageBoxOptions
                            {
                                Header = AppResources.Error,
                                Message = "Não foi possível ler o identificador do processo de autenticação",
                                AlertType = AlertType.Error
                            });
                        return;
                    }
                    await Task.Delay(15000).ConfigureAwait(false);

                        AccountCreationResult accountCreationResult = null;
                        var attemptNumber = 1;


                    // Polls at most 30 times and stops early once an access token arrives. Each
                    // empty read waits 2 s, so the worst case is about 15 + 30 × 2 = 75 s plus the
                    // time the calls take.
                    while (string.IsNullOrWhiteSpace(accountCreationResult?.AccessToken) && attemptNumber <= 30)
                    {
                        accountCreationResult = await DocumentSignSAFE.ReadAccount(createAccountRequst);
                        // A reported error ends polling at once, with no further attempts.
                        if (!string.IsNullOrWhiteSpace(accountCreationResult?.Error))
                        {
                            MainWindow.ShowMessageBox(new MessageBoxOptions
                            {
                                Header = AppResources.Error,
                                Message = accountCreationResult.Error + " " + accountCreationResult.ErrorDescription,
                                AlertType = AlertType.Error
                            });
                            return;
                        }
                        else if (string.IsNullOrWhiteSpace(accountCreationResult?.AccessToken))
                        {
                            await Task.Delay(2000).ConfigureAwait(false);
                        }
                        attemptNumber++;
                    }

                    // Reached with no token only after all 30 reads came back empty.
                    if (string.IsNullOrWhiteSpace(accountCreationResult?.AccessToken))
                    {
                        MainWindow.ShowMessageBox(new MessageBoxOptions
                        {
                            Header = AppResources.Error,
                            Message = "Não foi possível obter os tokens de acesso",
                            AlertType = AlertType.Error
                        });
                        return;
                    }

                        // A Config holding just the access token is what GetCredentialID is given
                        // here.
                        var config = new Config { AccessToken = accountCreationResult.AccessToken };
                        var credentialID = await DocumentSignSAFE.GetCredentialID(config);





                        // Stores both tokens, the credential ID and the expiration date against
                        // the organization, replacing nothing on the SAFE side.
                        await SafeDatabaseService.CreateAccount(                        
                            accountCreationResult.AccessToken,
                            accountCreationResult.RefreshToken,
                            credentialID,
                            accountCreationResult.AccountExpirationDate,
                            CacheService.Organization.Id);



                        // Refreshes the displayed date from the store rather than from the service
                        // response.
                        var validUntil = await SafeDatabaseService.GetSafeValidUntil( CacheService.Organization.Id);
                        ValidUntil = validUntil;
                }
                    catch (Exception e)
                {
                    // Any exception inside the callback is only logged, and the browser dialog
                    // stays as it was.
                    LoggerService.LogException(e);
            }
                });

            // The navigation callback is registered through Init before the dialog is shown.
            MainWindow.ShowDialog<DialogWebBrowserViewModel>(webBrowserViewModel, true);

        }

    }
}
