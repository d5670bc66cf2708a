/*
 * Holds one stock line (parent code, quantity, description) and converts collections of them to
 * and from JSON with System.Text.Json. Quantity and Description setters go through the base
 * SetProperty, while ParentCode is a plain property.
 */
using EvneZo.MVVM;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace EvneZo.Models
{
    public sealed class ComposedStock : NotifyPropertyChanged
    {
        private decimal quantity;
        private string description;
        public string ParentCode { get; set; }
        public decimal Quantity { get => quantity; set => SetProperty(ref quantity, value); }
        public string Description { get => description; set => SetProperty(ref description, value); }

        /// <summary>
        /// Returns null both for blank text and for any exception thrown while deserializing, so
        /// callers cannot tell malformed JSON from no JSON.
        /// </summary>
        public static IEnumerable<ComposedStock>? Parse(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return null;
            }

            try
            {
                return JsonSerializer.Deserialize<IEnumerable<ComposedStock>>(json);
            }
            catch
            {
                return null;
            }
        }

        public static string? Serialize(IEnumerable<ComposedStock> composedStocks)
        {
            // An empty collection gives null rather than "[]", matching Parse's null for blank
            // text.
            if (composedStocks == null || !composedStocks.Any())
            {
                return null;
            }

            return JsonSerializer.Serialize(composedStocks);
        }
    }
}
