/*
 * Coin machine models numbered 1 and 2, leaving zero unassigned.
 */
namespace EvneZo.Models
{
    public enum CoinerMachineType
    {
        Cashlogy = 1,
        Alice = 2
    }
}
