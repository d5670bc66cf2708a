/*
 * Drives the SAF-T export page: it picks a period, device and optional self-billing customer or
 * supplier, writes the audit file through SaftPtFileV1_04_01, then emails it, hands it to the AT
 * dialog or opens its folder, and prints reports from it. OnInit restores saved preferences and
 * reads the payload, and OnGoBack saves them. The generated AuditFile and file name are kept in
 * fields that OnGenerateSaft clears, so the report commands reuse the last result or build a new
 * one when none exists. The date and selection change handlers refresh the self-billing lists and
 * keep Customer and Supplier exclusive.
 */
using CommunityToolkit.Mvvm.Input;
using EvneZo.Icons;
using EvneZo.Infrastructure;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using EvneZo.Extensions;
using EvneZo.ViewDialogModels;

namespace EvneZo.ViewModels
{
    public sealed partial class SaftPageViewModel : BasePageViewModel
    {
        #region Fields

        /// <summary>
        /// Last generated audit data, shared by the report commands and ProcessSaftFile;
        /// OnGenerateSaft sets it to null before building a new file.
        /// </summary>
        private Models.SaftV4.AuditFile auditFile;
        /// <summary>
        /// Path of the most recently generated file; in the per-customer and per-supplier loops it
        /// holds the last file written.
        /// </summary>
        private string saftFileName;
        /// <summary>
        /// After OnInit this is never null, because an empty payload is created when none is
        /// passed; commands read payload.SelfBilling without a null check.
        /// </summary>
        private SaftViewPayload payload;
        /// <summary>
        /// Read once in OnInit; it decides whether the AT dialog can be used.
        /// </summary>
        private LicenseType licenseType;

        #endregion Fields

        #region Observable Properties

        [ObservableProperty]
        private bool validateFile;

        [ObservableProperty]
        private bool sendEmail;

        [ObservableProperty]
        private bool sendBillingResume;

        [ObservableProperty]
        private bool sendAT;

        [ObservableProperty]
        private string saftFolder;

        [ObservableProperty]
        private string message;

        [ObservableProperty]
        private string comment;

        [ObservableProperty]
        private bool showLoading;

        [ObservableProperty]
        private DateTime startDate;

        [ObservableProperty]
        private DateTime endDate;

        [ObservableProperty]
        private bool selfBilling;

        [ObservableProperty]
        private IEnumerable<Customer> customers;

        [ObservableProperty]
        private IList<Device> devices;

        [ObservableProperty]
        private Device device;

        [ObservableProperty]
        private IEnumerable<Supplier> suppliers;

        [ObservableProperty]
        private Customer customer;

        [ObservableProperty]
        private Supplier supplier;

        [ObservableProperty]
        private bool oneFilePerCustomer;

        [ObservableProperty]
        private bool oneFilePerSupplier;

        #endregion Observable Properties

        #region Init

        public override void OnInit(object data)
        {
            // Without the SAFT permission the page shows an error and navigates back before any
            // state is loaded.
            if (!CacheService.HavePermission(AppModule.SAFT))
            {
                _ = MainWindow.ShowMessageBox(AppResources.Error, AppResources.NoPermission, false, 20d, PackIconMaterialKind.InformationOutline, AlertType.Error);
                GoBack();
                return;
            }

            SelfBilling = false;
            // An offset of -1 goes to StartOfMonth, and EndDate is taken from EndOfMonth of that
            // start. At this point payload is still null, so the change handlers call
            // InitSelfBilling and it returns at once.
            StartDate = DateTime.Now.StartOfMonth(-1);
            EndDate = StartDate.EndOfMonth();

            SaftFolder = CacheService.LocalDevice.SaftFolder;

            License license = DatabaseRepository.LicenseGetAsync();
            licenseType = license.LicenseType;

            SaftPreferences preferences = DatabaseRepository.GetJsonPreferences<SaftPreferences>(nameof(SaftPreferences), null);
            // With no stored preferences, validation defaults to on and the other options to off.
            preferences ??= new SaftPreferences() { Validate = true };

            int deviceId = DatabaseRepository.GetDeviceId();

            ValidateFile = preferences.Validate;
            SendEmail = preferences.SendEmail;
            SendBillingResume = preferences.SendBillingResume;
            SendAT = preferences.SendAT;

            Devices = DatabaseRepository.GetDevices();
            // On the main device Device stays null, so every later generator and report call gets
            // null for the device id and name.
            if (Devices != null && !ApiService.MainDevice)
            {
                Device = Devices.FirstOrDefault(d => d.Id == deviceId);
            }

            if (data is SaftViewPayload payload)
            {
                // The field is set before the dates are copied, so the date change handlers
                // already see the payload and reload the self-billing lists.
                this.payload = payload;
                // A DateTime.MinValue date in the payload means not given, and the default period
                // is kept. The generated setters fire the change handler only when the value
                // differs.
                if (payload.StartDate > DateTime.MinValue)
                {
                    StartDate = payload.StartDate;
                }

                if (payload.EndDate > DateTime.MinValue)
                {
                    EndDate = payload.EndDate;
                }

                SelfBilling = payload.SelfBilling;
                // Called explicitly because when the payload dates match the defaults no change
                // handler runs.
                InitSelfBilling();
            }
            this.payload ??= new SaftViewPayload();
        }

        public override void OnGoBack()
        {
            // The chosen folder and the four options are saved on leaving, so OnInit restores them
            // on the next visit.
            CacheService.LocalDevice.SaftFolder = SaftFolder;
            DatabaseRepository.UpdateLocalDevice(CacheService.LocalDevice);

            SaftPreferences preferences = new SaftPreferences
            {
                Validate = ValidateFile,
                SendEmail = SendEmail,
                SendBillingResume = SendBillingResume,
                SendAT = SendAT
            };
            DatabaseRepository.UpdateJsonPreferences(nameof(SaftPreferences), preferences);

            base.OnGoBack();
        }

        private void InitSelfBilling()
        {
            // Checks the payload flag, not the SelfBilling property, so it does nothing for a
            // normal export.
            if (payload == null || !payload.SelfBilling)
            {
                return;
            }

            // A customer passed in restricts the list to that customer and selects it. Otherwise
            // customers are queried for the current StartDate and EndDate range, which is why date
            // changes call this again.
            if (payload.SelfBillingCustomer != null)
            {
                Customers = new List<Customer> { payload.SelfBillingCustomer };
                Customer = payload.SelfBillingCustomer;
            }
            else
            {
                Customers = DatabaseRepository.GetCustomersBySelfBillingIndicator(StartDate, EndDate);
            }

            if (payload.SelfBillingSupplier != null)
            {
                // Setting Supplier clears Customer through OnSupplierChanged. If the payload
                // carries both, the customer is selected first, the supplier then replaces it, and
                // only Supplier ends up selected.
                Suppliers = new List<Supplier> { payload.SelfBillingSupplier };
                Supplier = payload.SelfBillingSupplier;
            }
            else
            {
                // Unlike the customer query, the supplier query takes no dates.
                Suppliers = DatabaseRepository.GetSuppliersBySelfBillingIndicator();
            }
        }

        #endregion Init

        #region Grid Commands

        [RelayCommand]
        private async Task OnSAFTA4Report()
        {
            // The file is generated only when no audit data is cached, using the same precedence
            // as OnGenerateSaft: selected customer, then selected supplier, then the plain file.
            // It does not check payload.SelfBilling, and it writes to SaftFolder without prompting
            // for it.
            if (auditFile == null)
            {
                Organization organization = DatabaseRepository.GetCurrentOrganization();
                Models.SaftV4.SaftPtFileV1_04_01 saftFile =
                    new Models.SaftV4.SaftPtFileV1_04_01(StartDate, EndDate, Device?.Id, Device?.Name, SaftRepository, LoggerService, MainNotificationService, HashService);

                if (Customer != null)
                {
                    saftFileName = await saftFile.GenerateSaftPtSelfBillingFile(ValidateFile, Comment, SaftFolder, Customer, organization).CaptureContext();
                }
                else if (Supplier != null)
                {
                    saftFileName = await saftFile.GenerateSaftPtSelfBillingFile(ValidateFile, Comment, SaftFolder, Supplier, organization).CaptureContext();
                }
                else
                {
                    saftFileName = await saftFile.GenerateSaftPtFile(ValidateFile, Comment, SaftFolder, organization.TaxID).CaptureContext();
                }

                // Cached so that later print commands reuse this data until OnGenerateSaft clears
                // it.
                auditFile = saftFile.GetAuditFile();
            }

            if (auditFile != null)
            {
                // Matches OnPrintSAFTRollReport except for the layout code passed here.
                await PrintingService.PrintSAFTResumeAsync(auditFile, new ReportLayoutLocal() { Code = "SAFTReportA4" }).CaptureContext();
            }
        }

        [RelayCommand]
        private async Task OnPrintSAFTRollReport()
        {
            if (auditFile == null)
            {
                Organization organization = DatabaseRepository.GetCurrentOrganization();
                Models.SaftV4.SaftPtFileV1_04_01 saftFile =
                    new Models.SaftV4.SaftPtFileV1_04_01(StartDate, EndDate, Device?.Id, Device?.Name, SaftRepository, LoggerService, MainNotificationService, HashService);
                if (Customer != null)
                {
                    saftFileName = await saftFile.GenerateSaftPtSelfBillingFile(ValidateFile, Comment, SaftFolder, Customer, organization).CaptureContext();
                }
                else if (Supplier != null)
                {
                    saftFileName = await saftFile.GenerateSaftPtSelfBillingFile(ValidateFile, Comment, SaftFolder, Supplier, organization).CaptureContext();
                }
                else
                {
                    saftFileName = await saftFile.GenerateSaftPtFile(ValidateFile, Comment, SaftFolder, organization.TaxID).CaptureContext();
                }
                auditFile = saftFile.GetAuditFile();
            }

            if (auditFile != null)
            {
                await PrintingService.PrintSAFTResumeAsync(auditFile, new ReportLayoutLocal() { Code = "SAFTReportRoll" }).CaptureContext();
            }
        }

        [RelayCommand]
        private async Task OnPrintSAFTDocumentsReport()
        {
            // StartDate is passed as is while EndDate goes through EndOfDay. The current Customer
            // and Supplier, either of which may be null, go along as filters.
            await PrintingService.PrintSAFTDocumentsReport(StartDate, EndDate.EndOfDay(), Customer, Supplier).CaptureContext();
        }

        [RelayCommand]
        private async Task OnPrintBillingDocumentsReport()
        {
            // Reads the self-billing flag from the payload, which OnInit guarantees is non-null.
            await PrintingService.PrintBillingDocumentsReport(StartDate, EndDate.EndOfDay(), Device?.Id, Device?.Name, payload.SelfBilling, Customer, Supplier).CaptureContext();
        }

        [RelayCommand]
        private async Task OnPrintMonthResumeA4()
        {
            await PrintingService.PrintResume(StartDate, EndDate.EndOfDay(), Device?.Id, Device?.Name, false).CaptureContext();
        }

        [RelayCommand]
        private async Task OnPrintMonthResumeRoll()
        {
            // The A4 and roll variants differ only in the boolean arguments passed to PrintResume.
            await PrintingService.PrintResume(StartDate, EndDate.EndOfDay(), Device?.Id, Device?.Name, true, false).CaptureContext();
        }
        #endregion Grid Commands

        #region Header Commands

        [RelayCommand]
        private async Task OnATCredentials()
        {
            // Only the two annual license types open the AT dialog. It receives the last generated
            // file name, which is null if nothing has been generated this session, and no audit
            // data.
            switch (licenseType)
            {
                case LicenseType.InitialAnual:
                case LicenseType.MicroAnual:
                    ATCredentials atCredentials = DatabaseRepository.GetATCredentials();
                    DialogATCredentialsViewModel vm = new DialogATCredentialsViewModel();
                    await vm.Init(atCredentials, CacheService.Organization, saftFileName).CaptureContext();
                    MainWindow.ShowDialog(vm, true);
                    break;

                default:
                    // The message box task is not awaited here, so the command finishes without
                    // waiting for it to close.
                    MainWindow.ShowMessageBox(AppResources.License, AppResources.NotAvailableCurrentLicense, false, 20d, PackIconMaterialKind.InformationOutline, AlertType.Info);
                    break;
            }
        }

        [RelayCommand]
        private void OnConfigMailCredentials()
        {
            EmailConfig mailCredentials = DatabaseRepository.GetMailCredentials();

            DialogMailCredentialsViewModel vm = new DialogMailCredentialsViewModel();
            // The dialog edits the stored mail configuration that GetMailMessage and SendMail read
            // later.
            vm.Init(mailCredentials);
            MainWindow.ShowDialog(vm, true);
        }

        [RelayCommand]
        private void OnConfigMailContacts()
        {
            DialogMailContactsViewModel vm = new DialogMailContactsViewModel();
            vm.Init();
            MainWindow.ShowDialog(vm, true);
        }

        #endregion Header Commands

        #region Other Commands

        [RelayCommand]
        private void OnChooseFolder()
        {
            // The current folder is passed as the dialog's starting point, and the result
            // overwrites it.
            SaftFolder = FileService.ChooseFolder(SaftFolder);
        }

        [RelayCommand]
        private async Task OnGenerateSaft()
        {
            // The user is prompted only when the folder is blank or missing. If the prompt still
            // yields no valid folder, the whole command does nothing.
            if (string.IsNullOrWhiteSpace(SaftFolder) || !Directory.Exists(SaftFolder))
            {
                SaftFolder = FileService.ChooseFolder(SaftFolder);
            }

            if (!string.IsNullOrWhiteSpace(SaftFolder) && Directory.Exists(SaftFolder))
            {
                // Clearing the caches makes the report commands use this run's output instead of
                // an earlier file.
                saftFileName = null;
                auditFile = null;
                // ProcessSaftFile turns the loading indicator off again.
                ShowLoading = true;
                Organization org = DatabaseRepository.GetCurrentOrganization();
                Models.SaftV4.SaftPtFileV1_04_01 saftFile = new Models.SaftV4.SaftPtFileV1_04_01(StartDate, EndDate, Device?.Id, Device?.Name, SaftRepository, LoggerService, MainNotificationService, HashService);

                // Branch order sets precedence. A selected customer or supplier wins over the
                // one-file-per flags, and those win over the single combined self-billing file.
                // The plain sales file is made only when the payload is not self-billing.
                if (payload.SelfBilling && Customer != null)
                {
                    saftFileName = await saftFile.GenerateSaftPtSelfBillingFile(ValidateFile, Comment, SaftFolder, Customer, org).CaptureContext();
                    await ProcessSaftFile(saftFile, saftFileName).CaptureContext();

                }
                else if (payload.SelfBilling && Supplier != null)
                {
                    saftFileName = await saftFile.GenerateSaftPtSelfBillingFile(ValidateFile, Comment, SaftFolder, Supplier, org).CaptureContext();
                    await ProcessSaftFile(saftFile, saftFileName).CaptureContext();
                }
                else if (payload.SelfBilling && OneFilePerCustomer)
                {
                    // One generator instance writes a file per customer. An early return in
                    // ProcessSaftFile for one customer does not stop the loop.
                    foreach (Customer customer in Customers)
                    {
                        saftFileName = await saftFile.GenerateSaftPtSelfBillingFile(ValidateFile, Comment, SaftFolder, customer, org).CaptureContext();
                        await ProcessSaftFile(saftFile, saftFileName).CaptureContext();
                    }
                }
                else if (payload.SelfBilling && OneFilePerSupplier)
                {
                    foreach (Supplier supplier in Suppliers)
                    {
                        saftFileName = await saftFile.GenerateSaftPtSelfBillingFile(ValidateFile, Comment, SaftFolder, supplier, org).CaptureContext();
                        await ProcessSaftFile(saftFile, saftFileName).CaptureContext();
                    }
                }
                else if (payload.SelfBilling)
                {
                    // Combined self-billing file for the organization, with no customer or
                    // supplier filter.
                    saftFileName = await saftFile.GenerateSaftPtSelfBillingFile(ValidateFile, Comment, SaftFolder, org).CaptureContext();
                    await ProcessSaftFile(saftFile, saftFileName).CaptureContext();
                }
                else
                {
                    // Only this branch opens the folder and shows the resume dialog afterwards.
                    saftFileName = await saftFile.GenerateSaftPtFile(ValidateFile, Comment, SaftFolder, org.TaxID).CaptureContext();
                    await ProcessSaftFile(saftFile, saftFileName, true, true).CaptureContext();
                }
            }
        }

        /// <summary>
        /// Post-processing for one generated file, in this order: validation check, existence
        /// check, email, AT submission or open folder, resume dialog. openFolder and showResume are
        /// true only for the plain sales file.
        /// </summary>
        private async Task ProcessSaftFile(Models.SaftV4.SaftPtFileV1_04_01 saftFile, string saftFileName, bool openFolder = false, bool showResume = false)
        {
            // Validation errors end processing before the existence check, email or AT submission.
            if (!string.IsNullOrWhiteSpace(saftFile.ValidationsErrors.ToString()))
            {
                ShowLoading = false;
                _ = MainWindow.ShowMessageBox(AppResources.Validate, saftFile.ValidationsErrors.ToString(), false, 20d, PackIconMaterialKind.InformationOutline, AlertType.Info);
                return;
            }

            // Checks the path returned by the generator. The later branch checks saftFile.FileName
            // instead.
            if (!File.Exists(saftFileName))
            {
                ShowLoading = false;
                _ = MainWindow.ShowMessageBox(AppResources.Info, AppResources.CannotSaveDocument, false, 20d, PackIconMaterialKind.InformationOutline, AlertType.Info);
                return;
            }

            // A null message from GetMailMessage, caused by bad credentials or no contact, makes
            // SendMail return without sending.
            if (SendEmail && File.Exists(saftFileName))
            {
                EmailConfig mailCredentials = DatabaseRepository.GetMailCredentials();
                Models.MailMessage mailMessage = GetMailMessage(mailCredentials);
                await SendMail(saftFileName, SendBillingResume, mailCredentials, mailMessage).CaptureContext();
            }

            // The indicator is cleared before any dialog opens. The audit data is taken from the
            // generator here so the report commands can use it.
            ShowLoading = false;
            auditFile = saftFile.GetAuditFile();
            string serverResult = null;
            // AT submission needs both the option and an annual license; otherwise the code falls
            // through to opening the folder. serverResult stays null unless this branch runs, and
            // the resume dialog receives that null.
            if (SendAT && (licenseType == LicenseType.InitialAnual || licenseType == LicenseType.MicroAnual))
            {
                ATCredentials atCredentials = DatabaseRepository.GetATCredentials();
                DialogATCredentialsViewModel vm = new DialogATCredentialsViewModel();
                await vm.Init(atCredentials, CacheService.Organization, saftFileName, auditFile).CaptureContext();
                MainWindow.ShowDialog(vm, true);
                // Read right after ShowDialog returns, to pass the AT server's answer on to the
                // resume dialog.
                serverResult = vm.ServerResult;
            }
            else if (File.Exists(saftFile.FileName))
            {
                // Only the plain sales file opens Explorer; self-billing files exist but nothing
                // more is shown for them.
                if (openFolder)
                {
                    FileService.OpenFileInFolder(saftFile.FileName);
                }
            }
            else if (!string.IsNullOrWhiteSpace(saftFile.ValidationsErrors.ToString()))
            {
                _ = MainWindow.ShowMessageBox(AppResources.Info, saftFile.ValidationsErrors.ToString(), false, 20d, PackIconMaterialKind.InformationOutline, AlertType.Info);
            }
            else
            {
                _ = MainWindow.ShowMessageBox(AppResources.Info, AppResources.CannotSaveDocument, false, 20d, PackIconMaterialKind.InformationOutline, AlertType.Info);
            }

            if (auditFile != null & showResume)
            {
                DialogSAFTResumeViewModel vm = new DialogSAFTResumeViewModel();
                vm.Init(auditFile, serverResult);
                MainWindow.ShowDialog(vm, true);
            }
        }

        private Models.MailMessage GetMailMessage(EmailConfig mailCredentials)
        {
            if (!ValidateMailCredentials(mailCredentials))
            {
                // Shown after ValidateMailCredentials has already shown its own specific message.
                _ = MainWindow.ShowMessageBox(AppResources.Email, "A configuração do email não é válida", false, 20d, PackIconMaterialKind.InformationOutline, AlertType.Info);
                return null;
            }

            // Reads the field, which the caller sets just before ProcessSaftFile, so the subject
            // names the file being processed.
            string fileName = Path.GetFileNameWithoutExtension(saftFileName);
            DialogMailMessageViewModel vm = new DialogMailMessageViewModel();
            // The subject is built from the SAFT file name without its extension. The dialog shows
            // as sender the address the mail is sent from (Email), and EmailAccount as reply address.
            vm.Init("SAFT " + fileName, "Ficheiro SAFT de " + CacheService.Organization.Name + " em anexo", mailCredentials.Email, mailCredentials.EmailAccount);
            _ = MainWindow.ShowDialog(vm, true);

            // Returns null when no main contact was chosen; a CC contact is optional.
            if (string.IsNullOrWhiteSpace(vm.SelectContact?.Email))
            {
                return null;
            }

            return new Models.MailMessage()
            {
                Email = vm.SelectContact.Email,
                Name = vm.SelectContact.Name,
                EmailCC = vm.SelectCCContact?.Email,
                NameCC = vm.SelectCCContact?.Name,
                Subject = vm.Subject,
                Message = vm.Message,
                // The dialog already copies a chosen template's text into Message, which is what is sent.
                Template = vm.SelectTemplate
            };
        }

        private async Task SendMail(string saftFileName, bool sendBillingResume, EmailConfig mailCredentials, Models.MailMessage mailMessage)
        {
            try
            {
                // Either value being null means email was cancelled or not configured, so nothing
                // is sent and nothing is logged.
                if (mailMessage == null || mailCredentials == null)
                {
                    return;
                }

                FileInfo fileInfo = new FileInfo(saftFileName);

                using (MemoryStream streamSaft = new MemoryStream())
                {
                    // The file is copied into memory, but the attachments list below passes the
                    // path, not this stream.
                    await fileInfo.OpenRead().CopyToAsync(streamSaft).CaptureContext();

                    byte[] resume = null;
                    // The billing resume is rendered to PDF bytes with no device filter, even when
                    // a device is selected on the page.
                    if (sendBillingResume)
                    {
                        resume = await PrintingService.PrintResume(StartDate, EndDate.EndOfDay(), null, null, false, false, true).CaptureContext();
                    }
                    List<string> attachments = new List<string>() { saftFileName };

                    if (resume != null)
                    {
                        // The PDF is written to the temp folder under a name stamped with the
                        // current time down to the second, so it can be attached as a path next to
                        // the SAFT file.
                        string attachFilePDF = Path.Combine(Path.GetTempPath(), string.Format(System.Globalization.CultureInfo.CurrentCulture, "Resumo_mensal_{0:yyyyMMddHHmmss}.pdf", DateTime.Now));
                        File.WriteAllBytes(attachFilePDF, resume);
                        attachments.Add(attachFilePDF);
                    }

                    try
                    {
                        // When the stored configuration is not valid, the serialized system
                        // default credentials are used instead, after decryption.
                        // ValidateMailCredentials accepts this case earlier.
                        if (!mailCredentials.IsValid())
                        {
                            mailCredentials = System.Text.Json.JsonSerializer.Deserialize<EmailConfig>(mailCredentials.SystemDefaultCredentials);
                            mailCredentials = DatabaseRepository.DecryptEmailConfig(mailCredentials);
                        }

                        string result = await SendMail(mailCredentials, mailMessage, attachments).CaptureContext();

                        // A sent-mail record holding the server result is written only after
                        // SendMail succeeds.
                        DatabaseRepository.InsertEmailSent(new EmailSent()
                        {
                            SentDate = DateTime.Now,
                            To = mailMessage.Email,
                            Message = "Email enviado: documento " + fileInfo.Name + Environment.NewLine + result
                        });

                        _ = MainWindow.ShowMessageBox(AppResources.Email, AppResources.EmailSendOk, false, 20d, PackIconMaterialKind.InformationOutline, AlertType.Info);
                    }
                    catch (Exception ex)
                    {
                        // Errors while sending show the exception text and are not logged. Errors
                        // before sending, such as reading the file or rendering the PDF, reach the
                        // outer handler, which shows a generic error and logs.
                        _ = MainWindow.ShowMessageBox(AppResources.Email, ex.Message, false, 20d, PackIconMaterialKind.InformationOutline, AlertType.Info);
                    }
                }
            }
            catch (Exception ex)
            {
                _ = MainWindow.ShowMessageBox(AppResources.Email, AppResources.EmailSendError, false, 20d, PackIconMaterialKind.InformationOutline, AlertType.Info);
                LoggerService.LogException(ex);
            }
        }

        private Task<string> SendMail(EmailConfig mailCredentials, Models.MailMessage mailMessage, List<string> attachmentsNames)
        {
            // The sender is the configured account's Email and Name. Recipient, CC, subject and
            // body come from the dialog, and attachments are passed as file paths.
            return EmailService.SendEmail(
                            mailCredentials,
                            mailMessage.Subject,
                            mailCredentials.Email,
                            mailCredentials.Name,
                            mailMessage.Email,
                            mailMessage.Name,
                            mailMessage.EmailCC,
                            mailMessage.NameCC,
                            mailMessage.Message,
                            attachmentsNames.ToArray());
        }

        private bool ValidateMailCredentials(EmailConfig mailCredentials)
        {
            if (mailCredentials == null)
            {
                _ = MainWindow.ShowMessageBox(AppResources.Email, AppResources.NoMailCredentialsDefined, false, 20d, PackIconMaterialKind.InformationOutline, AlertType.Info);
                return false;
            }

            // The system default credentials make the config acceptable before the SMTP fields are
            // checked. A config with an empty SmtpHost but a valid SystemDefaultCredentials JSON
            // returns true here.
            if (!mailCredentials.IsValid() &&
                !string.IsNullOrWhiteSpace(mailCredentials.SystemDefaultCredentials) &&
                Newtonsoft.Json.JsonConvert.DeserializeObject<EmailConfig>(mailCredentials.SystemDefaultCredentials).IsValid())
            {
                return true;
            }

            if (string.IsNullOrWhiteSpace(mailCredentials.SmtpHost))
            {
                _ = MainWindow.ShowMessageBox(AppResources.Email, AppResources.NoSmtpHost, false, 20d, PackIconMaterialKind.InformationOutline, AlertType.Info);
                return false;
            }

            // All three fields must be filled; one shared message covers whichever is missing.
            if (string.IsNullOrWhiteSpace(mailCredentials.Email) ||
                string.IsNullOrWhiteSpace(mailCredentials.SmtpUsername) ||
                string.IsNullOrWhiteSpace(mailCredentials.SmtpPassword))
            {
                _ = MainWindow.ShowMessageBox(AppResources.Email, AppResources.MailCredentialsMissingDefinitions, false, 20d, PackIconMaterialKind.InformationOutline, AlertType.Info);
                return false;
            }

            return true;
        }

        #endregion Other Commands

        #region Method Events

        partial void OnStartDateChanged(DateTime value)
        {
            // Reloads the customer list for the new period when the page is in self-billing mode.
            // With a payload customer, this also reselects that customer and so clears any
            // selected supplier.
            InitSelfBilling();
        }

        partial void OnEndDateChanged(DateTime value)
        {
            InitSelfBilling();
        }

        partial void OnCustomerChanged(Customer value)
        {
            // Only a non-null selection clears the other, so setting Supplier to null here runs
            // OnSupplierChanged with null and does nothing, which stops the two handlers from
            // calling each other endlessly.
            if (value != null)
            {
                Supplier = null;
            }
        }

        partial void OnSupplierChanged(Supplier value)
        {
            // Mirrors OnCustomerChanged, so at most one of Customer and Supplier is set, and
            // generation then runs for that single party.
            if (value != null)
            {
                Customer = null;
            }
        }

        #endregion Method Events
    }
}
