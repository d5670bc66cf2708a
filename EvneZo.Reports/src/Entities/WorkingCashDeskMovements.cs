/*
 * Holds one cash desk movement, with description, type and quantity as strings.
 */
namespace EvneZo.Reports.Entities
{
    public sealed class WorkingCashDeskMovements 
    {

        public string Description { get; set; }
        public string MovementType { get; set; }
        public string Quantity { get; set; }
    }
}
