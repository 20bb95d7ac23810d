/*
 * Drives the temperature analysis window with a generated CSV and PLY: commands are typed into its
 * command box and sent with Return, and results are read from the graph, from its log through a
 * LogCatcher, and from the CSV it writes. The data are built so each expected value can be worked
 * out: every a_k rises by 2 per unit of dtemp from k, and each point projects through pinhole
 * models with no distortion.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MitaBex.App.Tools;
using MitaBex.Controls.Graph;
using Xunit;

namespace MitaBexApp.Tests
{
    public class TempAnalysisTests
    {
        /// <summary>
        /// Matches signed decimals with an optional negative exponent, parsed invariantly; a
        /// decimal comma would split into two numbers, and digits inside names count too.
        /// </summary>
        static double[] Numbers(string s) => Regex.Matches(s, @"-?\d+(\.\d+)?(E-?\d+)?").Cast<Match>().Select(m => double.Parse(m.Value, CultureInfo.InvariantCulture)).ToArray();

        static void Run(FormTempAnalysis form, string cmd)
        {
            var tb = Ui.Get<TextBox>(form, "tb_CMD");
            tb.Text = cmd;
            // The key handler is called directly through reflection with Return, as if the key
            // were released in the box.
            Ui.Call(form, "tb_CMD_KeyUp", tb, new KeyEventArgs(Keys.Return));
        }

        /// <summary>
        /// Five rows: time_h = r + 0.5, dtemp = r, a_k = 2 r + k; point k at (10 k, 0, 1000) seen at image (320 + 5 k, 240).
        /// </summary>
        static string WriteCsv(string dir)
        {
            var sb = new StringBuilder("time_h, temp, dtemp," + string.Join(",", Enumerable.Range(0, 9).Select(k => "a" + k)));
            for (int k = 0; k < 5; k++) sb.Append($",p{k}_x,p{k}_y,p{k}_z,i{k}_x,i{k}_y");
            sb.AppendLine();
            for (int r = 0; r < 5; r++)
            {
                sb.Append($"{r}.5,{20 + r},{r}," + string.Join(",", Enumerable.Range(0, 9).Select(k => 2 * r + k)));
                for (int k = 0; k < 5; k++) sb.Append($",{10 * k},0,1000,{320 + 5 * k},240");
                sb.AppendLine();
            }
            var path = Path.Combine(dir, "temp.csv");
            File.WriteAllText(path, sb.ToString());
            return path;
        }

        [Fact]
        public void TempAnalysisPlotsFitsAndAnalysesACsv()
        {
            var dir = Ui.TempDir();
            var csv = WriteCsv(dir);
            var ply = Path.Combine(dir, "scan.ply");
            // K is the row-major 3×3 matrix with focal f and centre (cx, cy); the resolution is
            // twice the centre.
            string model(int f, int cx, int cy) => $"{{\"Resolution\":[{2 * cx},{2 * cy}],\"K\":[{f},0,{cx},0,{f},{cy},0,0,1],\"D\":[0,0,0,0,0],\"Error\":0}}";
            File.WriteAllText(ply, "ply\nformat ascii 1.0\ncomment ScannerDecoder {\"Camera\":" + model(500, 320, 240) + ",\"Projector\":" + model(1000, 512, 384) +
                "}\nelement vertex 1\nproperty float x\nproperty float y\nproperty float z\nend_header\n0 0 1000\n");
            using (var log = new LogCatcher())
            using (var form = new FormTempAnalysis())
            {
                form.Show();
                Ui.WithFile(csv, () => Ui.Click(form, "bt_Load_Click"));

                Run(form, "plot dtemp a0, a1");
                var gv = Ui.Get<GraphView>(form, "gv");
                Assert.Equal(new[] { "a0", "a1" }, gv.Series.Select(s => s.Name));
                Assert.Equal(5, gv.Series[1].Count);
                // a1 = 2r + 1 peaks at r = 4, giving 9.
                Assert.Equal(9, gv.Series[1].Ymax);

                Run(form, "line_fit dtemp a3");
                // Split after "a3 =" so the 3 of the name is not read; a3 = 2·dtemp + 3 gives 2
                // and 3.
                var eq = Numbers(Regex.Split(log.Lines.Last(l => l.Contains("Equation: a3 =")), "a3 =")[1]);
                Assert.Equal(2, eq[0], 4);
                Assert.Equal(3, eq[1], 4);

                Run(form, "coeffs");
                var coeffs = Numbers(log.Lines.Last(l => l.Contains("COEFFS")));
                // Nine columns a0..a8 give nine pairs of slope 2 and intercept k.
                Assert.Equal(18, coeffs.Length);
                for (int k = 0; k < 9; k++)
                {
                    Assert.Equal(2, coeffs[2 * k], 4);
                    Assert.Equal(k, coeffs[2 * k + 1], 4);
                }

                Ui.WithFile(ply, () => Ui.Click(form, "bt_LoadCloud_Click"));
                var result = Path.Combine(dir, "result.csv");
                Run(form, "analyse " + result);
                var rows = File.ReadAllLines(result);
                Assert.Equal(6, rows.Length);
                for (int r = 1; r < rows.Length; r++)
                {
                    var v = Numbers(rows[r]);
                    // Row r holds data row r − 1, so its time is r − 0.5; each point then takes
                    // six numbers after the first two, so point 2 starts at 2 + 2·6. Camera:
                    // 500·20/1000 + 320 = 330; projector: 1000·20/1000 + 512 = 532.
                    Assert.Equal(r - 0.5, v[0]);
                    // point 2: image (330, 240), camera (330, 240), projector (532, 384)
                    Assert.Equal(new double[] { 330, 240, 330, 240, 532, 384 }, v.Skip(2 + 2 * 6).Take(6).Select(x => System.Math.Round(x, 3)));
                }

                // where numbers are written with a decimal comma, the same file reads and writes the same
                var culture = CultureInfo.CurrentCulture;
                CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
                try
                {
                    Ui.WithFile(csv, () => Ui.Click(form, "bt_Load_Click"));
                    Run(form, "analyse " + result);
                    // Time 0.5, temp 20, then point 0's image (320, 240); Numbers reads dots only,
                    // so the file must keep invariant numbers under de-DE.
                    Assert.Equal(new[] { 0.5, 20, 320, 240 }, Numbers(File.ReadAllLines(result)[1]).Take(4));
                }
                finally { CultureInfo.CurrentCulture = culture; }
            }
        }
    }
}
