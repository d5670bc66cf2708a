/*
 * Reads and writes the point-of-sale settings and catalogue tables: mail contacts and templates,
 * the sent-mail log, payment mechanisms, pending document lines, price discounts, product
 * observations, categories and product color/size variants. Each method opens its own connection
 * from InitConnection inside a using block, runs Dapper queries or commands, and disposes the
 * connection before returning. Rows are keyed by an (Id, DeviceId) pair throughout. New rows take
 * this device's id from GetDeviceId and sequential ids starting at GetNextTableId for the target
 * table, and those ids are written back onto the caller's objects.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Threading.Tasks;
using System.Linq;
using Dapper;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Infrastructure;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        /// <summary>
        /// Replaces the whole MailContacts table with the given list, assigning fresh ids and
        /// encrypting Email and Name before insert. The DELETE runs before the null/empty check, so
        /// passing null or an empty list leaves the table empty.
        /// </summary>
        public void UpdateMailContacts(IEnumerable<MailContacts> mailContacts)
        {
            using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
            {
                connection.Execute("DELETE FROM MailContacts;");
                if (mailContacts == null || !mailContacts.Any()) return;

                var deviceId = GetDeviceId();
                // Ids run upward from the value GetNextTableId returns for this device and table:
                // if it returns 5 and three contacts are passed, they get ids 5, 6 and 7.
                int id = GetNextTableId(connection, deviceId, "MailContacts");


                foreach (var mailContact in mailContacts)
                {
                    // DeviceId must be set before EncryptMailContacts, because that method picks
                    // the encryption key by the contact's DeviceId.
                    mailContact.Id = id++;
                    mailContact.DeviceId = deviceId;
                    // Encryption changes the caller's objects in place, so after this call their
                    // Email and Name hold encrypted values.
                    EncryptMailContacts(mailContact);
                }

                // Dapper runs the INSERT once per element when given a sequence, binding each
                // contact's properties to the parameters.
                connection.Execute(@"INSERT INTO MailContacts(Id,DeviceId,Email,Name) VALUES (@Id,@DeviceId,@Email,@Name);", mailContacts);
            }
        }

        /// <summary>
        /// Looks up the key in the local settings' Devices map by the contact's DeviceId and
        /// encrypts both text fields with it. A null contact is ignored.
        /// </summary>
        private void EncryptMailContacts(MailContacts mailContacts)
        {
            if (mailContacts == null) return;
            var l = GetLocalSettings();
            mailContacts.Email = mailContacts.Email.Encrypt(l.Devices[mailContacts.DeviceId]);
            mailContacts.Name = mailContacts.Name.Encrypt(l.Devices[mailContacts.DeviceId]);
        }

        public IEnumerable<MailTemplate> GetMailTemplates()
        {
            using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
            {
                return connection.Query<MailTemplate>("SELECT * FROM MailTemplate;");
            }
        }

        /// <summary>
        /// Same replace-all pattern as UpdateMailContacts, without encryption: the table is cleared
        /// first and stays empty when the list is null or empty.
        /// </summary>
        public void UpdateMailTemplates(IEnumerable<MailTemplate> mailTemplates)
        {
            using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
            {
                connection.Execute("DELETE FROM MailTemplate;");
                if (mailTemplates == null || !mailTemplates.Any()) return;

                var deviceId = GetDeviceId();
                int id = GetNextTableId(connection, deviceId, "MailTemplate");

                foreach (var mailTemplate in mailTemplates)
                {
                    mailTemplate.Id = id++;
                    mailTemplate.DeviceId = deviceId;
                }

                connection.Execute("INSERT INTO MailTemplate(Id,DeviceId,Template,Name) VALUES (@Id,@DeviceId,@Template,@Name);", mailTemplates);
            }
        }

        public void InsertEmailSent(EmailSent emailSent)
        {
            using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
            {
                // The To column is quoted with backticks because TO is an SQL keyword.
                connection.Execute(@"INSERT INTO EmailSent (`To`, SentDate, Error, TransactionID, MessageID, Message) 
VALUES (@To,@SentDate,@Error,@TransactionID,@MessageID,@Message);", emailSent);
            }
        }

        /// <summary>
        /// Runs the synchronous query on a thread-pool task. BETWEEN includes both ends, so a sent
        /// date equal to start or end is returned.
        /// </summary>
        public Task<IEnumerable<EmailSent>> GetEmailSentsAsync(DateTime start, DateTime end)
        {
            return Task.Run(() =>
            {
                using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
                {
                    return connection.Query<EmailSent>("SELECT * FROM EmailSent WHERE SentDate BETWEEN @start AND @end;", new { start, end });
                }
            });
        }

        public IEnumerable<PaymentMechanism> PaymentMechanismsGet()
        {
            using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
            {
                return connection.Query<PaymentMechanism>("SELECT * FROM PaymentMechanism;");

            }
        }

        /// <summary>
        /// Changes only IsActive on each mechanism, matched by Id and DeviceId. An element with no
        /// matching row updates nothing and raises no error.
        /// </summary>
        public void PaymentMechanismsUpdate(IEnumerable<PaymentMechanism> paymentMechanisms)
        {
            using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
            {
                connection.Execute("UPDATE PaymentMechanism SET IsActive=@IsActive WHERE Id=@Id AND DeviceId=@DeviceId;", paymentMechanisms);
            }
        }

        public IEnumerable<PaymentMechanism> PaymentMechanismsGetActive()
        {
            using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
            {
                return connection.Query<PaymentMechanism>("SELECT * FROM PaymentMechanism WHERE IsActive=1;");
            }
        }

        /// <summary>
        /// Returns the pending lines of one document, identified by the document's Id and DeviceId.
        /// With loadProducts, it also fills each line's Product from a second query.
        /// </summary>
        public IList<DocumentLine> GetPendingDocumentLines(int documentId, int deviceId, bool loadProducts = false)
        {
            using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
            {
                var lines = connection.Query<DocumentLine>("SELECT * FROM PendingDocumentLine WHERE DocumentId=@documentId AND DocumentDeviceId=@deviceId;", new { documentId, deviceId }).AsList();

                if (loadProducts)
                {
                    // The join returns one product row per line, so the same product can appear
                    // more than once. FirstOrDefault below just takes the first match.
                    var products = connection.Query<Product>(@"SELECT p.* 
FROM PendingDocumentLine pl 
INNER JOIN Product p ON pl.ProductId = p.Id AND pl.ProductDeviceId = p.DeviceId 
WHERE pl.DocumentId=@documentId AND pl.DocumentDeviceId=@deviceId;", new { documentId, deviceId });

                    // When no products match, the lines come back with Product left unset.
                    if (products == null || !products.Any()) return lines;
                    foreach (var line in lines)
                        line.Product = products.FirstOrDefault(c => c.Id == line.ProductId && c.DeviceId == line.ProductDeviceId);
                }

                return lines;
            }
        }

        /// <summary>
        /// The inner join with Product keeps only lines whose product has a PreparationAreaId.
        /// Lines whose product row no longer exists are dropped as well.
        /// </summary>
        public IList<DocumentLine> GetPendingDocumentLinesForPreparationAreas(int documentId, int deviceId)
        {
            using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
            {
                var lines = connection.Query<DocumentLine>(@"SELECT dl.* FROM PendingDocumentLine dl 
INNER JOIN Product p ON p.Id = dl.ProductId AND p.DeviceId = dl.ProductDeviceId 
WHERE dl.DocumentId=@documentId AND dl.DocumentDeviceId=@deviceId AND p.PreparationAreaId IS NOT NULL;", new { documentId, deviceId }).ToList();

                return lines;
            }
        }

        public PosConfiguration GetPosConfiguration()
        {
            using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
            {
                // Returns the first configuration row, or the type's default when the table is
                // empty.
                return connection.QueryFirstOrDefault<PosConfiguration>("SELECT * FROM PosConfiguration;");
            }
        }

        /// <summary>
        /// Loads the discounts that are available on the store and whose date range includes the
        /// current moment, then attaches each discount's categories.
        /// </summary>
        public IEnumerable<PriceDiscount> GetPriceDiscounts()
        {
            using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
            {
                // DateTime.Now is read separately for each query, so the two "now" values can
                // differ slightly. Both filters use inclusive bounds.
                var priceDiscounts = connection.Query<PriceDiscount>("SELECT * FROM PriceDiscount WHERE AvailableOnStore=1 AND DateStart <= @now AND DateEnd >= @now;", new { now = DateTime.Now });
                // This query does not check AvailableOnStore. Categories of discounts that are not
                // loaded are simply never attached, because attachment matches by discount Id and
                // DeviceId.
                var priceDiscountCategories = connection.Query<PriceDiscountCategory>("SELECT pdc.* FROM PriceDiscountCategory pdc INNER JOIN PriceDiscount pd ON pd.Id = pdc.PriceDiscountId AND pd.DeviceId = pdc.PriceDiscountDeviceId WHERE pd.DateStart <= @now and pd.DateEnd >= @now;", new { now = DateTime.Now });
                // When either result is empty, PriceDiscountCategories stays unassigned on every
                // discount.
                if (priceDiscounts != null && priceDiscounts.Any() && priceDiscountCategories != null && priceDiscountCategories.Any())
                    foreach (var pd in priceDiscounts)
                        pd.PriceDiscountCategories = priceDiscountCategories.Where(c => c.PriceDiscountId == pd.Id && c.PriceDiscountDeviceId == pd.DeviceId);
                return priceDiscounts;
            }
        }

        /// <summary>
        /// Saves week-day discounts. Existing rows (Id &gt; 0) are updated or deleted. New rows are
        /// inserted only when they carry a price type above unit price or a positive discount, and
        /// are otherwise skipped.
        /// </summary>
        public void UpdatePriceDiscountsWeek(params PriceDiscount[] priceDiscounts)
        {
            if (priceDiscounts == null || priceDiscounts.Length == 0) return;

            using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
            {
                var deviceId = GetDeviceId();
                // The next id is fetched even if nothing ends up being inserted. Each insert then
                // takes the next number in sequence.
                int id = GetNextTableId(connection, deviceId, "PriceDiscount");

                foreach (var priceDiscount in priceDiscounts)
                {
                    if (priceDiscount.Id > 0)
                    {
                        // An existing discount with neither a week day nor a positive discount is
                        // deleted. For example, WeekDay 0 and Discount 0 removes the row, while
                        // WeekDay 3 and Discount 0 updates it.
                        if (priceDiscount.WeekDay > 0 || priceDiscount.Discount > 0)
                            connection.Execute(@"UPDATE PriceDiscount SET 
WeekDay=@WeekDay,Discount=COALESCE(@Discount,0),PriceType=COALESCE(@PriceType,0) 
WHERE Id=@Id AND DeviceId=@DeviceId;", priceDiscount);
                        else
                            connection.Execute("DELETE FROM PriceDiscount WHERE Id = @Id AND DeviceId = @DeviceId;", priceDiscount);
                    }
                    else
                    {
                        // PriceType is compared with the ProductPrice enum, so a new entry with
                        // PriceType UnitPrice and no discount is not saved.
                        if (priceDiscount.PriceType > ProductPrice.UnitPrice || priceDiscount.Discount > 0)
                        {
                            priceDiscount.Id = id++;
                            priceDiscount.DeviceId = deviceId;
                            // The organization id comes from the cache service, which must already
                            // have an Organization loaded.
                            priceDiscount.OrganizationId = cacheService.Organization.Id;
                            connection.Execute(@"INSERT INTO PriceDiscount (Id,DeviceId,OrganizationId,WeekDay,Discount,AvailableOnStore,DateStart,DateEnd,PriceType) 
VALUES (@Id,@DeviceId,@OrganizationId,@WeekDay,COALESCE(@Discount,0),@AvailableOnStore,@DateStart,@DateEnd,COALESCE(@PriceType,0));", priceDiscount);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts the open pending documents issued by one user. A null MarkAsClosed is treated as
        /// 0, so such documents count as open.
        /// </summary>
        public int GetPendingDocumentsOpenedCount(string userId)
        {
            using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
            {
                return connection.ExecuteScalar<int>("SELECT COUNT(*) FROM PendingDocumentHeader WHERE COALESCE(MarkAsClosed, 0)=0 AND IssuerUserId=@userId;", new { userId });
            }
        }


        public Task<IEnumerable<DocumentHeader>> GetPendingDocumentsOpenedAsync()
        {
            return Task.Run(() =>
            {
                using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
                {
                    // Returns the open pending documents of all users, using the same
                    // open-document rule as the count above.
                    return connection.Query<DocumentHeader>("SELECT * FROM PendingDocumentHeader WHERE COALESCE(MarkAsClosed, 0)=0;");
                }
            });
        }

        public PrintConfiguration GetPrintConfigurations()
        {
            using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
            {
                return connection.QueryFirstOrDefault<PrintConfiguration>("SELECT * FROM PrintConfiguration;");
            }
        }

        /// <summary>
        /// Lists the product variants for stock counting, optionally limited to one category. The
        /// LEFT joins yield one row per color and size combination, so a product with 2 colors and
        /// 3 sizes gives 6 rows, and a product with neither gives one row.
        /// </summary>
        public async Task<IList<StockFileCountingProducts>> ProductsColorSizeBarcodeGetAsync(int categoryId, int categoryDeviceId)
        {
            using (var connection = InitConnection(transactionInvolved: true, logQuery: false))
            {
                // When MainBarCode is null, a code is built from the product code, then '|' and
                // the color code, then '|' and the size code. Each COALESCE turns a missing part
                // into an empty string, so code A1 with color RED and no size gives "A1|RED".
                var query = @"SELECT p.Id AS 'ProductId', p.DeviceId AS 'ProductDeviceId', p.CategoryId, p.CategoryDeviceId, p.Code, p.Name, p.UnitPrice, 
COALESCE(p.MainBarCode, CONCAT(p.Code, COALESCE(CONCAT('|', c.Code), ''), COALESCE(CONCAT('|', s.Code), ''))) AS 'MainBarCode' 
FROM Product p 
LEFT OUTER JOIN ProductsColors pc ON pc.ProductId = p.Id AND pc.ProductDeviceId = p.DeviceId 
LEFT OUTER JOIN ProductsSizes ps ON ps.ProductId = p.Id AND ps.ProductDeviceId = p.DeviceId 
LEFT OUTER JOIN Color c ON c.Id = pc.ColorId AND c.DeviceId = pc.ColorDeviceId 
LEFT OUTER JOIN Size s ON s.Id = ps.SizeId AND s.DeviceId = ps.SizeDeviceId 
WHERE p.IsActive = 1 AND COALESCE(c.IsActive, 1) = 1 AND COALESCE(s.IsActive, 1) = 1 ";

                // A categoryId of 0 or less means no category filter. Both branches order by size
                // order.
                if (categoryId > 0)
                {
                    query += "AND p.CategoryId=@categoryId AND p.CategoryDeviceId=@categoryDeviceId ORDER BY s.`Order`;";
                    return (await connection.QueryAsync<StockFileCountingProducts>(query, new { categoryId, categoryDeviceId }).ConfigureAwait(false)).ToList();
                }

                query += "ORDER BY s.`Order`;";
                return (await connection.QueryAsync<StockFileCountingProducts>(query).ConfigureAwait(false)).ToList();
            }
        }

        /// <summary>
        /// Returns one row per color and size of a single product. Price is the size-specific price
        /// when present, otherwise the product's unit price.
        /// </summary>
        public IEnumerable<ProductColorSize> ProductsColorSizeGet(int productId, int productDeviceId)
        {
            using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
            {
                var query = @"SELECT p.Id AS 'ProductId', p.DeviceId AS 'ProductDeviceId', pc.ColorId, pc.ColorDeviceId, ps.SizeId, ps.SizeDeviceId, COALESCE(ps.Price, p.UnitPrice) AS 'Price', c.Code AS 'Color', s.Code AS 'Size' 
FROM Product p 
LEFT OUTER JOIN ProductsColors pc ON pc.ProductId = p.Id AND pc.ProductDeviceId = p.DeviceId 
LEFT OUTER JOIN ProductsSizes ps ON ps.ProductId = p.Id AND ps.ProductDeviceId = p.DeviceId 
LEFT OUTER JOIN Color c ON c.Id = pc.ColorId AND c.DeviceId = pc.ColorDeviceId 
LEFT OUTER JOIN Size s ON s.Id = ps.SizeId AND s.DeviceId = ps.SizeDeviceId 
WHERE p.Id=@productId AND p.DeviceId=@productDeviceId 
ORDER BY c.Code, s.`Order`;";

                return connection.Query<ProductColorSize>(query, new { productId, productDeviceId });
            }
        }

        public IEnumerable<ProductObservationGroup> GetProductObservationGroups(bool onlyAtive)
        {
            using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
            {
                var sql = "SELECT * FROM ProductObservationGroup ";
                // The trailing space in the base SQL keeps the appended WHERE clause separated
                // from the table name.
                if (onlyAtive) sql += "WHERE IsActive=1";

                return connection.Query<ProductObservationGroup>(sql);
            }
        }

        public IEnumerable<ProductObservation> GetProductObservation(bool onlyAtive)
        {
            using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
            {
                var sql = "SELECT * FROM ProductObservation ";
                if (onlyAtive) sql += "WHERE IsActive=1";

                return connection.Query<ProductObservation>(sql);
            }
        }

        /// <summary>
        /// A group with Id 0 is inserted with this device's id and a new table id, both written
        /// back onto the object. Any other Id updates Name and IsActive of the matching row.
        /// </summary>
        public void UpdateProductObservationGroup(ProductObservationGroup group)
        {
            using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
            {
                if (group.Id == 0)
                {
                    group.DeviceId = GetDeviceId();
                    group.Id = GetNextTableId(connection, group.DeviceId, "ProductObservationGroup");
                    connection.Execute("INSERT INTO ProductObservationGroup(Id,DeviceId,Name,IsActive) VALUES(@Id,@DeviceId,@Name,@IsActive);", group);
                    return;
                }

                connection.Execute("UPDATE ProductObservationGroup SET Name=@Name,IsActive=@IsActive WHERE Id=@Id AND DeviceId=@DeviceId;", group);
            }
        }

        /// <summary>
        /// Uses the same insert-or-update rule as UpdateProductObservationGroup, keyed on Id 0. An
        /// update may also move the observation to another group.
        /// </summary>
        public void UpdateProductObservation(ProductObservation observation)
        {
            using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
            {
                if (observation.Id == 0)
                {
                    observation.DeviceId = GetDeviceId();
                    observation.Id = GetNextTableId(connection, observation.DeviceId, "ProductObservation");
                    connection.Execute(@"INSERT INTO ProductObservation(Id,DeviceId,GroupId,GroupDeviceId,Name,IsActive) 
VALUES(@Id,@DeviceId,@GroupId,@GroupDeviceId,@Name,@IsActive);", observation);
                    return;
                }

                connection.Execute(@"UPDATE ProductObservation SET Name=@Name,IsActive=@IsActive,GroupId=@GroupId,GroupDeviceId=@GroupDeviceId 
WHERE Id=@Id AND DeviceId=@DeviceId;", observation);
            }
        }

        /// <summary>
        /// Updates one flag of a single product, matched by Id and DeviceId. A missing product
        /// changes no rows.
        /// </summary>
        public void UpdateProductChangeStock(int id, int deviceId, bool changeStock)
        {
            using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
            {
                var sql = "UPDATE Product SET ChangeStock=@changeStock WHERE Id=@id AND DeviceId=@deviceId;";
                connection.Execute(sql, new { id, deviceId, changeStock });
            }
        }

        public void UpdateProductActive(int id, int deviceId, bool isActive)
        {
            using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
            {
                var sql = "UPDATE Product SET IsActive=@isActive WHERE Id=@id AND DeviceId=@deviceId;";
                connection.Execute(sql, new { id, deviceId, isActive });
            }
        }

        /// <summary>
        /// Returns active categories that are visible on the POS, ordered by OrderPOS and then
        /// Code. The two methods below drop the visibility filter and the active filter in turn.
        /// </summary>
        public IList<ProductCategories> ProductCategoriesGetActiveForPOS()
        {
            using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
            {
                return connection.Query<ProductCategories>("SELECT * FROM ProductCategories WHERE IsActive=1 AND IsPosVisible=1 ORDER BY OrderPOS, Code;").ToList();
            }
        }

        public IList<ProductCategories> ProductCategoriesGetActive()
        {
            using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
            {
                return connection.Query<ProductCategories>("SELECT * FROM ProductCategories WHERE IsActive=1 ORDER BY OrderPOS, Code;").ToList();
            }
        }

        public IEnumerable<ProductCategories> ProductCategoriesGet()
        {
            using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
            {
                return connection.Query<ProductCategories>("SELECT * FROM ProductCategories ORDER BY OrderPOS, Code;");
            }
        }

        /// <summary>
        /// Returns null when no category has that Id and DeviceId pair.
        /// </summary>
        public ProductCategories ProductCategoryGet(int productCategoryId, int deviceId)
        {
            using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
            {
                return connection.QueryFirstOrDefault<ProductCategories>("SELECT * FROM ProductCategories WHERE Id=@productCategoryId AND DeviceId=@deviceId;", new { productCategoryId, deviceId });
            }
        }

        /// <summary>
        /// Returns the active products linked to one sub-category. The LEFT join with IS NULL
        /// leaves out any product that is a parent in ProductsComposed.
        /// </summary>
        public IEnumerable<Product> ProductGetBySubCategory(int id, int deviceId)
        {
            using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
            {
                return connection.Query<Product>(@"SELECT p.* 
FROM Product p 
INNER JOIN ProductsSubCategories sc ON sc.ProductId=p.Id AND sc.ProductDeviceId = p.DeviceId 
LEFT OUTER JOIN ProductsComposed pc ON pc.ParentId=p.Id AND pc.ParentDeviceId=p.DeviceId 
WHERE sc.SubCategoryId=@id AND sc.SubCategoryDeviceId=@deviceId AND p.IsActive = 1 AND pc.ParentId IS NULL;", new { id, deviceId });
            }
        }

        public async Task<IEnumerable<Product>> ProductGetByCodeAsync(params string[] codes)
        {
            using (var connection = InitConnection(transactionInvolved: false, logQuery: false))
            {
                // Dapper expands the codes array into the IN list, one parameter per code. Only
                // active products are returned.
                return await connection.QueryAsync<Product>("SELECT * FROM Product WHERE IsActive=1 AND Code IN @codes;", new { codes }).ConfigureAwait(false);
            }
        }
    }
}
