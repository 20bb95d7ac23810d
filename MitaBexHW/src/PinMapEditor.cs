/*
 * Lets a designer property grid edit a `PinMap` in a modal dialog; on OK the edited map is written
 * to JSON and read back into a new `PinMap` instance that is returned, while Cancel keeps the
 * original value.
 */
using MitaBex.HW.Dialogs;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace MitaBex.HW
{
    public class PinMapEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            FormPinMapEditor frm = new FormPinMapEditor(value as PinMap);
            frm.ShowDialog();
            if(frm.DialogResult == DialogResult.OK)
            {
                var json = MitaBex.JsonUtils.ToJson(frm.PinMap);
                // The returned map is built from the JSON text, not the dialog's own object.
                var pinmap = MitaBex.JsonUtils.Read<HW.PinMap>(json);
                return pinmap;
            }
            return value;
        }
    }
}
