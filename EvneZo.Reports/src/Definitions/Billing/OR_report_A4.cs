/*
 * Defines a DevExpress XtraReport subclass whose constructor only calls InitializeComponent.
 */
namespace EvneZo.Reports.Definitions.Billing
{
    using DevExpress.XtraPrinting;
    using DevExpress.XtraReports.UI;


    public partial class OR_report_A4 : XtraReport
    {
        public OR_report_A4()
        {
            InitializeComponent();
        }
    }
}
