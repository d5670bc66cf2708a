/*
 * Holds the filter criteria for a product grid. Each value property is paired with a filter-type
 * property that says how to compare it. Every setter goes through SetProperty, so bound filter
 * controls see changes. The values are nullable, so a criterion can be left unset. The string and
 * price comparisons start at Equal. IsActiveFilter and VatIdFilter start at the default value of
 * FilterTypeBool.
 */
using EvneZo.MVVM;

namespace EvneZo.Models
{
    public sealed class FilterDataGridProduct : NotifyPropertyChanged
    {
        /// <summary>
        /// These nullable backing values stay null until a criterion is entered.
        /// </summary>
        private bool? isActive;
        private string name;
        private string code;
        private string barcode;
        private string posName;
        private decimal? unitPrice;
        private decimal? purchasePrice;
        private int? vatid;
        /// <summary>
        /// isActiveFilter has no initializer, so it holds FilterTypeBool's default value.
        /// </summary>
        private FilterTypeBool isActiveFilter;
        /// <summary>
        /// Each string comparison starts at FilterTypeString.Equal.
        /// </summary>
        private FilterTypeString nameFilter = FilterTypeString.Equal;
        private FilterTypeString codeFilter = FilterTypeString.Equal;
        private FilterTypeString barcodeFilter = FilterTypeString.Equal;
        private FilterTypeString posNameFilter = FilterTypeString.Equal;
        /// <summary>
        /// The two price comparisons use FilterType and start at Equal.
        /// </summary>
        private FilterType unitPriceFilter = FilterType.Equal;
        private FilterType purchasePriceFilter = FilterType.Equal;
        /// <summary>
        /// vatidFilter has no initializer, like isActiveFilter, and uses the same FilterTypeBool
        /// kind.
        /// </summary>
        private FilterTypeBool vatidFilter;

        public bool? IsActive { get => isActive; set => SetProperty(ref isActive, value); }
        public string Name { get => name; set => SetProperty(ref name, value); }
        public string Code { get => code; set => SetProperty(ref code, value); }
        public string Barcode { get => barcode; set => SetProperty(ref barcode, value); }
        public string PosName { get => posName; set => SetProperty(ref posName, value); }
        public decimal? UnitPrice { get => unitPrice; set => SetProperty(ref unitPrice, value); } 
        public decimal? PurchasePrice { get => purchasePrice; set => SetProperty(ref purchasePrice, value); }
        /// <summary>
        /// VatId is nullable, so no VAT criterion is set until a value is chosen.
        /// </summary>
        public int? VatId { get => vatid; set => SetProperty(ref vatid, value); }

        /// <summary>
        /// Each property below holds the comparison for the value property of the same name.
        /// </summary>
        public FilterTypeBool IsActiveFilter { get => isActiveFilter; set => SetProperty(ref isActiveFilter, value); }
        public FilterTypeString NameFilter { get => nameFilter; set => SetProperty(ref nameFilter, value); }
        public FilterTypeString CodeFilter { get => codeFilter; set => SetProperty(ref codeFilter, value); }
        public FilterTypeString BarcodeFilter { get => barcodeFilter; set => SetProperty(ref barcodeFilter, value); }
        public FilterTypeString PosNameFilter { get => posNameFilter; set => SetProperty(ref posNameFilter, value); }
        public FilterType UnitPriceFilter { get => unitPriceFilter; set => SetProperty(ref unitPriceFilter, value); }
        public FilterType PurchasePriceFilter { get => purchasePriceFilter; set => SetProperty(ref purchasePriceFilter, value); }
        public FilterTypeBool VatIdFilter { get => vatidFilter; set => SetProperty(ref vatidFilter, value); }
    }



}
