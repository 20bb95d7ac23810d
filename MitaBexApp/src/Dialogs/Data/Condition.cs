/*
 * Builds one SQL-style condition from a row of controls: a column from the list passed to the
 * constructor, an operator, an optional NOT, an optional CAST target type, and one or two
 * right-hand values. Changing the operator, the cast checkbox or the cast type re-runs UpdateView,
 * which switches between text boxes and date pickers and shows the second value only for BETWEEN.
 * GetQueryString joins GetColumnString and GetConditionString into the final text. The remove
 * button only raises OnRemove, so the owner handles the removal.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace MitaBex.App.Dialogs.Data
{
    public partial class Condition : UserControl
    {
        /// <summary>
        /// Raised with this control as sender when the remove button is clicked.
        /// </summary>
        public event EventHandler OnRemove = null;

        public Condition(List<string> columns)
        {
            InitializeComponent();

            cbbColumn.Items.Clear();
            cbbColumn.Items.AddRange(columns.ToArray());

            // Setting these indexes fires the SelectedIndexChanged handlers wired in
            // InitializeComponent, so the view is set before the explicit UpdateView below.
            cbbDataType.SelectedIndex = 0;
            cbbCondition.SelectedIndex = 0;

            UpdateView();
        }

        public override string ToString()
        {
            return "";
        }

        /// <summary>
        /// Moves the value labels, text boxes and pickers to the top of the z-order, ahead of
        /// panel1.
        /// </summary>
        private void AdjustControlOrder()
        {
            lblFrom.BringToFront();
            tbFrom.BringToFront();
            dtFrom.BringToFront();

            lblTo.BringToFront();
            tbTo.BringToFront();
            dtTo.BringToFront();
        }

        private void UpdateView()
        {

            // Pickers appear only when a cast is checked and the type is exactly "datetime",
            // "date" or "time". The custom format then fixes the text that GetRHSString writes
            // into the query.
            if (cbConvertTo.Checked && cbbDataType.Text == "datetime")
            {
                tbTo.Visible = tbFrom.Visible = false;
                dtFrom.Visible = true;
                // The second picker follows lblTo, which is visible only for BETWEEN.
                dtTo.Visible = lblTo.Visible;
                dtFrom.CustomFormat = dtTo.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            }
            else if (cbConvertTo.Checked && cbbDataType.Text == "date")
            {
                tbTo.Visible = tbFrom.Visible = false;
                dtFrom.Visible = true;
                dtTo.Visible = lblTo.Visible;
                dtFrom.CustomFormat = dtTo.CustomFormat = "yyyy-MM-dd";
            }
            else if (cbConvertTo.Checked && cbbDataType.Text == "time")
            {
                tbTo.Visible = tbFrom.Visible = false;
                dtFrom.Visible = true;
                dtTo.Visible = lblTo.Visible;
                dtFrom.CustomFormat = dtTo.CustomFormat = "HH:mm:ss";
            }
            else
            {
                // Otherwise plain text boxes are used, and the second one again appears only for
                // BETWEEN.
                tbTo.Visible = lblTo.Visible;
                tbFrom.Visible = true;
                dtFrom.Visible = dtTo.Visible = false;
            }

            AdjustControlOrder();
        }

        private void cbbDataType_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        private void cbbCondition_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbbCondition.Text == "BETWEEN") lblFrom.Visible = lblTo.Visible = true;
            else lblFrom.Visible = lblTo.Visible = false;

            UpdateView();
        }

        private void btRemove_Click(object sender, EventArgs e)
        {
            OnRemove?.Invoke(this, e);
        }

        private string GetColumnString()
        {
            // Column items are read as "name[type]", so "age[int]" gives "age". Text without '['
            // gives an empty match and an empty column.
            var column = Regex.Match(cbbColumn.Text, ".*(?=\\[)").Value;
            var dataType = Regex.Match(cbbColumn.Text, "(?<=\\[).*(?=\\])").Value.ToLower();

            if(cbConvertTo.Checked)
            {
                // "auto" leaves the column uncast, and any other type wraps it, for example
                // CAST(age AS date).
                if (cbbDataType.Text == "auto")
                    return column;
                else return $"CAST({column} AS {cbbDataType.Text})";
            }
            
            return column;
        }

        private string GetRHSString(DateTimePicker dt, TextBox tb)
        {
            var dataType = Regex.Match(cbbColumn.Text, "(?<=\\[).*(?=\\])").Value.ToLower();

            if (cbConvertTo.Checked)
            {
                if (cbbDataType.Text != "auto")
                    dataType = cbbDataType.Text;
            }

            // The type comes from the column's brackets unless a non-auto cast overrides it. Types
            // with date, time, char or text are quoted with inner quotes doubled, so O'Neil
            // becomes 'O''Neil'. Other types are inserted as typed.
            if (dataType.Contains("date") || dataType.Contains("time") || dataType.Contains("char") || dataType.Contains("text"))
            {
                var value = $"{(dt.Visible ? dt.Text : "")}{(tb.Visible ? tb.Text : "")}";
                return $"'{value.Replace("'", "''")}'";
            }
            else return (tb.Text ?? "");
        }

        private string GetConditionString()
        {
            if (cbbCondition.Text == "BETWEEN")
            {
                // BETWEEN yields "low AND high", and other operators use only the first value.
                return $"{GetRHSString(dtFrom, tbFrom)} AND {GetRHSString(dtTo, tbTo)}";
            }
            else
                return (GetRHSString(dtFrom, tbFrom) ?? "");
        }

        public string GetQueryString()
        {
            // With no column there is no condition. Otherwise NOT, "age[int]", BETWEEN, 1 and 9
            // gives "NOT (age BETWEEN 1 AND 9)".
            if (cbbColumn.Text == "")
                return "";
            return $"{(cbNOT.Checked ? "NOT " : "")}({GetColumnString()} {cbbCondition.Text} {GetConditionString()})";
        }

        private void cbConvertTo_CheckedChanged(object sender, EventArgs e)
        {
            // The cast type list is shown only while casting is checked.
            cbbDataType.Visible = cbConvertTo.Checked;
            UpdateView();
        }
    }
}
