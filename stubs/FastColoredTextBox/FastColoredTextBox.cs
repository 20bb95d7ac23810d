// Stand-in for FastColoredTextBox (FastColoredTextBoxNS), which is not served here: a RichTextBox that keeps a
// style mask for each character and colours the characters with their first set TextStyle. TextChanged carries the
// changed lines; TextChangedDelayed and VisibleRangeChangedDelayed follow after a short pause. Bookmarked lines get
// BookmarkColor as background. Properties that only tune the original's own drawing are kept as plain settings.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FastColoredTextBoxNS
{
    public class FastColoredTextBox : RichTextBox, ISupportInitialize
    {
        private const int DelayedEventsInterval = 100;

        private string text = "";
        private readonly List<int> lineStarts = new List<int> { 0 };
        private readonly List<Style> styles = new List<Style>();
        private readonly Dictionary<FontStyle, Font> fonts = new Dictionary<FontStyle, Font>();
        private readonly HashSet<int> bookmarks = new HashSet<int>();

        /// <summary>
        /// Style mask per character, and the style (slot + 1, 0 = none, -1 = unknown) each character was last shown with.
        /// </summary>
        private ushort[] masks = new ushort[0];
        private int[] shown = new int[0];
        private int dirtyFrom = int.MaxValue, dirtyTo = -1;
        private int updating;
        private bool applying, replacing;

        private readonly Timer textTimer = new Timer { Interval = DelayedEventsInterval };
        private readonly Timer visibleTimer = new Timer { Interval = DelayedEventsInterval };
        private int pendingFromLine = int.MaxValue, pendingToLine = -1;
        private int lastVisibleFirst = -1, lastVisibleLast = -1;

        public FastColoredTextBox()
        {
            textTimer.Tick += (s, e) => RaiseTextChangedDelayed();
            visibleTimer.Tick += (s, e) => RaiseVisibleRangeChangedDelayed();
        }

        #region Settings of the original's own drawing and editing, kept as given
        public bool AcceptsReturn { get; set; } = true;
        public bool AllowMacroRecording { get; set; } = true;
        public char[] AutoCompleteBracketsList { get; set; } = new char[0];
        public bool AutoIndent { get; set; } = true;
        public bool AutoIndentChars { get; set; } = true;
        public string AutoIndentCharsPatterns { get; set; } = "";
        public bool AutoIndentExistingLines { get; set; } = true;
        public Size AutoScrollMinSize { get; set; }
        public Brush BackBrush { get; set; }
        public bool CaretBlinking { get; set; } = true;
        public Color CaretColor { get; set; } = Color.Black;
        public int CharHeight { get; set; }
        public int CharWidth { get; set; }
        public string CommentPrefix { get; set; } = "//";
        public int DefaultMarkerSize { get; set; } = 8;
        public Color DisabledColor { get; set; }
        public bool HighlightFoldingIndicator { get; set; } = true;
        public Color IndentBackColor { get; set; } = Color.WhiteSmoke;
        public bool IsReplaceMode { get; set; }
        public Padding Paddings { get; set; }
        public new Color SelectionColor { get; set; } = Color.Blue;
        public ServiceColors ServiceColors { get; set; }
        public bool ShowLineNumbers { get; set; } = true;
        public Color TextAreaBorderColor { get; set; } = Color.Black;
        public bool WordWrapAutoIndent { get; set; } = true;
        public int Zoom { get; set; } = 100;
        #endregion

        public Color BookmarkColor { get; set; } = Color.PowderBlue;

        /// <summary>
        /// The original takes a transparent colour (it paints its own background); a RichTextBox
        /// refuses one, so a transparent colour leaves the current one.
        /// </summary>
        public override Color BackColor
        {
            get => base.BackColor;
            set { if (value.A == 255) base.BackColor = value; }
        }

        /// <summary>
        /// Set by every change of the text; the owner clears it after saving or loading.
        /// </summary>
        [Browsable(false)]
        public bool IsChanged { get; set; }

        public new event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<TextChangedEventArgs> TextChangedDelayed;
        public event EventHandler VisibleRangeChangedDelayed;

        /// <summary>
        /// Line breaks are kept as "\n" alone, as the RichTextBox keeps them. A new text drops all of the old one's
        /// formatting, so all of it counts as changed and is coloured anew.
        /// </summary>
        public override string Text
        {
            get => text;
            set
            {
                replacing = true;
                try { base.Text = (value ?? "").Replace("\r\n", "\n"); }
                finally { replacing = false; }
            }
        }

        [Browsable(false)]
        public int LinesCount => lineStarts.Count;

        [Browsable(false)]
        public Range Selection => new Range(this, PositionToPlace(SelectionStart), PositionToPlace(SelectionStart + SelectionLength));

        /// <summary>
        /// The whole lines that can be seen.
        /// </summary>
        [Browsable(false)]
        public Range VisibleRange
        {
            get
            {
                VisibleLines(out int first, out int last);
                return new Range(this, 0, first, LineLength(last), last);
            }
        }

        #region Positions
        internal int LineStart(int line) => lineStarts[line];

        internal int LineLength(int line) => (line + 1 < lineStarts.Count ? lineStarts[line + 1] - 1 : text.Length) - lineStarts[line];

        internal int PlaceToPosition(Place place)
        {
            int line = Math.Max(0, Math.Min(place.iLine, lineStarts.Count - 1));
            return lineStarts[line] + Math.Max(0, Math.Min(place.iChar, LineLength(line)));
        }

        internal Place PositionToPlace(int position)
        {
            int index = lineStarts.BinarySearch(position);
            int line = index >= 0 ? index : ~index - 1;
            return new Place(position - lineStarts[line], line);
        }

        private void VisibleLines(out int first, out int last)
        {
            first = 0;
            last = lineStarts.Count - 1;
            if (!IsHandleCreated || text.Length == 0) return;
            first = PositionToPlace(Math.Min(text.Length, GetCharIndexFromPosition(Point.Empty))).iLine;
            last = PositionToPlace(Math.Min(text.Length, GetCharIndexFromPosition(new Point(ClientSize.Width - 1, ClientSize.Height - 1)))).iLine;
        }
        #endregion

        #region Styles
        /// <summary>
        /// The mask of the given styles' slots; a style that was never set has no slot.
        /// </summary>
        internal ushort MaskOf(Style[] of)
        {
            int mask = 0;
            foreach (var style in of)
            {
                int slot = styles.IndexOf(style);
                if (slot >= 0) mask |= 1 << slot;
            }
            return (ushort)mask;
        }

        internal void AddStyle(Style style, int from, int to)
        {
            int slot = styles.IndexOf(style);
            if (slot < 0)
            {
                styles.Add(style);
                slot = styles.Count - 1;
            }
            var bit = (ushort)(1 << slot);
            for (int i = from; i < to; i++) masks[i] |= bit;
            Changed(from, to);
        }

        internal void RemoveStyles(ushort mask, int from, int to)
        {
            for (int i = from; i < to; i++) masks[i] &= (ushort)~mask;
            Changed(from, to);
        }

        private void Changed(int from, int to)
        {
            dirtyFrom = Math.Min(dirtyFrom, from);
            dirtyTo = Math.Max(dirtyTo, to);
            if (updating == 0) Render();
        }

        /// <summary>
        /// The style a character is shown with: its first set slot + 1, or 0.
        /// </summary>
        private int Effective(int i)
        {
            int mask = masks[i];
            if (mask == 0) return 0;
            int slot = 0;
            while ((mask & 1) == 0) { mask >>= 1; slot++; }
            return slot + 1;
        }

        private Font FontOf(FontStyle style)
        {
            if (!fonts.TryGetValue(style, out var font)) fonts[style] = font = new Font(Font, style);
            return font;
        }

        /// <summary>
        /// Shows the changed characters in their styles, run by run, then puts back the selection and the view.
        /// </summary>
        private void Render()
        {
            if (dirtyTo <= dirtyFrom || applying) return;
            int from = dirtyFrom, to = Math.Min(dirtyTo, text.Length);
            dirtyFrom = int.MaxValue;
            dirtyTo = -1;
            KeepView(() =>
            {
                for (int i = from; i < to;)
                {
                    int style = Effective(i);
                    if (shown[i] == style) { i++; continue; }
                    int j = i + 1;
                    while (j < to && shown[j] != style && Effective(j) == style) j++;
                    // Mono's RichTextBox empties a new selection whose end has the old one's end line and the new
                    // start's column; it then colours nothing and loses its caret. An empty selection first avoids it.
                    base.Select(i, 0);
                    base.Select(i, j - i);
                    var ts = style == 0 ? null : styles[style - 1] as TextStyle;
                    base.SelectionColor = (ts?.ForeBrush as SolidBrush)?.Color ?? ForeColor;
                    base.SelectionFont = FontOf(ts?.FontStyle ?? FontStyle.Regular);
                    if (ts?.BackgroundBrush is SolidBrush back) SelectionBackColor = back.Color;
                    for (int k = i; k < j; k++) shown[k] = style;
                    i = j;
                }
            });
        }

        /// <summary>
        /// Runs an action that selects text, then restores the selection and the first visible line.
        /// </summary>
        private void KeepView(Action action)
        {
            int selStart = SelectionStart, selLength = SelectionLength;
            int top = IsHandleCreated && text.Length > 0 ? GetCharIndexFromPosition(Point.Empty) : -1;
            VisibleLines(out int first, out int last);
            applying = true;
            try
            {
                action();
                if (top >= 0 && PositionToPlace(GetCharIndexFromPosition(Point.Empty)).iLine != PositionToPlace(top).iLine)
                {
                    // Selecting scrolls to the selection; scrolling to the end and back up to the old top line
                    // restores the view.
                    base.Select(text.Length, 0);
                    ScrollToCaret();
                    base.Select(top, 0);
                    ScrollToCaret();
                    int line = PositionToPlace(selStart).iLine;
                    if (line < first || line > last) return;
                }
                base.Select(selStart, selLength);
            }
            finally
            {
                applying = false;
            }
        }

        private void MarkLine(int iLine, Color color)
        {
            if (iLine < 0 || iLine >= LinesCount) return;
            KeepView(() =>
            {
                base.Select(lineStarts[iLine], LineLength(iLine));
                SelectionBackColor = color;
            });
        }
        #endregion

        #region Text changes
        protected override void OnTextChanged(EventArgs e)
        {
            string old = text;
            text = base.Text;
            // The changed part lies between the longest common head and tail of the old and new text (all of a new text).
            int head = 0, max = replacing ? 0 : Math.Min(old.Length, text.Length);
            while (head < max && old[head] == text[head]) head++;
            int tail = 0;
            while (tail < max - head && old[old.Length - 1 - tail] == text[text.Length - 1 - tail]) tail++;

            var newMasks = new ushort[text.Length];
            var newShown = new int[text.Length];
            Array.Copy(masks, newMasks, head);
            Array.Copy(shown, newShown, head);
            Array.Copy(masks, old.Length - tail, newMasks, text.Length - tail, tail);
            Array.Copy(shown, old.Length - tail, newShown, text.Length - tail, tail);
            for (int i = head; i < text.Length - tail; i++) newShown[i] = -1;
            masks = newMasks;
            shown = newShown;
            lineStarts.Clear();
            lineStarts.Add(0);
            for (int i = 0; i < text.Length; i++)
                if (text[i] == '\n') lineStarts.Add(i + 1);

            IsChanged = true;
            int fromLine = PositionToPlace(head).iLine, toLine = PositionToPlace(text.Length - tail).iLine;
            dirtyFrom = Math.Min(dirtyFrom, head);
            dirtyTo = Math.Max(dirtyTo, text.Length - tail);
            pendingFromLine = Math.Min(pendingFromLine, fromLine);
            pendingToLine = Math.Max(pendingToLine, toLine);
            updating++;
            try
            {
                TextChanged?.Invoke(this, new TextChangedEventArgs(new Range(this, 0, fromLine, LineLength(toLine), toLine)));
            }
            finally
            {
                updating--;
            }
            base.OnTextChanged(e);
            if (updating == 0) Render();
            textTimer.Stop();
            textTimer.Start();
        }

        private void RaiseTextChangedDelayed()
        {
            textTimer.Stop();
            int fromLine = Math.Min(pendingFromLine, LinesCount - 1), toLine = Math.Min(pendingToLine, LinesCount - 1);
            pendingFromLine = int.MaxValue;
            pendingToLine = -1;
            BeginUpdate();
            try
            {
                TextChangedDelayed?.Invoke(this, new TextChangedEventArgs(new Range(this, 0, fromLine, LineLength(toLine), toLine)));
            }
            finally
            {
                EndUpdate();
            }
        }

        private void RaiseVisibleRangeChangedDelayed()
        {
            visibleTimer.Stop();
            VisibleLines(out int first, out int last);
            if (first == lastVisibleFirst && last == lastVisibleLast) return;
            lastVisibleFirst = first;
            lastVisibleLast = last;
            BeginUpdate();
            try
            {
                VisibleRangeChangedDelayed?.Invoke(this, EventArgs.Empty);
            }
            finally
            {
                EndUpdate();
            }
        }

        private void VisibleRangeMayHaveChanged()
        {
            if (applying) return;
            visibleTimer.Stop();
            visibleTimer.Start();
        }

        protected override void OnVScroll(EventArgs e)
        {
            base.OnVScroll(e);
            VisibleRangeMayHaveChanged();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            VisibleRangeMayHaveChanged();
        }

        /// <summary>
        /// A new font or colour resets the whole text's look, so every character is shown anew.
        /// </summary>
        private void RestyleAll()
        {
            for (int i = 0; i < shown.Length; i++) shown[i] = -1;
            Changed(0, text.Length);
        }

        /// <summary>
        /// Formatting given before the window exists is not kept by it.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            RestyleAll();
            foreach (int line in bookmarks) MarkLine(line, BookmarkColor);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            fonts.Clear();
            RestyleAll();
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            RestyleAll();
        }
        #endregion

        public void BeginUpdate() => updating++;

        public void EndUpdate()
        {
            if (--updating == 0) Render();
        }

        public void BeginInit() => BeginUpdate();

        public void EndInit() => EndUpdate();

        public void AppendText(string text, Style style)
        {
            int from = this.text.Length;
            base.AppendText((text ?? "").Replace("\r\n", "\n"));
            if (style != null) AddStyle(style, from, this.text.Length);
        }

        /// <summary>
        /// Puts the caret at the end of the text and scrolls to it.
        /// </summary>
        public void GoEnd()
        {
            base.Select(text.Length, 0);
            ScrollToCaret();
        }

        /// <summary>
        /// Selects line iLine and scrolls to it.
        /// </summary>
        public void SetSelectedLine(int iLine)
        {
            if (iLine < 0 || iLine >= LinesCount) return;
            base.Select(lineStarts[iLine], LineLength(iLine));
            ScrollToCaret();
        }

        public void BookmarkLine(int iLine)
        {
            if (bookmarks.Add(iLine)) MarkLine(iLine, BookmarkColor);
        }

        public void UnbookmarkLine(int iLine)
        {
            if (bookmarks.Remove(iLine)) MarkLine(iLine, BackColor);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                textTimer.Dispose();
                visibleTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
