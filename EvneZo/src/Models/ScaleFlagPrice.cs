/*
 * Price basis that SendItem passes to the scale: per kilogram or per 100 grams.
 */
namespace EvneZo.Models
{
    public enum ScaleFlagPrice
    {
        
        PRICE_KG = 0,
        PRICE_100G = 1
    }
}
