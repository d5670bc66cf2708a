/*
 * Holds a named broker whose settings are stored as a JSON string in Config. GetLINK deserializes
 * that string to ILINK and returns null when Config is blank. SaveILINK serializes an ILINK back
 * into Config.
 */
using EvneZo.Models.CIUS_PT;

namespace EvneZo.Models
{
    public sealed class EletronicBillingBrokers
    {
        public string Name { get; set; }

        public string Config { get; set; }

        public ILINK GetLINK()
        {
            if (string.IsNullOrWhiteSpace(Config)) return null;
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ILINK>(Config);
        }

        public void SaveILINK(ILINK ilink)
        {
            if (ilink == null) Config = null;
            Config = Newtonsoft.Json.JsonConvert.SerializeObject(ilink);
        }

    }
}
