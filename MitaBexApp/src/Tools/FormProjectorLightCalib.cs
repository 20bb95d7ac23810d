/*
 * Drives a scanner's projector over a TCP text protocol: the Connect button opens a socket to the
 * address in the IP box on port 12345, and every command then goes through Send as one
 * newline-terminated ASCII line whose reply is read back and logged. Send works only after the
 * connect handler has stored the stream in _ns, so every other handler depends on that first step.
 * Disconnect is the shared teardown, run both before each reconnect and when the form closes. The
 * colour buttons move three integer offsets within -10..10, send them, and replay a short LED test
 * so the operator can judge the result. While connected, a 3000 ms timer keeps the link alive. A
 * hidden ADMIN group, shown by a login action, writes the model and serial numbers.
 */
using System;
namespace MitaBex.App.Tools
{
    using MitaBex.App.Properties;
    using System.Collections.Generic;
    using System.Net.Sockets;
    using System.Windows.Forms;
    using SharpGL;
    using System.Drawing;
    using System.Diagnostics;
    using WeifenLuo.WinFormsUI.Docking;

    /// <summary>
    /// Derives from DockContent, so the form can be hosted as a docked panel as well as shown on
    /// its own.
    /// </summary>
    public class FormProjectorLightCalib: DockContent
    {
        private Abeo.Controls.Roundable.RoundTextbox tb_IP;
        private Abeo.Controls.FlatLabel flatLabel1;
        private Abeo.Controls.FlatButton flatButton1;
        /// <summary>
        /// Created in the components container with a 3000 ms interval. The connect handler also
        /// uses that interval as the stream's read timeout.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private Abeo.Controls.FlatButton flatButton2;
        private Abeo.Controls.FlatButton flatButton3;
        /// <summary>
        /// Read-only and filled only by code. Together with the GREEN and BLUE boxes it holds the
        /// current offset as int text, and the offset commands send that text unchanged.
        /// </summary>
        private Abeo.Controls.Roundable.RoundTextbox tb_RED;
        private Abeo.Controls.Roundable.RoundTextbox tb_GREEN;
        private Abeo.Controls.Roundable.RoundTextbox tb_BLUE;
        private Abeo.Controls.FlatLabel flatLabel3;
        private Abeo.Controls.FlatLabel flatLabel4;
        private Abeo.Controls.FlatLabel flatLabel5;
        private Abeo.Controls.FlatButton bt_EnableSSH;
        private Abeo.Controls.FlatLabel flatLabel2;
        private Abeo.Controls.FlatButton flatButton4;
        private Abeo.Controls.FlatButton flatButton5;
        private Abeo.Controls.FlatButton flatButton6;
        private Abeo.Controls.FlatButton flatButton7;
        private Abeo.Controls.FlatButton flatButton8;
        private Abeo.Controls.FlatButton flatButton9;
        private Abeo.Controls.Roundable.RoundTextbox tb_ScannerSerial;
        private Abeo.Controls.FlatLabel flatLabel6;
        private Abeo.Controls.FlatLabel flatLabel7;
        private Abeo.Controls.Roundable.RoundTextbox tb_CamSerial;
        private Abeo.Controls.FlatButton bt_SelectCam;
        private Abeo.Controls.FlatLabel flatLabel8;
        /// <summary>
        /// A drop-down list with two fixed items, so SelectedItem is one of those strings or
        /// nothing.
        /// </summary>
        private Abeo.Controls.FlatComboBox cbb_ScannerModel;
        private Abeo.Controls.FlatButton flatButton10;
        /// <summary>
        /// Starts hidden. It holds the model, serial, WRITE INFO and Enable SSH controls.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox1;
        private Abeo.Controls.FlatButton flatButton11;
        private Abeo.Controls.Roundable.RoundTextbox tb_ScannerName;
        private Abeo.Controls.FlatButton flatButton12;
        private Abeo.Controls.FlatLabel flatLabel9;
        private System.ComponentModel.IContainer components = null;

        public FormProjectorLightCalib()
        {
            // Every control must exist before the lines below touch them.
            InitializeComponent();
            // Closing the form always runs Disconnect, which stops the keep-alive timer and closes
            // the socket.
            this.FormClosed += FormProjectorLightCalib_FormClosed;
            // The ADMIN group is shown only through this action. BeginInvoke posts the change to
            // this form's UI thread whichever thread runs the action.
            MitaBex.Dialogs.DialogLogin.AddAction("ADMIN_UNLOCK_CODE", () =>
            {
                this.BeginInvoke(new Action(() => 
                {
                    this.groupBox1.Visible = true;
                }));
            });

            // The serial and name boxes start empty, so the empty checks in WRITE INFO and SET
            // NAME need values entered in this session.
            tb_CamSerial.Text = "";
            tb_ScannerSerial.Text = "";
            tb_ScannerName.Text = "";
        }

        private void FormProjectorLightCalib_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Disconnect logs its own errors, so closing never throws from here.
            Disconnect();
        }

        /// <summary>
        /// The stream is closed before the client. Failures are logged, so closing the form always
        /// finishes.
        /// </summary>
        private void Disconnect()
        {
            try
            {
                // Stopping the timer first means no tick can queue another keep_alive once the
                // socket is closing.
                timer1.Stop();
                // The fields are closed but not set to null, so Send's check depends on Connected
                // after Close.
                if (_ns != null) _ns.Close();
                if (_client != null && _client.Connected)
                {
                    _client.Close();
                }
                Logger.Log("Disconnected!");
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Sends one command and waits for its reply on the UI thread. It does nothing when not
        /// connected, and it logs exceptions without rethrowing, so callers' catch blocks never see
        /// socket errors.
        /// </summary>
        void Send(string msg, bool log = true)
        {
            try
            {
                // All three checks must pass. If any fails the method returns quietly, so callers
                // cannot tell a skipped command from one that was sent.
                if (_ns != null && _client != null && _client.Connected)
                {
                    // One 512-byte buffer is used both to drain old data and to read the reply.
                    byte[] buffer = new byte[512];

                    //복수의 명령을 한번에 보낼경우에 예전 패킷이 무시될수 있기에 
                    //읽을수 있는 모든 데이터를 읽어서 폐기한다 
                    while (_ns.DataAvailable)
                        _ns.Read(buffer, 0, 512);

                    if (log) Logger.Debug("SEND: " + msg);
                    // CR and LF become spaces so one call always sends exactly one command line.
                    // The trailing "\n" ends the command.
                    byte[] data = System.Text.Encoding.ASCII.GetBytes(msg.Replace("\r", " ").Replace("\n", " ") + "\n");
                    // Write may block until the bytes are accepted. There is no write timeout
                    // here.
                    _ns.Write(data, 0, data.Length);

                    // Each pass reads at most 512 bytes, waits 100 ms, and loops while more has
                    // arrived. Reply bytes that arrive later stay in the stream until the next
                    // Send drains them, so they are never logged. Read blocks until the scanner
                    // sends at least one byte or the stream's read timeout passes.
                    do
                    {
                        // If nothing arrives within ReadTimeout (3000 ms, set at connect), Read
                        // throws an IOException, which the catch below logs.
                        int len = _ns.Read(buffer, 0, 512);
                        // Example: the bytes "OK\r\nvalue\r\n" trim to "OK\r\nvalue", become
                        // "OK\nvalue", and split into "OK" and "value". Only "value" is logged. A
                        // line cut across two reads is logged as two pieces.
                        string[] lines = System.Text.Encoding.ASCII.GetString(buffer, 0, len).Trim().Replace("\r\n", "\n").Split('\n');
                        foreach (var line in lines)
                        {
                            // OK and ERROR status lines are dropped from the log. Only other reply
                            // lines are written as RECV.
                            if (line.StartsWith("ERROR"))
                            {
                                continue;
                            }
                            else if (line.StartsWith("OK"))
                            {
                                continue;
                            }
                            if (log) Logger.Debug("RECV: " + line);
                        }
                        // The pause gives the scanner time to send the rest of a multi-part reply
                        // before DataAvailable is checked again.
                        System.Threading.Thread.Sleep(100);
                    } while (_ns.DataAvailable);
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged. The stack trace is lost here.
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// The WinForms timer ticks on the UI thread every 3000 ms, so a keep_alive never
        /// interleaves with another command's exchange. Logging is off to keep the log readable.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // Send catches its own errors, so this handler's catch is reached only on failures
                // outside Send.
                Send("keep_alive", false);
            }
            catch (Exception err) { Logger.Error(err.Message); }
        }

        /// <summary>
        /// Shared connection state. It is created in the connect handler, read by Send, and closed
        /// by Disconnect.
        /// </summary>
        TcpClient _client = null;
        NetworkStream _ns = null;

        private void flatButton1_Click(object sender, EventArgs e)
        {
            try
            {
                // Drops any earlier socket and stops the timer before reconnecting.
                Disconnect();

                // A fresh client is needed on each connect because the previous one was closed in
                // Disconnect.
                _client = new TcpClient();
                // This blocks the UI thread until the connection succeeds or fails. A failure
                // throws a SocketException and the catch below handles it.
                _client.Connect(this.tb_IP.Text, 12345);
                if (_client.Connected)
                {
                    Logger.Info("CONNECTED " + this.tb_IP.Text);

                    // The stream must be set before Send, which does nothing without it. The timer
                    // starts only after the setup and get_info commands, and their replies only
                    // reach the log.
                    _ns = _client.GetStream();
                    // A reply that takes longer than the keep-alive interval makes Read throw
                    // inside Send.
                    _ns.ReadTimeout = timer1.Interval;
                    Send("set_exposure 33333", true);
                    Send("setup_ps4", true);

                    Send("get_info model", true);
                    Send("get_info serial", true);
                    Send("get_info cam_serial", true);
                    Send("get_info name", true);

                    // The timer starts only after a successful connect, so a failed attempt leaves
                    // it stopped.
                    timer1.Start();
                }
            }
            catch (Exception ex)
            {
                // The button state below still runs after a failed connect and disables Enable
                // SSH.
                Logger.Error(ex.Message);
            }
            // Enable SSH is usable only while connected.
            this.bt_EnableSSH.Enabled = _client.Connected;
        }
        /// <summary>
        /// The form is disabled while the thread sleeps, so the sequence runs for about one second
        /// with LED power 10 10 10.
        /// </summary>
        private void bt_TEST_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            try
            {
                // Each Send waits for its reply before returning, so start_sequence goes out only
                // after set_led_pwr has been answered or its read has timed out.
                Send("set_led_pwr 10 10 10", true);
                Send("start_sequence", true);
                // The total time the form is disabled also includes the reply wait of each Send.
                System.Threading.Thread.Sleep(1000);
                Send("stop_sequence", true);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
            // This is reached on every path because Send catches its own errors, so the form
            // always comes back enabled.
            this.Enabled = true;
        }

        private void flatButton3_Click(object sender, EventArgs e)
        {
            try
            {
                Send("set_led_pwr_offset " + tb_RED.Text + " " + tb_GREEN.Text + " " + tb_BLUE.Text, true);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void bt_EnableSSH_Click(object sender, EventArgs e)
        {
            // The button is enabled only after a successful connect, though Send checks the
            // connection again anyway.
            Send("sys_cmd systemctl start ssh", true);
        }

        /// <summary>
        /// Sends the offsets and then reruns the test, so the operator sees every change straight
        /// away.
        /// </summary>
        private void SetOffset()
        {
            Send("set_led_pwr_offset " + tb_RED.Text + " " + tb_GREEN.Text + " " + tb_BLUE.Text, true);
            // The test handler ignores its sender and arguments, so passing null is harmless.
            bt_TEST_Click(null, null);
        }

        private void bt_RESET_COLOR_Click(object sender, EventArgs e)
        {
            try
            {
                tb_RED.Text = "0";
                tb_GREEN.Text = "0";
                tb_BLUE.Text = "0";
                // Sends "set_led_pwr_offset 0 0 0" and then runs the test once.
                SetOffset();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Offsets stay within -10..10. The check compares text, which works because the boxes are
        /// read-only and only these methods write int.ToString() values into them. For example, "9"
        /// becomes "10", and the next call leaves it at "10".
        /// </summary>
        private void AddRed()
        {
            if (tb_RED.Text == "10") return;
            // int.Parse throws a FormatException if the text is not an integer. Each caller's
            // catch logs it.
            tb_RED.Text = (int.Parse(tb_RED.Text) + 1).ToString();
        }

        private void AddGreen()
        {
            if (tb_GREEN.Text == "10") return;
            tb_GREEN.Text = (int.Parse(tb_GREEN.Text) + 1).ToString();
        }

        private void AddBlue()
        {
            if (tb_BLUE.Text == "10") return;
            tb_BLUE.Text = (int.Parse(tb_BLUE.Text) + 1).ToString();
        }

        private void SubRed()
        {
            if (tb_RED.Text == "-10") return;
            // Decrement mirror of the add methods. For example, "-9" becomes "-10", and the next
            // call stops at "-10".
            tb_RED.Text = (int.Parse(tb_RED.Text) - 1).ToString();
        }

        private void SubGreen()
        {
            if (tb_GREEN.Text == "-10") return;
            tb_GREEN.Text = (int.Parse(tb_GREEN.Text) - 1).ToString();
        }

        private void SubBlue()
        {
            if (tb_BLUE.Text == "-10") return;
            tb_BLUE.Text = (int.Parse(tb_BLUE.Text) - 1).ToString();
        }

        private void bt_SeeRED_Click(object sender, EventArgs e)
        {
            try
            {
                // Exact equality means only Shift on its own subtracts. Shift combined with
                // another modifier counts as a plain click.
                if (ModifierKeys == Keys.Shift)
                {
                    SubRed();
                }
                else
                {
                    // Seeing a colour raises the channels that do not make it. For example,
                    // offsets 0 0 0 plus a RED click give 0 1 1, and "set_led_pwr_offset 0 1 1" is
                    // sent.
                    AddGreen();
                    AddBlue();
                }
                // This runs even when an Add or Sub has hit its limit, so the offsets are resent
                // and the test replays with unchanged values.
                SetOffset();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        private void bt_SeeGREEN_Click(object sender, EventArgs e)
        {
            try
            {
                if (ModifierKeys == Keys.Shift)
                {
                    SubGreen();
                }
                else
                {
                    // Example: offsets 0 0 0 plus a GREEN click give 1 0 1, and
                    // "set_led_pwr_offset 1 0 1" is sent.
                    AddRed();
                    AddBlue();
                }
                SetOffset();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        private void bt_SeeBLUE_Click(object sender, EventArgs e)
        {
            try
            {
                if (ModifierKeys == Keys.Shift)
                {
                    SubBlue();
                }
                else
                {
                    // Example: offsets 0 0 0 plus a BLUE click give 1 1 0.
                    AddRed();
                    AddGreen();
                }
                SetOffset();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        private void bt_SeeCyan_Click(object sender, EventArgs e)
        {
            try
            {
                // Cyan is green plus blue, so Shift lowers both, and a plain click raises red
                // instead.
                if (ModifierKeys == Keys.Shift)
                {
                    SubGreen();
                    SubBlue();
                }
                else
                {
                    // Example: offsets 0 0 0 plus a plain cyan click give 1 0 0.
                    AddRed();
                }
                SetOffset();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        private void bt_SeeMagenta_Click(object sender, EventArgs e)
        {
            try
            {
                if (ModifierKeys == Keys.Shift)
                {
                    // Magenta here is red plus blue, so Shift lowers both, and a plain click
                    // raises green instead.
                    SubRed();
                    SubBlue();
                }
                else
                {
                    AddGreen();
                }
                SetOffset();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        private void bt_SeeORANGE_Click(object sender, EventArgs e)
        {
            try
            {
                // Here orange is treated as red plus green. Shift lowers those two, and a plain
                // click raises blue.
                if (ModifierKeys == Keys.Shift)
                {
                    SubRed();
                    SubGreen();
                }
                else
                {
                    // Example: offsets 0 0 0 plus a plain orange click give 0 0 1.
                    AddBlue();
                }
                SetOffset();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        private void bt_SelectCam_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog is modal, and its Camera is read only when it returns OK.
                var frm = new MitaBex.Controls.FormCameraConnect();
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // The camera serial box is disabled, so this dialog is its only source.
                    this.tb_CamSerial.Text = frm.Camera.DeviceInfo.Serial;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        private void bt_WriteInfo_Click(object sender, EventArgs e)
        {
            try
            {
                // All checks run before the permission prompt, so a refused or invalid write sends
                // nothing.
                if (_client == null || _client.Connected == false) throw new Exception("Scanner is not connected!");
                // SelectedIndex is -1 until an item has been picked.
                if (this.cbb_ScannerModel.SelectedIndex < 0) throw new Exception("Model is not selected");
                // Trim is applied only for this check. The text is sent untrimmed.
                if (this.tb_ScannerSerial.Text.Trim() == "") throw new Exception("Scanner serial is empty");
                if (this.tb_CamSerial.Text.Trim() == "") throw new Exception("Camera serial is empty");

                // A refused prompt returns without an error dialog or log entry.
                if (DialogUtils.AskForPermission() == false) return;

                // Each write waits for its reply before the next is sent.
                Send("set_info model " + this.cbb_ScannerModel.SelectedItem.ToString(), true);
                Send("set_info serial " + this.tb_ScannerSerial.Text, true);
                Send("set_info cam_serial " + this.tb_CamSerial.Text, true);

                // This is sent last so that all three set_info writes go out before lc4500_server
                // is stopped.
                Send("sys_cmd pkill lc4500_server", true);
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this one also shows the error to the user, so failed
                // checks appear as dialogs.
                DialogUtils.ShowErrMsg(ex.Message);
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        /// <summary>
        /// The result is ignored here. The group is revealed by the action registered in the
        /// constructor.
        /// </summary>
        private void bt_unlock_admin_Click(object sender, EventArgs e)
        {
            // Whether the group appears depends only on that action being invoked, not on this
            // call's return value.
            DialogUtils.AskForPermission();
        }

        private void bt_SetName_Click(object sender, EventArgs e)
        {
            try
            {
                // Failed checks are only logged here. No dialog appears and no permission prompt
                // runs, unlike WRITE INFO.
                if (_client == null || _client.Connected == false) throw new Exception("Scanner is not connected!");
                if (this.tb_ScannerName.Text.Trim() == "") throw new Exception("Scanner name is empty");
                // Send turns any CR or LF in the name into spaces, so the name always goes out as
                // one command line.
                Send("set_info name " + tb_ScannerName.Text, true);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        /// <summary>
        /// The components container owns timer1, so disposing it also disposes the timer.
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
        /// Builds and places the controls and wires their handlers. flatButton1 connects,
        /// flatButton2 runs the test, flatButton3 resets the offsets, flatButton4 to flatButton9
        /// are the colour buttons, flatButton10 writes the info, flatButton11 unlocks admin mode
        /// and flatButton12 sets the name.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tb_IP = new Abeo.Controls.Roundable.RoundTextbox();
            this.flatLabel1 = new Abeo.Controls.FlatLabel();
            this.flatButton1 = new Abeo.Controls.FlatButton();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.flatButton2 = new Abeo.Controls.FlatButton();
            this.flatButton3 = new Abeo.Controls.FlatButton();
            this.tb_RED = new Abeo.Controls.Roundable.RoundTextbox();
            this.tb_GREEN = new Abeo.Controls.Roundable.RoundTextbox();
            this.tb_BLUE = new Abeo.Controls.Roundable.RoundTextbox();
            this.flatLabel3 = new Abeo.Controls.FlatLabel();
            this.flatLabel4 = new Abeo.Controls.FlatLabel();
            this.flatLabel5 = new Abeo.Controls.FlatLabel();
            this.bt_EnableSSH = new Abeo.Controls.FlatButton();
            this.flatLabel2 = new Abeo.Controls.FlatLabel();
            this.flatButton4 = new Abeo.Controls.FlatButton();
            this.flatButton5 = new Abeo.Controls.FlatButton();
            this.flatButton6 = new Abeo.Controls.FlatButton();
            this.flatButton7 = new Abeo.Controls.FlatButton();
            this.flatButton8 = new Abeo.Controls.FlatButton();
            this.flatButton9 = new Abeo.Controls.FlatButton();
            this.tb_ScannerSerial = new Abeo.Controls.Roundable.RoundTextbox();
            this.flatLabel6 = new Abeo.Controls.FlatLabel();
            this.flatLabel7 = new Abeo.Controls.FlatLabel();
            this.tb_CamSerial = new Abeo.Controls.Roundable.RoundTextbox();
            this.bt_SelectCam = new Abeo.Controls.FlatButton();
            this.flatLabel8 = new Abeo.Controls.FlatLabel();
            this.cbb_ScannerModel = new Abeo.Controls.FlatComboBox();
            this.flatButton10 = new Abeo.Controls.FlatButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.flatButton11 = new Abeo.Controls.FlatButton();
            this.tb_ScannerName = new Abeo.Controls.Roundable.RoundTextbox();
            this.flatButton12 = new Abeo.Controls.FlatButton();
            this.flatLabel9 = new Abeo.Controls.FlatLabel();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tb_IP
            // 
            this.tb_IP.BackColor = System.Drawing.Color.Transparent;
            this.tb_IP.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.tb_IP.BorderCorners = Abeo.Controls.Roundable.Corners.TopLeft | Abeo.Controls.Roundable.Corners.TopRight | Abeo.Controls.Roundable.Corners.BottomLeft | Abeo.Controls.Roundable.Corners.BottomRight;
            this.tb_IP.BorderRadius = 3;
            this.tb_IP.BorderThickness = 0;
            this.tb_IP.ContentBackColor = System.Drawing.Color.FromArgb(0, 66, 77);
            this.tb_IP.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.tb_IP.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.tb_IP.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.tb_IP.DebugMode = false;
            this.tb_IP.EnforceContent = Abeo.Controls.Roundable.RoundTextbox.EnforceType.IPAddress;
            this.tb_IP.Font = new System.Drawing.Font("Consolas", 14F);
            this.tb_IP.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.tb_IP.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.tb_IP.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.tb_IP.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.tb_IP.Icon = null;
            this.tb_IP.IconPortion = 0.3F;
            this.tb_IP.IconSize = 24;
            this.tb_IP.IconVisible = false;
            this.tb_IP.Image = null;
            this.tb_IP.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.tb_IP.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.tb_IP.Location = new System.Drawing.Point(40, 10);
            this.tb_IP.Name = "tb_IP";
            this.tb_IP.Padding = new System.Windows.Forms.Padding(6);
            this.tb_IP.PasswordChar = '\0';
            this.tb_IP.ReadOnly = false;
            this.tb_IP.Size = new System.Drawing.Size(195, 34);
            this.tb_IP.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.tb_IP.TabIndex = 0;
            this.tb_IP.TabStop = false;
            this.tb_IP.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.tb_IP.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.tb_IP.TagOffset = 5;
            this.tb_IP.TagVisible = false;
            this.tb_IP.TagWidth = 5;
            this.tb_IP.Text = "192.168.1.10";
            this.tb_IP.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tb_IP.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.tb_IP.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // flatLabel1
            // 
            this.flatLabel1.BackColor = System.Drawing.Color.Transparent;
            this.flatLabel1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatLabel1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatLabel1.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatLabel1.Location = new System.Drawing.Point(15, 15);
            this.flatLabel1.Name = "flatLabel1";
            this.flatLabel1.Size = new System.Drawing.Size(23, 21);
            this.flatLabel1.TabIndex = 1;
            this.flatLabel1.Text = "IP";
            this.flatLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // flatButton1
            // 
            this.flatButton1.BackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.flatButton1.BorderColor = System.Drawing.Color.Empty;
            this.flatButton1.BorderSize = 0;
            this.flatButton1.FlatAppearance.BorderSize = 0;
            this.flatButton1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.flatButton1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatButton1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatButton1.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.flatButton1.Location = new System.Drawing.Point(240, 10);
            this.flatButton1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.flatButton1.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton1.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.flatButton1.Name = "flatButton1";
            this.flatButton1.Size = new System.Drawing.Size(90, 32);
            this.flatButton1.TabIndex = 2;
            this.flatButton1.TabStop = false;
            this.flatButton1.Text = "Connect";
            this.flatButton1.UseVisualStyleBackColor = false;
            this.flatButton1.Click += new System.EventHandler(this.flatButton1_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 3000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // flatButton2
            // 
            this.flatButton2.BackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.flatButton2.BorderColor = System.Drawing.Color.Empty;
            this.flatButton2.BorderSize = 0;
            this.flatButton2.FlatAppearance.BorderSize = 0;
            this.flatButton2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.flatButton2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatButton2.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatButton2.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.flatButton2.Location = new System.Drawing.Point(45, 225);
            this.flatButton2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.flatButton2.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton2.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.flatButton2.Name = "flatButton2";
            this.flatButton2.Size = new System.Drawing.Size(90, 32);
            this.flatButton2.TabIndex = 3;
            this.flatButton2.TabStop = false;
            this.flatButton2.Text = "TEST";
            this.flatButton2.UseVisualStyleBackColor = false;
            this.flatButton2.Click += new System.EventHandler(this.bt_TEST_Click);
            // 
            // flatButton3
            // 
            this.flatButton3.BackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.flatButton3.BorderColor = System.Drawing.Color.Empty;
            this.flatButton3.BorderSize = 0;
            this.flatButton3.FlatAppearance.BorderSize = 0;
            this.flatButton3.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.flatButton3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatButton3.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatButton3.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.flatButton3.Location = new System.Drawing.Point(255, 75);
            this.flatButton3.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.flatButton3.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton3.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.flatButton3.Name = "flatButton3";
            this.flatButton3.Size = new System.Drawing.Size(170, 32);
            this.flatButton3.TabIndex = 3;
            this.flatButton3.TabStop = false;
            this.flatButton3.Text = "RESET COLOR OFFSET";
            this.flatButton3.UseVisualStyleBackColor = false;
            this.flatButton3.Click += new System.EventHandler(this.bt_RESET_COLOR_Click);
            // 
            // tb_RED
            // 
            this.tb_RED.BackColor = System.Drawing.Color.Transparent;
            this.tb_RED.BorderColor = System.Drawing.Color.FromArgb(231, 76, 60);
            this.tb_RED.BorderCorners = Abeo.Controls.Roundable.Corners.TopLeft | Abeo.Controls.Roundable.Corners.TopRight | Abeo.Controls.Roundable.Corners.BottomLeft | Abeo.Controls.Roundable.Corners.BottomRight;
            this.tb_RED.BorderRadius = 3;
            this.tb_RED.BorderThickness = 1;
            this.tb_RED.ContentBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.tb_RED.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.tb_RED.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.tb_RED.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.tb_RED.DebugMode = false;
            this.tb_RED.EnforceContent = Abeo.Controls.Roundable.RoundTextbox.EnforceType.Integer;
            this.tb_RED.Font = new System.Drawing.Font("Consolas", 14F);
            this.tb_RED.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.tb_RED.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.tb_RED.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.tb_RED.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.tb_RED.Icon = null;
            this.tb_RED.IconPortion = 0.3F;
            this.tb_RED.IconSize = 24;
            this.tb_RED.IconVisible = false;
            this.tb_RED.Image = null;
            this.tb_RED.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.tb_RED.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.tb_RED.Location = new System.Drawing.Point(40, 75);
            this.tb_RED.Name = "tb_RED";
            this.tb_RED.Padding = new System.Windows.Forms.Padding(6);
            this.tb_RED.PasswordChar = '\0';
            this.tb_RED.ReadOnly = true;
            this.tb_RED.Size = new System.Drawing.Size(65, 34);
            this.tb_RED.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.tb_RED.TabIndex = 1;
            this.tb_RED.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.tb_RED.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.tb_RED.TagOffset = 5;
            this.tb_RED.TagVisible = false;
            this.tb_RED.TagWidth = 5;
            this.tb_RED.Text = "0";
            this.tb_RED.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tb_RED.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.tb_RED.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // tb_GREEN
            // 
            this.tb_GREEN.BackColor = System.Drawing.Color.Transparent;
            this.tb_GREEN.BorderColor = System.Drawing.Color.FromArgb(40, 174, 96);
            this.tb_GREEN.BorderCorners = Abeo.Controls.Roundable.Corners.TopLeft | Abeo.Controls.Roundable.Corners.TopRight | Abeo.Controls.Roundable.Corners.BottomLeft | Abeo.Controls.Roundable.Corners.BottomRight;
            this.tb_GREEN.BorderRadius = 3;
            this.tb_GREEN.BorderThickness = 1;
            this.tb_GREEN.ContentBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.tb_GREEN.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.tb_GREEN.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.tb_GREEN.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.tb_GREEN.DebugMode = false;
            this.tb_GREEN.EnforceContent = Abeo.Controls.Roundable.RoundTextbox.EnforceType.Integer;
            this.tb_GREEN.Font = new System.Drawing.Font("Consolas", 14F);
            this.tb_GREEN.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.tb_GREEN.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.tb_GREEN.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.tb_GREEN.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.tb_GREEN.Icon = null;
            this.tb_GREEN.IconPortion = 0.3F;
            this.tb_GREEN.IconSize = 24;
            this.tb_GREEN.IconVisible = false;
            this.tb_GREEN.Image = null;
            this.tb_GREEN.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.tb_GREEN.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.tb_GREEN.Location = new System.Drawing.Point(110, 75);
            this.tb_GREEN.Name = "tb_GREEN";
            this.tb_GREEN.Padding = new System.Windows.Forms.Padding(6);
            this.tb_GREEN.PasswordChar = '\0';
            this.tb_GREEN.ReadOnly = true;
            this.tb_GREEN.Size = new System.Drawing.Size(65, 34);
            this.tb_GREEN.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.tb_GREEN.TabIndex = 2;
            this.tb_GREEN.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.tb_GREEN.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.tb_GREEN.TagOffset = 5;
            this.tb_GREEN.TagVisible = false;
            this.tb_GREEN.TagWidth = 5;
            this.tb_GREEN.Text = "0";
            this.tb_GREEN.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tb_GREEN.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.tb_GREEN.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // tb_BLUE
            // 
            this.tb_BLUE.BackColor = System.Drawing.Color.Transparent;
            this.tb_BLUE.BorderColor = System.Drawing.Color.FromArgb(25, 181, 254);
            this.tb_BLUE.BorderCorners = Abeo.Controls.Roundable.Corners.TopLeft | Abeo.Controls.Roundable.Corners.TopRight | Abeo.Controls.Roundable.Corners.BottomLeft | Abeo.Controls.Roundable.Corners.BottomRight;
            this.tb_BLUE.BorderRadius = 3;
            this.tb_BLUE.BorderThickness = 1;
            this.tb_BLUE.ContentBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.tb_BLUE.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.tb_BLUE.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.tb_BLUE.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.tb_BLUE.DebugMode = false;
            this.tb_BLUE.EnforceContent = Abeo.Controls.Roundable.RoundTextbox.EnforceType.Integer;
            this.tb_BLUE.Font = new System.Drawing.Font("Consolas", 14F);
            this.tb_BLUE.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.tb_BLUE.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.tb_BLUE.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.tb_BLUE.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.tb_BLUE.Icon = null;
            this.tb_BLUE.IconPortion = 0.3F;
            this.tb_BLUE.IconSize = 24;
            this.tb_BLUE.IconVisible = false;
            this.tb_BLUE.Image = null;
            this.tb_BLUE.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.tb_BLUE.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.tb_BLUE.Location = new System.Drawing.Point(180, 75);
            this.tb_BLUE.Name = "tb_BLUE";
            this.tb_BLUE.Padding = new System.Windows.Forms.Padding(6);
            this.tb_BLUE.PasswordChar = '\0';
            this.tb_BLUE.ReadOnly = true;
            this.tb_BLUE.Size = new System.Drawing.Size(65, 34);
            this.tb_BLUE.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.tb_BLUE.TabIndex = 3;
            this.tb_BLUE.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.tb_BLUE.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.tb_BLUE.TagOffset = 5;
            this.tb_BLUE.TagVisible = false;
            this.tb_BLUE.TagWidth = 5;
            this.tb_BLUE.Text = "0";
            this.tb_BLUE.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tb_BLUE.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.tb_BLUE.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // flatLabel3
            // 
            this.flatLabel3.BackColor = System.Drawing.Color.Transparent;
            this.flatLabel3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatLabel3.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatLabel3.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatLabel3.Location = new System.Drawing.Point(50, 55);
            this.flatLabel3.Name = "flatLabel3";
            this.flatLabel3.Size = new System.Drawing.Size(50, 21);
            this.flatLabel3.TabIndex = 1;
            this.flatLabel3.Text = "RED";
            this.flatLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // flatLabel4
            // 
            this.flatLabel4.BackColor = System.Drawing.Color.Transparent;
            this.flatLabel4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatLabel4.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatLabel4.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatLabel4.Location = new System.Drawing.Point(115, 55);
            this.flatLabel4.Name = "flatLabel4";
            this.flatLabel4.Size = new System.Drawing.Size(60, 21);
            this.flatLabel4.TabIndex = 1;
            this.flatLabel4.Text = "GREEN";
            this.flatLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // flatLabel5
            // 
            this.flatLabel5.BackColor = System.Drawing.Color.Transparent;
            this.flatLabel5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatLabel5.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatLabel5.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatLabel5.Location = new System.Drawing.Point(185, 55);
            this.flatLabel5.Name = "flatLabel5";
            this.flatLabel5.Size = new System.Drawing.Size(55, 21);
            this.flatLabel5.TabIndex = 1;
            this.flatLabel5.Text = "BLUE";
            this.flatLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bt_EnableSSH
            // 
            this.bt_EnableSSH.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.bt_EnableSSH.BackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.bt_EnableSSH.BorderColor = System.Drawing.Color.Empty;
            this.bt_EnableSSH.BorderSize = 0;
            this.bt_EnableSSH.Enabled = false;
            this.bt_EnableSSH.FlatAppearance.BorderSize = 0;
            this.bt_EnableSSH.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.bt_EnableSSH.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.bt_EnableSSH.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_EnableSSH.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.bt_EnableSSH.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.bt_EnableSSH.Location = new System.Drawing.Point(315, 20);
            this.bt_EnableSSH.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.bt_EnableSSH.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.bt_EnableSSH.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.bt_EnableSSH.Name = "bt_EnableSSH";
            this.bt_EnableSSH.Size = new System.Drawing.Size(120, 32);
            this.bt_EnableSSH.TabIndex = 5;
            this.bt_EnableSSH.TabStop = false;
            this.bt_EnableSSH.Text = "Enable SSH";
            this.bt_EnableSSH.UseVisualStyleBackColor = false;
            this.bt_EnableSSH.Click += new System.EventHandler(this.bt_EnableSSH_Click);
            // 
            // flatLabel2
            // 
            this.flatLabel2.BackColor = System.Drawing.Color.Transparent;
            this.flatLabel2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatLabel2.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatLabel2.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatLabel2.Location = new System.Drawing.Point(40, 120);
            this.flatLabel2.Name = "flatLabel2";
            this.flatLabel2.Size = new System.Drawing.Size(355, 21);
            this.flatLabel2.TabIndex = 1;
            this.flatLabel2.Text = "What do you see? (Click = add, Shift+Click = sub)";
            this.flatLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // flatButton4
            // 
            this.flatButton4.BackColor = System.Drawing.Color.FromArgb(231, 76, 60);
            this.flatButton4.BorderColor = System.Drawing.Color.Empty;
            this.flatButton4.BorderSize = 0;
            this.flatButton4.FlatAppearance.BorderSize = 0;
            this.flatButton4.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton4.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.flatButton4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatButton4.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatButton4.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.flatButton4.Location = new System.Drawing.Point(45, 145);
            this.flatButton4.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.flatButton4.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton4.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.flatButton4.Name = "flatButton4";
            this.flatButton4.Size = new System.Drawing.Size(90, 36);
            this.flatButton4.TabIndex = 3;
            this.flatButton4.TabStop = false;
            this.flatButton4.UseVisualStyleBackColor = false;
            this.flatButton4.Click += new System.EventHandler(this.bt_SeeRED_Click);
            // 
            // flatButton5
            // 
            this.flatButton5.BackColor = System.Drawing.Color.FromArgb(48, 204, 113);
            this.flatButton5.BorderColor = System.Drawing.Color.Empty;
            this.flatButton5.BorderSize = 0;
            this.flatButton5.FlatAppearance.BorderSize = 0;
            this.flatButton5.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton5.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.flatButton5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatButton5.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatButton5.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.flatButton5.Location = new System.Drawing.Point(135, 145);
            this.flatButton5.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.flatButton5.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton5.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.flatButton5.Name = "flatButton5";
            this.flatButton5.Size = new System.Drawing.Size(90, 36);
            this.flatButton5.TabIndex = 3;
            this.flatButton5.TabStop = false;
            this.flatButton5.UseVisualStyleBackColor = false;
            this.flatButton5.Click += new System.EventHandler(this.bt_SeeGREEN_Click);
            // 
            // flatButton6
            // 
            this.flatButton6.BackColor = System.Drawing.Color.FromArgb(0, 141, 211);
            this.flatButton6.BorderColor = System.Drawing.Color.Empty;
            this.flatButton6.BorderSize = 0;
            this.flatButton6.FlatAppearance.BorderSize = 0;
            this.flatButton6.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton6.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.flatButton6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatButton6.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatButton6.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.flatButton6.Location = new System.Drawing.Point(225, 145);
            this.flatButton6.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.flatButton6.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton6.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.flatButton6.Name = "flatButton6";
            this.flatButton6.Size = new System.Drawing.Size(90, 36);
            this.flatButton6.TabIndex = 3;
            this.flatButton6.TabStop = false;
            this.flatButton6.UseVisualStyleBackColor = false;
            this.flatButton6.Click += new System.EventHandler(this.bt_SeeBLUE_Click);
            // 
            // flatButton7
            // 
            this.flatButton7.BackColor = System.Drawing.Color.FromArgb(78, 205, 196);
            this.flatButton7.BorderColor = System.Drawing.Color.Empty;
            this.flatButton7.BorderSize = 0;
            this.flatButton7.FlatAppearance.BorderSize = 0;
            this.flatButton7.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton7.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.flatButton7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatButton7.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatButton7.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.flatButton7.Location = new System.Drawing.Point(45, 180);
            this.flatButton7.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.flatButton7.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton7.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.flatButton7.Name = "flatButton7";
            this.flatButton7.Size = new System.Drawing.Size(90, 36);
            this.flatButton7.TabIndex = 3;
            this.flatButton7.TabStop = false;
            this.flatButton7.UseVisualStyleBackColor = false;
            this.flatButton7.Click += new System.EventHandler(this.bt_SeeCyan_Click);
            // 
            // flatButton8
            // 
            this.flatButton8.BackColor = System.Drawing.Color.FromArgb(243, 156, 18);
            this.flatButton8.BorderColor = System.Drawing.Color.Empty;
            this.flatButton8.BorderSize = 0;
            this.flatButton8.FlatAppearance.BorderSize = 0;
            this.flatButton8.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton8.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.flatButton8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatButton8.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatButton8.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.flatButton8.Location = new System.Drawing.Point(225, 180);
            this.flatButton8.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.flatButton8.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton8.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.flatButton8.Name = "flatButton8";
            this.flatButton8.Size = new System.Drawing.Size(90, 36);
            this.flatButton8.TabIndex = 3;
            this.flatButton8.TabStop = false;
            this.flatButton8.UseVisualStyleBackColor = false;
            this.flatButton8.Click += new System.EventHandler(this.bt_SeeORANGE_Click);
            // 
            // flatButton9
            // 
            this.flatButton9.BackColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.flatButton9.BorderColor = System.Drawing.Color.Empty;
            this.flatButton9.BorderSize = 0;
            this.flatButton9.FlatAppearance.BorderSize = 0;
            this.flatButton9.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton9.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.flatButton9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatButton9.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatButton9.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.flatButton9.Location = new System.Drawing.Point(135, 180);
            this.flatButton9.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.flatButton9.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton9.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.flatButton9.Name = "flatButton9";
            this.flatButton9.Size = new System.Drawing.Size(90, 36);
            this.flatButton9.TabIndex = 3;
            this.flatButton9.TabStop = false;
            this.flatButton9.UseVisualStyleBackColor = false;
            this.flatButton9.Click += new System.EventHandler(this.bt_SeeMagenta_Click);
            // 
            // tb_ScannerSerial
            // 
            this.tb_ScannerSerial.BackColor = System.Drawing.Color.Transparent;
            this.tb_ScannerSerial.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.tb_ScannerSerial.BorderCorners = Abeo.Controls.Roundable.Corners.TopLeft | Abeo.Controls.Roundable.Corners.TopRight | Abeo.Controls.Roundable.Corners.BottomLeft | Abeo.Controls.Roundable.Corners.BottomRight;
            this.tb_ScannerSerial.BorderRadius = 3;
            this.tb_ScannerSerial.BorderThickness = 0;
            this.tb_ScannerSerial.ContentBackColor = System.Drawing.Color.FromArgb(0, 66, 77);
            this.tb_ScannerSerial.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.tb_ScannerSerial.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.tb_ScannerSerial.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.tb_ScannerSerial.DebugMode = false;
            this.tb_ScannerSerial.EnforceContent = Abeo.Controls.Roundable.RoundTextbox.EnforceType.None;
            this.tb_ScannerSerial.Font = new System.Drawing.Font("Consolas", 14F);
            this.tb_ScannerSerial.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.tb_ScannerSerial.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.tb_ScannerSerial.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.tb_ScannerSerial.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.tb_ScannerSerial.Icon = null;
            this.tb_ScannerSerial.IconPortion = 0.3F;
            this.tb_ScannerSerial.IconSize = 24;
            this.tb_ScannerSerial.IconVisible = false;
            this.tb_ScannerSerial.Image = null;
            this.tb_ScannerSerial.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.tb_ScannerSerial.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.tb_ScannerSerial.Location = new System.Drawing.Point(130, 95);
            this.tb_ScannerSerial.Name = "tb_ScannerSerial";
            this.tb_ScannerSerial.Padding = new System.Windows.Forms.Padding(6);
            this.tb_ScannerSerial.PasswordChar = '\0';
            this.tb_ScannerSerial.ReadOnly = false;
            this.tb_ScannerSerial.Size = new System.Drawing.Size(195, 34);
            this.tb_ScannerSerial.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.tb_ScannerSerial.TabIndex = 0;
            this.tb_ScannerSerial.TabStop = false;
            this.tb_ScannerSerial.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.tb_ScannerSerial.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.tb_ScannerSerial.TagOffset = 5;
            this.tb_ScannerSerial.TagVisible = false;
            this.tb_ScannerSerial.TagWidth = 5;
            this.tb_ScannerSerial.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tb_ScannerSerial.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.tb_ScannerSerial.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // flatLabel6
            // 
            this.flatLabel6.BackColor = System.Drawing.Color.Transparent;
            this.flatLabel6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatLabel6.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatLabel6.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatLabel6.Location = new System.Drawing.Point(10, 100);
            this.flatLabel6.Name = "flatLabel6";
            this.flatLabel6.Size = new System.Drawing.Size(113, 21);
            this.flatLabel6.TabIndex = 1;
            this.flatLabel6.Text = "Scanner Serial";
            this.flatLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // flatLabel7
            // 
            this.flatLabel7.BackColor = System.Drawing.Color.Transparent;
            this.flatLabel7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatLabel7.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatLabel7.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatLabel7.Location = new System.Drawing.Point(10, 140);
            this.flatLabel7.Name = "flatLabel7";
            this.flatLabel7.Size = new System.Drawing.Size(113, 21);
            this.flatLabel7.TabIndex = 1;
            this.flatLabel7.Text = "Camera Serial";
            this.flatLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tb_CamSerial
            // 
            this.tb_CamSerial.BackColor = System.Drawing.Color.Transparent;
            this.tb_CamSerial.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.tb_CamSerial.BorderCorners = Abeo.Controls.Roundable.Corners.TopLeft | Abeo.Controls.Roundable.Corners.TopRight | Abeo.Controls.Roundable.Corners.BottomLeft | Abeo.Controls.Roundable.Corners.BottomRight;
            this.tb_CamSerial.BorderRadius = 3;
            this.tb_CamSerial.BorderThickness = 0;
            this.tb_CamSerial.ContentBackColor = System.Drawing.Color.FromArgb(0, 66, 77);
            this.tb_CamSerial.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.tb_CamSerial.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.tb_CamSerial.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.tb_CamSerial.DebugMode = false;
            this.tb_CamSerial.Enabled = false;
            this.tb_CamSerial.EnforceContent = Abeo.Controls.Roundable.RoundTextbox.EnforceType.None;
            this.tb_CamSerial.Font = new System.Drawing.Font("Consolas", 14F);
            this.tb_CamSerial.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.tb_CamSerial.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.tb_CamSerial.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.tb_CamSerial.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.tb_CamSerial.Icon = null;
            this.tb_CamSerial.IconPortion = 0.3F;
            this.tb_CamSerial.IconSize = 24;
            this.tb_CamSerial.IconVisible = false;
            this.tb_CamSerial.Image = null;
            this.tb_CamSerial.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.tb_CamSerial.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.tb_CamSerial.Location = new System.Drawing.Point(130, 135);
            this.tb_CamSerial.Name = "tb_CamSerial";
            this.tb_CamSerial.Padding = new System.Windows.Forms.Padding(6);
            this.tb_CamSerial.PasswordChar = '\0';
            this.tb_CamSerial.ReadOnly = false;
            this.tb_CamSerial.Size = new System.Drawing.Size(195, 34);
            this.tb_CamSerial.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.tb_CamSerial.TabIndex = 0;
            this.tb_CamSerial.TabStop = false;
            this.tb_CamSerial.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.tb_CamSerial.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.tb_CamSerial.TagOffset = 5;
            this.tb_CamSerial.TagVisible = false;
            this.tb_CamSerial.TagWidth = 5;
            this.tb_CamSerial.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tb_CamSerial.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.tb_CamSerial.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // bt_SelectCam
            // 
            this.bt_SelectCam.BackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.bt_SelectCam.BorderColor = System.Drawing.Color.Empty;
            this.bt_SelectCam.BorderSize = 0;
            this.bt_SelectCam.FlatAppearance.BorderSize = 0;
            this.bt_SelectCam.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.bt_SelectCam.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.bt_SelectCam.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_SelectCam.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.bt_SelectCam.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.bt_SelectCam.Location = new System.Drawing.Point(335, 135);
            this.bt_SelectCam.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.bt_SelectCam.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.bt_SelectCam.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.bt_SelectCam.Name = "bt_SelectCam";
            this.bt_SelectCam.Size = new System.Drawing.Size(35, 32);
            this.bt_SelectCam.TabIndex = 2;
            this.bt_SelectCam.TabStop = false;
            this.bt_SelectCam.Text = "...";
            this.bt_SelectCam.UseVisualStyleBackColor = false;
            this.bt_SelectCam.Click += new System.EventHandler(this.bt_SelectCam_Click);
            // 
            // flatLabel8
            // 
            this.flatLabel8.BackColor = System.Drawing.Color.Transparent;
            this.flatLabel8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatLabel8.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatLabel8.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatLabel8.Location = new System.Drawing.Point(10, 65);
            this.flatLabel8.Name = "flatLabel8";
            this.flatLabel8.Size = new System.Drawing.Size(113, 21);
            this.flatLabel8.TabIndex = 1;
            this.flatLabel8.Text = "Model";
            this.flatLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbb_ScannerModel
            // 
            this.cbb_ScannerModel.BackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.cbb_ScannerModel.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.cbb_ScannerModel.ButtonBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.cbb_ScannerModel.ButtonForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.cbb_ScannerModel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbb_ScannerModel.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbb_ScannerModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbb_ScannerModel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbb_ScannerModel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.cbb_ScannerModel.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.cbb_ScannerModel.ItemListBackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.cbb_ScannerModel.ItemListForeColor = System.Drawing.Color.FromArgb(146, 161, 161);
            this.cbb_ScannerModel.ItemListSelectedBackColor = System.Drawing.Color.FromArgb(0, 141, 212);
            this.cbb_ScannerModel.ItemListSelectedForeColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.cbb_ScannerModel.Items.AddRange(new object[] {
            "solnerio-3du",
            "solnerio-3dm"});
            this.cbb_ScannerModel.Location = new System.Drawing.Point(135, 60);
            this.cbb_ScannerModel.Name = "cbb_ScannerModel";
            this.cbb_ScannerModel.Size = new System.Drawing.Size(185, 30);
            this.cbb_ScannerModel.TabIndex = 6;
            // 
            // flatButton10
            // 
            this.flatButton10.BackColor = System.Drawing.Color.FromArgb(207, 0, 15);
            this.flatButton10.BorderColor = System.Drawing.Color.FromArgb(207, 0, 15);
            this.flatButton10.BorderSize = 0;
            this.flatButton10.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(207, 0, 15);
            this.flatButton10.FlatAppearance.BorderSize = 0;
            this.flatButton10.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton10.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.flatButton10.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatButton10.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatButton10.ForeColor = System.Drawing.Color.FromArgb(239, 232, 213);
            this.flatButton10.Location = new System.Drawing.Point(135, 175);
            this.flatButton10.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.flatButton10.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton10.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.flatButton10.Name = "flatButton10";
            this.flatButton10.Size = new System.Drawing.Size(190, 32);
            this.flatButton10.TabIndex = 2;
            this.flatButton10.TabStop = false;
            this.flatButton10.Text = "WRITE INFO";
            this.flatButton10.UseVisualStyleBackColor = false;
            this.flatButton10.Click += new System.EventHandler(this.bt_WriteInfo_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.bt_EnableSSH);
            this.groupBox1.Controls.Add(this.cbb_ScannerModel);
            this.groupBox1.Controls.Add(this.flatLabel8);
            this.groupBox1.Controls.Add(this.tb_ScannerSerial);
            this.groupBox1.Controls.Add(this.tb_CamSerial);
            this.groupBox1.Controls.Add(this.flatLabel6);
            this.groupBox1.Controls.Add(this.flatLabel7);
            this.groupBox1.Controls.Add(this.flatButton10);
            this.groupBox1.Controls.Add(this.bt_SelectCam);
            this.groupBox1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.groupBox1.ForeColor = System.Drawing.Color.Red;
            this.groupBox1.Location = new System.Drawing.Point(470, 40);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(445, 225);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "ADMIN";
            this.groupBox1.Visible = false;
            // 
            // flatButton11
            // 
            this.flatButton11.BackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.flatButton11.BorderColor = System.Drawing.Color.Empty;
            this.flatButton11.BorderSize = 0;
            this.flatButton11.FlatAppearance.BorderSize = 0;
            this.flatButton11.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton11.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.flatButton11.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatButton11.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatButton11.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.flatButton11.Location = new System.Drawing.Point(470, 10);
            this.flatButton11.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.flatButton11.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton11.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.flatButton11.Name = "flatButton11";
            this.flatButton11.Size = new System.Drawing.Size(210, 32);
            this.flatButton11.TabIndex = 2;
            this.flatButton11.TabStop = false;
            this.flatButton11.Text = "UNLOCK ADMIN MODE";
            this.flatButton11.UseVisualStyleBackColor = false;
            this.flatButton11.Click += new System.EventHandler(this.bt_unlock_admin_Click);
            // 
            // tb_ScannerName
            // 
            this.tb_ScannerName.BackColor = System.Drawing.Color.Transparent;
            this.tb_ScannerName.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.tb_ScannerName.BorderCorners = Abeo.Controls.Roundable.Corners.TopLeft | Abeo.Controls.Roundable.Corners.TopRight | Abeo.Controls.Roundable.Corners.BottomLeft | Abeo.Controls.Roundable.Corners.BottomRight;
            this.tb_ScannerName.BorderRadius = 3;
            this.tb_ScannerName.BorderThickness = 0;
            this.tb_ScannerName.ContentBackColor = System.Drawing.Color.FromArgb(0, 66, 77);
            this.tb_ScannerName.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.tb_ScannerName.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.tb_ScannerName.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.tb_ScannerName.DebugMode = false;
            this.tb_ScannerName.EnforceContent = Abeo.Controls.Roundable.RoundTextbox.EnforceType.None;
            this.tb_ScannerName.Font = new System.Drawing.Font("Consolas", 14F);
            this.tb_ScannerName.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.tb_ScannerName.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.tb_ScannerName.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.tb_ScannerName.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.tb_ScannerName.Icon = null;
            this.tb_ScannerName.IconPortion = 0.3F;
            this.tb_ScannerName.IconSize = 24;
            this.tb_ScannerName.IconVisible = false;
            this.tb_ScannerName.Image = null;
            this.tb_ScannerName.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.tb_ScannerName.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.tb_ScannerName.Location = new System.Drawing.Point(45, 295);
            this.tb_ScannerName.Name = "tb_ScannerName";
            this.tb_ScannerName.Padding = new System.Windows.Forms.Padding(6);
            this.tb_ScannerName.PasswordChar = '\0';
            this.tb_ScannerName.ReadOnly = false;
            this.tb_ScannerName.Size = new System.Drawing.Size(195, 34);
            this.tb_ScannerName.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.tb_ScannerName.TabIndex = 8;
            this.tb_ScannerName.TabStop = false;
            this.tb_ScannerName.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.tb_ScannerName.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.tb_ScannerName.TagOffset = 5;
            this.tb_ScannerName.TagVisible = false;
            this.tb_ScannerName.TagWidth = 5;
            this.tb_ScannerName.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tb_ScannerName.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.tb_ScannerName.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // flatButton12
            // 
            this.flatButton12.BackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.flatButton12.BorderColor = System.Drawing.Color.Empty;
            this.flatButton12.BorderSize = 0;
            this.flatButton12.FlatAppearance.BorderSize = 0;
            this.flatButton12.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton12.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.flatButton12.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatButton12.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatButton12.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.flatButton12.Location = new System.Drawing.Point(245, 295);
            this.flatButton12.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.flatButton12.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton12.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 99, 110);
            this.flatButton12.Name = "flatButton12";
            this.flatButton12.Size = new System.Drawing.Size(125, 32);
            this.flatButton12.TabIndex = 3;
            this.flatButton12.TabStop = false;
            this.flatButton12.Text = "SET NAME";
            this.flatButton12.UseVisualStyleBackColor = false;
            this.flatButton12.Click += new System.EventHandler(this.bt_SetName_Click);
            // 
            // flatLabel9
            // 
            this.flatLabel9.BackColor = System.Drawing.Color.Transparent;
            this.flatLabel9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatLabel9.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatLabel9.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatLabel9.Location = new System.Drawing.Point(50, 275);
            this.flatLabel9.Name = "flatLabel9";
            this.flatLabel9.Size = new System.Drawing.Size(100, 21);
            this.flatLabel9.TabIndex = 1;
            this.flatLabel9.Text = "NAME";
            this.flatLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FormProjectorLightCalib
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.ClientSize = new System.Drawing.Size(924, 526);
            this.Controls.Add(this.tb_ScannerName);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.flatButton3);
            this.Controls.Add(this.flatButton6);
            this.Controls.Add(this.flatButton5);
            this.Controls.Add(this.flatButton9);
            this.Controls.Add(this.flatButton7);
            this.Controls.Add(this.flatButton4);
            this.Controls.Add(this.flatButton8);
            this.Controls.Add(this.flatButton12);
            this.Controls.Add(this.flatButton2);
            this.Controls.Add(this.flatButton11);
            this.Controls.Add(this.flatButton1);
            this.Controls.Add(this.flatLabel5);
            this.Controls.Add(this.flatLabel4);
            this.Controls.Add(this.flatLabel3);
            this.Controls.Add(this.flatLabel2);
            this.Controls.Add(this.flatLabel9);
            this.Controls.Add(this.flatLabel1);
            this.Controls.Add(this.tb_BLUE);
            this.Controls.Add(this.tb_GREEN);
            this.Controls.Add(this.tb_RED);
            this.Controls.Add(this.tb_IP);
            this.Name = "FormProjectorLightCalib";
            this.Text = "FormProjectorLightCalib";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
