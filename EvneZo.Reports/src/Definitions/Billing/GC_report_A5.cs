/*
 * A partial XtraReport subclass whose constructor, like the A4 report's, does nothing beyond
 * calling InitializeComponent.
 */
using DevExpress.XtraReports.UI;

namespace EvneZo.Reports.Definitions.Billing
{
    public partial class GC_report_A5 : DevExpress.XtraReports.UI.XtraReport
    {
        public GC_report_A5()
        {
            InitializeComponent();
        }
    }
}
