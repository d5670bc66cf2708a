/*
 * Severity levels for alerts, with implicit values starting at zero.
 */
namespace EvneZo.Models
{
    public enum AlertType
    {
        Warning,
        Error,
        Info
    }
}
