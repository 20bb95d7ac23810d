/*
 * Drives two WinForms viewers from files written to a temp folder. The Kawasaki program viewer
 * splits an AS file into named blocks and colours the selected block's text, and the test checks
 * the block list and the keyword colour. The log viewer loads a file written through the logger,
 * counts its lines, warnings and errors, and steps between them with the next and previous
 * buttons. Each test shows the form, opens the file through Ui.WithFile and then reads controls by
 * name with Ui.Get.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using MitaBex;
using MitaBex.App.Tools;
using Xunit;

namespace MitaBexApp.Tests
{
    public class ViewerTests
    {
        [Fact]
        public void KawasakiViewerListsTheBlocksOfAnAsFile()
        {
            var path = Path.Combine(Ui.TempDir(), "backup.as");
            // One program block and three data blocks, each closed by its own ".END", are written
            // in file order.
            File.WriteAllLines(path, new[] {
                ".PROGRAM pick(.pos)", "  JMOVE #home", "  LMOVE .pos", ".END",
                ".TRANS", "p1 100 0 300 0 180 0", ".END",
                ".JOINTS", "#home 0 0 -90 0 -90 0", ".END",
                ".REALS", "speed = 10", ".END" });
            using (var form = new FormKawasakiProgViewer())
            {
                form.Show();
                Ui.WithFile(path, () => Ui.Click(form, "bt_OPEN_Click"));
                var lb = Ui.Get<ListBox>(form, "lb");
                // The program is listed by its name without the argument list, and the data blocks
                // by their header without the leading dot, in file order.
                Assert.Equal(new[] { "pick", "TRANS", "JOINTS", "REALS" }, lb.Items.Cast<object>().Select(x => x.ToString()));
                lb.SelectedIndex = 0;
                var fctb = Ui.Get<FastColoredTextBox>(form, "fctb");
                Assert.Contains("LMOVE .pos", fctb.Text);
                // The next block shares ".END" with this one; it is coloured anew as a keyword.
                lb.SelectedIndex = 1;
                // The text box is read back through RichTextBox, so the colour check uses Select
                // and SelectionColor.
                RichTextBox box = fctb;
                // In the TRANS block the first "END" is the one in its closing ".END". One
                // character is enough to read that word's colour.
                box.Select(fctb.Text.IndexOf("END"), 1);
                // Blue is the keyword colour here. ToArgb is compared because Color equality also
                // compares whether a colour is named, and a read-back colour need not be.
                Assert.Equal(Color.Blue.ToArgb(), box.SelectionColor.ToArgb());
            }
        }

        [Fact]
        public void KawasakiViewerColoursABlockWithABlankLineOfOneSpaceToItsEnd()
        {
            var path = Path.Combine(Ui.TempDir(), "blank.as");
            // The line holding a single space sits inside the program. The closing ".END" after it
            // must still be coloured.
            File.WriteAllLines(path, new[] {
                ".PROGRAM p41()", "  HOME", "  ACCURACY 1 FINE", "  SWAIT 1001", "  END", "  HOME 2", " ",
                "  SPEED 50 ALWAYS", "  ACCURACY 1 FINE", "  HOME 2", "  TWAIT 0.5", "  ACCURACY 1 FINE", ".END" });
            using (var form = new FormKawasakiProgViewer())
            {
                form.Show();
                Ui.WithFile(path, () => Ui.Click(form, "bt_OPEN_Click"));
                Ui.Get<ListBox>(form, "lb").SelectedIndex = 0;
                RichTextBox box = Ui.Get<FastColoredTextBox>(form, "fctb");
                // LastIndexOf skips the "  END" statement earlier in the program and lands on the
                // closing ".END". The selection covers all three letters.
                box.Select(box.Text.LastIndexOf("END"), 3);
                Assert.Equal(Color.Blue.ToArgb(), box.SelectionColor.ToArgb());
            }
        }

        [Fact]
        public void LogViewerStepsThroughTheWarningsAndErrorsOfALogFile()
        {
            var path = Path.Combine(Ui.TempDir(), "Log.txt");
            // The file logger is removed after four messages, so the file holds exactly those
            // entries.
            var file = new FileLogger(path);
            Logger.Add(file);
            Logger.Info("started");
            Logger.Error("camera lost");
            Logger.Debug("retrying");
            Logger.Warn("slow frame");
            Logger.Remove(file);
            var lines = File.ReadAllLines(path);
            // The error and warning lines are found by their text, so the test does not depend on
            // how the logger lays out each entry's head.
            int err = System.Array.FindIndex(lines, l => l.Contains("camera lost")), warn = System.Array.FindIndex(lines, l => l.Contains("slow frame"));

            using (var form = new FormLogViewer())
            {
                form.Show();
                Ui.WithFile(path, form.OpenFile);
                // Info and Debug entries add to the line count only, giving 4 lines with one
                // warning and one error.
                Assert.Equal("Line: 4, Warn: 1, Error: 1", Ui.Get<Label>(form, "lbl_Stat").Text);
                var fctb = Ui.Get<FastColoredTextBox>(form, "fctb");
                var next = Ui.Get<Button>(form, "btNextErr");
                var prev = Ui.Get<Button>(form, "btPrevErr");
                // The error comes before the warning in the file, so the first step lands on the
                // error and the second on the warning.
                next.PerformClick();
                Assert.Equal(err, fctb.Selection.Start.iLine);
                next.PerformClick();
                Assert.Equal(warn, fctb.Selection.Start.iLine);
                Assert.StartsWith("Err: 1,", Ui.Get<Label>(form, "lbl_ErrorPos").Text);
                // Stepping back from the warning returns to the error line.
                prev.PerformClick();
                Assert.Equal(err, fctb.Selection.Start.iLine);

                // A head line too short to hold the level letter still loads with the file.
                File.AppendAllText(path, "[12:00:00] x\n");
                // Reopening replaces the previous content. The extra short line raises the count
                // to 5 and counts as neither a warning nor an error.
                Ui.WithFile(path, form.OpenFile);
                Assert.Equal("Line: 5, Warn: 1, Error: 1", Ui.Get<Label>(form, "lbl_Stat").Text);
            }
        }
    }
}
