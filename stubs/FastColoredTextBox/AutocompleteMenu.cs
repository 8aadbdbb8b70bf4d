// Small replacement for the FastColoredTextBox control, written for this program, with only the
// members the editor uses: the list of words offered while typing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace FastColoredTextBoxNS
{
    public class AutocompleteItem
    {
        public AutocompleteItem(string text)
        {
            Text = text;
        }

        public string Text { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }

    public class AutocompleteListView : ListBox
    {
        internal readonly List<AutocompleteItem> allItems = new List<AutocompleteItem>();

        public void SetAutocompleteItems(IEnumerable<AutocompleteItem> items)
        {
            allItems.Clear();
            allItems.AddRange(items);
        }
    }

    // Opens below the caret when the word being typed has two or more characters matching
    // SearchPattern, and lists the items that contain it. The editor passes its keys here first.
    public class AutocompleteMenu
    {
        private const int MaxShown = 500;
        private readonly FastColoredTextBox tb;
        private readonly ToolStripDropDown dropDown;
        private readonly ToolStripControlHost host;

        public AutocompleteMenu(FastColoredTextBox tb)
        {
            this.tb = tb;
            tb.autocompleteMenu = this;
            SearchPattern = @"[\w\.]";
            Items = new AutocompleteListView { IntegralHeight = false, BorderStyle = BorderStyle.None };
            Items.MouseDoubleClick += (sender, e) => Choose();
            Items.KeyDown += (sender, e) => e.Handled = ProcessKey(e.KeyData);
            host = new ToolStripControlHost(Items) { AutoSize = false, Margin = Padding.Empty, Padding = Padding.Empty };
            dropDown = new ToolStripDropDown { AutoClose = false, Padding = Padding.Empty };
            dropDown.Items.Add(host);
        }

        public string SearchPattern { get; set; }
        public bool AllowTabKey { get; set; }
        public AutocompleteListView Items { get; private set; }

        internal bool Visible
        {
            get { return dropDown.Visible; }
        }

        // After a character is typed: show the matching items, or close when there are none.
        internal void TextTyped()
        {
            int start = WordStart();
            string word = tb.Text.Substring(start, tb.SelectionStart - start);
            if (tb.SelectionLength > 0 || word.Length < 2)
            {
                Close();
                return;
            }
            List<AutocompleteItem> first = new List<AutocompleteItem>();
            List<AutocompleteItem> rest = new List<AutocompleteItem>();
            foreach (AutocompleteItem item in Items.allItems)
            {
                int at = item.Text.IndexOf(word, StringComparison.OrdinalIgnoreCase);
                if (at >= 0 && first.Count + rest.Count < MaxShown)
                {
                    (at == 0 ? first : rest).Add(item);
                }
            }
            first.AddRange(rest);
            if (first.Count == 0)
            {
                Close();
                return;
            }
            Items.BeginUpdate();
            Items.Items.Clear();
            Items.Items.AddRange(first.ToArray());
            Items.SelectedIndex = 0;
            Items.EndUpdate();
            int height = Items.ItemHeight * first.Count + 4;
            if (Items.MaximumSize.Height > 0)
            {
                height = Math.Min(height, Items.MaximumSize.Height);
            }
            host.Size = new Size(Items.Width, height);
            Items.Size = host.Size;
            Point place = tb.GetPositionFromCharIndex(start);
            place.Y += tb.Font.Height + 2;
            if (!dropDown.Visible)
            {
                dropDown.Show(tb, place);
            }
            else
            {
                dropDown.Location = tb.PointToScreen(place);
            }
        }

        // Keys while the list is open; true when the key was used here.
        internal bool ProcessKey(Keys key)
        {
            if (!Visible)
            {
                return false;
            }
            switch (key)
            {
                case Keys.Up:
                    Items.SelectedIndex = Math.Max(Items.SelectedIndex - 1, 0);
                    return true;
                case Keys.Down:
                    Items.SelectedIndex = Math.Min(Items.SelectedIndex + 1, Items.Items.Count - 1);
                    return true;
                case Keys.Escape:
                    Close();
                    return true;
                case Keys.Tab:
                    if (!AllowTabKey)
                    {
                        return false;
                    }
                    Choose();
                    return true;
                case Keys.Enter:
                    Choose();
                    return true;
            }
            return false;
        }

        // Puts the chosen item in place of the word before the caret.
        private void Choose()
        {
            AutocompleteItem item = Items.SelectedItem as AutocompleteItem;
            Close();
            if (item == null)
            {
                return;
            }
            int start = WordStart();
            tb.Select(start, tb.SelectionStart - start);
            tb.SelectedText = item.Text;
            tb.Focus();
        }

        // Where the word of SearchPattern characters that ends at the caret begins.
        private int WordStart()
        {
            Regex one = new Regex("^" + SearchPattern + "$");
            string text = tb.Text;
            int start = Math.Min(tb.SelectionStart, text.Length);
            while (start > 0 && one.IsMatch(text[start - 1].ToString()))
            {
                start--;
            }
            return start;
        }

        internal void Close()
        {
            if (dropDown.Visible)
            {
                dropDown.Close();
            }
        }
    }
}
