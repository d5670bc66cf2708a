/*
 * Holds the supplier grid's filter values, each paired with a mode property, and raises change
 * notifications through SetProperty when one is set. It carries the same kind of filters as the
 * customer grid, limited to active state, name, tax number and number.
 */
using EvneZo.MVVM;

namespace EvneZo.Models
{
    /// <summary>
    /// Filter values for the supplier grid, each with its own comparison mode; a null or blank
    /// value adds no condition.
    /// </summary>
    public sealed class FilterDataGridSupplier : NotifyPropertyChanged
    {
        private bool? isActive;
        private string name;
        private string taxRegistrationNumber;
        private string number;
        /// <summary>
        /// IsActiveFilter has no initializer and starts at the zero value of FilterTypeBool; the
        /// three text modes start at Equal.
        /// </summary>
        private FilterTypeBool isActiveFilter;
        private FilterTypeString nameFilter = FilterTypeString.Equal;
        private FilterTypeString taxRegistrationNumberFilter = FilterTypeString.Equal;
        private FilterTypeString numberFilter = FilterTypeString.Equal;

        /// <summary>
        /// There is no sort option here, unlike the customer filter's OrderNumberAsInt.
        /// </summary>
        public bool? IsActive { get => isActive; set => SetProperty(ref isActive, value); }
        public string Name { get => name; set => SetProperty(ref name, value); }
        public string TaxRegistrationNumber { get => taxRegistrationNumber; set => SetProperty(ref taxRegistrationNumber, value); }
        public string Number { get => number; set => SetProperty(ref number, value); }

        public FilterTypeBool IsActiveFilter { get => isActiveFilter; set => SetProperty(ref isActiveFilter, value); }
        public FilterTypeString NameFilter { get => nameFilter; set => SetProperty(ref nameFilter, value); }
        public FilterTypeString TaxRegistrationNumberFilter { get => taxRegistrationNumberFilter; set => SetProperty(ref taxRegistrationNumberFilter, value); }
        public FilterTypeString NumberFilter { get => numberFilter; set => SetProperty(ref numberFilter, value); }
    }
}
