/*
 * Holds the customer grid's filter values and their comparison modes, each property going through
 * SetProperty so a bound view is notified when it changes. Values and modes are separate
 * properties, and a value such as Name pairs with NameFilter, which says how it is compared. Text
 * and numeric modes start at Equal, the two bool modes start at their enum's zero value, and every
 * value starts null or false.
 */
using EvneZo.MVVM;

namespace EvneZo.Models
{
    /// <summary>
    /// Filter values for the customer grid, each with its own comparison mode; a null or blank
    /// value adds no condition. OrderNumberAsInt sorts Number numerically.
    /// </summary>
    public sealed class FilterDataGridCustomer : NotifyPropertyChanged
    {
        /// <summary>
        /// Nullable so that "not set" stays distinct from false or zero: a false IsActive is a real
        /// condition, a null one is not.
        /// </summary>
        private bool? isActive;
        private bool? isFavorite;
        private string name;
        private string taxRegistrationNumber;
        private string number;
        private string email;
        private string mobilePhone;
        private string telephone;
        private decimal? maxCurrentAccount;
        private decimal? discountPercent;
        /// <summary>
        /// A sort option, not a filter value, so it has no matching mode field and is not nullable.
        /// </summary>
        private bool orderNumberAsInt;
        /// <summary>
        /// No initializer, so both bool modes start at the zero value of FilterTypeBool, unlike the
        /// other modes below.
        /// </summary>
        private FilterTypeBool isActiveFilter;
        private FilterTypeBool isFavoriteFilter;
        /// <summary>
        /// Text modes start at FilterTypeString.Equal; the numeric modes below use the separate
        /// FilterType enum, also starting at Equal.
        /// </summary>
        private FilterTypeString nameFilter = FilterTypeString.Equal;
        private FilterTypeString taxRegistrationNumberFilter = FilterTypeString.Equal;
        private FilterTypeString numberFilter = FilterTypeString.Equal;
        private FilterTypeString emailFilter = FilterTypeString.Equal;
        private FilterTypeString mobilePhoneFilter = FilterTypeString.Equal;
        private FilterTypeString telephoneFilter = FilterTypeString.Equal;
        private FilterType maxCurrentAccountFilter = FilterType.Equal;
        private FilterType discountPercentFilter = FilterType.Equal;

        /// <summary>
        /// Every property assigns through SetProperty; setting a backing field directly would
        /// change the filter without notifying the view.
        /// </summary>
        public bool? IsActive { get => isActive; set => SetProperty(ref isActive, value); }
        public bool? IsFavorite { get => isFavorite; set => SetProperty(ref isFavorite, value); }
        public string Name { get => name; set => SetProperty(ref name, value); }
        public string TaxRegistrationNumber { get => taxRegistrationNumber; set => SetProperty(ref taxRegistrationNumber, value); }
        public string Number { get => number; set => SetProperty(ref number, value); }
        public string Email { get => email; set => SetProperty(ref email, value); }
        public string MobilePhone { get => mobilePhone; set => SetProperty(ref mobilePhone, value); }
        public string Telephone { get => telephone; set => SetProperty(ref telephone, value); }
        public decimal? MaxCurrentAccount { get => maxCurrentAccount; set => SetProperty(ref maxCurrentAccount, value); }
        public decimal? DiscountPercent { get => discountPercent; set => SetProperty(ref discountPercent, value); }
        public bool OrderNumberAsInt { get => orderNumberAsInt; set => SetProperty(ref orderNumberAsInt, value); }

        public FilterTypeBool IsActiveFilter { get => isActiveFilter; set => SetProperty(ref isActiveFilter, value); }
        public FilterTypeBool IsFavoriteFilter { get => isFavoriteFilter; set => SetProperty(ref isFavoriteFilter, value); }
        public FilterTypeString NameFilter { get => nameFilter; set => SetProperty(ref nameFilter, value); }
        public FilterTypeString TaxRegistrationNumberFilter { get => taxRegistrationNumberFilter; set => SetProperty(ref taxRegistrationNumberFilter, value); }
        public FilterTypeString NumberFilter { get => numberFilter; set => SetProperty(ref numberFilter, value); }
        public FilterTypeString EmailFilter { get => emailFilter; set => SetProperty(ref emailFilter, value); }
        public FilterTypeString MobilePhoneFilter { get => mobilePhoneFilter; set => SetProperty(ref mobilePhoneFilter, value); }
        public FilterTypeString TelephoneFilter { get => telephoneFilter; set => SetProperty(ref telephoneFilter, value); }
        /// <summary>
        /// MaxCurrentAccount and DiscountPercent take FilterType rather than FilterTypeString
        /// because their values are decimals.
        /// </summary>
        public FilterType MaxCurrentAccountFilter { get => maxCurrentAccountFilter; set => SetProperty(ref maxCurrentAccountFilter, value); }
        public FilterType DiscountPercentFilter { get => discountPercentFilter; set => SetProperty(ref discountPercentFilter, value); }
    }
}
