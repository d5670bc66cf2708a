/*
 * Inserts or updates batches of synced documents and customer payments, each batch in one
 * transaction on a thread-pool task. For each record kind, records are grouped by DeviceId. One
 * query per group fetches the rows whose Id already exists, and each record then goes into either
 * an UPDATE batch or an INSERT batch, both run through Dapper. The document path also stores
 * lines, transports, ship-to and ship-from addresses and settlements, then stamps the
 * organization's last billing update before committing. Exceptions raised inside the transaction
 * are logged and rolled back, not rethrown.
 */
using Dapper;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Sql;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace EvneZo.Services.Database
{
	public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
	{
		/// <summary>
		/// Returns an already completed task when the input is null or empty, so no connection is
		/// opened for nothing. Otherwise every record kind is written in one transaction, so all of
		/// them persist or none do.
		/// </summary>
		public Task InitDbDocumentsAsync(IEnumerable<DocumentHeader> documents)
		{
			// The sequence is enumerated here and again by each grouping query below, so a lazily
			// built sequence is evaluated several times.
			if (documents == null || !documents.Any())
				return Task.CompletedTask;

			// The caller sees only completion; failures inside the try block are swallowed by the
			// catch below.
			return Task.Run(() =>
			{
				using (DbConnection cn = InitConnection(false, false))
				{
					cn.Open();
					using (DbTransaction tr = cn.BeginTransaction())
					{
						try
						{
							// Rows are identified by the pair Id and DeviceId, so grouping by
							// DeviceId lets each group be checked with a single IN query.
							var documentsGroups = documents.GroupBy(c => c.DeviceId).ToArray();
							// Lines are grouped by their own DeviceId, not their header's. Every
							// header must carry a non-null DocumentLines collection; a null one
							// throws here and rolls back the whole batch.
							var customerGroups = documents.SelectMany(c => c.DocumentLines).GroupBy(c => c.DeviceId).ToArray();
							var transportGroups = documents.Where(c => c.Transport != null).Select(c => c.Transport).GroupBy(c => c.DeviceId).ToArray();
							// Ship-to and ship-from addresses both go to the Address table but are
							// handled in separate loops.
							var addressGroups = documents.Where(c => c.Transport != null && c.Transport.ShipToAddress != null).
								Select(c => c.Transport.ShipToAddress).GroupBy(c => c.DeviceId).ToArray();
							var addressGroups2 = documents.Where(c => c.Transport != null && c.Transport.ShipFromAddress != null).
								Select(c => c.Transport.ShipFromAddress).GroupBy(c => c.DeviceId).ToArray();
							var settlementsGrops = documents.Where(c => c.Settlements != null && c.Settlements.Any()).SelectMany(c => c.Settlements).GroupBy(c => c.DeviceId).ToArray();

							foreach (var item in documentsGroups)
							{
								// Dapper expands the array into one parameter per element, so a
								// group holding ids 5 and 7 produces an IN list of two parameters.
								var results = cn.Query<DocumentHeader>("SELECT * FROM DocumentHeader WHERE DeviceId=@deviceId AND Id IN @ids;", new { deviceId = item.Key, ids = item.Select(c => c.Id).ToArray() }, tr);

								List<DocumentHeader> listUpdate = new List<DocumentHeader>();
								List<DocumentHeader> listInsert = new List<DocumentHeader>();

								foreach (var item2 in item)
								{
									// Dapper buffers query results by default, so this in-memory
									// lookup does not query again for each record.
									var result = results.FirstOrDefault(e => e.Id == item2.Id && e.DeviceId == item2.DeviceId);

									// A record with no stored row is queued for insert. Duplicates
									// of one new Id within a group are both queued, and both
									// inserts run.
									if (result == null)
									{
										listInsert.Add(item2);
										continue;
									}
									listUpdate.Add(item2);
								}

								// Passing a list makes Dapper run the command once for each
								// element, all on the same transaction.
								if (listUpdate.Count > 0)
									cn.Execute(Commands.UpdateDocumentHeader(), listUpdate, tr);

								if (listInsert.Count > 0)
									cn.Execute(Commands.InsertDocumentHeader(), listInsert, tr);
							}

							foreach (var item in customerGroups)
							{
								var results = cn.Query<DocumentLine>("SELECT * FROM DocumentLine WHERE DeviceId=@deviceId AND Id IN @ids;", new { deviceId = item.Key, ids = item.Select(c => c.Id).ToArray() }, tr);

								List<DocumentLine> listUpdate = new List<DocumentLine>();
								List<DocumentLine> listInsert = new List<DocumentLine>();

								foreach (var item2 in item)
								{
									var result = results.Any(e => e.Id == item2.Id && e.DeviceId == item2.DeviceId);

									if (result)
									{
										listUpdate.Add(item2);
										continue;
									}
									listInsert.Add(item2);
								}

								if (listUpdate.Count > 0)
									cn.Execute(Commands.UpdateDocumentLine(), listUpdate, tr);

								if (listInsert.Count > 0)
									cn.Execute(Commands.InsertDocumentLine(), listInsert, tr);
							}

							// Transports, addresses and settlements take their SQL from static
							// methods on their model types rather than from Commands.
							foreach (var item in transportGroups)
							{
								var results = cn.Query<TransportDocument>("SELECT * FROM TransportDocument WHERE DeviceId=@deviceId AND Id IN @ids;", new { deviceId = item.Key, ids = item.Select(c => c.Id).ToArray() }, tr);

								List<TransportDocument> listUpdate = new List<TransportDocument>();
								List<TransportDocument> listInsert = new List<TransportDocument>();

								foreach (var item2 in item)
								{
									var result = results.Any(e => e.Id == item2.Id && e.DeviceId == item2.DeviceId);

									if (result)
									{
										listUpdate.Add(item2);
										continue;
									}
									listInsert.Add(item2);
								}

								if (listUpdate.Count > 0)
									cn.Execute(TransportDocument.SqlUpdate(), listUpdate, tr);

								if (listInsert.Count > 0)
									cn.Execute(TransportDocument.SqlInsert(), listInsert, tr);
							}

							foreach (var item in addressGroups)
							{
								var results = cn.Query<Address>("SELECT * FROM Address WHERE DeviceId=@deviceId AND Id IN @ids;", new { deviceId = item.Key, ids = item.Select(c => c.Id).ToArray() }, tr);

								List<Address> listUpdate = new List<Address>();
								List<Address> listInsert = new List<Address>();

								foreach (var item2 in item)
								{
									var result = results.Any(e => e.Id == item2.Id && e.DeviceId == item2.DeviceId);

									if (result)
									{
										listUpdate.Add(item2);
										continue;
									}
									listInsert.Add(item2);
								}

								if (listUpdate.Count > 0)
									cn.Execute(Address.SqlUpdate(), listUpdate, tr);

								if (listInsert.Count > 0)
									cn.Execute(Address.SqlInsert(), listInsert, tr);
							}

							// Inserts from the ship-to loop are visible inside this transaction. A
							// ship-from address sharing an Id and DeviceId with one just inserted
							// is therefore updated, not inserted again.
							foreach (var item in addressGroups2)
							{
								var results = cn.Query<Address>("SELECT * FROM Address WHERE DeviceId=@deviceId AND Id IN @ids;", new { deviceId = item.Key, ids = item.Select(c => c.Id).ToArray() }, tr);

								List<Address> listUpdate = new List<Address>();
								List<Address> listInsert = new List<Address>();

								foreach (var item2 in item)
								{
									var result = results.Any(e => e.Id == item2.Id && e.DeviceId == item2.DeviceId);

									if (result)
									{
										listUpdate.Add(item2);
										continue;
									}
									listInsert.Add(item2);
								}

								if (listUpdate.Count > 0)
									cn.Execute(Address.SqlUpdate(), listUpdate, tr);

								if (listInsert.Count > 0)
									cn.Execute(Address.SqlInsert(), listInsert, tr);
							}

							// Only headers with a non-empty Settlements collection contribute
							// here, so an empty group never reaches the database.
							foreach (var item in settlementsGrops)
							{
								var results = cn.Query<BillingDocumentSettlement>("SELECT * FROM BillingDocumentSettlement WHERE DeviceId=@deviceId AND Id IN @ids;", new { deviceId = item.Key, ids = item.Select(c => c.Id).ToArray() }, tr);

								List<BillingDocumentSettlement> listUpdate = new List<BillingDocumentSettlement>();
								List<BillingDocumentSettlement> listInsert = new List<BillingDocumentSettlement>();

								foreach (var item2 in item)
								{
									var result = results.Any(e => e.Id == item2.Id && e.DeviceId == item2.DeviceId);

									if (result)
									{
										listUpdate.Add(item2);
										continue;
									}
									listInsert.Add(item2);
								}

								if (listUpdate.Count > 0)
									cn.Execute(BillingDocumentSettlement.SqlUpdate(), listUpdate, tr);

								if (listInsert.Count > 0)
									cn.Execute(BillingDocumentSettlement.SqlInsert(), listInsert, tr);
							}

							// The cached value changes before the write and the commit, so it
							// stays changed even if either fails and the transaction is rolled
							// back.
							cacheService.Organization.LastUpdateBillingDate = DateTime.Now;
							// The statement has no WHERE clause, so every Organization row
							// receives the same timestamp.
							cn.Execute("UPDATE Organization SET LastUpdateBillingDate=@now;", new { now = cacheService.Organization.LastUpdateBillingDate }, tr);

							tr.Commit();
						}
						catch (Exception ex)
						{
							// The exception is not rethrown, so the returned task completes
							// normally even when nothing was saved.
							log.LogException(ex);
							tr.Rollback();
						}
					}
				}
			});
		}

		/// <summary>
		/// Uses the same pattern as the document upsert, but for one table and without touching the
		/// organization timestamp.
		/// </summary>
		public Task InitDbCustomerPaymentsAsync(IEnumerable<CustomerPayment> customerPayments)
		{
			if (customerPayments == null || !customerPayments.Any())
				return Task.CompletedTask;

			return Task.Run(() =>
			{
				using (DbConnection cn = InitConnection(false, false))
				{
					cn.Open();
					using (DbTransaction tr = cn.BeginTransaction())
					{
						try
						{
							var paymentGroups = customerPayments.GroupBy(c => c.DeviceId).ToArray();

							foreach (var item in paymentGroups)
							{
								var results = cn.Query<CustomerPayment>("SELECT * FROM CustomerPayment WHERE DeviceId=@deviceId AND Id IN @ids;", new { deviceId = item.Key, ids = item.Select(c => c.Id).ToArray() }, tr);

								List<CustomerPayment> listUpdate = new List<CustomerPayment>();
								List<CustomerPayment> listInsert = new List<CustomerPayment>();

								foreach (var item2 in item)
								{
									// A match on Id and DeviceId means the payment already exists;
									// otherwise it is queued for insert.
									var result = results.FirstOrDefault(e => e.Id == item2.Id && e.DeviceId == item2.DeviceId);

									if (result == null)
									{
										listInsert.Add(item2);
										continue;
									}
									listUpdate.Add(item2);
								}

								// The update sets every column except Id, DeviceId and
								// OrganizationId; the first two locate the row and the third keeps
								// its stored value.
								if (listUpdate.Count > 0)
									cn.Execute("UPDATE CustomerPayment SET \r\n    CustomerDeviceId=@CustomerDeviceId,CustomerId=@CustomerId,Date=@Date,Deleted=@Deleted,\r\n    Description=@Description,Total=@Total,UserId=@UserId \r\nWHERE Id=@Id AND DeviceId=@DeviceId;", listUpdate, tr);

								// The insert, unlike the update, writes OrganizationId together
								// with the key columns.
								if (listInsert.Count > 0)
									cn.Execute("INSERT INTO CustomerPayment \r\n(CustomerDeviceId,CustomerId,Date,Deleted,Description,DeviceId,Id,OrganizationId,Total,UserId)\r\nVALUES\r\n(@CustomerDeviceId,@CustomerId,@Date,@Deleted,@Description,@DeviceId,@Id,@OrganizationId,@Total,@UserId);", listInsert, tr);
							}

							// Commits only after every DeviceId group has been written.
							tr.Commit();
						}
						catch (Exception ex)
						{
							log.LogException(ex);
							tr.Rollback();
						}
					}
				}
			});
		}
	}
}
