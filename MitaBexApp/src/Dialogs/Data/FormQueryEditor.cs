using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MitaBex.App.Dialogs.Data
{
    /// <summary>
    /// Builds a SELECT over one table from Condition rows, which are joined with AND.
    /// </summary>
    public partial class FormQueryEditor : Form
    {
        private readonly string _source;
        private readonly List<string> _columns;

        /// <summary>
        /// The SELECT text for the table and the conditions filled in so far.
        /// </summary>
        public string QueryText
        {
            get
            {
                var conds = flowConditions.Controls.OfType<Condition>().Select(x => x.GetQueryString()).Where(x => x != "").ToArray();
                return "SELECT * FROM " + _source + (conds.Length > 0 ? "\nWHERE " + string.Join("\nAND ", conds) : "");
            }
        }

        /// <summary>
        /// Empty parts of the name are left out: SQLite tables have neither database nor schema.
        /// </summary>
        public FormQueryEditor(string db, string schema, string table, List<string> columns)
        {
            InitializeComponent();
            _columns = columns ?? new List<string>();
            _source = string.Join(".", new[] { db, schema, table }.Where(x => !string.IsNullOrEmpty(x)).Select(x => "[" + x.Replace("]", "]]") + "]"));
            lblTable.Text = _source;
            AddCondition();
        }

        private void AddCondition()
        {
            var c = new Condition(_columns);
            c.OnRemove += (s, e) => flowConditions.Controls.Remove(s as Control);
            flowConditions.Controls.Add(c);
        }

        private void btAddCondition_Click(object sender, EventArgs e)
        {
            AddCondition();
        }
    }
}
