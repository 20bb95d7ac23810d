/*
 * Declares the int-valued setting and binds it to the generic converter, so a property grid parses
 * edited text with int.Parse. The shorter constructor forwards to the full one with no editor
 * type.
 */
using System;
using System.ComponentModel;

namespace MitaBex.Settings
{
	[TypeConverter(typeof(PropertyConverter_<int>))]
	public class IntProperty: Property_<int>
	{
		public IntProperty(string name, Type editor_type = null, int default_value = 0, string disp_name = "", string desc = "", string category = "", bool browsable = true, bool read_only = false) :
			base(name, editor_type, default_value, disp_name, desc, category, browsable, read_only)
		{

		}

		public IntProperty(string name, int default_value = 0, string disp_name = "", string desc = "", string category = "", bool browsable = true, bool read_only = false) :
			this(name, null, default_value, disp_name, desc, category, browsable, read_only)
		{

		}
	}
}
