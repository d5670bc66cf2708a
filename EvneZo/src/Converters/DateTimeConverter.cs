/*
 * Reads JSON date text with dash or slash separators, a T or a space before the time, or no time
 * at all, and writes dates as UTC text with slashes and a space. Two further converters fix the
 * ISO format to date-only or to date and time to the second.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace EvneZo.Converters
{
    public class DateTimeConverter : JsonConverter<DateTime>
    {
        public override DateTime ReadJson(JsonReader reader, Type objectType, DateTime existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // A date token already parsed by the reader is turned back into text; any other non-string token makes this cast throw.
            string value = reader.Value is DateTime parsed
                ? parsed.ToString("yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)
                : (string)reader.Value;

            // Empty or whitespace text, and a null token value, give DateTime.MinValue instead of
            // an error.
            if (string.IsNullOrWhiteSpace(value))
            {
                return DateTime.MinValue;
            }

            // Only the first 19 characters, the length of yyyy-MM-ddTHH:mm:ss, are kept, so
            // fractional seconds and any zone suffix are dropped before parsing.
            if (value.Length > 19)
            {
                value = value[..19];
            }

            // A dash selects the yyyy-MM-dd forms and otherwise slashes are expected; a T selects
            // the T-joined time and otherwise a space. Date-only text matches the second format of
            // each pair. Text is taken as UTC, and ParseExact throws on anything else.
            if (value.Contains('-'))
            {
                if (value.Contains('T'))
                {
                    return DateTime.ParseExact(value, new string[] { "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd" }, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal);
                }
                return DateTime.ParseExact(value, new string[] { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd" }, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal);
            }

            if (value.Contains('T'))
            {
                return DateTime.ParseExact(value, new string[] { "yyyy/MM/ddTHH:mm:ss", "yyyy/MM/dd" }, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal);
            }
            else
            {
                return DateTime.ParseExact(value, new string[] { "yyyy/MM/dd HH:mm:ss", "yyyy/MM/dd" }, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal);
            }
        }

        public override void WriteJson(JsonWriter writer, DateTime value, JsonSerializer serializer)
        {
            // Converted to UTC before formatting, so the output is the slash-and-space form that
            // ReadJson accepts back.
            writer.WriteValue(value.ToUniversalTime().ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    public class JsonCustomDateConverter : IsoDateTimeConverter
    {
        public JsonCustomDateConverter() => DateTimeFormat = "yyyy-MM-dd";
    }

    public class JsonCustomDateTimeConverter : IsoDateTimeConverter
    {
        public JsonCustomDateTimeConverter() => DateTimeFormat = "yyyy-MM-ddTHH:mm:ss";
    }
}
