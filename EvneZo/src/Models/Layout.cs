/*
 * Describes a screen layout: grid column and row definition strings for the main area, categories
 * and subcategories, cell counts for each grid, and a LayoutPosition for each screen region. The
 * class is partial because the CommunityToolkit source generator turns the four
 * [ObservableProperty] fields into public properties (CategoryActionColumns, CategoryActionRows,
 * SubCategoryActionColumns, SubCategoryActionRows). Those generated properties raise
 * PropertyChanging and PropertyChanged through ObservableObject. Every other member is a plain
 * auto-property, so changing it sends no notification.
 */
using System.ComponentModel.DataAnnotations;
using EvneZo.MVVM;

namespace EvneZo.Models
{
    public sealed partial class Layout : CommunityToolkit.Mvvm.ComponentModel.ObservableObject
    {
        /// <summary>
        /// This is assigned as a whole object, and the class does not watch it for changes.
        /// </summary>
        public LayoutInfo LayoutInfo { get; set; }

        /// <summary>
        /// These definitions are kept as strings, unlike the integer counts below, and nothing in
        /// this class parses them or checks them against those counts.
        /// </summary>
        public string ColumnDefinitions { get; set; }

        public string RowDefinitions { get; set; }

        public string CategoryColumnDefinitions { get; set; }

        public string CategoryRowDefinitions { get; set; }

        public string SubCategoryColumnDefinitions { get; set; }

        public string SubCategoryRowDefinitions { get; set; }

        /// <summary>
        /// Categories column count.
        /// </summary>
        public int CategoryColumns { get; set; }

        /// <summary>
        /// Categories rows count.
        /// </summary>
        public int CategoryRows { get; set; }

        /// <summary>
        /// SubCategories column count.
        /// </summary>
        public int SubCategoryColumns { get; set; }

        /// <summary>
        /// SubCategories rows count.
        /// </summary>
        public int SubCategoryRows { get; set; }

        /// <summary>
        /// Product categories action buttons column count.
        /// </summary>
        [CommunityToolkit.Mvvm.ComponentModel.ObservableProperty]
        private int categoryActionColumns;

        /// <summary>
        /// Product categories action buttons rows count.
        /// </summary>
        [CommunityToolkit.Mvvm.ComponentModel.ObservableProperty]
        private int categoryActionRows;

        /// <summary>
        /// Product subcategories action buttons columns count.
        /// </summary>
        [CommunityToolkit.Mvvm.ComponentModel.ObservableProperty]
        private int subCategoryActionColumns;

        /// <summary>
        /// Product subcategories action buttons rows count.
        /// </summary>
        [CommunityToolkit.Mvvm.ComponentModel.ObservableProperty]
        private int subCategoryActionRows;

        /// <summary>
        /// There is one LayoutPosition per screen region. These are plain auto-properties, so
        /// replacing one raises no change notification, unlike the generated action-count
        /// properties.
        /// </summary>
        public LayoutPosition CategoriesAreaPosition { get; set; }

        public LayoutPosition SubCategoriesAreaPosition { get; set; }

        public LayoutPosition ScalePosition { get; set; }

        public LayoutPosition CategoriesBeforePosition { get; set; }

        public LayoutPosition CategoriesAfterPosition { get; set; }

        public LayoutPosition CategoriesPosition { get; set; }

        public LayoutPosition SubCategoriesPosition { get; set; }

        public LayoutPosition SubCategoriesAfterPosition { get; set; }

        public LayoutPosition FilterPosition { get; set; }

        public LayoutPosition FavoritesProductsPosition { get; set; }

        public LayoutPosition ProductsPosition { get; set; }

        public LayoutPosition ProductsNavegationPosition { get; set; }

        public LayoutPosition LinesPosition { get; set; }

        public LayoutPosition ActionPosition { get; set; }
    }
}
