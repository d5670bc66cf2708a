/*
 * Holds name and value add-ons, each flagged for printing on invoices, and stores them as a JSON
 * array string. Parse and ConvertToJson convert between that string and a sequence.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvneZo.Models
{
    public sealed class FeatureAddOn
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public bool PrintToInvoice { get; set; }

        public static IEnumerable<FeatureAddOn> Parse(string json)
        {
            // Blank input and input that fails to deserialize both return an empty array here. The
            // catch swallows any exception.
            if (string.IsNullOrWhiteSpace(json)) return Array.Empty<FeatureAddOn>();
            try
            {
                return JsonConvert.DeserializeObject<IEnumerable<FeatureAddOn>>(json);
            }
            catch
            {
                // SKIP ERROR
            }
            return Array.Empty<FeatureAddOn>();
        }


        /// <summary>
        /// A null or empty sequence returns null, not "[]". Parse reads null back as an empty
        /// array.
        /// </summary>
        public static string ConvertToJson(IEnumerable<FeatureAddOn> featureAddOns)
        {
            if (featureAddOns == null || !featureAddOns.Any())
            {
                return null;
            }

            return JsonConvert.SerializeObject(featureAddOns);
        }
    }


}
