/*
 * JSON request body that pairs a token with the names of the attributes asked for.
 */
using System.Text.Json.Serialization;

namespace EvneZo.SAFE.Models;

public class AttributeManagerRequest
{
	[JsonPropertyName("token")]
	public string Token { get; set; }
	[JsonPropertyName("attributesName")]
	public string[] AttributesName { get; set; }
}
