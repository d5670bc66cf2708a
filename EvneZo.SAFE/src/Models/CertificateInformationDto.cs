using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.Json.Serialization;

namespace EvneZo.SAFE.Models;

public sealed class CertificateInformationDto
{
    /// <summary>
    /// The certificate chain, each entry base64 encoded, in the order it is stored.
    /// </summary>
    [JsonPropertyName("certificates")]
    public ICollection<string> Certificates { get; set; } = new Collection<string>();
}
