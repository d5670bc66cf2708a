/*
 * Bindable mail contact holding a name and an email.
 */
using EvneZo.MVVM;

namespace EvneZo.Models;

public sealed class MailContacts : NotifyPropertyChanged
{
    public int Id { get; set; }

    public int DeviceId { get; set; }

    private string name;

    public string Name
    {
        get => name;
        set => SetProperty(ref name, value);
    }

    private string email;

    public string Email
    {
        get => email;
        set => SetProperty(ref email, value);
    }

    public override string ToString()
    {
        // Formats the name followed by the email in angle brackets; a null part concatenates as
        // empty, so a blank contact gives " <>".
        return Name + " <" + Email + ">";
    }
}
