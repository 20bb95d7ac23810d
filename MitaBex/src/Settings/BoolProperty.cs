/*
 * Lets a property grid edit typed setting objects as text. The generic converter turns a typed
 * setting into its string form for display, and on edit it parses the entered string into the
 * setting's existing object. BoolProperty binds to this converter through its TypeConverter
 * attribute.
 */
using System;
using System.ComponentModel;


namespace MitaBex.Settings
{
    public class PropertyConverter_<T>: TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string)) 
                return true;

            return base.CanConvertFrom(context, sourceType);
        }        

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {                
                // The edited object is fetched from the owning instance rather than created, so
                // the parsed value lands on the existing setting and its other metadata stays as
                // it was.
                Property_<T> prop = context.PropertyDescriptor.GetValue(context.Instance) as Property_<T>;

                string str = value as string;

                // Parsing follows the runtime Type, not T. For a type outside these five the value
                // is left untouched, and malformed text such as "yes" for a bool makes Parse
                // throw.
                if (prop.Type == typeof(bool))
                    prop.Value = bool.Parse(str);
                else if (prop.Type == typeof(int))
                    prop.Value = int.Parse(str);
                else if (prop.Type == typeof(float))
                    prop.Value = float.Parse(str);
                else if (prop.Type == typeof(double))
                    prop.Value = double.Parse(str);
                else if (prop.Type == typeof(string))
                    prop.Value = str;


                return prop;
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            var prop = value as Property_<T>;

            object o = null;
            // Only a string target is handled here; any other target, or a ToString result of
            // null, falls through to the base converter.
            if (prop != null && destinationType == typeof(string))
            {
                o = prop.ToString();
            }

            return o ?? base.ConvertTo(context, culture, value, destinationType);
        }
    }
    
    [TypeConverter(typeof(PropertyConverter_<bool>))]
	public class BoolProperty: Property_<bool>
	{
		public BoolProperty(string name, Type editor_type = null, bool default_value = false, string disp_name = "", string desc = "", string category = "", bool browsable = true, bool read_only = false) :
			base(name, editor_type, default_value, disp_name, desc, category, browsable, read_only)
		{

		}

		/// <summary>
		/// Overload without an editor type, which forwards null for it.
		/// </summary>
		public BoolProperty(string name, bool default_value = false, string disp_name = "", string desc = "", string category = "", bool browsable = true, bool read_only = false) :
			this(name, null, default_value, disp_name, desc, category, browsable, read_only)
		{

		}
	}
}
