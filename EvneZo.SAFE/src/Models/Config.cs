using System;

namespace EvneZo.SAFE.Models
{
	/// <summary>
	/// One SafeConfig row per organization: the account's tokens (stored encrypted), its
	/// credential, expiry and the key details of its certificate.
	/// </summary>
	public sealed class Config
	{
		public int OrganizationId { get; set; }

		public string AccessToken { get; set; }

		public string RefreshToken { get; set; }

		public string CredentialID { get; set; }

		public DateTime ValidUntil { get; set; }

		public string CertStatus { get; set; }

		public string CertAlgo { get; set; }

		public string CertLen { get; set; }
	}
}
