using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MitaBex.App.Controls
{
    public partial class SQLQueryEditor : UserControl
    {
        public string CommandText
        {
            // Trims the ends, then collapses each run of two or more spaces outside quoted strings
            // into one; tabs and line breaks stay. "SELECT   *  FROM t" reads as "SELECT * FROM t".
            get => Regex.Replace(tbQuery.Text.Trim(), "('[^']*')| {2,}", m => m.Groups[1].Success ? m.Value : " ");
            set => tbQuery.Text = value;
        }

        public delegate void SQLQueryExecuteEventHandler(string query);
        public event SQLQueryExecuteEventHandler OnSQLQueryExecute;
        public SQLQueryEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs the query as the Run button does.
        /// </summary>
        public void Execute() => btExecute_Click(this, EventArgs.Empty);

        private void btExecute_Click(object sender, EventArgs e)
        {
            var txt = CommandText;

            // Subscribers run before the history entry is added.
            OnSQLQueryExecute?.Invoke(txt);

            var menus = new ToolStripMenuItem();
            menus.ToolTipText = txt;
            // The label is the first line, cut to 64 chars. "..." is added when the whole query
            // exceeds 64, even if that first line is shorter.
            txt = txt.Replace("\r\n", "\n").Split('\n')[0];
            txt = txt.Substring(0, System.Math.Min(txt.Length, 64));
            if(CommandText.Length > 64)
            {
                txt += "...";
            }
            menus.Text = txt;
            ctxMenu.Items.Insert(0, menus);
            menus.Click += (o_, e_) => { tbQuery.Text = menus.ToolTipText; };
            // The newest entry sits at index 0, so an eleventh entry drops the oldest.
            if(ctxMenu.Items.Count > 10)
            {
                ctxMenu.Items.RemoveAt(10);
            }
        }
    }
}
