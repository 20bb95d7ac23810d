using System.Drawing;

namespace Abeo.Controls
{
    /// <summary>
    /// The Solarized colours the forms use for text, backgrounds and OK/NG states.
    /// </summary>
    public class SolarizedColorPalette
    {
        public static Color Base03 => Color.FromArgb(0, 43, 54);
        public static Color Base02 => Color.FromArgb(7, 54, 66);
        public static Color Base3 => Color.FromArgb(253, 246, 227);
        public static Color Orange => Color.FromArgb(203, 75, 22);
        public static Color Red => Color.FromArgb(220, 50, 47);
        public static Color Blue => Color.FromArgb(38, 139, 210);
        public static Color Green => Color.FromArgb(133, 153, 0);
    }
}
