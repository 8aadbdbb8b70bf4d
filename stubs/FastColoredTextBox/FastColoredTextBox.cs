// Small replacement for the FastColoredTextBox control, written for this program, with only the
// members the editor uses. It is a RichTextBox: styles are shown by colouring the text itself.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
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
        internal static readonly Color KeywordColor = Color.Blue;
        internal static readonly Color StringColor = Color.Brown;
        internal static readonly Color CommentColor = Color.Green;
        internal static readonly Color NumberColor = Color.DarkMagenta;

        private static readonly HashSet<string> keywords = new HashSet<string>(
            ("ACCESS ADD ALL ALTER AND ANY AS ASC BEGIN BETWEEN BY CASE CAST CHAR CHECK COLUMN COMMENT "
            + "COMMIT CONNECT CONSTRAINT CREATE CROSS CURRENT DATE DECIMAL DECLARE DEFAULT DELETE DESC "
            + "DISTINCT DROP ELSE ELSIF END EXCEPT EXISTS FETCH FIRST FOR FOREIGN FROM FULL FUNCTION "
            + "GRANT GROUP HAVING IF IN INDEX INNER INSERT INTEGER INTERSECT INTO IS JOIN KEY LEFT "
            + "LEVEL LIKE LOOP MERGE MINUS NATURAL NEXT NOT NULL NUMBER OF OFFSET ON ONLY OR ORDER "
            + "OUTER OVER PACKAGE PARTITION PRIMARY PRIOR PROCEDURE REPLACE RETURN REVOKE RIGHT "
            + "ROLLBACK ROW ROWID ROWNUM ROWS SELECT SEQUENCE SET START SYSDATE TABLE THEN TO TRIGGER "
            + "TRUNCATE UNION UNIQUE UPDATE USING VALUES VARCHAR VARCHAR2 VIEW WHEN WHERE WITH").Split(' '),
            StringComparer.OrdinalIgnoreCase);

        private static readonly Regex sqlTokens = new Regex(
            @"(?<c>--[^\n]*|/\*.*?(\*/|$))|(?<s>'(?:[^']|'')*('|$))|(?<n>\b\d+(\.\d+)?\b)|(?<w>\b[A-Za-z_][\w$#]*)",
            RegexOptions.Singleline);

        private readonly Timer selectionTimer = new Timer { Interval = 100 };
        private int styling;
        private int savedStart;
        private int savedLength;
        internal AutocompleteMenu autocompleteMenu;
        private bool swallowChar;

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

        public new event EventHandler<TextChangedEventArgs> TextChanged;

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

        // Only held: the colour of selected text stays the RichTextBox's own.
        public new Color SelectionColor { get; set; }

        // The whole text, as a new range each time.
        public Range Range
        {
            get { return new Range(this, 0, Text.Length); }
        }

        public Range Selection
        {
            get { return new Range(this, SelectionStart, SelectionStart + SelectionLength); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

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
                    int length = Math.Min(m.Index + m.Length, end) - from;
                    if (length <= 0)
                    {
                        continue;
                    }
                    Color colour = m.Groups["c"].Success ? CommentColor
                        : m.Groups["s"].Success ? StringColor
                        : m.Groups["n"].Success ? NumberColor
                        : keywords.Contains(m.Value) ? KeywordColor : Color.Empty;
                    Colour(from, length, colour, Color.Empty);
                }
            });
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
        // those lines (blank ones aside) already have it.
        public void CommentSelected()
        {
            string prefix = CommentPrefix;
            if (string.IsNullOrEmpty(prefix))
            {
                return;
            }
            string text = Text;
            int start = SelectionStart;
            int end = start + SelectionLength;
            if (end > start && end > 0 && text[end - 1] == '\n')
            {
                end--;
            }
            int blockStart = start == 0 ? 0 : text.LastIndexOf('\n', start - 1) + 1;
            int blockEnd = text.IndexOf('\n', end);
            if (blockEnd < 0)
            {
                blockEnd = text.Length;
            }
            string[] lines = text.Substring(blockStart, blockEnd - blockStart).Split('\n');
            bool remove = true;
            foreach (string line in lines)
            {
                string trimmed = line.Trim();
                if (trimmed.Length > 0 && !trimmed.StartsWith(prefix, StringComparison.Ordinal))
                {
                    remove = false;
                }
            }
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                if (!remove)
                {
                    lines[i] = prefix + line;
                }
                else if (line.Trim().Length > 0)
                {
                    int at = line.IndexOf(prefix, StringComparison.Ordinal);
                    lines[i] = line.Remove(at, prefix.Length);
                }
            }
            string block = string.Join("\n", lines);
            Select(blockStart, blockEnd - blockStart);
            ReplaceSelection(block);
        }

        // Replaces the selected text and selects the new text.
        private void ReplaceSelection(string replacement)
        {
            int start = SelectionStart;
            if (SelectionLength == 0 && replacement.Length == 0)
            {
                return;
            }
            SelectedText = replacement;
            Select(start, replacement.Length);
        }

        // Runs body with the user's selection saved and restored, and without raising TextChanged
        // or the selection timer. Calls may nest.
        internal void Restyle(Action body)
        {
            if (styling == 0)
            {
                savedStart = SelectionStart;
                savedLength = SelectionLength;
            }
            styling++;
            try
            {
                body();
            }
            finally
            {
                if (styling == 1)
                {
                    base.Select(savedStart, savedLength);
                }
                styling--;
            }
        }

        // Colours part of the text; an empty colour leaves that side as it is. Call inside Restyle.
        internal void Colour(int start, int length, Color fore, Color back)
        {
            if (length <= 0 || (fore.IsEmpty && back.IsEmpty))
            {
                return;
            }
            base.Select(start, length);
            if (!fore.IsEmpty)
            {
                base.SelectionColor = fore;
            }
            if (!back.IsEmpty)
            {
                SelectionBackColor = back;
            }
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
            if (SelectionChangedDelayed != null)
            {
                SelectionChangedDelayed(this, EventArgs.Empty);
            }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            if (autocompleteMenu != null && autocompleteMenu.Visible && keyData == Keys.Tab)
            {
                return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            swallowChar = false;
            if (autocompleteMenu != null && autocompleteMenu.ProcessKey(e.KeyData))
            {
                swallowChar = e.KeyData == Keys.Enter || e.KeyData == Keys.Tab || e.KeyData == Keys.Escape;
                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (swallowChar)
            {
                swallowChar = false;
                e.Handled = true;
                return;
            }
            base.OnKeyPress(e);
            if (autocompleteMenu != null && !e.Handled && (!char.IsControl(e.KeyChar) || e.KeyChar == '\b'))
            {
                // The typed character is in the text only after this event, so look afterwards.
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
            if (autocompleteMenu != null)
            {
                autocompleteMenu.Close();
            }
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
