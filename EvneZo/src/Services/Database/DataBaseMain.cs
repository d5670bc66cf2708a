using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using EvneZo.Interfaces;
using Microsoft.Data.Sqlite;
using System.Globalization;
using EvneZo.Models;
using System.Reflection;
using Dapper;
using EvneZo.Infrastructure;
using EvneZo.Extensions;
using Newtonsoft.Json;
using System.IO.Compression;
using EvneZo.Models.SaftV4;
using EvneZo.Resources.Strings;

namespace EvneZo.Services.Database
{
    public class DataBaseMain
    {

        private readonly ILocalSettingsManager localSettingsManager;
        private readonly ILoggerService log;
        private string replicationDbPath;

        public DataBaseMain(ILocalSettingsManager localSettingsManager, ILoggerService log)
        {
            this.localSettingsManager = localSettingsManager;
            this.log = log;
        }

        public static string GetAddressDescription(Address address, bool formatForPrinting = false)
        {
            if (address == null)
            {
                return AppResources.Unknown;
            }

            // ZipCodeId 1 marks an unknown postal code, so the ZipCode fields are skipped.
            // DetailAddress is returned, or Unknown when it is blank.
            if (address.ZipCode == null || address.ZipCodeId == 1 /*Código postal desconhecido*/)
            {
                return string.IsNullOrWhiteSpace(address.DetailAddress) ? AppResources.Unknown : address.DetailAddress;
            }

            //caso o endereço detalhado esteja preenchido usa esse
            if (!string.IsNullOrWhiteSpace(address.DetailAddress))
            {
                return address.DetailAddress;
            }
            else if (!formatForPrinting)
            {
                // Single-line form: "Street nº 5 2, 1000-100 Place" plus the country on a new
                // line. StreetName falls back to the postal code's own DetailAddress.
                return string.Format(
                    CultureInfo.CurrentCulture,
                    "{0}{4}{5}, {1}-{2} {3}{6}",
                    string.IsNullOrWhiteSpace(address.StreetName) ? address.ZipCode.DetailAddress : address.StreetName,
                    address.ZipCode.Code,
                    address.ZipCode.ZipCodeExtension,
                    address.ZipCode.ZipCodeDesignation,
                    string.IsNullOrWhiteSpace(address.BuildingNumber) ? string.Empty : $" nº {address.BuildingNumber}",
                    string.IsNullOrWhiteSpace(address.FloorNumber) ? string.Empty : string.Format(CultureInfo.CurrentCulture, " {0}", address.FloorNumber),
                    string.IsNullOrWhiteSpace(address.ZipCode.Country?.Name) ? string.Empty : Environment.NewLine + address.ZipCode.Country.Name
                );
            }
            // Print form: the street line, a line break, then postal code and place, plus an
            // optional country line.
            return string.Format(
                CultureInfo.CurrentCulture,
                "{1}{5}{6}{0}{2}-{3} {4}{7}",
                Environment.NewLine,
                string.IsNullOrWhiteSpace(address.StreetName) ? address.ZipCode.DetailAddress : address.StreetName,
                address.ZipCode.Code,
                address.ZipCode.ZipCodeExtension,
                address.ZipCode.ZipCodeDesignation,
                string.IsNullOrWhiteSpace(address.BuildingNumber) ? string.Empty : $" nº {address.BuildingNumber}",
                string.IsNullOrWhiteSpace(address.FloorNumber) ? string.Empty : string.Format(" {0}", address.FloorNumber),
                string.IsNullOrWhiteSpace(address.ZipCode.Country?.Name) ? string.Empty : Environment.NewLine + address.ZipCode.Country.Name
            );
        }

        public static bool ValidateTaxRegistrationNumber(string value, int countryId)
        {
            // checksum for Portugal but accepting non Portuguese numbers
            if (string.IsNullOrWhiteSpace(value))
            {
                return false;
            }
            // Any countryId other than 175 accepts any non-blank value without a checksum.
            if (countryId != 175)
            {
                return true;
            }
            // A number checked against the checksum must be exactly 9 characters.
            if (value == null || value.Length != 9)
            {
                return false;
            }

            int first_value = value[0];

            if (!char.IsDigit(value[0]))
            {
                return false;
            }

            int total = first_value * 9;

            // The loop validates characters 2 to 8, and each step adds the previous character with
            // weights that fall from 8 down to 2.
            for (int i = 2; i <= 8; i++)
            {
                if (!char.IsDigit(value[i]))
                {
                    return false;
                }

                total += value[i - 1] * (10 - i);
            }

            // The check digit is 11 minus the remainder mod 11. A result of 10 or 11 is stored as
            // 0 and must match the ninth character.
            total = 11 - (total % 11);

            if (total >= 10)
            {
                total = 0;
            }

            if (total == char.GetNumericValue(value[8]))
            {
                return true;
            }
            return false;
        }

        public static bool VerifyHashedPassword(string password, string passwordHash) => Crypto.VerifyHashedPassword(passwordHash, password);

        public static string CreatePasswordHash(string password) => Crypto.HashPassword(password);

        public static bool VerifyHash(string originalContent, string hash)
        {
            CspParameters parameters = new()
            {
                Flags = CspProviderFlags.UseMachineKeyStore
            };
            using RSACryptoServiceProvider RSAalg = new(parameters);
            var sha512 = System.Security.Cryptography.SHA512.Create();
            // The public key is embedded, so only signatures made with the matching private key
            // pass. Changing this string invalidates every licence already issued.
            RSAalg.FromXmlString("<RSAKeyValue><Modulus>qTiSwxk64tUMGhtGA53K0pzUTAhnQaHS3sSucrx4KCxTmxgYHsgxZn3966whHtU6Nmm9NIjf3cK0jM8e54rVwmg5FKGavBizTKX+i8YJb2AT1eWsiuQ+oLfJhibUHu3zaPHlX73iEfUeMx4cZwXZPMNQ43rHp8ojv9HRjM/f5BzpWyzJVMzeXHssBXo2XAYqEMjWSNEIHUBe6vLM6EjbUBKRd/iW9laksh84rkTqMSicowhUTjtxaE74IQsbA7F/vCOLHl+ZsZVgB+dSH1yTUCoOFgY4CwWMpnIw00lp7Uu0m7QN/VRrrDA+djyL2MXr/VhX/RvMSmR8N1ZNvB9OxQ==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");
            // The signature covers the UTF-8 bytes of the Base64 text of the content, not the raw
            // content bytes. The signer must use the same double encoding, with SHA-512, or every
            // check fails.
            string originalContentBase64 = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(originalContent));
            byte[] originalData = System.Text.Encoding.UTF8.GetBytes(originalContentBase64);
            byte[] signedData = Convert.FromBase64String(hash);
            bool success = RSAalg.VerifyData(originalData, sha512, signedData);
            RSAalg.PersistKeyInCsp = false;
            RSAalg.Clear();
            return success;
        }

        public LicenseStatus CheckLicense(License license, Organization organization, LocalSettings localSettings)
        {
            // check TaxNum
            if (!ValidateTaxRegistrationNumber(organization?.TaxID, 175)) //sempre portuguesa
            {
                log.LogInfo("Invalid organization TaxID: " + organization?.TaxID);
                return LicenseStatus.Invalid;
            }

            if (license == null || string.IsNullOrWhiteSpace(license.HashSerialized) || string.IsNullOrWhiteSpace(license.HashCheck))
            {
                log.LogInfo("No license found");
                return LicenseStatus.Invalid;
            }

            LicenseStatus result = LicenseStatus.Invalid;
            if (!VerifyHash(license.HashSerialized, license.HashCheck))
            {
                log.LogInfo("License Hash invalid");
                return result;
            }

            // The organization must match the outer licence record, and the outer record must
            // match the signed payload, so a copied licence fails on another TaxID. Case is
            // ignored in both comparisons.
            if (!string.Equals(organization?.TaxID, license.OrganizationTaxID, StringComparison.OrdinalIgnoreCase))
            {
                log.LogInfo("Organization TaxID: " + organization?.TaxID + " License TaxID: " + license.OrganizationTaxID);
                return LicenseStatus.Invalid;
            }

            // HashSerialized is the Base64 of the licence JSON. The copy deserialized here is the
            // one covered by the signature, and the outer licence fields are trusted only when
            // they match it.
            License l = JsonConvert.DeserializeObject<License>(System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(license.HashSerialized)));
            if (l == null)
            {
                log.LogInfo("Error parsing license");
                return LicenseStatus.Invalid;
            }

            if (!string.Equals(l.OrganizationTaxID, license.OrganizationTaxID, StringComparison.OrdinalIgnoreCase))
            {
                log.LogInfo("Serialized TaxID: " + l.OrganizationTaxID + " License TaxID: " + license.OrganizationTaxID);
                return LicenseStatus.Invalid;
            }

            // The installation code is compared only with the outer licence record and is not
            // checked against the signed payload.
            if (!string.Equals(localSettings.AppLocalCode, license.AppLocalCode, StringComparison.OrdinalIgnoreCase))
            {
                log.LogInfo("Local App code invalid");
                return LicenseStatus.Invalid;
            }

            if (l.PricePlanId != license.PricePlanId)
            {
                log.LogInfo($"Serialized plan: {l.PricePlanId} License plan: {license.PricePlanId}");
                return LicenseStatus.Invalid;
            }

            // Trial licences return before the expiry, version and support checks, so their End
            // date is never looked at.
            if (l.Trial)
            {
                return LicenseStatus.Trial;
            }

            // A licence is Invalid once End has passed. It is ValidExpirationNear when End falls
            // within the next 7 days, and that result skips the version and support checks below.
            if (l.End < DateTime.Now)
            {
                log.LogInfo($"License date: {l.End}");
                return LicenseStatus.Invalid;
            }
            else if (l.End < DateTime.Now.AddDays(7))
            {
                return LicenseStatus.ValidExpirationNear;
            }

            Version v = Assembly.GetExecutingAssembly().GetName().Version;

            if (l.Support.HasValue)
            {
                // The support date is compared with a date built from the executing assembly
                // version: year 2000 plus Major, month Minor, day Build. Version 24.3.15 gives 15
                // March 2024. A licence whose support ends on or before that date cannot run this
                // build. A Minor outside 1 to 12, or a Build that is not a valid day for that
                // month, makes the DateTime constructor throw.
                if (l.Support.Value <= new DateTime(2000 + v.Major, v.Minor, v.Build))
                {
                    return LicenseStatus.InvalidApp;
                }
            }

            if (license.Support.HasValue)
            {
                if (license.Support.Value < DateTime.Now)
                {
                    return LicenseStatus.ValidWidhNoSupport;
                }
            }

            return LicenseStatus.Valid;
        }

        /// <summary>
        /// Module licences go through the same signature and TaxID chain as product licences, then
        /// must match on ModuleId. They have no trial, version or support handling.
        /// </summary>
        public LicenseStatus CheckLicense(LicenseModule license, Organization organization)
        {
            // check TaxNum
            if (!ValidateTaxRegistrationNumber(organization?.TaxID, 175)) //sempre portuguesa
            {
                log.LogInfo("Invalid organization TaxID: " + organization?.TaxID);
                return LicenseStatus.Invalid;
            }

            if (license == null || string.IsNullOrWhiteSpace(license.HashSerialized) || string.IsNullOrWhiteSpace(license.HashCheck))
            {
                log.LogInfo("No license found");
                return LicenseStatus.Invalid;
            }

            LicenseStatus result = LicenseStatus.Invalid;
            if (!VerifyHash(license.HashSerialized, license.HashCheck))
            {
                log.LogInfo("License Hash invalid");
                return result;
            }

            if (!string.Equals(organization?.TaxID, license.OrganizationTaxID, StringComparison.OrdinalIgnoreCase))
            {
                log.LogInfo("Organization TaxID: " + organization?.TaxID + " License TaxID: " + license.OrganizationTaxID);
                return LicenseStatus.Invalid;
            }

            LicenseModule l = JsonConvert.DeserializeObject<LicenseModule>(System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(license.HashSerialized)));
            if (l == null)
            {
                log.LogInfo("Error parsing license");
                return LicenseStatus.Invalid;
            }

            if (!string.Equals(l.OrganizationTaxID, license.OrganizationTaxID, StringComparison.OrdinalIgnoreCase))
            {
                log.LogInfo("Serialized TaxID: " + l.OrganizationTaxID + " License TaxID: " + license.OrganizationTaxID);
                return LicenseStatus.Invalid;
            }

            // ModuleId must match the signed payload, so an outer record cannot be moved to
            // another module.
            if (l.ModuleId != license.ModuleId)
            {
                log.LogInfo($"Serialized module: {l.ModuleId} License module: {license.ModuleId}");
                return LicenseStatus.Invalid;
            }

            if (l.End < DateTime.Now)
            {
                log.LogInfo($"License date: {l.End}");
                return LicenseStatus.Invalid;
            }
            else if (l.End < DateTime.Now.AddDays(7))
            {
                return LicenseStatus.ValidExpirationNear;
            }

            return LicenseStatus.Valid;
        }

        /// <summary>
        /// Get the current backup folder, if non exists atempts to use default
        /// </summary>
        /// <returns></returns>
        public string GetBackupFolder()
        {
            LocalSettings localSettings = localSettingsManager.GetLocalSettings();
            string backupFolder;
            // A configured folder that no longer exists falls back to a "EvneZo backups" folder
            // under the user's Personal folder.
            if (string.IsNullOrEmpty(localSettings.DatabaseBackupFolder) || !Directory.Exists(localSettings.DatabaseBackupFolder))
            {
                backupFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "EvneZo backups");
            }
            else
            {
                backupFolder = localSettings.DatabaseBackupFolder;
            }

            if (!Directory.Exists(backupFolder))
            {
                try
                {
                    _ = Directory.CreateDirectory(backupFolder);
                }
                catch
                {
                    // A null result means no usable folder could be created, and callers must
                    // handle it.
                    return null;
                }
            }
            return backupFolder;
        }

        /// <summary>
        /// Backups the current database and copies it to the specified direcotry
        /// </summary>
        /// <param name="dbPath">The database filename</param>
        /// <param name="nif">The organization Tax Registration Number</param>
        /// <param name="device">The device Id</param>
        /// <param name="backupFolder">The backup folder path, if no exists tries to use default backup folder</param>
        /// <returns>The back up file name, Empty if error</returns>
        protected string BackupDatabase(string dbPath, string nif, string device, string backupFolder = "")
        {
            log.LogInfo("On backup");
            log.LogInfo("database: " + dbPath);

            if (string.IsNullOrWhiteSpace(backupFolder) || !Directory.Exists(backupFolder))
            {
                backupFolder = GetBackupFolder();
            }

            log.LogInfo("on folder: " + backupFolder);

            // An empty string is returned when there is no folder or no database file. No backup
            // is attempted in that case.
            return !string.IsNullOrEmpty(backupFolder) && Directory.Exists(backupFolder) && File.Exists(dbPath)
                ? BackupSQLite(dbPath, backupFolder, nif, device)
                : string.Empty;
        }

        private string BackupSQLite(string dbPath, string backupFolder, string nif, string device)
        {
            // The name begins with a sortable timestamp, followed by the nif and device. Two
            // backups in the same second would get the same name, and File.Copy and ZipFile.Open
            // both fail on an existing file.
            string backupName = string.Format(CultureInfo.CurrentCulture,
                "{0:yyyy-MM-dd-HH-mm-ss}_{1}_{2}_evnezo_backup",
                DateTime.Now, nif, device);
            log.LogInfo("backup name: " + backupName);
            var backupFileName = Path.Combine(backupFolder, $"{backupName}.zip");
            try
            {
                var free_space = GetTotalFreeSpace(Path.GetPathRoot(backupFolder));
                var db_size = GetFileSize(dbPath);
                // Old backups are pruned when free space is not above three times the database
                // size. GetTotalFreeSpace returns -1 for an unmatched drive, so that case also
                // prunes.
                if (!IsSpaceAvailableEnoughForBackup(free_space, db_size))
                {
                    DeleteOlderBackups(backupFolder);
                }
                // The zip is built from a copy, not the live file, and the copy is deleted
                // afterwards. Any failure is logged, and the zip path is still returned.
                File.Copy(dbPath, Path.Combine(backupFolder, backupName + "copy"));
                using (ZipArchive archive = ZipFile.Open(backupFileName, ZipArchiveMode.Create))
                {
                    _ = archive.CreateEntryFromFile(Path.Combine(backupFolder, backupName + "copy"), "evnezo.db", CompressionLevel.Fastest);
                    // When dbPath is absolute, Path.Combine ignores backupFolder and uses the .aps
                    // file that sits next to the database.
                    _ = archive.CreateEntryFromFile(Path.Combine(backupFolder, dbPath.Replace(".db", ".aps")), "evnezo.aps", CompressionLevel.Fastest);
                }
                File.Delete(Path.Combine(backupFolder, backupName + "copy"));
            }
            catch (Exception exc)
            {
                log.LogException(exc);
            }
            return backupFileName;
        }

        public void DeleteOlderBackups(string backupFolder)
        {
            DirectoryInfo directory = new DirectoryInfo(backupFolder);
            // Only zips last written more than 30 days ago are candidates. The newest of those by
            // creation time is always kept, so pruning never removes every old backup.
            foreach (FileInfo file in directory.GetFiles("*.zip").Where(c => (DateTime.Now - c.LastWriteTime).Days > 30).OrderByDescending(c => c.CreationTime).Skip(1).ToArray())
                File.Delete(file.FullName);
        }

        public long GetTotalFreeSpace(string driveName)
        {
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                // The drive name must match Path.GetPathRoot exactly, trailing separator included,
                // for example "C:\", or -1 is returned.
                if (drive.IsReady && string.Equals(drive.Name, driveName, StringComparison.OrdinalIgnoreCase))
                {
                    return drive.TotalFreeSpace;
                }
            }
            return -1;
        }

        public long GetFileSize(string fileName)
        {
            FileInfo info = new FileInfo(fileName);
            return info.Length;
        }

        public bool IsSpaceAvailableEnoughForBackup(long free_space, long db_size)
        {
            // free space should be at least three times the db file size
            return free_space > db_size * 3;
        }

        public LocalSettings GetLocalSettings()
        {
            return localSettingsManager.GetLocalSettings();
        }

        public void SaveLocalSettings(LocalSettings settings)
        {
            localSettingsManager.SaveLocalSettings(settings);
        }

        public void SaveBillingHash(int billingNumberId, string hash)
        {
            LocalSettings localSettings = localSettingsManager.GetLocalSettings();

            // Training mode never records hashes, so practice documents do not advance the chain
            // used by GetTheLastBillingDocumentHash.
            if (localSettings.IntrainingMode)
            {
                return;
            }

            // Only the latest hash per billing number is kept, and each save overwrites the
            // previous one.
            if (localSettings.DocumentsHash.ContainsKey(billingNumberId))
            {
                localSettings.DocumentsHash[billingNumberId] = hash;
            }
            else
            {
                localSettings.DocumentsHash.Add(billingNumberId, hash);
            }

            localSettingsManager.SaveLocalSettings(localSettings);
        }

        public string GetTheLastBillingDocumentHash(int billingNumberId)
        {
            // An empty string means no previous document for that billing number.
            return localSettingsManager.GetLocalSettings().DocumentsHash.TryGetValue(billingNumberId, out var value) ? value : string.Empty;
        }

        public void AddBillingDocumentAsync(DocumentHeader document)
        {
            // The document is queued on a worker thread, so the caller does not wait for or see
            // the result of the insert.
            using var bw = new System.ComponentModel.BackgroundWorker();
            bw.DoWork += Bw_DoWork;
            bw.RunWorkerAsync(document);
        }

        private async void Bw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Any argument other than an exact DocumentHeader is ignored, and derived types are
            // ignored as well.
            if (e.Argument == null || e.Argument.GetType() != typeof(DocumentHeader))
            {
                return;
            }
            DocumentHeader document = e.Argument as DocumentHeader;
            SqliteConnection connection = null;
            SqliteTransaction transaction = null;

            try
            {
                await InitRelicationDataBaseAsync().ConfigureAwait(false);

                connection = new SqliteConnection($"Data Source={replicationDbPath}");

                await connection.OpenAsync().ConfigureAwait(false);

                transaction = connection.BeginTransaction();

                const string q = "INSERT INTO RepDocument (Json)VALUES(@json);";

                // The whole document is stored as JSON. Reference loops are ignored so that a back
                // reference inside the document does not abort serialization.
                await connection.ExecuteAsync(
                    sql: q,
                    param: new { json = JsonConvert.SerializeObject(document, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }) },
                    transaction: transaction).ConfigureAwait(false);

                transaction.Commit();
            }
            catch (Exception ex)
            {
                // Attempt to roll back the transaction.
                transaction?.Rollback();
                log.LogException(ex);
                return;
            }
            finally
            {
                transaction?.Dispose();
                connection?.Dispose();
            }
        }

        private async Task InitRelicationDataBaseAsync()
        {
            string backupFolder = GetBackupFolder();
            // The replication database lives in the backup folder, so changing that folder starts
            // a new, empty queue.
            replicationDbPath = Path.Combine(backupFolder, $"evnezoReplication.db");
            if (!Directory.Exists(Path.GetDirectoryName(replicationDbPath)))
            {
                _ = Directory.CreateDirectory(Path.GetDirectoryName(replicationDbPath));
            }
            if (!File.Exists(replicationDbPath))
            {
                // The empty file is created up front so that the connection opens an existing
                // file. CREATE TABLE IF NOT EXISTS keeps the call repeatable.
                using var fs = File.Create(replicationDbPath);
                fs.Close();
            }

            using (var connection = new SqliteConnection($"Data Source={replicationDbPath}"))
            {
                _ = await connection.ExecuteAsync(
                    sql: @"CREATE TABLE IF NOT EXISTS RepDocument (Json VARCHAR);"
                    ).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Generates a new password with the specified length
        /// </summary>
        /// <param name="length">Size of password</param>
        /// <returns>The new password</returns>
        public string GeneratePassword(int length)
        {
            return SecurePasswordGenerator.Generate(length);
        }

        public string GenerateComplexPassword(int length)
        {
            return SecurePasswordGenerator.GenerateComplex(length);
        }

        public Header SaftBaseGetHeaderV4(DateTime start, DateTime end, Organization organization, TaxAccountingBasis taxAccountingBasis = TaxAccountingBasis.F)
        {
            Header header = new()
            {
                /// Version of the XML structure used in the audit file.
                /// Corresponds to the version indicated at the top of this document
                /// EX.:
                ///     AuditFileVersion-1.04_01
                AuditFileVersion = "1.04_01",

                /// ID of the company in use.
                /// It must correspond to the case-sensitive non null Tax Registration Number.
                /// For taxpayers resident in Portugal, this ID corresponds to the Tax Identification Number.
                CompanyID = organization.TaxID,

                /// Tax Registration Number, according to the Fiscal Authority and Customs rules.
                /// This is the same VAT number that is used to identify a company while conducting business with other companies in Portugal.
                /// EX:
                ///     TaxRegistrationNumber-123456789
                TaxRegistrationNumber = organization.TaxID,

                /// Legal name of the company related with the Tax Registration Number which can be request in http://www.base.gov.pt/Base4/pt/
                /// EX.:
                ///     CompanyName-SFTB
                CompanyName = organization.Name,

                /// Fiscal Accounting Basis, expressed by:
                /// C- “Customs” – accounting that doesn’t classify the entities’ business cycle;
                /// S- “Separated” - accounting that classify the entities' business cycle;
                /// F- “Full” - accounting that classify the entities' with all tax specificities.
                /// In general we use the basis that reflects all the tax information F (“Full” - accounting that classify the entities' with all tax specificities) and so is the value expected in the XMLSchema for TaxAccountingBasis.
                /// Equal to ‘C’ or ‘S’ when the source is specific from the billing software or it is known to a specific use case provided by the client or its need, follow the values:
                /// C- “Customs”            – accounting that doesn’t classify the entities’ business cycle;
                /// S- “Separated”          – accounting that classify the entities' business cycle;
                /// Find below an example:
                ///     for a client which asks to be applied the tax information with a specific taxation regime to a unique business cycle this value should be “S”.
                TaxAccountingBasis = taxAccountingBasis,

                /// Tax entity represented by the fiscal identification ID.
                /// This element is used when it is necessary to require the information of a specific taxpayer, with more than one tax ID number. This element is optional and should only be reported to Tax Authorities when expressly requested.
                /// The tax entity should correspond to a branch or office of the Company, if the other mandatory fields in the file don’t correspond to the entity’s information.
                /// Examples:
                /// A company with two Tax Identification Numbers has some taxpayer activity upon one of them so this element is used to inform the entity that has conducted that activity;
                /// A company with two tax number ids where the client wants to outline in a specific invoice one of them and where one of the ids/entities has specific tax characteristics (profile) that differ from the other entity’s tax profile

                TaxEntity = organization.Name.Substring(0, Math.Min(20, organization.Name.Length)),

                /// Start date of the fiscal period reported in the SAF-T (PT), indicated by YYYY-MM-dd.
                StartDate = start,
                /// End date of the fiscal period reported in the SAF-T (PT), indicated by YYYY-MM-dd.
                EndDate = end,
                /// Currency Code, encoded from the ISO 4217 standard.
                CurrencyCode = "EUR",
                /// Date of file production, in YYYY-MM-dd format.
                DateCreated = DateTime.Now,
                /// This file is solely generated to be validated against the syntax specified in the Schema of the version in use, even if it doesn’t include any data.
                #region NonSpefcifiedElements


                /// Reference fiscal year of the reported information.
                /// Value in YYYY format.
                FiscalYear = start.Year.ToString(CultureInfo.CurrentCulture),
                #endregion

                /// <NonOptional>
                /// Fiscal ID of Product Company
                /// </NonOptional>
                ProductCompanyTaxID = "510958362",
                /// <NonOptional>
                /// Fiscal Authority Certificate Number
                /// </NonOptional>
                /// ACSSPT/2340
                SoftwareCertificateNumber = "2340",
                /// <NonOptional>
                /// Product name of SAF-T (PT) generator
                /// </NonOptional>
                ProductID = "EvneZo ERP/EvneZo Software Solutions LDA",


                /// <NonOptional>
                /// Product version of SAF-T (PT) generator
                /// </NonOptional>
                ProductVersion = "1.0.0.0"
            };

            if (organization.Contact != null)
            {
                /// <NonOptional>
                /// Telephone contact
                /// </NonOptional>
                header.Telephone = organization.Contact.Telephone?.SafeSubstring(0, 18);
                /// <NonOptional>
                /// Website URL
                /// </NonOptional>
                header.Website = organization.Contact.Website;
            }

            return header;
        }

        public AddressStructurePT SaftBaseGetHeaderAddressV4(Address address)
        {
            // AddressDetail uses the single-line description, cut to 210 characters. A null
            // address yields Unknown there, but the property reads that follow still dereference
            // address and ZipCode.
            string detailAddress = GetAddressDescription(address);
            return new AddressStructurePT()
            {
                // Building number in the street. This element is reported only when this information is available.
                BuildingNumber = address.BuildingNumber?.Substring(0, Math.Min(10, address.BuildingNumber.Length)),
                // Address Detail, including the building number.BuildingNumber can be included in this element whenever reported.
                AddressDetail = detailAddress.Substring(0, Math.Min(210, detailAddress.Length)),
                // Postal code PT-4-3.
                PostalCode = $"{address.ZipCode.Code}-{address.ZipCode.ZipCodeExtension}",
                // Street address
                StreetName = address.ZipCode.DetailAddress?.Substring(0, Math.Min(200, address.ZipCode.DetailAddress.Length)),
                // City of the specific address PT-4.
                City = address.ZipCode.County?.Name ?? "Desconhecido",
                // District or island of the address PT-4.
                Region = address.ZipCode.District?.Name,
                // Country code, encoded as the ISO 3166-1 two upper-case letters.
                Country = "PT"
            };
        }
    }
}
