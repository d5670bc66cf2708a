/*
 * A postal code record with country, district and county ids, optional navigation objects, and
 * parsing from one semicolon-separated line.
 */
using EvneZo.Interfaces;
using EvneZo.Models;

namespace EvneZo.Models
{
    public sealed class ZipCode : ILocalFileModel<ZipCode>
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public string ZipCodeExtension { get; set; }
        public string ZipCodeDesignation { get; set; }
        public string DetailAddress { get; set; }
        public int CountryId { get; set; }
        public int DistrictId { get; set; }
        public int CountyId { get; set; }
        public Country Country { get; set; }
        public County County { get; set; }
        public District District { get; set; }

        /// <summary>
        /// Returns a new instance and leaves this one unchanged. Cells are split on every ';' with
        /// no quote handling, and the nine cells are read in order. int.Parse throws on a
        /// non-numeric id, and Country, County and District stay null.
        /// </summary>
        public ZipCode ParseModel(string modelLine)
        {
            var zipCode = new ZipCode();
            var cells = modelLine.Split(char.Parse(";"));
            zipCode.Id = int.Parse(cells[0]);
            zipCode.Name = cells[1];
            zipCode.Code = cells[2];
            zipCode.ZipCodeExtension = cells[3];
            zipCode.ZipCodeDesignation = cells[4];
            zipCode.DetailAddress = cells[5];
            zipCode.CountryId = int.Parse(cells[6]);
            zipCode.DistrictId = int.Parse(cells[7]);
            zipCode.CountyId = int.Parse(cells[8]);
            return zipCode;
        }
    }
}
