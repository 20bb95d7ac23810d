/*
 * Helpers for capturing a control or form as a bitmap and for invoking a non-public Control method
 * through reflection. GetScreenShot asks the control to render itself, while GetScreenCrop copies
 * whatever pixels are on screen where the form sits.
 */
using System.Drawing;
using System.Reflection;
using System.Security.Permissions;
using System.Windows.Forms;

namespace MitaBex.Utils
{
    /// <summary>
    /// 控件助手
    /// </summary>
    public static class ControlUtils
    {
        public static Bitmap GetScreenShot(Control c)
        {
            // The caller owns the returned bitmap and must dispose it.
            var screen = new Bitmap(c.Width, c.Height);
            // DrawToBitmap renders the control's own painting, so overlapping windows do not
            // appear in the result.
            c.DrawToBitmap(screen, new Rectangle(0, 0, c.Width, c.Height));

            return screen;
        }

        public static Bitmap GetScreenCrop(Form f)
        {
            var screen = new Bitmap(f.Width, f.Height);
            using (var g = Graphics.FromImage(screen))
            {
                // TopMost is raised and the form activated and repainted so that its own pixels,
                // not other windows, are on screen when they are copied; the original TopMost
                // value is restored afterwards.
                var ot = f.TopMost;
                f.TopMost = true;
                f.Activate();
                f.BringToFront();
                f.Refresh();
                // For a child form, Location is relative to the parent, so it is converted through
                // the parent to screen coordinates.
                g.CopyFromScreen(f.Parent != null ? f.Parent.PointToScreen(f.Location) : f.Location, Point.Empty, f.Size);
                f.TopMost = ot;
            }

            return screen;
        }

        /// <summary>
        /// https://stackoverflow.com/a/23870643
        /// </summary>
        /// <param name="control"></param>
        [ReflectionPermission(SecurityAction.Demand, MemberAccess = true)]
        public static void ResetExceptionState(Control control)
        {
            // A null control is ignored.
            if (control == null)
            {
                return;
            }

            try
            {
                // Calls the non-public Control.SetState with this flag and false; any reflection
                // failure is swallowed and nothing is reported.
                typeof(Control).InvokeMember("SetState",
                    BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod,
                    null, control, new object[] { 0x400000, false });
            }
            catch
            {
            }
        }
    }
}
