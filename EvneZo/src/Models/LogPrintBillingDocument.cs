/*
 * Log record of a billing document print: which device and user printed which document, and when.
 */
namespace EvneZo.Models;

public sealed class LogPrintBillingDocument
{
    public int Id { get; set; }
    public int DeviceId { get; set; }
    public int DocumentId { get; set; }
    public int DocumentDeviceId { get; set; }
    public int UserId { get; set; }
    public DateTime SystemEntryDate { get; set; }
}
