/*
 * Declares a DevExpress XtraReport whose constructor calls InitializeComponent to set up the
 * report.
 */
namespace EvneZo.Reports.Definitions.Billing.SelfBilling
{
    public partial class NC_report_A4 : DevExpress.XtraReports.UI.XtraReport
    {
        public NC_report_A4()
        {
            InitializeComponent();
        }
    }
}
