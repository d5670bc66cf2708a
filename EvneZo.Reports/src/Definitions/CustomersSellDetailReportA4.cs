/*
 * Declares a DevExpress report that sets up its layout by calling InitializeComponent when
 * constructed.
 */
namespace EvneZo.Reports.Definitions;

public partial class CustomersSellDetailReportA4 : DevExpress.XtraReports.UI.XtraReport
{
    public CustomersSellDetailReportA4()
    {
        InitializeComponent();
    }
}
