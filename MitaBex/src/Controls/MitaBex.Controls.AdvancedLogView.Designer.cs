using System.Drawing;
using System.Windows.Forms;

namespace MitaBex.Controls
{
    partial class AdvancedLogView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private FastColoredTextBoxNS.FastColoredTextBox fctb;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            fctb = new FastColoredTextBoxNS.FastColoredTextBox();
            ((System.ComponentModel.ISupportInitialize)fctb).BeginInit();
            this.SuspendLayout();
            // 
            // fctb
            // 
            fctb.AcceptsReturn = false;
            fctb.AcceptsTab = false;
            fctb.AllowMacroRecording = false;
            fctb.AutoCompleteBracketsList = new char[]
    {
    '(',
    ')',
    '{',
    '}',
    '[',
    ']',
    '\"',
    '\"',
    '\'',
    '\''
    };
            fctb.AutoIndent = false;
            fctb.AutoIndentChars = false;
            fctb.AutoIndentCharsPatterns = "^\\s*[\\w\\.]+(\\s\\w+)?\\s*(?<range>=)\\s*(?<range>[^;=]+);\n^\\s*(case|default)\\s*[^:]*(" +
    "?<range>:)\\s*(?<range>[^;]+);";
            fctb.AutoIndentExistingLines = false;
            fctb.AutoScrollMinSize = new System.Drawing.Size(0, 14);
            fctb.BackBrush = null;
            fctb.BackColor = System.Drawing.Color.FromArgb(0, 22, 33);
            fctb.CaretColor = System.Drawing.Color.FromArgb(239, 231, 212);
            fctb.CharHeight = 14;
            fctb.CharWidth = 7;
            fctb.Cursor = Cursors.IBeam;
            fctb.DisabledColor = System.Drawing.Color.FromArgb(100, 180, 180, 180);
            fctb.Dock = DockStyle.Fill;
            fctb.Font = new System.Drawing.Font("Consolas", 9F);
            fctb.ForeColor = System.Drawing.Color.FromArgb(239, 231, 212);
            fctb.HighlightFoldingIndicator = false;
            fctb.IsReplaceMode = false;
            fctb.Location = new System.Drawing.Point(0, 0);
            fctb.Name = "fctb";
            fctb.Paddings = new Padding(0);
            fctb.ReadOnly = true;
            fctb.SelectionColor = System.Drawing.Color.FromArgb(60, 0, 141, 212);
            fctb.ServiceColors = null;
            fctb.ShowLineNumbers = false;
            fctb.Size = new System.Drawing.Size(309, 169);
            fctb.TabIndex = 0;
            fctb.Text = "Advanced log view";
            fctb.TextAreaBorderColor = System.Drawing.Color.FromArgb(239, 231, 212);
            fctb.WordWrap = true;
            fctb.WordWrapAutoIndent = false;
            fctb.Zoom = 100;
            // 
            // AdvancedLogView
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.Transparent;
            Controls.Add(fctb);
            Name = "AdvancedLogView";
            Size = new System.Drawing.Size(309, 169);
            ((System.ComponentModel.ISupportInitialize)fctb).EndInit();
            this.ResumeLayout(false);
        }
        #endregion    
    }
}
