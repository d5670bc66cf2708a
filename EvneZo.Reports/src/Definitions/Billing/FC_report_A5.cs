/*
 * Declares a DevExpress XtraReport whose constructor only calls InitializeComponent.
 */
namespace EvneZo.Reports.Definitions.Billing {
    public partial class FC_report_A5 : DevExpress.XtraReports.UI.XtraReport {
        public FC_report_A5() {
            InitializeComponent();
        }
    }
}
