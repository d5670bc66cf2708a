/*
 * Text match operators for string filters, described through resources the same way as FilterType.
 * Here Equal is 3 and NotEqual is 4, unlike in the other filter enums, so each enum's numbers hold
 * only for that enum.
 */
using EvneZo.Attributtes;
using EvneZo.Resources.Strings;
using System;
using System.ComponentModel;
using System.Linq;

namespace EvneZo.Models
{
    [TypeConverter(typeof(EvneZo.Converters.EnumDescriptionTypeConverter))]
    public enum FilterTypeString
    {
        [LocalizedDescription(nameof(AppResources.StartWidth), typeof(AppResources))]
        StartWidth = 0,
        [LocalizedDescription(nameof(AppResources.EndWidth), typeof(AppResources))]
        EndWidth = 1,
        [LocalizedDescription(nameof(AppResources.Contains), typeof(AppResources))]
        Contains = 2,
        [LocalizedDescription(nameof(AppResources.Equal), typeof(AppResources))]
        Equal = 3,
        [LocalizedDescription(nameof(AppResources.NotEqual), typeof(AppResources))]
        NotEqual = 4,
    }
}
