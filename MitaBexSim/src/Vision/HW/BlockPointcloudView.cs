/*
 * Point-cloud display sink that forwards each incoming cloud to a FormPointcloudViewer window. The
 * block itself draws only a placeholder rectangle. Double-click shows the viewer floating in the
 * shared dock panel, and Execute pushes the cloud to it in lime.
 */
using MitaBex.HW;
using MitaBex.MV;
using MitaBex.Sim.Controls;
using MitaBex.Sim.Core;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using WeifenLuo.WinFormsUI.Docking;

namespace MitaBex.Sim.Vision.HW
{
    public class BlockPointcloudView : BlockSingleInputSinkBase
    {
        /// <summary>
        /// One viewer form per block, created with the block and reused for every show and update.
        /// </summary>
        FormPointcloudViewer scope = new FormPointcloudViewer();

        public BlockPointcloudView() : base(DataType.Pointcloud)
        {
            Type = BlockType.Sink;            
            Bound = new RectangleF(0, 0, 60, 40);
            Resizable = true;
            ShowPortText = true;
        }

        public override void Start()
        {
            base.Start();

        }
        public override void Execute()
        {
            if (!Ready) return;

            // The viewer receives the cloud on each run, even while its window is not shown.
            scope.SetPointcloud(In.Data.Pointcloud, System.Drawing.Color.Lime);
        }
        protected override void CalcBodyGeometry()
        {
            base.CalcBodyGeometry();

            GraphicsPath path = new GraphicsPath();
            // The placeholder starts 20 units from the left edge and leaves 5 on the other sides,
            // so a 60×40 body gives a 35×30 rectangle.
            path.AddRectangle(new RectangleF(Left + 20, Top + 5, Width - 25, Height - 10));
            m_paths.Add(path);
        }

        public override bool OnMouseDoubleClick(float x, float y)
        {
            // The viewer opens as a floating window in the dock panel held by Block.Setting.
            scope.Show(Block.Setting.DockPanel,DockState.Float);            
            return true;
        }

        public override void Write(Json node)
        {
            base.Write(node);
        }
        public override void Read(Json node)
        {
            base.Read(node);
            // Geometry is recalculated after loading so the placeholder matches the restored size.
            CalcGeometry();
        }
    }

}
