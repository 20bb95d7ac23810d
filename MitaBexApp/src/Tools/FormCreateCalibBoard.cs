using System;
using MitaBex.MV;
using WeifenLuo.WinFormsUI.Docking;

namespace MitaBex.App.Tools
{
    /// <summary>
    /// Draws the dot board CalibPatternDetector finds, for the DimX, DimY and Pitch given, and
    /// saves it as an image to print at the chosen pixels per mm.
    /// </summary>
    public partial class FormCreateCalibBoard : DockContent
    {
        /// <summary>
        /// The board last drawn, or null.
        /// </summary>
        public MV.Image Board { get; private set; }

        public FormCreateCalibBoard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The board with a white margin of one pitch around the outer dot centres.
        /// </summary>
        public MV.Image DrawBoard(int dimX, int dimY, float pitch, float pixelsPerMm)
        {
            var detector = new CalibPatternDetector { DimX = dimX, DimY = dimY, Pitch = pitch };
            Board = detector.DrawPattern(pixelsPerMm, pitch);
            iv.SetImage(Board);
            return Board;
        }

        public void Save(string path)
        {
            Board.Save(path);
            Logger.Info($"Calibration board saved to {path}");
        }

        private void bt_Draw_Click(object sender, EventArgs e)
        {
            try
            {
                DrawBoard((int)nud_DimX.Value, (int)nud_DimY.Value, (float)nud_Pitch.Value, (float)nud_PxPerMm.Value);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void bt_Save_Click(object sender, EventArgs e)
        {
            try
            {
                if (Board == null) throw new Exception("Draw the board first.");
                var path = DialogUtils.ShowSaveImageFileDialog("Save calibration board");
                if (path != "") Save(path);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
    }
}
