/*
 * Scale connection states numbered 1 to 3. Zero is no state.
 */
namespace EvneZo.Models
{
    public enum ScaleStatus
    {
        Ok = 1,
        Error = 2,
        Disconected = 3
    }
}
