/*
 * Named, per-device mail template text; Name and Template go through the base class SetProperty.
 */
using EvneZo.MVVM;

namespace EvneZo.Models;

public sealed class MailTemplate : NotifyPropertyChanged
{
    public int Id { get; set; }

    public int DeviceId { get; set; }

    private string name;

    public string Name
    {
        get => name;
        set => SetProperty(ref name, value);
    }

    private string template;

    public string Template
    {
        get => template;
        set => SetProperty(ref template, value);
    }
}
