using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using EvneZo.Models;
using EvneZo.Models.SaftV4;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Asks for the tax authority (AT) password, keeps it and the submission command when asked
    /// to, and, when a generated SAF-T file is given, submits it by running the command; the
    /// command's output is the ServerResult shown in the SAF-T summary. Opened without a file it
    /// only edits the stored credentials.
    /// </summary>
    public sealed class DialogATCredentialsViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// The AT's command-line submission client. {user}, {password}, {year}, {month} and {file}
        /// are replaced in each argument.
        /// </summary>
        public const string DefaultCommandTemplate = "java -jar FACTEMICLI.jar -n {user} -p {password} -a {year} -m {month} -op enviar -i {file}";

        private ATCredentials credentials;
        private AuditFile auditFile;
        private string username;
        private string password;
        private bool savePassword;
        private string commandTemplate;
        private string message;
        private bool isLoading;

        public string SaftFileName { get; private set; }

        /// <summary>
        /// What the submission printed, or null when nothing was submitted.
        /// </summary>
        public string ServerResult { get; private set; }

        /// <summary>
        /// True when a generated file is there to submit.
        /// </summary>
        public bool CanSubmit => auditFile != null && File.Exists(SaftFileName);

        public string Username { get => username; set => SetProperty(ref username, value); }
        public string Password { get => password; set => SetProperty(ref password, value); }
        public bool SavePassword { get => savePassword; set => SetProperty(ref savePassword, value); }
        public string CommandTemplate { get => commandTemplate; set => SetProperty(ref commandTemplate, value); }
        public string Message { get => message; set => SetProperty(ref message, value); }
        public bool IsLoading { get => isLoading; set => SetProperty(ref isLoading, value); }

        /// <summary>
        /// The user is the AT user of the fiscal communication settings, or else the organisation's
        /// tax number.
        /// </summary>
        public async Task Init(ATCredentials credentials, Organization organization, string saftFileName, AuditFile auditFile = null)
        {
            this.credentials = credentials ?? new ATCredentials();
            this.auditFile = auditFile;
            SaftFileName = saftFileName;
            ServerResult = null;
            Message = null;

            var fiscal = await DatabaseRepository.GetFiscalComunicationAsync();
            Username = !string.IsNullOrWhiteSpace(fiscal?.UserID) ? fiscal.UserID : organization?.TaxID;
            Password = this.credentials.Password;
            SavePassword = this.credentials.SavePassword;
            CommandTemplate = string.IsNullOrWhiteSpace(this.credentials.CommandTemplate) ? DefaultCommandTemplate : this.credentials.CommandTemplate;
            OnPropertyChanged(nameof(CanSubmit));
        }

        /// <summary>
        /// Splits the template into arguments (double quotes group words) and then replaces the
        /// placeholders in each, so a value with spaces stays one argument.
        /// </summary>
        public static List<string> BuildCommand(string template, string user, string password, DateTime period, string file)
        {
            var arguments = new List<string>();
            var current = new StringBuilder();
            bool quoted = false, pending = false;
            foreach (var c in template ?? string.Empty)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                    pending = true;
                }
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (pending)
                        arguments.Add(current.ToString());
                    current.Clear();
                    pending = false;
                }
                else
                {
                    current.Append(c);
                    pending = true;
                }
            }
            if (pending)
                arguments.Add(current.ToString());

            for (int i = 0; i < arguments.Count; i++)
            {
                arguments[i] = arguments[i]
                    .Replace("{user}", user ?? string.Empty)
                    .Replace("{password}", password ?? string.Empty)
                    .Replace("{year}", period.Year.ToString("0000"))
                    .Replace("{month}", period.Month.ToString("00"))
                    .Replace("{file}", file ?? string.Empty);
            }
            return arguments;
        }

        protected override async Task OnSaveDialogAsync()
        {
            if (string.IsNullOrWhiteSpace(Username) || string.IsNullOrEmpty(Password))
            {
                Message = AppResources.NoPassword;
                return;
            }

            // The password is kept only when asked to; the command template always is.
            credentials.SavePassword = SavePassword;
            credentials.Password = SavePassword ? Password : null;
            credentials.CommandTemplate = CommandTemplate;
            DatabaseRepository.UpdateATCredentials(credentials);

            if (CanSubmit)
            {
                IsLoading = true;
                ServerResult = await SubmitAsync(BuildCommand(CommandTemplate, Username.Trim(), Password, auditFile.Header?.StartDate ?? DateTime.Today, SaftFileName));
                IsLoading = false;
            }
            await base.OnSaveDialogAsync();
        }

        /// <summary>
        /// Runs the command (at most five minutes) and returns its output and errors; a command
        /// that cannot be started returns the reason.
        /// </summary>
        private async Task<string> SubmitAsync(List<string> command)
        {
            if (command.Count == 0)
                return AppResources.CannotConnectServerAT;

            var startInfo = new ProcessStartInfo(command[0])
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true,
                WorkingDirectory = AppContext.BaseDirectory
            };
            for (int i = 1; i < command.Count; i++)
                startInfo.ArgumentList.Add(command[i]);

            try
            {
                using var process = Process.Start(startInfo);
                var output = process.StandardOutput.ReadToEndAsync();
                var errors = process.StandardError.ReadToEndAsync();
                using var timeout = new CancellationTokenSource(TimeSpan.FromMinutes(5));
                try
                {
                    await process.WaitForExitAsync(timeout.Token);
                }
                catch (OperationCanceledException)
                {
                    process.Kill(true);
                    return AppResources.CannotConnectServerAT;
                }
                return ((await output) + Environment.NewLine + (await errors)).Trim();
            }
            catch (Exception ex)
            {
                LoggerService.LogException(ex);
                return AppResources.CannotConnectServerAT + Environment.NewLine + ex.Message;
            }
        }
    }
}
