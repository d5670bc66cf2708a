/*
 * Key details inside a credentials info reply; status, algorithm and length are all held as
 * strings, so Len needs parsing before numeric use.
 */
using System.Text.Json.Serialization;

namespace EvneZo.SAFE.Models;

public sealed class KeyInformationDto
{
    [JsonPropertyName("status")]
    public string Status { get; set; }

    [JsonPropertyName("algo")]
    public string Algo { get; set; }

    [JsonPropertyName("len")]
    public string Len { get; set; }
}
