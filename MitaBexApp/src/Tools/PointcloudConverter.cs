using System;
using System.IO;
using MitaBex.MV;
using WeifenLuo.WinFormsUI.Docking;

namespace MitaBex.App.Tools
{
    /// <summary>
    /// Reads a cloud file (PLY, ASD or STL) and writes it as PLY or ASD, through GObject.
    /// </summary>
    public partial class PointcloudConverter : DockContent
    {
        public const string ReadFilter = "Point cloud (*.ply;*.asd;*.stl)|*.ply;*.asd;*.stl";

        public PointcloudConverter()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads a PLY, ASD or STL file, chosen by its extension.
        /// </summary>
        public static GObject Read(string path)
        {
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".ply": return GObject.ReadPLY(path);
                case ".asd": return GObject.ReadASD(path);
                case ".stl": return GObject.ReadSTL(path);
                default: throw new Exception($"Unknown cloud format: {path}");
            }
        }

        /// <summary>
        /// Writes the cloud of src to dst, as PLY or ASD by dst's extension.
        /// </summary>
        public void Convert(string src, string dst)
        {
            var ext = Path.GetExtension(dst).ToLowerInvariant();
            if (ext != ".ply" && ext != ".asd") throw new Exception($"Can only write PLY or ASD: {dst}");
            var g = Read(src);
            if (ext == ".ply") GObject.WritePLY(dst, g);
            else GObject.WriteASD(dst, g);
            lb_Log.Items.Add($"{src} -> {dst}");
        }

        private void bt_Convert_Click(object sender, EventArgs e)
        {
            try
            {
                var src = DialogUtils.ShowOpenFileDialog("Cloud to convert", ReadFilter);
                if (src == "") return;
                var dst = DialogUtils.ShowSaveFileDialog("Convert to", "PLY (*.ply)|*.ply|ASD (*.asd)|*.asd");
                if (dst == "") return;
                Convert(src, dst);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
    }
}
