/*
 * Syntax highlighting for text editors: on each text change the base class strips the five shared
 * styles from the changed range, then applies the subclass's (style, regex) rules in order.
 * Subclasses only supply their rule tables.
 */
using System.Drawing;
using FastColoredTextBoxNS;

namespace MitaBex.Controls.Editors
{
    /// <summary>
    /// A FastColoredTextBox that colours the changed text by a list of (style, pattern) rules;
    /// where rules overlap, the earlier rule's style shows.
    /// </summary>
    public abstract class SyntaxEditor : FastColoredTextBox
    {
        /// <summary>
        /// These styles are static, so every editor shares them; a new style must also be added to
        /// the ClearStyle call, or its old colouring stays.
        /// </summary>
        protected static readonly Style CommentStyle = new TextStyle(Brushes.Green, null, FontStyle.Italic);
        protected static readonly Style StringStyle = new TextStyle(Brushes.Brown, null, FontStyle.Regular);
        protected static readonly Style KeywordStyle = new TextStyle(Brushes.Blue, null, FontStyle.Bold);
        protected static readonly Style FunctionStyle = new TextStyle(Brushes.Purple, null, FontStyle.Regular);
        protected static readonly Style NumberStyle = new TextStyle(Brushes.DarkRed, null, FontStyle.Regular);

        protected abstract (Style style, string pattern)[] Rules { get; }

        protected SyntaxEditor()
        {
            TextChanged += (s, e) =>
            {
                // Clearing first lets text that no longer matches, such as a removed comment
                // marker, lose its old colour.
                e.ChangedRange.ClearStyle(CommentStyle, StringStyle, KeywordStyle, FunctionStyle, NumberStyle);
                foreach (var (style, pattern) in Rules)
                    e.ChangedRange.SetStyle(style, pattern);
            };
        }
    }

    public class SyntaxEditorSQL : SyntaxEditor
    {
        /// <summary>
        /// The block-comment pattern stops at the line end when unclosed. In strings, a doubled
        /// quote stays inside, so 'it''s' is one string. Functions need a following "(", so COUNT(
        /// is a function but a bare COUNT is not.
        /// </summary>
        static readonly (Style, string)[] rules =
        {
            (CommentStyle, @"--.*$|/\*.*?(\*/|$)"),
            (StringStyle, @"'(?:[^']|'')*'?"),
            (KeywordStyle, @"(?i)\b(SELECT|FROM|WHERE|AND|OR|NOT|IN|IS|NULL|LIKE|BETWEEN|AS|ON|JOIN|INNER|LEFT|RIGHT|OUTER|CROSS|GROUP|BY|ORDER|ASC|DESC|HAVING|LIMIT|OFFSET|FETCH|NEXT|ROWS|ONLY|TOP|DISTINCT|UNION|ALL|INSERT|INTO|VALUES|UPDATE|SET|DELETE|CREATE|DROP|ALTER|TABLE|VIEW|INDEX|DATABASE|PRIMARY|KEY|CASE|WHEN|THEN|ELSE|END|CAST|USE|EXISTS)\b"),
            (FunctionStyle, @"(?i)\b(COUNT|SUM|AVG|MIN|MAX|ROUND|ABS|DATE|TIME|DATETIME|STRFTIME|FORMAT|CONVERT|COALESCE|IFNULL|SUBSTR|SUBSTRING|LENGTH|LEN|UPPER|LOWER|TRIM)\b(?=\s*\()"),
            (NumberStyle, @"\b\d+(\.\d+)?\b"),
        };

        protected override (Style style, string pattern)[] Rules => rules;
    }

    public class SyntaxEditorPython : SyntaxEditor
    {
        /// <summary>
        /// Keywords here are case-sensitive, unlike SQL. Strings skip backslash escapes, and
        /// numbers allow an exponent, as in 1.5e-3.
        /// </summary>
        static readonly (Style, string)[] rules =
        {
            (CommentStyle, @"#.*$"),
            (StringStyle, @"""(?:[^""\\]|\\.)*""?|'(?:[^'\\]|\\.)*'?"),
            (KeywordStyle, @"\b(and|as|assert|break|class|continue|def|del|elif|else|except|False|finally|for|from|global|if|import|in|is|lambda|None|nonlocal|not|or|pass|raise|return|True|try|while|with|yield)\b"),
            (FunctionStyle, @"\b[A-Za-z_]\w*(?=\s*\()"),
            (NumberStyle, @"\b\d+(\.\d+)?([eE][-+]?\d+)?\b"),
        };

        protected override (Style style, string pattern)[] Rules => rules;
    }
}
