/*
 * Turns one line of districts.csv into a District linked to its country by CountryId; ParseModel
 * returns a new instance and leaves its own untouched.
 */
using EvneZo.Interfaces;

namespace EvneZo.Models
{
    public sealed class District : ILocalFileModel<District>
    {
        public int Id { get; set; }
        public int CountryId { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Builds a new instance from a line of districts.csv: id;name;countryId.
        /// </summary>
        public District ParseModel(string modelLine)
        {
            // Split keeps empty cells, so "1;;2" gives Id 1, an empty Name and CountryId 2.
            var cells = modelLine.Split(';');
            return new District
            {
                Id = int.Parse(cells[0]),
                Name = cells[1],
                CountryId = int.Parse(cells[2]),
            };
        }
    }
}
