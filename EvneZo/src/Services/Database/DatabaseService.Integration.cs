/*
 * Reads and prepares local database rows for integration. Rooms and tables are upserted by
 * matching the composite key (Id, DeviceId). Settlements get consecutive ids before they are
 * inserted. Documents, customers and products flagged with MarkToInsert or MarkToUpdate are
 * loaded, and their related rows are attached in memory. Each method opens its own connection
 * through InitConnection and disposes it before returning. The only other inputs they share are
 * cacheService.Organization and GetDeviceId.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Models.WebServiceAT;
using TransportDocument = EvneZo.Models.TransportDocument;


namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        /// <summary>
        /// Each incoming room whose (Id, DeviceId) pair already exists is updated, and every other
        /// room is inserted. For example, with a stored row (5, A), an incoming (5, A) goes to
        /// update and an incoming (5, B) goes to insert. A null rooms argument throws at the
        /// foreach.
        /// </summary>
        public async Task InitDbRoomsAsync(IEnumerable<Room> rooms)
        {
            using (var connection = InitConnection(false, false))
            {
                // The whole Room table is read once and matching is done in memory, so each
                // incoming room scans every stored row.
                var getRooms = await connection.QueryAsync<Room>("SELECT * FROM `Room`;").ConfigureAwait(false);
                var update = new List<Room>();
                var insert = new List<Room>();
                foreach (var room in rooms)
                {
                    if ((getRooms.FirstOrDefault(d => d.Id == room.Id && d.DeviceId == room.DeviceId)) == null)
                    {
                        insert.Add(room);
                    }
                    else
                    {
                        update.Add(room);
                    }
                }
                // Dapper runs the command once per list element, so updates all run before any
                // insert. An empty list issues no command.
                if (update.Count > 0)
                {
                    await connection.ExecuteAsync(Room.SqlUpdate(), update).ConfigureAwait(false);
                }
                if (insert.Count > 0)
                {
                    await connection.ExecuteAsync(Room.SqlInsert(), insert).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Works like InitDbRoomsAsync, matching on the same (Id, DeviceId) pair, but against the
        /// Table table using Any.
        /// </summary>
        public async Task InitDbTablesAsync(IEnumerable<Table> tables)
        {
            using (var connection = InitConnection(false, false))
            {
                var getTables = await connection.QueryAsync<Table>("SELECT * FROM `Table`;").ConfigureAwait(false);
                var update = new List<Table>();
                var insert = new List<Table>();
                foreach (var table in tables)
                {
                    if (!getTables.Any(d => d.Id == table.Id && d.DeviceId == table.DeviceId))
                    {
                        insert.Add(table);
                    }
                    else
                    {
                        update.Add(table);
                    }
                }
                if (update.Count > 0)
                {
                    await connection.ExecuteAsync(Table.SqlUpdate(), update).ConfigureAwait(false);
                }
                if (insert.Count > 0)
                {
                    await connection.ExecuteAsync(Table.SqlInsert(), insert).ConfigureAwait(false);
                }
            }
        }

        public async Task InsertBillingDocumentSettlementsAsync(IEnumerable<BillingDocumentSettlement> billingDocumentSettlements)
        {
            // A null or empty sequence returns without opening a connection.
            if (billingDocumentSettlements != null && billingDocumentSettlements.Any())
            {
                using (var connection = InitConnection(false, false))
                {
                    var deviceId = GetDeviceId();
                    // Ids are consecutive from the value GetNextTableIdAsync returns; if it
                    // returns 10, three settlements get 10, 11 and 12, all with the current device
                    // id.
                    int id = await GetNextTableIdAsync(connection, deviceId, "BillingDocumentSettlement", null).ConfigureAwait(false);
                    // The sequence is enumerated here and again by ExecuteAsync. The ids set in
                    // this loop reach the insert only when both passes yield the same objects, as
                    // with a list or array.
                    foreach (var billingDocumentSettlement in billingDocumentSettlements)
                    {
                        billingDocumentSettlement.Id = id++;
                        billingDocumentSettlement.DeviceId = deviceId;
                    }
                    await connection.ExecuteAsync(BillingDocumentSettlement.SqlInsert(), billingDocumentSettlements).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Loads headers with MarkToInsert=1, ordered by TypeId. Lines, transports, transport
        /// addresses and invoice responses are then loaded in one query each, filtered by the same
        /// flag. Each is attached to its header by (Id, DeviceId), so the number of queries does
        /// not grow with the number of documents.
        /// </summary>
        public async Task<IEnumerable<DocumentHeader>> IntegrateBillingDocumentsInserts()
        {
            using (var connection = InitConnection(false, false))
            {
                var documents = await connection.QueryAsync<DocumentHeader>("SELECT * FROM DocumentHeader WHERE MarkToInsert=1 ORDER BY TypeId;").ConfigureAwait(false);
                // With no flagged headers, the four child queries are skipped and an empty array
                // is returned.
                if (documents == null || !documents.Any())
                {
                    return Array.Empty<Models.DocumentHeader>();
                }

                var documentLines = await connection.QueryAsync<DocumentLine>(@"SELECT dl.* 
FROM DocumentLine dl 
INNER JOIN DocumentHeader dh ON dh.Id=dl.DocumentId AND dh.DeviceId=dl.DocumentDeviceId 
WHERE dh.MarkToInsert=1;").ConfigureAwait(false);
                var transports = await connection.QueryAsync<TransportDocument>(@"SELECT t.* 
FROM TransportDocument t 
INNER JOIN DocumentHeader dh ON dh.Id=t.DocumentHeaderId AND dh.DeviceId=t.DocumentHeaderDeviceId 
WHERE dh.MarkToInsert=1;").ConfigureAwait(false);
                // Ship-from and ship-to addresses come back in one result. UNION drops duplicate
                // rows, so an address used as both appears once and both lookups below still find
                // it.
                var transportsAddresses = await connection.QueryAsync<Address>(@"SELECT sf.* 
FROM TransportDocument t 
INNER JOIN DocumentHeader dh ON dh.Id=t.DocumentHeaderId AND dh.DeviceId=t.DocumentHeaderDeviceId 
INNER JOIN Address sf ON sf.Id=t.ShipFromAddressId AND sf.DeviceId=t.ShipFromAddressDeviceId 
WHERE dh.MarkToInsert=1 
UNION 
SELECT st.* 
FROM TransportDocument t 
INNER JOIN DocumentHeader dh ON dh.Id=t.DocumentHeaderId AND dh.DeviceId=t.DocumentHeaderDeviceId 
INNER JOIN Address st ON st.Id=t.ShipToAddressId AND st.DeviceId=t.ShipToAddressDeviceId 
WHERE dh.MarkToInsert=1;").ConfigureAwait(false);
                var registerInvoiceResponses = await connection.QueryAsync<RegisterInvoiceResponse>(@"SELECT r.* 
FROM RegisterInvoiceResponse r 
INNER JOIN DocumentHeader h ON h.Id = r.DocumentId AND h.DeviceId=r.DocumentDeviceId 
WHERE h.MarkToInsert=1;").ConfigureAwait(false);
                foreach (var doc in documents)
                {
                    doc.DocumentLines = documentLines.Where(c => c.DocumentId == doc.Id && c.DocumentDeviceId == doc.DeviceId).ToArray();
                    // At most one response is attached per document; if several match, the first
                    // one returned is kept.
                    doc.RegisterInvoiceResponse = registerInvoiceResponses.FirstOrDefault(r => r.DocumentId == doc.Id && r.DocumentDeviceId == doc.DeviceId);
                    // When no transports were found, doc.Transport is never assigned and keeps the
                    // value the model gives it.
                    if (transports != null && transports.Any())
                    {
                        doc.Transport = transports.FirstOrDefault(c => c.DocumentHeaderId == doc.Id && c.DocumentHeaderDeviceId == doc.DeviceId);
                    }
                    // Addresses are looked up only after a transport is attached, because the keys
                    // come from doc.Transport.
                    if (doc.Transport != null && transportsAddresses != null && transportsAddresses.Any())
                    {
                        doc.Transport.ShipFromAddress = transportsAddresses.FirstOrDefault(c => c.Id == doc.Transport.ShipFromAddressId && c.DeviceId == doc.Transport.ShipFromAddressDeviceId);
                    }
                    if (doc.Transport != null && transportsAddresses != null && transportsAddresses.Any())
                    {
                        doc.Transport.ShipToAddress = transportsAddresses.FirstOrDefault(c => c.Id == doc.Transport.ShipToAddressId && c.DeviceId == doc.Transport.ShipToAddressDeviceId);
                    }
                }
                return documents;
            }
        }

        /// <summary>
        /// Same assembly as IntegrateBillingDocumentsInserts, with every query filtered on
        /// MarkToUpdate=1 instead of MarkToInsert=1.
        /// </summary>
        public async Task<IEnumerable<DocumentHeader>> IntegrateBillingDocumentsUpdates()
        {
            using (var connection = InitConnection(false, false))
            {
                var documents = await connection.QueryAsync<DocumentHeader>("SELECT * FROM DocumentHeader WHERE MarkToUpdate=1 ORDER BY TypeId;").ConfigureAwait(false);
                if (documents == null || !documents.Any())
                {
                    return Array.Empty<DocumentHeader>();
                }

                var documentLines = await connection.QueryAsync<DocumentLine>(@"SELECT dl.* 
FROM DocumentLine dl 
INNER JOIN DocumentHeader dh ON dh.Id=dl.DocumentId AND dh.DeviceId=dl.DocumentDeviceId 
WHERE dh.MarkToUpdate=1;").ConfigureAwait(false);
                var transports = await connection.QueryAsync<TransportDocument>(@"SELECT t.* 
FROM TransportDocument t 
INNER JOIN DocumentHeader dh ON dh.Id=t.DocumentHeaderId AND dh.DeviceId=t.DocumentHeaderDeviceId 
WHERE dh.MarkToUpdate=1;").ConfigureAwait(false);
                var transportsAddresses = await connection.QueryAsync<Address>(@"SELECT sf.* 
FROM TransportDocument t 
INNER JOIN DocumentHeader dh ON dh.Id=t.DocumentHeaderId AND dh.DeviceId=t.DocumentHeaderDeviceId 
INNER JOIN Address sf ON sf.Id=t.ShipFromAddressId AND sf.DeviceId=t.ShipFromAddressDeviceId 
WHERE dh.MarkToUpdate=1 
UNION 
SELECT st.* 
FROM TransportDocument t 
INNER JOIN DocumentHeader dh ON dh.Id=t.DocumentHeaderId AND dh.DeviceId=t.DocumentHeaderDeviceId 
INNER JOIN Address st ON st.Id=t.ShipToAddressId AND st.DeviceId=t.ShipToAddressDeviceId 
WHERE dh.MarkToUpdate=1;").ConfigureAwait(false);

                var registerInvoiceResponses = await connection.QueryAsync<RegisterInvoiceResponse>(@"SELECT r.* 
FROM RegisterInvoiceResponse r 
INNER JOIN DocumentHeader h ON h.Id = r.DocumentId AND h.DeviceId=r.DocumentDeviceId 
WHERE h.MarkToUpdate=1;").ConfigureAwait(false);
                foreach (var doc in documents)
                {
                    doc.DocumentLines = documentLines.Where(c => c.DocumentId == doc.Id && c.DocumentDeviceId == doc.DeviceId).ToArray();
                    doc.RegisterInvoiceResponse = registerInvoiceResponses.FirstOrDefault(r => r.DocumentId == doc.Id && r.DocumentDeviceId == doc.DeviceId);
                    if (transports != null && transports.Any())
                    {
                        doc.Transport = transports.FirstOrDefault(c => c.DocumentHeaderId == doc.Id && c.DocumentHeaderDeviceId == doc.DeviceId);
                    }
                    if (doc.Transport != null && transportsAddresses != null && transportsAddresses.Any())
                    {
                        doc.Transport.ShipFromAddress = transportsAddresses.FirstOrDefault(c => c.Id == doc.Transport.ShipFromAddressId && c.DeviceId == doc.Transport.ShipFromAddressDeviceId);
                    }
                    if (doc.Transport != null && transportsAddresses != null && transportsAddresses.Any())
                    {
                        doc.Transport.ShipToAddress = transportsAddresses.FirstOrDefault(c => c.Id == doc.Transport.ShipToAddressId && c.DeviceId == doc.Transport.ShipToAddressDeviceId);
                    }
                }
                return documents;
            }
        }
        
        /// <summary>
        /// Before reading, missing values are filled in across the Customer and Address tables.
        /// These UPDATEs are not limited to flagged rows. Customers with MarkToUpdate=1 are then
        /// loaded, and their billing address and contact are attached by composite key.
        /// </summary>
        public async Task<IEnumerable<Customer>> IntegrateCustomers()
        {
            using (var connection = InitConnection(false, false))
            {
                var organization = cacheService.Organization;
                // COALESCE makes a NULL OrganizationId count the same as 0, so both get the cached
                // organization's id.
                await connection.ExecuteAsync("UPDATE Customer SET OrganizationId=@Id WHERE COALESCE(OrganizationId, 0) = 0;", new { organization.Id }).ConfigureAwait(false);
                // The literal 175 is written wherever the tax registration country is NULL or 0.
                await connection.ExecuteAsync("UPDATE Customer SET TaxRegistrationNumberCountryId = 175 WHERE COALESCE(TaxRegistrationNumberCountryId, 0) = 0;").ConfigureAwait(false);
                // Together with the next statement, this makes the contact key pair
                // all-or-nothing. A row with only one half set ends with both ContactId and
                // ContactDeviceId NULL.
                await connection.ExecuteAsync("UPDATE Customer SET ContactId = NULL WHERE ContactDeviceId IS NULL;").ConfigureAwait(false);
                await connection.ExecuteAsync("UPDATE Customer SET ContactDeviceId = NULL WHERE ContactId IS NULL;").ConfigureAwait(false);
                // This and the next statement touch every Address row, including ones that no
                // customer references.
                await connection.ExecuteAsync("UPDATE Address SET CountryId = 175 WHERE COALESCE(CountryId, 0) = 0;").ConfigureAwait(false);
                // Only an exact 0 is replaced here; a NULL ZipCodeId is left as it is.
                await connection.ExecuteAsync("UPDATE Address SET ZipCodeId=1 WHERE ZipCodeId=0;").ConfigureAwait(false);
                var customers = await connection.QueryAsync<Customer>("SELECT * FROM Customer WHERE MarkToUpdate=1;").ConfigureAwait(false);
                var customersAddress = await connection.QueryAsync<Address>("SELECT a.* FROM Customer c INNER JOIN Address a ON c.BillingAddressId=a.Id AND c.BillingAddressDeviceId=a.DeviceId WHERE c.MarkToUpdate=1;").ConfigureAwait(false);
                // The INNER JOIN returns nothing for customers without a contact, so
                // FirstOrDefault below leaves their Contact null.
                var usersContact = await connection.QueryAsync<Contact>("SELECT a.* FROM Customer c INNER JOIN Contact a ON c.ContactId=a.Id AND c.ContactDeviceId=a.DeviceId WHERE c.MarkToUpdate=1;").ConfigureAwait(false);
                foreach (Customer customer in customers)
                {
                    customer.Address = customersAddress.FirstOrDefault(c => c.Id == customer.BillingAddressId && c.DeviceId == customer.BillingAddressDeviceId);
                    customer.Contact = usersContact.FirstOrDefault(c => c.Id == customer.ContactId && c.DeviceId == customer.ContactDeviceId);
                }
                return customers;
            }
        }

        /// <summary>
        /// Flags every row of Product, ProductCategories, SubCategories and MeasureUnit with
        /// MarkToUpdate=1. Categories then get Code copied into a NULL Description and 1 written
        /// into a NULL TypeId. Runs synchronously.
        /// </summary>
        public void IntegrateAllProducts()
        {
            using (var connection = InitConnection(false, false))
            {
                var organization = cacheService.Organization;
                connection.Execute("UPDATE Product SET MarkToUpdate=1;");
                connection.Execute("UPDATE ProductCategories SET MarkToUpdate=1;");
                connection.Execute("UPDATE SubCategories SET MarkToUpdate=1;");
                connection.Execute("UPDATE MeasureUnit SET MarkToUpdate=1;");
                connection.Execute("UPDATE ProductCategories SET Description=Code WHERE Description IS NULL;");
                connection.Execute("UPDATE ProductCategories SET TypeId=1 WHERE TypeId IS NULL;");
            }
        }

        /// <summary>
        /// Products with OrganizationId NULL or 0 first get the cached organization's id. The count
        /// uses the same MarkToUpdate=1 filter that IntegrateProducts reads.
        /// </summary>
        public int IntegrateProductsCount() 
        {
            using (var connection = InitConnection(false, false))
            {
                var organization = cacheService.Organization;
                connection.Execute("UPDATE Product SET OrganizationId=@Id WHERE COALESCE(OrganizationId, 0) = 0;", new { organization.Id });
                return connection.ExecuteScalar<int>("SELECT COUNT(1) FROM Product WHERE MarkToUpdate=1;");
            }
        }

        public ApiStocks IntegrateProducts(int take)
        {
            using (var connection = InitConnection(false, false))
            {
                // Because take is an int, only digits are interpolated into LIMIT. With no ORDER
                // BY, the database picks which flagged rows come back. buffered: true reads every
                // row into memory before the connection is disposed, which the returned ApiStocks
                // depends on.
                var products = connection.Query<Models.Product>($"SELECT * FROM Product WHERE MarkToUpdate=1 LIMIT {take};", buffered: true);
                return new ApiStocks { Products = products };
            }
        }
    }
}
