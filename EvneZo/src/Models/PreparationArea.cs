/*
 * Describes a preparation area with its roll printer, by id and as an object, plus active and
 * double-width and double-height print flags.
 */
namespace EvneZo.Models
{
    public sealed class PreparationArea
    {
        public int Id { get; set; }

        public int DeviceId { get; set; }

        public string Name { get; set; }

        public int RollPrinterId { get; set; }

        public bool IsActive { get; set; }

        public bool PrintDoubleWidth { get; set; }

        public bool PrintDoubleHeight { get; set; }

        public RollPrinter RollPrinter { get; set; }

        /// <summary>
        /// Returns Name, so the area shows by its name wherever it is turned into text.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
