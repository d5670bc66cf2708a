// Stand-in for DevExpress XtraReports (commercial report renderer, not served by any registry here).
// The band and XR control types the report classes declare and the code-built tables set up.
// Only the members the callers use; nothing here draws.
using System.Collections.ObjectModel;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public class XRControl
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public bool Visible { get; set; } = true;
        public XRControlCollection Controls { get; } = new XRControlCollection();

        public BorderSide Borders { get; set; }
        public float Dpi { get; set; }
        public Font Font { get; set; }
        public Color BackColor { get; set; }
        public PaddingInfo Padding { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public PointFloat LocationFloat { get; set; }
        public SizeF SizeF { get; set; }
        public float WidthF { get; set; }
        public HorizontalAnchorStyles AnchorHorizontal { get; set; }
        public string OddStyleName { get; set; }
        public StylePriority StylePriority { get; } = new StylePriority();

        internal IEnumerable<XRControl> SelfAndDescendants()
        {
            return new[] { this }.Concat(Controls.SelectMany(c => c.SelfAndDescendants()));
        }
    }

    public class XRControlCollection : Collection<XRControl>
    {
        public void AddRange(XRControl[] controls)
        {
            foreach (XRControl control in controls)
            {
                Add(control);
            }
        }
    }

    public class StylePriority
    {
        public bool UseBorders { get; set; } = true;
        public bool UseFont { get; set; } = true;
        public bool UsePadding { get; set; } = true;
        public bool UseTextAlignment { get; set; } = true;
    }

    public class XRControlStyle
    {
        public string Name { get; set; }
        public Color BackColor { get; set; }
        public PaddingInfo Padding { get; set; }
    }

    public class Band : XRControl
    {
        public Collection<SubBand> SubBands { get; } = new Collection<SubBand>();
    }

    public class SubBand : Band { }
    public class TopMarginBand : Band { }
    public class BottomMarginBand : Band { }
    public class DetailBand : Band { }
    public class DetailReportBand : Band { }
    public class ReportHeaderBand : Band { }
    public class ReportFooterBand : Band { }
    public class PageHeaderBand : Band { }
    public class PageFooterBand : Band { }
    public class GroupHeaderBand : Band { }
    public class GroupFooterBand : Band { }

    public class XRLabel : XRControl
    {
        public ValueSuppressType ProcessNullValues { get; set; }
    }

    public class XRTableCell : XRLabel { }

    public class XRTableRow : XRControl
    {
        public float Weight { get; set; }
        public XRControlCollection Cells => Controls;
    }

    public class XRTable : XRControl
    {
        public XRControlCollection Rows => Controls;
        /// <summary>
        /// Both do nothing in this stub, whereas the real XRTable uses them to suspend and then
        /// resume its layout updates while rows and cells are added.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class SubreportBase : XRControl
    {
        public XtraReport ReportSource { get; set; }
    }

    public class XRSubreport : SubreportBase { }
    public class XRBarCode : XRControl { }
    public class XRPageInfo : XRControl { }
    public class XRPictureBox : XRControl { }
    public class XRLine : XRControl { }
    public class XRPanel : XRControl { }
    public class XRChart : XRControl { }
    public class XRRichText : XRControl { }
    public class XRShape : XRControl { }

    /// <summary>
    /// Only None and Both exist in this stub; the real enum also has Left and Right.
    /// </summary>
    public enum HorizontalAnchorStyles { None, Both }
    public enum ValueSuppressType { Leave, SuppressAndShrink }
}
