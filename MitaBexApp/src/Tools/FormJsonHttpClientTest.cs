using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using WeifenLuo.WinFormsUI.Docking;

namespace MitaBex.App.Tools
{
    /// <summary>
    /// A JSON over HTTP test client: posts the JSON typed in the upper box to the URL and shows
    /// the reply in the lower box.
    /// </summary>
    public partial class FormJsonHttpClientTest : DockContent
    {
        public FormJsonHttpClientTest()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Posts body to url and returns the JSON it answers; an error status throws WebException.
        /// </summary>
        public Json Post(string url, Json body)
        {
            using (var client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                return Json.FromString(client.UploadString(url, "POST", body.ToString()));
            }
        }

        private async void bt_Send_Click(object sender, EventArgs e)
        {
            try
            {
                var body = Json.FromString(tb_Request.Text);
                string url = tb_Url.Text.Trim();
                tb_Reply.Text = "...";
                var reply = await Task.Run(() => Post(url, body));
                tb_Reply.Text = reply.ToString();
            }
            catch (Exception ex)
            {
                tb_Reply.Text = ex.Message;
                Logger.Error(ex.Message);
            }
        }
    }
}
