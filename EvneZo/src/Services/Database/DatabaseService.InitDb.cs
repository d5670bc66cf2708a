/*
 * Imports a batch of customers, with their addresses and contacts, into the local database as one
 * transaction. Each of the three lists is grouped by DeviceId, because a row is identified by the
 * pair of Id and DeviceId. For each group the matching rows already stored are read, and every
 * incoming row is placed in either an update batch or an insert batch. After customers, addresses
 * and contacts are written in that order, the organization's LastUpdateCustomerDate is stamped in
 * both the cache and the Organization table, and the transaction commits.
 */
using Dapper;
using EvneZo.Interfaces;
using EvneZo.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        public Task InitDbCustomersAsync(ApiCustomersModel customers)
        {
            // Returning early skips the whole import, so addresses and contacts supplied alongside
            // an empty or null customer list are not written. No connection is opened in that
            // case.
            if (customers == null || customers.Customers == null || !customers.Customers.Any())
            {
                return Task.CompletedTask;
            }
            // The Dapper calls below are synchronous, so the work runs on the thread pool and the
            // caller awaits the returned task.
            return Task.Run(() =>
            {
                using DbConnection? connection = InitConnection(attach: false, transaction: false);
                // The connection is opened explicitly because BeginTransaction needs an open
                // connection. Every command below is passed this transaction.
                connection.Open();
                using DbTransaction? transaction = connection.BeginTransaction();
                try
                {
                    //Customers
                    if (customers.Customers != null && customers.Customers.Any())
                    {
                        // Incoming customers (Id 1, device A), (Id 2, device A) and (Id 1, device
                        // B) form two groups, so only two SELECTs run, one per device.
                        var customerSourceIds = customers.Customers.GroupBy(c => c.DeviceId).ToArray();
                        foreach (var customerSourceId in customerSourceIds)
                        {
                            // Dapper expands the ids array into a parameter list for IN, so the
                            // query returns only stored rows of this device whose Id appears in
                            // the batch.
                            IEnumerable<Customer>? customerInDb = connection.Query<Customer>("SELECT * FROM Customer WHERE DeviceId=@deviceId AND Id IN @ids;",
                            new { deviceId = customerSourceId.Key, ids = customerSourceId.Select(c => c.Id).ToArray() }, transaction: transaction);
                            List<Customer> customerUpdate = [];
                            List<Customer> customerInsert = [];
                            //Verificar se já existe ou não para as ações corretas
                            foreach (Customer q in customerSourceId)
                            {
                                // A row with no stored match is inserted; a row that is already
                                // stored is updated. Comparing DeviceId again repeats the filter
                                // of the query, so the match in effect depends on Id alone.
                                if (customerInDb.FirstOrDefault(e => e.Id == q.Id && e.DeviceId == q.DeviceId) == null)
                                {
                                    customerInsert.Add(q);
                                }
                                else
                                {
                                    customerUpdate.Add(q);
                                }
                            }

                            if (customerUpdate.Count > 0)
                            {
                                // Dapper runs this statement once for each customer in the list.
                                // BillingAddress fields, CreationDate and OrganizationId are not
                                // in the SET list, so those keep their stored values.
                                // LastUpdateDate comes from the database clock rather than from
                                // the model.
                                _ = connection.Execute("UPDATE Customer SET \r\n" +
                                "ComissionPercent=@ComissionPercent,ContactDeviceId=@ContactDeviceId,ContactId=@ContactId,\r\n" +
                                "DateOfBirth=@DateOfBirth,DiscountPercent=@DiscountPercent,IsActive=@IsActive,IsFavorite=@IsFavorite,\r\n" +
                                "IsSystemOwned=@IsSystemOwned,MaxCurrentAccount=@MaxCurrentAccount,Name=@Name,NameHash=@NameHash,Notes=@Notes,\r\n" +
                                "Number=@Number,RetentionTax=@RetentionTax,SellerId=@SellerId,ShipToAddressDeviceId=@ShipToAddressDeviceId,\r\n" +
                                "ShipToAddressId=@ShipToAddressId,TaxExemptionId=@TaxExemptionId,TaxRegistrationNumber=@TaxRegistrationNumber,\r\n" +
                                "TaxRegistrationNumberCountryId=@TaxRegistrationNumberCountryId,TaxRegistrationNumberHash=@TaxRegistrationNumberHash,\r\n" +
                                "UsePrice=@UsePrice,LastUpdateDate=CURRENT_TIMESTAMP \r\n" +
                                "WHERE Id=@Id AND DeviceId=@DeviceId;",
            customerUpdate, transaction);
                            }
                            if (customerInsert.Count > 0)
                            {
                                // The insert takes CreationDate and OrganizationId from the
                                // incoming model, and Dapper runs it once per element of the list.
                                // LastUpdateDate is not among the listed columns.
                                _ = connection.Execute("INSERT INTO Customer \r\n" +
                                "(BillingAddressDeviceId,BillingAddressId,ComissionPercent,ContactDeviceId,ContactId,\r\n" +
                                "CreationDate,DateOfBirth,DeviceId,DiscountPercent,Id,IsActive,IsFavorite,IsSystemOwned,MaxCurrentAccount,\r\n" +
                                "Name,NameHash,Notes,Number,OrganizationId,RetentionTax,SellerId,ShipToAddressDeviceId,ShipToAddressId,\r\n" +
                                "TaxExemptionId,TaxRegistrationNumber,TaxRegistrationNumberCountryId,TaxRegistrationNumberHash,UsePrice)\r\n" +
                                "VALUES\r\n" +
                                "(@BillingAddressDeviceId,@BillingAddressId,@ComissionPercent,@ContactDeviceId,@ContactId,\r\n" +
                                "@CreationDate,@DateOfBirth,@DeviceId,@DiscountPercent,@Id,@IsActive,@IsFavorite,@IsSystemOwned,@MaxCurrentAccount,\r\n" +
                                "@Name,@NameHash,@Notes,@Number,@OrganizationId,@RetentionTax,@SellerId,@ShipToAddressDeviceId,@ShipToAddressId,\r\n" +
                                "@TaxExemptionId,@TaxRegistrationNumber,@TaxRegistrationNumberCountryId,@TaxRegistrationNumberHash,@UsePrice);",
            customerInsert, transaction);
                            }
                        }
                    }

                    // CustomersAddress
                    if (customers.CustomersAddress != null && customers.CustomersAddress.Any())
                    {
                        // Addresses follow the same grouping and split as customers. The UPDATE
                        // and INSERT text comes from the static SQL builders on Address.
                        var addressSourceIds = customers.CustomersAddress.GroupBy(c => c.DeviceId).ToArray();
                        foreach (var addressSourceId in addressSourceIds)
                        {
                            // This lookup uses the same transaction, so it also sees rows written
                            // earlier in this import.
                            IEnumerable<Address>? addressInDb = connection.Query<Address>("SELECT * FROM Address WHERE DeviceId=@deviceId AND Id IN @ids;", new { deviceId = addressSourceId.Key, ids = addressSourceId.Select(c => c.Id).ToArray() }, transaction: transaction);
                            List<Address> itemUpdate = [];
                            List<Address> itemInsert = [];
                            //Verificar se já existe ou não para as ações corretas
                            foreach (Address q in addressSourceId)
                            {
                                if (addressInDb.FirstOrDefault(e => e.Id == q.Id && e.DeviceId == q.DeviceId) == null)
                                {
                                    itemInsert.Add(q);
                                }
                                else
                                {
                                    itemUpdate.Add(q);
                                }
                            }

                            if (itemUpdate.Count > 0)
                            {
                                _ = connection.Execute(Address.SqlUpdate(), itemUpdate, transaction);
                            }
                            if (itemInsert.Count > 0)
                            {
                                _ = connection.Execute(Address.SqlInsert(), itemInsert, transaction);
                            }
                        }
                    }

                    // CustomersContacts
                    if (customers.CustomersContacts != null && customers.CustomersContacts.Any())
                    {
                        // The variable names carry over from the address block, but here they hold
                        // groups of contacts keyed by DeviceId.
                        var addressSourceIds = customers.CustomersContacts.GroupBy(c => c.DeviceId).ToArray();
                        foreach (var addressSourceId in addressSourceIds)
                        {
                            // As with the other lists, only stored contacts of this device whose
                            // Id is in the batch are returned.
                            IEnumerable<Contact>? itemInDb = connection.Query<Contact>("SELECT * FROM Contact WHERE DeviceId=@deviceId AND Id IN @ids;",
                                                                    new { deviceId = addressSourceId.Key, ids = addressSourceId.Select(c => c.Id).ToArray() },
                                                                        transaction: transaction);
                            List<Contact> itemUpdate = [];
                            List<Contact> itemInsert = [];
                            //Verificar se já existe ou não para as ações corretas
                            foreach (Contact q in addressSourceId)
                            {
                                if (itemInDb.FirstOrDefault(e => e.Id == q.Id && e.DeviceId == q.DeviceId) == null)
                                {
                                    itemInsert.Add(q);
                                }
                                else
                                {
                                    itemUpdate.Add(q);
                                }
                            }

                            if (itemUpdate.Count > 0)
                            {
                                // Both batches use the static SQL builders on Contact and run once
                                // per element of each list.
                                _ = connection.Execute(Contact.SqlUpdate(), itemUpdate, transaction);
                            }
                            if (itemInsert.Count > 0)
                            {
                                _ = connection.Execute(Contact.SqlInsert(), itemInsert, transaction);
                            }
                        }
                    }

                    // One DateTime.Now value, in local time, is stored in the cached organization
                    // and then written to the table, so both hold the same timestamp after commit.
                    cacheService.Organization.LastUpdateCustomerDate = DateTime.Now;
                    // The statement has no WHERE clause, so every row of Organization receives the
                    // date.
                    _ = connection.Execute("UPDATE Organization SET LastUpdateCustomerDate=@now;", new { now = cacheService.Organization.LastUpdateCustomerDate }, transaction);

                    // The commit comes only after all three lists and the date are written. A
                    // failure in any step, even in the contacts at the end, also undoes the
                    // customers and addresses written before it.
                    transaction.Commit();
                }
                catch (Exception e)
                {
                    // The exception is logged and rethrown, so the returned task faults when the
                    // import was not committed.
                    log.LogException(e);
                    // The rollback undoes every statement run on this transaction. The bare throw
                    // then rethrows with the original stack trace.
                    transaction.Rollback();
                    throw;
                }
            });
        }

    }
}
