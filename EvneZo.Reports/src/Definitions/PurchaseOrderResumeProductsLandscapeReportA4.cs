/*
 * Builds a landscape purchase order summary whose size columns are generated at print time from
 * the data. The fixed layout (bands, picture, labels, page info) is loaded from an embedded layout
 * resource in InitializeComponent. The before-print handler reads the first
 * ReportPurchaseOrderResumeHeader from DataSource and splits its semicolon-separated
 * AvailableSizes. It then adds a generated header table to the page header band and a generated
 * lines table to the detail band. Both tables take their widths from columnsSizes in the same
 * column order (code, name, color, one column per size, unit price, total quantity), so header
 * cells and line cells line up.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using EvneZo.Reports.Entities;

namespace EvneZo.Reports.Definitions
{
    public class PurchaseOrderResumeProductsLandscapeReportA4 : XtraReport
    {
        #region Bands

        /// <summary>
        /// These fields are bound by name to controls in the layout resource inside
        /// InitializeComponent. PageHeader and Detail also receive the tables built in the
        /// before-print handler.
        /// </summary>
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        private ReportHeaderBand ReportHeader;
        private PageFooterBand PageFooter;
        private PageHeaderBand PageHeader;

        #endregion

        #region Labels

        private XRPictureBox xrPictureBox1;
        private XRLabel xrLabel1;
        private XRLabel xrLabel3;
        private XRLabel xrLabel6;
        private XRLabel xrLabel2;
        private XRLabel xrLabel4;
        private XRPageInfo xrPageInfo1;

        #endregion

        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;

        /// <summary>
        /// Column widths in report units, where Dpi 254 makes one unit a tenth of a millimetre. The
        /// order is code, name, color, the whole size block, unit price and total quantity. Index 3
        /// (1860) is shared among all size columns, and the six values sum to 2870, which is the
        /// width given to both generated tables.
        /// </summary>
        private readonly int[] columnsSizes = new int[] { 250, 400, 150, 1860, 110, 100 };

        /// <summary>
        /// Purchase order report constructor.
        /// </summary>
        public PurchaseOrderResumeProductsLandscapeReportA4()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the header and detail tables from the available sizes.
        /// </summary>
        private void PurchaseOrderLandscapeReport_BeforePrint(object sender, PrintEventArgs e)
        {
            // DataSource must be a ReportPurchaseOrderResumeHeader array, because the cast fails
            // for any other type. Only the first element is used, and an empty array yields null,
            // which skips table generation.
            ReportPurchaseOrderResumeHeader resumeHeader = ((ReportPurchaseOrderResumeHeader[])DataSource).FirstOrDefault();

            // Tables are built only when there is a header, at least one size and at least one
            // product line. Otherwise the bands keep just their designed content.
            if (resumeHeader != null && !string.IsNullOrWhiteSpace(resumeHeader.AvailableSizes) && resumeHeader.ProductsDetailed.Count() > 0)
            {
                // The same size list drives both the header columns and the per-line quantity
                // columns, which keeps the column count identical in every row.
                string[] allSizes = resumeHeader.AvailableSizes.Split(';');

                PageHeader.Controls.Add(GetHeaderTable(allSizes));
                Detail.Controls.Add(GetDetailTable(allSizes, resumeHeader.ProductsDetailed));
            }
        }

        /// <summary>
        /// Creates a table cell for a product code  with preconfigured properties.
        /// </summary>
        /// <param name="code">The text to be displayed.</param>
        /// <returns>A table cell for a product code.</returns>
        private XRTableCell GetProductCodeCell(string code)
        {
            // Each cell takes the width of its slot in columnsSizes, so changing an index here
            // must match the header cell for the same column.
            XRTableCell cell = new XRTableCell()
            {
                Borders = BorderSide.Left,
                Dpi = 254F,
                Name = "xrTableCellProductCode",
                Padding = new PaddingInfo(5, 0, 0, 0, 254F),
                TextAlignment = TextAlignment.TopLeft,
                WidthF = columnsSizes[0],
                Text = code
            };
            // Turning off the style priority flags makes the border, padding and alignment set on
            // this cell win over any style inherited from the table or stylesheet.
            cell.StylePriority.UseBorders = false;
            cell.StylePriority.UsePadding = false;
            cell.StylePriority.UseTextAlignment = false;

            return cell;
        }

        /// <summary>
        /// Creates a table cell for a product name  with preconfigured properties.
        /// </summary>
        /// <param name="name">The text to be displayed.</param>
        /// <returns>A table cell for a product name.</returns>
        private XRTableCell GetProductNameCell(string name)
        {
            XRTableCell cell = new XRTableCell()
            {
                Dpi = 254F,
                Name = "xrTableCellProductName",
                Padding = new PaddingInfo(5, 0, 0, 0, 254F),
                TextAlignment = TextAlignment.TopLeft,
                Text = name,
                WidthF = columnsSizes[1]
            };
            cell.StylePriority.UseBorders = false;
            cell.StylePriority.UsePadding = false;
            cell.StylePriority.UseTextAlignment = false;

            return cell;
        }

        /// <summary>
        /// Creates a table cell for a product color  with preconfigured properties.
        /// </summary>
        /// <param name="color">The text to be displayed.</param>
        /// <returns>A table cell for a product color.</returns>
        private XRTableCell GetColorCell(string color)
        {
            XRTableCell cell = new XRTableCell()
            {
                Dpi = 254F,
                Name = "xrTableCellColor",
                Padding = new PaddingInfo(5, 0, 0, 0, 254F),
                TextAlignment = TextAlignment.TopLeft,
                WidthF = columnsSizes[2],
                Text = color
            };
            cell.StylePriority.UseBorders = false;
            cell.StylePriority.UsePadding = false;
            cell.StylePriority.UseTextAlignment = false;

            return cell;
        }

        /// <summary>
        /// Creates a table cell for a unit price with preconfigured properties.
        /// </summary>
        /// <param name="unitPrice">The text to be displayed.</param>
        /// <returns>A table cell for a unit price.</returns>
        private XRTableCell GetUnitPriceCell(string unitPrice)
        {
            XRTableCell cell = new XRTableCell()
            {
                Dpi = 254F,
                Name = "xrTableCellUnitPrice",
                Padding = new PaddingInfo(5, 0, 0, 0, 254F),
                TextAlignment = TextAlignment.TopRight,
                WidthF = columnsSizes[4],
                Text = unitPrice
            };
            cell.StylePriority.UseBorders = false;
            cell.StylePriority.UsePadding = false;
            cell.StylePriority.UseTextAlignment = false;

            return cell;
        }

        /// <summary>
        /// Creates a table cell for count with preconfigured properties.
        /// </summary>
        /// <param name="quantity">The text to be displayed.</param>
        /// <returns>A table cell for count.</returns>
        private XRTableCell GetQuantityCell(string quantity)
        {
            XRTableCell cell = new XRTableCell()
            {
                Dpi = 254F,
                Name = "xrTableCellTotalQuantity",
                Padding = new PaddingInfo(0, 11, 0, 0, 254F),
                TextAlignment = TextAlignment.TopRight,
                WidthF = columnsSizes[5],
                Text = quantity
            };
            cell.StylePriority.UseBorders = false;
            cell.StylePriority.UsePadding = false;
            cell.StylePriority.UseTextAlignment = false;

            return cell;
        }

        /// <summary>
        /// Creates the header table cells for the sizes with preconfigured properties.
        /// </summary>
        /// <param name="sizes">The sizes to be displayed.</param>
        /// <returns>A table cell for each size.</returns>
        private XRTableCell[] GetSizesCells(string[] sizes)
        {
            List<XRTableCell> cells = new List<XRTableCell>();

            // Integer division splits the size block evenly. For example, 4 sizes give 465 each,
            // and 7 sizes give 265 each (1855 in total, with the remainder of 5 dropped). Split
            // always returns at least one element, so the divisor is never zero.
            int cellSize = columnsSizes[3] / sizes.Length;

            foreach (string size in sizes)
            {
                XRTableCell cell = new XRTableCell()
                {
                    Borders = BorderSide.Bottom,
                    Dpi = 254F,
                    Name = "xrTableCellTotal" + size,
                    Padding = new PaddingInfo(0, 10, 0, 0, 254F),
                    ProcessNullValues = ValueSuppressType.SuppressAndShrink,
                    TextAlignment = TextAlignment.TopCenter,
                    WidthF = cellSize,
                    Text = size
                };
                cell.StylePriority.UseBorders = false;
                cell.StylePriority.UsePadding = false;
                cell.StylePriority.UseTextAlignment = false;

                cells.Add(cell);
            }

            return cells.ToArray();
        }

        /// <summary>
        /// Creates a table cell for a quntity  with preconfigured properties.
        /// </summary>
        /// <param name="allsizes">All the sizes shown in the report.</param>
        /// <param name="sizes">The sizes of the line.</param>
        /// <param name="quantities">The quantities of the line, one per size.</param>
        /// <returns>A table cell for each size.</returns>
        private XRTableCell[] GetQuantitiesCells(string[] allsizes, string[] sizes, string[] quantities)
        {
            List<XRTableCell> cells = new List<XRTableCell>();

            // This uses the same width rule as GetSizesCells, so each quantity cell sits under its
            // size header.
            int cellSize = columnsSizes[3] / allsizes.Length;

            // Iterating the report-wide sizes, not the line's own sizes, gives every row the same
            // number of size cells in the same order. Sizes that a line lacks stay as empty cells.
            foreach (string size in allsizes)
            {
                XRTableCell cell = new XRTableCell()
                {
                    Dpi = 254F,
                    Name = "xrTableCellTotal" + size,
                    Padding = new PaddingInfo(0, 10, 0, 0, 254F),
                    TextAlignment = TextAlignment.TopCenter,
                    WidthF = cellSize
                };
                cell.StylePriority.UseBorders = false;
                cell.StylePriority.UsePadding = false;
                cell.StylePriority.UseTextAlignment = false;

                if (sizes.Contains(size))
                {
                    // The quantity is taken at the position where the size appears in the line's
                    // own size list, with the first match winning on duplicates. For example, with
                    // line sizes ["M","L"] and quantities ["3","5"], report size "L" gets "5". The
                    // quantities list needs at least as many entries as the sizes list, or the
                    // index is out of range.
                    cell.Text = quantities[Array.FindIndex(sizes, c => c == size)];
                }

                cells.Add(cell);
            }

            return cells.ToArray();
        }

        /// <summary>
        /// Creates a table row for lines with preconfigured properties.
        /// </summary>
        /// <returns>A table row for lines.</returns>
        private XRTableRow GetTableLinesRow()
        {
            XRTableRow row = new XRTableRow()
            {
                Dpi = 254F,
                Name = "xrTableLinesRow",
                Weight = 1
            };
            row.StylePriority.UseBorders = false;

            // 
            // Return
            // 
            return row;
        }

        /// <summary>
        /// Creates a table for header with preconfigured properties.
        /// </summary>
        /// <returns>A table for header.</returns>
        private XRTable GetHeaderTable(string[] allSizes)
        {
            XRTable table = new XRTable();

            // BeginInit defers the table's layout recalculation until EndInit, while cells and
            // rows are added.
            table.BeginInit();

            #region Table values

            // 
            // xrTableCellHeaderCode
            // 
            XRTableCell xrTableCellHeaderCode = new XRTableCell()
            {
                Dpi = 254F,
                Name = "xrTableCellHeaderCode",
                Text = "Código",
                TextAlignment = TextAlignment.TopLeft,
                WidthF = columnsSizes[0]
            };
            xrTableCellHeaderCode.StylePriority.UseTextAlignment = false;

            // 
            // xrTableCellHeaderDescription
            // 
            XRTableCell xrTableCellHeaderDescription = new XRTableCell()
            {
                Dpi = 254F,
                Name = "xrTableCellHeaderDescription",
                Text = "Descrição",
                TextAlignment = TextAlignment.TopLeft,
                WidthF = columnsSizes[1]
            };
            xrTableCellHeaderDescription.StylePriority.UseTextAlignment = false;

            // 
            // xrTableCellHeaderColor
            // 
            XRTableCell xrTableCellHeaderColor = new XRTableCell()
            {
                Dpi = 254F,
                Name = "xrTableCellHeaderColor",
                Text = "Cor",
                TextAlignment = TextAlignment.TopLeft,
                WidthF = columnsSizes[2]
            };
            xrTableCellHeaderColor.StylePriority.UseTextAlignment = false;

            // 
            // xrTableCellHeaderUnitPrice
            // 
            XRTableCell xrTableCellHeaderUnitPrice = new XRTableCell()
            {
                Dpi = 254F,
                Name = "xrTableCellHeaderUnitPrice",
                Text = "P. Unit",
                TextAlignment = TextAlignment.TopRight,
                WidthF = columnsSizes[4]
            };
            xrTableCellHeaderUnitPrice.StylePriority.UseTextAlignment = false;

            // 
            // xrTableCellHeaderTotalQuantity
            // 
            XRTableCell xrTableCellHeaderTotalQuantity = new XRTableCell()
            {
                Dpi = 254F,
                Name = "xrTableCellHeaderTotalQuantity",
                Padding = new PaddingInfo(0, 10, 0, 0, 254F),
                Text = "#",
                TextAlignment = TextAlignment.TopRight,
                WidthF = columnsSizes[5]
            };
            xrTableCellHeaderTotalQuantity.StylePriority.UsePadding = false;
            xrTableCellHeaderTotalQuantity.StylePriority.UseTextAlignment = false;

            // 
            // xrTableRowHeader
            // 
            XRTableRow xrTableRowHeader = new XRTableRow()
            {
                Borders = BorderSide.Bottom,
                Dpi = 254F,
                Name = "xrTableRowHeader",
                Weight = 1
            };

            xrTableRowHeader.Cells.Add(xrTableCellHeaderCode);
            xrTableRowHeader.Cells.Add(xrTableCellHeaderDescription);
            xrTableRowHeader.Cells.Add(xrTableCellHeaderColor);
            // The generated size cells sit between color and unit price, matching the position of
            // index 3 in columnsSizes and the order used for detail rows.
            xrTableRowHeader.Cells.AddRange(GetSizesCells(allSizes));
            xrTableRowHeader.Cells.Add(xrTableCellHeaderUnitPrice);
            xrTableRowHeader.Cells.Add(xrTableCellHeaderTotalQuantity);

            xrTableRowHeader.StylePriority.UseBorders = false;

            // 
            // xrTableHeader
            // 
            table.AnchorHorizontal = HorizontalAnchorStyles.Both;
            table.Borders = DevExpress.XtraPrinting.BorderSide.None;
            table.Dpi = 254F;
            table.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            table.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            table.Name = "xrTableHeader";
            table.Rows.Add(xrTableRowHeader);

            // The width is the sum of all column sizes (2870). The height 63.5 is one row of 6.35
            // mm.
            table.SizeF = new System.Drawing.SizeF(columnsSizes.Sum(), 63.5F);
            table.StylePriority.UseBorders = false;
            table.StylePriority.UseFont = false;

            #endregion

            table.EndInit();

            return table;
        }

        /// <summary>
        /// Creates a table for lines with preconfigured properties.
        /// </summary>
        /// <returns>A table for lines.</returns>
        private XRTable GetDetailTable(string[] allSizes, IEnumerable<ReportBillingPurchaseOrderResumeProductsDetail> lines)
        {
            XRTable table = new XRTable();

            #region Table values

            // 
            // tableLines
            // 
            table.AnchorHorizontal = HorizontalAnchorStyles.Both;
            table.Dpi = 254F;
            table.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            table.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            table.Name = "tableLines";
            table.SizeF = new System.Drawing.SizeF(columnsSizes.Sum(), 63.5F);
            table.StylePriority.UseBorders = false;
            table.StylePriority.UseFont = false;
            // A silver odd-row style is added to the report stylesheet and assigned to the table,
            // and each call adds another style with this name.
            XRControlStyle xrControlStyleTableRowOdd = new XRControlStyle()
            {
                BackColor = System.Drawing.Color.Silver,
                Name = "xrControlStyleTableRowOdd",
                Padding = new PaddingInfo(0, 0, 0, 0, 254F)
            };
            StyleSheet.Add(xrControlStyleTableRowOdd);
            table.OddStyleName = xrControlStyleTableRowOdd.Name;

            #endregion

            table.BeginInit();

            int idx = 0;

            foreach (var line in lines)
            {
                XRTableRow row = GetTableLinesRow();

                // Rows at positions 0, 2, 4 and so on also get a silver background directly, in
                // addition to the odd-row style set on the table.
                if (idx % 2 == 0)
                {
                    row.BackColor = System.Drawing.Color.Silver;
                }

                row.Cells.Add(GetProductCodeCell(line.ProductCode));
                row.Cells.Add(GetProductNameCell(line.ProductName));
                row.Cells.Add(GetColorCell(line.Color));
                // Both the line's Sizes and Quantities are semicolon separated and matched by
                // position, so the nth quantity belongs to the nth size.
                row.Cells.AddRange(GetQuantitiesCells(allSizes, line.Sizes.Split(';'), line.Quantities.Split(';')));
                row.Cells.Add(GetUnitPriceCell(line.UnitPrice));
                row.Cells.Add(GetQuantityCell(line.TotalQuantity));

                table.Rows.Add(row);

                idx++;
            }

            table.EndInit();

            return table;
        }

        /// <summary>
        /// The layout is loaded from the embedded layout resource named here, and each field is
        /// looked up by the control name stored in that layout. Renaming a field's string breaks
        /// the binding. The object data source is pointed at ReportPurchaseOrderResumeHeader so
        /// bindings in the layout resolve against that type.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraReports.ReportInitializer initializer = new DevExpress.XtraReports.ReportInitializer(this, "EvneZo.Reports.Definitions.PurchaseOrderResumeProductsLandscapeReportA4.vsrepx");

            TopMargin = initializer.GetControl<TopMarginBand>("TopMargin");
            BottomMargin = initializer.GetControl<BottomMarginBand>("BottomMargin");
            Detail = initializer.GetControl<DetailBand>("Detail");
            ReportHeader = initializer.GetControl<ReportHeaderBand>("ReportHeader");
            PageFooter = initializer.GetControl<PageFooterBand>("PageFooter");
            PageHeader = initializer.GetControl<PageHeaderBand>("PageHeader");
            xrPictureBox1 = initializer.GetControl<XRPictureBox>("xrPictureBox1");
            xrLabel1 = initializer.GetControl<XRLabel>("xrLabel1");
            xrLabel3 = initializer.GetControl<XRLabel>("xrLabel3");
            xrLabel6 = initializer.GetControl<XRLabel>("xrLabel6");
            xrLabel2 = initializer.GetControl<XRLabel>("xrLabel2");
            xrLabel4 = initializer.GetControl<XRLabel>("xrLabel4");
            xrPageInfo1 = initializer.GetControl<XRPageInfo>("xrPageInfo1");
            objectDataSource1 = initializer.GetDataSource<DevExpress.DataAccess.ObjectBinding.ObjectDataSource>("objectDataSource1");
            objectDataSource1.DataSource = typeof(ReportPurchaseOrderResumeHeader);
        }
    }
}
