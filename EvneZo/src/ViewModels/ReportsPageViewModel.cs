/*
 * Builds a table that maps each printing-service report name to a call, and prints whichever entry
 * Report names, using the page's period and filters. The same page lists the local report layouts
 * and saves the edited one. The layouts query runs on a thread-pool thread, both to count the
 * records and to fill the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Extensions;
using EvneZo.Interfaces;
using EvneZo.Models;

namespace EvneZo.ViewModels
{
    /// <summary>
    /// Local report layouts list; saves the edited layout. It also prints one of the printing
    /// service's reports, chosen by name, for the period and the filters that report takes.
    /// </summary>
    public sealed partial class ReportsPageViewModel : MasterDataPageViewModel<ReportLayoutLocal>
    {
        /// <summary>
        /// Each lambda reads the filter properties when it is invoked, not when the table is built,
        /// so printing always uses the values set on the page at that moment.
        /// </summary>
        private readonly Dictionary<string, Func<Task>> reports;

        [ObservableProperty]
        private string report;

        [ObservableProperty]
        private DateTime startDate;

        [ObservableProperty]
        private DateTime endDate;

        [ObservableProperty]
        private IList<Device> devices;

        /// <summary>
        /// Null prints every device (and every user for the dashboard).
        /// </summary>
        [ObservableProperty]
        private Device device;

        [ObservableProperty]
        private IEnumerable<User> users;

        [ObservableProperty]
        private User user;

        /// <summary>
        /// Code, Name, Qt, Value or Points, as the report's data query reads it.
        /// </summary>
        [ObservableProperty]
        private string orderBy;

        [ObservableProperty]
        private bool details;

        [ObservableProperty]
        private bool charts;

        [ObservableProperty]
        private bool rollPaper;

        public ReportsPageViewModel() : base(AppModule.ListReports)
        {
            // The default period is the whole previous month, as on the SAF-T page.
            StartDate = DateTime.Now.StartOfMonth(-1);
            // EndDate holds the last day of StartDate's month. The date-ranged reports stretch it
            // with EndOfDay() so that the whole final day is included.
            EndDate = StartDate.EndOfMonth();
            // Each report takes only the filters it needs. The dashboard receives just the years
            // of StartDate and EndDate, so their day and month are dropped. Device, user, order
            // and the three flags are ignored by every report that does not pass them.
            reports = new Dictionary<string, Func<Task>>
            {
                [nameof(IPrintingService.PrintProductsSell)] = () => PrintingService.PrintProductsSell(StartDate, EndDate.EndOfDay(), Device?.Id, Device?.Name, OrderBy, null),
                [nameof(IPrintingService.PrintCustomersSell)] = () => PrintingService.PrintCustomersSell(StartDate, EndDate.EndOfDay(), Device?.Id, Device?.Name, OrderBy, Details, null),
                [nameof(IPrintingService.PrintTaxResume)] = () => PrintingService.PrintTaxResume(StartDate, EndDate.EndOfDay(), Device?.Id, Details),
                [nameof(IPrintingService.PrintDashboard)] = () => PrintingService.PrintDashboard(StartDate.Year, EndDate.Year, User?.UserId, User?.Name, Device?.Id, Charts),
                [nameof(IPrintingService.PrintLoyalty)] = () => PrintingService.PrintLoyalty(StartDate, EndDate.EndOfDay(), OrderBy, Details, null),
                [nameof(IPrintingService.PrintBillingDocumentsToPayReport)] = () => PrintingService.PrintBillingDocumentsToPayReport(StartDate, EndDate.EndOfDay()),
                [nameof(IPrintingService.PrintSuppliers)] = () => PrintingService.PrintSuppliers(),
                [nameof(IPrintingService.PrintCustomersReport)] = () => PrintingService.PrintCustomersReport(),
                [nameof(IPrintingService.PrintProductsReport)] = () => PrintingService.PrintProductsReport(RollPaper),
                [nameof(IPrintingService.PrintProductsStockWarningReport)] = () => PrintingService.PrintProductsStockWarningReport(),
            };
            // Report starts on a valid key so that printing works before the user picks one.
            // Report must stay one of the keys, because the indexer in OnPrintReport throws
            // KeyNotFoundException for any other value.
            Report = Reports.First();
            PrintReportCommand = new AsyncRelayCommand(OnPrintReport);
        }

        public IEnumerable<string> Reports => reports.Keys;

        public AsyncRelayCommand PrintReportCommand { get; }
        /// <summary>
        /// Looks up the delegate for the current Report and returns its task, so the command stays
        /// busy until the printing service finishes.
        /// </summary>
        private Task OnPrintReport() => reports[Report]();

        public override async Task OnInitAsync(object data)
        {
            // The device and user lists for the filter pickers are filled before the base
            // initialisation runs.
            Devices = DatabaseRepository.GetDevices();
            Users = DatabaseRepository.GetUsersAll();
            await base.OnInitAsync(data);
        }

        public override Task<int> GetRecordsCountAsync()
        {
            // The count runs the full layouts query and counts its rows in memory.
            return Task.Run(() => Load().Count());
        }

        public override async Task GetRecordsPageAsync()
        {
            // The whole layouts list is loaded off the UI thread and handed to SetPage before the
            // base step runs.
            SetPage(await Task.Run(Load));
            await base.GetRecordsPageAsync();
        }

        protected override Task SaveRecordAsync(ReportLayoutLocal record)
        {
            return Task.Run(() => DatabaseRepository.UpdateReportLocal(record));
        }

        private IEnumerable<ReportLayoutLocal> Load() => DatabaseRepository.GetReportsLocal();
    }
}
