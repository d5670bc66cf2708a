using Dapper;
using EvneZo.Interfaces;
using EvneZo.Models;
using System;
using System.Data.Common;
using System.Threading.Tasks;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService
    {
        
        /// <summary>
        /// Works out the cash the user's till should hold. It adds the cash documents issued since
        /// the start of the open session (or else the end of the last closed one) to a session
        /// balance. It returns 0 when the user has no session row at all.
        /// </summary>
        public async Task<decimal> GetCashInBox(string userId)
        {
            using var connection = InitConnection(false, false);
            var dp = new DynamicParameters();
            dp.Add("@userId", userId);

            // This is the most recently closed session. Its EndDate and ClosingBalance are only
            // used when no session is open.
            WorkingCashDesk lastWorkingCashDesk = await connection.QueryFirstOrDefaultAsync<WorkingCashDesk>("SELECT * FROM WorkingCashDesk WHERE UserId=@userId AND EndDate IS NOT NULL ORDER BY EndDate DESC LIMIT 1;", dp).ConfigureAwait(false);
            // This is the open session, the one with no EndDate. When it exists, its StartDate and
            // OpeningBalance take priority.
            WorkingCashDesk workingCashDesk = await connection.QueryFirstOrDefaultAsync<WorkingCashDesk>("SELECT * FROM WorkingCashDesk WHERE UserId=@userId AND EndDate IS NULL ORDER BY EndDate DESC LIMIT 1;", dp).ConfigureAwait(false);

            if (lastWorkingCashDesk == null && workingCashDesk == null)
            {
                return 0;
            }
            else
            {
                // The open session's start wins over the last closed one's end, since its closing
                // balance already holds the cash taken during it. DateTime.Now is only reached when
                // both are null, and that case has already returned.
                DateTime startDate = workingCashDesk?.StartDate ?? lastWorkingCashDesk?.EndDate ?? DateTime.Now;

                // A document counts as cash only if it has type 3 or lower, status 1, and payment
                // code 'NU' or no payment mechanism at all. The left join keeps the rows that have
                // no mechanism. TotalToPay is preferred over Total.
                string query = "SELECT SUM(COALESCE(dh.TotalToPay, dh.Total, 0)) AS 'Total' \r\n" +
                        "FROM DocumentHeader dh \r\n" +
                        "LEFT OUTER JOIN PaymentMechanism pm ON pm.Id = dh.PaymentMechanismCustomerId \r\n" +
                        "WHERE dh.IssuerUserId = @userId AND dh.TypeId <= 3 AND dh.Status = 1 AND dh.DocumentDate BETWEEN @startDate AND @now \r\n" +
                        "AND (pm.Code = 'NU' OR dh.PaymentMechanismCustomerId IS NULL);";

                decimal totalCashIn = await connection.ExecuteScalarAsync<decimal>(query, new { startDate, now = DateTime.Now, userId }).ConfigureAwait(false);

                return totalCashIn + (workingCashDesk?.OpeningBalance ?? lastWorkingCashDesk?.ClosingBalance ?? 0);
            }
        }
    }
}
