/*
 * Synchronises the product master data in an ApiStocks bundle into the local database inside one
 * transaction. Measure units, categories, sub-categories, products, colors and sizes are each
 * split into rows that already exist, which are updated, and new rows, which are inserted. Measure
 * units are looked up by Code; the other five sections use the Id plus DeviceId pair.
 * Product/sub-category and composition links are only added when missing, while product/color and
 * product/size links go through REPLACE INTO. The Organization's LastUpdateProductsDate is then
 * stamped in the cache and in the table, and all writes commit together or roll back on the first
 * error.
 */
using Dapper;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Resources;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        #region Products

        /// <summary>
        /// Returns a Task that runs the whole import on a thread-pool thread, since every Dapper
        /// call below is synchronous. A failure anywhere surfaces as a faulted Task that carries
        /// the rethrown exception. Any collection in productsData may be null or empty; its section
        /// is then skipped and runs no statements.
        /// </summary>
        public Task InitDbProductsAsync(ApiStocks productsData)
        {
            return Task.Run(() =>
            {
                using (var connection = InitConnection(false, false))
                {
                    // The connection is opened explicitly because BeginTransaction needs an open
                    // connection. Every query and command below passes this transaction, so each
                    // section sees the uncommitted rows written by the sections before it.
                    connection.Open();
                    // All sections share this one transaction, so a failure in a later section
                    // also undoes the writes already made by earlier sections.
                    using (var transaction = connection.BeginTransaction())
                    {
                        try
                        {
                            #region MeasureUnit

                            // Measure units are matched on Code alone rather than on Id and
                            // DeviceId. Unlike the sections below, they are neither grouped by
                            // device nor filtered for null entries.
                            if (productsData.MeasureUnits != null && productsData.MeasureUnits.Any())
                            {
                                // Dapper expands the Codes array into an IN list with one
                                // parameter per code, so a single query fetches every stored unit
                                // the payload refers to. Query buffers the result into a list, so
                                // the repeated Any calls below scan memory instead of querying
                                // again.
                                IEnumerable<MeasureUnit> currentMeasureUnits = connection.Query<MeasureUnit>(
                                        "SELECT * FROM MeasureUnit WHERE Code IN @Codes;",
                                        new { Codes = productsData.MeasureUnits.Select(c => c.Code).ToArray() },
                                        transaction);

                                List<MeasureUnit> updateMeasureUnits = new List<MeasureUnit>();
                                List<MeasureUnit> insertMeasureUnits = new List<MeasureUnit>();

                                foreach (MeasureUnit product in productsData.MeasureUnits)
                                {
                                    // The comparison ignores case. An incoming "kg" therefore
                                    // counts as existing when the table holds "KG", and it goes to
                                    // the update list instead of being inserted a second time.
                                    if (!currentMeasureUnits.Any(e => string.Equals(e.Code, product.Code, StringComparison.OrdinalIgnoreCase)))
                                    {
                                        insertMeasureUnits.Add(product);
                                    }
                                    else
                                    {
                                        updateMeasureUnits.Add(product);
                                    }
                                }

                                // Passing a list makes Dapper run the UPDATE once per element,
                                // taking that element's properties as parameters. DeviceId, Id and
                                // OrganizationId are not in the SET list, so an existing unit
                                // keeps its stored values for them.
                                if (updateMeasureUnits.Count > 0)
                                {
                                    connection.Execute(
                                        @"UPDATE MeasureUnit SET AskForValue=@AskForValue,Code=@Code,Description=@Description,IsActive=@IsActive 
WHERE Code=@Code;",
                                        updateMeasureUnits,
                                        transaction);
                                }

                                // Id is supplied explicitly in the INSERT, so new rows take their
                                // Id, DeviceId and OrganizationId values from the payload.
                                if (insertMeasureUnits.Count > 0)
                                {
                                    connection.Execute(
                                        @"INSERT INTO MeasureUnit (AskForValue,Code,Description,DeviceId,Id,IsActive,OrganizationId)
VALUES(@AskForValue,@Code,@Description,@DeviceId,@Id,@IsActive,@OrganizationId);",
                                        insertMeasureUnits,
                                        transaction);
                                }
                            }

                            #endregion MeasureUnit

                            #region Categories

                            // Categories and the four entity sections after it share one pattern.
                            // Null entries are dropped and the rest are grouped by DeviceId. Each
                            // group issues one SELECT for its Ids, then its rows are split into
                            // update and insert batches keyed on the Id and DeviceId pair.
                            if (productsData.Categories != null && productsData.Categories.Any())
                            {
                                // The two lists are created once and reused for every group, which
                                // is why they are cleared at the top of each iteration.
                                List<ProductCategories> updateCategories = new List<ProductCategories>();
                                List<ProductCategories> insertCategories = new List<ProductCategories>();

                                // Example: entries (Id 1, device A), (Id 2, device A) and (Id 1,
                                // device B) form two groups, so two SELECTs run, and Id 1 of
                                // device A is never confused with Id 1 of device B. ToArray
                                // materialises the grouping once, before the loop.
                                var groups = productsData.Categories.Where(p => p != null).GroupBy(c => c.DeviceId).ToArray();
                                foreach (var grouping in groups)
                                {
                                    // The IN list is built from the current group only, so it
                                    // never holds Ids from another device. Every group has at
                                    // least one entry, so the array is never empty.
                                    IEnumerable<ProductCategories> currentCategories = connection.Query<ProductCategories>(
                                        "SELECT * FROM ProductCategories WHERE DeviceId=@deviceId AND Id IN @ids;",
                                        new { deviceId = grouping.Key, ids = grouping.Select(c => c.Id).ToArray() },
                                        transaction);
                                    // Without these Clear calls, the batches from the previous
                                    // DeviceId would be executed again for this group, re-running
                                    // their updates and inserting their rows a second time.
                                    updateCategories.Clear();
                                    insertCategories.Clear();

                                    foreach (ProductCategories product in grouping)
                                    {
                                        // Matching uses the snapshot read above, not the rows
                                        // inserted during this loop. If the same Id appears twice
                                        // in one group and is not yet stored, both copies go to
                                        // the insert batch.
                                        if (!currentCategories.Any(e => e.Id == product.Id && e.DeviceId == product.DeviceId))
                                        {
                                            insertCategories.Add(product);
                                        }
                                        else
                                        {
                                            updateCategories.Add(product);
                                        }
                                    }

                                    // The UPDATE leaves Code and OrganizationId untouched. Those
                                    // two columns are written only when the category is first
                                    // inserted.
                                    if (updateCategories.Count > 0)
                                    {
                                        connection.Execute(
                                            @"UPDATE ProductCategories SET 
ChangeStock=@ChangeStock,Description=@Description,DocumentTypeId=@DocumentTypeId,
IsActive=@IsActive,StockCalcType=@StockCalcType,StockTypeId=@StockTypeId,TypeId=@TypeId 
WHERE Id=@Id AND DeviceId=@DeviceId;",
                                            updateCategories,
                                            transaction);
                                    }

                                    if (insertCategories.Count > 0)
                                    {
                                        connection.Execute(
                                            @"INSERT INTO ProductCategories 
(ChangeStock,Code,Description,DeviceId,DocumentTypeId,Id,
IsActive,OrganizationId,StockCalcType,StockTypeId,TypeId)
VALUES
(@ChangeStock,@Code,@Description,@DeviceId,@DocumentTypeId,@Id,
@IsActive,@OrganizationId,@StockCalcType,@StockTypeId,@TypeId);",
                                            insertCategories,
                                            transaction);
                                    }
                                }
                            }

                            #endregion Categories

                            #region SubCategories

                            // Sub-categories follow the category pattern. This section runs after
                            // categories in the same transaction, so a sub-category's CategoryId
                            // and CategoryDeviceId can refer to a category written moments
                            // earlier.
                            if (productsData.SubCategories != null && productsData.SubCategories.Any())
                            {
                                List<SubCategories> updateSubCategories = new List<SubCategories>();
                                List<SubCategories> insertSubCategories = new List<SubCategories>();

                                var groups = productsData.SubCategories.Where(p => p != null).GroupBy(c => c.DeviceId).ToArray();
                                foreach (var grouping in groups)
                                {
                                    IEnumerable<SubCategories> currentSubCategories = connection.Query<SubCategories>(
                                        "SELECT * FROM SubCategories WHERE DeviceId=@deviceId AND Id IN @ids;",
                                        new { deviceId = grouping.Key, ids = grouping.Select(c => c.Id).ToArray() },
                                        transaction);
                                    updateSubCategories.Clear();
                                    insertSubCategories.Clear();

                                    foreach (SubCategories product in grouping)
                                    {
                                        if (!currentSubCategories.Any(e => e.Id == product.Id && e.DeviceId == product.DeviceId))
                                        {
                                            insertSubCategories.Add(product);
                                        }
                                        else
                                        {
                                            updateSubCategories.Add(product);
                                        }
                                    }

                                    // An existing sub-category only has Description, IsActive and
                                    // IsPosVisible refreshed. Its CategoryId, CategoryDeviceId and
                                    // Code stay as first inserted, so moving it to another
                                    // category in the payload does not change the stored parent.
                                    if (updateSubCategories.Count > 0)
                                    {
                                        connection.Execute(
                                            @"UPDATE SubCategories SET Description=@Description,IsActive=@IsActive,IsPosVisible=@IsPosVisible WHERE Id=@Id AND DeviceId=@DeviceId;",
                                            updateSubCategories,
                                            transaction);
                                    }

                                    if (insertSubCategories.Count > 0)
                                    {
                                        connection.Execute(
                                            @"INSERT INTO SubCategories (CategoryDeviceId,CategoryId,Code,Description,DeviceId,Id,IsActive,IsPosVisible)VALUES(@CategoryDeviceId,@CategoryId,@Code,@Description,@DeviceId,@Id,@IsActive,@IsPosVisible);",
                                            insertSubCategories,
                                            transaction);
                                    }
                                }
                            }

                            #endregion SubCategories

                            #region Products

                            // Products are written after measure units, categories and
                            // sub-categories, so the MeasureUnit and Category references they
                            // carry are stored after those rows within this transaction.
                            if (productsData.Products != null && productsData.Products.Any())
                            {
                                List<Product> updateProducts = new List<Product>();
                                List<Product> insertProducts = new List<Product>();

                                var groups = productsData.Products.Where(p => p != null).GroupBy(c => c.DeviceId).ToArray();
                                foreach (var grouping in groups)
                                {
                                    IEnumerable<Product> currentProducts = connection.Query<Product>(
                                        "SELECT * FROM Product WHERE DeviceId=@deviceId AND Id IN @ids;",
                                        new { deviceId = grouping.Key, ids = grouping.Select(c => c.Id).ToArray() },
                                        transaction);
                                    updateProducts.Clear();
                                    insertProducts.Clear();

                                    foreach (Product product in grouping)
                                    {
                                        if (!currentProducts.Any(e => e.Id == product.Id && e.DeviceId == product.DeviceId))
                                        {
                                            insertProducts.Add(product);
                                        }
                                        else
                                        {
                                            updateProducts.Add(product);
                                        }
                                    }

                                    // The update refreshes prices, stock figures and references,
                                    // but not OrganizationId, POSName or SystemEntryDate. Only the
                                    // INSERT below sets those, so an existing product keeps its
                                    // original POSName and entry date.
                                    if (updateProducts.Count > 0)
                                    {
                                        connection.Execute(
                                            @"UPDATE Product SET Allergenic=@Allergenic,AveragePrice=@AveragePrice,
BarcodeTypeId=@BarcodeTypeId,CategoryDeviceId=@CategoryDeviceId,CategoryId=@CategoryId,ChangeStock=@ChangeStock,Code=@Code,
Description=@Description,HaveSerialNumber=@HaveSerialNumber,InitialQuantity=@InitialQuantity,IsActive=@IsActive,
IsAdjustment=@IsAdjustment,MainBarCode=@MainBarCode,MeasureUnitDeviceId=@MeasureUnitDeviceId,MeasureUnitId=@MeasureUnitId,
MinStockQuantity=@MinStockQuantity,Name=@Name,PurchasePrice=@PurchasePrice,
PreparationAreaId=@PreparationAreaId,PreparationAreaDeviceId=@PreparationAreaDeviceId,
PVP2=@PVP2,PVP3=@PVP3,PVP4=@PVP4,PVP5=@PVP5,PVP6=@PVP6,QuantityToBill=@QuantityToBill,
StockCalcType=@StockCalcType,StockQuantity=@StockQuantity,StockTypeId=@StockTypeId,
SupplierCode=@SupplierCode,TypeId=@TypeId,UnitPrice=@UnitPrice,VatId=@VatId,ProductClass=@ProductClass,TaxExemptionId=@TaxExemptionId,
CategoryCode=@CategoryCode,MeasureUnitCode=@MeasureUnitCode 
WHERE Id=@Id AND DeviceId=@DeviceId;",
                                            updateProducts,
                                            transaction);
                                    }

                                    // Existence is tested per DeviceId group. A product whose Id
                                    // is already stored under a different DeviceId is therefore
                                    // sent to this insert batch, with the Id and DeviceId taken
                                    // from the payload.
                                    if (insertProducts.Count > 0)
                                    {
                                        connection.Execute(
                                            @"INSERT INTO Product 
(Allergenic,AveragePrice,BarcodeTypeId,CategoryDeviceId,CategoryId,
ChangeStock,Code,Description,DeviceId,HaveSerialNumber,Id,InitialQuantity,IsActive,IsAdjustment,MainBarCode,
MeasureUnitDeviceId,MeasureUnitId,MinStockQuantity,Name,OrganizationId,POSName,PurchasePrice,PreparationAreaId,PreparationAreaDeviceId,
QuantityToBill,PVP2,PVP3,PVP4,PVP5,PVP6,StockCalcType,StockQuantity,StockTypeId,SupplierCode,
SystemEntryDate,TypeId,UnitPrice,VatId,ProductClass,TaxExemptionId,CategoryCode,MeasureUnitCode) VALUES
(@Allergenic,@AveragePrice,@BarcodeTypeId,@CategoryDeviceId,@CategoryId,
@ChangeStock,@Code,@Description,@DeviceId,@HaveSerialNumber,@Id,@InitialQuantity,@IsActive,@IsAdjustment,@MainBarCode,
@MeasureUnitDeviceId,@MeasureUnitId,@MinStockQuantity,@Name,@OrganizationId,@POSName,@PurchasePrice,@PreparationAreaId,@PreparationAreaDeviceId,
@QuantityToBill,@PVP2,@PVP3,@PVP4,@PVP5,@PVP6,@StockCalcType,@StockQuantity,@StockTypeId,@SupplierCode,
@SystemEntryDate,@TypeId,@UnitPrice,@VatId,@ProductClass,@TaxExemptionId,@CategoryCode,@MeasureUnitCode);",
                                            insertProducts,
                                            transaction);
                                    }
                                }
                            }

                            #endregion Products

                            #region Colors

                            // Colors use the same grouped pattern. An existing color only has
                            // Description and IsActive refreshed, while Code and OrganizationId
                            // come from the first insert.
                            if (productsData.Colors != null && productsData.Colors.Any())
                            {
                                List<Color> updateColors = new List<Color>();
                                List<Color> insertColors = new List<Color>();

                                var groups = productsData.Colors.Where(p => p != null).GroupBy(c => c.DeviceId).ToArray();
                                foreach (var grouping in groups)
                                {
                                    IEnumerable<Color> currentColors = connection.Query<Color>(
                                        "SELECT * FROM Color WHERE DeviceId=@deviceId AND Id IN @ids;",
                                        new { deviceId = grouping.Key, ids = grouping.Select(c => c.Id).ToArray() },
                                        transaction);
                                    updateColors.Clear();
                                    insertColors.Clear();

                                    foreach (Color product in grouping)
                                    {
                                        if (!currentColors.Any(e => e.Id == product.Id && e.DeviceId == product.DeviceId))
                                        {
                                            insertColors.Add(product);
                                        }
                                        else
                                        {
                                            updateColors.Add(product);
                                        }
                                    }

                                    if (updateColors.Count > 0)
                                    {
                                        connection.Execute(
                                            @"UPDATE Color SET Description=@Description,IsActive=@IsActive 
WHERE Id=@Id AND DeviceId=@DeviceId;",
                                            updateColors,
                                            transaction);
                                    }

                                    if (insertColors.Count > 0)
                                    {
                                        connection.Execute(
                                            @"INSERT INTO Color (Description,Code,DeviceId,Id,IsActive,OrganizationId)
VALUES(@Description,@Code,@DeviceId,@Id,@IsActive,@OrganizationId);",
                                            insertColors,
                                            transaction);
                                    }
                                }
                            }

                            #endregion Colors

                            #region Sizes

                            // Sizes also follow the grouped pattern. Order is written in both
                            // statements, so the stored sort position follows the payload on every
                            // import.
                            if (productsData.Sizes != null && productsData.Sizes.Any())
                            {
                                List<Size> updateSizes = new List<Size>();
                                List<Size> insertSizes = new List<Size>();

                                var groups = productsData.Sizes.Where(p => p != null).GroupBy(c => c.DeviceId).ToArray();
                                foreach (var grouping in groups)
                                {
                                    IEnumerable<Size> currentSizes = connection.Query<Size>(
                                        "SELECT * FROM Size WHERE DeviceId=@deviceId AND Id IN @ids;",
                                        new { deviceId = grouping.Key, ids = grouping.Select(c => c.Id).ToArray() },
                                        transaction);
                                    updateSizes.Clear();
                                    insertSizes.Clear();

                                    foreach (Size product in grouping)
                                    {
                                        if (!currentSizes.Any(e => e.Id == product.Id && e.DeviceId == product.DeviceId))
                                        {
                                            insertSizes.Add(product);
                                        }
                                        else
                                        {
                                            updateSizes.Add(product);
                                        }
                                    }

                                    // Order is an SQL keyword, so the column name is quoted with
                                    // backticks in both the UPDATE and the INSERT; without them
                                    // the statement is a syntax error.
                                    if (updateSizes.Count > 0)
                                    {
                                        connection.Execute(
                                            @"UPDATE Size SET Description=@Description,`Order`=@Order,IsActive=@IsActive WHERE Id=@Id AND DeviceId=@DeviceId;",
                                            updateSizes,
                                            transaction);
                                    }

                                    if (insertSizes.Count > 0)
                                    {
                                        connection.Execute(
                                            @"INSERT INTO Size (Description,Code,DeviceId,Id,IsActive,OrganizationId,`Order`)VALUES(@Description,@Code,@DeviceId,@Id,@IsActive,@OrganizationId,@Order);",
                                            insertSizes,
                                            transaction);
                                    }
                                }
                            }

                            #endregion Sizes

                            #region ProductsSubCategories

                            // Product/sub-category links are only ever added here. Links missing
                            // from the payload are not deleted, and stored links have no other
                            // columns to update.
                            if (productsData.ProductsSubCategories != null && productsData.ProductsSubCategories.Any())
                            {
                                // The whole table is read rather than filtered by the payload,
                                // because a link is identified by four columns that one IN list
                                // cannot express. The buffered result is scanned once for each
                                // incoming link.
                                IEnumerable<ProductsSubCategories> currentProductsSubCategories = connection.Query<ProductsSubCategories>(
                                    "SELECT * FROM ProductsSubCategories;",
                                    null,
                                    transaction);
                                List<ProductsSubCategories> newProductsSubCategories = new List<ProductsSubCategories>();

                                foreach (ProductsSubCategories subCategory in productsData.ProductsSubCategories)
                                {
                                    // A link counts as existing only when all four ids match. The
                                    // snapshot is not updated during the loop, so a link that
                                    // appears twice in the payload and is not yet stored is queued
                                    // twice.
                                    if (!currentProductsSubCategories.Any(c => c.SubCategoryId == subCategory.SubCategoryId &&
                                                                               c.SubCategoryDeviceId == subCategory.SubCategoryDeviceId &&
                                                                               c.ProductId == subCategory.ProductId &&
                                                                               c.ProductDeviceId == subCategory.ProductDeviceId))
                                    {
                                        // A fresh object copying only the four key properties is
                                        // built, so no other property of the incoming item reaches
                                        // the INSERT.
                                        newProductsSubCategories.Add(new ProductsSubCategories
                                        {
                                            SubCategoryId = subCategory.SubCategoryId,
                                            SubCategoryDeviceId = subCategory.SubCategoryDeviceId,
                                            ProductId = subCategory.ProductId,
                                            ProductDeviceId = subCategory.ProductDeviceId,
                                        });
                                    }
                                }

                                if (newProductsSubCategories.Count > 0)
                                {
                                    connection.Execute(
                                        @"INSERT INTO ProductsSubCategories (ProductId,ProductDeviceId,SubCategoryId,SubCategoryDeviceId) VALUES (@ProductId,@ProductDeviceId,@SubCategoryId,@SubCategoryDeviceId);",
                                        newProductsSubCategories,
                                        transaction);
                                }
                            }

                            #endregion ProductsSubCategories

                            #region ProductsColors

                            // Product/color links skip the lookup and rely on REPLACE INTO, which
                            // deletes any row that conflicts on a primary or unique key and then
                            // inserts the new one. Dapper runs the statement once per element of
                            // ProductsColors.
                            if (productsData.ProductsColors != null && productsData.ProductsColors.Any())
                            {
                                connection.Execute(
                                    @"REPLACE INTO ProductsColors (ProductId,ProductDeviceId,ColorId,ColorDeviceId) VALUES (@ProductId,@ProductDeviceId,@ColorId,@ColorDeviceId);",
                                    productsData.ProductsColors,
                                    transaction);
                            }

                            #endregion ProductsColors

                            #region ProductsSizes

                            // Product/size links use REPLACE INTO as well. Whenever a row
                            // conflicts on a key, its Price and Barcode are replaced by the
                            // payload values.
                            if (productsData.ProductsSizes != null && productsData.ProductsSizes.Any())
                            {
                                connection.Execute(
                                    @"REPLACE INTO ProductsSizes (ProductId,ProductDeviceId,SizeId,SizeDeviceId,Price,Barcode) VALUES (@ProductId,@ProductDeviceId,@SizeId,@SizeDeviceId,@Price,@Barcode);",
                                    productsData.ProductsSizes,
                                    transaction);
                            }

                            #endregion ProductsSizes

                            #region ProductsComposition

                            // Composition links between a parent and a child product are handled
                            // like the sub-category links. The table is read in full, only
                            // parent/child pairs that are not yet stored are inserted, and nothing
                            // is deleted.
                            if (productsData.ProductsComposed != null && productsData.ProductsComposed.Any())
                            {
                                IEnumerable<ProductsComposed> currentProductsComposed = connection.Query<ProductsComposed>(
                                    "SELECT * FROM ProductsComposed;",
                                    null,
                                    transaction);
                                List<ProductsComposed> newProductsComposition = new List<ProductsComposed>();

                                foreach (ProductsComposed product in productsData.ProductsComposed)
                                {
                                    // All four ids must match for a pair to count as present. The
                                    // same child under a different parent, or under a parent with
                                    // another DeviceId, is therefore a new link.
                                    if (!currentProductsComposed.Any(c => c.ParentId == product.ParentId &&
                                                                          c.ParentDeviceId == product.ParentDeviceId &&
                                                                          c.ChildId == product.ChildId && 
                                                                          c.ChildDeviceId == product.ChildDeviceId))
                                    {
                                        newProductsComposition.Add(new ProductsComposed
                                        {
                                            ChildId = product.ChildId,
                                            ChildDeviceId = product.ChildDeviceId,
                                            ParentId = product.ParentId,
                                            ParentDeviceId = product.ParentDeviceId,
                                        });
                                    }
                                }

                                if (newProductsComposition.Count > 0)
                                {
                                    connection.Execute(
                                        @"INSERT INTO ProductsComposed (ParentId,ParentDeviceId,ChildId,ChildDeviceId) VALUES (@ParentId,@ParentDeviceId,@ChildId,@ChildDeviceId);",
                                        newProductsComposition,
                                        transaction);
                                }
                            }

                            #endregion ProductsComposition

                            // The cache is stamped first, and the same value is then passed to the
                            // UPDATE, so the in-memory organization and the stored column hold
                            // identical local-time timestamps. If a later step throws, the
                            // rollback does not reset this cached value.
                            cacheService.Organization.LastUpdateProductsDate = DateTime.Now;
                            // The statement has no WHERE clause, so every Organization row
                            // receives the timestamp.
                            connection.Execute(
                                @"UPDATE Organization SET LastUpdateProductsDate=@now;",
                                new { now = cacheService.Organization.LastUpdateProductsDate },
                                transaction);
                            // Commit is the last step, so the timestamp and all section writes are
                            // stored only when every section above succeeded.
                            transaction.Commit();
                        }
                        catch
                        {
                            // Any exception in the sections above rolls all of them back. throw
                            // without an operand rethrows the original exception with its stack
                            // trace, which then faults the Task returned by this method.
                            transaction.Rollback();
                            throw;
                        }
                    }
                }
            });
        }

        #endregion Products
    }
}
