using System;
using System.IO.Ports;
using WeifenLuo.WinFormsUI.Docking;

namespace MitaBex.App.Tools
{
    /// <summary>
    /// Opens a serial port at a baud rate, sends typed lines and shows what comes back.
    /// </summary>
    public partial class SerialTestTool : DockContent
    {
        readonly SerialPort _port = new SerialPort();

        public SerialTestTool()
        {
            InitializeComponent();
            cbb_Port.Items.AddRange(SerialPort.GetPortNames());
            FormClosed += (s, e) => ClosePort();
        }

        public void Open(string portName, int baudRate)
        {
            ClosePort();
            _port.PortName = portName;
            _port.BaudRate = baudRate;
            _port.Open();
            // Received bytes are fetched by a timer on the UI thread: DataReceived would come on
            // a worker thread, and Mono's SerialPort never raises it.
            timer_Read.Start();
            bt_Open.Text = "Close";
            Show_($"[{portName} opened at {baudRate} baud]");
        }

        public void ClosePort()
        {
            timer_Read.Stop();
            if (!_port.IsOpen) return;
            _port.Close();
            bt_Open.Text = "Open";
            Show_($"[{_port.PortName} closed]");
        }

        /// <summary>
        /// Sends text and the port's NewLine ("\n").
        /// </summary>
        public void SendLine(string text)
        {
            _port.WriteLine(text);
            Show_(">> " + text);
        }

        /// <summary>
        /// Shows what the port has received since the last call and returns it ("" for nothing).
        /// </summary>
        public string ReadReceived()
        {
            if (!_port.IsOpen || _port.BytesToRead == 0) return "";
            string s = _port.ReadExisting();
            tb_Received.AppendText(s.Replace("\r\n", "\n").Replace("\n", "\r\n"));
            return s;
        }

        void Show_(string line)
        {
            tb_Received.AppendText(line + "\r\n");
        }

        private void timer_Read_Tick(object sender, EventArgs e)
        {
            try
            {
                ReadReceived();
            }
            catch (Exception ex)
            {
                timer_Read.Stop();
                Logger.Error(ex.Message);
            }
        }

        private void bt_Open_Click(object sender, EventArgs e)
        {
            try
            {
                if (_port.IsOpen) ClosePort();
                else Open(cbb_Port.Text.Trim(), int.Parse(cbb_Baud.Text));
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void bt_Send_Click(object sender, EventArgs e)
        {
            try
            {
                SendLine(tb_Line.Text);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
    }
}
