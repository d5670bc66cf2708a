/*
 * Product navigation mode, external or internal, valued 0 and 1.
 */
namespace EvneZo.Models
{
    public enum ProductNavigationInfo
    {
      EXTERNAL,
      INTERNAL 
    }
}
