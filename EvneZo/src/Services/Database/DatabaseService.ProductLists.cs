/*
 * Builds and runs product queries for the paged management grid, the favourites list and the
 * point-of-sale product lists, using Dapper with named parameters. Each list method assembles a
 * WHERE clause from optional arguments, shares it between a COUNT query and a page query where a
 * total is needed, and adds a sort and a MySQL-style LIMIT offset,count. The two point-of-sale
 * methods read from cacheConnection when it exists and cacheService.LocalDevice.CacheProducts is
 * set, and otherwise open their own connection through InitConnection. The grid query and the
 * favourites query always use a fresh connection.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using EvneZo.Interfaces;
using EvneZo.Models;

namespace EvneZo.Services.Database;

public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
{
    #region Products

    /// <summary>
    /// Returns one page of products plus the total number of matching rows, so the caller can work
    /// out the page count. Category, free-text and per-column grid filters are combined with AND.
    /// The row count is always taken before the page is fetched.
    /// </summary>
    public Task<PaggedData<Product>> ProductsGetAsync(int skip, int take, string filter, int categoryId, int categoryDeviceId, FilterDataGridProduct filterDataGrid, string sortColumn = "", SortDirection sortDirection = SortDirection.NONE)
    {
        // The Dapper calls below are synchronous, so the whole query sequence runs inside Task.Run
        // to keep it off the caller's thread.
        return Task.Run(() =>
        {
            PaggedData<Product> paggedData = new();

            // A single parameter set is reused by both the count query and the page query. The
            // count SQL simply leaves @skip and @take unreferenced.
            DynamicParameters parameters = new();
            parameters.Add("@skip", skip);
            parameters.Add("@take", take);

            using DbConnection connection = InitConnection(false, false);


            // Because both joins are INNER, a product whose category (matched on Id plus DeviceId)
            // or VAT row is missing is left out of the page. CategoryCode and VatCode are aliased
            // so Dapper can map them onto Product.
            string sqlSelect = "SELECT p.*, c.Code AS 'CategoryCode', v.Code AS 'VatCode' " +
                               "FROM Product p " +
                               "INNER JOIN ProductCategories c ON c.Id=p.CategoryId AND c.DeviceId=p.CategoryDeviceId " +
                               "INNER JOIN Vat v ON v.Id=p.VatId " +
                               "WHERE 1=1 ";
            // The count repeats the same joins as the page query, so the total agrees with the
            // rows that can actually be paged through.
            string sqlCount = "SELECT COUNT(1) " +
                              "FROM Product p " +
                              "INNER JOIN ProductCategories c ON c.Id=p.CategoryId AND c.DeviceId=p.CategoryDeviceId " +
                              "INNER JOIN Vat v ON v.Id=p.VatId " +
                              "WHERE 1=1 ";

            // Every condition added below starts with AND, which is why both base queries end in
            // WHERE 1=1. The same text is later appended to both queries.
            string sqlWhere = "";

            // A categoryId of zero or less means no category restriction. When it is positive, the
            // category is matched on its id and device id together.
            if (categoryId > 0)
            {
                sqlWhere += $"AND p.CategoryId=@categoryId AND p.CategoryDeviceId=@categoryDeviceId ";
                parameters.Add("@categoryId", categoryId);
                parameters.Add("@categoryDeviceId", categoryDeviceId);
            }


            if (!string.IsNullOrEmpty(filter))
            {
                // For filter "abc", @filter becomes "%abc%" and matches inside code, name or POS
                // name, while @barcode stays "abc" and must equal the main barcode exactly.
                sqlWhere += "AND (p.Code LIKE @filter OR p.Name LIKE @filter OR POSName LIKE @filter OR p.MainBarCode = @barcode) ";
                parameters.Add("@barcode", filter);
                parameters.Add("@filter", "%" + filter + "%");
            }


            //Aplica filtros das colunas
            if (filterDataGrid != null)
            {
                // Only the Equal and NotEqual modes add a condition. Any other IsActiveFilter
                // value leaves the query unchanged, though @IsActive is still bound.
                if (filterDataGrid.IsActive.HasValue)
                {
                    switch (filterDataGrid.IsActiveFilter)
                    {
                        case FilterTypeBool.Equal:
                            sqlWhere += "AND p.IsActive=@IsActive ";
                            break;
                        case FilterTypeBool.NotEqual:
                            sqlWhere += "AND p.IsActive<>@IsActive ";
                            break;
                    }
                    parameters.Add("@IsActive", filterDataGrid.IsActive);
                }


                // Whitespace-only input is ignored. The pattern is built with CONCAT on the SQL
                // side from the raw value, so a % or _ typed by the user still acts as a LIKE
                // wildcard. A filter mode outside the five listed adds no condition.
                if (!string.IsNullOrWhiteSpace(filterDataGrid.Name))
                {
                    switch (filterDataGrid.NameFilter)
                    {
                        case FilterTypeString.StartWidth:
                            sqlWhere += "AND p.Name LIKE CONCAT(@Name, '%') ";
                            break;
                        case FilterTypeString.EndWidth:
                            sqlWhere += "AND p.Name LIKE CONCAT('%', @Name) ";
                            break;
                        case FilterTypeString.Contains:
                            sqlWhere += "AND p.Name LIKE CONCAT('%', @Name, '%') ";
                            break;
                        case FilterTypeString.Equal:
                            sqlWhere += "AND p.Name=@Name ";
                            break;
                        case FilterTypeString.NotEqual:
                            sqlWhere += "AND p.Name<>@Name ";
                            break;
                    }
                    parameters.Add("@Name", filterDataGrid.Name);
                }


                // Same five matching modes as Name, applied to the product code.
                if (!string.IsNullOrWhiteSpace(filterDataGrid.Code))
                {
                    switch (filterDataGrid.CodeFilter)
                    {
                        case FilterTypeString.StartWidth:
                            sqlWhere += "AND p.Code LIKE CONCAT(@Code, '%') ";
                            break;
                        case FilterTypeString.EndWidth:
                            sqlWhere += "AND p.Code LIKE CONCAT('%', @Code) ";
                            break;
                        case FilterTypeString.Contains:
                            sqlWhere += "AND p.Code LIKE CONCAT('%', @Code, '%') ";
                            break;
                        case FilterTypeString.Equal:
                            sqlWhere += "AND p.Code=@Code ";
                            break;
                        case FilterTypeString.NotEqual:
                            sqlWhere += "AND p.Code<>@Code ";
                            break;
                    }
                    parameters.Add("@Code", filterDataGrid.Code);
                }

                // Same matching modes, applied to the main barcode column.
                if (!string.IsNullOrWhiteSpace(filterDataGrid.Barcode))
                {
                    switch (filterDataGrid.BarcodeFilter)
                    {
                        case FilterTypeString.StartWidth:
                            sqlWhere += "AND p.MainBarCode LIKE CONCAT(@Barcode, '%') ";
                            break;
                        case FilterTypeString.EndWidth:
                            sqlWhere += "AND p.MainBarCode LIKE CONCAT('%', @Barcode) ";
                            break;
                        case FilterTypeString.Contains:
                            sqlWhere += "AND p.MainBarCode LIKE CONCAT('%', @Barcode, '%') ";
                            break;
                        case FilterTypeString.Equal:
                            sqlWhere += "AND p.MainBarCode=@Barcode ";
                            break;
                        case FilterTypeString.NotEqual:
                            sqlWhere += "AND p.MainBarCode<>@Barcode ";
                            break;
                    }
                    parameters.Add("@Barcode", filterDataGrid.Barcode);
                }

                // Same matching modes, applied to the POS display name.
                if (!string.IsNullOrWhiteSpace(filterDataGrid.PosName))
                {
                    switch (filterDataGrid.PosNameFilter)
                    {
                        case FilterTypeString.StartWidth:
                            sqlWhere += "AND p.POSName LIKE CONCAT(@PosName, '%') ";
                            break;
                        case FilterTypeString.EndWidth:
                            sqlWhere += "AND p.POSName LIKE CONCAT('%', @PosName) ";
                            break;
                        case FilterTypeString.Contains:
                            sqlWhere += "AND p.POSName LIKE CONCAT('%', @PosName, '%') ";
                            break;
                        case FilterTypeString.Equal:
                            sqlWhere += "AND p.POSName=@PosName ";
                            break;
                        case FilterTypeString.NotEqual:
                            sqlWhere += "AND p.POSName<>@PosName ";
                            break;
                    }
                    parameters.Add("@PosName", filterDataGrid.PosName);
                }


                // Numeric comparisons use the value as given, so for example GreaterOrEqualThan
                // with 10 keeps products whose purchase price is 10 or more.
                if (filterDataGrid.PurchasePrice.HasValue)
                {
                    switch (filterDataGrid.PurchasePriceFilter)
                    {
                        case FilterType.LessThan:
                            sqlWhere += "AND p.PurchasePrice < @PurchasePrice ";
                            break;
                        case FilterType.LessOrEqualThan:
                            sqlWhere += "AND p.PurchasePrice <= @PurchasePrice ";
                            break;
                        case FilterType.GreaterThan:
                            sqlWhere += "AND p.PurchasePrice > @PurchasePrice ";
                            break;
                        case FilterType.GreaterOrEqualThan:
                            sqlWhere += "AND p.PurchasePrice >= @PurchasePrice ";
                            break;
                        case FilterType.Equal:
                            sqlWhere += "AND p.PurchasePrice = @PurchasePrice ";
                            break;
                        case FilterType.NotEqual:
                            sqlWhere += "AND p.PurchasePrice <> @PurchasePrice ";
                            break;
                    }
                    parameters.Add("@PurchasePrice", filterDataGrid.PurchasePrice);
                }


                // Same six comparison modes as the purchase price, applied to the unit price.
                if (filterDataGrid.UnitPrice.HasValue)
                {
                    switch (filterDataGrid.UnitPriceFilter)
                    {
                        case FilterType.LessThan:
                            sqlWhere += "AND p.UnitPrice < @UnitPrice ";
                            break;
                        case FilterType.LessOrEqualThan:
                            sqlWhere += "AND p.UnitPrice <= @UnitPrice ";
                            break;
                        case FilterType.GreaterThan:
                            sqlWhere += "AND p.UnitPrice > @UnitPrice ";
                            break;
                        case FilterType.GreaterOrEqualThan:
                            sqlWhere += "AND p.UnitPrice >= @UnitPrice ";
                            break;
                        case FilterType.Equal:
                            sqlWhere += "AND p.UnitPrice = @UnitPrice ";
                            break;
                        case FilterType.NotEqual:
                            sqlWhere += "AND p.UnitPrice <> @UnitPrice ";
                            break;
                    }
                    parameters.Add("@UnitPrice", filterDataGrid.UnitPrice);
                }


                // The VAT id reuses the boolean filter type, so only equality and inequality are
                // supported.
                if (filterDataGrid.VatId.HasValue)
                {
                    switch (filterDataGrid.VatIdFilter)
                    {
                        case FilterTypeBool.Equal:
                            sqlWhere += "AND p.VatId = @VatId ";
                            break;
                        case FilterTypeBool.NotEqual:
                            sqlWhere += "AND p.VatId <> @VatId ";
                            break;
                    }
                    parameters.Add("@VatId", filterDataGrid.VatId);
                }
            }

            // The conditions are appended to both queries before the ORDER BY and LIMIT, which
            // belong to the page query alone.
            sqlCount += sqlWhere;
            sqlSelect += sqlWhere;

            // The column name is quoted with backticks, and any backtick inside it is doubled; for
            // example a`b becomes `a``b`. The direction is written into the SQL as the enum
            // member's name. Without a usable sort, rows are ordered by category, then POS order,
            // then code.
            if (sortDirection != SortDirection.NONE && !string.IsNullOrWhiteSpace(sortColumn))
                sqlSelect += $"ORDER BY p.`{sortColumn.Replace("`", "``")}` {sortDirection} ";
            else
                sqlSelect += $"ORDER BY p.CategoryId, p.`OrderPOS` ASC, p.Code ";

            // LIMIT uses the offset,count form, so skip 20 with take 10 returns rows 21 to 30 of
            // the sorted result.
            sqlSelect += "LIMIT @skip,@take;";

            // get the total number of rows of the table so you know how many paginations there are
            paggedData.NumberOfRows = connection.ExecuteScalar<int>(sqlCount, parameters);

            // The page query is skipped when nothing matches, and in that case Data keeps whatever
            // value PaggedData was created with.
            if (paggedData.NumberOfRows > 0)
                paggedData.Data = [.. connection.Query<Product>(sqlSelect, parameters)];

            return paggedData;
        });
    }

    /// <summary>
    /// Lists the active, POS-visible favourite products along with their category colour, ordered
    /// by POS order and then code.
    /// </summary>
    public IEnumerable<Product> GetFavoriteProducts()
    {
        using DbConnection connection = InitConnection(false, false);

        string sql = "SELECT p.*, c.Color " +
                     "FROM Product p " +
                     "INNER JOIN ProductCategories c ON c.Id=p.CategoryId AND c.DeviceId=p.CategoryDeviceId " +
                     "WHERE p.IsActive=1 AND p.IsPosVisible=1 AND p.IsFavorite=1 ORDER BY p.`OrderPOS`, p.Code;";

        // Dapper buffers results by default, so the rows are already read before the using
        // statement disposes the connection.
        IEnumerable<Product> products = connection.Query<Product>(sql);

        return products;
    }

    /// <summary>
    /// Returns active products for the point-of-sale screen. When take is positive it returns one
    /// page; otherwise it returns every match. filterType controls both how the text filter is
    /// applied and whether the category restriction is kept.
    /// </summary>
    public Task<PaggedData<Product>> ProductsGetActiveAsync(int skip, int take, string filter, int categoryId, int categoryDeviceId, bool hideProductsNoStock, ProductFilter filterType, bool isPosVisible = true, string sortColumn = "", SortDirection sortDirection = SortDirection.NONE)
    {
        return Task.Run(() =>
        {
            PaggedData<Product> paggedData = new();

            DynamicParameters parameters = new();

            // When take is zero or negative no LIMIT is added later, and the query returns all
            // matching rows.
            if (take > 0)
            {
                parameters.Add("@skip", skip);
                parameters.Add("@take", take);
            }

            // These parameters are always bound, even when the clauses below do not use them. If
            // filter is null, @filter becomes "%%", but no text condition is added in that case.
            parameters.Add("@barcode", filter);
            parameters.Add("@filter", "%" + filter + "%");
            parameters.Add("@categoryId", categoryId);
            parameters.Add("@categoryDeviceId", categoryDeviceId);

            string sqlSelect = "SELECT p.*, c.Code AS 'CategoryCode', v.Code AS 'VatCode' " +
                                "FROM Product p " +
                                "INNER JOIN ProductCategories c ON c.Id=p.CategoryId AND c.DeviceId=p.CategoryDeviceId " +
                                "INNER JOIN Vat v ON v.Id=p.VatId ";

            // The count query reads Product without the category and VAT joins, and so depends
            // only on the conditions in sqlWhere.
            string sqlCount = "SELECT COUNT(1) " +
                              "FROM Product p ";

            string sqlWhere = "WHERE p.IsActive=1 ";

            if (isPosVisible)
                sqlWhere += "AND p.IsPosVisible=1 ";

            // Barcode, All and ProductBarcode searches ignore the selected category, so a scanned
            // or global search finds products in any category. AllWithCategory keeps the category
            // restriction.
            if (categoryId > 0 && filterType != ProductFilter.Barcode && filterType != ProductFilter.All && filterType != ProductFilter.ProductBarcode)
            {
                sqlWhere += $"AND p.CategoryId=@categoryId AND p.CategoryDeviceId=@categoryDeviceId ";
            }

            // When hideProductsNoStock is set, only products with a stock quantity above zero are
            // kept.
            if (hideProductsNoStock)
                sqlWhere += $"AND p.StockQuantity > 0 ";

            if (!string.IsNullOrEmpty(filter))
            {
                // Code and Name match anywhere in the text. ProductBarcode compares the code
                // exactly against the raw filter, and CodeOrBarcode accepts an exact code or an
                // exact main barcode. Unlisted modes add no text condition.
                switch (filterType)
                {
                    case ProductFilter.Code:
                        sqlWhere += "AND p.Code LIKE @filter ";
                        break;
                    case ProductFilter.ProductBarcode:
                        sqlWhere += "AND p.Code = @barcode ";
                        break;
                    case ProductFilter.CodeOrBarcode:
                        sqlWhere += "AND (p.Code = @barcode OR p.MainBarCode = @barcode) ";
                        break;
                    case ProductFilter.Name:
                        sqlWhere += "AND p.Name LIKE @filter ";
                        break;
                    case ProductFilter.Barcode:
                        sqlWhere += "AND p.MainBarCode = @barcode ";
                        break;
                    case ProductFilter.All:
                    case ProductFilter.AllWithCategory:
                        sqlWhere += "AND (p.Code LIKE @filter OR p.Name LIKE @filter OR p.POSName LIKE @filter OR p.MainBarCode = @barcode) ";
                        break;
                    default:
                        break;
                }
            }

            // POS order followed by code is the default. A caller-supplied column is quoted and
            // escaped in the same way as in ProductsGetAsync.
            string order = "ORDER BY p.`OrderPOS`, p.Code ";
            if (sortDirection != SortDirection.NONE && !string.IsNullOrWhiteSpace(sortColumn))
                order = $"ORDER BY p.`{sortColumn.Replace("`", "``")}` {sortDirection} ";

            if (take > 0)
                order += "LIMIT @skip,@take;";

            // The cache connection is used as is and is not disposed here, unlike the connection
            // opened in the else branch.
            if (cacheConnection != null && cacheService.LocalDevice.CacheProducts)
            {
                paggedData.NumberOfRows = cacheConnection.ExecuteScalar<int>(sqlCount + sqlWhere, parameters);

                if (paggedData.NumberOfRows > 0)
                    paggedData.Data = [.. cacheConnection.Query<Product>(sqlSelect + sqlWhere + order, parameters)];
            }
            else
            {
                using DbConnection connection = InitConnection(false, false);

                paggedData.NumberOfRows = connection.ExecuteScalar<int>(sqlCount + sqlWhere, parameters);

                if (paggedData.NumberOfRows > 0)
                    paggedData.Data = [.. connection.Query<Product>(sqlSelect + sqlWhere + order, parameters)];
            }

            // Guarantees a non-null Data collection when the count is zero and the page query was
            // skipped.
            paggedData.Data ??= [];

            return paggedData;
        });
    }

    /// <summary>
    /// Returns the point-of-sale product range, including each category's colour, without a total
    /// count. Its filter rules match those of ProductsGetActiveAsync, but POS visibility is always
    /// required and the order is fixed.
    /// </summary>
    public Task<IEnumerable<Product>> ProductsRangePOSAsync(int skip, int take, string filter, int categoryId, int categoryDeviceId, bool hideProductsNoStock, ProductFilter filterType)
    {
        return Task.Run<IEnumerable<Product>>(() =>
        {
            DynamicParameters parameters = new();

            // As in ProductsGetActiveAsync, a non-positive take leaves out the LIMIT and returns
            // every matching row.
            if (take > 0)
            {
                parameters.Add("@skip", skip);
                parameters.Add("@take", take);
            }

            parameters.Add("@barcode", filter);
            parameters.Add("@filter", "%" + filter + "%");
            parameters.Add("@categoryId", categoryId);
            parameters.Add("@categoryDeviceId", categoryDeviceId);

            string sql = "SELECT p.*, c.Color " +
                         "FROM Product p " +
                         "INNER JOIN ProductCategories c ON c.Id=p.CategoryId AND c.DeviceId=p.CategoryDeviceId " +
                         "WHERE p.IsActive=1 AND p.IsPosVisible=1 ";

            // The category is skipped for Barcode, All and ProductBarcode searches so those can
            // match products in any category.
            if (categoryId > 0 && filterType != ProductFilter.Barcode && filterType != ProductFilter.All && filterType != ProductFilter.ProductBarcode)
            {
                sql += $"AND p.CategoryId=@categoryId AND p.CategoryDeviceId=@categoryDeviceId ";
            }

            if (hideProductsNoStock)
                sql += $"AND p.StockQuantity > 0 ";

            if (!string.IsNullOrEmpty(filter))
            {
                switch (filterType)
                {
                    case ProductFilter.Code:
                        sql += "AND p.Code LIKE @filter ";
                        break;
                    case ProductFilter.ProductBarcode:
                        sql += "AND p.Code = @barcode ";
                        break;
                    case ProductFilter.CodeOrBarcode:
                        sql += "AND (p.Code = @barcode OR MainBarCode = @barcode) ";
                        break;
                    case ProductFilter.Name:
                        sql += "AND p.Name LIKE @filter ";
                        break;
                    case ProductFilter.Barcode:
                        sql += "AND p.MainBarCode = @barcode ";
                        break;
                    case ProductFilter.All:
                    case ProductFilter.AllWithCategory:
                        sql += "AND (p.Code LIKE @filter OR p.Name LIKE @filter OR p.POSName LIKE @filter OR p.MainBarCode = @barcode) ";
                        break;
                    default:
                        break;
                }
            }

            // The order is fixed to POS order and then code; this method accepts no
            // caller-supplied sort.
            sql += "ORDER BY p.`OrderPOS`, p.Code ";

            if (take > 0)
                sql += "LIMIT @skip,@take;";

            // Each branch calls ToList, so the rows are read before the locally opened connection
            // is disposed.
            if (cacheConnection != null && cacheService.LocalDevice.CacheProducts)
            {
                return cacheConnection.Query<Product>(sql, parameters).ToList();
            }
            else
            {
                using DbConnection connection = InitConnection(false, false);
                return connection.Query<Product>(sql, parameters).ToList();
            }
        });
    }
    #endregion
}
