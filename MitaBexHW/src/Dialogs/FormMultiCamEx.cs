/*
 * Finds cameras of one fixed type, groups them in a tree under a subnet taken from each IP, and
 * lets the user check which to use. Checked devices are connected and handed to a capture thread,
 * whose frames are composed into one preview of a single camera or a grid of all. _cams, keyed by
 * device Signature, holds each device's check state and device object. Cameras holds the current
 * selection in tree order, and its indices match the capture thread's camera array and _camrois.
 * Settings can be loaded from or saved to a JSON file, and OK keeps the selected cameras connected
 * for the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

using MitaBex;
using MitaBex.Controls;
using MitaBex.MV;
using MitaBex.Math;
using MitaBex.Dialogs;

using Abeo.Controls;
using Abeo.Controls.Roundable;
using Abeo.Controls.Common;

namespace MitaBex.HW.Dialogs
{
    public partial class FormMultiCamEx : Form
    {
        /// <summary>
        /// Every device object made here uses this one type: the enumerator, new tree entries and
        /// cameras rebuilt by Load.
        /// </summary>
        const CameraType _camType = CameraType.DahengCamera;

        /// <summary>
        /// Preview buffer that is reused across frames and rebuilt only when the view size changes.
        /// </summary>
        MitaBex.MV.Image _img;

        #region Members
        /// <summary>
        /// Entries outlive RefreshCameraList, so check state and connected devices persist across
        /// tree rebuilds; only Load clears this map.
        /// </summary>
        Dictionary<string, CameraInfo> _cams = new Dictionary<string, CameraInfo>();

        /// <summary>
        /// Cam is created unconnected in AddCamera and connected later by GetSelectedCameras, or at
        /// once by Load.
        /// </summary>
        internal class CameraInfo
        {
            public bool Checked
            {
                get;
                set;
            }
            public CameraDevice Cam
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Reassigned by Play, OK and Save from GetSelectedCameras; entry i is camera i of _cap and
        /// owns _camrois[i].
        /// </summary>
        public List<CameraDevice> Cameras
        {
            get;
            internal set;
        } = new List<CameraDevice>();

        CameraCaptureThread _cap = new CameraCaptureThread();
        /// <summary>
        /// One rectangle per selected camera, added blank by GetSelectedCameras and set to its grid
        /// cell when all cameras are drawn, for click hit tests.
        /// </summary>
        List<RectangleF> _camrois = new List<RectangleF>();

        /// <summary>
        /// Index into Cameras of the highlighted camera; -1 means none.
        /// </summary>
        int _crrIdx;
        #endregion

        /// <summary>
        /// An empty path makes Save and Load ask for a file, and closing then saves nothing.
        /// </summary>
        public FormMultiCamEx(string cam_setting_file = "")
        {
            InitializeComponent();

            _path = cam_setting_file;

            Shown += FormMultiCamEx_Shown;
            FormClosing += FormMultiCamEx_FormClosing;
            // The handler hands its finished image to the view through BeginInvoke, so it may be
            // raised off the UI thread.
            _cap.ImageReceived += _cap_ImageReceived;
        }

        private void FormMultiCamEx_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Capture stops before the devices below are disconnected.
            _cap?.Stop();

            // Saves automatically only when the dialog ends with OK and a fixed path was given.
            if (DialogResult == DialogResult.OK && _path != "")
            {
                Save(_path);
            }

            // Cameras that the dialog does not hand out on OK are disconnected, so no device
            // connection stays open after it closes.
            foreach (var cam in _cams.Values)
            {
                if (DialogResult != DialogResult.OK || !Cameras.Contains(cam.Cam)) cam.Cam?.Disconnect();
            }
        }

        /// <summary>
        /// Converts Bayer frames to colour, then draws either the current camera alone or every
        /// camera in a grid, each labelled with its index, signature and the time.
        /// </summary>
        private void _cap_ImageReceived(List<MitaBex.MV.Image> imgs, int frame_id, double time)
        {
            try
            {
                // The buffer matches imgview's size, not the frames' size, so frames are scaled
                // into it.
                if (_img == null || _img.Width != imgview.Width || _img.Height != imgview.Height)
                {
                    _img = new MitaBex.MV.Image(imgview.Size, MitaBex.MV.PixelType.BGR8u);
                }

                // A view under 10 pixels on a side skips drawing, and this return also skips the
                // GC.Collect at the end.
                if (imgview.Width < 10 || imgview.Height < 10)
                {
                    return;
                }

                _img.Clear(Color.Black);

                string time_str = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");

                for (int i = 0; i < imgs.Count; i++)
                {
                    if (imgs[i] == null || imgs[i].IsEmpty)
                        continue;

                    // The format is read from _cap.Cameras[i], so imgs must line up with the
                    // capture array. Each Bayer pattern goes to BGR and then to RGB; other formats
                    // pass through unchanged.
                    if (_cap.Cameras[i].PixelFormat == Camera_PixelFormat.BayerBG8)
                    {
                        imgs[i] = imgs[i].BayerBG2BGR().BGR2RGB();
                    }
                    else if (_cap.Cameras[i].PixelFormat == Camera_PixelFormat.BayerGB8)
                    {
                        imgs[i] = imgs[i].BayerGB2BGR().BGR2RGB();
                    }
                    else if (_cap.Cameras[i].PixelFormat == Camera_PixelFormat.BayerGR8)
                    {
                        imgs[i] = imgs[i].BayerGR2BGR().BGR2RGB();
                    }
                    else if (_cap.Cameras[i].PixelFormat == Camera_PixelFormat.BayerRG8)
                    {
                        imgs[i] = imgs[i].BayerRG2BGR().BGR2RGB();
                    }
                }

                if (!ckb_ViewAll.Checked)
                {
                    // -1 or a stale index falls back to camera 0, and the field keeps that value.
                    if (_crrIdx < 0 || _crrIdx >= imgs.Count)
                        _crrIdx = 0;

                    var img1 = imgs[_crrIdx].ToBGR();

                    // The minus one keeps the fit inside the view. Example: view 733x576, frame
                    // 1920x1080 gives 732/1920 = 0.381 and 575/1080 = 0.532, so 0.381 wins and the
                    // frame becomes about 732x412.
                    float f11 = (float)(imgview.Width - 1) / img1.Width;
                    float f12 = (float)(imgview.Height - 1) / img1.Height;
                    float ff1 = System.Math.Min(f11, f12);
                    img1 = img1.Scale(ff1);

                    var rc = new Rectangle(0, 0, img1.Width, img1.Height);
                    img1.CopyTo(_img.SubImage(rc));

                    _img.DrawText($"[{_crrIdx}]" + _cap.Cameras[_crrIdx].DeviceInfo.Signature + "\n" + time_str,
                        12, new Point(1, 13), Color.Lime);

                    _img.DrawRectangle(rc, Color.Magenta, 2);
                }
                else
                {
                    // Tries every row count from 1 to nr with ceil(nr/rows) columns and keeps the
                    // layout whose cell's shorter side is largest. With 3 cameras in 733x576: 1
                    // row gives 244, 2 rows (2 columns) give 288, 3 rows give 192, so 2x2 wins.
                    // Because the test is strict, ties keep fewer rows.
                    int nr = _cap.Cameras.Length;

                    int cols = nr;
                    int rows = 1;
                    double max = 0;

                    for (int i = 1; i <= nr; i++)
                    {
                        int cc = (int)System.Math.Ceiling((float)nr / (float)i);
                        int dc = imgview.Width / cc;
                        int dr = imgview.Height / i;

                        var sz = System.Math.Min(dc, dr);
                        if (sz > max)
                        {
                            max = sz;
                            rows = i;
                            cols = cc;
                        }
                    }

                    // Cells fill the view; in the 3-camera example each is 366x288.
                    int sw = imgview.Width / cols;
                    int sh = imgview.Height / rows;

                    for (int i = 0; i < nr; i++)
                    {
                        // Placement is row-major, so camera 2 there lands in row 1, column 0 at
                        // (1, 289).
                        int row = i / cols;
                        int col = i % cols;

                        int x = col * sw + 1;
                        int y = row * sh + 1;

                        // The one-pixel inset leaves a two-pixel gap between cells. The full cell
                        // goes into _camrois before roi shrinks to the image size below, so clicks
                        // hit the whole cell.
                        var roi = new RectangleF(x, y, sw - 2, sh - 2);
                        _camrois[i] = roi;

                        if (imgs[i] == null || imgs[i].IsEmpty)
                        {
                            _img.DrawRectangle(roi, Color.Red);
                            _img.DrawText($"[{i}] " + _cap.Cameras[i].DeviceInfo.Signature,
                                12, new Point(x + 1, y + 13), Color.Red, roi);
                        }
                        else
                        {
                            // Uniform scale that fits the frame inside the inset cell without
                            // changing its aspect ratio.
                            float f1 = System.Math.Min((float)(sw - 2) / imgs[i].Width, (float)(sh - 2) / imgs[i].Height);
                            int ww = (int)(imgs[i].Width * f1);
                            int hh = (int)(imgs[i].Height * f1);

                            roi = new RectangleF(x, y, ww, hh);

                            imgs[i].Resize(new Size(ww, hh)).ToBGR().CopyTo(_img.SubImage(roi));

                            _img.DrawText($"[{i}]" + _cap.Cameras[i].DeviceInfo.Signature + "\n" + time_str,
                                12, new Point(x + 1, y + 13), Color.Lime, roi);

                            _img.DrawRectangle(roi, Color.Lime);
                        }

                        // The magenta frame is drawn last so it sits on top of the cell's own
                        // border.
                        if (_crrIdx == i)
                        {
                            _img.DrawRectangle(roi, Color.Magenta, 2);
                        }
                    }
                }

                // The view is updated on the UI thread.
                this.BeginInvoke( (Action)(() =>
                {
                    imgview.SetImage(_img);
                }));
            }
            catch(Exception err)
            {
                Logger.Error(err.Message);
            }

            // Runs after each drawn frame and after caught errors, but not after the early return
            // above.
            GC.Collect();
        }

        private void FormMultiCamEx_Shown(object sender, EventArgs e)
        {
            RefreshCameraList();
        }

        string GetSubnet(string ip)
        {
            string[] chunks = ip.Split(new char[] { '.' });
            return chunks[0] + "." + chunks[1] + "." + chunks[2] + ".1";
        }

        /// <summary>
        /// The device node is keyed by IP and its Tag holds the DeviceInfo that the other handlers
        /// read back. A new signature gets an unchecked entry with an unconnected device, and a
        /// known one keeps its check state. Setting Checked raises AfterCheck, which writes the
        /// same value back to _cams.
        /// </summary>
        void AddCamera(DeviceInfo dev)
        {
            string ip = dev.GetString("IP");
            string subnet = GetSubnet(ip);

            if (!tv_CamList.Nodes.ContainsKey(subnet))
            {
                tv_CamList.Nodes.Add(subnet, $"Network [{subnet}]");
            }

            tv_CamList.Nodes[subnet].Nodes.Add(ip, dev.Signature + " (" + ip + ")");
            tv_CamList.Nodes[subnet].Nodes[ip].Tag = dev;

            if (_cams.ContainsKey(dev.Signature))
            {
                tv_CamList.Nodes[subnet].Nodes[ip].Checked = _cams[dev.Signature].Checked;
            }
            else
            {
                _cams.Add(dev.Signature, new CameraInfo() { Checked = false, Cam = new CameraDevice(_camType) });

                tv_CamList.Nodes[subnet].Nodes[ip].Checked = _cams[dev.Signature].Checked;
            }
        }

        /// <summary>
        /// Enumerates with a throwaway device object. The tree is cleared only after GetDevices
        /// returns, so a failed enumeration leaves the old tree, and the expand and EndUpdate run
        /// either way.
        /// </summary>
        void RefreshCameraList()
        {
            tv_CamList.BeginUpdate();

            try
            {
                var cam = new CameraDevice(_camType);

                var devs = cam.GetDevices();

                tv_CamList.Nodes.Clear();
                tv_CamList.CheckBoxes = true;

                foreach (var dev in devs)
                {
                    AddCamera(dev);
                }
            }
            catch (Exception err)
            {
                Logger.Error(err.Message);
            }

            tv_CamList.ExpandAll();
            tv_CamList.EndUpdate();
        }

        private void bt_Refresh_Click(object sender, EventArgs e)
        {
            RefreshCameraList();
        }

        private void tv_CamList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                var hi = tv_CamList.HitTest(e.Location);
                // Only device nodes, level 1, can be edited; subnet nodes return here.
                if (hi.Node.Level != 1)
                    return;

                string sig = (hi.Node.Tag as DeviceInfo).Signature;

                // Only checked cameras are opened for editing.
                if (!_cams[sig].Checked)
                    return;

                EditCamera(_cams[sig].Cam);
            }
            catch (Exception err)
            {
                DialogUtils.ShowErrMsg(err.Message);
            }
        }

        private void tv_CamList_AfterSelect(object sender, TreeViewEventArgs e)
        {
            rtb_CamInfo.Text = "";
            try
            {
                if (e.Node.Level != 1)
                    return;

                var dev = e.Node.Tag as DeviceInfo;

                rtb_CamInfo.Text = dev.ToString();

                // The walk checks whether the node is a checked camera. _crrIdx is then its
                // position in Cameras, which shares indices with the capture array, or -1.
                bool found = false;

                foreach(TreeNode subnet in tv_CamList.Nodes)
                {
                    foreach(TreeNode n in subnet.Nodes)
                    {
                        var d = n.Tag as DeviceInfo;
                        if (_cams[d.Signature].Checked)
                        {
                            if (d.Signature == dev.Signature)
                            {
                                found = true;
                                break;
                            }
                        }
                    }

                    if (found)
                        break;
                }

                _crrIdx = found ? Cameras.IndexOf(_cams[dev.Signature].Cam) : -1;
            }
            catch(Exception err)
            {
                Logger.Error(err.Message);
            }
        }

        /// <summary>
        /// Checking a subnet node copies its state to every child. Each child change raises this
        /// handler again at level 1, which stores the same value. Unchecking a child leaves the
        /// parent as it is.
        /// </summary>
        private void tv_CamList_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (e.Node.Level == 0)
                {
                    foreach (TreeNode n in e.Node.Nodes)
                    {
                        _cams[(n.Tag as DeviceInfo).Signature].Checked = e.Node.Checked;
                        n.Checked = e.Node.Checked;
                    }
                }
                else if(e.Node.Level==1)
                {
                    _cams[(e.Node.Tag as DeviceInfo).Signature].Checked = e.Node.Checked;
                }
            }
            catch (Exception err)
            {
                Logger.Error(err.Message);
            }
        }

        /// <summary>
        /// Walks the tree in display order, and that order fixes Cameras indices. It connects each
        /// checked device not yet connected and turns off auto-reconnect on those that connected. A
        /// camera is added even if Connect left it unconnected. Each call appends one blank
        /// rectangle per camera to _camrois.
        /// </summary>
        List<CameraDevice> GetSelectedCameras()
        {
            var cams = new List<CameraDevice>();

            foreach (TreeNode subnet in tv_CamList.Nodes)
            {
                foreach (TreeNode n in subnet.Nodes)
                {
                    var d = n.Tag as DeviceInfo;
                    if (_cams[d.Signature].Checked)
                    {
                        var _cam = _cams[d.Signature].Cam;

                        if (!_cam.IsConnected)
                        {
                            _cam.Connect(d);
                        }

                        cams.Add(_cam);

                        _camrois.Add(new RectangleF());

                        if (_cam.IsConnected)
                        {
                            _cam.EnableAutoReconnect = false;
                        }
                    }
                }
            }

            return cams;
        }

        private void bt_Play_Click(object sender, EventArgs e)
        {
            try
            {
                _cap.Stop();

                // The preview captures at 5 frames per second.
                _cap.CaptureFPS = 5 ;

                // Clearing first keeps _camrois the same length as Cameras, which the grid drawing
                // indexes by camera.
                _camrois.Clear();

                Cameras = GetSelectedCameras();

                // With no camera checked, capture stays stopped.
                if (Cameras.Count > 0)
                {
                    _cap.SetCameras(Cameras.ToArray());
                    _cap.Start();
                }
            }
            catch (Exception err)
            {
                Logger.Error(err.Message);
            }
        }

        /// <summary>
        /// Capture pauses while the property dialog changes the device. Invalidate and
        /// UpdateSetting then run before capture resumes.
        /// </summary>
        private void EditCamera(CameraDevice cam)
        {
            try
            {
                if (_cap.Started)
                {
                    _cap.Pause();
                }

                var frm = new FormObjectProperty(cam);
                frm.ShowDialog();
                cam.Invalidate();

                UpdateSetting();

                _cap.Resume();
            }
            catch (Exception err)
            {
                DialogUtils.ShowErrMsg(err.Message);
            }
        }

        /// <summary>
        /// The click handler runs first so that, in grid mode, _crrIdx points at the cell under the
        /// cursor; a miss leaves -1 and nothing is edited.
        /// </summary>
        private void imgview_MouseDoubleClick(ImageView.MouseEventArgs e)
        {
            imgview_MouseClick(e);

            if (_crrIdx < 0 || _crrIdx >= Cameras.Count)
                return;

            EditCamera(Cameras[_crrIdx]);
        }

        private void imgview_MouseClick(ImageView.MouseEventArgs e)
        {
            try
            {
                // In single-camera mode a click keeps the current index.
                if (!ckb_ViewAll.Checked)
                    return;

                // A click outside every cell sets -1, which the single view treats as camera 0.
                _crrIdx = -1;
                for (int i = 0; i < _camrois.Count; i++)
                {
                    if (_camrois[i].Contains(e.ViewLocation))
                    {
                        _crrIdx = i;
                        break;
                    }
                }
            }
            catch (Exception err)
            {
                Logger.Error(err.Message);
            }
        }

        private void bt_OK_Click(object sender, EventArgs e)
        {
            _cap?.Stop();
            // Cameras is set before closing, so the closing handler keeps exactly these devices
            // connected.
            Cameras = GetSelectedCameras();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void bt_Cancel_Click(object sender, EventArgs e)
        {
            _cap?.Stop();
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void imgview_DoubleClick(object sender, EventArgs e)
        {

        }

        private void flatButton1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The JSON entry for each signature from the last Load; empty until then.
        /// </summary>
        Json _setting = new Json();

        /// <summary>
        /// Stops capture, disconnects every known device and replaces _cams with one checked entry
        /// per file item, each connected and read from its JSON. The tree is then rebuilt, and
        /// AddCamera restores those check marks for devices still found. Loaded devices absent from
        /// the enumeration get no node, so they are never selected. Preview restarts through the
        /// Play handler.
        /// </summary>
        private void Load(string file)
        {
            try
            {
                if (file == "")
                    return;

                _cap?.Stop();

                foreach (var cam in _cams.Values)
                {
                    cam.Cam?.Disconnect();
                }

                // The title shows which file is loaded.
                Text = $"MultiCameraConnect [{file}]";


                var js = Json.ReadFromFile(file);

                Cameras.Clear();
                _cams.Clear();

                _setting = new Json();

                for (int i = 0; i < js.Count; i++)
                {
                    var dev = new DeviceInfo();
                    dev.Read(js[i]["DeviceInfo"]);

                    var cam = new CameraDevice(_camType);
                    cam.Connect(dev);
                    cam.Read(js[i]);
                    cam.Invalidate();

                    _cams.Add(dev.Signature, new CameraInfo()
                    {
                        Cam = cam,
                        Checked = true
                    });

                    _setting[dev.Signature] = js[i];
                }

                UpdateSetting();

                RefreshCameraList();

                bt_Play_Click(null, null);
            }
            catch (Exception err)
            {
                DialogUtils.ShowErrMsg(err.Message + "\n" + err.StackTrace);
            }
        }

        /// <summary>
        /// Calls Write on each camera in _cams with the _setting entry under its signature. One
        /// failure ends the loop at that camera and is only logged.
        /// </summary>
        private void UpdateSetting()
        {
            try
            {
                foreach (var k in _cams.Values)
                {
                    k.Cam.Write(_setting[k.Cam.DeviceInfo.Signature]);
                }
            }
            catch (Exception err)
            {
                Logger.Error(err.Message);
            }
        }

        /// <summary>
        /// Reselects and connects the checked cameras, runs UpdateSetting, then serializes the
        /// Cameras list to the file.
        /// </summary>
        private void Save(string file)
        {
            try
            {
                if (file == "")
                    return;

                Cameras = GetSelectedCameras();

                UpdateSetting();

                var js = Cameras.ToJson();
                js.Save(file);

                DialogUtils.ShowInfoMsg($"File saved! ({file})");
            }
            catch (Exception err)
            {
                DialogUtils.ShowErrMsg(err.Message);
            }
        }

        private void bt_Save_Click(object sender, EventArgs e)
        {
            string file = "";

            // A fixed path from the constructor replaces the file dialog.
            if (_path=="")
            {
                file = DialogUtils.ShowSaveJsonFileDialog();
            }
            else
            {
                file = _path;
            }

            Save(file);
        }

        /// <summary>
        /// Empty means no fixed settings file. It also turns off saving on close.
        /// </summary>
        string _path = "";

        private void bt_Load_Click(object sender, EventArgs e)
        {
            string file = "";

            // As with Save, the fixed path skips the open dialog.
            if (_path == "")
            {
                file = DialogUtils.ShowOpenJsonFileDialog();
            }
            else
            {
                file = _path;
            }

            Load(file);
        }
    }
}
