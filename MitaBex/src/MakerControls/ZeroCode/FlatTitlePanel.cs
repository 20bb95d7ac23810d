/*
 * Every bounds change passes through SetBoundsCore, which swaps the requested height for
 * _fixedHeight. As a result, docking, anchoring and designer resizing all keep the panel at
 * FixedHeight.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Abeo.Controls;

namespace Solvator.Controls.ZeroCode
{
    /// <summary>A title bar panel whose height stays FixedHeight.</summary>
    public class FlatTitlePanel : FlatPanel
    {
        int _fixedHeight = 32;

        [Category("Layout")]
        public int FixedHeight
        {
            get => _fixedHeight;
            // The field is stored first, because the Height assignment goes through SetBoundsCore,
            // which reads it.
            set { _fixedHeight = value; Height = value; }
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
            => base.SetBoundsCore(x, y, width, _fixedHeight, specified);
    }
}
