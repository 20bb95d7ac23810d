/*
 * Form for picking a date or a date range on a 4×3 grid of month calendars, with a result button
 * panel docked along the bottom. StartDate and EndDate start as the current time and change only
 * when the calendar raises DateSelected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Solvator.Controls.ZeroCode;

namespace MitaBex.Data {
    public class DialogDatePicker : Form {
        private System.ComponentModel.IContainer components;
        private MonthCalendar monthCalendar1;
        private PanelDialogResultButtons panelDialogResultButtons1;

        /// <summary>
        /// Until a selection is made this holds the time of day as well, while a selection stores
        /// the calendar's dates.
        /// </summary>
        public DateTime StartDate { get; internal set; } = DateTime.Now;
        public DateTime EndDate { get; internal set; } = DateTime.Now;
        public int MaxSelectionCount {
            get { return monthCalendar1.MaxSelectionCount; }
            set { monthCalendar1.MaxSelectionCount = value; }
        }
        /// <summary>
        /// Runs after InitializeComponent because the calendar exists only from there; it overrides
        /// the designer value of 365.
        /// </summary>
        public DialogDatePicker(int max_selection_count = 365) {
            InitializeComponent();
            this.MaxSelectionCount = max_selection_count;
        }

        private void monthCalendar1_DateSelected(object sender, DateRangeEventArgs e) {
            this.StartDate = e.Start;
            this.EndDate = e.End;
        }

        private void monthCalendar1_DateChanged(object sender, DateRangeEventArgs e) {

        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.monthCalendar1 = new MonthCalendar();
            this.panelDialogResultButtons1 = new PanelDialogResultButtons();
            this.SuspendLayout();
            // 
            // monthCalendar1
            // 
            this.monthCalendar1.BackColor = Color.FromArgb(0, 33, 44);
            this.monthCalendar1.CalendarDimensions = new Size(4, 3);
            this.monthCalendar1.Dock = DockStyle.Fill;
            this.monthCalendar1.FirstDayOfWeek = Day.Monday;
            this.monthCalendar1.ForeColor = Color.FromArgb(239, 231, 212);
            this.monthCalendar1.Location = new Point(5, 0);
            this.monthCalendar1.MaxSelectionCount = 365;
            this.monthCalendar1.Name = "monthCalendar1";
            this.monthCalendar1.TabIndex = 3;
            this.monthCalendar1.TitleBackColor = Color.FromArgb(64, 64, 64);
            this.monthCalendar1.TitleForeColor = Color.Red;
            this.monthCalendar1.TrailingForeColor = Color.FromArgb(239, 231, 212);
            this.monthCalendar1.DateChanged += new DateRangeEventHandler(this.monthCalendar1_DateChanged);
            this.monthCalendar1.DateSelected += new DateRangeEventHandler(this.monthCalendar1_DateSelected);
            // 
            // panelDialogResultButtons1
            // 
            this.panelDialogResultButtons1.BackColor = Color.FromArgb(0, 22, 33);
            this.panelDialogResultButtons1.Dock = DockStyle.Bottom;
            this.panelDialogResultButtons1.Font = new Font("Segoe UI", 12F);
            this.panelDialogResultButtons1.ForeColor = Color.FromArgb(239, 231, 212);
            this.panelDialogResultButtons1.Location = new Point(5, 444);
            this.panelDialogResultButtons1.Margin = new Padding(0, 1, 0, 0);
            this.panelDialogResultButtons1.Name = "panelDialogResultButtons1";
            this.panelDialogResultButtons1.Size = new Size(920, 48);
            this.panelDialogResultButtons1.TabIndex = 4;
            // 
            // DialogDatePicker
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(98, 123, 131);
            this.ClientSize = new Size(930, 497);
            this.Controls.Add(this.monthCalendar1);
            this.Controls.Add(this.panelDialogResultButtons1);
            this.Font = new Font("Segoe UI", 12F);
            this.ForeColor = Color.FromArgb(239, 231, 212);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "DialogDatePicker";
            this.Padding = new Padding(5, 0, 5, 5);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "DialogDatePicker";
            this.ResumeLayout(false);
        }
    }
}
