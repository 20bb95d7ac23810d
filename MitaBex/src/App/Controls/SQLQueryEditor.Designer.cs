namespace MitaBex.App.Controls
{
    partial class SQLQueryEditor
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private MitaBex.Controls.Editors.SyntaxEditorSQL tbQuery;
        private System.Windows.Forms.Button btExecute;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ContextMenuStrip ctxMenu;
        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btExecute = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tbQuery = new MitaBex.Controls.Editors.SyntaxEditorSQL();
            this.ctxMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbQuery)).BeginInit();
            this.SuspendLayout();
            // 
            // btExecute
            // 
            this.btExecute.Dock = System.Windows.Forms.DockStyle.Right;
            this.btExecute.Font = new System.Drawing.Font("Consolas", 12F);
            this.btExecute.Location = new System.Drawing.Point(684, 0);
            this.btExecute.Name = "btExecute";
            this.btExecute.Size = new System.Drawing.Size(63, 73);
            this.btExecute.TabIndex = 1;
            this.btExecute.Text = "Run";
            this.btExecute.UseVisualStyleBackColor = true;
            this.btExecute.Click += new System.EventHandler(this.btExecute_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tbQuery);
            this.panel2.Controls.Add(this.btExecute);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Font = new System.Drawing.Font("Consolas", 12F);
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(747, 73);
            this.panel2.TabIndex = 4;
            // 
            // tbQuery
            // 
            this.tbQuery.AutoCompleteBracketsList = new char[] {
        '(',
        ')',
        '{',
        '}',
        '[',
        ']',
        '\"',
        '\"',
        '\'',
        '\''};
            this.tbQuery.AutoIndentCharsPatterns = "^\\s*[\\w\\.]+(\\s\\w+)?\\s*(?<range>=)\\s*(?<range>[^;=]+);\n^\\s*(case|default)\\s*[^:]*(" +
    "?<range>:)\\s*(?<range>[^;]+);";
            this.tbQuery.AutoScrollMinSize = new System.Drawing.Size(146, 18);
            this.tbQuery.BackBrush = null;
            this.tbQuery.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbQuery.CharHeight = 18;
            this.tbQuery.CharWidth = 9;
            this.tbQuery.ContextMenuStrip = this.ctxMenu;
            this.tbQuery.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.tbQuery.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.tbQuery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbQuery.Font = new System.Drawing.Font("Consolas", 12F);
            this.tbQuery.IsReplaceMode = false;
            this.tbQuery.Location = new System.Drawing.Point(0, 0);
            this.tbQuery.Name = "tbQuery";
            this.tbQuery.Paddings = new System.Windows.Forms.Padding(0);
            this.tbQuery.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.tbQuery.ServiceColors = null;
            this.tbQuery.Size = new System.Drawing.Size(684, 73);
            this.tbQuery.TabIndex = 0;
            this.tbQuery.Text = "/*SQL Query*/";
            this.tbQuery.Zoom = 100;
            // 
            // ctxMenu
            // 
            this.ctxMenu.Name = "ctxMenu";
            this.ctxMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // SQLQueryEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Name = "SQLQueryEditor";
            this.Size = new System.Drawing.Size(747, 73);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tbQuery)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
