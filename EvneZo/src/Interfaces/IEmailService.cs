/*
 * Declares email sending: TestEmailAsync takes only an EmailConfig, and SendEmail takes sender,
 * recipient and copy addresses, a message and attachments and returns a string.
 */
using EvneZo.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvneZo.Interfaces
{
    public interface IEmailService
    {
        Task TestEmailAsync(EmailConfig credentials);
        Task<string> SendEmail(EmailConfig credentials, string subject, string from, string fromName, string to, string toName, string cc, string ccName, string emaiMessage, IEnumerable<string> attachments);
    }
}
