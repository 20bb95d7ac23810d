/*
 * Test window for a 3D scanner: it connects a scanner chosen in a dialog, shows a live preview
 * image on a timer, captures point clouds into a list and the 3D viewer, and aligns the first two
 * clouds with ICP. Three semaphores share the work: _sem lets only one connect run at a time,
 * _semScan is taken by both the preview tick and SCAN so they don't drive the scanner together,
 * and _semRecon is held while the reconnect loop runs. A disconnect event is sent to the UI
 * thread, which starts Reconnect; that loop retries until the scanner connects or _shouldStopRecon
 * is set.
 */
using MitaBex.Controls;
using MitaBex.Math;
using MitaBex.MV;
using MitaBex.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MitaBex.App.Tools
{
    public partial class Form3DScannerTest : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        public Form3DScannerTest()
        {
            InitializeComponent();

            // pcv is created in InitializeComponent, so the wrapper can only be built after that
            // call.
            _pcv = new PointcloudViewer(pcv);

            this.FormClosed += Form3DScannerTest_FormClosed;
        }

        #region Events

        PointcloudViewer _pcv = null;
        HW.SolvatorScan _scanner = null;
        SemaphoreSlim _sem = new SemaphoreSlim(1);
        /// <summary>
        /// Polled by the reconnect loop; set on close or by a CONNECT click during reconnection,
        /// cleared when a new scanner is chosen.
        /// </summary>
        bool _shouldStopRecon = false;
        SemaphoreSlim _semRecon = new SemaphoreSlim(1);
        /// <summary>
        /// Shared by timer1_Tick and btSCAN_Click, so a preview capture and a scan can't overlap.
        /// </summary>
        SemaphoreSlim _semScan = new SemaphoreSlim(1);
        /// <summary>
        /// Clouds in scan order; ALIGN uses only indices 0 and 1.
        /// </summary>
        List<Pointcloud> _clouds = new List<Pointcloud>();
        private void Form3DScannerTest_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // The flag is set before Disconnect so a running reconnect loop exits at its next
                // check, at most one 3 s sleep later.
                _shouldStopRecon = true;
                _scanner?.Disconnect();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private async void btCONNECT_Click(object sender, EventArgs e)
        {
            // While reconnecting, a click only asks the loop to stop; a second click is needed to
            // open the dialog.
            if (_semRecon.CurrentCount == 0) { _shouldStopRecon = true;  return; }
            if (_sem.CurrentCount == 0) return;

            try
            {
                await _sem.WaitAsync();

                // Handlers are removed first so any event raised by disconnecting the old scanner
                // doesn't reach this form.
                if(_scanner != null)
                {
                    _scanner.ConnectedEvent    -= _scanner_DeviceConnectedEvent;
                    _scanner.DisconnectedEvent -= _scanner_DeviceDisconnectedEvent;
                }

                _scanner?.Disconnect();

                var frm = new FormAbeoscanConnect();
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    lbl_Info.Text ="NoDevice";
                    _scanner = frm.Scanner;
                    _shouldStopRecon = false;

                    if(_scanner != null)
                    {
                        _scanner.ConnectedEvent    += _scanner_DeviceConnectedEvent;
                        _scanner.DisconnectedEvent += _scanner_DeviceDisconnectedEvent;



                        // Connect and LoadProfile run on a pool thread; the connected handler
                        // marshals its UI update with BeginInvoke.
                        await Task.Run(() =>
                        {
                            _scanner.Connect();
                            if (_scanner.IsConnected) _scanner.LoadProfile("Default");
                            Logger.Info("Scanner ready!");
                        });

                        lbl_Info.Text = _scanner.Signature;
                        // Preview is shown and the timer started only when LIVE is checked and the
                        // connect succeeded.
                        iv.Visible = timer1.Enabled = ckb_Live.Checked && _scanner != null && _scanner.IsConnected;
                    }
                    else
                    {
                        lbl_Info.Text = "No Device";
                        iv.Visible = timer1.Enabled = false;
                    }
                }
                else
                {
                    // Dialog cancelled: the old scanner, already unhooked above, is dropped.
                    _scanner?.Disconnect();
                    _scanner = null;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
            finally
            {
                _sem.Release();
            }


        }

        /// <summary>
        /// From a worker thread the action is queued with BeginInvoke, so the caller doesn't wait
        /// for the UI.
        /// </summary>
        private void BInvoke(Action action)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(action);
            else
                action.Invoke();
        }

        /// <summary>
        /// Retries Connect every 3 s on a pool thread until it succeeds or _shouldStopRecon is set;
        /// _semRecon stays held the whole time so btCONNECT_Click can tell a loop is running.
        /// </summary>
        private async void Reconnect()
        {
            if (_scanner == null) return;
            if (_semRecon.CurrentCount == 0) { Logger.Warn("Already recon!"); return; }

            await _semRecon.WaitAsync();

            await Task.Run(() =>
            {
                while (!_shouldStopRecon)
                {
                    try
                    {
                        Logger.Debug("Trying to reconnect...");
                        _scanner.Connect();
                        if (_scanner.IsConnected)
                        {
                            _scanner.LoadProfile("Default");
                            break;
                        }
                    }
                    catch (Exception ex) { Logger.Error(ex.Message); }

                    Thread.Sleep(3000);
                }

                if (!_scanner.IsConnected && _shouldStopRecon) Logger.Warn("Reconnection stopped!");
                // Released inside the task, once the loop has ended either way.
                _semRecon.Release();
            });

            // HandleScannerDisconnected removed this handler, so it is added back only after a
            // successful reconnect; ConnectedEvent stays subscribed throughout.
            if (_scanner.IsConnected)
            {
                _scanner.DisconnectedEvent += _scanner_DeviceDisconnectedEvent;
                Logger.Info("Scanner ready!");
            }
        }

        private void _scanner_DeviceDisconnectedEvent(HW.SolvatorScan sender)
        {
            // The scanner may raise this off the UI thread, so the work is posted to it.
            BeginInvoke(new Action(HandleScannerDisconnected));
        }

        private void HandleScannerDisconnected()
        {
            try
            {
                // DoEvents lets the red state repaint before the blocking Disconnect call.
                lbl_Info.ForeColor = Abeo.Controls.SolarizedColorPalette.Red;   btCONNECT.ForeColor = Abeo.Controls.SolarizedColorPalette.Red;

                Application.DoEvents();

                // Unhooked before Disconnect so the disconnect can't re-enter this handler.
                _scanner.DisconnectedEvent -= _scanner_DeviceDisconnectedEvent;
                _scanner?.Disconnect();

                Reconnect();
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }

        private void _scanner_DeviceConnectedEvent(HW.SolvatorScan sender)
        {
            BeginInvoke(new Action(() =>
            {
                try
                {
                    lbl_Info.ForeColor = Abeo.Controls.SolarizedColorPalette.Green;   btCONNECT.ForeColor = Abeo.Controls.SolarizedColorPalette.Green;

                    btSCAN.Enabled = true;
                }
                catch (Exception ex) { Logger.Error(ex.Message); }
            }));

        }

        private async void timer1_Tick(object sender, EventArgs e)
        {
            // The timer turns itself off without a connected scanner; only CONNECT or the LIVE
            // switch turn it back on.
            if (_scanner == null || !_scanner.IsConnected) { timer1.Enabled = false; return; }
            // With a 200 ms interval, ticks that arrive while a scan or earlier preview holds
            // _semScan are skipped.
            if (_semScan.CurrentCount == 0) return;
            try
            {
                await _semScan.WaitAsync();

                await Task.Run(() =>
                {
                    try
                    {
                        // One preview frame: switch mode, start, trigger, capture a single image,
                        // stop.
                        _scanner.SetMode(HW.SolvatorScan_Mode.Preview);
                        _scanner.Camera.StartAcquisition();
                        _scanner.Camera.Trigger();
                        var image = _scanner.Camera.Capture();
                        _scanner.Camera.StopAcquisition();

                        iv.SetImage(image, false);
                    }
                    catch (Exception ex) { Logger.Error(ex.Message); }
                });

                // The inner catch keeps a failed capture from skipping this release.
                _semScan.Release();
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }

        private void ckb_Live_CheckedChangedEvent(Abeo.Controls.FlatCheckBox sender, bool isChecked)
        {
            try
            {
                iv.Visible = timer1.Enabled = isChecked;
            }
            catch (Exception ex) { Logger.Error(ex.Message); }
        }

        private async void btSCAN_Click(object sender, EventArgs e)
        {
            try
            {
                // These checks throw into the outer catch, which only logs the message.
                if (_scanner == null) throw new Exception("No Scanner!");
                if (!_scanner.IsConnected) throw new Exception("Scanner is not connected!");
                if (_semScan.CurrentCount == 0) throw new Exception("Scanner busy!");

                await _semScan.WaitAsync();

                await Task.Run(() =>
                {
                    try
                    {
                        // Each scan is appended to _clouds and drawn in gray; the viewer update is
                        // sent to the UI thread through BInvoke.
                        _scanner.SetMode(HW.SolvatorScan_Mode.Default);

                        var pc = _scanner.Scan();

                        _clouds.Add(pc);

                        BInvoke(new Action(() =>
                        {
                            _pcv.Add(pc, Color.Gray);
                            _pcv.Render();
                        }));


                    }
                    catch (Exception ex) { Logger.Error(ex.Message); }
                }); 
                
                _semScan.Release();
            }
            catch(Exception ex) { Logger.Error(ex.Message); }
        }

        private void btCLEAR_Click(object sender, EventArgs e)
        {
            // List and viewer are cleared together so ALIGN's indices 0 and 1 start again from the
            // next scans.
            _clouds.Clear();
            _pcv.Clear();
            _pcv.Render();
        }

        private void btALIGN_Click(object sender, EventArgs e)
        {
            try
            {
                // Needs at least two clouds; any after the second are ignored.
                if (_clouds.Count < 2) throw new Exception("Requires 2 clouds");

                var aligner    = new ICPAligner();
                // Cloning the reference leaves _clouds[0] unchanged by the alignment.
                var reference  = (_clouds[0].Clone() as Pointcloud);
                var moving     = Pointcloud.Combine(_clouds[1]);

                //just testing ...
                moving.Matrix = MitaBex.Math.Utils.CreateTransform( MitaBex.Math.Utils.RotXYZ_Deg(1, 2, 3), new Matrix31d(1,2,-3));

                // The returned error is logged with three decimals, e.g. 0.012.
                double error  = aligner.Apply(reference, moving);

                Logger.Log("Error: " + error.ToString("F3"));

                moving.ApplyTransform();
                // The viewer then shows only the aligned pair: reference in gray, moving in green.
                _pcv.Clear();
                _pcv.Add(reference, Color.Gray);
                _pcv.Add(moving, Color.Green);

                _pcv.Render();





            }
            catch(Exception ex) { Logger.Error(ex.Message); }
        }


        #endregion


    }
}
