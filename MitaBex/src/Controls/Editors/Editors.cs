using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using MitaBex.Dialogs;

namespace MitaBex.Controls.Editors
{
    /// <summary>
    /// Property-grid editor that opens the value's own properties in a FormObjectProperty dialog;
    /// the object is edited in place.
    /// </summary>
    public class ObjectEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.Modal;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (value == null) return value;
            var title = context?.PropertyDescriptor?.DisplayName ?? value.GetType().Name;
            var service = provider?.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            using (var form = new FormObjectProperty(value, title))
            {
                if (service != null) service.ShowDialog(form);
                else form.ShowDialog();
            }
            return value;
        }
    }

    /// <summary>
    /// ObjectEditor for a Property_ of type T; a missing value starts as a new T. A Property_ stores only a value
    /// that is not the one it holds, so a copy (as the setting is stored, through JSON) is edited and handed back.
    /// </summary>
    public class PropertyEditor_<T> : ObjectEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            return base.EditValue(context, provider, JsonUtils.Read<T>(JsonUtils.ToJson(value)) ?? Activator.CreateInstance(typeof(T)));
        }
    }

    /// <summary>
    /// Base of the editors that pick a path; a cancelled dialog keeps the old value.
    /// </summary>
    public abstract class LocationEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.Modal;

        protected abstract string Pick(string title);

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var path = Pick(context?.PropertyDescriptor?.DisplayName ?? "Select");
            return string.IsNullOrEmpty(path) ? value : path;
        }
    }

    public class JsonFileLocationEditor : LocationEditor
    {
        protected override string Pick(string title) => DialogUtils.ShowOpenJsonFileDialog(title);
    }

    public class PlyFileLocationEditor : LocationEditor
    {
        protected override string Pick(string title) => DialogUtils.ShowOpenPlyFileDialog(title);
    }

    public class DirectoryLocationEditor : LocationEditor
    {
        protected override string Pick(string title) => DialogUtils.ShowFolderBrowserDialog(title);
    }
}
