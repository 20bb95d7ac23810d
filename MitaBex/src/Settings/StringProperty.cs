/*
 * Declares the string-valued setting, whose default is null, and binds it to the generic
 * converter, which assigns edited text unchanged. The shorter constructor forwards to the full one
 * with no editor type.
 */
using System;
using System.ComponentModel;

namespace MitaBex.Settings
{
	[TypeConverter(typeof(PropertyConverter_<string>))]
	public class StringProperty: Property_<string>
	{
		public StringProperty(string name, Type editor_type = null, string default_value = null, string disp_name = "", string desc = "", string category = "", bool browsable = true, bool read_only = false) :
			base(name, editor_type, default_value, disp_name, desc, category, browsable, read_only)
		{

		}

		public StringProperty(string name, string default_value = null, string disp_name = "", string desc = "", string category = "", bool browsable = true, bool read_only = false) :
			this(name, null, default_value, disp_name, desc, category, browsable, read_only)
		{

		}
	}
}
