/*
 * Defines a DevExpress XtraReport subclass whose only behaviour is initialising its components
 * when constructed.
 */
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting.BarCode;

namespace EvneZo.Reports.Definitions.Billing
{
    public partial class NC_report_A5 : DevExpress.XtraReports.UI.XtraReport
    {
        public NC_report_A5()
        {
            InitializeComponent();
        }
    }
}
