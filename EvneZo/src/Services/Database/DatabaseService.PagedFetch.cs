/*
 * Both methods return one page of rows plus the total match count, building SQL from a base
 * SELECT, a COUNT, a shared WHERE fragment filled from the optional filter fields, and an ORDER
 * BY/LIMIT tail. Each runs its synchronous Dapper calls inside Task.Run on a connection from
 * InitConnection. It counts first and fetches the page only when the count is positive. One
 * DynamicParameters set serves both statements. The internal document fetch then attaches Supplier
 * objects read through cacheConnection, one query per supplier device.
 */
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Dapper;
using EvneZo.Interfaces;
using EvneZo.Models;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        #region RepportsManagement

        /// <summary>
        /// Fetches a paginated list of Current Account payments based on the provided filters, sorting options, and pagination settings.
        /// </summary>
        public Task<PaggedData<CurrentAccountPayment>> FetchCurrentAccountPayment(int skip, int take, FilterDataGridCurrentAccountPayment filter, SortDirection sortDirection, string sortColumn)
        {
            // When the count is zero, Data is never assigned, so callers get whatever PaggedData
            // holds by default.
            return Task.Run(() =>
            {
                using (var connection = InitConnection(false, false))
                {
                    #region Query setup

                    var docs = new PaggedData<CurrentAccountPayment>();

                    var query = new StringBuilder();

                    query.Append("SELECT * FROM CurrentAccountPayment ");

                    var queryCount = new StringBuilder();

                    queryCount.Append("SELECT COUNT(*) FROM CurrentAccountPayment ");

                    var queryFilter = new StringBuilder();
                    // The always-true 1=1 lets every optional condition start with AND no matter
                    // which ones apply. With no filters the WHERE matches every row.
                    queryFilter.Append(" WHERE 1=1 ");

                    var queryOrder = string.Empty;

                    #endregion

                    #region Parameters

                    var dapperParameters = new DynamicParameters();
                    // Skip and take sit in the shared parameter set, but only the LIMIT tail of
                    // the page query refers to them.
                    dapperParameters.Add("@skip", skip);
                    dapperParameters.Add("@take", take);

                    // The null-conditional checks mean a null filter adds no conditions at all.
                    if (filter?.Done is not null)
                    {
                        queryFilter.Append("AND Done=@Done ");
                        dapperParameters.Add("@Done", filter.Done);
                    }
                    if (filter?.CustomerId is not null)
                    {
                        // Customers, like suppliers, banks and payment types below, are matched on
                        // the Id plus DeviceId pair. Only the Id is tested for null, and the
                        // DeviceId is bound as given.
                        queryFilter.Append("AND CustomerId=@CustomerId AND CustomerDeviceId=@CustomerDeviceId ");
                        dapperParameters.Add("@CustomerId", filter.CustomerId);
                        dapperParameters.Add("@CustomerDeviceId", filter.CustomerDeviceId);
                    }
                    if (filter?.SupplierId is not null)
                    {
                        queryFilter.Append("AND SupplierId=@SupplierId AND SupplierDeviceId=@SupplierDeviceId ");
                        dapperParameters.Add("@SupplierId", filter.SupplierId);
                        dapperParameters.Add("@SupplierDeviceId", filter.SupplierDeviceId);
                    }
                    if (filter?.BankId is not null)
                    {
                        queryFilter.Append("AND BankId=@BankId AND BankDeviceId=@BankDeviceId ");
                        dapperParameters.Add("@BankId", filter.BankId);
                        dapperParameters.Add("@BankDeviceId", filter.BankDeviceId);
                    }
                    if (filter?.PaymentTypeId is not null)
                    {
                        queryFilter.Append("AND PaymentTypeId=@PaymentTypeId AND PaymentTypeDeviceId=@PaymentTypeDeviceId ");
                        dapperParameters.Add("@PaymentTypeId", filter.PaymentTypeId);
                        dapperParameters.Add("@PaymentTypeDeviceId", filter.PaymentTypeDeviceId);
                    }
                    if (!string.IsNullOrWhiteSpace(filter?.Description))
                    {
                        queryFilter.Append("AND Description LIKE @Description ");
                        // Wrapping the text in percent signs gives a substring match: "abc"
                        // becomes "%abc%". Any % or _ the user types keeps its LIKE wildcard
                        // meaning.
                        dapperParameters.Add("@Description", $"%{filter.Description}%");
                    }
                    if (!string.IsNullOrWhiteSpace(filter?.Document))
                    {
                        queryFilter.Append("AND Document LIKE @Document ");
                        dapperParameters.Add("@Document", $"%{filter.Document}%");
                    }

                    #endregion

                    #region Query order

                    // The column name is pasted into the SQL text, so it is used only if every
                    // character is a letter, digit or underscore, and it is backtick-quoted.
                    // "DocumentDate" passes, while "Date;x" fails and falls back to DocumentDate
                    // in default ascending order. The direction is written as its enum name.
                    if (sortDirection != SortDirection.NONE && !string.IsNullOrWhiteSpace(sortColumn) && sortColumn.All(ch => char.IsLetterOrDigit(ch) || ch == '_'))
                        queryOrder = $"ORDER BY `{sortColumn}` {sortDirection} ";
                    else
                        queryOrder = $"ORDER BY DocumentDate ";

                    // LIMIT offset,count form: skip 20 and take 10 return the 21st to 30th
                    // matching rows.
                    queryOrder += "LIMIT @skip,@take;";

                    #endregion
                    #region Execute query

                    // The count uses the same WHERE fragment without ordering or LIMIT, so
                    // NumberOfRows is the total across all pages, not the page size.
                    docs.NumberOfRows = connection.ExecuteScalar<int>(queryCount + queryFilter.ToString(), dapperParameters);

                    #endregion
                    #region Fetch data

                    // When nothing matches, the page query is skipped entirely.
                    if (docs.NumberOfRows > 0)
                    {
                        // Buffered plus ToList reads every row before the using block disposes the
                        // connection.
                        docs.Data = connection.Query<CurrentAccountPayment>(query.ToString() + queryFilter.ToString() + queryOrder, dapperParameters, buffered: true).ToList();
                    }

                    #endregion
                    return docs;
                }
            });
        }

        /// <summary>
        /// Fetches a paginated list of internal document headers based on the provided skip, take values, filter criteria, sorting direction, and sorting column.
        /// The method retrieves internal document headers from the database and populates their related suppliers.
        /// </summary>
        public Task<PaggedData<InternalDocumentHeader>> FetchInternalDocument(int skip, int take, FilterDataGridInternalDocument filter, SortDirection sortDirection, string sortColumn)
        {
            return Task.Run(() =>
            {
                using (var connection = InitConnection(false, false))
                {
                    #region Query setup

                    // docs
                    var docs = new PaggedData<InternalDocumentHeader>();

                    var query = new StringBuilder();

                    query.Append($"SELECT * FROM InternalDocumentHeader ");

                    var queryCount = new StringBuilder();

                    queryCount.Append($"SELECT COUNT(*) FROM InternalDocumentHeader ");

                    var queryFilter = new StringBuilder();
                    // As above, 1=1 lets each later condition begin with AND.
                    queryFilter.Append(" WHERE 1=1 ");

                    var queryOrder = string.Empty;

                    #endregion
                    #region Parameters

                    var dapperParameters = new DynamicParameters();
                    dapperParameters.Add("@skip", skip);
                    dapperParameters.Add("@take", take);

                    #region Filter

                    // A null filter skips every condition. Customer and supplier are matched on
                    // their Id and DeviceId pair.
                    if (filter?.CustomerId is not null)
                    {
                        queryFilter.Append("AND CustomerId=@CustomerId AND CustomerDeviceId=@CustomerDeviceId ");
                        dapperParameters.Add("@CustomerId", filter.CustomerId);
                        dapperParameters.Add("@CustomerDeviceId", filter.CustomerDeviceId);
                    }
                    if (filter?.SupplierId is not null)
                    {
                        queryFilter.Append("AND SupplierId=@SupplierId AND SupplierDeviceId=@SupplierDeviceId ");
                        dapperParameters.Add("@SupplierId", filter.SupplierId);
                        dapperParameters.Add("@SupplierDeviceId", filter.SupplierDeviceId);
                    }
                    if (!string.IsNullOrWhiteSpace(filter?.Number))
                    {
                        // Number is an exact match, unlike the LIKE searches in the payment query.
                        queryFilter.Append("AND Number = @Number ");
                        dapperParameters.Add("@Number", filter.Number);
                    }

                    #endregion
                    #region Query order

                    // The same character whitelist protects the interpolated column name. Here the
                    // fallback sorts newest DocumentDate first.
                    if (sortDirection != SortDirection.NONE && !string.IsNullOrWhiteSpace(sortColumn) && sortColumn.All(ch => char.IsLetterOrDigit(ch) || ch == '_'))
                        queryOrder = $"ORDER BY `{sortColumn}` {sortDirection} ";
                    else
                        queryOrder = $"ORDER BY DocumentDate DESC ";


                    // The LIMIT uses the shared @skip and @take values as offset and count.
                    queryOrder += "LIMIT @skip,@take;";

                    #endregion
                    #endregion
                    #region Execute querys

                    // Total count across all pages for the same filter.
                    docs.NumberOfRows = connection.ExecuteScalar<int>(queryCount + queryFilter.ToString(), dapperParameters);

                    // Skips the page query when the count is zero, which leaves Data unset.
                    if (docs.NumberOfRows > 0)
                    {
                        docs.Data = connection.Query<InternalDocumentHeader>(query.ToString() + queryFilter.ToString() + queryOrder, dapperParameters, buffered: true).ToList();
                    }

                    #endregion
                    #region Populate related Entities

                    // Suppliers are attached only when a page was actually loaded.
                    if (docs.Data != null && docs.Data.Any())
                    {
                        // Group documents by the device of their supplier
                        var suppliers = docs.Data.GroupBy(d => d.SupplierDeviceId);

                        // Issues one query per distinct supplier device. For example, a page with
                        // documents from two supplier devices makes two queries. These go through
                        // cacheConnection, not the connection opened above.
                        foreach (var group in suppliers)
                        {
                            // Find suppliers
                            var supplierList = cacheConnection.Query<Supplier>("SELECT * FROM Supplier WHERE DeviceId = @deviceId AND Id IN @ids;", new { deviceId = group.Key, ids = group.Select(d => d.SupplierId).ToArray() }, buffered: true);
                            // Only documents from the current group's device are updated. The id
                            // array may repeat ids, which IN tolerates.
                            foreach (var doc in docs.Data.Where(d => d.SupplierDeviceId == group.Key))
                            {
                                // Matching on both Id and DeviceId avoids cross-device id
                                // collisions. If no supplier matches, Supplier is set to null.
                                doc.Supplier = supplierList.FirstOrDefault(s => s.Id == doc.SupplierId && s.DeviceId == doc.SupplierDeviceId);
                            }
                        }
                    }

                    #endregion
                    // Returns the count, plus the page and its suppliers when rows matched.
                    return docs;
                }
            });
        }
        #endregion
    }
}
