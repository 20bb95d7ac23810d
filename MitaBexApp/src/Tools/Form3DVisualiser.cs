/*
 * Reads a point cloud file and displays it: OpenFile() asks for a path and logs any failure, while
 * OpenFile(path) reads the file, stores the result in Cloud and replaces what the viewer showed.
 */
using System;
using System.Drawing;
using MitaBex.Controls;
using MitaBex.MV;
using WeifenLuo.WinFormsUI.Docking;

namespace MitaBex.App.Tools
{
    /// <summary>
    /// Shows a PLY, ASD or STL cloud in a PointcloudViewer.
    /// </summary>
    public partial class Form3DVisualiser : DockContent
    {
        readonly PointcloudViewer _pcv;

        /// <summary>
        /// The cloud shown, or null.
        /// </summary>
        public Pointcloud Cloud { get; private set; }

        public Form3DVisualiser()
        {
            InitializeComponent();
            // Created after InitializeComponent because it wraps the designer's pointcloudView1.
            _pcv = new PointcloudViewer(pointcloudView1);
        }

        public void OpenFile()
        {
            try
            {
                var path = DialogUtils.ShowOpenFileDialog("Open point cloud", PointcloudConverter.ReadFilter);
                // An empty path leaves Cloud and the view unchanged.
                if (path != "") OpenFile(path);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        public void OpenFile(string path)
        {
            Cloud = new Pointcloud(PointcloudConverter.Read(path));
            // Clear first so only the new cloud is shown.
            _pcv.Clear();
            _pcv.Add(Cloud, Color.Gray);
            _pcv.Render();
            Logger.Info($"{path}: {Cloud.Count} points");
        }
    }
}
