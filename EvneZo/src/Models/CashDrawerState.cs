/*
 * States returned by GetCashdrawerState, with INVALID besides open and closed.
 */
namespace EvneZo.Models
{
    public enum CashDrawerState
    {
        OPEN,
        CLOSED,
        INVALID
    }
}
