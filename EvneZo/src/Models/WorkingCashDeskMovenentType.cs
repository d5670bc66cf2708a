/*
 * Cash desk movement direction with Out as 0 and In as 1, matching Direction's numbering.
 */
namespace EvneZo.Models
{
    public enum WorkingCashDeskMovenentType
    {
        Out,
        In
    }
}
