/*
 * Thin static wrappers over Newtonsoft.Json with default settings; Deserialize returns default(T),
 * null for reference types, for null, empty or whitespace text instead of passing it to the
 * parser.
 */
using Newtonsoft.Json;

namespace EvneZo.Services
{
    public static class JsonConverter
    {
        public static T Deserialize<T>(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return default;
            }

            return JsonConvert.DeserializeObject<T>(json);
        }

        public static string Serialize<T>(T value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
