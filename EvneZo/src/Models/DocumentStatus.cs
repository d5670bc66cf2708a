/*
 * Document states numbered 1 to 7. Zero matches no state.
 */
namespace EvneZo.Models
{
    public enum DocumentStatus
    {
        Normal = 1,
        Canceled = 2,
        Preparing = 3,
        Review = 4,
        Adjudicated = 5,
        Billed = 6,
        Archive = 7,
    }
}
