using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using WeifenLuo.WinFormsUI.Docking;

namespace MitaBex.App.Tools
{
    /// <summary>
    /// A JSON over HTTP test server: it listens on a port, shows the JSON body of each request it
    /// receives and answers with that JSON.
    /// </summary>
    public partial class FormJsonHttpServerTest : DockContent
    {
        HttpListener _listener;

        public FormJsonHttpServerTest()
        {
            InitializeComponent();
            FormClosed += (s, e) => StopServer();
        }

        /// <summary>
        /// Listens on port on every address of this machine.
        /// </summary>
        public void StartServer(int port)
        {
            StopServer();
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://+:{port}/");
            listener.Start();
            _listener = listener;
            new Thread(() => Serve(listener)) { IsBackground = true, Name = "JsonHttpServer" }.Start();
            Show_($"Listening on port {port}...");
        }

        public void StopServer()
        {
            _listener?.Close();
            _listener = null;
        }

        void Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch (Exception)
                {
                    return;     // closed by StopServer
                }
                try
                {
                    Answer(ctx);
                }
                catch (Exception e)
                {
                    Logger.Error(e.Message);
                }
            }
        }

        /// <summary>
        /// A body that is JSON comes back as the answer (200); any other body gets 400 and the
        /// parser's message.
        /// </summary>
        void Answer(HttpListenerContext ctx)
        {
            string body;
            using (var reader = new StreamReader(ctx.Request.InputStream, ctx.Request.ContentEncoding ?? Encoding.UTF8))
                body = reader.ReadToEnd();
            string reply;
            try
            {
                var json = Json.FromString(body);
                reply = json.ToString();
                ctx.Response.ContentType = "application/json";
                Show_($"{ctx.Request.HttpMethod} {ctx.Request.Url.AbsolutePath} from {ctx.Request.RemoteEndPoint}: {reply}");
            }
            catch (Exception e)
            {
                reply = e.Message;
                ctx.Response.StatusCode = 400;
                Show_($"{ctx.Request.HttpMethod} {ctx.Request.Url.AbsolutePath} from {ctx.Request.RemoteEndPoint}: not JSON ({e.Message})");
            }
            var data = Encoding.UTF8.GetBytes(reply);
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
        }

        /// <summary>
        /// Adds a line to the log box; callable from the server's thread.
        /// </summary>
        void Show_(string line)
        {
            Action add = () => tb_Log.AppendText(line + "\r\n");
            if (InvokeRequired) BeginInvoke(add);
            else add();
        }

        private void bt_Start_Click(object sender, EventArgs e)
        {
            try
            {
                StartServer(int.Parse(tb_Port.Text));
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void bt_Stop_Click(object sender, EventArgs e)
        {
            StopServer();
            Show_("Stopped.");
        }
    }
}
