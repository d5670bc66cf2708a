/*
 * Gathers a billing summary report: period, device, logo, overall totals and breakdowns by
 * document, billing number, tax, withholding, category, payment, product and product type. Each
 * breakdown is its own sequence and stays null until assigned.
 */
using System;
using System.Collections.Generic;

namespace EvneZo.Reports.Entities
{
    public sealed class ReportBillingResumeHeader : BillingReportBase
    {

        public byte[] BillingLogo { get; set; }


        /// <summary>
        /// StartDate and EndDate are nullable, so either end of the period can be left null.
        /// </summary>
        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }
        public string DeviceName { get; set; }



        public ReportBillingResumeTotals Totals { get; set; }

        public IEnumerable<ReportBillingResumeDocuments> Documents { get; set; }
        public IEnumerable<ReportBillingResumeTotalsByDoc> TotalsByDoc { get; set; }

        /// <summary>
        /// Reuses the per-document row type for rows grouped by billing number.
        /// </summary>
        public IEnumerable<ReportBillingResumeTotalsByDoc> TotalsByBillingNumber { get; set; }

        public IEnumerable<ReportBillingResumeTotalsByTaxes> TotalsByTaxes { get; set; }

        public IEnumerable<ReportBillingResumeWithholdingTotals> TotalsByWithholding { get; set; }

        public IEnumerable<ReportBillingResumeTotalsByCategory> TotalsByCategory { get; set; }
        public IEnumerable<ReportBillingResumeTotalsByPayments> TotalsByPayments { get; set; }
        public IEnumerable<ReportBillingResumeTotalsByProduct> TotalsByProduct { get; set; }
        public IEnumerable<ReportBillingResumeTotalsByProduct> TotalsByProductType { get; set; }



    }
}
