namespace MitaBex.App.Dialogs.Data
{
    partial class Condition
    {
        /// <summary> 
        /// 설계자에서 사용하는 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 구성 요소 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Condition));
            this.lblFrom = new System.Windows.Forms.Label();
            this.lblTo = new System.Windows.Forms.Label();
            this.tbTo = new System.Windows.Forms.TextBox();
            this.cbbCondition = new System.Windows.Forms.ComboBox();
            this.cbNOT = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbbColumn = new System.Windows.Forms.ComboBox();
            this.cbConvertTo = new System.Windows.Forms.CheckBox();
            this.cbbDataType = new System.Windows.Forms.ComboBox();
            this.btRemove = new System.Windows.Forms.Button();
            this.dtFrom = new System.Windows.Forms.DateTimePicker();
            this.dtTo = new System.Windows.Forms.DateTimePicker();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.tbFrom = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblFrom
            // 
            resources.ApplyResources(this.lblFrom, "lblFrom");
            this.lblFrom.Name = "lblFrom";
            // 
            // lblTo
            // 
            resources.ApplyResources(this.lblTo, "lblTo");
            this.lblTo.Name = "lblTo";
            // 
            // tbTo
            // 
            resources.ApplyResources(this.tbTo, "tbTo");
            this.tbTo.Name = "tbTo";
            // 
            // cbbCondition
            // 
            resources.ApplyResources(this.cbbCondition, "cbbCondition");
            this.cbbCondition.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cbbCondition.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbbCondition.FormattingEnabled = true;
            this.cbbCondition.Items.AddRange(new object[] {
            resources.GetString("cbbCondition.Items"),
            resources.GetString("cbbCondition.Items1"),
            resources.GetString("cbbCondition.Items2"),
            resources.GetString("cbbCondition.Items3"),
            resources.GetString("cbbCondition.Items4"),
            resources.GetString("cbbCondition.Items5"),
            resources.GetString("cbbCondition.Items6"),
            resources.GetString("cbbCondition.Items7"),
            resources.GetString("cbbCondition.Items8")});
            this.cbbCondition.Name = "cbbCondition";
            this.cbbCondition.SelectedIndexChanged += new System.EventHandler(this.cbbCondition_SelectedIndexChanged);
            // 
            // cbNOT
            // 
            resources.ApplyResources(this.cbNOT, "cbNOT");
            this.cbNOT.Name = "cbNOT";
            this.cbNOT.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.cbbColumn);
            this.panel1.Controls.Add(this.cbConvertTo);
            this.panel1.Controls.Add(this.cbbDataType);
            this.panel1.Controls.Add(this.cbNOT);
            this.panel1.Controls.Add(this.cbbCondition);
            this.panel1.Controls.Add(this.btRemove);
            this.panel1.Name = "panel1";
            // 
            // cbbColumn
            // 
            resources.ApplyResources(this.cbbColumn, "cbbColumn");
            this.cbbColumn.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cbbColumn.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbbColumn.FormattingEnabled = true;
            this.cbbColumn.Name = "cbbColumn";
            // 
            // cbConvertTo
            // 
            resources.ApplyResources(this.cbConvertTo, "cbConvertTo");
            this.cbConvertTo.Name = "cbConvertTo";
            this.cbConvertTo.UseVisualStyleBackColor = true;
            this.cbConvertTo.CheckedChanged += new System.EventHandler(this.cbConvertTo_CheckedChanged);
            // 
            // cbbDataType
            // 
            resources.ApplyResources(this.cbbDataType, "cbbDataType");
            this.cbbDataType.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cbbDataType.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbbDataType.FormattingEnabled = true;
            this.cbbDataType.Items.AddRange(new object[] {
            resources.GetString("cbbDataType.Items"),
            resources.GetString("cbbDataType.Items1"),
            resources.GetString("cbbDataType.Items2"),
            resources.GetString("cbbDataType.Items3"),
            resources.GetString("cbbDataType.Items4"),
            resources.GetString("cbbDataType.Items5"),
            resources.GetString("cbbDataType.Items6"),
            resources.GetString("cbbDataType.Items7"),
            resources.GetString("cbbDataType.Items8"),
            resources.GetString("cbbDataType.Items9"),
            resources.GetString("cbbDataType.Items10")});
            this.cbbDataType.Name = "cbbDataType";
            this.cbbDataType.SelectedIndexChanged += new System.EventHandler(this.cbbDataType_SelectedIndexChanged);
            // 
            // btRemove
            // 
            resources.ApplyResources(this.btRemove, "btRemove");
            this.btRemove.Name = "btRemove";
            this.btRemove.UseVisualStyleBackColor = true;
            this.btRemove.Click += new System.EventHandler(this.btRemove_Click);
            // 
            // dtFrom
            // 
            resources.ApplyResources(this.dtFrom, "dtFrom");
            this.dtFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtFrom.Name = "dtFrom";
            // 
            // dtTo
            // 
            resources.ApplyResources(this.dtTo, "dtTo");
            this.dtTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTo.Name = "dtTo";
            // 
            // tbFrom
            // 
            resources.ApplyResources(this.tbFrom, "tbFrom");
            this.tbFrom.Name = "tbFrom";
            // 
            // Condition
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.tbTo);
            this.Controls.Add(this.dtTo);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.tbFrom);
            this.Controls.Add(this.dtFrom);
            this.Controls.Add(this.lblFrom);
            this.Controls.Add(this.panel1);
            this.Name = "Condition";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    
        private System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.TextBox tbTo;
        private System.Windows.Forms.ComboBox cbbCondition;
        private System.Windows.Forms.CheckBox cbNOT;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox cbbColumn;
        private System.Windows.Forms.ComboBox cbbDataType;
        private System.Windows.Forms.DateTimePicker dtFrom;
        private System.Windows.Forms.DateTimePicker dtTo;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.TextBox tbFrom;
        private System.Windows.Forms.Button btRemove;
        private System.Windows.Forms.CheckBox cbConvertTo;
    }
}
