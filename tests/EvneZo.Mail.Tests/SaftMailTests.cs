/*
 * One end-to-end test mails a SAF-T file through a local mail server started for it, then checks
 * how a refused login is handled. The server runs as a child process on three free ports, with
 * authentication required and one user. The test waits for the server's IMAP port, stores mail
 * credentials and a single contact, and generates the file with e-mail sending on. The message is
 * read back over IMAP to check its sender, recipient and attachment. After that, a wrong password
 * must bring an error box and leave the inbox at one message.
 */
using System.Diagnostics;
using System.Net.Sockets;
using Dapper;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Resources.Strings;
using EvneZo.ViewDialogModels;
using EvneZo.ViewModels;
using MailKit;
using MailKit.Net.Imap;
using Microsoft.Data.Sqlite;
using Xunit;

namespace EvneZo.App.Tests;

public sealed class SaftMailTests
{
    // The user's HOME before App moves it: there the tool restore put smtp4dev.
    private static string userHome;

    /// <summary>
    /// A module initializer runs when the assembly loads, before any test, so the HOME read here
    /// comes before App changes it.
    /// </summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void KeepUserHome() => userHome = Environment.GetEnvironmentVariable("HOME");

    [Fact]
    public async Task Saft_file_is_mailed_as_attachment_from_the_shown_sender_and_a_refused_login_is_shown_and_sends_nothing()
    {
        var app = App.Instance;
        var db = App.Resolve<IDatabaseRepository>();
        Assert.Equal(string.Empty, await db.InitDatabaseTrainingModeAsync("demo:loja@pos-demo.example"));
        int smtp = Stub.FreePort(), imap = Stub.FreePort(), web = Stub.FreePort();
        string data = Directory.CreateTempSubdirectory("smtp4dev").FullName;
        // smtp4dev (tool manifest at the repository root) as the mail server; it requires AUTH as EmailService always logs in.
        var start = new ProcessStartInfo("dotnet") { WorkingDirectory = Stub.RepositoryRoot, RedirectStandardOutput = true, RedirectStandardError = true };
        // The command line is split on spaces, so no argument may contain one, the temp folder
        // path included.
        foreach (var a in $"tool run smtp4dev -- --baseappdatapath={data} --installpath={data} --nousersettings --db= --bindaddress=127.0.0.1 --disableipv6 --smtpport={smtp} --imapport={imap} --pop3port= --urls=http://127.0.0.1:{web} --authenticationrequired --smtpallowanycredentials- --user=saft=secret --SmtpAuthTypesNotSecure=PLAIN,LOGIN".Split(' '))
            start.ArgumentList.Add(a);
        start.Environment["HOME"] = userHome;
        using var server = Process.Start(start)!;
        // Handlers that drop each line, with asynchronous reading started below, keep the
        // redirected output and error pipes drained so the server never blocks on a full pipe.
        server.OutputDataReceived += (_, _) => { };
        server.ErrorDataReceived += (_, _) => { };
        server.BeginOutputReadLine();
        server.BeginErrorReadLine();
        try
        {
            for (var until = DateTime.Now.AddSeconds(60); ;)
            {
                // Each try opens a TCP connection to the IMAP port. The filter swallows the
                // failure only before the 60-second limit and while the server is alive; otherwise
                // the SocketException ends the test.
                try { using var c = new TcpClient(); await c.ConnectAsync("127.0.0.1", imap); break; }
                catch (SocketException) when (DateTime.Now < until && !server.HasExited) { await Task.Delay(250); }
            }

            // Mail settings as the credentials dialog saves them, encrypted with the device's key.
            var credentials = db.GetMailCredentials() ?? new EmailConfig();
            credentials.Name = "Loja Demo"; credentials.Email = "loja@pos-demo.example"; credentials.SmtpHost = "127.0.0.1"; credentials.SmtpPort = smtp;
            credentials.SmtpUsername = "saft"; credentials.SmtpPassword = "secret"; credentials.UseSSL = false; credentials.StartTls = false;
            db.UpdateMailCredentials(credentials);
            // With Pooling=False the connection closes the database file when disposed, and the
            // raw column must not hold the plain password.
            using (var stored = new SqliteConnection($"Data Source={new LocalSettings().DatabaseFolderTrainingMode};Pooling=False"))
                Assert.NotEqual("secret", stored.ExecuteScalar<string>("SELECT SmtpPassword FROM EmailConfig;"));
            db.UpdateMailContacts(new[] { new MailContacts { Name = "Contabilista", Email = "contas@gabinete.example" } });

            string saft = Directory.CreateTempSubdirectory("saft").FullName;
            App.SaveDevice(d => d.SaftFolder = saft);
            await App.SignInAsync();

            DialogMailMessageViewModel dialog = null;
            // Every dialog is answered true, and the mail dialog is also kept so its From address
            // can be checked against the received message.
            app.Shell.Answers["ShowDialog"] = a =>
            {
                // The user keeps the only contact as recipient and sends.
                if (a[0] is DialogMailMessageViewModel mail) { dialog = mail; mail.SaveDialogCommand.Execute(null); }
                return true;
            };
            var page = new SaftPageViewModel();
            page.OnInit(null);
            // The demo organization has no address, which the SAF-T schema requires: the user unticks validation.
            page.ValidateFile = false; page.SendEmail = true; page.SendBillingResume = false; page.SendAT = false;
            await page.GenerateSaftCommand.ExecuteAsync(null);

            // The texts of all message boxes are joined into the failure message, so a failed send
            // shows what was reported.
            var boxes = app.Shell.Calls.Where(c => c.Method == "ShowMessageBox").Select(c => (string)c.Args[1]).ToList();
            Assert.True(boxes.Contains(AppResources.EmailSendOk), string.Join("\n", boxes));
            string file = Directory.GetFiles(saft, "*.xml").Single();
            using var client = new ImapClient();
            await client.ConnectAsync("127.0.0.1", imap, MailKit.Security.SecureSocketOptions.None);
            await client.AuthenticateAsync("saft", "secret");
            await client.Inbox.OpenAsync(FolderAccess.ReadOnly);
            // Count - 1 is the newest message.
            var message = await client.Inbox.GetMessageAsync(client.Inbox.Count - 1);
            Assert.Equal(dialog.From, message.From.Mailboxes.Single().Address);
            Assert.Equal("contas@gabinete.example", message.To.Mailboxes.Single().Address);
            var part = Assert.IsAssignableFrom<MimeKit.MimePart>(message.Attachments.Single());
            Assert.Equal(Path.GetFileName(file), part.FileName);
            using var content = new MemoryStream();
            await part.Content.DecodeToAsync(content);
            // A text attachment travels with CRLF line ends.
            Assert.Equal(File.ReadAllBytes(file).Where(b => b != 13), content.ToArray().Where(b => b != 13));

            // A wrong password: the server's refusal is shown and nothing reaches the inbox.
            credentials = db.GetMailCredentials();
            credentials.SmtpPassword = "errada";
            db.UpdateMailCredentials(credentials);
            app.Shell.Calls.Clear();
            await page.GenerateSaftCommand.ExecuteAsync(null);
            // Single requires exactly one box titled with the Email resource.
            string shown = app.Shell.Calls.Where(c => c.Method == "ShowMessageBox" && (string)c.Args[0] == AppResources.Email).Select(c => (string)c.Args[1]).Single();
            // 535 is the SMTP reply code for failed authentication.
            Assert.Contains("535", shown);
            await client.Inbox.CloseAsync();
            // Closing and reopening the folder refreshes its count, and one means only the first
            // message arrived.
            await client.Inbox.OpenAsync(FolderAccess.ReadOnly);
            Assert.Equal(1, client.Inbox.Count);
        }
        finally
        {
            app.Shell.Answers.Remove("ShowDialog");
            // The server is killed with its whole process tree, even when the test fails, and then
            // waited for.
            server.Kill(entireProcessTree: true);
            server.WaitForExit();
        }
    }
}
