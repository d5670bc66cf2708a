/*
 * Stores one organization's account data in a local SQLite database. Tokens, credential ID, expiry
 * and key metadata go in a SafeConfig row, and the certificate chain goes in SafeCertificates
 * rows. Each method works on its own connection built from the connection string resolved at
 * construction. Access and refresh tokens are encrypted with the first device value from local
 * settings before they are written, and GetSafeConfig decrypts them with that same value, so the
 * stored tokens can only be read back while that value stays the same. When no such value exists,
 * the token writes are skipped and GetSafeConfig returns null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Dapper;
using Microsoft.Data.Sqlite;
using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.SAFE.Models;
using EvneZo.SAFE.Services;

namespace EvneZo.Services
{
    public class SAFEDatabaseService : EvneZo.SAFE.Services.IDatabaseService
    {
        /// <summary>
        /// Only the connection-string half of the tuple from DatabaseConfiguration is kept; every
        /// connection this class opens uses it.
        /// </summary>
        private readonly string _localConnectionString;
        /// <summary>
        /// Local settings are read again on each token read or write rather than cached, so a
        /// changed device entry applies from the next call.
        /// </summary>
        private readonly ILocalSettingsManager _localSettingsManager;

        public SAFEDatabaseService(ILocalSettingsManager localSettingsManager, DatabaseNames databaseName)
        {
            _localSettingsManager = localSettingsManager;
            (_, _localConnectionString) = DatabaseConfiguration.GetConnectionString(localSettingsManager, databaseName);
        }

        /// <summary>
        /// The connection is returned unopened. Dapper opens and closes it around each command, so
        /// each statement commits on its own unless a transaction is used, as in UpdateSafeConfig.
        /// </summary>
        private DbConnection InitConnection()
        {
            return new SqliteConnection(_localConnectionString);
        }

        public async Task CreateAccount(string accessToken, string refreshToken, string credentialID, DateTime validUntil,
            int orgId)
        {
            using var connection = InitConnection();
            // Null when the organization has no row yet.
            var config = await connection.QueryFirstOrDefaultAsync<Config>(
                    "SELECT * FROM SafeConfig WHERE OrganizationId=@orgId;",
                    new
                    {
                        orgId = orgId
                    })
                .ConfigureAwait(false);
            // This clears the stored certificates of every organization, and it runs before the
            // PIN check, so a call that writes no tokens still removes them.
            await connection.ExecuteAsync("DELETE FROM SafeCertificates;").ConfigureAwait(false);

            if (config == null)
                config = new Config();
            config.CredentialID = credentialID;
            config.ValidUntil = validUntil;
            // The PIN is the device's key (the first device entry of the local settings). Without
            // it nothing is written, and the call still completes normally.
            if (_localSettingsManager.GetLocalSettings().Devices.Values.FirstOrDefault() is not string pin)
            {
                return;
            }
            config.AccessToken = CryptoString.Encrypt(accessToken, pin);
            config.RefreshToken = CryptoString.Encrypt(refreshToken, pin);
            // Whether the method inserts or updates depends on OrganizationId. For example, orgId
            // 7 with no existing row gives a new Config whose id is 0, so the id is set to 7 and
            // the row is inserted. A found row keeps its id and is updated.
            if (config.OrganizationId == 0)
            {
                config.OrganizationId = orgId;
                await connection.ExecuteAsync(@"INSERT INTO SafeConfig 
(OrganizationId,AccessToken,RefreshToken,CredentialID,ValidUntil) 
VALUES 
(@OrganizationId,@AccessToken,@RefreshToken,@CredentialID,@ValidUntil);", config).ConfigureAwait(false);
                return;
            }

            await connection.ExecuteAsync(
                    @"UPDATE SafeConfig SET
    AccessToken=@AccessToken,RefreshToken=@RefreshToken,CredentialID=@CredentialID,ValidUntil=@ValidUntil
WHERE OrganizationId=@OrganizationId;", config)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Removes the organization's account row and its stored certificates.
        /// </summary>
        public async Task CancelAccount(int orgId)
        {
            using var connection = InitConnection();
            // Both deletes run as separate statements with no transaction, so a failure after the
            // first one leaves the SafeConfig row in place.
            await connection.ExecuteAsync("DELETE FROM SafeCertificates WHERE OrganizationId=@orgId;", new { orgId }).ConfigureAwait(false);
            await connection.ExecuteAsync("DELETE FROM SafeConfig WHERE OrganizationId=@orgId;", new { orgId }).ConfigureAwait(false);
        }

        public async Task<IList<X509Certificate2>?> ReadCertificates(int orgId)
        {
            using var connection = InitConnection();
            // Every stored row is read, whatever orgId is, in ascending [Order]. That is the index
            // UpdateCertificates gave each certificate, so the chain keeps its original sequence.
            var certs = await connection.QueryAsync<byte[]>(
                    "SELECT CertificateData FROM SafeCertificates ORDER BY [Order];")
                .ConfigureAwait(false);
            // An empty table gives an empty list rather than null.
            return certs == null || !certs.Any()
                ? new List<X509Certificate2>()
                : certs.Select(LoadCertificate).AsList();
        }

        public async Task UpdateCertificates(Config config, CredentialsInfoResponseDto credentials)
        {
            using var connection = InitConnection();

            // The key metadata is copied onto the caller's Config. The UPDATE matches on its
            // OrganizationId, so if no row exists, nothing is changed.
            config.CertStatus = credentials.Key.Status;
            config.CertLen = credentials.Key.Len;
            config.CertAlgo = credentials.Key.Algo;
            await connection.ExecuteAsync(
                    @"UPDATE SafeConfig SET
CertStatus=@CertStatus, CertAlgo=@CertAlgo, CertLen=@CertLen
WHERE OrganizationId=@OrganizationId;", config)
                .ConfigureAwait(false);

            // The Select is lazy. Each Base64 string is decoded only when the insert below
            // enumerates it, so bad Base64 throws after the delete has already run. For example,
            // two strings become rows with Order 0 and 1.
            var certificates = credentials.Cert.Certificates.Select((c, i) => new Certificate
            {
                OrganizationId = config.OrganizationId,
                Order = i,
                CertificateData = Convert.FromBase64String(c)
            });
            await connection.ExecuteAsync("DELETE FROM SafeCertificates;").ConfigureAwait(false);
            // Dapper runs the INSERT once for each element of the sequence, so an empty
            // certificate list leaves the table empty.
            await connection.ExecuteAsync(
                    @"INSERT INTO SafeCertificates 
(OrganizationId,[Order],CertificateData) 
VALUES 
(@OrganizationId,@Order,@CertificateData);", certificates)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Works like CreateAccount, except that CredentialID and ValidUntil are not touched and no
        /// certificates are deleted. A newly inserted row gets only the organization id and the two
        /// tokens.
        /// </summary>
        public async Task UpdateTokens(string accessToken, string refreshToken, int orgId)
        {
            using var connection = InitConnection();
            var config = await connection.QueryFirstOrDefaultAsync<Config>(
                    "SELECT * FROM SafeConfig WHERE OrganizationId=@orgId;",
                    new
                    {
                        orgId = orgId
                    })
                .ConfigureAwait(false);
            if (config == null)
                config = new Config();
            if (_localSettingsManager.GetLocalSettings().Devices.Values.FirstOrDefault() is not string pin)
            {
                return;
            }
            config.AccessToken = CryptoString.Encrypt(accessToken, pin);
            config.RefreshToken = CryptoString.Encrypt(refreshToken, pin);
            if (config.OrganizationId == 0)
            {
                config.OrganizationId = orgId;
                await connection.ExecuteAsync(@"INSERT INTO SafeConfig 
(OrganizationId,AccessToken,RefreshToken) 
VALUES 
(@OrganizationId,@AccessToken,@RefreshToken);", config).ConfigureAwait(false);
                return;
            }

            await connection.ExecuteAsync(
                    @"UPDATE SafeConfig SET
AccessToken=@AccessToken,RefreshToken=@RefreshToken
WHERE OrganizationId=@OrganizationId;", config)
                .ConfigureAwait(false);
        }

        public async Task<string> GetSafeValidUntil(int orgId)
        {
            using var connection = InitConnection();
            // Returns null when no row matches.
            return await connection
                .ExecuteScalarAsync<string>("SELECT ValidUntil FROM SafeConfig WHERE OrganizationId = @orgId;",
                    new { orgId = orgId })
                .ConfigureAwait(false);
        }

        public async Task<Config> GetSafeConfig(int orgId)
        {
            using var connection = InitConnection();
            var config = await connection
                .QueryFirstOrDefaultAsync<Config>("SELECT * FROM SafeConfig WHERE OrganizationId = @orgId LIMIT 1;",
                    new
                    {
                        orgId = orgId
                    })
                .ConfigureAwait(false);

            // The method can return null on two paths, despite its non-nullable return type: when
            // there is no row, and when there is no device value.
            if (config == null)
                return null!;
            if (_localSettingsManager.GetLocalSettings().Devices.Values.FirstOrDefault() is not string pin)
            {
                return null!;
            }
            // Reverses the encryption done in CreateAccount, UpdateTokens and UpdateSafeConfig,
            // using the same device value.
            config.AccessToken = CryptoString.Decrypt(config.AccessToken, pin);
            config.RefreshToken = CryptoString.Decrypt(config.RefreshToken, pin);

            return config;
        }

        public async Task UpdateSafeConfig(Config config)
        {
            if (_localSettingsManager.GetLocalSettings().Devices.Values.FirstOrDefault() is not string pin)
            {
                return;
            }
            // Encrypts in place, so after the call the caller's Config object holds ciphertext,
            // not the original tokens.
            config.AccessToken = CryptoString.Encrypt(config.AccessToken, pin);
            config.RefreshToken = CryptoString.Encrypt(config.RefreshToken, pin);
            using var connection = InitConnection();
            // The connection is opened explicitly because BeginTransaction needs an open
            // connection, and both statements must share it.
            if (connection.State != ConnectionState.Open)
                await connection.OpenAsync().ConfigureAwait(false);

            var transaction = connection.BeginTransaction();
            try
            {
                // The delete and insert together replace the row. Columns the INSERT does not
                // list, such as ValidUntil and the certificate fields, are not carried over from
                // the old row.
                await connection.ExecuteAsync(@"DELETE FROM SafeConfig WHERE OrganizationId = @OrganizationId;", new
                {
                    OrganizationId = config.OrganizationId
                }, transaction).ConfigureAwait(false);

                await connection.ExecuteAsync(@"INSERT INTO SafeConfig
(OrganizationId,CredentialID,AccessToken,RefreshToken) VALUES 
(@OrganizationId,@CredentialID,@AccessToken,@RefreshToken);", config, transaction).ConfigureAwait(false);

                transaction.Commit();
            }
            catch
            {
                // Rolling back restores the previous row if either statement fails, and the
                // exception is then rethrown to the caller.
                transaction.Rollback();
                throw;
            }
        }

        private static X509Certificate2 LoadCertificate(byte[] data)
        {
            // Each stored blob is loaded with MachineKeySet, which keeps any private key in the
            // machine key store rather than the user's. If the data can't be parsed, the
            // constructor throws, and that exception surfaces from ReadCertificates.
            return new X509Certificate2(data, "", X509KeyStorageFlags.MachineKeySet);
        }
    }
}
