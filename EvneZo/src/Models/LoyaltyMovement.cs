/*
 * One points movement of a loyalty customer, tied to a document by id and device id, with amount,
 * points, running balance and preformatted text.
 */
namespace EvneZo.Models;

public sealed class LoyaltyMovement
{
    public int Id { get; set; }

    public int DeviceId { get; set; }

    public int CustomerId { get; set; }

    public int CustomerDeviceId { get; set; }

    public int DocumentId { get; set; }

    public int DocumentDeviceId { get; set; }

    public DateTime DateOfMovement { get; set; }

    public decimal Total { get; set; }

    public decimal Points { get; set; }

    public decimal Balance { get; set; }

    public string InvoiceNumber { get; set; }

    public string Description { get; set; }

    /// <summary>
    /// The three string fields are not derived from Total, Points or Balance here.
    /// </summary>
    public string TotalString { get; set; }

    public string PointsString { get; set; }

    public string BalanceString { get; set; }
}
