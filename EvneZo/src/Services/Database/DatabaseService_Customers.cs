/*
 * Data-access methods of a partial database service. Each public method opens its own connection
 * with InitConnection, runs Dapper SQL on it and disposes it on return. The tables covered are
 * retention taxes, rooms, sizes, tables, tax exemptions, temporary product VAT and product
 * batches, plus bulk reassignments on products and customers. Three tax exemption reads first fill
 * an empty TaxExemption table from TaxExemption.GenerateData, so a read can also write. Save
 * methods treat Id 0 as new, filling DeviceId from GetDeviceId and Id from GetNextTableId before
 * inserting. The two private helpers take the caller's connection and transaction so they can join
 * a larger unit of work.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using Dapper;
using EvneZo.Interfaces;
using EvneZo.Models;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository
    {
        #region Retention taxes

        /// <summary>
        /// Looks for a match in the supplied list, not in the database: equal Tax and RetentionType
        /// compared case-insensitively, so an incoming {Tax 23, "irs"} matches a listed {23, "IRS"}
        /// and becomes an update. With no match the whole row is inserted. Both statements run on
        /// the caller's connection and optional transaction.
        /// </summary>
        private void UpdateRetentionTax(RetentionTax retentionTax, IEnumerable<RetentionTax> existingRetentionTaxes, DbConnection connection, DbTransaction transaction = null)
        {
            var existing = existingRetentionTaxes.FirstOrDefault(c =>
                c.Tax == retentionTax.Tax && string.Equals(c.RetentionType, retentionTax.RetentionType, StringComparison.OrdinalIgnoreCase));

            if (existing == null)
            {
                connection.Execute(
@"INSERT INTO RetentionTax (IsActive,LastUpdateDate,Name,RetentionCode,RetentionType,Tax) 
VALUES (@IsActive,@LastUpdateDate,@Name,@RetentionCode,@RetentionType,@Tax);", retentionTax, transaction);
                return;
            }

            // Only IsActive and Name are rewritten, so RetentionCode and LastUpdateDate keep their
            // stored values for an existing retention tax.
            connection.Execute("UPDATE RetentionTax SET IsActive=@IsActive,Name=@Name WHERE Tax=@Tax AND RetentionType=@RetentionType;",
                retentionTax, transaction);
        }

        #endregion

        #region Rooms

        public IEnumerable<Room> GetRooms()
        {
            using var connection = InitConnection();

            // buffered: true reads every row into memory before the using declaration disposes the
            // connection at method exit, so the returned sequence stays readable afterwards.
            return connection.Query<Room>("SELECT * FROM Room ORDER BY OrderPOS;", null, buffered: true);
        }

        public IEnumerable<Room> GetRoomsAtive()
        {
            using var connection = InitConnection();

            return connection.Query<Room>("SELECT * FROM Room WHERE IsActive=1 ORDER BY OrderPOS;", null, buffered: true);
        }

        #endregion

        #region Sizes

        public Size[] GetSize()
        {
            using var connection = InitConnection();

            // Order is back-quoted because it is an SQL keyword. ToArray materialises the rows
            // before the connection is disposed.
            return connection.Query<Size>("SELECT * FROM Size WHERE IsActive = 1 ORDER BY `Order`;").ToArray();
        }

        #endregion

        #region Tables

        public IEnumerable<Table> GetTables()
        {
            using var connection = InitConnection();

            return connection.Query<Table>("SELECT * FROM `Table` ORDER BY OrderPOS;", null, buffered: true);
        }

        public IEnumerable<Table> GetTablesActive()
        {
            using var connection = InitConnection();

            return connection.Query<Table>("SELECT * FROM `Table` WHERE IsActive=1 ORDER BY OrderPOS;", null, buffered: true);
        }

        #endregion

        #region Tax exemptions

        public IEnumerable<TaxExemption> TaxExemptionsGet()
        {
            using var connection = InitConnection();

            // On an empty table the seed rows are inserted first, so the first call also writes
            // data.
            if (connection.ExecuteScalar<int>("SELECT COUNT(1) FROM TaxExemption;") <= 0)
            {
                // DeviceId is fixed at 0 for seeded rows. Dapper runs the statement once for each
                // element of the generated sequence.
                connection.Execute(@"INSERT INTO TaxExemption (Id,DeviceId,Code,BillingDetail,LegalCode,IsActive)
VALUES(@Id,0,@Code,@BillingDetail,@LegalCode,@IsActive);",
                    TaxExemption.GenerateData());
            }

            // Inactive exemptions are left out here, unlike TaxExemptionsGetAll. Dapper buffers by
            // default, so the rows outlive the connection.
            return connection.Query<TaxExemption>("SELECT * FROM TaxExemption WHERE IsActive=1 ORDER BY Code;");
        }

        public IEnumerable<TaxExemption> TaxExemptionsGetAll()
        {
            using var connection = InitConnection();

            if (connection.ExecuteScalar<int>("SELECT COUNT(1) FROM TaxExemption;") <= 0)
            {
                InsertTaxExemptions(TaxExemption.GenerateData(), connection);
            }

            return connection.Query<TaxExemption>("SELECT * FROM TaxExemption ORDER BY Code;", null, buffered: true);
        }

        /// <summary>
        /// The delete and the insert are separate statements with no transaction. If the insert
        /// fails, the table stays empty until a later seeding read refills it.
        /// </summary>
        public void TaxExemptionsForceRefresh()
        {
            using var connection = InitConnection();

            connection.Execute("DELETE FROM TaxExemption;");

            InsertTaxExemptions(TaxExemption.GenerateData(), connection);
        }

        public void TaxExemptionsUpdate(IEnumerable<TaxExemption> taxExemptions)
        {
            // A null or empty list returns before the delete, so an empty update never wipes the
            // existing exemptions.
            if (taxExemptions == null || !taxExemptions.Any()) return;

            using var connection = InitConnection();

            connection.Execute("DELETE FROM TaxExemption;");

            InsertTaxExemptions(taxExemptions, connection);
        }

        /// <summary>
        /// Shared by seeding and replacement. Every row is stored with DeviceId 0, whatever the
        /// objects carry.
        /// </summary>
        private void InsertTaxExemptions(IEnumerable<TaxExemption> taxExemptions, DbConnection connection)
        {
            connection.Execute(
@"INSERT INTO TaxExemption (Id,DeviceId,Code,BillingDetail,LegalCode,IsActive)
VALUES(@Id,0,@Code,@BillingDetail,@LegalCode,@IsActive);", taxExemptions);
        }
        #endregion

        #region ProductTempVat

        /// <summary>
        /// BETWEEN includes both ends, so a VAT period is in force on its StartDate and on its
        /// EndDate.
        /// </summary>
        public IEnumerable<ProductTempVat> GetProductTempVats(DateTime dateTime)
        {
            using var connection = InitConnection();

            return connection.Query<ProductTempVat>(
                "SELECT * FROM ProductTempVat WHERE @dateTime BETWEEN StartDate AND EndDate;",
                 new { dateTime });
        }

        /// <summary>
        /// The left joins keep periods whose VatId or TaxExemptionId has no matching row; VatCode
        /// and TaxExemptionCode then come back null.
        /// </summary>
        public IEnumerable<ProductTempVat> GetProductTempVat(int productId, int productDeviceId)
        {
            using var connection = InitConnection();

            return connection.Query<ProductTempVat>(
@"SELECT pv.*, v.Code AS 'VatCode', te.Code AS 'TaxExemptionCode' 
FROM ProductTempVat pv 
LEFT OUTER JOIN Vat v ON v.Id=pv.VatId 
LEFT OUTER JOIN TaxExemption te ON te.Id = pv.TaxExemptionId 
WHERE pv.ProductId = @productId AND pv.ProductDeviceId=@productDeviceId;", new
                {
                    productId,
                    productDeviceId
                });
        }

        /// <summary>
        /// The passed object is changed on insert, so afterwards the caller holds its new DeviceId
        /// and Id. An update never changes ProductId or ProductDeviceId.
        /// </summary>
        public void UpdateProductTempVat(ProductTempVat productTempVat)
        {
            using var connection = InitConnection();

            string sqlCommand;

            if (productTempVat.Id == 0)
            {
                productTempVat.DeviceId = GetDeviceId();
                productTempVat.Id = GetNextTableId(connection, productTempVat.DeviceId, nameof(ProductTempVat)); ;

                sqlCommand = @"INSERT INTO ProductTempVat (Id,DeviceId,ProductId,ProductDeviceId,VatId,TaxExemptionId,StartDate,EndDate,PVP1,PVP2,PVP3,PVP4,PVP5,PVP6) VALUES (@Id,@DeviceId,@ProductId,@ProductDeviceId,@VatId,@TaxExemptionId,@StartDate,@EndDate,@PVP1,@PVP2,@PVP3,@PVP4,@PVP5,@PVP6);";
            }
            else
            {
                sqlCommand = @"UPDATE ProductTempVat SET VatId=@VatId,TaxExemptionId=@TaxExemptionId,StartDate=@StartDate,EndDate=@EndDate,PVP1=@PVP1,PVP2=@PVP2,PVP3=@PVP3,PVP4=@PVP4,PVP5=@PVP5,PVP6=@PVP6 WHERE Id=@Id AND DeviceId=@DeviceId;";
            }

            connection.Execute(sqlCommand, productTempVat);
        }

        public void DeleteProductTempVat(int id, int deviceId)
        {
            using var connection = InitConnection();

            connection.Execute("DELETE FROM ProductTempVat WHERE Id=@id AND DeviceId=@deviceId;",
                new { id, deviceId });
        }

        #endregion

        #region ProductBatch

        /// <summary>
        /// Runs a count and then a page query that share the same WHERE text and parameters. The
        /// page query runs only when the count is above zero; otherwise Data is left unset. search
        /// must equal Code exactly. The default order is earliest expiry first, then oldest Date.
        /// </summary>
        public PaggedData<ProductBatch> GetProductBatchesAll(int productId, int productDeviceId, int skip, int take, string search, string orderBy, SortDirection sortDirection)
        {
            using var connection = InitConnection();

            PaggedData<ProductBatch> price = new PaggedData<ProductBatch>();

            var dynamicParameters = new DynamicParameters();
            dynamicParameters.Add("@skip", skip);
            dynamicParameters.Add("@take", take);
            dynamicParameters.Add("@productId", productId);
            dynamicParameters.Add("@productDeviceId", productDeviceId);

            string sqlCommand = "SELECT * FROM ProductBatch ";
            string sqlCommand2 = "SELECT COUNT(*) FROM ProductBatch ";
            string filters = "WHERE ProductId = @productId AND ProductDeviceId = @productDeviceId ";
            string order = "ORDER BY ExpirationDate ASC, Date ASC ";
            // Skips @skip rows and returns at most @take, so skip 20 with take 10 gives rows 21 to
            // 30.
            string limit = "LIMIT @skip,@take;";

            if (!string.IsNullOrWhiteSpace(search))
            {
                filters += "AND Code = @search ";
                dynamicParameters.Add("@search", search);
            }

            if (!string.IsNullOrWhiteSpace(orderBy))
            {
                // Backticks inside the column name are doubled so the name cannot close the quoted
                // identifier. For example, "Quantity" with DESC gives ORDER BY `Quantity` DESC.
                order = $"ORDER BY `{orderBy.Replace("`", "``")}` ";
                order += sortDirection == SortDirection.ASC ? "ASC " : "DESC ";
            }

            // The count has no ORDER BY or LIMIT, so it reports every matching row for the pager,
            // not just the page size.
            price.NumberOfRows = connection.ExecuteScalar<int>(sqlCommand2 + filters, dynamicParameters);

            if (price.NumberOfRows > 0)
            {
                price.Data = connection.Query<ProductBatch>(sqlCommand + filters + order + limit, dynamicParameters, buffered: true).ToList();
            }

            return price;
        }

        public void UpdateProductBatch(ProductBatch productBatch)
        {
            using var connection = InitConnection();

            string sqlCommand;

            if (productBatch.Id == 0)
            {
                // SystemEntryDate is set only here, so an update keeps the original entry time.
                productBatch.SystemEntryDate = DateTime.Now;
                productBatch.DeviceId = GetDeviceId();
                productBatch.Id = GetNextTableId(connection, productBatch.DeviceId, nameof(ProductBatch));

                sqlCommand = @"INSERT INTO ProductBatch (Id,DeviceId,ProductId,ProductDeviceId,Code,Quantity,IsActive,FeatureAddOn,Date,ExpirationDate,LastUpdateDate,SystemEntryDate) 
VALUES (@Id,@DeviceId,@ProductId,@ProductDeviceId,@Code,@Quantity,@IsActive,@FeatureAddOn,@Date,@ExpirationDate,@LastUpdateDate,@SystemEntryDate);";
            }
            else
            {
                sqlCommand = @"UPDATE ProductBatch SET Code=@Code,Quantity=@Quantity,IsActive=@IsActive,FeatureAddOn=@FeatureAddOn,
Date=@Date,ExpirationDate=@ExpirationDate,LastUpdateDate=@LastUpdateDate 
WHERE Id=@Id AND DeviceId=@DeviceId;";
            }

            // Set after the SQL is chosen but before it runs, so inserts and updates both store
            // the current time.
            productBatch.LastUpdateDate = DateTime.Now;

            connection.Execute(sqlCommand, productBatch);
        }

        public void RevokeProductBatch(ProductBatch productBatch)
        {
            using var connection = InitConnection();

            // Revoking also sets IsActive to 0, which drops the batch from GetProductBatch
            // results.
            productBatch.RevokeDate = DateTime.Now;

            connection.Execute("UPDATE ProductBatch SET RevokeDate=@RevokeDate,RevokeReason=@RevokeReason,IsActive=0 WHERE Id=@id AND DeviceId=@deviceId;",
                productBatch);
        }

        /// <summary>
        /// Subtracts each line's Quantity from the batch named by BatchId and BatchDeviceId; Dapper
        /// runs the update once per line. When no connection is passed, one is opened here and
        /// closed afterwards. A caller's connection is left open for the caller to manage.
        /// </summary>
        private void ProductBatchMoveStock(IEnumerable<ProductBatchLine> batchLines, DbConnection connection = null, DbTransaction transaction = null)
        {
            if (batchLines == null || !batchLines.Any()) return;

            bool useLocalConnection = connection == null;

            if (connection == null)
            {
                connection = InitConnection();
            }

            // Atualiza o stock dos lotes
            connection.Execute(
@"UPDATE ProductBatch SET Quantity=Quantity-@Quantity WHERE Id=@BatchId AND DeviceId=@BatchDeviceId",
            batchLines, transaction);

            // Se está a usar uma ligação local, então precisa de fechar e dispor.
            if (useLocalConnection)
            {
                connection.Close();
                connection.Dispose();
            }
        }

        /// <summary>
        /// Returns only active batches with stock left, using the product's Id and DeviceId as
        /// parameters. FEFO lists the earliest expiry first, LIFO the newest Date first and FIFO
        /// the oldest Date first; any other BatchTypeId adds no ORDER BY.
        /// </summary>
        public IEnumerable<ProductBatch> GetProductBatch(Product product)
        {
            using var connection = InitConnection();

            string sqlCommand =
@"SELECT * 
FROM ProductBatch 
WHERE ProductId=@Id AND ProductDeviceId=@DeviceId 
AND IsActive=1 
AND Quantity > 0 ";

            if (product.BatchTypeId == BatchType.FEFO)
            {
                sqlCommand += "ORDER BY ExpirationDate ASC ";
            }
            else if (product.BatchTypeId == BatchType.LIFO)
            {
                sqlCommand += "ORDER BY Date DESC ";
            }
            else if (product.BatchTypeId == BatchType.FIFO)
            {
                sqlCommand += "ORDER BY Date ASC ";
            }
            
            return connection.Query<ProductBatch>(sqlCommand, product);
        }

        #endregion

        /// <summary>
        /// Counts customers and products linked to an inactive tax exemption. Each non-zero count
        /// adds one warning, code 1000 for customers and 2000 for products. When both counts are
        /// zero the list is empty.
        /// </summary>
        public Task<IEnumerable<Warnings>> Warnings()
        {
            return Task.Run<IEnumerable<Warnings>>(() =>
            {
                using var connection = InitConnection();

                var customersCount = connection.ExecuteScalar<int>(@"SELECT COUNT(*) FROM Customer c INNER JOIN TaxExemption t ON t.Id = c.TaxExemptionId WHERE t.IsActive = 0;");

                var productsCount = connection.ExecuteScalar<int>(@"SELECT COUNT(*) FROM Product p INNER JOIN TaxExemption t ON t.Id = p.TaxExemptionId WHERE t.IsActive = 0;");

                List<Warnings> warnings = new List<Warnings>();

                if (customersCount > 0)
                {
                    warnings.Add(new Warnings(1000, @"Existem clientes com motivo de isenção do IVA inválido.
Por favor, clique no botão ""Resolver"" e de seguida na opção ""Operações""."));
                }

                if (productsCount > 0)
                {
                    warnings.Add(new Warnings(2000, @"Existem produtos com motivo de isenção do IVA inválido.
Por favor, clique no botão ""Resolver"" e de seguida na opção ""Operações""."));
                }

                return warnings;
            });
        }

        /// <summary>
        /// Returns the number of products changed. An old value of null with a new value set
        /// targets products without an exemption. In every other case the equality test is used, so
        /// null for both matches no rows, since TaxExemptionId = NULL is never true in SQL.
        /// </summary>
        public Task<int> UpdateProductsTaxExemptions(int? oldTaxExemption, int? newTaxExemption)
        {
            return Task.Run(() =>
            {
                using var connection = InitConnection();

                if (!oldTaxExemption.HasValue && newTaxExemption.HasValue)
                {
                    return connection.Execute(
@"UPDATE Product SET TaxExemptionId=@newTaxExemption WHERE TaxExemptionId IS NULL;", new { newTaxExemption });
                }

                return connection.Execute(
@"UPDATE Product SET TaxExemptionId=@newTaxExemption WHERE TaxExemptionId=@oldTaxExemption;", new { oldTaxExemption, newTaxExemption });
            });
        }

        public Task<int> UpdateProductsVats(int oldVat, int newVat)
        {
            return Task.Run(() =>
            {
                using var connection = InitConnection();

                return connection.Execute(
@"UPDATE Product SET VatId=@newVat WHERE VatId=@oldVat;", new { oldVat, newVat });
            });
        }

        /// <summary>
        /// Categories are identified by Id together with DeviceId, so both parts must match for a
        /// product to be moved.
        /// </summary>
        public Task<int> UpdateProductsCategories(int oldCategoryId, int oldCategoryDeviceId, int newCategoryId, int newCategoryDeviceId)
        {
            return Task.Run(() =>
            {
                using var connection = InitConnection();

                return connection.Execute(
@"UPDATE Product SET CategoryId=@newCategoryId, CategoryDeviceId=@newCategoryDeviceId WHERE CategoryId=@oldCategoryId AND CategoryDeviceId=@oldCategoryDeviceId;", new { oldCategoryId, oldCategoryDeviceId, newCategoryId, newCategoryDeviceId });
            });
        }

        public Task<int> UpdateCustomersTaxExemptions(int oldTaxExemption, int newTaxExemption)
        {
            return Task.Run(() =>
            {
                using var connection = InitConnection();

                return connection.Execute(
@"UPDATE Customer SET TaxExemptionId=@newTaxExemption WHERE TaxExemptionId=@oldTaxExemption;", new { oldTaxExemption, newTaxExemption });
            });
        }

        /// <summary>
        /// Seeds an empty table like the other reads, but this insert leaves IsActive out, so
        /// seeded rows take the column default. Returns the first row with that Code, or null.
        /// </summary>
        public TaxExemption GetTaxExemptionByCode(string code)
        {
            using var connection = InitConnection();

            if (connection.ExecuteScalar<int>("SELECT COUNT(1) FROM TaxExemption;") <= 0)
            {
                connection.Execute(
@"INSERT INTO TaxExemption (Id,DeviceId,Code,BillingDetail,LegalCode)VALUES(@Id,0,@Code,@BillingDetail,@LegalCode);",
                TaxExemption.GenerateData());
            }

            return connection.QueryFirstOrDefault<TaxExemption>("SELECT * FROM TaxExemption WHERE Code = @code;", new { code });
        }
    }
}
