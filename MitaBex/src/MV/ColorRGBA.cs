/*
 * Holds a colour as four byte channels and converts to and from System.Drawing.Color by copying
 * each channel.
 */
using System.Drawing;

namespace MitaBex.MV
{
    /// <summary>
    /// A colour of four bytes. A System.Drawing.Color converts to it implicitly.
    /// </summary>
    public struct ColorRGBA
    {
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public byte A { get; set; }

        /// <summary>
        /// Alpha defaults to 255, fully opaque.
        /// </summary>
        public ColorRGBA(byte r, byte g, byte b, byte a = 255)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public static implicit operator ColorRGBA(Color c) => new ColorRGBA(c.R, c.G, c.B, c.A);

        /// <summary>
        /// Color.FromArgb takes alpha first, so (10, 20, 30, 255) becomes FromArgb(255, 10, 20,
        /// 30).
        /// </summary>
        public static explicit operator Color(ColorRGBA c) => Color.FromArgb(c.A, c.R, c.G, c.B);

        /// <summary>
        /// Channels in R G B A order, e.g. "10 20 30 255".
        /// </summary>
        public override string ToString() => $"{R} {G} {B} {A}";
    }
}
