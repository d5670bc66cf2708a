using MailKit;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;
using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvneZo.Services;

/// <summary>
/// Client email service
/// </summary>
public sealed class EmailService : IEmailService
{
    /// <summary>
    /// Sends a test email to check the email settings are correct
    /// </summary>
    /// <param name="credentials">The email credentials</param>
    public async Task TestEmailAsync(EmailConfig credentials)
    {
        // Get a smtp client to send our message
        using var smtp = new SmtpClient();

        // SSL Encryption
        if (credentials.UseSSL)
            await smtp.ConnectAsync(credentials.SmtpHost, credentials.SmtpPort, credentials.UseSSL).DiscardContext();
        else
        // TLS Encryption
        if (credentials.StartTls)
            await smtp.ConnectAsync(credentials.SmtpHost, credentials.SmtpPort, SecureSocketOptions.StartTls).DiscardContext();
        else
            await smtp.ConnectAsync(credentials.SmtpHost, credentials.SmtpPort, SecureSocketOptions.Auto).DiscardContext();

        // Authenticate
        await smtp.AuthenticateAsync(credentials.SmtpUsername, credentials.SmtpPassword).DiscardContext();

        // Disconnect from the server
        await smtp.DisconnectAsync(true).DiscardContext();
    }

    /// <summary>
    /// Sends an email
    /// </summary>
    /// <param name="credentials">The email credentials</param>
    /// <param name="subject">The email subject</param>
    /// <param name="from">The from address</param>
    /// <param name="fromName">Name of the sending user</param>
    /// <param name="to">The recepient's email address</param>
    /// <param name="toName">Name of the receiving user</param>
    /// <param name="cc">CC email</param>
    /// <param name="ccName">CC name</param>
    /// <param name="emaiMessage">The message</param>
    /// <param name="attachments">An optional enumerable set of strings specifying attachments to be sent with the email</param>
    /// <returns>Server response</returns>
    public async Task<string> SendEmail(EmailConfig credentials,
        string subject,
        string from,
        string fromName,
        string to,
        string toName,
        string cc,
        string ccName,
        string emaiMessage,
        IEnumerable<string> attachments)
    {
        // Message composition
        using var message = new MimeMessage();
        // From and To are always added, so both addresses must be present.
        message.From.Add(new MailboxAddress(fromName, from));
        message.To.Add(new MailboxAddress(toName, to));
        // CC is added only when both the address and the name are filled in. An address given
        // without a name is silently dropped.
        if (!string.IsNullOrWhiteSpace(cc) && !string.IsNullOrWhiteSpace(ccName))
            message.Cc.Add(new MailboxAddress(ccName, cc));
        message.Subject = subject;

        // Body of the email
        BodyBuilder bodyBuilder = new()
        {
            TextBody = emaiMessage,
            HtmlBody = "<p>" + emaiMessage + "</p>"
        };

        // If there are any attachments attach them
        if (attachments is not null && attachments.Any())
        {
            // Each entry is a file path that MimeKit reads here. A missing file throws before the
            // SMTP connection is opened, so nothing is sent.
            foreach (var attachment in attachments)
                await bodyBuilder.Attachments.AddAsync(attachment).DiscardContext();
        }

        // Set the message body
        message.Body = bodyBuilder.ToMessageBody();

        // Get a smtp client to send our message
        using var smtp = new SmtpClient();

        // SSL Encryption
        if (credentials.UseSSL)
            await smtp.ConnectAsync(credentials.SmtpHost, credentials.SmtpPort, credentials.UseSSL).DiscardContext();
        else
        // TLS Encryption
        if (credentials.StartTls)
            await smtp.ConnectAsync(credentials.SmtpHost, credentials.SmtpPort, SecureSocketOptions.StartTls).DiscardContext();
        else
            await smtp.ConnectAsync(credentials.SmtpHost, credentials.SmtpPort, SecureSocketOptions.Auto).DiscardContext();

        // Authenticate
        await smtp.AuthenticateAsync(credentials.SmtpUsername, credentials.SmtpPassword).DiscardContext();

        // Send email and return the result
        var response = await smtp.SendAsync(message).DiscardContext();

        // Disconnect from the server
        await smtp.DisconnectAsync(true).DiscardContext();

        // This is the text the SMTP server returned on accepting the message. It is returned after
        // disconnecting. If connecting, authenticating or sending fails, the exception propagates
        // and no response is returned.
        return response;
    }
}
