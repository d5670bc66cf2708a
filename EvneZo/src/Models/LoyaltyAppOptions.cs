/*
 * Per-device loyalty app settings: a warning on empty documents and a document prefix.
 */
using EvneZo.MVVM;

namespace EvneZo.Models;

public sealed class LoyaltyAppOptions : NotifyPropertyChanged
{
    public int Id { get; set; }

    public int DeviceId { get; set; }

    public bool ShowWarningIfDocumentEmpty { get; set; }

    public string DocumentPrefix { get; set; }
}
