// Stand-in for DevExpress XtraReports (commercial report renderer, not served by any registry here).
// Value types, enums, the object data source, and the namespaces the report files only name in usings.
namespace DevExpress.XtraPrinting
{
    public struct PaddingInfo
    {
        public PaddingInfo(int left, int right, int top, int bottom, float dpi)
        {
            Left = left; Right = right; Top = top; Bottom = bottom; Dpi = dpi;
        }

        public int Left { get; }
        public int Right { get; }
        public int Top { get; }
        public int Bottom { get; }
        public float Dpi { get; }
    }

    [Flags]
    public enum BorderSide { None = 0, Left = 1, Bottom = 8 }

    public enum TextAlignment { TopLeft, TopCenter, TopRight }
}

namespace DevExpress.Utils
{
    public struct PointFloat
    {
        public PointFloat(float x, float y) { X = x; Y = y; }
        public float X { get; }
        public float Y { get; }
    }
}

namespace DevExpress.Drawing.Printing
{
    public enum DXPaperKind { A4 = 9, A5 = 11 }
}

namespace DevExpress.DataAccess.ObjectBinding
{
    /// <summary>Holds the object (or, at design time, the Type) a layout binds to.</summary>
    public class ObjectDataSource
    {
        public object DataSource { get; set; }
    }
}

// Namespaces the report files import without using any of their types: one empty marker each.
namespace DevExpress.Data.Filtering { internal static class NamespaceMarker { } }
namespace DevExpress.DataAccess.Sql { internal static class NamespaceMarker { } }
namespace DevExpress.DataAccess.Json { internal static class NamespaceMarker { } }
namespace DevExpress.DataAccess.EntityFramework { internal static class NamespaceMarker { } }
namespace DevExpress.XtraPrinting.BarCode { internal static class NamespaceMarker { } }
namespace DevExpress.XtraPrinting.Drawing { internal static class NamespaceMarker { } }
namespace DevExpress.XtraPrinting.Native.LayoutAdjustment { internal static class NamespaceMarker { } }
namespace DevExpress.XtraReports.UserDesigner { internal static class NamespaceMarker { } }
