/*
 * Handles the data behind vehicles and their lookup lists, pending transport documents, users, VAT
 * rates and the cash-desk report summaries. Each method that touches the database opens its own
 * connection through InitConnection, runs Dapper queries, and disposes the connection when the
 * method returns. The vehicle, user and most VAT methods pass isAttachedInternalDB false, while
 * the transport-document queries and GetVatValues pass true. User names are decrypted after
 * loading, using a key taken from local settings. The report methods never query the database;
 * they group and sum the DocumentHeader lists they are given and return the results as text
 * formatted for the current culture.
 */
using CommunityToolkit.Mvvm.Messaging;
using Dapper;
using Newtonsoft.Json;
using EvneZo.Extensions;
using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Reports.Entities;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using WorkingCashDeskDocuments = EvneZo.Reports.Entities.WorkingCashDeskDocuments;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        #region Vehicle

        /// <summary>
        /// Upserts a vehicle keyed on Registration. A count query first checks whether the row
        /// exists, then either the UPDATE or the INSERT runs. The UPDATE rewrites every other
        /// column but never Registration, since that is its key. Both paths set MarkToUpdate to 1.
        /// </summary>
        public void UpdateVehicle(Vehicle vehicle)
        {
            using DbConnection connection = InitConnection(isAttachedInternalDB: false);
            if (connection.ExecuteScalar<int>("SELECT COUNT(1) FROM Vehicle WHERE Registration=@Registration;", vehicle) > 0)
            {
                connection.Execute("UPDATE Vehicle SET Code=@Code,VIN=@VIN,Brand=@Brand,Model=@Model,Fuel=@Fuel,Color=@Color,Description=@Description,Date=@Date,IsActive=@IsActive,CustomerId=@CustomerId,CustomerDeviceId=@CustomerDeviceId,MarkToUpdate=1 WHERE Registration=@Registration;", vehicle);
                return;
            }

            connection.Execute("INSERT INTO Vehicle (Registration,Code,VIN,Brand,Model,Fuel,Color,Description,Date,IsActive,CustomerId,CustomerDeviceId,MarkToUpdate)VALUES (@Registration,@Code,@VIN,@Brand,@Model,@Fuel,@Color,@Description,@Date,@IsActive,@CustomerId,@CustomerDeviceId,1);", vehicle);
        }

        /// <summary>
        /// Deletes by registration; nothing happens when no row matches.
        /// </summary>
        public void DeleteVehicle(string registration)
        {
            using DbConnection connection = InitConnection(isAttachedInternalDB: false);
            connection.Execute("DELETE FROM Vehicle WHERE Registration=@Registration;", new { Registration = registration });
        }

        /// <summary>
        /// Returns the Code of the first row, which holds the whole brand list as a single text
        /// value, or null when the table has no row.
        /// </summary>
        public string GetVehicleBrands()
        {
            using DbConnection connection = InitConnection(isAttachedInternalDB: false);
            return connection.QueryFirstOrDefault<string>("SELECT Code FROM VehicleBrand;");
        }

        /// <summary>
        /// Models, fuels and colours use the same single-row read against their own tables.
        /// </summary>
        public string GetVehicleModels()
        {
            using DbConnection connection = InitConnection(isAttachedInternalDB: false);
            return connection.QueryFirstOrDefault<string>("SELECT Code FROM VehicleModel;");
        }

        public string GetVehicleFuels()
        {
            using DbConnection connection = InitConnection(isAttachedInternalDB: false);
            return connection.QueryFirstOrDefault<string>("SELECT Code FROM VehicleFuel;");
        }

        public string GetVehicleColors()
        {
            using DbConnection connection = InitConnection(isAttachedInternalDB: false);
            return connection.QueryFirstOrDefault<string>("SELECT Code FROM VehicleColor;");
        }

        public void UpdateVehicleBrands(string brands)
        {
            using DbConnection connection = InitConnection(isAttachedInternalDB: false);
            // The one row holding the whole list is replaced; an empty list is kept as an empty text.
            connection.Execute("DELETE FROM VehicleBrand; INSERT INTO VehicleBrand (Code) VALUES (COALESCE(@brands,''));", new { brands });
        }

        /// <summary>
        /// This works like UpdateVehicleBrands. Both statements go in one Execute call, and the
        /// DELETE runs first so the table ends with exactly one row. A null list is stored as ''.
        /// </summary>
        public void UpdateVehicleModels(string models)
        {
            using DbConnection connection = InitConnection(isAttachedInternalDB: false);
            connection.Execute("DELETE FROM VehicleModel; INSERT INTO VehicleModel (Code) VALUES (COALESCE(@models,''));", new { models });
        }

        public void UpdateVehicleFuels(string fuels)
        {
            using DbConnection connection = InitConnection(isAttachedInternalDB: false);
            connection.Execute("DELETE FROM VehicleFuel; INSERT INTO VehicleFuel (Code) VALUES (COALESCE(@fuels,''));", new { fuels });
        }

        public void UpdateVehicleColors(string colors)
        {
            using DbConnection connection = InitConnection(isAttachedInternalDB: false);
            connection.Execute("DELETE FROM VehicleColor; INSERT INTO VehicleColor (Code) VALUES (COALESCE(@colors,''));", new { colors });
        }

        #endregion

        #region Transport Document

        /// <summary>
        /// Lists transport documents that have no DocumentCode yet, whose header type id is between
        /// 7 and 11. A document stays listed until one day after its cargo date: a CargoDate of
        /// 10:00 drops out at 10:00 the next day. InitBillingDocumentTypes runs before the query
        /// because the query inner-joins BillingDocumentType. The log join is a LEFT join, so
        /// documents with no log row still appear, with null ErrorCode and ErrorMessage.
        /// </summary>
        public IEnumerable<DocumentApiCode> GetTransportDocumentLog()
        {
            using DbConnection connection = InitConnection(isAttachedInternalDB: true);
            InitBillingDocumentTypes(connection);

            // Number is built from the type code, a space, the series code, a slash and the
            // number. For example, type FT, series A and number 12 give "FT A/12".
            const string query = """
                SELECT dh.Id, dh.DeviceId, dh.DocumentDate, CONCAT(dt.Code, ' ', bn.Code, '/', dh.Number) AS 'Number', t.VehicleID, t.CargoDate, tl.ErrorCode, tl.ErrorMessage, t.DocumentCode, dh.Status 
                FROM TransportDocument t 
                INNER JOIN DocumentHeader dh ON dh.Id = t.DocumentHeaderId AND dh.DeviceId = t.DocumentHeaderDeviceId 
                INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId 
                INNER JOIN BillingDocumentType dt ON dt.Id = dh.TypeId 
                LEFT OUTER JOIN TransportDocumentLog tl ON tl.DocumentHeaderId = dh.Id AND tl.DocumentHeaderDeviceId = dh.DeviceId 
                WHERE t.DocumentCode IS NULL 
                AND dh.TypeId >= 7 AND dh.TypeId <= 11 
                AND DATETIME(t.CargoDate,'+1 day') > @now 
                ORDER BY dh.Number; 
                """;

            return connection.Query<DocumentApiCode>(query, new { now = DateTime.Now });
        }

        /// <summary>
        /// Returns the same columns for one document, found by its (Id, DeviceId) pair. There is no
        /// filter on code, type or date here. The result is null when the document has no transport
        /// row, and it is the first row when several log rows match.
        /// </summary>
        public DocumentApiCode GetTransportDocumentLog(int documentId, int documentdeviceid)
        {
            using DbConnection connection = InitConnection(isAttachedInternalDB: true);
            InitBillingDocumentTypes(connection);

            const string query = """
                SELECT dh.Id, dh.DeviceId, dh.DocumentDate, CONCAT(dt.Code, ' ', bn.Code, '/', dh.Number) AS 'Number', t.VehicleID, t.CargoDate, tl.ErrorCode, tl.ErrorMessage, t.DocumentCode, dh.Status 
                FROM TransportDocument t 
                INNER JOIN DocumentHeader dh ON dh.Id = t.DocumentHeaderId AND dh.DeviceId = t.DocumentHeaderDeviceId 
                INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId 
                INNER JOIN BillingDocumentType dt ON dt.Id = dh.TypeId 
                LEFT OUTER JOIN TransportDocumentLog tl ON tl.DocumentHeaderId = dh.Id AND tl.DocumentHeaderDeviceId = dh.DeviceId 
                WHERE t.DocumentHeaderId=@documentId AND t.DocumentHeaderDeviceId=@documentdeviceid; 
                """;

            return connection.QueryFirstOrDefault<DocumentApiCode>(query, new { documentId, documentdeviceid });
        }

        #endregion

        #region Users

        /// <summary>
        /// Active users, sorted by their Order column and then by UserName.
        /// </summary>
        public IEnumerable<User> GetUsersActive()
        {
            using DbConnection connection = InitConnection(isAttachedInternalDB: false);

            // Order is quoted with backticks because it is a reserved SQL word.
            var data = connection.Query<User>("SELECT * FROM User WHERE IsActive=1 ORDER BY `Order`, UserName;");
            // Names are stored encrypted and are decrypted with the first device entry from local
            // settings (the keys are device ids, so there may be no key 0). When there are no
            // devices the names are returned still encrypted. Blank names are left as they are.
            if (data != null && data.Any())
            {
                // Local settings are read once per call, not once per user.
                LocalSettings localSettings = GetLocalSettings();
                foreach (User user in data)
                {
                    if (string.IsNullOrWhiteSpace(user.Name)) continue;
                    if (localSettings.Devices.Count > 0) user.Name = CryptoString.Decrypt(user.Name, localSettings.Devices.Values.First());
                }
            }

            return data;
        }

        /// <summary>
        /// Works like GetUsersActive but includes inactive users; the same decryption rules apply.
        /// </summary>
        public IEnumerable<User> GetUsersAll()
        {
            using DbConnection connection = InitConnection(isAttachedInternalDB: false);

            var data = connection.Query<User>("SELECT * FROM User ORDER BY `Order`, UserName;");
            if (data != null && data.Any())
            {
                LocalSettings localSettings = GetLocalSettings();
                foreach (User user in data)
                {
                    if (string.IsNullOrWhiteSpace(user.Name)) continue;
                    if (localSettings.Devices.Count > 0) user.Name = CryptoString.Decrypt(user.Name, localSettings.Devices.Values.First());
                }
            }

            return data;
        }

        /// <summary>
        /// Returns null for an unknown id, before any settings are read.
        /// </summary>
        public User UserGetById(string userid)
        {
            using DbConnection connection = InitConnection(isAttachedInternalDB: false);

            User user = connection.QueryFirstOrDefault<User>("SELECT * FROM User WHERE UserId=@userid;", new { userid });
            if (user == null) return null;

            LocalSettings localSettings = GetLocalSettings();
            // The name is decrypted with the first device entry, when there is one (the keys are
            // device ids, so there may be no key 0).
            if (localSettings.Devices.Count > 0) user.Name = CryptoString.Decrypt(user.Name, localSettings.Devices.Values.First());
            return user;
        }

        /// <summary>
        /// Looks the user up by UserName and decrypts the name like UserGetById.
        /// </summary>
        public User UserGetByUsername(string username)
        {
            using DbConnection connection = InitConnection(isAttachedInternalDB: false);

            User user = connection.QueryFirstOrDefault<User>("SELECT * FROM User WHERE UserName=@username;", new { username });
            if (user == null) return null;

            LocalSettings localSettings = GetLocalSettings();
            if (localSettings.Devices.Count > 0) user.Name = CryptoString.Decrypt(user.Name, localSettings.Devices.Values.First());
            return user;
        }

        /// <summary>
        /// Collects every denied-module row for the user into an array, which is empty when there
        /// are none.
        /// </summary>
        public UserDeniedModule[] GetUserDeniedModules(string userid)
        {
            using DbConnection connection = InitConnection(isAttachedInternalDB: false);
            return [.. connection.Query<UserDeniedModule>("SELECT * FROM UserDeniedModule WHERE UserId=@userid;", new { userid })];
        }
        #endregion

        #region Vat

        /// <summary>
        /// Uses the end of the current day as taxDate, so history rows with no EndDate are always
        /// kept.
        /// </summary>
        public IEnumerable<Vat> GetVats() => GetVats(DateTime.Now.EndOfDay());

        /// <summary>
        /// Loads the active VATs, plus the history rows whose EndDate is at or after the current
        /// moment. When EndDate is null, taxDate is compared instead, so an open-ended row is kept
        /// only if taxDate is not earlier than now. StartDate is not checked, so rates that start
        /// in the future are included too.
        /// </summary>
        public IEnumerable<Vat> GetVats(DateTime taxDate)
        {
            using DbConnection connection = InitConnection(isAttachedInternalDB: false);

            IEnumerable<Vat> taxes = connection.Query<Vat>("SELECT * FROM Vat WHERE IsActive = 1;");
            IEnumerable<VatHistory> taxHistories = connection.Query<VatHistory>("SELECT * FROM VatHistory WHERE COALESCE(EndDate, @taxDate) >= @now;", new { taxDate, now = DateTime.Now });

            foreach (Vat tax in taxes)
            {
                // Where is deferred, so each tax's VatHistory filters the full history list again
                // every time it is enumerated.
                IEnumerable<VatHistory> taxHistory = taxHistories.Where(t => t.VatId == tax.Id);
                tax.VatHistory = taxHistory;
            }

            // The VatHistory values assigned in the loop stay on the returned objects because
            // Dapper's default buffered query returns a materialised list.
            return taxes;
        }

        /// <summary>
        /// Uses the current moment, not the end of the day as GetVats does.
        /// </summary>
        public IEnumerable<VatValue> GetVatValues() => GetVatValues(DateTime.Now);

        /// <summary>
        /// Returns the rates in force at date for active VATs. A row qualifies when StartDate &lt;=
        /// date and date &lt;= EndDate; a null EndDate is replaced by date, which makes it
        /// open-ended. Tax is rounded to two places through ROUND_ACCOUNTING, but Description is
        /// built from the unrounded Tax. The highest rate comes first, with ties ordered by Code.
        /// </summary>
        public IEnumerable<VatValue> GetVatValues(DateTime date)
        {
            using DbConnection connection = InitConnection(isAttachedInternalDB: true);
            const string query = """
                SELECT vh.Id, vh.VatId, ROUND_ACCOUNTING(vh.Tax, 2) Tax, v.Code, v.RegionId, v.CountryId
                , CONCAT(vh.Tax, ': ', v.Description) AS 'Description'
                , vh.ExemptionDetails
                , vh.ExemptionCode
                FROM VatHistory vh
                INNER JOIN Vat v ON v.Id = vh.VatId
                WHERE
                	v.IsActive = 1
                	AND @date BETWEEN vh.StartDate AND COALESCE(vh.EndDate, @date)
                ORDER BY vh.Tax DESC, v.Code;
                """;

            return connection.Query<VatValue>(query, new { date });
        }

        /// <summary>
        /// Returns every VAT, inactive ones included, each with all of its history rows and no date
        /// filter.
        /// </summary>
        public IEnumerable<Vat> GetVatsAll()
        {
            using DbConnection connection = InitConnection(isAttachedInternalDB: false);

            IEnumerable<Vat> taxes = connection.Query<Vat>("SELECT * FROM Vat;");
            IEnumerable<VatHistory> taxHistories = connection.Query<VatHistory>("SELECT * FROM VatHistory;");

            foreach (Vat tax in taxes)
            {
                IEnumerable<VatHistory> taxHistory = taxHistories.Where(t => t.VatId == tax.Id);
                tax.VatHistory = taxHistory;
            }

            return taxes;
        }

        /// <summary>
        /// Returns null for an unknown code. Otherwise VatHistory holds at most one row. With LIMIT
        /// 1 and no ORDER BY, the database decides which row that is. Dapper reads the Id parameter
        /// from the tax object.
        /// </summary>
        public Vat GetVatHistoryByTaxCode(string taxCode)
        {
            using DbConnection connection = InitConnection(isAttachedInternalDB: false);
            Vat tax = connection.QueryFirstOrDefault<Vat>("SELECT * FROM Vat WHERE Code = @taxCode;", new { taxCode });

            if (tax != null)
            {
                tax.VatHistory = connection.Query<VatHistory>("SELECT * FROM VatHistory WHERE VatId = @Id LIMIT 1;", tax);
            }

            return tax;
        }

        /// <summary>
        /// A null or empty input returns before any connection is opened. Only IsActive is written,
        /// and Dapper runs the UPDATE once for each element of the sequence.
        /// </summary>
        public void UpdateVatHistory(IEnumerable<Vat> vats)
        {
            if (vats == null || !vats.Any()) return;
            using DbConnection connection = InitConnection(isAttachedInternalDB: false);
            connection.Execute("UPDATE Vat SET IsActive=@IsActive WHERE Id=@Id;", vats);
        }

        /// <summary>
        /// Returns every CountryRegion row without filtering.
        /// </summary>
        public IEnumerable<CountryRegion> GetCountryRegions()
        {
            using DbConnection connection = InitConnection(isAttachedInternalDB: false);
            return connection.Query<CountryRegion>("SELECT * FROM CountryRegion;");
        }
        #endregion

        #region Reports

        /// <summary>
        /// Groups the documents by type and series code, in series-code order, and gives each
        /// group's type name plus its lowest and highest number. For example, series A numbers 3, 4
        /// and 9 give "A/3" to "A/9". Unlike the totals methods, this does no status or number
        /// filtering. Each document needs a BillingNumber, and First throws when a TypeId has no
        /// entry in GenerateData.
        /// </summary>
        public IEnumerable<WorkingCashDeskDocuments> GetWorkingCashDeskDocuments(IEnumerable<DocumentHeader> documents)
        {
            var data = from d in documents
                       group d by new { d.TypeId, d.BillingNumber.Code } into g
                       orderby g.Key.Code
                       select g;

            IEnumerable<BillingDocumentType> docTypes = BillingDocumentType.GenerateData();
            List<WorkingCashDeskDocuments> docs = [];
            foreach (var g in data)
            {
                docs.Add(new WorkingCashDeskDocuments
                {
                    Name = docTypes.First(d => d.Id == (int)g.Key.TypeId).Name,
                    InitialDocNo = g.Key.Code + "/" + g.Min(d => d.Number).ToString(),
                    EndDocNo = g.Key.Code + "/" + g.Max(d => d.Number).ToString()
                });
            }

            return docs;
        }

        /// <summary>
        /// Counts only Normal documents with a Number above 0. Type ids up to 3 and debit notes are
        /// added, credit notes are subtracted, and other types are left out. For example, a 100
        /// invoice and a 30 credit note give a gross total of 70. The results are formatted as
        /// currency in the current culture.
        /// </summary>
        public WorkingCashDeskTotals GetWorkingCashDeskTotals(IEnumerable<DocumentHeader> documents)
        {
            var data = documents.Where(d => d.Status == Models.DocumentStatus.Normal && d.Number > 0);
            var invoices = data.Where(d => (int)d.TypeId <= 3).Select(d => new DocumentTotals { Total = d.Total, AffectedValue = d.AffectedValue, VATValue = d.VATValue });
            var debitnotes = data.Where(d => d.TypeId == Models.DocumentType.ND).Select(d => new DocumentTotals { Total = d.Total, AffectedValue = d.AffectedValue, VATValue = d.VATValue });
            var creditnotes = data.Where(d => d.TypeId == Models.DocumentType.NC).Select(d => new DocumentTotals { Total = d.Total, AffectedValue = d.AffectedValue, VATValue = d.VATValue });

            decimal grossTotal = 0;
            decimal vatTotal = 0;
            decimal netTotal = 0;

            if (invoices != null && invoices.Any()) foreach (DocumentTotals document in invoices) { grossTotal += document.Total; vatTotal += document.VATValue; netTotal += document.AffectedValue; }
            if (debitnotes != null && debitnotes.Any()) foreach (DocumentTotals document in debitnotes) { grossTotal += document.Total; vatTotal += document.VATValue; netTotal += document.AffectedValue; }
            // Credit notes reduce all three totals.
            if (creditnotes != null && creditnotes.Any()) foreach (DocumentTotals document in creditnotes) { grossTotal -= document.Total; vatTotal -= document.VATValue; netTotal -= document.AffectedValue; }

            return new WorkingCashDeskTotals
            {
                GrossTotal = grossTotal.ToString("C", CultureInfo.CurrentCulture),
                NetTotal = netTotal.ToString("C", CultureInfo.CurrentCulture),
                TaxTotal = vatTotal.ToString("C", CultureInfo.CurrentCulture)
            };
        }

        /// <summary>
        /// Uses the same Normal and Number &gt; 0 filter as GetWorkingCashDeskTotals, but sums
        /// every type as positive, credit notes included. Groups come in the order each type first
        /// appears in the input. A TypeId missing from GenerateData makes the Name lookup
        /// dereference null. Values use the "N" format, which has no currency symbol.
        /// </summary>
        public IEnumerable<WorkingCashDeskTotalsByDoc> GetWorkingCashDeskTotalsByDoc(IEnumerable<DocumentHeader> documents)
        {
            var data = documents.Where(d => d.Status == Models.DocumentStatus.Normal && d.Number > 0);
            IEnumerable<BillingDocumentType> docTypes = BillingDocumentType.GenerateData();
            var totals = data.GroupBy(d => d.TypeId).Select(g => new { Name = docTypes.FirstOrDefault(t => t.Id == (int)g.Key)!.Name, GrossTotal = g.Sum(c => c.Total), NetTotal = g.Sum(c => c.AffectedValue), TaxTotal = g.Sum(c => c.VATValue) });

            List<WorkingCashDeskTotalsByDoc> docTotals = [];
            if (totals != null && totals.Any()) foreach (var t in totals)
            {
                docTotals.Add(new WorkingCashDeskTotalsByDoc
                {
                    Name = t.Name,
                    GrossTotal = t.GrossTotal.ToString("N", CultureInfo.CurrentCulture),
                    NetTotal = t.NetTotal.ToString("N", CultureInfo.CurrentCulture),
                    TaxTotal = t.TaxTotal.ToString("N", CultureInfo.CurrentCulture)
                });
            }

            // The list is copied into an array for the return value.
            return [.. docTotals];
        }

        #endregion
    }
}
