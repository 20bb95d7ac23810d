using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace MitaBex.Settings
{
    /// <summary>
    /// On a Property_ of a SettingObject: false hides the property from the property grid.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class BrowsableAttribute : Attribute
    {
        public bool Browsable { get; }

        public BrowsableAttribute(bool browsable)
        {
            Browsable = browsable;
        }
    }

    /// <summary>
    /// On a Property_ of a SettingObject: the editor the property grid uses for it, unless the
    /// property was given one in its constructor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SettingMetaDataAttribute : Attribute
    {
        public Type EditorType { get; }
        public bool Enabled { get; }

        public SettingMetaDataAttribute(Type editor_type, bool enabled = true)
        {
            EditorType = editor_type;
            Enabled = enabled;
        }
    }

    /// <summary>
    /// Edits a number in the property grid with an up-down box in a drop-down.
    /// </summary>
    public class EditorNumeric : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.DropDown;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var service = provider?.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (service == null || value == null) return value;
            var box = new NumericUpDown
            {
                Minimum = decimal.MinValue,
                Maximum = decimal.MaxValue,
                DecimalPlaces = value is float || value is double ? 3 : 0,
                Value = Convert.ToDecimal(value),
            };
            service.DropDownControl(box);
            return Convert.ChangeType(box.Value, value.GetType());
        }
    }
}
