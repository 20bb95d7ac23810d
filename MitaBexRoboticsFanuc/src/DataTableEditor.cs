/*
 * Modal property-grid editor for the DataTable setting, which opens FormDataTableEditor on the
 * current list. On OK it returns a new list built by a JSON round-trip of the edited entries'
 * public instance members. Any other dialog result returns the original value unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Abeo.Controls.Common;

namespace MitaBex.Robotics.Fanuc
{
    public class DataTableEditor : System.Drawing.Design.UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var form = new FormDataTableEditor(value as List<DataEntry>);
            form.ShowDialog();
            if (form.DialogResult == DialogResult.OK == true)
            {
                var json = JsonUtils.ToJson(form.Entries, BindingFlags.Instance | BindingFlags.Public);
                var newvalue = JsonUtils.Read<List<DataEntry>>(json, BindingFlags.Instance | BindingFlags.Public);
                return newvalue;
            }
            return value;
        }
    }
}
