/*
 * Holds a JSON reply that carries either an error with its description or the access, refresh and
 * OAuth tokens together with an account expiry date.
 */
using System;
using System.Text.Json.Serialization;

namespace EvneZo.SAFE.Models;

public class AccountCreationResult
{
	#region Error Results
	[JsonPropertyName("error")]
	public string Error { get; set; }

	[JsonPropertyName("error_description")]
	public string ErrorDescription { get; set; }
	#endregion

	#region Positive Results
	[JsonPropertyName("accessToken")]
	public string AccessToken { get; set; }
	
	[JsonPropertyName("refreshToken")]
	public string RefreshToken { get; set; }

	[JsonPropertyName("oauthToken")]
	public string OauthToken { get; set; }
	
	/// <summary>
	/// The property is not nullable, so a reply without accountExpirationDate leaves it at
	/// DateTime.MinValue.
	/// </summary>
	[JsonPropertyName("accountExpirationDate")]
	public DateTime AccountExpirationDate { get; set; }
	#endregion
}
