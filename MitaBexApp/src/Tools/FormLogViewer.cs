/*
 * Loads a plain-text log file, splits it into entries at lines that begin with a bracketed time
 * stamp, and colours the text box by level. OpenFile fills _logs and the error/warning subset
 * _errlogs before loading the raw text into fctb. Each entry's LineId is the index of its header
 * line in the file, which JumpToLine then uses as an editor line number. The previous/next buttons
 * move _erridx through _errlogs, and _prevbmid lets each jump clear the previous bookmark.
 * Highlighting reruns from the delayed text-changed and visible-range-changed events.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using FastColoredTextBoxNS;
using Abeo.Controls;

namespace MitaBex.App.Tools
{
    public partial class FormLogViewer : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// One parsed log entry: the header line plus any following lines that lack a recognised
        /// header.
        /// </summary>
        internal struct LogLine
        {
            /// <summary>
            /// Taken from the header line only.
            /// </summary>
            public DateTime Time;
            public LogLevel Level;
            /// <summary>
            /// Zero-based index of the header line in the file's line array, blank lines included.
            /// </summary>
            public int LineId;
            /// <summary>
            /// The header line with continuation lines appended directly, with no separator between
            /// them.
            /// </summary>
            public string Text;
        }

        TextStyle _styleDate = new TextStyle(new SolidBrush(Color.FromArgb(98, 123, 131)), null, FontStyle.Regular);
        TextStyle _styleNormal = new TextStyle(new SolidBrush(Color.FromArgb(239, 231, 212)), null, FontStyle.Regular);
        TextStyle _styleInfo = new TextStyle(new SolidBrush(Color.FromArgb(0, 141, 212)), null, FontStyle.Regular);
        TextStyle _styleDebug = new TextStyle(new SolidBrush(Color.FromArgb(146, 161, 161)), null, FontStyle.Regular);
        TextStyle _styleTrace = new TextStyle(new SolidBrush(Color.FromArgb(146, 161, 161)), null, FontStyle.Regular);
        TextStyle _styleWarn = new TextStyle(new SolidBrush(Color.FromArgb(186, 135, 0)), null, FontStyle.Regular);
        TextStyle _styleError = new TextStyle(new SolidBrush(Color.FromArgb(229, 59, 40)), null, FontStyle.Regular);
        TextStyle _styleFatal = new TextStyle(new SolidBrush(Color.FromArgb(218, 66, 130)), null, FontStyle.Regular);
        /// <summary>
        /// Number of lines above and below the visible range that get restyled on each highlight
        /// pass.
        /// </summary>
        const int margin = 2000;

        List<LogLine> _logs = new List<LogLine>();
        /// <summary>
        /// Entries at Error or Warning level, in file order; Fatal entries are not included.
        /// </summary>
        List<LogLine> _errlogs = new List<LogLine>();

        /// <summary>
        /// Position in _errlogs of the current jump; -1 means no jump has been made yet.
        /// </summary>
        int _erridx = -1;
        /// <summary>
        /// Editor line bookmarked by the last jump, so the next jump can remove it.
        /// </summary>
        int _prevbmid = -1;

        public FormLogViewer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// True only for the ASCII digits '0' to '9'.
        /// </summary>
        bool IsNumberChar(char c)
        {
            return ((c >= '0') && (c <= '9'));
        }

        public void OpenFile()
        {
            try
            {
                var file = DialogUtils.ShowOpenFileDialog("Open log file", "Text file|*.txt");
                // An empty path means the dialog returned no file, so nothing is loaded.
                if (file == "")
                    return;

                Stopwatch sw = new Stopwatch();
                sw.Restart();
                Abeo.Controls.Utils.ShowBusyForm($"Loading file {file}...", () =>
                {
                    var lines = File.ReadAllLines(file);
                    _logs.Clear();
                    LogLine curline = new LogLine();
                    for (int i = 0; i < lines.Length; i++)
                    {
                        var line = lines[i];
                        if (line.Length < 1)
                            continue;

                        // Lines of ten characters or fewer, or lines not starting with '[', are
                        // never headers and get appended to the current entry.
                        bool isloghead = (line[0] == '[' && line.Length > 10);
                        bool isOldStyle = false;
                        if (isloghead)
                        {
                            // A time-only header "[HH:mm:ss.fff]" has ':' at index 3; a header
                            // with a date has the hyphen after the four-digit year at index 5.
                            bool hasT = (line[3] == ':');
                            bool hasD = (line[5] == '-');
                            isOldStyle = hasD || hasT;
                            if (isOldStyle)
                            {
                                // Closes the previous entry before starting a new one; the Text
                                // check skips the empty entry that exists before the first header.
                                if (!string.IsNullOrEmpty(curline.Text))
                                    _logs.Add(curline);

                                curline = new LogLine()
                                {
                                    LineId = i,
                                    Text = line,
                                    Time = RegexUtils.GetTime(line)[0],
                                };

                                // The level letter sits right after the opening bracket of the
                                // level tag: the dated header is 25 characters long, so with a
                                // space and '[' the letter lands at 27; the time-only header is 14
                                // characters, giving 16.
                                var ch = hasD ? (line.Length > 27 ? line[27] : ' ') : (line.Length > 16 ? line[16] : ' ');
                                switch(ch)
                                {
                                    case 'D': curline.Level = LogLevel.Debug; break;
                                    case 'T': curline.Level = LogLevel.Trace; break;
                                    case 'W': curline.Level = LogLevel.Warning; break;
                                    case 'I': curline.Level = LogLevel.Info; break;
                                    case 'E': curline.Level = LogLevel.Error; break;
                                    case 'F': curline.Level = LogLevel.Fatal; break;
                                    case 'G': break;
                                    case 'H': break;
                                }

                                // A full level tag anywhere in the line overrides the letter read
                                // by position.
                                if (line.Contains("[Debug]"))
                                {
                                    curline.Level = LogLevel.Debug;
                                }
                                else if (line.Contains("[Trace]"))
                                {
                                    curline.Level = LogLevel.Trace;
                                }
                                else if (line.Contains("[Warn ]"))
                                {
                                    curline.Level = LogLevel.Warning;
                                }
                                else if (line.Contains("[Info ]"))
                                {
                                    curline.Level = LogLevel.Info;
                                }
                                else if (line.Contains("[Error]"))
                                {
                                    curline.Level = LogLevel.Error;
                                }
                                else if (line.Contains("[Fatal]"))
                                {
                                    curline.Level = LogLevel.Fatal;
                                }
                            }
                        }
                        // Header lines were already stored as Text above, so only non-header lines
                        // are appended here.
                        if (!isOldStyle)
                            curline.Text += line;
                    }
                    if (curline.Text != "")
                        _logs.Add(curline);
                });
                Logger.Debug($"Parse all line in {sw.ElapsedMilliseconds}ms");

                // Fatal entries count toward Line but toward neither Warn nor Error.
                lbl_Stat.Text = $"Line: {_logs.Count}, "
                    + $"Warn: {_logs.Count(x => x.Level == LogLevel.Warning)}, "
                    + $"Error: {_logs.Count(x => x.Level == LogLevel.Error)}";

                _errlogs = _logs.FindAll(x => ((x.Level == LogLevel.Error) || (x.Level == LogLevel.Warning)));
                // The editor shows the file's full text, read a second time, so its line numbers
                // match the LineId values from the parse.
                fctb.Text = File.ReadAllText(file);
                fctb.IsChanged = false;
                fctb.ClearUndo();

                // Forces a full collection after the large line array and text are no longer
                // referenced.
                GC.Collect();
                GC.GetTotalMemory(true);
            }
            catch (Exception ec)
            {
                Logger.Error(ec.Message);
                Logger.Trace(ec.StackTrace);
            }
        }

        private void fctb_TextChangedDelayed(object sender, TextChangedEventArgs e)
        {
            HighlightVisibleRange();
        }

        private void fctb_VisibleRangeChangedDelayed(object sender, EventArgs e)
        {
            HighlightVisibleRange();
        }

        void HighlightVisibleRange()
        {
            int rs = System.Math.Max(0, fctb.VisibleRange.Start.iLine - margin);
            int re = System.Math.Min(fctb.LinesCount - 1, fctb.VisibleRange.End.iLine + margin);
            Range r = new Range(fctb, 0, rs, 0, re);
            // Clearing first removes styles left over from a previous pass before the patterns are
            // reapplied.
            r.ClearStyle(StyleIndex.All);

            // Matches either the dated or the time-only header stamp.
            r.SetStyle(_styleDate
                , @"(?:\[\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}.\d{3}\]|\[\d{2}:\d{2}:\d{2}.\d{3}\])");
            r.SetStyle(_styleDebug, @"\[Debug\]");
            r.SetStyle(_styleTrace, @"\[Trace\]");
            r.SetStyle(_styleInfo, @"\[Info \]");
            r.SetStyle(_styleWarn, @"\[Warn \]");
            r.SetStyle(_styleError, @"\[Error\]");
            r.SetStyle(_styleFatal, @"\[Fatal\]");
        }

        private void btPrevErr_Click(object sender, EventArgs e)
        {
            try
            {
                // Steps back and stops at the first entry; from the starting value -1 it lands on
                // entry 0.
                _erridx = System.Math.Max(--_erridx, 0);
                JumpToLine(_erridx);
            }
            catch (Exception ec)
            {
                Logger.Error(ec.Message);
                Logger.Trace(ec.StackTrace);
            }

        }

        void JumpToLine(int idx)
        {
            // Throws when _errlogs is empty; both button handlers catch and log it.
            var bm = _errlogs[idx];
            fctb.SetSelectedLine(bm.LineId);
            // The shown index is zero-based.
            lbl_ErrorPos.Text = $"Err: {idx}, Time: " + bm.Time.ToString("HH:mm:ss.fff");

            // Bookmarks the new line before removing the bookmark from the line of the previous
            // jump.
            fctb.BookmarkLine(bm.LineId);
            fctb.UnbookmarkLine(_prevbmid);
            _prevbmid = bm.LineId;
        }

        private void btNextErr_Click(object sender, EventArgs e)
        {
            try
            {
                // Steps forward and stops at the last entry; with an empty list the index becomes
                // -1.
                _erridx = System.Math.Min(++_erridx, (_errlogs.Count - 1));
                JumpToLine(_erridx);
            }
            catch (Exception ec)
            {
                Logger.Error(ec.Message);
                Logger.Trace(ec.StackTrace);
            }
        }
    }
}
