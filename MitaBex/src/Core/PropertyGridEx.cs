using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace MitaBex.Controls
{
    /// <summary>
    /// A PropertyGrid that takes the colour properties .NET 4.7.2 added and the designers set, which
    /// Mono's grid lacks (setting them there fails with MissingMethodException). Each value goes on
    /// to the base grid where the runtime has the property.
    /// </summary>
    public class PropertyGridEx : PropertyGrid
    {
        private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();

        private Color Get([CallerMemberName] string name = null) => _colors.TryGetValue(name, out var c) ? c : Color.Empty;

        private void Set(Color value, [CallerMemberName] string name = null)
        {
            _colors[name] = value;
            typeof(PropertyGrid).GetProperty(name)?.SetValue(this, value);
        }

        public new Color CategorySplitterColor { get => Get(); set => Set(value); }
        public new Color CommandsBorderColor { get => Get(); set => Set(value); }
        public new Color DisabledItemForeColor { get => Get(); set => Set(value); }
        public new Color HelpBorderColor { get => Get(); set => Set(value); }
        public new Color SelectedItemWithFocusBackColor { get => Get(); set => Set(value); }
        public new Color SelectedItemWithFocusForeColor { get => Get(); set => Set(value); }
        public new Color ViewBorderColor { get => Get(); set => Set(value); }
    }
}
