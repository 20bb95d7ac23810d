/*
 * A camera test window in which the Connect button releases any current camera and opens a connect
 * dialog. On connect it restores the camera's saved settings from the registry and starts a UI
 * timer. Each tick starts a worker task that captures one frame, converts it to colour, draws the
 * optional focus and centre overlays, and posts the result back to the viewer. The `_busy` flag
 * ties the timer, the worker and `Disconnect` together. The focus extremes persist from frame to
 * frame until Reset focus collapses them.
 */
using System;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using Abeo.Controls.Roundable;
using MitaBex.Controls;
using MitaBex.Dialogs;
using MitaBex.HW;
using MitaBex.Math;
using MitaBex.MV;
using WeifenLuo.WinFormsUI.Docking;

namespace MitaBex.App
{
    /// <summary>
    /// Camera test window. Each timer tick grabs one frame on a worker task, optionally overlays a
    /// focus meter and centre marks, and hands the frame to the viewer.
    /// </summary>
    public class FormCameraTest : DockContent
    {
        /// <summary>
        /// Registry path prefix. The device signature is appended after a backslash, so each camera
        /// gets its own key, which is read on connect and written by Config.
        /// </summary>
        private const string Key_Camera = @"CameraTest\Camera";
        private FastImageView iv;
        private Abeo.Controls.FlatPanel flatPanel1;
        private RoundButton roundButton1;
        private RoundButton roundButton2;
        private System.Windows.Forms.Timer timer1;
        private Abeo.Controls.FlatCheckBox ckb_ShowFocus;
        private Abeo.Controls.FlatCheckBox ckb_DrawCenter;
        private RoundButton roundButton3;
        private RoundButton roundButton4;
        /// <summary>
        /// Null until a connect dialog returns OK. `Disconnect` leaves the reference in place, so
        /// later handlers still see the previous camera object.
        /// </summary>
        private CameraDevice _cam = null;
        /// <summary>
        /// Mirrors of the two checkboxes. The worker reads them on every frame, so a toggle takes
        /// effect from the next captured frame.
        /// </summary>
        private bool _showFocus = false;
        /// <summary>
        /// The worker writes these on each focus frame, and Reset focus on the UI thread overwrites
        /// the extremes with the latest score.
        /// </summary>
        private double _minFocus = 0, _maxFocus = 0, _focus = 0;
        /// <summary>
        /// Set at the start of each capture task and cleared at its end. The tick handler skips
        /// while it is true, and `Disconnect` polls it.
        /// </summary>
        private bool _busy = false;
        private bool _showCenter = false;
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Hooking `FormClosed` means closing the window stops the timer and disconnects the camera
        /// through `Disconnect`.
        /// </summary>
        public FormCameraTest()
        {
            InitializeComponent();
            FormClosed += FormCameraTest_FormClosed;
        }

        private void Disconnect()
        {
            try
            {
                // The timer stops first so that no new capture task can start while the loop waits
                // for the current one. Any exception, including one from the camera's disconnect,
                // is swallowed.
                timer1.Stop();
                // Waits for the in-flight capture task to clear _busy, so Disconnect is not called
                // while a frame is being grabbed.
                while (_busy)
                    Thread.Sleep(50);
                _cam?.Disconnect();
            }
            catch { }
        }

        private void FormCameraTest_FormClosed(object sender, FormClosedEventArgs e)
        {
            Disconnect();
        }

        private void roundButton1_Click(object sender, EventArgs e)
        {
            // The previous camera is released before the dialog opens, so cancelling leaves the
            // window with no running capture.
            Disconnect();
            var Dlg = new FormCameraConnect();
            if (Dlg.ShowDialog() == DialogResult.OK)
            {
                // If the chosen camera reports not connected, nothing else happens and the timer
                // stays stopped.
                _cam = Dlg.Camera;
                if (_cam.IsConnected)
                {
                    try
                    {
                        // Restores settings saved per device under its signature. An empty byte
                        // array is the default when nothing is stored, and any read failure is
                        // ignored, leaving the camera's own settings.
                        _cam.Read(Json.FromCBOR(Registry.GetByteArrayValue(Key_Camera + @"\" + _cam.DeviceInfo.Signature, new byte[0])));
                    }
                    catch { }
                    // Called after the stored settings are applied and before the first tick;
                    // Config calls it the same way after edits.
                    _cam.Invalidate();
                    timer1.Start();
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread. The outer catch covers only the checks and the task launch,
        /// because the worker body has its own handlers.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // GigE cameras, and cameras with auto-reconnect, keep ticking even while
                // disconnected. Any other camera stops the timer.
                if (_cam == null || (_cam.Type != CameraType.GigE && !_cam.EnableAutoReconnect && !_cam.IsConnected))
                {
                    Logger.Error("No camera");
                    timer1.Stop();
                    return;
                }
                // Skips the tick while the previous frame is still in progress, so capture tasks
                // do not pile up.
                if (_busy)
                    return;
                // The task is not awaited. Every exception inside it is caught and logged there,
                // and `_busy` is the only signal that the task has finished.
                Task.Run(() =>
                {
                    try
                    {
                        // The flag is raised inside the task rather than before `Task.Run`.
                        _busy = true;
                        // Each frame runs start, trigger and capture in that order.
                        // `StopAcquisition` below closes the sequence.
                        _cam.StartAcquisition();
                        _cam.Trigger();
                        Image imgTmp = _cam.Capture();
                        // Mosaic-to-colour conversion is applied only to non-GigE cameras.
                        if (_cam.Type != CameraType.GigE)
                        {
                            switch (_cam.PixelFormat)
                            {
                                case Camera_PixelFormat.BayerBG:
                                    imgTmp = imgTmp.BayerBG2BGR();
                                    break;
                                case Camera_PixelFormat.BayerGB:
                                    imgTmp = imgTmp.BayerGB2BGR();
                                    break;
                                case Camera_PixelFormat.BayerRG:
                                    imgTmp = imgTmp.BayerRG2BGR();
                                    break;
                                case Camera_PixelFormat.BayerGR:
                                    imgTmp = imgTmp.BayerGR2BGR();
                                    break;
                            }
                        }

                        // `simg` is the grayscale crop of the focus region and is assigned only
                        // when the focus overlay is on.
                        Image simg = null;
                        // `cimg` receives every overlay, while the focus measurement reads from
                        // `imgTmp`'s grayscale version.
                        Image cimg = imgTmp.ToBGR();
                        if (_showFocus)
                        {
                            // The focus region is the middle third of the frame. For 1920x1080,
                            // cx=640 and cy=360, so the region is (640,360,640,360).
                            int cx = imgTmp.Width / 3, cy = imgTmp.Height / 3;
                            Rect2i roi = new Rect2i(cx, cy, cx, cy);
                            simg = imgTmp.ToGray().SubImage(roi);

                            // The edge mask is computed on the grayscale crop and used to paint
                            // the matching pixels red inside the same region of `cimg`.
                            Image dg = simg.Canny(20, 50);
                            cimg.SubImage(roi).SetTo(System.Drawing.Color.Red, dg);
                            cimg.DrawRectangle(roi, System.Drawing.Color.Magenta, 2);

                            // The score comes from the grayscale crop only, so the overlays drawn
                            // on `cimg` do not affect it.
                            _focus = simg.CalcFocus();
                            // Min and max only ever widen. Because both start at 0, min stays 0
                            // for positive scores until Reset focus is pressed.
                            if (_focus < _minFocus)
                                _minFocus = _focus;
                            if (_focus > _maxFocus)
                                _maxFocus = _focus;
                            double range = _maxFocus - _minFocus;
                            // With a zero range, the bar shows at half height in yellow.
                            int x = cy / 2, y = cy + x;
                            System.Drawing.Color clrFocusBar = System.Drawing.Color.Yellow;
                            if (range > 0)
                            {
                                // x scales the score to 0..cy, and y = 2*cy - x, so the bar grows
                                // up from the region's bottom edge. With cy=360 and a score at 75%
                                // of the range, x=270 and y=450. Below 180 the bar is red, below
                                // 324 yellow, otherwise lime.
                                x = (int)(((_focus - _minFocus) / range) * cy);
                                y = cy + cy - x;
                                if (x < cy / 2)
                                    clrFocusBar = System.Drawing.Color.Red;
                                else if (x < cy - cy / 10)
                                    clrFocusBar = System.Drawing.Color.Yellow;
                                else
                                    clrFocusBar = System.Drawing.Color.Lime;
                            }

                            // The bar and its frame sit in a 19-pixel column just left of the
                            // focus region.
                            cimg.DrawRectangle(new Rect2i(cx - 20, y, 19, x), clrFocusBar, -1);
                            cimg.DrawRectangle(new Rect2i(cx - 20, cy, 19, cy), System.Drawing.Color.Magenta, 2);
                            // The text height is `cy/10` but at least 18. For `cy=360` that is 36.
                            // The text is drawn at the bar's top edge `y`, just right of the
                            // column.
                            cimg.DrawShadowText(_focus.ToString("F3"), System.Math.Max(18, cy / 10), new Point2f(cx + 2, y), System.Drawing.Color.Yellow);
                        }

                        if (_showCenter)
                        {
                            // The cross of size 10 and circle of size 20 sit at the integer centre
                            // of the frame. For 1920x1080 that is (960,540).
                            cimg.DrawSymbol(SymbolShape.Cross, new Point2f(imgTmp.Width / 2, imgTmp.Height / 2), 10, 2, System.Drawing.Color.Lime, true);
                            cimg.DrawSymbol(SymbolShape.Circle, new Point2f(imgTmp.Width / 2, imgTmp.Height / 2), 20, 2, System.Drawing.Color.Lime, true);
                        }

                        // The image view is updated on the UI thread, because this code runs on a
                        // worker task.
                        BeginInvoke(new Action(() =>
                        {
                            // `cimg` is captured by the closure, and the viewer receives it later
                            // on the UI thread after the worker has moved on.
                            iv.SetImage(cimg, false);
                        }));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex.Message);
                    }
                    // Runs after a failed frame too, so acquisition is stopped and the next tick
                    // is allowed.
                    try
                    {
                        _cam.StopAcquisition();
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex.Message);
                    }
                    _busy = false;
                });
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Config requires a connected camera. The timer stops so no new frames start while the
        /// modal property dialog is open.
        /// </summary>
        private void roundButton2_Click(object sender, EventArgs e)
        {
            try
            {
                if (_cam == null)
                    return;
                if (!_cam.IsConnected )
                    return;
                timer1.Stop();
                // The property dialog edits `_cam` itself, so the changes apply to the live camera
                // object before OK is checked.
                FormObjectProperty Dlg = new FormObjectProperty((object)_cam, "Camera setting", null, false);
                if (Dlg.ShowDialog() == DialogResult.OK)
                {
                    _cam.Invalidate();
                    // Saved as CBOR under the same key that is read back on connect. A failed save
                    // is ignored.
                    try { Registry.SetValue(Key_Camera + @"\" + _cam.DeviceInfo.Signature, JsonUtils.ToJson((object)_cam, BindingFlags.Instance | BindingFlags.Public).CBOR); } catch { }
                }
                // The timer restarts after both OK and Cancel. If anything throws before this
                // line, the error is logged and the timer stays stopped.
                timer1.Start();
            }
            catch (Exception ex) 
            {
                Logger.Error(ex.Message);
            }
        }

        private void ckb_DrawCenter_CheckedChangedEvent(Abeo.Controls.FlatCheckBox sender, bool isChecked)
        {
            // Reads the control's `Checked` property rather than the `isChecked` argument.
            _showCenter = ckb_DrawCenter.Checked;
        }

        private void ckb_ShowFocus_CheckedChangedEvent(Abeo.Controls.FlatCheckBox sender, bool isChecked)
        {
            // As with the centre toggle, a single bool assignment hands the state to the worker
            // task.
            _showFocus = ckb_ShowFocus.Checked;
        }

        private void roundButton3_Click(object sender, EventArgs e)
        {
            // Collapses the range to the current score. The bar shows at neutral half height until
            // a different score arrives.
            _minFocus = _maxFocus = _focus;
        }

        /// <summary>
        /// Export writes the camera's settings to a user-chosen JSON file only when connected.
        /// Unlike Config, it does not stop the timer.
        /// </summary>
        private void roundButton4_Click(object sender, EventArgs e)
        {
            if (_cam != null && _cam.IsConnected)
            {
                DialogUtils.SaveJsonFile(_cam, "Save camera setting");
            }
        }

        /// <summary>
        /// The components container owns `timer1`, because the timer is created with it, so
        /// disposing the form also disposes the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// `timer1` has no `Interval` set, so it ticks at the `Timer` default of 100 ms. The viewer
        /// docks Fill below the toolbar panel, which docks Top.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.flatPanel1 = new Abeo.Controls.FlatPanel();
            this.roundButton3 = new RoundButton();
            this.ckb_ShowFocus = new Abeo.Controls.FlatCheckBox();
            this.ckb_DrawCenter = new Abeo.Controls.FlatCheckBox();
            this.roundButton2 = new RoundButton();
            this.roundButton1 = new RoundButton();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.iv = new FastImageView();
            this.roundButton4 = new RoundButton();
            this.flatPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iv)).BeginInit();
            this.SuspendLayout();
            // 
            // flatPanel1
            // 
            this.flatPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flatPanel1.Controls.Add(this.roundButton4);
            this.flatPanel1.Controls.Add(this.roundButton3);
            this.flatPanel1.Controls.Add(this.ckb_ShowFocus);
            this.flatPanel1.Controls.Add(this.ckb_DrawCenter);
            this.flatPanel1.Controls.Add(this.roundButton2);
            this.flatPanel1.Controls.Add(this.roundButton1);
            this.flatPanel1.Dock = DockStyle.Top;
            this.flatPanel1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatPanel1.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatPanel1.Location = new System.Drawing.Point(0, 0);
            this.flatPanel1.Name = "flatPanel1";
            this.flatPanel1.Size = new System.Drawing.Size(1386, 45);
            this.flatPanel1.TabIndex = 1;
            // 
            // roundButton3
            // 
            this.roundButton3.BackColor = System.Drawing.Color.Transparent;
            this.roundButton3.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.roundButton3.BorderCorners = Corners.All;
            this.roundButton3.BorderRadius = 3;
            this.roundButton3.BorderThickness = 0;
            this.roundButton3.Checked = false;
            this.roundButton3.CheckEnable = false;
            this.roundButton3.ContentBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.roundButton3.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.roundButton3.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.roundButton3.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.roundButton3.ControlToBringToFront = null;
            this.roundButton3.DebugMode = false;
            this.roundButton3.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.roundButton3.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.roundButton3.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.roundButton3.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.roundButton3.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.roundButton3.Icon = null;
            this.roundButton3.IconPortion = 0.3F;
            this.roundButton3.IconSize = 24;
            this.roundButton3.IconVisible = false;
            this.roundButton3.Image = null;
            this.roundButton3.ImageSizeMode = SizeMode.Stretch;
            this.roundButton3.InterpolationMode = InterpolationMode.High;
            this.roundButton3.IsExclusive = false;
            this.roundButton3.Location = new System.Drawing.Point(502, 6);
            this.roundButton3.Name = "roundButton3";
            this.roundButton3.Size = new System.Drawing.Size(104, 34);
            this.roundButton3.SmoothingMode = SmoothingMode.HighQuality;
            this.roundButton3.TabIndex = 3;
            this.roundButton3.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.roundButton3.TagLocation = TagLocation.Left;
            this.roundButton3.TagOffset = 5;
            this.roundButton3.TagVisible = false;
            this.roundButton3.TagWidth = 5;
            this.roundButton3.Text = "Reset focus";
            this.roundButton3.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.roundButton3.TextIconRelation = TextImageRelation.ImageBeforeText;
            this.roundButton3.Click += new EventHandler(this.roundButton3_Click);
            // 
            // ckb_ShowFocus
            // 
            this.ckb_ShowFocus.BackColor = System.Drawing.Color.Transparent;
            this.ckb_ShowFocus.Checked = false;
            this.ckb_ShowFocus.ColorOFF = System.Drawing.Color.FromArgb(0, 54, 66);
            this.ckb_ShowFocus.ColorON = System.Drawing.Color.FromArgb(134, 150, 0);
            this.ckb_ShowFocus.ColorSwitch = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ckb_ShowFocus.ColorSwitchText = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ckb_ShowFocus.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.ckb_ShowFocus.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ckb_ShowFocus.InterpolationMode = InterpolationMode.High;
            this.ckb_ShowFocus.Location = new System.Drawing.Point(365, 5);
            this.ckb_ShowFocus.Margin = new Padding(4, 5, 4, 5);
            this.ckb_ShowFocus.Name = "ckb_ShowFocus";
            this.ckb_ShowFocus.Size = new System.Drawing.Size(145, 34);
            this.ckb_ShowFocus.SmoothingMode = SmoothingMode.HighQuality;
            this.ckb_ShowFocus.SwitchHeight = 16;
            this.ckb_ShowFocus.TabIndex = 2;
            this.ckb_ShowFocus.Text = "Show Focus";
            this.ckb_ShowFocus.CheckedChangedEvent += new Abeo.Controls.FlatCheckBox.CheckedChanagedEventHandler(this.ckb_ShowFocus_CheckedChangedEvent);
            // 
            // ckb_DrawCenter
            // 
            this.ckb_DrawCenter.BackColor = System.Drawing.Color.Transparent;
            this.ckb_DrawCenter.Checked = false;
            this.ckb_DrawCenter.ColorOFF = System.Drawing.Color.FromArgb(0, 54, 66);
            this.ckb_DrawCenter.ColorON = System.Drawing.Color.FromArgb(134, 150, 0);
            this.ckb_DrawCenter.ColorSwitch = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ckb_DrawCenter.ColorSwitchText = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ckb_DrawCenter.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.ckb_DrawCenter.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ckb_DrawCenter.InterpolationMode = InterpolationMode.High;
            this.ckb_DrawCenter.Location = new System.Drawing.Point(212, 6);
            this.ckb_DrawCenter.Margin = new Padding(4, 5, 4, 5);
            this.ckb_DrawCenter.Name = "ckb_DrawCenter";
            this.ckb_DrawCenter.Size = new System.Drawing.Size(145, 34);
            this.ckb_DrawCenter.SmoothingMode = SmoothingMode.HighQuality;
            this.ckb_DrawCenter.SwitchHeight = 16;
            this.ckb_DrawCenter.TabIndex = 1;
            this.ckb_DrawCenter.Text = "Draw Center";
            this.ckb_DrawCenter.CheckedChangedEvent += new Abeo.Controls.FlatCheckBox.CheckedChanagedEventHandler(this.ckb_DrawCenter_CheckedChangedEvent);
            // 
            // roundButton2
            // 
            this.roundButton2.BackColor = System.Drawing.Color.Transparent;
            this.roundButton2.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.roundButton2.BorderCorners = Corners.All;
            this.roundButton2.BorderRadius = 3;
            this.roundButton2.BorderThickness = 0;
            this.roundButton2.Checked = false;
            this.roundButton2.CheckEnable = false;
            this.roundButton2.ContentBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.roundButton2.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.roundButton2.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.roundButton2.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.roundButton2.ControlToBringToFront = null;
            this.roundButton2.DebugMode = false;
            this.roundButton2.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.roundButton2.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.roundButton2.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.roundButton2.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.roundButton2.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.roundButton2.Icon = null;
            this.roundButton2.IconPortion = 0.3F;
            this.roundButton2.IconSize = 24;
            this.roundButton2.IconVisible = false;
            this.roundButton2.Image = null;
            this.roundButton2.ImageSizeMode = SizeMode.Stretch;
            this.roundButton2.InterpolationMode = InterpolationMode.High;
            this.roundButton2.IsExclusive = false;
            this.roundButton2.Location = new System.Drawing.Point(105, 5);
            this.roundButton2.Name = "roundButton2";
            this.roundButton2.Size = new System.Drawing.Size(100, 36);
            this.roundButton2.SmoothingMode = SmoothingMode.HighQuality;
            this.roundButton2.TabIndex = 0;
            this.roundButton2.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.roundButton2.TagLocation = TagLocation.Left;
            this.roundButton2.TagOffset = 5;
            this.roundButton2.TagVisible = false;
            this.roundButton2.TagWidth = 5;
            this.roundButton2.Text = "Config";
            this.roundButton2.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.roundButton2.TextIconRelation = TextImageRelation.ImageBeforeText;
            this.roundButton2.Click += new EventHandler(this.roundButton2_Click);
            // 
            // roundButton1
            // 
            this.roundButton1.BackColor = System.Drawing.Color.Transparent;
            this.roundButton1.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.roundButton1.BorderCorners = Corners.All;
            this.roundButton1.BorderRadius = 3;
            this.roundButton1.BorderThickness = 0;
            this.roundButton1.Checked = false;
            this.roundButton1.CheckEnable = false;
            this.roundButton1.ContentBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.roundButton1.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.roundButton1.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.roundButton1.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.roundButton1.ControlToBringToFront = null;
            this.roundButton1.DebugMode = false;
            this.roundButton1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.roundButton1.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.roundButton1.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.roundButton1.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.roundButton1.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.roundButton1.Icon = null;
            this.roundButton1.IconPortion = 0.3F;
            this.roundButton1.IconSize = 24;
            this.roundButton1.IconVisible = false;
            this.roundButton1.Image = null;
            this.roundButton1.ImageSizeMode = SizeMode.Stretch;
            this.roundButton1.InterpolationMode = InterpolationMode.High;
            this.roundButton1.IsExclusive = false;
            this.roundButton1.Location = new System.Drawing.Point(5, 5);
            this.roundButton1.Name = "roundButton1";
            this.roundButton1.Size = new System.Drawing.Size(100, 36);
            this.roundButton1.SmoothingMode = SmoothingMode.HighQuality;
            this.roundButton1.TabIndex = 0;
            this.roundButton1.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.roundButton1.TagLocation = TagLocation.Left;
            this.roundButton1.TagOffset = 5;
            this.roundButton1.TagVisible = false;
            this.roundButton1.TagWidth = 5;
            this.roundButton1.Text = "Connect";
            this.roundButton1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.roundButton1.TextIconRelation = TextImageRelation.ImageBeforeText;
            this.roundButton1.Click += new EventHandler(this.roundButton1_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // iv
            // 
            this.iv.Dock = DockStyle.Fill;
            this.iv.DrawFPS = false;
            this.iv.EnablePanZoom = true;
            this.iv.FrameRate = 60;
            this.iv.Location = new System.Drawing.Point(0, 45);
            this.iv.Margin = new Padding(4, 5, 4, 5);
            this.iv.Name = "iv";
            this.iv.OpenGLVersion = SharpGL.Version.OpenGLVersion.OpenGL2_1;
            this.iv.RenderContextType = SharpGL.RenderContextType.FBO;
            this.iv.RenderTrigger = SharpGL.RenderTrigger.Manual;
            this.iv.SelectionType = FastImageView.SelectionMode.Rectangle;
            this.iv.ShowCrossHair = false;
            this.iv.ShowDebugInfo = false;
            this.iv.ShowImageBorder = true;
            this.iv.ShowPixelInfo = false;
            this.iv.Size = new System.Drawing.Size(1386, 852);
            this.iv.TabIndex = 0;
            this.iv.UseCustomMouseEvent = false;
            this.iv.ZoomPanModifierKey = Keys.None;
            // 
            // roundButton4
            // 
            this.roundButton4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.roundButton4.BackColor = System.Drawing.Color.Transparent;
            this.roundButton4.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.roundButton4.BorderCorners = Corners.All;
            this.roundButton4.BorderRadius = 3;
            this.roundButton4.BorderThickness = 0;
            this.roundButton4.Checked = false;
            this.roundButton4.CheckEnable = false;
            this.roundButton4.ContentBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.roundButton4.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.roundButton4.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.roundButton4.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.roundButton4.ControlToBringToFront = null;
            this.roundButton4.DebugMode = false;
            this.roundButton4.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.roundButton4.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.roundButton4.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.roundButton4.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.roundButton4.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.roundButton4.Icon = null;
            this.roundButton4.IconPortion = 0.3F;
            this.roundButton4.IconSize = 24;
            this.roundButton4.IconVisible = false;
            this.roundButton4.Image = null;
            this.roundButton4.ImageSizeMode = SizeMode.Stretch;
            this.roundButton4.InterpolationMode = InterpolationMode.High;
            this.roundButton4.IsExclusive = false;
            this.roundButton4.Location = new System.Drawing.Point(1283, 5);
            this.roundButton4.Name = "roundButton4";
            this.roundButton4.Size = new System.Drawing.Size(100, 36);
            this.roundButton4.SmoothingMode = SmoothingMode.HighQuality;
            this.roundButton4.TabIndex = 4;
            this.roundButton4.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.roundButton4.TagLocation = TagLocation.Left;
            this.roundButton4.TagOffset = 5;
            this.roundButton4.TagVisible = false;
            this.roundButton4.TagWidth = 5;
            this.roundButton4.Text = "Export";
            this.roundButton4.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.roundButton4.TextIconRelation = TextImageRelation.ImageBeforeText;
            this.roundButton4.Click += new EventHandler(this.roundButton4_Click);
            // 
            // FormCameraTest
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.ClientSize = new System.Drawing.Size(1386, 897);
            this.Controls.Add(this.iv);
            this.Controls.Add(this.flatPanel1);
            this.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.Name = "FormCameraTest";
            this.Text = "FormCameraTest";
            this.flatPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.iv)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
