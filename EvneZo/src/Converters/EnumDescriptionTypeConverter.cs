using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace EvneZo.Converters
{
    /// <summary>
    /// Shows an enum value as the Description of its member (e.g. a LocalizedDescriptionAttribute,
    /// read in the current UI culture); a member without one shows its name.
    /// </summary>
    public sealed class EnumDescriptionTypeConverter : EnumConverter
    {
        public EnumDescriptionTypeConverter(Type type) : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null)
            {
                FieldInfo field = value.GetType().GetField(value.ToString());
                if (field != null)
                {
                    var description = field.GetCustomAttribute<DescriptionAttribute>();
                    return description == null || string.IsNullOrEmpty(description.Description) ? value.ToString() : description.Description;
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
