/*
 * Gathers a cash desk session report: logo, user, start and optional end, number, device, and
 * opening and closing balances as strings. It adds overall totals, breakdowns by document, billing
 * number, category, payment, product and product type, plus movements and counting rows. Each
 * breakdown is a separate sequence, null until assigned.
 */
using System;
using System.Collections.Generic;
namespace EvneZo.Reports.Entities
{
    public sealed class WorkingCashDeskHeader : BillingReportBase
    {

        public byte[] BillingLogo { get; set; }

        public string UserId { get; set; }
        public DateTime StartDate { get; set; }

        /// <summary>
        /// EndDate is nullable while StartDate is not, so a session without an end leaves EndDate
        /// null.
        /// </summary>
        public DateTime? EndDate { get; set; }
        public string OpeningBalance { get; set; }
        public string Number { get; set; }
        public string DeviceMame { get; set; }
        public string ClosingBalance { get; set; }


        public WorkingCashDeskTotals Totals { get; set; }

        public IEnumerable<WorkingCashDeskDocuments> Documents { get; set; }
        public IEnumerable<WorkingCashDeskTotalsByDoc> TotalsByDoc { get; set; }

        public IEnumerable<WorkingCashDeskTotalsByDoc> TotalsByBillingNumber { get; set; }     

        public IEnumerable<WorkingCashDeskMovements> Movements { get; set; }

       
        public IEnumerable<WorkingCashDeskTotalsByCategory> TotalsByCategory { get; set; }
        public IEnumerable<WorkingCashDeskTotalsByPayments> TotalsByPayments { get; set; }
       
        public IEnumerable<WorkingCashDeskTotalsByProduct> TotalsByProduct { get; set; }
        public IEnumerable<WorkingCashDeskTotalsByProduct> TotalsByProductType { get; set; }
        /// <summary>
        /// Counting reuses the payment totals row type.
        /// </summary>
        public IEnumerable<WorkingCashDeskTotalsByPayments> Counting { get; set; }



    }
}
