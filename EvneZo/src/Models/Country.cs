using EvneZo.Interfaces;

namespace EvneZo.Models
{
    public sealed class Country : ILocalFileModel<Country>
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string NamePT { get; set; }

        /// <summary>
        /// Builds a new instance from a line of countries.csv: id;name;code;namePT (id first and
        /// name second, as in zipcodes.csv).
        /// </summary>
        public Country ParseModel(string modelLine)
        {
            var cells = modelLine.Split(';');
            return new Country
            {
                Id = int.Parse(cells[0]),
                Name = cells[1],
                Code = cells[2],
                NamePT = cells[3],
            };
        }
    }
}
