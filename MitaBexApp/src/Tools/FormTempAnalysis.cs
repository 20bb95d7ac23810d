/*
 * A docked tool window loads a numeric CSV into a DataTable and a scanner decoder from a PLY file,
 * then runs commands typed into the bottom text box against them. The CSV loader fills _dt with
 * lowercase float columns, and the cloud loader stores _decoder. tb_CMD_KeyUp splits each line
 * into a command word and arguments, finds the word in _actions and calls its delegate, and it
 * logs any exception instead of letting it escape. The plot commands fill the GraphView's series,
 * line_fit and coeffs fit lines through Line2f/Line2d.Estimate, and analyse projects 3D points
 * through the decoder's camera and projector into a new CSV. Every data command needs a loaded
 * CSV, and analyse also needs a calibrated decoder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Solvator.Controls;
using Abeo.Controls.Roundable;
using MitaBex.Controls;
using MitaBex.Controls.Graph;
using MitaBex.Math;
using MitaBex.MV;
using WeifenLuo.WinFormsUI.Docking;

namespace MitaBex.App.Tools
{
    public partial class FormTempAnalysis : DockContent
    {
        /// <summary>
        /// Pairs a command word with its argument hint, its description and the handler that runs
        /// it; help prints its ToString output.
        /// </summary>
        private class Command
        {
            public string Cmd { get; set; }
            public string Args { get; set; }
            public string Desc { get; set; }
            /// <summary>
            /// May be null, and the dispatcher then does nothing, because it calls the handler
            /// through ?.Invoke.
            /// </summary>
            public CommandFn Fx { get; set; }
            public Command(string cmd, string args = "", string desc = "", CommandFn fx = null)
            {
                Cmd = cmd;
                Args = args;
                Desc = desc;
                Fx = fx;
            }
            public override string ToString()
            {
                // For example "plot [xcol1, ycol1, ycol2, ycol3 ...]: X-Y Plot".
                return Cmd + " " + Args + ": " + Desc;
            }
        }
        /// <summary>
        /// Handlers receive arguments that are already lowercased, split on spaces and commas, with
        /// empty pieces removed.
        /// </summary>
        delegate void CommandFn(string[] args);
        /// <summary>
        /// Stays null until a CSV load finishes, and each new load resets it to null first.
        /// </summary>
        private DataTable _dt;
        private SL3DDecoder _decoder;
        private List<Command> _actions;
        /// <summary>
        /// Command history, capped at 100 entries; a command is added only when it differs from the
        /// one before it.
        /// </summary>
        private List<string> _cmds = new List<string>();
        private string _last_cmd = "";
        /// <summary>
        /// History cursor for Up/Down; each new command sets it to Count, one past the last entry,
        /// so the first Up shows the most recent command.
        /// </summary>
        private int _cmdId = 0;
        public FormTempAnalysis()
        {
            InitializeComponent();
            // Lookup compares the lowercased first word exactly, so every command name here must
            // be lowercase.
            _actions = new List<Command>
            {
                new Command("help", "", "Show help", CMD_Help),
                new Command("list_cols", "", "List all columns", CMD_ListCols),
                new Command("clear_graph", "", "Clear graph", CMD_ClearGraph),
                new Command("plot", "[xcol1, ycol1, ycol2, ycol3 ...]", "X-Y Plot", CMD_Plot),
                new Command("dev_plot", "[xcol1, ycol1, ycol2, ycol3 ...]", "X-deviation_Y Plot", CMD_DevPlot),
                new Command("analyse", "[output csv file]", "Analyse data and write to csv file", CMD_Analyse),
                new Command("line_fit", "[xcol1, ycol1, [coverage, [bandwidth]]]", "X-Y Line fit", CMD_LineFit),
                new Command("coeffs", "", "Compute 9 parameters", CMD_Coeffs),
            };
        }

        private void CMD_Help(string[] args)
        {
            Logger.Debug("Command list: ");
            _actions.ForEach(x => Logger.Debug(x.ToString()));
        }

        private void CMD_ListCols(string[] args)
        {
            if (_dt == null)
            {
                Logger.Error("Data table is null!");
                return;
            }

            // Leaves a trailing comma after the last column name.
            string cols = "";
            foreach (DataColumn col in _dt.Columns)
            {
                cols += col.ColumnName + ",";
            }
            Logger.Log("Columns = " + cols);

        }

        private void CMD_ClearGraph(string[] args)
        {
            gv.Series.Clear();
            gv.AutoScaleAxes();
            gv.Invalidate();
        }

        /// <summary>
        /// Series colours, picked by series index modulo the 14 entries, so the 15th series reuses
        /// the first colour.
        /// </summary>
        private List<Color> _gcolors = new List<Color> {
                NiceColor.Alizarin,
                NiceColor.Amethyst,
                NiceColor.Carrot,
                NiceColor.Emerald,
                NiceColor.Orange,
                NiceColor.SunFlower,
                NiceColor.MidnightBlue,
                NiceColor.Turquoise,
                NiceColor.Pomegranate,
                NiceColor.PeterRiver,
                NiceColor.Asbestos,
                NiceColor.BelizeHole,
                NiceColor.Clouds,
                NiceColor.GreenSea
            };
        /// <summary>
        /// Shared by plot and dev_plot: args[0] names the X column and every later argument names a
        /// Y column. The (float) casts work because the CSV loader creates every column as float.
        /// </summary>
        void CMD_Plot_(string[] args, bool calc_dev)
        {
            if (args.Length < 2) throw new Exception("Invalid argument count (should be > 2)");
            if (_dt == null) throw new Exception("NO DATA!");

            List<string> cols = new List<string>();
            for (int i = 0; i < _dt.Columns.Count; i++)
            {
                cols.Add(_dt.Columns[i].ColumnName.ToLower());
            }
            foreach (string arg in args)
            {
                // Every name, the X column included, is checked before the graph is touched, so a
                // bad name leaves the current plot in place.
                if (!cols.Exists(x => x == arg))
                    throw new Exception("Column does not exist '" + arg + "'");
            }
            string x_col = args[0];
            int xid = _dt.Columns.IndexOf(x_col);
            List<float> X = new List<float>();
            for (int i = 0; i < _dt.Rows.Count; i++)
            {
                DataRow ri = _dt.Rows[i];
                X.Add((float)ri[x_col]);
            }

            // Each plot replaces earlier series and drawn entities instead of adding to them.
            gv.ClearEntities();
            gv.Series.Clear();

            for (int i = 1; i < args.Length; i++)
            {
                string y_col = args[i];
                int yid = _dt.Columns.IndexOf(y_col);
                List<float> Y = new List<float>();
                float ysum = 0;
                float ymean = 0;
                for (int j = 0; j < _dt.Rows.Count; j++)
                {
                    DataRow rj = _dt.Rows[j];
                    float yval = (float)rj[y_col];
                    ysum += yval;
                    Y.Add(yval);
                }
                // In deviation mode each Y series is shifted by its own mean; values 1, 2, 3 have
                // mean 2 and plot as -1, 0, 1. With no rows the mean is 0/0 (NaN), but no points
                // are added.
                ymean = calc_dev ? ysum / Y.Count : 0;
                Series s = new Series(y_col, _gcolors[(i - 1) % _gcolors.Count], 2, Symbol.None, System.Drawing.Drawing2D.DashStyle.Solid);
                for (int j = 0; j < Y.Count; j++)
                {
                    s.Add(X[j], Y[j] - ymean);
                }
                gv.Series.Add(s);
            }

            gv.AutoScaleAxes();
            gv.Invalidate();
        }

        /// <summary>
        /// Arguments are x column, y column, then optional coverage (default 0.8) and bandwidth
        /// (default 0.1), parsed with the current culture.
        /// </summary>
        private void CMD_LineFit(string[] args)
        {
            if (args.Length < 2) throw new Exception("Invalid argument count (should be 2)");

            float coverage = 0.8f;
            float bandwidth = 0.1f;

            if (args.Length >= 3)
                coverage = float.Parse(args[2]);

            if (args.Length >= 4)
                bandwidth = float.Parse(args[3]);

            if (_dt == null) throw new Exception("NO DATA!");

            List<string> cols = new List<string>();
            for (int i = 0; i < _dt.Columns.Count; i++)
            {
                cols.Add(_dt.Columns[i].ColumnName.ToLower());
            }
            if (!cols.Exists(x => x == args[0]))
                throw new Exception("Column does not exist '" + args[0] + "'");
            if (!cols.Exists(x => x == args[1]))
                throw new Exception("Column does not exist '" + args[1] + "'");


            string xvar = args[0];
            string yvar = args[1];

            int xid = _dt.Columns.IndexOf(xvar);
            int yid = _dt.Columns.IndexOf(yvar);

            List<Point2f> points = new List<Point2f>();

            gv.ClearEntities();
            gv.Series.Clear();
            Series s = new Series(yvar, _gcolors[0], 2, Symbol.None, System.Drawing.Drawing2D.DashStyle.Solid);
            for (int i = 0; i < _dt.Rows.Count; i++)
            {
                DataRow ri = _dt.Rows[i];
                Point2f pi = new Point2f((float)ri[xvar], (float)ri[yvar]);
                points.Add(pi);
                s.Add(pi);
            }
            // Coverage and bandwidth go straight to the estimator, which returns the line as a
            // point plus a direction.
            Line2f line = Line2f.Estimate(points.ToArray(), coverage, bandwidth);
            Logger.Log("Line = " + line);
            // The direction is converted to y = slope·x + intercept; with direction (2, 1) through
            // point (0, 3), slope is 0.5 and intercept 3 − 0.5·0 = 3. A vertical direction has a
            // zero X component and gives an infinite or NaN slope.
            float slope = line.Direction[1] / line.Direction[0];
            float intercept = line.Point.Y - slope * line.Point.X;

            // The shared number format is changed here and stays set after this command returns.
            Library.NumberFormat = "F6";

            Logger.Log("Coeff: " + new Point2f(slope, intercept));
            Logger.Log(string.Format("Equation: {0} = {1} * {2} + {3}", yvar, slope, xvar, intercept));

            gv.Series.Add(s);
            // The drawn length is twice the diagonal of the data's bounding box; X spanning 0..3
            // and Y spanning 0..4 gives a diagonal of 5 and a length of 10.
            gv.DrawLine(line, _gcolors[1], 2 * (float)System.Math.Sqrt((s.Xmax - s.Xmin) * (s.Xmax - s.Xmin) + (s.Ymax - s.Ymin) * (s.Ymax - s.Ymin)), 2);
            gv.AutoScaleAxes();
            gv.Invalidate();
        }
        /// <summary>
        /// Double-precision fit with no plotting, returning slope in X and intercept in Y. It
        /// checks no column names, so a missing column throws from the DataRow indexer.
        /// </summary>
        Point2d calc_coeff(string x_col, string y_col, float coverage, float bandwidth)
        {
            int xid = _dt.Columns.IndexOf(x_col);
            int yid = _dt.Columns.IndexOf(y_col);

            List<Point2d> points = new List<Point2d>();
            for (int i = 0; i < _dt.Rows.Count; i++)
            {
                DataRow ri = _dt.Rows[i];
                Point2d pi = new Point2d((float)ri[x_col], (float)ri[y_col]);
                points.Add(pi);
            }
            Line2d line = Line2d.Estimate(points.ToArray(), coverage, bandwidth);
            double slope = line.Direction[1] / line.Direction[0];
            double intercept = line.Point.Y - slope * line.Point.X;
            return new Point2d(slope, intercept);
        }
        /// <summary>
        /// Optional arguments are coverage and bandwidth, defaulting to 0.8 and 0.1. The data must
        /// hold the columns dtemp and a0 through a8.
        /// </summary>
        void CMD_Coeffs(string[] args)
        {
            if (_dt == null) throw new Exception("NO DATA!");

            float coverage = 0.8f;
            float bandwidth = 0.1f;

            if (args.Length >= 1)
            {
                coverage = float.Parse(args[0]);
            }
            if (args.Length >= 2)
            {
                bandwidth = float.Parse(args[1]);
            }
            // Each of a0..a8 is fitted separately against dtemp with the same coverage and
            // bandwidth.
            Point2d pa0 = calc_coeff("dtemp", "a0", coverage, bandwidth);
            Point2d pa1 = calc_coeff("dtemp", "a1", coverage, bandwidth);
            Point2d pa2 = calc_coeff("dtemp", "a2", coverage, bandwidth);
            Point2d pa3 = calc_coeff("dtemp", "a3", coverage, bandwidth);
            Point2d pa4 = calc_coeff("dtemp", "a4", coverage, bandwidth);
            Point2d pa5 = calc_coeff("dtemp", "a5", coverage, bandwidth);
            Point2d pa6 = calc_coeff("dtemp", "a6", coverage, bandwidth);
            Point2d pa7 = calc_coeff("dtemp", "a7", coverage, bandwidth);
            Point2d pa8 = calc_coeff("dtemp", "a8", coverage, bandwidth);

            // Logs 18 values as slope,intercept pairs in order a0..a8, formatted with the current
            // culture.
            Logger.Debug("COEFFS: \n" +
                string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11},{12},{13},{14},{15},{16},{17}",
                pa0.X, pa0.Y, pa1.X, pa1.Y, pa2.X, pa2.Y, pa3.X, pa3.Y, pa4.X, pa4.Y, pa5.X, pa5.Y,
                pa6.X, pa6.Y, pa7.X, pa7.Y, pa8.X, pa8.Y
                ));
        }
        void CMD_Plot(string[] args)
        {
            CMD_Plot_(args, false);
        }
        void CMD_DevPlot(string[] args)
        {
            CMD_Plot_(args, true);
        }
        /// <summary>
        /// Takes exactly one argument, the output path. The dispatcher lowercases and splits
        /// arguments on spaces and commas, so the path arrives lowercased and cannot contain spaces
        /// or commas.
        /// </summary>
        void CMD_Analyse(string[] args)
        {
            if (args.Length != 1) throw new Exception("Invalid output file!");
            if (_decoder == null || !_decoder.IsCalibrated) throw new Exception("Invalid decoder");
            if (_dt == null) throw new Exception("Invalid data file");
            string outfile = args[0];

            StringBuilder sb = new StringBuilder();
            // Header row: Time_h, Temp, then six columns for each k from 0 to 4; this row and
            // every data row end with a trailing comma.
            sb.Append("Time_h,Temp,");
            for (int k = 0; k < 5; k++)
            {
                sb.Append(string.Format("I{0}_X,I{1}_Y,C{2}_X,C{3}_Y,P{4}_X,P{5}_Y,", k, k, k, k, k, k));
            }
            sb.AppendLine();

            CameraModel cam = _decoder.Camera;
            CameraModel proj = _decoder.Projector;

            for (int i = 0; i < _dt.Rows.Count; i++)
            {
                DataRow ri = _dt.Rows[i];
                // Needs columns time_h, temp and, for each k from 0 to 4, p{k}_x/y/z and i{k}_x/y.
                // InvariantCulture keeps a decimal point so numbers do not clash with the comma
                // separator.
                sb.Append(string.Format(CultureInfo.InvariantCulture, "{0},{1},", (float)ri["time_h"], (float)ri["temp"]));
                for (int k = 0; k < 5; k++)
                {
                    Point3f xyz_proj = new Point3f((float)ri[string.Format("p{0}_x", k)], (float)ri[string.Format("p{0}_y", k)], (float)ri[string.Format("p{0}_z", k)]);
                    Point2f xy_img = new Point2f((float)ri[string.Format("i{0}_x", k)], (float)ri[string.Format("i{0}_y", k)]);
                    // The same 3D point is projected through both the camera and the projector
                    // model, and the measured image point is written beside the two projections.
                    Point2f xy_cam = cam.Project3DPoint(xyz_proj);
                    Point2f xy_proj = proj.Project3DPoint(xyz_proj);
                    sb.Append(string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4},{5},", xy_img.X, xy_img.Y, xy_cam.X, xy_cam.Y, xy_proj.X, xy_proj.Y));
                }
                sb.AppendLine();
            }
            // The whole file is built in memory and then written in one call, which replaces any
            // existing file.
            File.WriteAllText(outfile, sb.ToString());
            Logger.Debug("Result file saved!");
        }
        private void tb_CMD_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Enter runs the typed command, while Up and Down step through the history.
                if (e.KeyCode == Keys.Return)
                {
                    try
                    {
                        string cmd = tb_CMD.Text.Trim().ToLower();
                        tb_CMD.Text = "";
                        if (cmd.Length == 0) return;
                        // Repeating the previous command adds nothing and leaves the history
                        // cursor where it was.
                        if (cmd != _last_cmd)
                        {
                            _cmds.Add(cmd);
                            while (_cmds.Count > 100) _cmds.RemoveAt(0);
                            _last_cmd = cmd;
                            _cmdId = _cmds.Count;
                        }
                        string[] cmds = cmd.Split(' ');
                        string cmd_name = cmds[0];
                        // For example "plot time_h, a0,a1" splits into "plot", "time_h," and
                        // "a0,a1", giving args time_h, a0, a1; doubled spaces produce empty
                        // pieces, which are dropped.
                        string[] args = cmds.Skip(1).SelectMany(x => x.Split(',')).ToList().FindAll(y => y != "").ToArray();
                        var valid_cmd = _actions.Find(x => x.Cmd == cmd_name);
                        if (valid_cmd == null) throw new Exception("Invalid command '" + cmd_name + "'");

                        Logger.Debug("Executing command '" + cmd_name + "' with args = " + string.Join(",", args) + "...");
                        // Any exception thrown by a handler falls through to the catch below and
                        // is logged as an error.
                        valid_cmd.Fx?.Invoke(args);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex.Message);
                    }
                }
                else if (e.KeyCode == Keys.Up)
                {
                    if (_cmds.Count == 0) return;
                    // Up stops at the oldest entry; from the one-past-end position it moves to the
                    // latest command.
                    _cmdId--;
                    if (_cmdId < 0) _cmdId = 0;
                    tb_CMD.Text = _cmds[_cmdId];
                    tb_CMD.SelectionStart = tb_CMD.TextLength;
                }
                else if (e.KeyCode == Keys.Down)
                {
                    if (_cmds.Count == 0) return;
                    _cmdId++;
                    // Down stops at the newest entry, so it never returns to an empty line.
                    if (_cmdId >= _cmds.Count - 1) _cmdId = _cmds.Count - 1;
                    tb_CMD.Text = _cmds[_cmdId];
                    tb_CMD.SelectionStart = tb_CMD.TextLength;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Opens the file read-only while letting other processes keep it open for reading and
        /// writing, then collects its lines.
        /// </summary>
        public string[] WriteSafeReadAllLines(String path)
        {
            using (var csv = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var sr = new StreamReader(csv))
            {
                var res = new List<string>();
                while (!sr.EndOfStream)
                {
                    res.Add(sr.ReadLine());
                }
                return res.ToArray();
            }
        }

        private void bt_Load_Click(object sender, EventArgs e)
        {
            try
            {
                string filename = DialogUtils.ShowOpenCsvFileDialog("Open CSV file");
                // An empty name returns before _dt is touched, so the loaded data stays as it was.
                if (filename == "") return;

                // From here on, a failure or an empty file leaves no data loaded.
                _dt = null;
                DataTable dt = new DataTable();
                var lines = WriteSafeReadAllLines(filename);

                if (lines.Length == 0) return;

                // The header loses all spaces, is split on commas, drops empty names and becomes
                // lowercase float columns; "Time h, Temp," gives timeh and temp. Duplicate names
                // make AddRange throw.
                dt.Columns.AddRange(lines[0].Trim().Replace(" ", "").Split(',').ToList().FindAll(x => x != "").Select(x => new DataColumn(x.ToLower(), typeof(float))).ToArray());

                int n = dt.Columns.Count;

                for (int i = 1; i < lines.Length; i++)
                {
                    // Extra fields beyond the header count are ignored. Numbers have a decimal
                    // point whatever the culture, as the comma separates fields. A row with fewer
                    // fields, or a field that float.Parse cannot read (this includes a blank line),
                    // throws and aborts the whole load.
                    var colvals = lines[i].Trim().Replace(" ", "").Split(',').Take(n);
                    var objects = colvals.Select(x => (object)float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
                    dt.Rows.Add(objects);
                }

                Logger.Debug($"CSV file loaded ({dt.Columns.Count}x{dt.Rows.Count})");
                // Assigned only after every row has parsed, so commands never see a half-filled
                // table.
                _dt = dt;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        /// <summary>
        /// Replaces the decoder with the one from the chosen PLY file and logs it as JSON;
        /// cancelling keeps the previous decoder.
        /// </summary>
        private void bt_LoadCloud_Click(object sender, EventArgs e)
        {
            try
            {
                GObject pc = DialogUtils.OpenPLYFile("Open PLY file");
                if (pc == null) return;
                // Calibration is not checked here; analyse checks it when it runs.
                _decoder = pc.ScannerDecoder;

                Json json = new Json();
                _decoder.Write(json);
                Logger.Debug(json.ToString());
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }
    }
}
