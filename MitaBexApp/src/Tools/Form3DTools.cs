/*
 * Loads a scan file into a point cloud and shows it as a 3D cloud, a shade image or a normal
 * image. When the 2D pattern detector is trained, it finds the pattern in the shade image and
 * derives a plane and an axis from the match. The view combo box picks which of two stacked,
 * fill-docked controls sits in front, and ProcessImage redraws the chosen view. The plane and axis
 * found in the shade view are kept in fields and drawn later in the 3D view.
 */
using MitaBex.Controls;
using MitaBex.Controls.Dialogs;
using MitaBex.MV;
using SharpGL;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MitaBex.App.Tools
{
    public partial class Form3DTools : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        PointcloudViewer pcv = null;
        MitaBex.MV.Pointcloud pc = null;
        MitaBex.MV.Image shade = null;
        MitaBex.MV.Image normal = null;
        MitaBex.Math.Plane3f plane = null;
        MitaBex.Math.Line3f axis = null;
        PatternSearch2D finder2d = new PatternSearch2D();

        public Form3DTools()
        {
            InitializeComponent();

            pcv = new PointcloudViewer(pointcloudView1);
            // Index 0 selects the 3D view, and the change handler runs ProcessImage before any
            // scan has been loaded.
            cbbView.SelectedIndex = 0;

            pointcloudView1.BringToFront();
            this.SizeChanged += Form3DTools_SizeChanged;
        }

        private void Form3DTools_SizeChanged(object sender, EventArgs e)
        {
            // Both overlapping views are told about the resize, including the one hidden behind
            // the other.
            iv.OnSizeChanged();
            pointcloudView1.OnSizeChanged();
        }

        private void bt_Open_Click(object sender, EventArgs e)
        {
            try
            {
                var g = DialogUtils.OpenASDFile("Load scan data");
                if (g == null) return;

                pc = new Pointcloud(g);
                shade = pc.ShadeImage;
                normal = pc.NormalMat.ToBGR();
                // If the index was already 1, no change event fires, so the explicit ProcessImage
                // call below is what refreshes the shade view.
                cbbView.SelectedIndex = 1;

                ProcessImage();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void cbbView_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cbbView.SelectedIndex == 0)
                    pointcloudView1.BringToFront();
                else
                {
                    iv.BringToFront();
                }

                ProcessImage();
            }
            catch { }
        }

        private void ProcessImage()
        {
            try
            {
                if (cbbView.SelectedIndex == 0)
                {
                    pcv.Clear();
                    pcv.Add(pc, Color.Gray);

                    if (plane != null) pcv.AddPlane(plane, 20, Color.FromArgb(150, Color.Yellow));
                    // The axis is drawn as a segment from 10 units behind to 10 units ahead of its
                    // point along its direction.
                    if (axis != null) pcv.AddLine(axis.Point - axis.Direction.ToPoint3f() * 10d, axis.Point + axis.Direction.ToPoint3f() * 10d, Color.Magenta);
                    pcv.Render();
                }
                else if (cbbView.SelectedIndex == 1)
                {
                    if (finder2d.Trained && shade != null)
                    {
                        // The shade image is Gaussian-smoothed with parameter 2 before the search,
                        // and only the first result is used.
                        var results = finder2d.Find(shade.Smooth(SmoothMethod.GAUSSIAN, 2));
                        // With no match, plane and axis are cleared and the plain shade image is shown.
                        if (results.Length == 0)
                        {
                            plane = null;
                            axis = null;
                            iv.SetImage(shade, false);
                            return;
                        }

                        var result = results[0];

                        MitaBex.MV.Image fb = shade.ToBGR();
                        fb.DrawSymbol(SymbolShape.CROSS, result.Position, 100, Color.Lime);

                        finder2d.Draw(fb, result);

                        // The plane is fitted to the cloud around the match position with
                        // arguments 40 and 100. The decoder then projects that image position onto
                        // the plane, and the axis runs through the projected point along the plane
                        // normal.
                        plane = MV.Utils.EstimatePlane(pc, result.Position, 40f, 100f);
                        var decoder = pc.ScannerDecoder;
                        var roi = pc.ScannerROI;

                        var world_pt = decoder.ProjectToPlane(plane, result.Position);

                        axis = new Math.Line3f(world_pt, plane.Normal);

                        Logger.Log($"Plane = {plane}");
                        Logger.Log($"P = {world_pt}");

                        iv.SetImage(fb, false);
                    }
                    else iv.SetImage(shade, false);
                }
                else
                {
                    iv.SetImage(normal, false);
                }

            }
            catch { }
        }

        private void bt_Detector_Click(object sender, EventArgs e)
        {
            try
            {
                // The editor gets the same finder2d instance this form uses. ProcessImage reruns
                // after the dialog closes so the views match the detector's current state.
                var dlg = new FormPatternSearch2DEditor(finder2d, false);
                dlg.SetImage(shade);
                dlg.ShowDialog();
                ProcessImage();
            }
            catch
            {

            }
        }
    }
}
