// Stand-in for DevExpress XtraReports (commercial report renderer, not served by any registry here).
// XtraReport, its parameter and band collections, and the ReportInitializer that in the real product
// loads a .vsrepx layout. Written from the callers in 005/001 only; no layout engine, no designer.
using System.Collections.ObjectModel;
using DevExpress.Drawing.Printing;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.XtraReports.UI
{
    public class XtraReport
    {
        // Everything the initializer created for this report, in creation order (the real layout
        // would hold them in a tree; without layouts the export walks this list).
        internal readonly List<XRControl> registeredControls = new List<XRControl>();

        public object DataSource { get; set; }
        public ParameterCollection Parameters { get; } = new ParameterCollection();
        public BandCollection Bands { get; } = new BandCollection();
        public DXPaperKind PaperKind { get; set; } = DXPaperKind.A4;
        public XRControlStyleSheet StyleSheet { get; } = new XRControlStyleSheet();

        /// <summary>First control of that name among those registered and their children, or null.</summary>
        public XRControl FindControl(string name, bool ignoreCase)
        {
            StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            return registeredControls.SelectMany(c => c.SelfAndDescendants()).FirstOrDefault(c => string.Equals(c.Name, name, comparison));
        }

        /// <summary>Writes a plain PDF: the report's name, its parameters, the control texts and the data source's values.</summary>
        public void ExportToPdf(Stream stream)
        {
            PdfExport.Write(this, stream);
        }
    }

    public class ParameterCollection : Collection<Parameter>
    {
        public Parameter this[string name] => this.FirstOrDefault(p => p.Name == name);
    }

    public class BandCollection : Collection<Band>
    {
        public Band this[string name] => this.FirstOrDefault(b => b.Name == name);
    }

    public class XRControlStyleSheet : Collection<XRControlStyle>
    {
    }
}

namespace DevExpress.XtraReports.Parameters
{
    public class Parameter
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }
}

namespace DevExpress.XtraReports
{
    using DevExpress.XtraReports.UI;

    /// <summary>
    /// The real one reads the named .vsrepx layout. Those layouts are not in the tree, so each
    /// request creates the control, parameter or data source by name and registers it with the report.
    /// </summary>
    public class ReportInitializer
    {
        private readonly XtraReport report;

        public ReportInitializer(XtraReport report, string layoutName)
        {
            this.report = report;
        }

        public T GetControl<T>(string name) where T : XRControl, new()
        {
            T control = new T { Name = name };
            report.registeredControls.Add(control);
            if (control is Band band && control is not SubBand)
            {
                report.Bands.Add(band);
            }
            return control;
        }

        public Parameter GetParameter(string name)
        {
            Parameter parameter = new Parameter { Name = name };
            report.Parameters.Add(parameter);
            return parameter;
        }

        /// <summary>The layouts bind the report to their data source, so the first one becomes the report's DataSource.</summary>
        public T GetDataSource<T>(string name) where T : new()
        {
            T dataSource = new T();
            report.DataSource ??= dataSource;
            return dataSource;
        }
    }
}
