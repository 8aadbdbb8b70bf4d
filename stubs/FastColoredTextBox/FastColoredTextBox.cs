// Small replacement for the FastColoredTextBox control, written for this program, with only the
// members the editor uses. It is a RichTextBox whose styles colour the text itself.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace FastColoredTextBoxNS
{
    public enum Language
    {
        Custom,
        SQL
    }

    public enum HighlightingRangeType
    {
        ChangedRange,
        VisibleRange,
        AllTextRange
    }

    [Serializable]
    public class ServiceColors
    {
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(Range changedRange)
        {
            ChangedRange = changedRange;
        }

        public Range ChangedRange { get; set; }
    }

    public class FastColoredTextBox : RichTextBox, ISupportInitialize
    {
        internal static readonly Style KeywordStyle = new TextStyle(Color.Blue);
        internal static readonly Style StringStyle = new TextStyle(Color.Brown);
        internal static readonly Style CommentStyle = new TextStyle(Color.Green);
        internal static readonly Style NumberStyle = new TextStyle(Color.DarkMagenta);

        private static readonly HashSet<string> keywords = new HashSet<string>(
            ("ADD ALL ALTER AND ANY AS ASC BEGIN BETWEEN BY CASE CAST CHECK COLUMN COMMENT COMMIT "
            + "CONNECT CONSTRAINT CREATE CROSS CURRENT DECLARE DEFAULT DELETE DESC DISTINCT DROP ELSE "
            + "ELSIF END EXCEPT EXISTS FETCH FIRST FOR FOREIGN FROM FULL FUNCTION GRANT GROUP HAVING IF "
            + "IN INDEX INNER INSERT INTERSECT INTO IS JOIN KEY LEFT LEVEL LIKE LOOP MERGE MINUS "
            + "NATURAL NEXT NOT NULL OF OFFSET ON ONLY OR ORDER OUTER OVER PACKAGE PARTITION PRIMARY "
            + "PRIOR PROCEDURE REPLACE RETURN REVOKE RIGHT ROLLBACK ROWID ROWNUM ROWS SELECT SET START "
            + "SYSDATE TABLE THEN TO TRIGGER TRUNCATE UNION UNIQUE UPDATE USING VALUES VIEW WHEN WHERE "
            + "WITH").Split(' '), StringComparer.OrdinalIgnoreCase);

        private static readonly Regex sqlTokens = new Regex(
            @"(?<c>--[^\n]*|/\*.*?(\*/|$))|(?<s>'(?:[^']|'')*('|$))|(?<n>\b\d+(\.\d+)?\b)|\b[A-Za-z_][\w$#]*",
            RegexOptions.Singleline);

        private readonly Timer selectionTimer = new Timer { Interval = 100 };
        private int styling;
        private int savedStart;
        private int savedLength;
        private bool runKeyDown;
        internal AutocompleteMenu autocompleteMenu;

        public FastColoredTextBox()
        {
            WordWrap = false;
            AcceptsTab = true;
            DetectUrls = false;
            HideSelection = false;
            CommentPrefix = "//";
            Zoom = 100;
            selectionTimer.Tick += SelectionTimerTick;
        }

        // Raised on edits and when Text is set, never by styling.
        public new event EventHandler<TextChangedEventArgs> TextChanged;

        // Raised once the caret or selection has stopped moving for 100 ms.
        public event EventHandler SelectionChangedDelayed;

        public bool AllowMacroRecording { get; set; }
        public char[] AutoCompleteBracketsList { get; set; }
        public bool AutoIndent { get; set; }
        public string AutoIndentCharsPatterns { get; set; }
        public Size AutoScrollMinSize { get; set; }
        public Brush BackBrush { get; set; }
        public int CharHeight { get; set; }
        public int CharWidth { get; set; }
        public string CommentPrefix { get; set; }
        public Color CurrentLineColor { get; set; }
        public Color DisabledColor { get; set; }
        public Color FoldingIndicatorColor { get; set; }
        public bool HighlightFoldingIndicator { get; set; }
        public HighlightingRangeType HighlightingRangeType { get; set; }
        public string Hotkeys { get; set; }
        public bool IsReplaceMode { get; set; }
        public Language Language { get; set; }
        public char LeftBracket { get; set; }
        public Color LineNumberColor { get; set; }
        public Padding Paddings { get; set; }
        public char RightBracket { get; set; }
        public ServiceColors ServiceColors { get; set; }
        public int Zoom { get; set; }

        // A null text (a new document's) leaves the text as it is.
        public override string Text
        {
            get { return base.Text; }
            set
            {
                if (value != null)
                {
                    base.Text = value;
                }
            }
        }

        // Only held: selected text keeps the RichTextBox's own colours.
        public new Color SelectionColor { get; set; }

        // The whole text, as a new range each time.
        public Range Range
        {
            get { return new Range(this, 0, Text.Length); }
        }

        public Range Selection
        {
            get { return new Range(this, SelectionStart, SelectionStart + SelectedText.Length); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        // Colours SQL keywords, strings, comments and numbers within args.ChangedRange.
        public virtual void OnSyntaxHighlight(TextChangedEventArgs args)
        {
            Range range = args.ChangedRange;
            if (Language != Language.SQL || range == null)
            {
                return;
            }
            string text = Text;
            int start = Math.Min(range.Start, text.Length);
            int end = Math.Min(range.End, text.Length);
            Restyle(() =>
            {
                Colour(start, end - start, ForeColor, Color.Empty);
                for (Match m = sqlTokens.Match(text); m.Success && m.Index < end; m = m.NextMatch())
                {
                    int from = Math.Max(m.Index, start);
                    Style style = m.Groups["c"].Success ? CommentStyle
                        : m.Groups["s"].Success ? StringStyle
                        : m.Groups["n"].Success ? NumberStyle
                        : keywords.Contains(m.Value) ? KeywordStyle : null;
                    if (style != null)
                    {
                        Colour(from, Math.Min(m.Index + m.Length, end) - from, style.ForeColor, Color.Empty);
                    }
                }
            });
        }

        // Mono's SelectAll selects nothing with the caret at the end of a text that ends with a
        // line break; selecting by place works there.
        public new void SelectAll()
        {
            Select(0, TextLength);
        }

        // The place in the text nearest to a point of the control.
        public int PointToPosition(Point point)
        {
            return GetCharIndexFromPosition(point);
        }

        public void UpperCase()
        {
            ReplaceSelection(SelectedText.ToUpperInvariant());
        }

        public void LowerCase()
        {
            ReplaceSelection(SelectedText.ToLowerInvariant());
        }

        // Puts CommentPrefix before each line the selection touches, or takes it away when all of
        // those lines (blank ones aside) already start with it.
        public void CommentSelected()
        {
            string prefix = CommentPrefix ?? "";
            string text = Text;
            int start = SelectionStart;
            int end = start + SelectedText.Length;
            end -= end > start && text[end - 1] == '\n' ? 1 : 0;
            int blockStart = start == 0 ? 0 : text.LastIndexOf('\n', start - 1) + 1;
            int blockEnd = text.IndexOf('\n', end) < 0 ? text.Length : text.IndexOf('\n', end);
            string[] lines = text.Substring(blockStart, blockEnd - blockStart).Split('\n');
            bool remove = Array.TrueForAll(lines,
                l => l.Trim().Length == 0 || l.TrimStart().StartsWith(prefix, StringComparison.Ordinal));
            for (int i = 0; i < lines.Length; i++)
            {
                int at = lines[i].IndexOf(prefix, StringComparison.Ordinal);
                lines[i] = !remove ? prefix + lines[i] : at < 0 ? lines[i] : lines[i].Remove(at, prefix.Length);
            }
            Select(blockStart, blockEnd - blockStart);
            ReplaceSelection(string.Join("\n", lines));
        }

        // Replaces the selected text and selects the new text.
        private void ReplaceSelection(string replacement)
        {
            int start = SelectionStart;
            if (SelectionLength > 0 || replacement.Length > 0)
            {
                SelectedText = replacement;
                Select(start, replacement.Length);
            }
        }

        // Runs body without raising TextChanged or the selection timer, and keeps the selection.
        internal void Restyle(Action body)
        {
            if (styling++ == 0)
            {
                savedStart = SelectionStart;
                savedLength = SelectedText.Length;
            }
            try
            {
                body();
            }
            finally
            {
                if (styling == 1)
                {
                    if (formatText == null)
                    {
                        base.Select(savedStart, savedLength);
                    }
                    else
                    {
                        TidyRuns();
                        SelectionBackColor = BackColourAtSelection();
                    }
                    Invalidate();
                }
                styling--;
            }
        }

        // Mono's RichTextBox only holds SelectionBackColor in a field, and colouring by selecting
        // is slow there. Its text document (reached by reflection) does draw back colours, so
        // colours go straight onto it, and the field follows the colour at the selection start.
        private const BindingFlags inside = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        private static readonly FieldInfo documentField = typeof(TextBoxBase).GetField("document", inside);
        private static readonly MethodInfo formatText = documentField?.FieldType.GetMethod("FormatText", inside);
        private static readonly MethodInfo charIndexToLineTag =
            documentField?.FieldType.GetMethod("CharIndexToLineTag", inside);
        private static readonly Type formatSpecified =
            typeof(TextBoxBase).Assembly.GetType("System.Windows.Forms.FormatSpecified");

        // Colours part of the text; an empty colour leaves that side as it is. Call inside Restyle.
        internal void Colour(int start, int length, Color fore, Color back)
        {
            if (length <= 0 || (fore.IsEmpty && back.IsEmpty))
            {
                return;
            }
            if (formatText == null)
            {
                base.Select(start, length);
                if (!fore.IsEmpty)
                {
                    base.SelectionColor = fore;
                }
                if (!back.IsEmpty)
                {
                    SelectionBackColor = back;
                }
                return;
            }
            // Mono takes run widths from character widths: colouring needs no new layout.
            object document = documentField.GetValue(this);
            object[] from = { start, null, null, 0 };
            object[] to = { start + length, null, null, 0 };
            charIndexToLineTag.Invoke(document, from);
            charIndexToLineTag.Invoke(document, to);
            object what = Enum.ToObject(formatSpecified, (fore.IsEmpty ? 0 : 8) | (back.IsEmpty ? 0 : 2));
            // Mono paints a run's own back colour over the selection's, so the control's back
            // colour is put on as none.
            formatText.Invoke(document, new[] { from[1], (int)from[3] + 1, to[1], (int)to[3] + 1, null,
                fore, back == BackColor ? Color.Empty : back, what });
        }

        // FormatText leaves empty runs behind and splits the runs under the caret and selection;
        // Mono's caret then lands on empty runs, and its Enter splits a line wrongly at one. So
        // empty runs (a line's last aside) go, and the caret and selection get the run at their place.
        private static readonly Type runType = typeof(TextBoxBase).Assembly.GetType("System.Windows.Forms.LineTag");
        private static readonly MethodInfo findTag = runType?.GetMethod("FindTag", BindingFlags.Public | BindingFlags.Static);
        private static readonly MethodInfo getLine = documentField?.FieldType.GetMethod("GetLine", inside);

        private void TidyRuns()
        {
            object document = documentField.GetValue(this);
            int lines = (int)Member(document, "Lines");
            for (int i = 1; i <= lines; i++)
            {
                object line = getLine.Invoke(document, new object[] { i });
                for (object run = Member(line, "tags"), next; run != null; run = next)
                {
                    next = Member(run, "next");
                    if (next != null && (int)Member(run, "Length") == 0)
                    {
                        object previous = Member(run, "previous");
                        if (previous == null)
                        {
                            line.GetType().GetField("tags", inside).SetValue(line, next);
                        }
                        else
                        {
                            runType.GetField("next", inside).SetValue(previous, next);
                        }
                        runType.GetField("previous", inside).SetValue(next, previous);
                    }
                }
            }
            foreach (string name in new[] { "caret", "selection_start", "selection_end", "selection_anchor" })
            {
                FieldInfo field = document.GetType().GetField(name, inside);
                object marker = field.GetValue(document);
                object line = Member(marker, "line");
                if (line != null)
                {
                    marker.GetType().GetField("tag", inside)
                        .SetValue(marker, findTag.Invoke(null, new[] { line, Member(marker, "pos") }));
                    field.SetValue(document, marker);
                }
            }
        }

        private Color BackColourAtSelection()
        {
            object start = Member(documentField.GetValue(this), "selection_start");
            object line = Member(start, "line");
            object tag = line.GetType().GetMethod("FindTag", inside)
                .Invoke(line, new object[] { (int)Member(start, "pos") + 1 });
            Color back = tag == null ? Color.Empty : (Color)Member(tag, "BackColor");
            return back.IsEmpty ? BackColor : back;
        }

        private static object Member(object o, string name)
        {
            FieldInfo field = o.GetType().GetField(name, inside);
            return field != null ? field.GetValue(o) : o.GetType().GetProperty(name, inside).GetValue(o, null);
        }

        // Mono puts the font and fore colour back on all the text when the handle is made.
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            OnSyntaxHighlight(new TextChangedEventArgs(Range));
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (styling == 0 && TextChanged != null)
            {
                TextChanged(this, new TextChangedEventArgs(Range));
            }
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            if (formatText != null)
            {
                SelectionBackColor = BackColourAtSelection();
            }
            base.OnSelectionChanged(e);
            if (styling == 0)
            {
                selectionTimer.Stop();
                selectionTimer.Start();
            }
        }

        private void SelectionTimerTick(object sender, EventArgs e)
        {
            selectionTimer.Stop();
            SelectionChangedDelayed?.Invoke(this, EventArgs.Empty);
        }

        // Up, Down, Enter, Tab and Escape go to an open autocomplete list and no further; other keys
        // that move the caret close it. Tab otherwise puts four spaces: Mono draws a line with a tab
        // wrongly once it is coloured.
        protected override void OnKeyDown(KeyEventArgs e)
        {
            runKeyDown = e.KeyData == (Keys.Control | Keys.Enter);
            if (autocompleteMenu != null && autocompleteMenu.ProcessKey(e.KeyData))
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }
            base.OnKeyDown(e);
            if (e.KeyData == Keys.Tab && !e.Handled)
            {
                SelectedText = "    ";
                e.SuppressKeyPress = true;
            }
        }

        // Mono's RichTextBox does not run its context menu's shortcut keys, so this does.
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (ContextMenuStrip != null)
            {
                foreach (ToolStripItem item in ContextMenuStrip.Items)
                {
                    ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                    if (menuItem != null && menuItem.Enabled && menuItem.ShortcutKeys == keyData)
                    {
                        menuItem.PerformClick();
                        return true;
                    }
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        // Ctrl+Enter is the editor's run key and types nothing, up to the next key down. Its
        // character can come while the run's dialog is open, before KeyDown is over; and the run's
        // Escape keys (SendKeys) come from Mono's X input method as stray characters alone.
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (runKeyDown)
            {
                e.Handled = true;
                return;
            }
            base.OnKeyPress(e);
            if (autocompleteMenu != null && !e.Handled && (!char.IsControl(e.KeyChar) || e.KeyChar == '\b'))
            {
                // The typed character is in the text only after this event.
                if (IsHandleCreated)
                {
                    BeginInvoke(new MethodInvoker(autocompleteMenu.TextTyped));
                }
                else
                {
                    autocompleteMenu.TextTyped();
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            autocompleteMenu?.Close();
            base.OnMouseDown(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                selectionTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
