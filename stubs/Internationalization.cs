// Small replacement for the outside library ValteMex.Internationalization: an enum member's label.
using System;
using System.ComponentModel;
using System.Reflection;

namespace ValteMex.Internationalization.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Gets the text of the member's Description attribute, or null when it has none.
        /// </summary>
        public static string LocalizedLabel(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var description = field == null ? null : field.GetCustomAttribute<DescriptionAttribute>();
            return description == null ? null : description.Description;
        }
    }
}
