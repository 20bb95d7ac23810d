using System.Drawing;

namespace Solvator.Controls
{
    /// <summary>
    /// The flat UI colours used for series, states and highlights. ColorPaletteEditor_ offers them
    /// by name in the property grid.
    /// </summary>
    public class NiceColor
    {
        public static Color Turquoise => Color.FromArgb(26, 188, 156);
        public static Color GreenSea => Color.FromArgb(22, 160, 133);
        public static Color Emerald => Color.FromArgb(46, 204, 113);
        public static Color PeterRiver => Color.FromArgb(52, 152, 219);
        public static Color BelizeHole => Color.FromArgb(41, 128, 185);
        public static Color Amethyst => Color.FromArgb(155, 89, 182);
        public static Color MidnightBlue => Color.FromArgb(44, 62, 80);
        public static Color SunFlower => Color.FromArgb(241, 196, 15);
        public static Color Orange => Color.FromArgb(243, 156, 18);
        public static Color Carrot => Color.FromArgb(230, 126, 34);
        public static Color Alizarin => Color.FromArgb(231, 76, 60);
        public static Color Pomegranate => Color.FromArgb(192, 57, 43);
        public static Color Clouds => Color.FromArgb(236, 240, 241);
        public static Color Asbestos => Color.FromArgb(127, 140, 141);
    }
}
