/*
 * Builds a DevExpress report whose constructor loads its layout and binds its object data source
 * to CustomersHeader.
 */
namespace EvneZo.Reports.Definitions;

public partial class CustomersReportA4 : DevExpress.XtraReports.UI.XtraReport
{
    public CustomersReportA4()
    {
        InitializeComponent();
    }
}
