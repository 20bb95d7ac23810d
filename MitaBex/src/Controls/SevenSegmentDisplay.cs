using System.Drawing;
using System.Windows.Forms;

namespace MitaBex.Controls
{
    /// <summary>
    /// A label showing a number in a seven-segment font (DSEG7 where installed).
    /// </summary>
    public class SevenSegmentDisplay : Label
    {
        private double _value;

        public SevenSegmentDisplay()
        {
            Font = new Font("DSEG7 Classic", 18F);
        }

        public float FontSize
        {
            get => Font.Size;
            set => Font = new Font(Font.FontFamily, value, Font.Style);
        }

        /// <summary>
        /// The .NET format Value is shown with, e.g. "0.00".
        /// </summary>
        public string NumberFormat { get; set; } = "0";

        public double Value
        {
            get => _value;
            set
            {
                _value = value;
                Text = value.ToString(NumberFormat);
            }
        }
    }
}
