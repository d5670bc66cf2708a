/*
 * Data for a dashboard report: header strings for the organization, device, date and user, plus
 * one sequence per chart. Each chart row class pairs a label or a date with decimal totals.
 * Quarter and semester rows also carry a year and a tax amount. Date here is a preformatted
 * string, while each daily billing point keeps a real DateTime.
 */
using System;
using System.Collections.Generic;
using EvneZo.Reports.Entities;

namespace EvneZo.Reports.Entities
{
    public sealed class DashboardReportData : ReportBase
    {
        public string OrganizationName { get; set; }
        public string DeviceName { get; set; }
        public string Date { get; set; }
        public string UserName { get; set; }
        public IEnumerable<ChartDataBilling> Billing { get; set; }
        public IEnumerable<ChartDataBillingMonth> BillingMonth { get; set; }
        public IEnumerable<ChartDataBillingQuarter> BillingQuarter { get; set; }
        public IEnumerable<ChartDataBillingSemester> BillingSemester { get; set; }
        public IEnumerable<ChartDataCashDeskTotals> CashDeskTotals { get; set; }
        public IEnumerable<ChartDataTopCategories> TopCategories { get; set; }
        public IEnumerable<ChartDataTopClients> TopClients { get; set; }
        public IEnumerable<ChartDataTopProducts> TopProducts { get; set; }
    }

    /// <summary>
    /// One point of the daily billing chart: a day and its total.
    /// </summary>
    public sealed class ChartDataBilling
    {
        public DateTime Day { get; set; }
        public decimal Total { get; set; }
    }

    /// <summary>
    /// Quarter is a free text label, so Year is needed alongside it to tell the same quarter of
    /// different years apart.
    /// </summary>
    public sealed class ChartDataBillingQuarter
    {
        public string Quarter { get; set; }
        public int Year { get; set; }
        public decimal Tax { get; set; }
        public decimal Total { get; set; }
    }

    /// <summary>
    /// Same shape as the quarter row, with a semester label instead.
    /// </summary>
    public sealed class ChartDataBillingSemester
    {
        public string Semester { get; set; }
        public int Year { get; set; }
        public decimal Tax { get; set; }
        public decimal Total { get; set; }
    }

    public sealed class ChartDataCashDeskTotals
    {
        public string Name { get; set; }
        public decimal Total { get; set; }
    }

    public sealed class ChartDataTopCategories
    {
        public string Name { get; set; }
        public decimal Total { get; set; }
    }

    /// <summary>
    /// Top client rows keep DeviceId next to the name; the other ranking rows carry only a name and
    /// a total.
    /// </summary>
    public sealed class ChartDataTopClients
    {
        public int DeviceId { get; set; }

        public string Name { get; set; }
        public decimal Total { get; set; }
    }

    public sealed class ChartDataTopProducts
    {
        public string Name { get; set; }
        public decimal Total { get; set; }
    }
}
