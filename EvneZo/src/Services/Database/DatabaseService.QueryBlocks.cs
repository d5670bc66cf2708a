using Dapper;
using EvneZo.Interfaces;
using EvneZo.Models;
using System.Globalization;
using System.Linq;
using System.Text;

namespace EvneZo.Services.Database
{
    /// <summary>
    /// Private SQL helpers called by DatabaseService.InternalDocuments.cs (paged current-account payments and
    /// internal documents), DatabaseService.Suppliers.cs (supplier paging) and DatabaseService.DemoDb.cs.
    /// </summary>
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        /// <summary>Document types whose totals count as cash taken at the desk: FT, FS and FR (TypeId up to 3).</summary>
        private static readonly int[] DocumentNotTender = [(int)DocumentType.FT, (int)DocumentType.FS, (int)DocumentType.FR];

        /// <summary>A column name spliced into SQL must be letters, digits or underscores only.</summary>
        private static bool IsSafeColumn(string column) =>
            !string.IsNullOrWhiteSpace(column) && column.All(ch => char.IsLetterOrDigit(ch) || ch == '_');

        /// <summary>"ORDER BY" when a direction is chosen, empty for NONE.</summary>
        private static string CreateOrderByBlock(SortDirection sortDirection) =>
            sortDirection == SortDirection.NONE ? string.Empty : "ORDER BY";

        /// <summary>
        /// The column and direction that follow CreateOrderByBlock. An unsafe or empty column sorts
        /// by the first result column (ORDER BY 1).
        /// </summary>
        private static string CreateSortBlock(string sortColumn, SortDirection sortDirection)
        {
            if (sortDirection == SortDirection.NONE)
            {
                return string.Empty;
            }
            return (IsSafeColumn(sortColumn) ? $"`{sortColumn}`" : "1") + (sortDirection == SortDirection.DESC ? " DESC" : " ASC");
        }

        /// <summary>Paging block; both values are integers, so they cannot carry SQL.</summary>
        private static string CreateLimitOffsetBlock(int take, int skip) =>
            string.Format(CultureInfo.InvariantCulture, "LIMIT {0} OFFSET {1}", take, skip);

        /// <summary>
        /// The supplier SELECT, with the activation and full-text search conditions returned apart
        /// (same text as GetSuppliersCountAsync); the caller binds @search.
        /// </summary>
        private static string GetQuerySelectSuppliers(bool getOnlyActive, string search, out string condActivation, out string condSearch)
        {
            condActivation = getOnlyActive ? "AND IsActive=1 " : string.Empty;
            condSearch = string.IsNullOrEmpty(search) ? string.Empty : "AND Id IN (SELECT Id FROM sss_Supplier WHERE sss_Supplier MATCH @search) ";
            return "SELECT * FROM Supplier WHERE 1=1 ";
        }

        /// <summary>
        /// The supplier grid filter as AND conditions, with their values bound on parameters. A
        /// null filter or a blank value adds nothing.
        /// </summary>
        private static string GetConditionFilterSupplier(FilterDataGridSupplier filter, DynamicParameters parameters)
        {
            if (filter == null)
            {
                return string.Empty;
            }
            var cond = new StringBuilder();
            if (filter.IsActive.HasValue)
            {
                cond.Append(filter.IsActiveFilter == FilterTypeBool.NotEqual ? "AND IsActive<>@IsActive " : "AND IsActive=@IsActive ");
                parameters.Add("@IsActive", filter.IsActive);
            }
            AppendStringCondition(cond, parameters, "Name", filter.Name, filter.NameFilter);
            AppendStringCondition(cond, parameters, "SupplierTaxID", filter.TaxRegistrationNumber, filter.TaxRegistrationNumberFilter);
            AppendStringCondition(cond, parameters, "Number", filter.Number, filter.NumberFilter);
            return cond.ToString();
        }

        private static void AppendStringCondition(StringBuilder cond, DynamicParameters parameters, string column, string value, FilterTypeString filterType)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return;
            }
            cond.Append(filterType switch
            {
                FilterTypeString.StartWidth => $"AND {column} LIKE @{column} || '%' ",
                FilterTypeString.EndWidth => $"AND {column} LIKE '%' || @{column} ",
                FilterTypeString.Contains => $"AND {column} LIKE '%' || @{column} || '%' ",
                FilterTypeString.NotEqual => $"AND {column}<>@{column} ",
                _ => $"AND {column}=@{column} ",
            });
            parameters.Add("@" + column, value);
        }

        /// <summary>
        /// ORDER BY the given column (default Number, Name) followed by the page block that reads
        /// the caller's @skip and @take.
        /// </summary>
        private static string GetOrderQuerySupplier(string sortColumn, SortDirection sortDirection)
        {
            string order = sortDirection != SortDirection.NONE && IsSafeColumn(sortColumn)
                ? $"ORDER BY `{sortColumn}`" + (sortDirection == SortDirection.DESC ? " DESC " : " ")
                : "ORDER BY Number,Name ";
            return order + "LIMIT @skip,@take;";
        }
    }
}
