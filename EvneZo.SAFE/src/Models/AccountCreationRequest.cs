using System;
using System.Globalization;
using System.Text.Json.Serialization;

namespace EvneZo.SAFE.Models;

/// <summary>
/// Data the user fills in to open a signing account; CreateAccountUrl builds the login URL from it.
/// </summary>
public class AccountCreationRequest
{
	[JsonPropertyName("valid")]
	public string Valid { get; set; }

	[JsonPropertyName("nif")]
	public string NIF { get; set; }

	[JsonPropertyName("max")]
	public string Max { get; set; }

	[JsonPropertyName("email")]
	public string Email { get; set; }

	[JsonPropertyName("info")]
	public string Info { get; set; }

	/// <summary>
	/// Default validity offered in the form: one year from today.
	/// </summary>
	public static string FillValid()
	{
		return DateTime.Today.AddYears(1).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
	}
}
