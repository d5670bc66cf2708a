/*
 * Comparison operators for filters, numbered 0 to 5. The TypeConverter attribute routes conversion
 * through EnumDescriptionTypeConverter. Each member carries a LocalizedDescription naming an
 * AppResources entry, so each member's text can come from resource strings rather than from member
 * names.
 */
using EvneZo.Attributtes;
using EvneZo.Resources.Strings;
using System.ComponentModel;

namespace EvneZo.Models
{
    [TypeConverter(typeof(EvneZo.Converters.EnumDescriptionTypeConverter))]
    public enum FilterType
    {
        [LocalizedDescription(nameof(AppResources.LessThan), typeof(AppResources))]
        LessThan = 0,
        [LocalizedDescription(nameof(AppResources.LessOrEqualThan), typeof(AppResources))]
        LessOrEqualThan = 1,
        [LocalizedDescription(nameof(AppResources.GreaterThan), typeof(AppResources))]
        GreaterThan = 2,
        [LocalizedDescription(nameof(AppResources.GreaterOrEqualThan), typeof(AppResources))]
        GreaterOrEqualThan = 3,
        [LocalizedDescription(nameof(AppResources.Equal), typeof(AppResources))]
        Equal = 4,
        [LocalizedDescription(nameof(AppResources.NotEqual), typeof(AppResources))]
        NotEqual = 5,
    }
}
