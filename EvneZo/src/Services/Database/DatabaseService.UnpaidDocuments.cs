/*
 * Data-access methods of the database service, each opening its own connection and running Dapper
 * SQL against rooms and tables, addresses, annulment reasons, billing documents and supplier
 * documents. Most are single reads or updates; DeleteRoomAsync is the one that groups statements
 * in a transaction. Several queries change shape on cacheService.UseReceiptVatReport: when it is
 * set, a document's amount due is Total if IsTaxIncluded is 1 and AffectedValue otherwise; when
 * not, it is always Total. Paged listings build SQL from optional filters and accept a caller sort
 * column only after IsValidSortColumn approves it. Decryption of loaded rows goes through
 * DecryptDocuments for documents and a per-device key for addresses.
 */
using Dapper;
using Microsoft.Extensions.DependencyInjection;
using EvneZo.Extensions;
using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Reports.Entities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace EvneZo.Services.Database
{
  public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
  {
    /// <summary>
    /// Returns false without touching the database for a null room or one with Id 0. Otherwise
    /// returns true only when both deletes commit.
    /// </summary>
    public async Task<bool> DeleteRoomAsync(Room room)
    {
      if (room == null || room.Id == 0)
        return false;

      // The connection is opened explicitly because BeginTransaction needs an open connection.
      using var connection = InitConnection();
      await connection.OpenAsync().ConfigureAwait(false);
      using var transaction = connection.BeginTransaction();
      try
      {
        // Tables referencing the room go first, so the room row is never removed while tables
        // still point at it. Both statements share the transaction, so a failure in either leaves
        // both rows in place.
        await connection.ExecuteAsync("DELETE FROM `Table` WHERE RoomId=@Id AND RoomDeviceId=@DeviceId;", new { room.Id, room.DeviceId }, transaction).ConfigureAwait(false);
        await connection.ExecuteAsync("DELETE FROM Room WHERE Id=@Id AND DeviceId=@DeviceId;", new { room.Id, room.DeviceId }, transaction).ConfigureAwait(false);
        transaction.Commit();
        return true;
      }
      catch (Exception ex)
      {
        // Any exception rolls back both deletes, is logged and turns into false instead of
        // propagating.
        transaction.Rollback();
        log.LogException(ex);
        return false;
      }
    }

    public async Task<bool> DeleteTableAsync(Table table)
    {
      if (table == null)
        return false;

      using var connection = InitConnection();
      // Backticks quote the reserved word Table. The result is true when at least one row matched
      // Id and DeviceId.
      return await connection.ExecuteAsync("DELETE FROM `Table` WHERE Id=@Id AND DeviceId=@DeviceId;", new BaseEntity() { Id = table.Id, DeviceId = table.DeviceId }).ConfigureAwait(false) > 0;
    }

    public string GetUniqueCode(int length)
    {
      // Delegates entirely to GeneratePassword with the same length.
      return GeneratePassword(length);
    }

    ///////////////////////////
    /// ADDRESS
    ///////////////////////////

    public Task<Address> AddressGetAsync(int addressId, int deviceId)
    {
      // The synchronous AddressGet runs on a pool thread. The connection is created and disposed
      // inside that task, so it lives only as long as the query chain.
      return Task.Run(() =>
      {
        using var connection = InitConnection();
        return AddressGet(connection, addressId, deviceId);
      });
    }

    /// <summary>
    /// Loads an address, then fills its ZipCode and, when that exists, the zip code's District,
    /// Country and County with one query each. A missing address returns null; a missing zip code
    /// leaves the nested objects unset.
    /// </summary>
    private Address AddressGet(DbConnection connection, int addressId, int deviceId)
    {
      var address = connection.QueryFirstOrDefault<Address>("SELECT * FROM Address WHERE Id=@Id AND DeviceId=@DeviceId;", new BaseEntity() { Id = addressId, DeviceId = deviceId });
      if (address == null)
        return null;

      address.ZipCode = connection.QueryFirstOrDefault<ZipCode>("SELECT * FROM ZipCode WHERE Id=@Id;", new { Id = address.ZipCodeId });
      if (address.ZipCode != null)
      {
        address.ZipCode.District = connection.QueryFirstOrDefault<District>("SELECT * FROM District WHERE Id=@Id;", new { Id = address.ZipCode.DistrictId });
        address.ZipCode.Country = connection.QueryFirstOrDefault<Country>("SELECT * FROM Country WHERE Id=@id;", new { id = address.ZipCode.CountryId });
        // County is matched on both its Id and the zip code's DistrictId, so a county id under a
        // different district yields null.
        address.ZipCode.County = connection.QueryFirstOrDefault<County>("SELECT * FROM County WHERE Id=@id AND DistrictId = @districtId;", new { id = address.ZipCode.CountyId, districtId = address.ZipCode.DistrictId });
      }

      //decrypt if encrypted
      if (!string.IsNullOrWhiteSpace(address.DetailAddress) && address.DetailAddressEcp)
      {
        // The decryption key is looked up by the address's DeviceId in the local settings' device
        // map. With no entry for that device the text stays as stored.
        var localDevices = GetLocalSettings().Devices;
        if (localDevices.TryGetValue(address.DeviceId, out string key))
        {
          address.DetailAddress = CryptoString.Decrypt(address.DetailAddress, key);
        }
        // The flag is cleared on the returned object only; nothing is written back to the row.
        address.DetailAddressEcp = false;
      }

      return address;
    }

    ///////////////////////////
    /// BILLING DOCUMENT ANNULMENT
    ///////////////////////////

    public IEnumerable<BillingDocumentAnnulment> BillingDocumentAnnulmentsGet()
    {
      using var connection = InitConnection();
      // buffered is true, so Dapper reads every row into memory before returning, and the result
      // stays usable after the using block disposes the connection.
      return connection.Query<BillingDocumentAnnulment>("SELECT * FROM BillingDocumentAnnulment;", null, null, true, null, null);
    }

    public IEnumerable<string> BillingDocumentAnnulmentsOptionsGet()
    {
      using var connection = InitConnection();
      // Returns only the Reason column of every annulment row, in whatever order the database
      // yields.
      return connection.Query<string>("SELECT Reason FROM BillingDocumentAnnulment;", null, null, true, null, null);
    }

    ///////////////////////////
    /// BILLING DOCUMENT
    ///////////////////////////

    public async Task<IEnumerable<Allergenic>> GetBillingDocumentAllergenicsAsync(int documentId, int deviceId)
    {
      using var connection = InitConnection();
      // LEFT OUTER JOIN keeps lines whose product is missing, giving a row with null HtmlString
      // and FileContent. Lines with Quantity of zero or below are left out.
      return await connection.QueryAsync<Allergenic>("SELECT p.Allergenic AS 'HtmlString', p.AllergenicBlob AS 'FileContent' \r\n" +
                                                                 "FROM DocumentLine dl \r\n" +
                                                                 "LEFT OUTER JOIN Product p ON p.Id = dl.ProductId AND p.DeviceId = dl.ProductDeviceId \r\n" +
                                                                 "WHERE dl.DocumentId=@documentId AND dl.DocumentDeviceId=@deviceId \r\n" +
                                                                 "AND dl.Quantity > 0; ", new { documentId, deviceId }).ConfigureAwait(false);
    }

    public async Task<DocumentHeader> GetBillingDocumentAsync(int documentId, int deviceId)
    {
      using var connection = InitConnection();
      // Returns null when no header matches. Otherwise attaches the BillingNumber row named by
      // BillingNumberId before passing the header through DecryptDocuments.
      var doc = await connection.QueryFirstOrDefaultAsync<DocumentHeader>("SELECT * FROM DocumentHeader WHERE Id=@documentId AND DeviceId=@deviceId;", new { documentId, deviceId }).ConfigureAwait(false);
      if (doc == null)
        return null;

      doc.BillingNumber = await connection.QueryFirstOrDefaultAsync<BillingNumber>("SELECT * FROM BillingNumber WHERE Id=@BillingNumberId;", new { doc.BillingNumberId }).ConfigureAwait(false);
      return DecryptDocuments(doc, false);
    }

    public IEnumerable<ProductMeasureUnit> GetBillingDocumentMeasureUnit(int documentId, int deviceId)
    {
      using var connection = InitConnection();
      // Both joins are INNER, so a line whose product or measure unit is missing contributes no
      // row. One row is returned per line, so a product on two lines appears twice.
      return connection.Query<ProductMeasureUnit>("SELECT p.Id, p.DeviceId, mu.Code, mu.AskForValue \r\n" +
                                                                        "FROM DocumentLine dl \r\n" +
                                                                        "INNER JOIN Product p ON p.Id = dl.ProductId AND p.DeviceId = dl.ProductDeviceId \r\n" +
                                                                        "INNER JOIN MeasureUnit mu ON mu.Id = p.MeasureUnitId AND mu.DeviceId = p.MeasureUnitDeviceId \r\n" +
                                                                        "WHERE DocumentId=@documentId AND DocumentDeviceId=@deviceId;", new { documentId, deviceId });
    }    

    public void SetDocumentPaid(int docId, int docDeviceId)
    {
      using var connection = InitConnection();
      if (cacheService.UseReceiptVatReport)
      {
        // Marks the document as fully received: ReceiptTotal becomes the amount due under the
        // VAT-report rule, and MarkToUpdate is set to 1.
        connection.Execute("UPDATE DocumentHeader SET ReceiptTotal = (CASE WHEN IsTaxIncluded=1 THEN Total ELSE AffectedValue END), MarkToUpdate=1 \r\n" +
                               "WHERE Id=@docId AND DeviceId=@docDeviceId;", new { docId, docDeviceId });
      }
      else
      {
        connection.Execute("UPDATE DocumentHeader SET ReceiptTotal = Total, MarkToUpdate=1 WHERE Id=@docId AND DeviceId=@docDeviceId;", new { docId, docDeviceId });
      }
    }

    /// <summary>
    /// Closes small leftover balances on documents with TypeId 1 by setting ReceiptTotal to the
    /// amount due when the rounded gap is above zero and at most max. Example: with max 0.05, Total
    /// 100.00 and ReceiptTotal 99.97 the gap is 0.03, so ReceiptTotal becomes 100.00; a gap of 0.06
    /// is untouched. A max of zero or less changes nothing and returns 0.
    /// </summary>
    public int ResolveDocumentsPaided(decimal max)
    {
      if (max <= 0)
        return 0;

      using var connection = InitConnection();
      // Invariant culture guarantees a dot separator, so the value interpolated into the SQL is
      // read as a number, e.g. 0.05 and not 0,05.
      string maxDec = max.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);

      if (cacheService.UseReceiptVatReport)
      {
        // Tax-included and tax-excluded documents need different target columns, so two updates
        // run and the method returns the sum of their affected row counts.
        return connection.Execute($"UPDATE DocumentHeader SET ReceiptTotal = Total, MarkToUpdate=1 WHERE TypeId=1 AND IsTaxIncluded=1 AND Abs(round(Total - ReceiptTotal, 2)) > 0 AND Abs(round(Total - ReceiptTotal, 2)) <= {maxDec};") +
               connection.Execute($"UPDATE DocumentHeader SET ReceiptTotal = AffectedValue, MarkToUpdate=1 WHERE TypeId=1 AND IsTaxIncluded=0 AND Abs(round(AffectedValue - ReceiptTotal, 2)) > 0 AND Abs(round(AffectedValue - ReceiptTotal, 2)) <= {maxDec};");
      }
      else
      {
        return connection.Execute($"UPDATE DocumentHeader SET ReceiptTotal = Total, MarkToUpdate=1 WHERE TypeId=1 AND Abs(round(Total - ReceiptTotal, 2)) > 0 AND Abs(round(Total - ReceiptTotal, 2)) <= {maxDec};");
      }
    }

    ///////////////////////////
    /// BILLING DOCUMENT {payment}
    ///////////////////////////

    public async Task<IEnumerable<SupplierDocument>> GetSupplierDocumentsToPayAsync(int supplierId, int supplierDeviceId)
    {
      using var connection = InitConnection();
      string t1 = string.Empty;
      // Each of the two grouped subqueries sums Total of headers with Status 1 that have a line
      // pointing at the supplier document, one for TypeId 3 and one for TypeId 5. LEFT joins keep
      // documents with no such headers, whose ReceiptTotal or CreditTotal then come back null.
      t1 = "SELECT s.Id, s.DeviceId, s.OrganizationId, s.Code, s.DocumentDate, s.Total, s.TypeId, s.Status, s.AffectedTotal, s.SupplierId, s.SupplierDeviceId, rc.Total AS 'ReceiptTotal', nc.Total AS 'CreditTotal' \r\n" +
           "FROM SupplierDocument s \r\n" +
           "LEFT OUTER JOIN ( \r\n" +
           "    SELECT l.AssociatedSupplierDocId, l.AssociatedSupplierDocDeviceId, SUM(h.Total) AS 'Total' \r\n" +
           "    FROM InternalDocumentLine l \r\n" +
           "    INNER JOIN InternalDocumentHeader h ON h.Id = l.DocumentId AND h.DeviceId = l.DocumentDeviceId \r\n" +
           "    WHERE h.TypeId = 3 AND h.Status = 1 \r\n" +
           "    GROUP BY AssociatedSupplierDocId, AssociatedSupplierDocDeviceId \r\n" +
           ") rc ON rc.AssociatedSupplierDocId = s.Id AND rc.AssociatedSupplierDocDeviceId = s.DeviceId \r\n" +
           "LEFT OUTER JOIN ( \r\n" +
           "    SELECT l.AssociatedSupplierDocId, l.AssociatedSupplierDocDeviceId, SUM(h.Total) AS 'Total' \r\n" +
           "    FROM InternalDocumentLine l \r\n" +
           "    INNER JOIN InternalDocumentHeader h ON h.Id = l.DocumentId AND h.DeviceId = l.DocumentDeviceId \r\n" +
           "    WHERE h.TypeId = 5 AND h.Status = 1 \r\n" +
           "    GROUP BY AssociatedSupplierDocId, AssociatedSupplierDocDeviceId \r\n" +
           ") nc ON nc.AssociatedSupplierDocId = s.Id AND nc.AssociatedSupplierDocDeviceId = s.DeviceId \r\n" +
           "WHERE s.SupplierId = @SupplierId AND s.SupplierDeviceId = @SupplierdeviceId ;";
      return await connection.QueryAsync<SupplierDocument>(t1, new { SupplierId = supplierId, SupplierdeviceId = supplierDeviceId }).ConfigureAwait(false);

    }

    public async Task<IEnumerable<DocumentHeader>> GetBillingDocumentsToPayAsync(int customerId, int customerDeviceId, bool isTaxIncluded)
    {
      using var connection = InitConnection();
      var query = string.Empty;
      if (cacheService.UseReceiptVatReport)
      {
        // A document is listed when its due amount minus CorrectiveTotal and ReceiptTotal, each
        // null counted as 0, is still above zero. Example: AffectedValue 50, no CorrectiveTotal,
        // ReceiptTotal 20 leaves 30, so it is included. Results are ordered by SystemHashDate.
        query = "SELECT * \r\n" +
                         "FROM DocumentHeader \r\n" +
                         "WHERE TypeId=1 \r\n" +
                         "AND Number>0 \r\n" +
                         "AND Status=1 \r\n" +
                         "AND CASE WHEN IsTaxIncluded=1 THEN Total ELSE AffectedValue END - COALESCE(CorrectiveTotal, 0) - COALESCE(ReceiptTotal, 0) > 0 \r\n" +
                         "AND CustomerId=@customerId AND CustomerDeviceId=@customerDeviceId \r\n" +
                         "AND IsTaxIncluded=@isTaxIncluded \r\n" +
                         "ORDER BY SystemHashDate;";
      }
      else
      {
        query = "SELECT * \r\n" +
                         "FROM DocumentHeader \r\n" +
                         "WHERE TypeId=1 \r\n" +
                         "AND Number>0 \r\n" +
                         "AND Status=1 \r\n" +
                         "AND (Total - COALESCE(CorrectiveTotal, 0) - COALESCE(ReceiptTotal, 0)) > 0 \r\n" +
                         "AND CustomerId=@customerId AND CustomerDeviceId=@customerDeviceId \r\n" +
                         "AND IsTaxIncluded=@isTaxIncluded \r\n" +
                         "ORDER BY SystemHashDate;";
      }

      // The Number>0 condition and the exact IsTaxIncluded match are applied only here, not in the
      // paged listing below.
      var docs = await connection.QueryAsync<DocumentHeader>(query, new { customerId, customerDeviceId, isTaxIncluded }).ConfigureAwait(false);
      return DecryptDocuments(docs.ToArray());
    }


    /// <summary>
    /// Builds one page of unpaid documents with TypeId 1 and Status 1, adding conditions only for
    /// the filters that are supplied, and returns each row with a computed MissingPayment column.
    /// </summary>
    public IEnumerable<DocumentHeader> GetBillingDocumentsToPayRange(int skip, int take, string filter, int customerId, int customerDeviceId, DateTime? start, DateTime? end, string sortColumn, SortDirection sortDirection)
    {
      using var connection = InitConnection();
      string query = string.Empty;
      if (cacheService.UseReceiptVatReport)
      {
        // In this branch CorrectiveTotal and ReceiptTotal are rounded to two decimals before
        // subtracting, both in the MissingPayment column and in the filter.
        query = "SELECT *, CASE WHEN IsTaxIncluded = 1 THEN Total ELSE AffectedValue END - COALESCE(ROUND(CorrectiveTotal, 2), 0) - COALESCE(ROUND(ReceiptTotal, 2), 0) AS 'MissingPayment' \r\n" +
                            "FROM DocumentHeader \r\n" +
                            "WHERE TypeId = 1 AND Status = 1 AND \r\n" +
                            "CASE WHEN IsTaxIncluded = 1 THEN Total ELSE AffectedValue END - COALESCE(ROUND(CorrectiveTotal, 2), 0) - COALESCE(ROUND(ReceiptTotal, 2), 0) > 0 ";
      }
      else
      {
        query = "SELECT *, Total - COALESCE(CorrectiveTotal, 0) - COALESCE(ReceiptTotal, 0) AS 'MissingPayment' \r\n" +
                            "FROM DocumentHeader \r\n" +
                            "WHERE TypeId = 1 AND Status = 1 \r\n" +
                            "AND (Total - COALESCE(CorrectiveTotal, 0) - COALESCE(ReceiptTotal, 0)) > 0 ";
      }

      // The filter text is compared exactly against Number; no partial matching is done.
      if (!string.IsNullOrWhiteSpace(filter))
        query += "AND Number = @filter ";

      if (customerId > 0)
        query += "AND CustomerId=@customerId AND CustomerDeviceId=@customerDeviceId ";

      // The date range applies only when start is set and above DateTime.MinValue; end is bound as
      // given.
      if (start != null && start.Value > DateTime.MinValue)
        query += "AND DocumentDate BETWEEN @start AND @end ";

      // The sort column is interpolated into the SQL, so it is used only when made solely of
      // letters, digits and underscores; otherwise the order falls back to SystemHashDate.
      if (sortDirection != SortDirection.NONE && IsValidSortColumn(sortColumn))
      {
        query += $"ORDER BY {sortColumn} ";
        if (sortDirection == SortDirection.DESC)
          query += "DESC ";
      }
      else
      {
        query += "ORDER BY SystemHashDate ";
      }
      // MySQL-style LIMIT offset,count: skip rows are passed over and at most take are returned.
      query += "LIMIT @skip,@take;";

      var docs = connection.Query<DocumentHeader>(query, new { filter, customerId, customerDeviceId, skip, take, start, end }, buffered: true);
      // Each document gets its series, which its printed number shows.
      var billingNumbers = connection.Query<BillingNumber>("SELECT * FROM BillingNumber WHERE Id IN @ids;", new { ids = docs.Select(d => d.BillingNumberId).Distinct().ToArray() });
      // The query above runs once for all distinct BillingNumberIds on the page, and each document
      // is matched in memory; an id with no row leaves BillingNumber null.
      foreach (var doc in docs)
        doc.BillingNumber = billingNumbers.FirstOrDefault(b => b.Id == doc.BillingNumberId);
      return DecryptDocuments(docs.ToArray());
    }

    public int GetBillingDocumentsToPayCount(string filter, int customerId, int customerDeviceId)
    {
      using var connection = InitConnection();
      string query = string.Empty;

      if (cacheService.UseReceiptVatReport)
      {
        // Mirrors the filter rules of GetBillingDocumentsToPayRange for number and customer so the
        // count fits its pages. No date condition is taken.
        query = "SELECT COUNT(1) \r\n" +
                            "FROM DocumentHeader \r\n" +
                            "WHERE TypeId = 1 \r\n" +
                            "AND Status = 1 \r\n" +
                            "AND CASE WHEN IsTaxIncluded = 1 THEN Total ELSE AffectedValue END - COALESCE(ROUND(CorrectiveTotal, 2), 0) - COALESCE(ROUND(ReceiptTotal, 2), 0) > 0 ";
      }
      else
      {
        query = "SELECT COUNT(1) \r\n" +
                            "FROM DocumentHeader \r\n" +
                            "WHERE TypeId = 1 \r\n" +
                            "AND Status = 1 \r\n" +
                            "AND (Total - COALESCE(CorrectiveTotal, 0) - COALESCE(ReceiptTotal, 0)) > 0 ";
      }

      if (!string.IsNullOrWhiteSpace(filter))
        query += "AND Number = @filter ";

      if (customerId > 0)
        query += "AND CustomerId=@customerId AND CustomerDeviceId=@customerDeviceId ";

      return connection.ExecuteScalar<int>(query, new { filter, customerId, customerDeviceId });
    }

    public void SetBillingDocumentPayed(int docId, int deviceId)
    {
      using var connection = InitConnection();
      if (cacheService.UseReceiptVatReport)
      {
        // Same update as SetDocumentPaid: ReceiptTotal becomes the due amount under the active
        // rule and MarkToUpdate is set to 1.
        connection.Execute("UPDATE DocumentHeader SET MarkToUpdate=1, ReceiptTotal=(CASE WHEN IsTaxIncluded = 1 THEN Total ELSE AffectedValue END) \r\n" +
                               "WHERE Id=@docId AND DeviceId=@deviceId;", new { docId, deviceId });
      }
      else
      {
        connection.Execute("UPDATE DocumentHeader SET MarkToUpdate=1, ReceiptTotal=Total \r\n" +
                               "WHERE Id=@docId AND DeviceId=@deviceId;", new { docId, deviceId });
      }
    }

    ///////////////////////////
    /// BILLING DOCUMENT {consult}
    ///////////////////////////
    
    public IList<DocumentHeader> GetBillingDocumentsByCustomerRange(int skip, int take, string number, int docType, int docStatus, int customerId, int customerDeviceId, string sortColumn, SortDirection sortDirection)
    {
      using var connection = InitConnection();
      // WHERE 1=1 lets every optional condition below be appended with a leading AND.
      string query = "SELECT * FROM DocumentHeader WHERE 1=1 ";
      if (customerId > 0)
        query += "AND CustomerId = @customerId AND CustomerDeviceId=@customerDeviceId ";
      if (!string.IsNullOrWhiteSpace(number))
        query += "AND Number = @number ";
      // Zero or less for docType or docStatus means no filter on that column.
      if (docType > 0)
        query += "AND TypeId = @docType ";
      if (docStatus > 0)
        query += "AND Status = @docStatus ";
      if (sortDirection != SortDirection.NONE && IsValidSortColumn(sortColumn))
      {
        // The enum value's name is written directly after the backtick-quoted column as the sort
        // direction.
        query += $"ORDER BY `{sortColumn}` {sortDirection} ";
      }
      else
      {
        query += $"ORDER BY SystemHashDate DESC ";
      }
      query += "LIMIT @skip,@take;";
      // buffered is true, so docs is a materialized list that can be enumerated many times and
      // whose objects keep the changes made below.
      var docs = connection.Query<DocumentHeader>(query, new { number, docType, docStatus, customerId, customerDeviceId, skip, take }, buffered: true);

      //load document lines
      var docDev = from doc in docs group doc by doc.DeviceId;
      foreach (var group in docDev)
      {
        // Lines are fetched with one IN query per device, because a document is identified by Id
        // together with DeviceId.
        var ids = group.Select(d => d.Id).ToArray();
        var lines = connection.Query<DocumentLine>("SELECT * FROM DocumentLine WHERE DocumentDeviceId=@device AND DocumentId IN @ids", new { device = group.Key, ids }, buffered: true);
        foreach (var doc in docs.Where(d => d.DeviceId == group.Key))
        {
          // Each document gets the lines of its own device group with a matching DocumentId; a
          // document with none gets an empty list.
          doc.DocumentLines = lines.Where(l => l.DocumentId == doc.Id).ToList();
        }
      }

      //load document billing number
      var billingNumbersIds = docs.Select(d => d.BillingNumberId).Distinct().ToArray();
      // One query for all distinct BillingNumberIds on the page; documents are matched in memory
      // and get null when no row exists.
      var billingNumbers = connection.Query<BillingNumber>("SELECT * FROM BillingNumber WHERE Id IN @ids;", new { ids = billingNumbersIds }, buffered: true);
      foreach (var doc in docs)
      {
        doc.BillingNumber = billingNumbers.FirstOrDefault(b => b.Id == doc.BillingNumberId);
      }

      docs = DecryptDocuments(docs);

      return docs?.ToList();
    }

    /// <summary>
    /// Applies the same customer, number, type and status conditions as
    /// GetBillingDocumentsByCustomerRange, so the total fits its pages.
    /// </summary>
    public int GetBillingDocumentsByCustomerCount(string number, int docType, int docStatus, int customerId, int customerDeviceId)
    {
      using var connection = InitConnection();
      string query = "SELECT COUNT(1) FROM DocumentHeader WHERE 1=1 ";
      if (customerId > 0)
        query += "AND CustomerId = @customerId AND CustomerDeviceId=@customerDeviceId ";
      if (!string.IsNullOrWhiteSpace(number))
        query += "AND Number = @number ";
      if (docType > 0)
        query += "AND TypeId = @docType ";
      if (docStatus > 0)
        query += "AND Status = @docStatus ";
      return connection.ExecuteScalar<int>(query, new { number, docType, docStatus, customerId, customerDeviceId });
    }

    private static bool IsValidSortColumn(string column)
    {
      // Allows only letters, digits and underscore, with at least one non-space character.
      // Example: DocumentDate passes, while Total DESC fails on the space and sends the caller to
      // its default order.
      return !string.IsNullOrWhiteSpace(column) && column.All(c => char.IsLetterOrDigit(c) || c == '_');
    }

  }
}
