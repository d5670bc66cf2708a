/*
 * Report paper formats A4, A5 and roll, numbered 1 to 3.
 */
namespace EvneZo.Models
{
    public enum ReportPaperSizes
    {
        A4 = 1,
        A5 = 2,
        Roll = 3
    }
}
