using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvneZo.Models;

namespace EvneZo.ViewModels
{
    /// <summary>
    /// Local report layouts list; saves the edited layout.
    /// </summary>
    public sealed class ReportsPageViewModel : MasterDataPageViewModel<ReportLayoutLocal>
    {
        public ReportsPageViewModel() : base(AppModule.ListReports)
        {
        }

        public override Task<int> GetRecordsCountAsync()
        {
            return Task.Run(() => Load().Count());
        }

        public override async Task GetRecordsPageAsync()
        {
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
