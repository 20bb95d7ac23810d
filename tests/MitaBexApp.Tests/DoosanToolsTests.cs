/*
 * Tests drive the Doosan robot script tool and task writer through their own load, save, menu and
 * mouse handlers, as a user would. The script tool takes plain JSON from a .json path and
 * Base64-encoded UTF-8 JSON from a .drl path, in both directions. The task writer saves its custom
 * code blocks, as .json or Base64 .tw, and loads them back in a new window. It also refuses a
 * truncated task.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using MitaBex;
using MitaBex.App.Tools;
using MitaBex.Controls.Editors;
using Xunit;

namespace MitaBexApp.Tests
{
    public class DoosanToolsTests
    {
        [Fact]
        public void ScriptToolLoadsEditsAndSavesATaskPlainAndBase64()
        {
            var dir = Ui.TempDir();
            var plain = Path.Combine(dir, "task.json");
            File.WriteAllText(plain, "{\"robotModel\":\"M1013\",\"taskFile\":{\"name\":\"pick\"}}");
            using (var form = new FormDoosanRobotScriptTool())
            {
                form.Show();
                var fctb = Ui.Get<FastColoredTextBox>(form, "fctb_Program");
                Ui.WithFile(plain, form.LoadProgram);
                // Loading the plain file puts its JSON text into the editor, so the editor text
                // parses back to the same task.
                Assert.Equal("pick", (string)Json.FromString(fctb.Text)["taskFile"]["name"]);

                fctb.Text = fctb.Text.Replace("M1013", "M0609");
                var coded = Path.Combine(dir, "task.drl");
                Ui.WithFile(coded, form.SaveProgram);
                // Decoding proves the .drl file holds Base64 of the UTF-8 JSON and that the edit
                // reached the file.
                var decoded = Encoding.UTF8.GetString(Convert.FromBase64String(File.ReadAllText(coded)));
                Assert.Equal("M0609", (string)Json.FromString(decoded)["robotModel"]);

                // Clearing the editor first makes the next assertion depend only on the Base64
                // load.
                fctb.Text = "";
                Ui.WithFile(coded, form.LoadProgram);
                Assert.Equal("M0609", (string)Json.FromString(fctb.Text)["robotModel"]);

                var plain2 = Path.Combine(dir, "task2.json");
                Ui.WithFile(plain2, form.SaveProgram);
                // A .json path is written with the editor text as is, even after a Base64 load.
                Assert.Equal(fctb.Text, File.ReadAllText(plain2));
            }
        }

        [Fact]
        public void TaskWriterSavesItsCodeBlocksAndLoadsThemBack()
        {
            var dir = Ui.TempDir();
            // The first script has a CRLF, a tab and escaped quotes, so the round trip exercises
            // line endings and JSON escaping.
            string first = "movej([0,0,90,0,90,0])\r\n\tprint(\"at \\\"home\\\"\")", second = "wait(1)";
            foreach (var name in new[] { "task.json", "task.tw" })
            {
                var path = Path.Combine(dir, name);
                using (var form = new FormDoosanRobotTaskWriter())
                {
                    form.Show();
                    var tree = Ui.Get<TreeView>(form, "tree_Program");
                    var editor = Ui.Get<SyntaxEditorPython>(form, "m_editor");
                    // Custom code blocks are added under the second root node, tree.Nodes[1].
                    // Selecting the first block before the second click leaves it first.
                    Ui.Click(form, "addCustomCodeToolStripMenuItem_Click");
                    editor.Text = first;
                    tree.SelectedNode = tree.Nodes[1].Nodes[0];
                    Ui.Click(form, "addCustomCodeToolStripMenuItem_Click");
                    editor.Text = second;
                    // The editor follows the tree: back on the first block it shows the first script.
                    tree.SelectedNode = tree.Nodes[1].Nodes[0];
                    Assert.Equal(Lf(first), Lf(editor.Text));
                    Ui.WithFile(path, form.SaveProgram);
                    // A right press on the second block while the first is in the editor: Delete removes the pressed one.
                    var pressed = tree.Nodes[1].Nodes[1];
                    // OnMouseDown is protected on Control, so reflection invokes it for a right
                    // press two pixels inside the second block's bounds.
                    typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(tree, new object[] { new MouseEventArgs(MouseButtons.Right, 1, pressed.Bounds.X + 2, pressed.Bounds.Y + 2, 0) });
                    // Registered before the click so that the confirmation box Delete shows is
                    // answered Yes.
                    DeviceScenes.Answer<Form>(m => m.DialogResult = DialogResult.Yes, "MessageBoxForm");
                    Ui.Click(form, "deleteToolStripMenuItem_Click");
                    Assert.Equal(Lf(first), Lf((string)tree.Nodes[1].Nodes.Cast<TreeNode>().Single().Tag));
                }
                // For .tw, decoding and parsing the file is the check that it holds Base64 of
                // valid JSON.
                if (name.EndsWith(".tw")) Json.FromString(Encoding.UTF8.GetString(Convert.FromBase64String(File.ReadAllText(path))));
                using (var form = new FormDoosanRobotTaskWriter())
                {
                    form.Show();
                    Ui.WithFile(path, form.LoadProgram);
                    var blocks = Ui.Get<TreeView>(form, "tree_Program").Nodes[1].Nodes;
                    Assert.Equal(2, blocks.Count);
                    Assert.Equal(Lf(first), Lf((string)blocks[0].Tag));
                    // The second script has no CRLF, so it is compared directly.
                    Assert.Equal(second, (string)blocks[1].Tag);
                    if (!name.EndsWith(".tw")) continue;
                    // A truncated task is refused: the tree keeps its blocks, a third one added too.
                    Ui.Click(form, "addCustomCodeToolStripMenuItem_Click");
                    // Trimming closing brackets and whitespace leaves valid Base64 of truncated
                    // JSON.
                    var text = Encoding.UTF8.GetString(Convert.FromBase64String(File.ReadAllText(path))).TrimEnd('}', ']', ' ', '\r', '\n');
                    File.WriteAllText(path, Convert.ToBase64String(Encoding.UTF8.GetBytes(text)));
                    Ui.WithFile(path, form.LoadProgram);
                    // Three means the two loaded blocks plus the one just added survived the
                    // refused load.
                    Assert.Equal(3, Ui.Get<TreeView>(form, "tree_Program").Nodes[1].Nodes.Count);
                }
            }
        }

        /// <summary>
        /// Turns CRLF into LF so that scripts compare equal whichever line endings the editor uses.
        /// </summary>
        static string Lf(string s) => s.Replace("\r\n", "\n");
    }
}
