using System;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Abeo.Controls.Dialogs
{
    /// <summary>
    /// A small modal window with a message and a running progress bar, shown while a piece of
    /// work runs on a worker thread.
    /// </summary>
    public partial class FormWorkingProgress : Form
    {
        readonly Action _work;
        Exception _error;

        FormWorkingProgress(string message, Action work)
        {
            InitializeComponent();
            lblMessage.Text = message;
            _work = work;
        }

        /// <summary>
        /// Runs work on a worker thread behind the modal window and returns when it has finished;
        /// an exception from work is thrown again here.
        /// </summary>
        public static void DoWork(string message, Action work)
        {
            Exception error;
            using (var form = new FormWorkingProgress(message, work))
            {
                form.ShowDialog();
                error = form._error;
            }
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Task.Run(() =>
            {
                try { _work(); }
                catch (Exception ex) { _error = ex; }
            }).ContinueWith(t => BeginInvoke(new Action(Close)));
        }
    }
}
