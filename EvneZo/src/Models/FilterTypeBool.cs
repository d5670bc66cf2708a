/*
 * Equal and NotEqual for boolean filters. Their values 0 and 1 differ from FilterType's 4 and 5,
 * so casting between the enums mismatches.
 */
using EvneZo.Attributtes;
using EvneZo.Resources.Strings;
using System.ComponentModel;

namespace EvneZo.Models
{
    [TypeConverter(typeof(EvneZo.Converters.EnumDescriptionTypeConverter))]
    public enum FilterTypeBool
    {
        [LocalizedDescription(nameof(AppResources.Equal), typeof(AppResources))]
        Equal = 0,
        [LocalizedDescription(nameof(AppResources.NotEqual), typeof(AppResources))]
        NotEqual = 1,
    }
}
