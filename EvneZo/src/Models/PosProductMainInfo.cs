/*
 * Main product detail for POS items: price as 0 or name as 1.
 */
namespace EvneZo.Models
{
    public enum PosProductMainInfo
    {
      PRICE,
      NAME
    }
}
