/*
 * Async persistence contract, mostly keyed by organization id, covering account tokens,
 * certificates, the validity end and the stored Config.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using EvneZo.SAFE.Models;

namespace EvneZo.SAFE.Services;

public interface IDatabaseService
{
	Task CreateAccount(string accessToken, string refreshToken, string credentialID, DateTime validUntil, int orgId);
	Task CancelAccount(int orgId);
	Task UpdateTokens(string accessToken, string refreshToken, int orgId);

	/// <summary>
	/// The organization comes from the passed Config rather than from an orgId argument, and the
	/// certificate data comes from the credentials info reply.
	/// </summary>
	Task UpdateCertificates(Config config, CredentialsInfoResponseDto credentialsInfo);
	Task<IList<X509Certificate2>> ReadCertificates(int orgId);

	Task<string> GetSafeValidUntil(int orgId);
	
	Task<Config> GetSafeConfig(int orgId);
	Task UpdateSafeConfig(Config config);
}
