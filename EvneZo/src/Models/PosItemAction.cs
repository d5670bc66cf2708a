/*
 * Actions for POS items, where NONE is zero and therefore the default value.
 */
namespace EvneZo.Models
{
    public enum PosItemAction
    {
        NONE,
        EXIT,
        NAV_RIGHT,
        NAV_LEFT,
        PLUS_PRODUCT,
        PLUS_CATEGORY,
        PLUS_SUBCATEGORY,
       
        PLUS
    }
}
