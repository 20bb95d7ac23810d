using SharpGL;
using System.ComponentModel;
using System.Drawing;

namespace MitaBex.Controls
{
    [DisplayName("MitaBex.Controls.PointcloudView")]
    [Description("MitaBex.Controls.PointcloudView")]
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(PointcloudView), "abeoscan.png")]

    public class PointcloudView : SharpGL.OpenGLControl
    {
        public PointcloudView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The background a PointcloudViewer of this view starts with, until one is saved in
        /// its settings.
        /// </summary>
        public Color GLBackgroundColor { get; set; } = Color.FromArgb(0, 43, 54);

        /// <summary>
        /// Passes a size change on (SizeChanged and Resize), so an attached viewer refits.
        /// </summary>
        public void OnSizeChanged() => OnSizeChanged(System.EventArgs.Empty);

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // pointcloudView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "PointcloudView";
            this.RenderContextType = SharpGL.RenderContextType.HiddenWindow;
            this.RenderTrigger = SharpGL.RenderTrigger.Manual;
            this.DrawFPS = false;
            this.Size = new System.Drawing.Size(344, 199);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
