/*
 * Reads a user-chosen file and splits it into blocks. Each block starts on a line beginning
 * ".PROGRAM", ".TRANS", ".JOINTS" or ".REALS" and runs through the next line beginning ".END". The
 * blocks are listed by title, and selecting one shows its text read-only with syntax colouring.
 * The open handler builds Prog items and fills the list box, the selection handler copies the
 * chosen item's Text into the editor, and the editor's TextChanged handler colours the changed
 * range. Exceptions in the open and selection handlers are sent to the logger rather than shown to
 * the user.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using FastColoredTextBoxNS;
using System.Text.RegularExpressions;
namespace MitaBex.App.Tools
{
    public partial class FormKawasakiProgViewer : DockContent
    {
        /// <summary>
        /// The styles are instance fields because ClearStyle must receive the same style objects
        /// that were applied earlier in order to remove them.
        /// </summary>
        Style StyleNormal = new TextStyle(Brushes.Black, null, FontStyle.Regular);
        Style StyleComment = new TextStyle(Brushes.Green, null, FontStyle.Italic);
        Style StyleKeyword = new TextStyle(Brushes.Blue, null, FontStyle.Bold);
        Style StyleBuiltin = new TextStyle(Brushes.Purple, null, FontStyle.Regular);
        Style StyleString = new TextStyle(Brushes.Brown, null, FontStyle.Regular);
        Style StyleOperator = new TextStyle(Brushes.Black, null, FontStyle.Bold);
        Style StyleNumber = new TextStyle(Brushes.DarkRed, null, FontStyle.Regular);
        Style StyleSignal = new TextStyle(Brushes.Red, null, FontStyle.Bold);
        Style StyleEscape = new TextStyle(Brushes.Magenta, null, FontStyle.Bold);
        public FormKawasakiProgViewer()
        {
            InitializeComponent();


        }
        private void fctb_Program_TextChanged(object sender, FastColoredTextBoxNS.TextChangedEventArgs e)
        {
            // Clearing first stops old colouring from lingering when text is replaced; the
            // patterns below then run in order, and a later one can add its style to characters an
            // earlier one matched.
            e.ChangedRange.ClearStyle(StyleNormal, StyleString, StyleComment, StyleKeyword, StyleBuiltin, StyleOperator, StyleNumber, StyleSignal, StyleEscape);
            // The match is greedy, so on a line such as "a" + "b" everything from the first quote
            // to the last is coloured as one string.
            e.ChangedRange.SetStyle(StyleString, "\".*\"");
            // The pattern matches values like -1.5e3, .5 or 42, and it has no word boundary, so
            // the digit in a name like p1 is coloured too.
            e.ChangedRange.SetStyle(StyleNumber, @"[-+]?[0-9]*\.?[0-9]+([eE][-+]?[0-9]*)?");
            e.ChangedRange.SetStyle(StyleBuiltin, @"\b(true|false)\b");
            e.ChangedRange.SetStyle(StyleKeyword, @"\b(program|if|else|then|end|for|do|case|call|continue|break|return|goto)\b",RegexOptions.IgnoreCase);
            e.ChangedRange.SetStyle(StyleEscape,  @"\\n|\\t|\\r");
            //progname
            e.ChangedRange.SetStyle(StyleKeyword, "\".*\"(?=\\s*:)");
            e.ChangedRange.SetStyle(StyleOperator, @"[\[\]\{\},]");

            //function name
            e.ChangedRange.SetStyle(StyleBuiltin, @"\b(setgauge|getghtrans|lin2|bspeed|joint|linear|speed|delay|reset|send|print|setsio|protocol|receive|lmove|jmove|here|point|tradd|home|cir1|tool|qtool|accuracy|decompose|udp_sendto|udp_recvfrom)\b",
                                       RegexOptions.IgnoreCase);
            e.ChangedRange.SetStyle(StyleSignal, @"\b(sig|wait|stop|signal|swait|pulse|stop)\b",
                                       RegexOptions.IgnoreCase);
      

            // The comment pass runs last: each span from a ';' to the line end loses every style
            // and gets only the comment style, so keywords after a ';' stay uncoloured, including
            // a ';' inside quotes.
            foreach (var r in e.ChangedRange.GetRanges(";.*"))
            {
                r.ClearStyle(StyleIndex.All);
                r.SetStyle(StyleComment);
            }
        }

        /// <summary>
        /// Holds one block of the file; ToString returns Title, which is what the list box
        /// displays.
        /// </summary>
        internal class Prog
        {
            public string Title { get; set; }
            public string Text { get; set; }
            public override string ToString()
            {
                return Title;
            }
        }

        private void bt_OPEN_Click(object sender, EventArgs e)
        {
            try
            {
                string path = DialogUtils.ShowOpenFileDialog("Open kawasaki backup file", "AS FILE|*.as");
                // An empty path is taken as a cancelled dialog, and the current list is kept.
                if (path == "") return;

                lbl_PATH.Text = path;

              string[] lines =   System.IO.File.ReadAllLines(path);
                List<Prog> progs = new List<Prog>();
                for(int i=0;i<lines.Length;i++)
                {
                    string line = lines[i];
                    if(line.StartsWith(".PROGRAM"))
                    {
                        StringBuilder p = new StringBuilder();
                      // The title is the text after ".PROGRAM " up to the first '(', so ".PROGRAM
                      // main(a)" gives "main". Without a '(', Substring throws and the catch
                      // leaves the list unchanged.
                      string title=  line.Substring(".PROGRAM ".Length);
                        title = title.Substring(0, title.IndexOf('('));
                        // The opening line, the body and the ".END" line are all appended. i stays
                        // on the ".END" line so the outer loop's i++ moves past it. If the file
                        // ends before ".END", lines[i] throws and the catch below handles it.
                        while(true)
                        {
                            p.AppendLine(line);
                            if(line.StartsWith(".END"))
                            {
                                break;
                            }
                            i++;
                            line = lines[i];
                        }
                        progs.Add(new Prog() { Title = title, Text = p.ToString() });
                    }
                    else
                    if (line.StartsWith(".TRANS"))
                    {
                        // The other block kinds are collected in the same way under a fixed title,
                        // so repeated sections give repeated titles in the list. Lines outside any
                        // block are skipped.
                        StringBuilder p = new StringBuilder();
                        string title = "TRANS";
                        while (true)
                        {
                            p.AppendLine(line);
                            if (line.StartsWith(".END"))
                            {
                                break;
                            }
                            i++;
                            line = lines[i];
                        }
                        progs.Add(new Prog() { Title = title, Text = p.ToString() });
                    }
                    else
                    if (line.StartsWith(".JOINTS"))
                    {
                        StringBuilder p = new StringBuilder();
                        string title = "JOINTS";
                        while (true)
                        {
                            p.AppendLine(line);
                            if (line.StartsWith(".END"))
                            {
                                break;
                            }
                            i++;
                            line = lines[i];
                        }
                        progs.Add(new Prog() { Title = title, Text = p.ToString() });
                    }
                    else
                    if (line.StartsWith(".REALS"))
                    {
                        StringBuilder p = new StringBuilder();
                        string title = "REALS";
                        while (true)
                        {
                            p.AppendLine(line);
                            if (line.StartsWith(".END"))
                            {
                                break;
                            }
                            i++;
                            line = lines[i];
                        }
                        progs.Add(new Prog() { Title = title, Text = p.ToString() });
                    }



                }
                // The list is replaced only after the whole file has been parsed, so a parse
                // failure keeps the old entries while the label already shows the new path.
                lb.Items.Clear();
                lb.Items.AddRange(progs.ToArray());


            }
            catch(Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }

        private void lb_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedItem is null when the selection is cleared, for example by Items.Clear
                // during a new open.
                Prog p = lb.SelectedItem as Prog;
                if (p == null) return;
                // Assigning Text raises TextChanged, which colours the whole new text.
                fctb.Text = p.Text;
            }
            catch(Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Trace(ex.StackTrace);
            }
        }
    }
}
