/*
 * Turns one line of counties.csv into a County; ParseModel reads nothing from the instance it is
 * called on and returns a new one.
 */
using EvneZo.Interfaces;

namespace EvneZo.Models
{
    public sealed class County : ILocalFileModel<County>
    {
        public int Id { get; set; }
        public int DistrictId { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Builds a new instance from a line of counties.csv: id;name;districtId.
        /// </summary>
        public County ParseModel(string modelLine)
        {
            // Cells are read by position, so a line with fewer than three cells or a non-numeric
            // id throws.
            var cells = modelLine.Split(';');
            return new County
            {
                Id = int.Parse(cells[0]),
                Name = cells[1],
                DistrictId = int.Parse(cells[2]),
            };
        }
    }
}
