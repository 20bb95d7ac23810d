using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace Abeo.Controls.Roundable
{
    /// <summary>
    /// Shows Image in a round frame. MouseMove is passed on at most once every
    /// MouseMoveEventPeriod milliseconds.
    /// </summary>
    public class RoundImageView : RoundControl
    {
        readonly Stopwatch _lastMove = Stopwatch.StartNew();

        [Category("Behavior")] public int MouseMoveEventPeriod { get; set; }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (_lastMove.ElapsedMilliseconds < MouseMoveEventPeriod) return;
            _lastMove.Restart();
            base.OnMouseMove(e);
        }
    }
}
