/*
 * Gives a dockable panel with two editors: a Program tab that shows a Doosan task file as JSON
 * with regex-based highlighting, and a Script tab for a Python script. LoadProgram reads a file as
 * plain JSON or as Base64 of UTF-8 JSON, passes it through the Json class and puts the result in
 * the Program editor. SaveProgram parses the editor text as JSON before writing it in the format
 * the file extension selects. The Script tab's context menu copies the script as an escaped
 * one-line string and pastes such a string back, reversing the same escapes.
 */
using FastColoredTextBoxNS;
using MitaBex.Controls;
using System;
using System.Windows.Forms;

namespace MitaBex.App.Tools
{
    public partial class FormDoosanRobotScriptTool : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        Style StyleNormal = new TextStyle(System.Drawing.Brushes.Black, null, System.Drawing.FontStyle.Regular);
        Style StyleComment = new TextStyle(System.Drawing.Brushes.Gray, null, System.Drawing.FontStyle.Italic);
        Style StyleKeyword = new TextStyle(System.Drawing.Brushes.Blue, null, System.Drawing.FontStyle.Bold);
        Style StyleBuiltin = new TextStyle(System.Drawing.Brushes.Purple, null, System.Drawing.FontStyle.Italic);
        Style StyleString = new TextStyle(System.Drawing.Brushes.Brown, null, System.Drawing.FontStyle.Regular);
        Style StyleFunc = new TextStyle(System.Drawing.Brushes.Black, null, System.Drawing.FontStyle.Italic);
        Style StyleOperator = new TextStyle(System.Drawing.Brushes.Black, null, System.Drawing.FontStyle.Bold);
        Style StyleMath = new TextStyle(System.Drawing.Brushes.Navy, null, System.Drawing.FontStyle.Italic);
        Style StyleNumber = new TextStyle(System.Drawing.Brushes.DarkRed, null, System.Drawing.FontStyle.Regular);


        Style StyleEscape = new TextStyle(System.Drawing.Brushes.Magenta, null, System.Drawing.FontStyle.Regular);


        public FormDoosanRobotScriptTool()
        {
            InitializeComponent();

            // The form can only dock as a document tab or float as its own window.
            DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document | WeifenLuo.WinFormsUI.Docking.DockAreas.Float;
            IsMdiContainer = false;
        }

        private void fctb_Script_TextChanged(object sender, FastColoredTextBoxNS.TextChangedEventArgs e)
        {
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (contextMenu_Script.SourceControl == fctb_Script)
            {
                string text = fctb_Script.Text;
                // Existing backslashes are doubled first so they survive the newline, tab
                // and quote conversion below. For example, a literal \n in the script becomes \\n
                // rather than being mistaken for a line break on paste.
                text = text.Replace("\\", "\\\\");

                // CRLF is replaced before a lone LF so a Windows line break becomes one \n rather
                // than leaving a stray carriage return.
                text = text.Replace("\r\n", "\\n");
                text = text.Replace("\n", "\\n");
                text = text.Replace("\t", "\\t");
                // Each run of four spaces also becomes \t, so eight-space indentation copies as
                // \t\t and pastes back as two tab characters, not spaces.
                text = text.Replace("    ", "\\t");
                // Quotes are escaped after the backslash doubling so the backslash added here is
                // not doubled as well; a " becomes \".
                text = text.Replace("\"", "\\\"");
                Clipboard.SetText(text);
                Logger.Debug("Text copied");
            }
            else if (contextMenu_Script.SourceControl == fctb_Program)
            {

            }
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (contextMenu_Script.SourceControl == fctb_Script)
            {
                string text = Clipboard.GetText();

                // A doubled backslash before r, n, t, b or 0 is a literal backslash sequence in
                // the script, so it is parked as a placeholder before the escape decoding below
                // could turn it into a control character; a copied \\n comes back as the two
                // characters \n.
                text = text.Replace("\\\\r", "__r__");
                text = text.Replace("\\\\n", "__n__");
                text = text.Replace("\\\\t", "__t__");
                text = text.Replace("\\\\b", "__b__");
                text = text.Replace("\\\\0", "__0__");
                // Any other doubled backslash is one backslash of the script, as copy wrote it.
                text = text.Replace("\\\\", "__bs__");


                // The pair \r\n is decoded before \n so it yields one CRLF instead of leaving the
                // text \r in front of a line break.
                text = text.Replace("\\r\\n", "\r\n");
                text = text.Replace("\\n", "\r\n");
                text = text.Replace("\\t", "\t");

                text = text.Replace("\\\"", "\"");

                // Placeholders are restored only after all escapes are decoded, so their
                // backslashes cannot be decoded a second time.
                text = text.Replace("__r__", "\\r");
                text = text.Replace("__n__", "\\n");
                text = text.Replace("__t__", "\\t");
                text = text.Replace("__b__", "\\b");
                text = text.Replace("__0__", "\\0");
                text = text.Replace("__bs__", "\\");


                fctb_Script.Text = text;
                Logger.Debug("Clipboard text pasted");
            }
            else if (contextMenu_Script.SourceControl == fctb_Program)
            {

            }
        }

        private void fctb_Program_TextChanged(object sender, FastColoredTextBoxNS.TextChangedEventArgs e)
        {
            e.ChangedRange.ClearStyle(StyleNormal);
            e.ChangedRange.SetStyle(StyleEscape, @"\\n|\\t|\\r");

            // Quoted text followed by a colon, such as "name" in "name": 1, is a JSON key; it gets
            // the keyword style before the general string pattern runs, so keys and values are
            // coloured differently.
            e.ChangedRange.SetStyle(StyleKeyword, @""".*""(?=\s*:)");
            e.ChangedRange.SetStyle(StyleString, @""".*""");
            // Matches signed decimals with an optional exponent, such as -1.5, .5 or 2e-3.
            e.ChangedRange.SetStyle(StyleNumber, @"[-+]?[0-9]*\.?[0-9]+([eE][-+]?[0-9]*)?");
            e.ChangedRange.SetStyle(StyleBuiltin, @"\b(true|false)\b");
            e.ChangedRange.SetStyle(StyleOperator, @"[\[\]\{\},]");
        }

        public void LoadProgram()
        {
            try
            {
                string fileName = MitaBex.DialogUtils.ShowOpenFileDialog("DoosanScript", "DRScript|*.*");
                // An empty file name ends the load and leaves the editor unchanged.
                if (fileName == "") return;
                System.IO.FileInfo finfo = new System.IO.FileInfo(fileName);
                Logger.Debug("Openning Doosan script file @" + fileName + "...");
                string strContent = "{}";
                // The comparison is exact, so only a lowercase .json extension is read as plain
                // JSON; any other file, including one without an extension, must hold Base64 of
                // UTF-8 JSON.
                if (finfo.Extension == ".json")
                {
                    Json jsonData = Json.ReadFromFile(fileName);
                    strContent = jsonData.ToString();
                }
                else
                {
                    string base64 = System.IO.File.ReadAllText(fileName);

                    byte[] decodedFileByte = Convert.FromBase64String(base64);
                    strContent = System.Text.Encoding.UTF8.GetString(decodedFileByte);
                    // The decoded text is parsed too, so a file that is valid Base64 but not JSON
                    // throws here and is only logged, with the editor left as it was.
                    Json programData = Json.FromString(strContent);
                    strContent = programData.ToString();
                }
                // The Program tab is selected so the loaded text is visible.
                tabControl1.SelectedIndex = 0;
                fctb_Program.Text = strContent;
                Logger.Debug("OK");
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        public void SaveProgram()
        {
            try
            {
                Logger.Debug("Parsing json structure...");
                // The parse only checks the text: if it is not valid JSON the exception is logged
                // and no save dialog is shown.
                Json testProgram = Json.FromString(fctb_Program.Text);
                Logger.Debug("Success!");

                string fileName = MitaBex.DialogUtils.ShowSaveFileDialog("DoosanScript", "DRScript|*.*");
                if (fileName == "") return;

                System.IO.FileInfo finfo = new System.IO.FileInfo(fileName);
                Logger.Debug("Saving Doosan script file @" + fileName + "...");

                if (finfo.Extension == ".json")
                {
                    // The editor text is written as typed, not as reformatted by Json.
                    System.IO.File.WriteAllText(fileName, fctb_Program.Text);
                }
                else
                {
                    // Other extensions get the Base64 of UTF-8 layout that LoadProgram decodes.
                    byte[] encodedData = System.Text.Encoding.UTF8.GetBytes(fctb_Program.Text);
                    string base64 = System.Convert.ToBase64String(encodedData);
                    System.IO.File.WriteAllText(fileName, base64);
                }
                Logger.Debug("OK");
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
    }
}
