/*
 * Builds the grid layouts of the POS selling screen: each Layout carries column and row definition
 * strings plus a LayoutPosition for every screen region. GetLayout reads the device's
 * PosLayoutInfo and LinesFullHeight and forwards to LeftLayout, RightLayout or TopLayout. Each of
 * these has two branches. Without a device it places only categories, products, lines and actions
 * in a small fixed grid; with a device it builds the full grid, sized from device settings. In
 * every branch the maxLinesHeight flag trades lines height against action-bar width, so the two
 * regions never overlap.
 */
namespace EvneZo.Models;

public sealed class Layouts
{
    /// <summary>
    /// Always passes the device, so callers get the full device-sized layouts and never the fixed
    /// fallback grids; localDevice is read at once and must not be null.
    /// </summary>
    public static Layout GetLayout(LocalDevice localDevice)
    {
        // Only LEFT and RIGHT are matched. TOP and any other value, including an undefined enum
        // number, fall to TopLayout, which is also the LocalDevice.PosLayoutInfo default.
        return localDevice.PosLayoutInfo switch
        {
            LayoutInfo.LEFT => Layouts.LeftLayout(localDevice.LinesFullHeight, localDevice),
            LayoutInfo.RIGHT => Layouts.RightLayout(localDevice.LinesFullHeight, localDevice),
            _ => Layouts.TopLayout(localDevice.LinesFullHeight, localDevice),
        };
    }
    /// <summary>
    /// Categories sit at the left, products in the middle and lines at the right edge.
    /// maxLinesHeight makes the lines column run down to the bottom row; localDevice, when given,
    /// supplies widths and category counts.
    /// </summary>
    public static Layout LeftLayout(bool maxLinesHeight, LocalDevice? localDevice = null)
    {
        // A null device selects the fixed fallback grid. It sets only LayoutInfo, the two
        // definition strings and four positions; every other Layout member keeps the value Layout
        // gives it on construction.
        if (localDevice is null)
        {
            // Three columns 80,*,100 and rows *,50. With maxLinesHeight true, the lines take
            // column 2 across both rows and the action bar in row 1 spans only columns 0 to 1.
            // With false, the lines stop at row 0 and the action bar spans all three columns.
            // Changing one span without the other makes the regions overlap or leaves an empty
            // cell.
            return new Layout
            {
                LayoutInfo = LayoutInfo.LEFT,

                ColumnDefinitions = "80,*,100",
                RowDefinitions = "*,50",

                CategoriesAreaPosition = new LayoutPosition
                {
                    Column = 0,
                    Row = 0,
                    ColumnSpan = 1,
                    RowSpan = 1
                },

                ProductsPosition = new LayoutPosition
                {
                    Column = 1,
                    Row = 0,
                    ColumnSpan = 1,
                    RowSpan = 1
                },

                LinesPosition = new LayoutPosition
                {
                    Column = 2,
                    Row = 0,
                    ColumnSpan = 1,
                    RowSpan = maxLinesHeight ? 2 : 1
                },

                ActionPosition = new LayoutPosition
                {
                    Column = 0,
                    Row = 1,
                    ColumnSpan = maxLinesHeight ? 2 : 3,
                    RowSpan = 1
                }
            };
        }

        // With CategoryItemWidth 90 and PosLinesWidth 350 the columns read "90,Auto,*,350". Across
        // rows 0 to 5, scale (row 0) and filter (row 1) span columns 0 to 2. The categories area
        // (column 0) and the subcategories area (column 1) cover rows 2 to 4, beside favorites,
        // products and navigation in column 2; the action bar takes row 5. Categories stack
        // vertically: CategoryColumns is 1 and NumColumnsCategoriesPOS becomes CategoryRows, so 4
        // gives four rows. The inner Before/Categories/After positions use rows 0 to 2, matching
        // the three CategoryRowDefinitions entries.
        return new Layout
        {
            LayoutInfo = LayoutInfo.LEFT,

            CategoryColumnDefinitions = string.Empty,
            CategoryRowDefinitions = "Auto,*,Auto",

            SubCategoryColumnDefinitions = string.Empty,
            SubCategoryRowDefinitions = "*,Auto",
            CategoryColumns = 1,
            CategoryRows = localDevice.NumColumnsCategoriesPOS,
            SubCategoryColumns = 1,
            SubCategoryRows = localDevice.NumColumnsSubCategoriesPOS,

            ColumnDefinitions = $"{localDevice.CategoryItemWidth},Auto,*,{localDevice.PosLinesWidth}",
            RowDefinitions = "Auto,Auto,Auto,*,Auto,65",

            ScalePosition = new LayoutPosition
            {
                Column = 0,
                Row = 0,
                ColumnSpan = 3,
                RowSpan = 1
            },

            CategoriesAreaPosition = new LayoutPosition
            {
                Column = 0,
                Row = 2,
                ColumnSpan = 1,
                RowSpan = 3
            },

            CategoriesBeforePosition = new LayoutPosition
            {
                Column = 0,
                Row = 0,
                ColumnSpan = 1,
                RowSpan = 1
            },

            CategoriesPosition = new LayoutPosition
            {
                Column = 0,
                Row = 1,
                ColumnSpan = 1,
                RowSpan = 1
            },

            CategoriesAfterPosition = new LayoutPosition
            {
                Column = 0,
                Row = 2,
                ColumnSpan = 1,
                RowSpan = 1
            },

            SubCategoriesAreaPosition = new LayoutPosition
            {
                Column = 1,
                Row = 2,
                ColumnSpan = 1,
                RowSpan = 3
            },

            SubCategoriesPosition = new LayoutPosition
            {
                Column = 0,
                Row = 0,
                ColumnSpan = 1,
                RowSpan = 1
            },

            SubCategoriesAfterPosition = new LayoutPosition
            {
                Column = 0,
                Row = 1,
                ColumnSpan = 1,
                RowSpan = 1
            },

            FilterPosition = new LayoutPosition
            {
                Column = 0,
                Row = 1,
                ColumnSpan = 3,
                RowSpan = 1
            },

            FavoritesProductsPosition = new LayoutPosition
            {
                Column = 2,
                Row = 2,
                ColumnSpan = 1,
                RowSpan = 1
            },

            ProductsPosition = new LayoutPosition
            {
                Column = 2,
                Row = 3,
                ColumnSpan = 1,
                RowSpan = 1
            },

            ProductsNavegationPosition = new LayoutPosition
            {
                Column = 2,
                Row = 4,
                ColumnSpan = 1,
                RowSpan = 1
            },

            LinesPosition = new LayoutPosition
            {
                Column = 3,
                Row = 0,
                ColumnSpan = 1,
                RowSpan = maxLinesHeight ? 6 : 5
            },

            ActionPosition = new LayoutPosition
            {
                Column = 0,
                Row = 5,
                ColumnSpan = maxLinesHeight ? 3 : 4,
                RowSpan = 1
            }
        };
    }

    /// <summary>
    /// Mirrors LeftLayout in the first three columns, with products on the left and categories next
    /// to the lines. The lines column stays last in both branches and follows the same
    /// maxLinesHeight rule.
    /// </summary>
    public static Layout RightLayout(bool maxLinesHeight, LocalDevice? localDevice = null)
    {
        // Fallback grid "*,80,100": products in column 0, categories in column 1 and lines in
        // column 2. The lines and action spans are chosen exactly as in the left fallback.
        if (localDevice is null)
        {
            return new Layout
            {
                LayoutInfo = LayoutInfo.RIGHT,

                ColumnDefinitions = "*,80,100",
                RowDefinitions = "*,50",

                CategoriesAreaPosition = new LayoutPosition
                {
                    Column = 1,
                    Row = 0,
                    ColumnSpan = 1,
                    RowSpan = 1
                },

                ProductsPosition = new LayoutPosition
                {
                    Column = 0,
                    Row = 0,
                    ColumnSpan = 1,
                    RowSpan = 1
                },

                LinesPosition = new LayoutPosition
                {
                    Column = 2,
                    Row = 0,
                    ColumnSpan = 1,
                    RowSpan = maxLinesHeight ? 2 : 1
                },

                ActionPosition = new LayoutPosition
                {
                    Column = 0,
                    Row = 1,
                    ColumnSpan = maxLinesHeight ? 2 : 3,
                    RowSpan = 1
                }
            };
        }

        // Columns become "*,Auto,{CategoryItemWidth},{PosLinesWidth}", for example
        // "*,Auto,90,350". Favorites, products and navigation take the stretching column 0,
        // subcategories take column 1 and categories take column 2, the reverse of the left order.
        // Rows, scale, filter, the inner category and subcategory positions and the lines and
        // action spans match LeftLayout.
        return new Layout
        {
            LayoutInfo = LayoutInfo.RIGHT,

            CategoryColumnDefinitions = string.Empty,
            CategoryRowDefinitions = "Auto,*,Auto",

            SubCategoryColumnDefinitions = string.Empty,
            SubCategoryRowDefinitions = "*,Auto",
            CategoryColumns = 1,
            CategoryRows = localDevice.NumColumnsCategoriesPOS,
            SubCategoryColumns = 1,
            SubCategoryRows = localDevice.NumColumnsSubCategoriesPOS,

            ColumnDefinitions = $"*,Auto,{localDevice.CategoryItemWidth},{localDevice.PosLinesWidth}",
            RowDefinitions = "Auto,Auto,Auto,*,Auto,65",

            ScalePosition = new LayoutPosition
            {
                Column = 0,
                Row = 0,
                ColumnSpan = 3,
                RowSpan = 1
            },

            CategoriesAreaPosition = new LayoutPosition
            {
                Column = 2,
                Row = 2,
                ColumnSpan = 1,
                RowSpan = 3
            },

            CategoriesBeforePosition = new LayoutPosition
            {
                Column = 0,
                Row = 0,
                ColumnSpan = 1,
                RowSpan = 1
            },

            CategoriesPosition = new LayoutPosition
            {
                Column = 0,
                Row = 1,
                ColumnSpan = 1,
                RowSpan = 1
            },

            CategoriesAfterPosition = new LayoutPosition
            {
                Column = 0,
                Row = 2,
                ColumnSpan = 1,
                RowSpan = 1
            },

            SubCategoriesAreaPosition = new LayoutPosition
            {
                Column = 1,
                Row = 2,
                ColumnSpan = 1,
                RowSpan = 3
            },

            SubCategoriesPosition = new LayoutPosition
            {
                Column = 0,
                Row = 0,
                ColumnSpan = 1,
                RowSpan = 1
            },

            SubCategoriesAfterPosition = new LayoutPosition
            {
                Column = 0,
                Row = 1,
                ColumnSpan = 1,
                RowSpan = 1
            },

            FilterPosition = new LayoutPosition
            {
                Column = 0,
                Row = 1,
                ColumnSpan = 3,
                RowSpan = 1
            },

            FavoritesProductsPosition = new LayoutPosition
            {
                Column = 0,
                Row = 2,
                ColumnSpan = 1,
                RowSpan = 1
            },

            ProductsPosition = new LayoutPosition
            {
                Column = 0,
                Row = 3,
                ColumnSpan = 1,
                RowSpan = 1
            },

            ProductsNavegationPosition = new LayoutPosition
            {
                Column = 0,
                Row = 4,
                ColumnSpan = 1,
                RowSpan = 1
            },

            LinesPosition = new LayoutPosition
            {
                Column = 3,
                Row = 0,
                ColumnSpan = 1,
                RowSpan = maxLinesHeight ? 6 : 5
            },

            ActionPosition = new LayoutPosition
            {
                Column = 0,
                Row = 5,
                ColumnSpan = maxLinesHeight ? 3 : 4,
                RowSpan = 1
            }
        };
    }

    /// <summary>
    /// Categories run as a horizontal strip above the products, with lines in a right-hand column.
    /// </summary>
    public static Layout TopLayout(bool maxLinesHeight, LocalDevice? localDevice = null)
    {
        if (localDevice is null)
        {
            // Two columns *,100 and three rows 80,*,50: categories in row 0, products in row 1 and
            // actions in row 2. With maxLinesHeight the lines span all three rows and the action
            // bar keeps only column 0. Otherwise the lines cover rows 0 to 1 and the action bar
            // spans both columns.
            return new Layout
            {
                LayoutInfo = LayoutInfo.TOP,

                ColumnDefinitions = "*,100",
                RowDefinitions = "80,*,50",

                CategoriesAreaPosition = new LayoutPosition
                {
                    Column = 0,
                    Row = 0,
                    ColumnSpan = 1,
                    RowSpan = 1
                },

                ProductsPosition = new LayoutPosition
                {
                    Column = 0,
                    Row = 1,
                    ColumnSpan = 1,
                    RowSpan = 1
                },

                LinesPosition = new LayoutPosition
                {
                    Column = 1,
                    Row = 0,
                    ColumnSpan = 1,
                    RowSpan = maxLinesHeight ? 3 : 2
                },

                ActionPosition = new LayoutPosition
                {
                    Column = 0,
                    Row = 2,
                    ColumnSpan = maxLinesHeight ? 1 : 2,
                    RowSpan = 1
                }
            };
        }

        // The category strip is horizontal. NumColumnsCategoriesPOS and NumColumnsSubCategoriesPOS
        // become column counts and the row counts are 1, the opposite of the side layouts; only
        // the column-definition strings are filled. With CategoryItemHeight 80 there are eight
        // rows, 0 to 7: scale, categories area, subcategories area, filter, favorites, products
        // (the stretching row), navigation and actions. With PosLinesWidth 350 the columns read
        // "*,350". Lines in column 1 span eight or seven rows, and the action bar spans one or two
        // columns to match.
        return new Layout
        {
            LayoutInfo = LayoutInfo.TOP,

            CategoryColumns = localDevice.NumColumnsCategoriesPOS,
            CategoryRows = 1,
            SubCategoryColumns = localDevice.NumColumnsSubCategoriesPOS,
            SubCategoryRows = 1,

            CategoryColumnDefinitions = "Auto,*,Auto",
            CategoryRowDefinitions = string.Empty,

            SubCategoryColumnDefinitions = "*,Auto",
            SubCategoryRowDefinitions = string.Empty,

            ColumnDefinitions = $"*,{localDevice.PosLinesWidth}",
            RowDefinitions = $"Auto,{localDevice.CategoryItemHeight},Auto,Auto,Auto,*,Auto,65",

            ScalePosition = new LayoutPosition
            {
                Column = 0,
                Row = 0,
                ColumnSpan = 1,
                RowSpan = 1
            },

            CategoriesAreaPosition = new LayoutPosition
            {
                Column = 0,
                Row = 1,
                ColumnSpan = 1,
                RowSpan = 1
            },

            CategoriesBeforePosition = new LayoutPosition
            {
                Column = 0,
                Row = 0,
                ColumnSpan = 1,
                RowSpan = 1
            },

            CategoriesPosition = new LayoutPosition
            {
                Column = 1,
                Row = 0,
                ColumnSpan = 1,
                RowSpan = 1
            },

            CategoriesAfterPosition = new LayoutPosition
            {
                Column = 2,
                Row = 1,
                ColumnSpan = 1,
                RowSpan = 1
            },

            SubCategoriesAreaPosition = new LayoutPosition
            {
                Column = 0,
                Row = 2,
                ColumnSpan = 1,
                RowSpan = 1
            },

            SubCategoriesPosition = new LayoutPosition
            {
                Column = 0,
                Row = 0,
                ColumnSpan = 1,
                RowSpan = 1
            },

            SubCategoriesAfterPosition = new LayoutPosition
            {
                Column = 1,
                Row = 0,
                ColumnSpan = 1,
                RowSpan = 1
            },

            FilterPosition = new LayoutPosition
            {
                Column = 0,
                Row = 3,
                ColumnSpan = 1,
                RowSpan = 1
            },

            FavoritesProductsPosition = new LayoutPosition
            {
                Column = 0,
                Row = 4,
                ColumnSpan = 1,
                RowSpan = 1
            },

            ProductsPosition = new LayoutPosition
            {
                Column = 0,
                Row = 5,
                ColumnSpan = 1,
                RowSpan = 1
            },

            ProductsNavegationPosition = new LayoutPosition
            {
                Column = 0,
                Row = 6,
                ColumnSpan = 1,
                RowSpan = 1
            },

            LinesPosition = new LayoutPosition
            {
                Column = 1,
                Row = 0,
                ColumnSpan = 1,
                RowSpan = maxLinesHeight ? 8 : 7
            },

            ActionPosition = new LayoutPosition
            {
                Column = 0,
                Row = 7,
                ColumnSpan = maxLinesHeight ? 1 : 2,
                RowSpan = 1
            }
        };
    }
}
