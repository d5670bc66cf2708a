/*
 * Replaces the billing settlements linked to one customer inside a single transaction. The
 * customer's rows are deleted first, and then one row per given settlement is inserted. Nothing is
 * kept unless Commit is reached, because disposing an uncommitted transaction rolls it back.
 */
using Dapper;
using EvneZo.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace EvneZo.Services.Database
{
    partial class DatabaseService
    {
        public async Task UpdateCustomerBillingSettlementsAsync(IEnumerable<BillingSettlement> customerSettlements, int customerId, int deviceId)
        {
            // A null list changes nothing, while an empty list still deletes every settlement of
            // the customer.
            if (customerSettlements == null) { return; }

            using var connection = InitConnection();
            connection.Open();
            using var transaction = connection.BeginTransaction();

            //DELETE
            await connection.ExecuteAsync(
                    "DELETE FROM CustomerBillingSettlements WHERE CustomerId=@customerId AND CustomerDeviceId=@deviceId;"
                    , new { customerId, deviceId }, transaction
                ).ConfigureAwait(false);

            //INSERT
            if (customerSettlements != null && customerSettlements.Any())
            {
                // The Id is read inside the same transaction. The first row gets one more than the
                // returned value and each following row one more again, so a return of 7 gives Ids
                // 8, 9 and so on.
                int lastId = await GetNextTableIdAsync(connection, deviceId, "CustomerBillingSettlements", transaction).ConfigureAwait(false);
                
                var entities = new List<CustomerBillingSettlements>();
                foreach (var settlements in customerSettlements)
                {
                    // The link rows use deviceId both as their own DeviceId and as
                    // CustomerDeviceId.
                    entities.Add(new CustomerBillingSettlements()
                    {
                        Id = ++lastId,
                        DeviceId = deviceId,
                        CustomerId = customerId,
                        CustomerDeviceId = deviceId,
                        BillingSettlementId = settlements.Id,
                        BillingSettlementDeviceId = settlements.DeviceId
                    });
                }

                //INSERT
                await connection.ExecuteAsync(
                        @"INSERT INTO CustomerBillingSettlements (Id,DeviceId,CustomerId,CustomerDeviceId,BillingSettlementId,BillingSettlementDeviceId) 
VALUES(@Id,@DeviceId,@CustomerId,@CustomerDeviceId,@BillingSettlementId,@BillingSettlementDeviceId);"
                        , entities, transaction
                    ).ConfigureAwait(false);
            }

            transaction.Commit();
        }
    }
}
