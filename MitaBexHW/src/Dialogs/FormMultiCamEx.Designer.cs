namespace MitaBex.HW.Dialogs
{
    partial class FormMultiCamEx
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMultiCamEx));
            this.flatPanel1 = new Abeo.Controls.FlatPanel();
            this.imgview = new MitaBex.Controls.ImageView();
            this.flatPanel4 = new Abeo.Controls.FlatPanel();
            this.tv_CamList = new System.Windows.Forms.TreeView();
            this.rtb_CamInfo = new System.Windows.Forms.RichTextBox();
            this.flatPanel2 = new Abeo.Controls.FlatPanel();
            this.bt_Play = new Abeo.Controls.FlatButton();
            this.flatPanel6 = new Abeo.Controls.FlatPanel();
            this.flatButton1 = new Abeo.Controls.FlatButton();
            this.flatPanel5 = new Abeo.Controls.FlatPanel();
            this.ckb_ViewAll = new Abeo.Controls.FlatCheckBox();
            this.bt_Save = new Abeo.Controls.FlatButton();
            this.bt_Load = new Abeo.Controls.FlatButton();
            this.flatPanel3 = new Abeo.Controls.FlatPanel();
            this.bt_OK = new Abeo.Controls.Roundable.RoundButton();
            this.bt_Cancel = new Abeo.Controls.Roundable.RoundButton();
            this.flatPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgview)).BeginInit();
            this.flatPanel4.SuspendLayout();
            this.flatPanel2.SuspendLayout();
            this.flatPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // flatPanel1
            // 
            this.flatPanel1.BackColor = System.Drawing.Color.FromArgb(0, 11, 22);
            this.flatPanel1.Controls.Add(this.imgview);
            this.flatPanel1.Controls.Add(this.flatPanel4);
            this.flatPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flatPanel1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatPanel1.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatPanel1.Location = new System.Drawing.Point(5, 32);
            this.flatPanel1.Name = "flatPanel1";
            this.flatPanel1.Size = new System.Drawing.Size(1128, 576);
            this.flatPanel1.TabIndex = 0;
            // 
            // imgview
            // 
            this.imgview.BackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.imgview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imgview.Location = new System.Drawing.Point(395, 0);
            this.imgview.Name = "imgview";
            this.imgview.Size = new System.Drawing.Size(733, 576);
            this.imgview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgview.TabIndex = 0;
            this.imgview.TabStop = false;
            this.imgview.MouseClick += new MitaBex.Controls.ImageView.MouseEventHandler(this.imgview_MouseClick);
            this.imgview.MouseDoubleClick += new MitaBex.Controls.ImageView.MouseEventHandler(this.imgview_MouseDoubleClick);
            // 
            // flatPanel4
            // 
            this.flatPanel4.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatPanel4.Controls.Add(this.tv_CamList);
            this.flatPanel4.Controls.Add(this.rtb_CamInfo);
            this.flatPanel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.flatPanel4.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatPanel4.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatPanel4.Location = new System.Drawing.Point(0, 0);
            this.flatPanel4.Name = "flatPanel4";
            this.flatPanel4.Size = new System.Drawing.Size(395, 576);
            this.flatPanel4.TabIndex = 1;
            // 
            // tv_CamList
            // 
            this.tv_CamList.BackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.tv_CamList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tv_CamList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tv_CamList.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.tv_CamList.HideSelection = false;
            this.tv_CamList.Location = new System.Drawing.Point(0, 0);
            this.tv_CamList.Name = "tv_CamList";
            this.tv_CamList.Size = new System.Drawing.Size(395, 317);
            this.tv_CamList.TabIndex = 1;
            this.tv_CamList.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tv_CamList_AfterCheck);
            this.tv_CamList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tv_CamList_AfterSelect);
            this.tv_CamList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tv_CamList_MouseDoubleClick);
            // 
            // rtb_CamInfo
            // 
            this.rtb_CamInfo.BackColor = System.Drawing.Color.FromArgb(0, 55, 66);
            this.rtb_CamInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtb_CamInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.rtb_CamInfo.ForeColor = System.Drawing.Color.FromArgb(146, 161, 161);
            this.rtb_CamInfo.Location = new System.Drawing.Point(0, 317);
            this.rtb_CamInfo.Name = "rtb_CamInfo";
            this.rtb_CamInfo.ReadOnly = true;
            this.rtb_CamInfo.Size = new System.Drawing.Size(395, 259);
            this.rtb_CamInfo.TabIndex = 0;
            this.rtb_CamInfo.Text = "";
            // 
            // flatPanel2
            // 
            this.flatPanel2.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.flatPanel2.Controls.Add(this.bt_Play);
            this.flatPanel2.Controls.Add(this.flatPanel6);
            this.flatPanel2.Controls.Add(this.flatButton1);
            this.flatPanel2.Controls.Add(this.flatPanel5);
            this.flatPanel2.Controls.Add(this.ckb_ViewAll);
            this.flatPanel2.Controls.Add(this.bt_Save);
            this.flatPanel2.Controls.Add(this.bt_Load);
            this.flatPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.flatPanel2.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatPanel2.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatPanel2.Location = new System.Drawing.Point(5, 0);
            this.flatPanel2.Name = "flatPanel2";
            this.flatPanel2.Size = new System.Drawing.Size(1128, 32);
            this.flatPanel2.TabIndex = 0;
            // 
            // bt_Play
            // 
            this.bt_Play.BackColor = System.Drawing.Color.Transparent;
            this.bt_Play.BorderColor = System.Drawing.Color.Empty;
            this.bt_Play.BorderSize = 0;
            this.bt_Play.Dock = System.Windows.Forms.DockStyle.Left;
            this.bt_Play.FlatAppearance.BorderSize = 0;
            this.bt_Play.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.bt_Play.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.bt_Play.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_Play.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.bt_Play.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.bt_Play.Image = global::MitaBex.HW.Properties.Resources.play_24;
            this.bt_Play.Location = new System.Drawing.Point(395, 0);
            this.bt_Play.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.bt_Play.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.bt_Play.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.bt_Play.Name = "bt_Play";
            this.bt_Play.Size = new System.Drawing.Size(32, 32);
            this.bt_Play.TabIndex = 7;
            this.bt_Play.UseVisualStyleBackColor = false;
            this.bt_Play.Click += new System.EventHandler(this.bt_Play_Click);
            // 
            // flatPanel6
            // 
            this.flatPanel6.BackColor = System.Drawing.Color.Transparent;
            this.flatPanel6.Dock = System.Windows.Forms.DockStyle.Left;
            this.flatPanel6.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatPanel6.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatPanel6.Location = new System.Drawing.Point(132, 0);
            this.flatPanel6.Name = "flatPanel6";
            this.flatPanel6.Size = new System.Drawing.Size(263, 32);
            this.flatPanel6.TabIndex = 6;
            // 
            // flatButton1
            // 
            this.flatButton1.BackColor = System.Drawing.Color.Transparent;
            this.flatButton1.BorderColor = System.Drawing.Color.Empty;
            this.flatButton1.BorderSize = 0;
            this.flatButton1.Dock = System.Windows.Forms.DockStyle.Left;
            this.flatButton1.FlatAppearance.BorderSize = 0;
            this.flatButton1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.flatButton1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.flatButton1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatButton1.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.flatButton1.Image = global::MitaBex.HW.Properties.Resources.reset_24;
            this.flatButton1.Location = new System.Drawing.Point(100, 0);
            this.flatButton1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.flatButton1.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.flatButton1.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.flatButton1.Name = "flatButton1";
            this.flatButton1.Size = new System.Drawing.Size(32, 32);
            this.flatButton1.TabIndex = 4;
            this.flatButton1.UseVisualStyleBackColor = false;
            this.flatButton1.Click += new System.EventHandler(this.bt_Refresh_Click);
            // 
            // flatPanel5
            // 
            this.flatPanel5.BackColor = System.Drawing.Color.Transparent;
            this.flatPanel5.Dock = System.Windows.Forms.DockStyle.Left;
            this.flatPanel5.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatPanel5.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatPanel5.Location = new System.Drawing.Point(64, 0);
            this.flatPanel5.Name = "flatPanel5";
            this.flatPanel5.Size = new System.Drawing.Size(36, 32);
            this.flatPanel5.TabIndex = 5;
            // 
            // ckb_ViewAll
            // 
            this.ckb_ViewAll.BackColor = System.Drawing.Color.Transparent;
            this.ckb_ViewAll.Checked = true;
            this.ckb_ViewAll.ColorOFF = System.Drawing.Color.FromArgb(0, 54, 66);
            this.ckb_ViewAll.ColorON = System.Drawing.Color.FromArgb(134, 150, 0);
            this.ckb_ViewAll.ColorSwitch = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ckb_ViewAll.ColorSwitchText = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ckb_ViewAll.Dock = System.Windows.Forms.DockStyle.Right;
            this.ckb_ViewAll.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.ckb_ViewAll.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.ckb_ViewAll.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.ckb_ViewAll.Location = new System.Drawing.Point(1024, 0);
            this.ckb_ViewAll.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ckb_ViewAll.Name = "ckb_ViewAll";
            this.ckb_ViewAll.Size = new System.Drawing.Size(104, 32);
            this.ckb_ViewAll.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.ckb_ViewAll.TabIndex = 3;
            this.ckb_ViewAll.Text = "View all";
            // 
            // bt_Save
            // 
            this.bt_Save.BackColor = System.Drawing.Color.Transparent;
            this.bt_Save.BorderColor = System.Drawing.Color.Empty;
            this.bt_Save.BorderSize = 0;
            this.bt_Save.Dock = System.Windows.Forms.DockStyle.Left;
            this.bt_Save.FlatAppearance.BorderSize = 0;
            this.bt_Save.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.bt_Save.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.bt_Save.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_Save.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.bt_Save.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.bt_Save.Image = global::MitaBex.HW.Properties.Resources.save_24;
            this.bt_Save.Location = new System.Drawing.Point(32, 0);
            this.bt_Save.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.bt_Save.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.bt_Save.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.bt_Save.Name = "bt_Save";
            this.bt_Save.Size = new System.Drawing.Size(32, 32);
            this.bt_Save.TabIndex = 1;
            this.bt_Save.UseVisualStyleBackColor = false;
            this.bt_Save.Click += new System.EventHandler(this.bt_Save_Click);
            // 
            // bt_Load
            // 
            this.bt_Load.BackColor = System.Drawing.Color.Transparent;
            this.bt_Load.BorderColor = System.Drawing.Color.Empty;
            this.bt_Load.BorderSize = 0;
            this.bt_Load.Dock = System.Windows.Forms.DockStyle.Left;
            this.bt_Load.FlatAppearance.BorderSize = 0;
            this.bt_Load.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.bt_Load.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.bt_Load.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_Load.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.bt_Load.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            this.bt_Load.Image = global::MitaBex.HW.Properties.Resources.load_24;
            this.bt_Load.Location = new System.Drawing.Point(0, 0);
            this.bt_Load.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.bt_Load.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 33, 44);
            this.bt_Load.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 142, 212);
            this.bt_Load.Name = "bt_Load";
            this.bt_Load.Size = new System.Drawing.Size(32, 32);
            this.bt_Load.TabIndex = 0;
            this.bt_Load.UseVisualStyleBackColor = false;
            this.bt_Load.Click += new System.EventHandler(this.bt_Load_Click);
            // 
            // flatPanel3
            // 
            this.flatPanel3.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            this.flatPanel3.Controls.Add(this.bt_OK);
            this.flatPanel3.Controls.Add(this.bt_Cancel);
            this.flatPanel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flatPanel3.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.flatPanel3.ForeColor = System.Drawing.Color.FromArgb(98, 123, 131);
            this.flatPanel3.Location = new System.Drawing.Point(5, 608);
            this.flatPanel3.Name = "flatPanel3";
            this.flatPanel3.Padding = new System.Windows.Forms.Padding(5);
            this.flatPanel3.Size = new System.Drawing.Size(1128, 48);
            this.flatPanel3.TabIndex = 1;
            // 
            // bt_OK
            // 
            this.bt_OK.BackColor = System.Drawing.Color.Transparent;
            this.bt_OK.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.bt_OK.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            this.bt_OK.BorderRadius = 3;
            this.bt_OK.BorderThickness = 0;
            this.bt_OK.Checked = false;
            this.bt_OK.CheckEnable = false;
            this.bt_OK.ContentBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.bt_OK.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.bt_OK.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.bt_OK.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.bt_OK.ControlToBringToFront = null;
            this.bt_OK.DebugMode = false;
            this.bt_OK.Dock = System.Windows.Forms.DockStyle.Right;
            this.bt_OK.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.bt_OK.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.bt_OK.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.bt_OK.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.bt_OK.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.bt_OK.Icon = global::MitaBex.HW.Properties.Resources.ok_24;
            this.bt_OK.IconPortion = 0.5F;
            this.bt_OK.IconSize = 24;
            this.bt_OK.IconVisible = true;
            this.bt_OK.Image = null;
            this.bt_OK.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.bt_OK.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.bt_OK.IsExclusive = false;
            this.bt_OK.Location = new System.Drawing.Point(921, 5);
            this.bt_OK.Name = "bt_OK";
            this.bt_OK.Size = new System.Drawing.Size(101, 38);
            this.bt_OK.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.bt_OK.TabIndex = 0;
            this.bt_OK.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.bt_OK.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.bt_OK.TagOffset = 5;
            this.bt_OK.TagVisible = false;
            this.bt_OK.TagWidth = 5;
            this.bt_OK.Text = "OK";
            this.bt_OK.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.bt_OK.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.bt_OK.Click += new System.EventHandler(this.bt_OK_Click);
            // 
            // bt_Cancel
            // 
            this.bt_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.bt_Cancel.BorderColor = System.Drawing.Color.FromArgb(85, 110, 118);
            this.bt_Cancel.BorderCorners = Abeo.Controls.Roundable.Corners.All;
            this.bt_Cancel.BorderRadius = 3;
            this.bt_Cancel.BorderThickness = 0;
            this.bt_Cancel.Checked = false;
            this.bt_Cancel.CheckEnable = false;
            this.bt_Cancel.ContentBackColor = System.Drawing.Color.FromArgb(0, 44, 55);
            this.bt_Cancel.ContentBackColorChecked = System.Drawing.Color.FromArgb(0, 142, 212);
            this.bt_Cancel.ContentBackColorMouseDown = System.Drawing.Color.FromArgb(0, 44, 55);
            this.bt_Cancel.ContentBackColorMouseOver = System.Drawing.Color.FromArgb(0, 66, 77);
            this.bt_Cancel.ControlToBringToFront = null;
            this.bt_Cancel.DebugMode = false;
            this.bt_Cancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.bt_Cancel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.bt_Cancel.ForeColor = System.Drawing.Color.FromArgb(145, 161, 161);
            this.bt_Cancel.ForeColorChecked = System.Drawing.Color.FromArgb(0, 44, 55);
            this.bt_Cancel.ForeColorMouseDown = System.Drawing.Color.FromArgb(145, 161, 161);
            this.bt_Cancel.ForeColorMouseOver = System.Drawing.Color.FromArgb(145, 161, 161);
            this.bt_Cancel.Icon = global::MitaBex.HW.Properties.Resources.close_24;
            this.bt_Cancel.IconPortion = 0.3F;
            this.bt_Cancel.IconSize = 24;
            this.bt_Cancel.IconVisible = true;
            this.bt_Cancel.Image = null;
            this.bt_Cancel.ImageSizeMode = Abeo.Controls.Roundable.SizeMode.Zoom;
            this.bt_Cancel.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.bt_Cancel.IsExclusive = false;
            this.bt_Cancel.Location = new System.Drawing.Point(1022, 5);
            this.bt_Cancel.Name = "bt_Cancel";
            this.bt_Cancel.Size = new System.Drawing.Size(101, 38);
            this.bt_Cancel.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.bt_Cancel.TabIndex = 0;
            this.bt_Cancel.TagColor = System.Drawing.Color.FromArgb(218, 66, 129);
            this.bt_Cancel.TagLocation = Abeo.Controls.Roundable.TagLocation.Left;
            this.bt_Cancel.TagOffset = 5;
            this.bt_Cancel.TagVisible = false;
            this.bt_Cancel.TagWidth = 5;
            this.bt_Cancel.Text = "Cancel";
            this.bt_Cancel.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.bt_Cancel.TextIconRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.bt_Cancel.Click += new System.EventHandler(this.bt_Cancel_Click);
            // 
            // FormMultiCamEx
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(146, 161, 161);
            this.ClientSize = new System.Drawing.Size(1138, 661);
            this.Controls.Add(this.flatPanel1);
            this.Controls.Add(this.flatPanel2);
            this.Controls.Add(this.flatPanel3);
            this.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "FormMultiCamEx";
            this.Padding = new System.Windows.Forms.Padding(5, 0, 5, 5);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormMultiCamEx";
            this.flatPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgview)).EndInit();
            this.flatPanel4.ResumeLayout(false);
            this.flatPanel2.ResumeLayout(false);
            this.flatPanel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Abeo.Controls.FlatPanel flatPanel1;
        private Abeo.Controls.FlatPanel flatPanel2;
        private Abeo.Controls.FlatPanel flatPanel3;
        private Abeo.Controls.FlatButton bt_Save;
        private Abeo.Controls.FlatButton bt_Load;
        private Abeo.Controls.Roundable.RoundButton bt_OK;
        private Abeo.Controls.Roundable.RoundButton bt_Cancel;
        private Abeo.Controls.FlatCheckBox ckb_ViewAll;
        private MitaBex.Controls.ImageView imgview;
        private Abeo.Controls.FlatPanel flatPanel4;
        private System.Windows.Forms.RichTextBox rtb_CamInfo;
        private System.Windows.Forms.TreeView tv_CamList;
        private Abeo.Controls.FlatButton flatButton1;
        private Abeo.Controls.FlatButton bt_Play;
        private Abeo.Controls.FlatPanel flatPanel6;
        private Abeo.Controls.FlatPanel flatPanel5;
    }
}
