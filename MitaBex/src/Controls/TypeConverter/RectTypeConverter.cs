/*
 * Converts a rectangle type T to and from "X, Y, Width, Height" text, and lets a property grid
 * rebuild T from its four edited fields. Both ways in end in Create, which builds a default T by
 * reflection and sets each named property after converting the given value to that property's type
 * with the invariant culture. ConvertTo reads the same four properties in Names order, and
 * GetProperties sorts the grid's child rows into that order too.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace MitaBex.Controls.TypeConverter
{
    /// <summary>
    /// Property-grid converter for a rectangle struct T with X, Y, Width and Height: shown as
    /// "X, Y, Width, Height", editable as that text or through its four fields.
    /// </summary>
    public class RectTypeConverter_<T> : ExpandableObjectConverter
    {
        /// <summary>
        /// The one order used by the text form, the grid rows and Create; each name must be a
        /// public settable property of T.
        /// </summary>
        static readonly string[] Names = { "X", "Y", "Width", "Height" };

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) =>
            sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) =>
            destinationType == typeof(string) || base.CanConvertTo(context, destinationType);

        static object Create(Func<string, object> value_of)
        {
            // For a struct T this is a boxed default; SetValue changes that box, and the box is
            // what gets returned, so the values are kept.
            object rect = Activator.CreateInstance(typeof(T));
            foreach (var name in Names)
            {
                var p = typeof(T).GetProperty(name);
                // Convert.ChangeType parses text with the invariant culture, so decimals need a
                // dot, e.g. "1.5" and not "1,5".
                p.SetValue(rect, Convert.ChangeType(value_of(name), p.PropertyType, CultureInfo.InvariantCulture));
            }
            return rect;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string s)
            {
                // Example: "10, 20, 30, 40" gives four trimmed parts. "10, 20, 30" or a trailing
                // comma changes the count and throws before anything is parsed.
                var parts = s.Split(',').Select(x => x.Trim()).ToArray();
                if (parts.Length != Names.Length) throw new FormatException("Expected \"X, Y, Width, Height\"");
                // The position of the name in Names picks the part, e.g. "Width" reads parts[2].
                return Create(name => parts[Array.IndexOf(Names, name)]);
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is T)
                return string.Join(", ", Names.Select(n => Convert.ToString(typeof(T).GetProperty(n).GetValue(value), CultureInfo.InvariantCulture)));
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) => true;

        /// <summary>
        /// propertyValues is keyed by the property names that GetProperties returned, so it holds
        /// the four Names.
        /// </summary>
        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues) =>
            Create(name => propertyValues[name]);

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) =>
            TypeDescriptor.GetProperties(typeof(T), attributes).Sort(Names);
    }
}
