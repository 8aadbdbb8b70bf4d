// Small replacement for the FastColoredTextBox control, written for this program, with only the
// members the editor uses: a stretch of the text, and the styles that can be put on it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;

namespace FastColoredTextBoxNS
{
    [Flags]
    public enum StyleIndex
    {
        None = 0,
        All = 0xFFFF
    }

    public abstract class Style
    {
        // An empty colour means the style leaves that side alone.
        internal Color ForeColor { get; set; }
        internal Color BackColor { get; set; }
    }

    // A text colour, used for the syntax colours.
    public class TextStyle : Style
    {
        public TextStyle(Color foreColor)
        {
            ForeColor = foreColor;
        }
    }

    // A light green background.
    public class MarkerStyle : Style
    {
        public MarkerStyle()
        {
            BackColor = Color.LightGreen;
        }
    }

    // Characters Start up to End (not included) of the text.
    public class Range
    {
        private readonly FastColoredTextBox tb;

        public Range(FastColoredTextBox tb)
            : this(tb, 0, 0)
        {
        }

        internal Range(FastColoredTextBox tb, int start, int end)
        {
            this.tb = tb;
            Start = Math.Min(start, end);
            End = Math.Max(start, end);
        }

        internal int Start { get; private set; }
        internal int End { get; private set; }

        public bool IsEmpty
        {
            get { return Start == End; }
        }

        public string Text
        {
            get
            {
                string text = tb.Text;
                int start = Math.Min(Start, text.Length);
                return text.Substring(start, Math.Min(End, text.Length) - start);
            }
        }

        public void SelectAll()
        {
            Start = 0;
            End = tb.Text.Length;
        }

        // The word around Start made of characters that each match charPattern.
        public Range GetFragment(string charPattern)
        {
            Regex one = new Regex("^(?:" + charPattern + ")$");
            string text = tb.Text;
            int start = Math.Min(Start, text.Length);
            int end = start;
            while (start > 0 && one.IsMatch(text[start - 1].ToString()))
            {
                start--;
            }
            while (end < text.Length && one.IsMatch(text[end].ToString()))
            {
                end++;
            }
            return new Range(tb, start, end);
        }

        public IEnumerable<Range> GetRanges(string regexPattern)
        {
            int start = Start;
            foreach (Match m in new Regex(regexPattern).Matches(Text))
            {
                yield return new Range(tb, start + m.Index, start + m.Index + m.Length);
            }
        }

        public void SetStyle(Style style)
        {
            tb.Restyle(() => tb.Colour(Start, Length, style.ForeColor, style.BackColor));
        }

        public void ClearStyle(StyleIndex styles)
        {
            if (styles != StyleIndex.None)
            {
                tb.Restyle(() => tb.Colour(Start, Length, tb.ForeColor, tb.BackColor));
            }
        }

        // Takes away only what this style puts on.
        public void ClearStyle(Style style)
        {
            Color fore = style.ForeColor.IsEmpty ? Color.Empty : tb.ForeColor;
            Color back = style.BackColor.IsEmpty ? Color.Empty : tb.BackColor;
            tb.Restyle(() => tb.Colour(Start, Length, fore, back));
        }

        private int Length
        {
            get { return Math.Min(End, tb.Text.Length) - Math.Min(Start, tb.Text.Length); }
        }
    }
}
