/*
 * Holds a single flag for filtering the table view to tables that are not free.
 */
namespace EvneZo.Models
{
    public sealed class PosTableViewAction
    {
        public bool FilterTableNotFree { get; set; }
    }
}
