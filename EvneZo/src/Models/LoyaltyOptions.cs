/*
 * Per-device loyalty points and discount settings. Among the settings, only RoundPointDecimals and
 * DiscountValue start at zero.
 */
namespace EvneZo.Models;

public sealed class LoyaltyOptions
{
    public int Id { get; set; }

    public int DeviceId { get; set; }

    public decimal PointsRacio { get; set; } = 1;

    public decimal PointsRacioBirthDate { get; set; } = 2;

    public int BirthDateRacioDaysBefore { get; set; } = 2;

    public int BirthDateRacioDaysAfter { get; set; } = 2;

    public int ValidPointsInMonths { get; set; } = 12;

    public int RoundPointDecimals { get; set; }

    public decimal DiscountPercent { get; set; } = 10;

    public decimal MinPointsToAllowDiscount { get; set; } = 100;

    public decimal DiscountInMultiplesOf { get; set; } = 100;

    /// <summary>
    /// Has no initializer, unlike DiscountPercent's 10, so it stays 0 until set.
    /// </summary>
    public decimal DiscountValue { get; set; }

    public decimal MaxDiscount { get; set; } = 50;
}
