/*
 * JSON reply with a token and an authentication context id, which IDocumentSignSAFE.ReadAccount
 * takes as its input.
 */
using System.Text.Json.Serialization;

namespace EvneZo.SAFE.Models;

public class AttributeManagerResult
{
	[JsonPropertyName("token")]
	public string Token { get; set; }
	[JsonPropertyName("authenticationContextId")]
	public string AuthenticationContextId { get; set; }
}
