/*
 * Scale communication protocols with explicit, non-sequential values. NONE is zero.
 */
namespace EvneZo.Models
{
    public enum ScaleProtocol
    {
        NONE = 0,
        DELTA = 8,
        TISA = 4,
        ZA182 = 5,
        DIBAL = 100
    }
}
