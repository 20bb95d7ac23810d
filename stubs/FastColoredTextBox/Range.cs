// Stand-in for FastColoredTextBox's Range, Place, Style, TextStyle, StyleIndex, ServiceColors and
// TextChangedEventArgs (FastColoredTextBox is not served here): a span of text between two places; its styles are
// set on the characters that a regular expression finds, line by line.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;

namespace FastColoredTextBoxNS
{
    /// <summary>
    /// A position in the text: character iChar of line iLine.
    /// </summary>
    public struct Place
    {
        public int iChar;
        public int iLine;

        public Place(int iChar, int iLine)
        {
            this.iChar = iChar;
            this.iLine = iLine;
        }
    }

    public abstract class Style
    {
    }

    /// <summary>
    /// Colours and font style for the characters that carry it; a null brush keeps the box's own colour.
    /// </summary>
    public class TextStyle : Style
    {
        public Brush ForeBrush { get; set; }
        public Brush BackgroundBrush { get; set; }
        public FontStyle FontStyle { get; set; }

        public TextStyle(Brush foreBrush, Brush backgroundBrush, FontStyle fontStyle)
        {
            ForeBrush = foreBrush;
            BackgroundBrush = backgroundBrush;
            FontStyle = fontStyle;
        }
    }

    /// <summary>
    /// A mask of the style slots of a box; each style takes the next slot when first set.
    /// </summary>
    [Flags]
    public enum StyleIndex : ushort
    {
        All = 0xffff,
    }

    /// <summary>
    /// Colours of the box's service parts (folding markers and the like), which this box does not draw.
    /// </summary>
    public class ServiceColors
    {
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(Range changedRange)
        {
            ChangedRange = changedRange;
        }

        public Range ChangedRange { get; }
    }

    public class Range
    {
        private readonly FastColoredTextBox tb;

        public Range(FastColoredTextBox tb, int iStartChar, int iStartLine, int iEndChar, int iEndLine)
            : this(tb, new Place(iStartChar, iStartLine), new Place(iEndChar, iEndLine))
        {
        }

        internal Range(FastColoredTextBox tb, Place start, Place end)
        {
            this.tb = tb;
            Start = start;
            End = end;
        }

        public Place Start { get; }
        public Place End { get; }

        /// <summary>
        /// The range as character positions in the box's text, first one first.
        /// </summary>
        private void Bounds(out int from, out int to)
        {
            int a = tb.PlaceToPosition(Start), b = tb.PlaceToPosition(End);
            from = Math.Min(a, b);
            to = Math.Max(a, b);
        }

        public void SetStyle(Style style)
        {
            Bounds(out int from, out int to);
            tb.AddStyle(style, from, to);
        }

        public void SetStyle(Style style, string regexPattern) => SetStyle(style, regexPattern, RegexOptions.None);

        public void SetStyle(Style style, string regexPattern, RegexOptions options)
        {
            foreach (var m in Matches(regexPattern, options)) tb.AddStyle(style, m.Key, m.Value);
        }

        public void ClearStyle(params Style[] styles)
        {
            Bounds(out int from, out int to);
            tb.RemoveStyles(tb.MaskOf(styles), from, to);
        }

        public void ClearStyle(StyleIndex styleIndex)
        {
            Bounds(out int from, out int to);
            tb.RemoveStyles((ushort)styleIndex, from, to);
        }

        public IEnumerable<Range> GetRanges(string regexPattern)
        {
            var ranges = new List<Range>();
            foreach (var m in Matches(regexPattern, RegexOptions.None))
                ranges.Add(new Range(tb, tb.PositionToPlace(m.Key), tb.PositionToPlace(m.Value)));
            return ranges;
        }

        public void BeginUpdate() => tb.BeginUpdate();

        public void EndUpdate() => tb.EndUpdate();

        /// <summary>
        /// Non-empty matches as (from, to) positions, searched in each line's part inside the range.
        /// </summary>
        private List<KeyValuePair<int, int>> Matches(string regexPattern, RegexOptions options)
        {
            var result = new List<KeyValuePair<int, int>>();
            var regex = new Regex(regexPattern, options);
            Bounds(out int from, out int to);
            string text = tb.Text;
            for (int line = tb.PositionToPlace(from).iLine; line < tb.LinesCount; line++)
            {
                int start = Math.Max(from, tb.LineStart(line));
                if (start > to || (start == to && to > from)) break;
                int end = Math.Min(to, tb.LineStart(line) + tb.LineLength(line));
                foreach (Match m in regex.Matches(text.Substring(start, end - start)))
                    if (m.Length > 0) result.Add(new KeyValuePair<int, int>(start + m.Index, start + m.Index + m.Length));
            }
            return result;
        }
    }
}
