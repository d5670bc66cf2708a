/*
 * Log record of a print job for a document header, with organization, optional device and a
 * nullable success flag.
 */
namespace EvneZo.Models;

public sealed class PrintingManagerLog
{
    public int Id { get; set; }
    public int? DeviceId { get; set; }
    public string UserId { get; set; }
    public int OrganizationId { get; set; }
    public int DocumentHeaderId { get; set; }
    public int DocumentHeaderDeviceId { get; set; }
    public bool? PrintingOk { get; set; }
}
