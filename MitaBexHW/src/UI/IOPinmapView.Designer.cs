namespace MitaBex.HW.UI
{
    partial class IOPinmapView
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerFlash = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timerFlash
            // 
            this.timerFlash.Tick += new System.EventHandler(this.timerFlash_Tick);
            // 
            // IOPinmapView
            // 
            this.Name = "IOPinmapView";
            this.Size = new System.Drawing.Size(230, 274);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Timer timerFlash;
    }
}
