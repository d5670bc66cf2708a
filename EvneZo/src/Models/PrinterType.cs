/*
 * Printer kinds: roll paper as 1 and label as 2.
 */
namespace EvneZo.Models
{
    public enum PrinterType
    {
        Roll = 1,
        Label = 2
    }
}
