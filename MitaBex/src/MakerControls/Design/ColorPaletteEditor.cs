using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Solvator.Controls.Design
{
    /// <summary>
    /// Property-grid editor for a Color: a drop-down list of the static Color properties of the
    /// palette class T, each shown with its swatch and name.
    /// </summary>
    public class ColorPaletteEditor_<T> : UITypeEditor
    {
        static PropertyInfo[] Colors => typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Static)
            .Where(p => p.PropertyType == typeof(Color)).ToArray();

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.DropDown;

        public override bool GetPaintValueSupported(ITypeDescriptorContext context) => true;

        public override void PaintValue(PaintValueEventArgs e)
        {
            if (e.Value is Color c)
                using (var b = new SolidBrush(c)) e.Graphics.FillRectangle(b, e.Bounds);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var svc = provider?.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (svc == null) return value;
            var colors = Colors;
            var lb = new ListBox { DrawMode = DrawMode.OwnerDrawFixed, BorderStyle = BorderStyle.None, Height = 16 * Math.Min(colors.Length, 12) };
            lb.Items.AddRange(colors.Select(p => (object)p.Name).ToArray());
            lb.DrawItem += (s, e) =>
            {
                if (e.Index < 0) return;
                e.DrawBackground();
                using (var b = new SolidBrush((Color)colors[e.Index].GetValue(null)))
                    e.Graphics.FillRectangle(b, e.Bounds.X + 2, e.Bounds.Y + 2, 20, e.Bounds.Height - 4);
                TextRenderer.DrawText(e.Graphics, colors[e.Index].Name, e.Font, new Point(e.Bounds.X + 26, e.Bounds.Y), e.ForeColor);
            };
            lb.Click += (s, e) => svc.CloseDropDown();
            svc.DropDownControl(lb);
            return lb.SelectedIndex < 0 ? value : colors[lb.SelectedIndex].GetValue(null);
        }
    }

    /// <summary>ColorPaletteEditor_ over the NiceColor palette.</summary>
    public class NiceColorPaletteEditor : ColorPaletteEditor_<NiceColor>
    {
    }
}
