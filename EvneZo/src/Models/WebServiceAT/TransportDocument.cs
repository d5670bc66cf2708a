using Newtonsoft.Json;
using EvneZo.Converters;
using System;

namespace EvneZo.Models.WebServiceAT
{
    /// <summary>
    /// Transport guide payload; null optional fields are left out of the JSON instead of being sent
    /// as null.
    /// </summary>
    public sealed class TransportDocument
    {
        //Number of AT account and Tax Identification Number.
        [JsonProperty(PropertyName = "taxRegistrationNumber")]
        public int TaxRegistrationNumber { get; set; }
        [JsonProperty(PropertyName = "companyName")]
        public string CompanyName { get; set; }
        //Alphanumeric characters describing the guide of transport.
        [JsonProperty(PropertyName = "documentNumber")]
        public string DocumentNumber { get; set; }
        //Alphanumeric characters describing the ATCUD (identifier/protocolo).
        [JsonProperty(PropertyName = "aTCUD")]
        public string ATCUD { get; set; }
        //DocTypeCodeID
        [JsonProperty(PropertyName = "aTDocCodeID")]
        public string ATDocCodeID { get; set; }
        //State of transport guide.
        [JsonProperty(PropertyName = "movementStatus")]
        public string MovementStatus { get; set; }
        //Data of transport guide.
        [JsonProperty(PropertyName = "movementDate")]
        [JsonConverter(typeof(JsonCustomDateConverter))]
        public DateTime MovementDate { get; set; }
        //Document Code (WorkType)
        [JsonProperty(PropertyName = "movementType")]
        public string MovementType { get; set; }
        //Is mandatory if someone purchased the goods or service, is the NIF of the taxpayer who purchased the goods or service.
        [JsonProperty(PropertyName = "customerTaxID", NullValueHandling = NullValueHandling.Ignore)]
        public string CustomerTaxID { get; set; }
        //Is mandatory if goods are transferred to one taxable person to another taxable person (e.g. the transaction code "GA").
        [JsonProperty(PropertyName = "supplierTaxID", NullValueHandling = NullValueHandling.Ignore)]
        public string SupplierTaxID { get; set; }
        /// <summary>
        /// Always written, so a null name goes out as JSON null.
        /// </summary>
        [JsonProperty(PropertyName = "customerName")]
        public string CustomerName { get; set; }
        //The movement end time, if the movementStatus is Estado A (anulado) this time should have at least 15 minutes more than the time when the transport document was issued.
        [JsonProperty(PropertyName = "movementEndTime", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(JsonCustomDateTimeConverter))]
        public DateTime? MovementEndTime { get; set; }
        //Time the movement took effect.
        [JsonProperty(PropertyName = "movementStartTime")]
        [JsonConverter(typeof(JsonCustomDateTimeConverter))]
        public DateTime MovementStartTime { get; set; }
        /// <summary>
        /// Omitted when null.
        /// </summary>
        [JsonProperty(PropertyName = "vehicleID", NullValueHandling = NullValueHandling.Ignore)]
        public string VehicleID { get; set; }
        //This is the original address of the movement of the goods. Companies with several warehouses must inform the original movement address where the movement has started in this element
        //at company level, even if the issuing computer system is at national level and has several locations.
        [JsonProperty(PropertyName = "companyAddress")]
        public TransporteAddress CompanyAddress { get; set; }
        //Mandatory if movementStatus equals Estado F, the customer address is the address of the exact location where the goods are delivered.
        [JsonProperty(PropertyName = "customerAddress", NullValueHandling = NullValueHandling.Ignore)]
        public TransporteAddress CustomerAddress { get; set; }
        //Mandatory if movementStatus equals Estado T, the destiny address is the address of the exact location where the goods are delivered.
        [JsonProperty(PropertyName = "addressTo", NullValueHandling = NullValueHandling.Ignore)]
        public TransporteAddress AddressTo { get; set; }
        //Mandatory if movementStatus equals Estado T, the source address is the address of the exact location where the goods are coming from.
        [JsonProperty(PropertyName = "addressFrom")]
        public TransporteAddress AddressFrom { get; set; }
        //Every item on transport document is represented as a line.
        [JsonProperty(PropertyName = "line")]
        public TransporteDocumentLine[] Lines { get; set; }
    }

    /// <summary>
    /// The JSON name "addressdetail" is all lower case, unlike the other fields.
    /// </summary>
    public sealed class TransporteAddress
    {
        //Alphanumeric characters, free text describing the address detail.
        [JsonProperty(PropertyName = "addressdetail")]
        public string AddressDetail { get; set; }
        //Alphanumeric characters, free text describing the city.
        [JsonProperty(PropertyName = "city")]
        public string City { get; set; }
        //Alphanumeric characters describing the postal code.
        [JsonProperty(PropertyName = "postalCode")]
        public string PostalCode { get; set; }
        //Code indicating the country.
        [JsonProperty(PropertyName = "country")]
        public string Country { get; set; }
    }
    /// <summary>
    /// Quantity and price go out as decimals exactly as set.
    /// </summary>
    public sealed class TransporteDocumentLine
    {
        [JsonProperty(PropertyName = "productDescription")]
        public string ProductDescription { get; set; }
        [JsonProperty(PropertyName = "quantity")]
        public decimal Quantity { get; set; }
        [JsonProperty(PropertyName = "unitOfMeasure")]
        public string UnitOfMeasure { get; set; }
        [JsonProperty(PropertyName = "unitPrice")]
        public decimal UnitPrice { get; set; }
    }
}
