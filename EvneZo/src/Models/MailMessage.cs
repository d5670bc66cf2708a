namespace EvneZo.Models;

/// <summary>
/// Represents a message to send by mail.
/// </summary>
public sealed class MailMessage
{
    /// <summary>
    /// Gets or sets the email.
    /// </summary>
    /// <value>
    /// The email.
    /// </value>
    public string Email { get; set; }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value>
    /// The name.
    /// </value>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the email CC.
    /// </summary>
    /// <value>
    /// The email CC.
    /// </value>
    public string EmailCC { get; set; }

    /// <summary>
    /// Gets or sets the name cc.
    /// </summary>
    /// <value>
    /// The name cc.
    /// </value>
    public string NameCC { get; set; }

    /// <summary>
    /// Gets or sets the subject.
    /// </summary>
    /// <value>
    /// The subject.
    /// </value>
    public string Subject { get; set; }

    /// <summary>
    /// Gets or sets the message.
    /// </summary>
    /// <value>
    /// The message.
    /// </value>
    public string Message { get; set; }

    /// <summary>
    /// Gets or sets the template.
    /// </summary>
    /// <value>
    /// The template.
    /// </value>
    public string Template { get; set; }
}
