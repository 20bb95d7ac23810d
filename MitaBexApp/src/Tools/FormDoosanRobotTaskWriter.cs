/*
 * Edits a Doosan task-writer program as a tree with two fixed roots, GlobalVariables and MainSub;
 * each CustomCode child of MainSub keeps its Python script in its Tag, and the Python editor in
 * the right panel shows the script of the selected node. The selection handler writes the editor
 * text back into the previously selected node before showing the next one, and SaveProgram does
 * the same flush, so m_crrNode and the tags stay in step. LoadProgram rebuilds the tree from the
 * CustomCodeNode entries of a JSON or Base64 file, unescaping each script with RestoreString.
 * SaveProgram builds a new task JSON with fixed robot and routine settings and escapes each script
 * with TransformString.
 */
using MitaBex.Controls.Editors;
using System.Windows.Forms;

namespace MitaBex.App.Tools
{
    public partial class FormDoosanRobotTaskWriter : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        SyntaxEditorPython m_editor = new SyntaxEditorPython();

        /// <summary>
        /// Node whose script is in the editor; its Tag only catches up when the selection changes
        /// or SaveProgram runs. It is null after a load or a delete, so no tag is overwritten then.
        /// </summary>
        TreeNode m_crrNode = null;
        public FormDoosanRobotTaskWriter()
        {
            InitializeComponent();
            DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document | WeifenLuo.WinFormsUI.Docking.DockAreas.Float;
            IsMdiContainer = false;

            m_editor.Font = new System.Drawing.Font("Consolas", 12);

            m_editor.Text = "#Python code";
            splitContainer1.Panel2.Controls.Add(m_editor);
            m_editor.Dock = DockStyle.Fill;
            ResetTree();
        }
        private void ResetTree()
        {
            tree_Program.Nodes.Clear();
            // The order of the two roots matters: the rest of the class reaches MainSub as
            // Nodes[1].
            tree_Program.Nodes.Add("GlobalVariables");
            tree_Program.Nodes.Add("MainSub");
        }

        private void addCustomCodeToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // New code always goes under MainSub, whichever node is selected.
            TreeNode main = tree_Program.Nodes[1];
            TreeNode nd = main.Nodes.Add("CustomCode");
            nd.Tag = "#Doosan robot python script";
            // Selecting the node runs the selection handler, so the previous node's text is stored
            // and the new node is shown in the editor.
            tree_Program.SelectedNode = nd;
        }

        /// <summary>
        /// Reverses TransformString for scripts read from a file. Example: a stored
        /// print(\"a\")\nx=1 becomes print("a"), a CRLF and x=1, while a stored \\n is parked first
        /// and comes back as the text \n.
        /// </summary>
        string RestoreString(string input)
        {
            string text = input.Replace("\\\\r", "__r__");
            text = text.Replace("\\\\n", "__n__");
            text = text.Replace("\\\\t", "__t__");
            text = text.Replace("\\\\b", "__b__");
            text = text.Replace("\\\\0", "__0__");

            text = text.Replace("\\r\\n", "\r\n");
            text = text.Replace("\\n", "\r\n");
            text = text.Replace("\\t", "\t");
            text = text.Replace("\\\"", "\"");

            text = text.Replace("__r__", "\\r");
            text = text.Replace("__n__", "\\n");
            text = text.Replace("__t__", "\\t");
            text = text.Replace("__b__", "\\b");
            text = text.Replace("__0__", "\\0");
            return text;
        }
        /// <summary>
        /// Escapes a script for the script field of the saved JSON. Backslash sequences typed in
        /// the code are doubled first so they stay text; then line breaks become \n, tabs and
        /// four-space runs become \t, and quotes become \". Example: s="a\n" becomes s=\"a\\n\".
        /// </summary>
        string TransformString(string input)
        {
            string text = input.Replace("\\r", "\\\\r");
            text = text.Replace("\\n", "\\\\n");
            text = text.Replace("\\t", "\\\\t");
            text = text.Replace("\\b", "\\\\b");
            text = text.Replace("\\0", "\\\\0");


            // CRLF is replaced before a lone LF so each Windows line break becomes one \n.
            text = text.Replace("\r\n", "\\n");
            text = text.Replace("\n", "\\n");
            text = text.Replace("\t", "\\t");
            text = text.Replace("    ", "\\t");
            text = text.Replace("\"", "\\\"");
            return text;
        }

        private void tree_Program_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // The old node gets the editor text before the new node's script is loaded;
                // without this, edits are lost on every selection change. A root's Tag can hold
                // typed text, but only MainSub's children are saved.
                if (m_crrNode != null) m_crrNode.Tag = m_editor.Text;

                m_crrNode = e.Node;
                m_editor.Text = m_crrNode.Tag as string;

            }
            catch (System.Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void tree_Program_MouseDown(object sender, MouseEventArgs e)
        {
            // A right press selects the node under the mouse, so the context menu works on the
            // node that was clicked rather than on the one shown in the editor.
            TreeNode node = tree_Program.HitTest(e.Location).Node;
            if (e.Button == MouseButtons.Right && node != null) tree_Program.SelectedNode = node;
        }

        private void deleteToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Only level-1 nodes, the children of a root, can be removed, so both roots stay.
                // The node is the one right-clicked, since MouseDown selected it.
                if (m_crrNode.Level == 1)
                {
                    if (MessageBox.Show("Are you sure you want to remove this node?", "Delete confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        m_crrNode.Remove();
                        // With the node gone no node is tied to the editor, so the editor is
                        // emptied.
                        m_crrNode = null;
                        m_editor.Text = "";
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        public void LoadProgram()
        {
            try
            {

                string fileName = MitaBex.DialogUtils.ShowOpenFileDialog("DoosanScript", "DRScript|*.*");
                if (fileName == "") return;
                System.IO.FileInfo finfo = new System.IO.FileInfo(fileName);
                Logger.Debug("Openning Doosan script file @" + fileName + "...");
                Json testProgram = null;
                // Only an exact .json extension is read as plain JSON; anything else must be
                // Base64 of UTF-8 JSON.
                if (finfo.Extension == ".json")
                {
                    testProgram = Json.ReadFromFile(fileName);
                }
                else
                {
                    string base64 = System.IO.File.ReadAllText(fileName);
                    byte[] decodedFileByte = System.Convert.FromBase64String(base64);
                    string data = System.Text.Encoding.UTF8.GetString(decodedFileByte);
                    testProgram = Json.FromString(data);
                }
                // The tree is reset only after the file is read and parsed, so a bad file leaves
                // the current tree; an error in the lookup below leaves only the nodes added so
                // far.
                ResetTree();
                m_crrNode = null;
                m_editor.Text = "";

                // Only CustomCodeNode entries under a MainRoutine in taskFile.file.children become
                // tree nodes, in file order; globals and other node types are not loaded.
                Json nls1 = testProgram["taskFile"]["file"]["children"];
                for (int i = 0; i < nls1.Count; i++)
                {
                    if (nls1[i]["_type"].GetString("") == "MainRoutine")
                    {
                        Json nls2 = nls1[i]["_pojo"]["children"];
                        for (int j = 0; j < nls2.Count; j++)
                        {
                            if ((string)nls2[j]["_type"] == "CustomCodeNode")
                            {
                                TreeNode nd = tree_Program.Nodes[1].Nodes.Add("CustomCode");
                                nd.Tag = RestoreString(nls2[j]["_pojo"]["script"].GetString(""));
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        public void SaveProgram()
        {
            try
            {
                // Editor text not yet stored is put into its node first so the file includes it.
                if (m_crrNode != null) m_crrNode.Tag = m_editor.Text;

                string fileName = MitaBex.DialogUtils.ShowSaveFileDialog("DoosanScript", "DRScript|*.*");
                if (fileName == "") return;

                System.IO.FileInfo finfo = new System.IO.FileInfo(fileName);

                Json newData = new Json();
                // The robot model and the routine motion settings below are fixed values, not
                // taken from a loaded file.
                newData["robotModel"] = "M1013";
                newData["workCellItems"] = Json.Null();

                Json taskFile = newData["taskFile"];
                taskFile["name"] = finfo.Name;
                taskFile["type"] = "WRITER";
                taskFile["workCellItemIds"] = Json.Null();

                Json file = taskFile["file"];
                // Each id is a new GUID, so ids change on every save.
                file["id"] = System.Guid.NewGuid().ToString();
                file["isCollapse"] = false;
                file["isConfirm"] = false;
                file["name"] = "Definition";
                file["taskType"] = "TASK_WRITER";
                file["taskName"] = finfo.Name;
                file["nodeSequence"]["repeatNode"] = 0;
                file["nodeSequence"]["runNode"] = 0;
                Json children = file["children"];

                // index puts GlobalNode at children[0] and MainRoutine at children[1].
                int index = 0;

                children[index]["_type"] = "GlobalNode";
                Json pojo = children[index]["_pojo"];
                pojo["id"] = System.Guid.NewGuid().ToString();
                pojo["isConfirm"] = true;
                pojo["name"] = "GlobalNode";
                pojo["prefix"] = "Global_";
                // Variables are written as null; text in the GlobalVariables node is not saved.
                pojo["variables"] = Json.Null();

                index++;
                children[index]["_type"] = "MainRoutine";
                Json routine = children[index]["_pojo"];
                routine["acceleration"] = 100f;
                routine["id"] = System.Guid.NewGuid().ToString();
                routine["isCollapse"] = false;
                routine["isConfirm"] = true;
                routine["isRepeat"] = false;
                routine["name"] = "MainRoutine";
                routine["rotationalAcceleration"] = 50f;
                routine["rotationalVelocity"] = 50f;
                routine["singularityHandling"] = "AUTO_AVOIDANCE";
                routine["translationalAcceleration"] = 1f;
                routine["translationalVelocity"] = 50f;
                routine["velocity"] = 50f;

                Json line = routine["children"];
                // Each MainSub child becomes one CustomCodeNode in tree order, with its Tag
                // escaped by TransformString.
                for (int i = 0; i < tree_Program.Nodes[1].Nodes.Count; i++)
                {
                    TreeNode nd = tree_Program.Nodes[1].Nodes[i];

                    line[i]["_type"] = "CustomCodeNode";
                    Json pojoChild = line[i]["_pojo"];
                    pojoChild["id"] = System.Guid.NewGuid().ToString();
                    pojoChild["isConfirm"] = false;
                    pojoChild["name"] = "CustomCodeNode";
                    pojoChild["script"] = TransformString(nd.Tag as string);
                    pojoChild["type"] = "SCRIPT";
                }
                index++;


                // Plain JSON only for an exact .json extension; otherwise Base64 of the UTF-8 JSON
                // text, the layout LoadProgram decodes.
                if (finfo.Extension == ".json")
                {
                    Json.WriteToFile(fileName, newData);
                }
                else
                {
                    byte[] encodedData = System.Text.Encoding.UTF8.GetBytes(newData.ToString());
                    string base64 = System.Convert.ToBase64String(encodedData);
                    System.IO.File.WriteAllText(fileName, base64);
                }

                Logger.Debug("OK");
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
    }
}
