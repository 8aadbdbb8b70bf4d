// Small replacement for the FastColoredTextBox control, written for this program, with only the
// members the editor uses: the list of words offered while typing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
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

        public AutocompleteListView()
        {
            // The list never takes the focus, so the editor keeps the keys.
            SetStyle(ControlStyles.Selectable, false);
            IntegralHeight = false;
        }

        public void SetAutocompleteItems(IEnumerable<AutocompleteItem> items)
        {
            allItems.Clear();
            allItems.AddRange(items);
        }
    }

    // When a typed character leaves two or more SearchPattern characters before the caret, lists
    // below the caret the items containing them (those starting with them first, 500 at most).
    // The editor hands its keys to ProcessKey first.
    public class AutocompleteMenu
    {
        private readonly FastColoredTextBox tb;
        private readonly Form popup = new Popup();

        public AutocompleteMenu(FastColoredTextBox tb)
        {
            this.tb = tb;
            tb.autocompleteMenu = this;
            SearchPattern = @"[\w\.]";
            Items = new AutocompleteListView();
            Items.MouseDoubleClick += (sender, e) => Choose();
            popup.Controls.Add(Items);
            tb.LostFocus += (sender, e) => tb.BeginInvoke(new MethodInvoker(() =>
            {
                if (!tb.Focused)
                {
                    Close();
                }
            }));
        }

        public string SearchPattern { get; set; }
        public bool AllowTabKey { get; set; }
        public AutocompleteListView Items { get; private set; }

        internal bool Visible
        {
            get { return popup.Visible; }
        }

        // A borderless window. (Under Mono a drop-down menu would take the keyboard.)
        private class Popup : Form
        {
            public Popup()
            {
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.Manual;
            }

            protected override bool ShowWithoutActivation
            {
                get { return true; }
            }

            // A pop-up window (WS_POPUP): a window manager leaves it alone and gives it no focus.
            protected override CreateParams CreateParams
            {
                get
                {
                    CreateParams cp = base.CreateParams;
                    cp.Style |= unchecked((int)0x80000000);
                    return cp;
                }
            }
        }

        // Called after a character is typed.
        internal void TextTyped()
        {
            int start = WordStart();
            string word = tb.Text.Substring(start, tb.SelectionStart - start);
            AutocompleteItem[] found = tb.SelectionLength > 0 || word.Length < 2 ? new AutocompleteItem[0]
                : Items.allItems.Where(i => i.Text.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0)
                .OrderBy(i => !i.Text.StartsWith(word, StringComparison.OrdinalIgnoreCase)).Take(500).ToArray();
            if (found.Length == 0)
            {
                Close();
                return;
            }
            Items.BeginUpdate();
            Items.Items.Clear();
            Items.Items.AddRange(found);
            Items.SelectedIndex = 0;
            Items.EndUpdate();
            Items.Height = Items.ItemHeight * found.Length + Items.Height - Items.ClientSize.Height;
            Point place = tb.GetPositionFromCharIndex(start);
            place.Y += tb.Font.Height + 2;
            popup.ClientSize = Items.Size;
            popup.Location = tb.PointToScreen(place);
            if (!popup.Visible)
            {
                // Mono activates the popup all the same, so the editor's window is activated again.
                Form owner = tb.TopLevelControl as Form;
                bool hadFocus = tb.Focused;
                popup.Show(owner);
                owner?.Activate();
                if (hadFocus)
                {
                    tb.Focus();
                }
            }
        }

        // Keys while the list is open; true when the key was used here.
        internal bool ProcessKey(Keys key)
        {
            if (!Visible || (key == Keys.Tab && !AllowTabKey))
            {
                return false;
            }
            if (key == Keys.Up || key == Keys.Down)
            {
                int index = Items.SelectedIndex + (key == Keys.Up ? -1 : 1);
                Items.SelectedIndex = Math.Max(0, Math.Min(index, Items.Items.Count - 1));
            }
            else if (key == Keys.Enter || key == Keys.Tab)
            {
                Choose();
            }
            else if (key == Keys.Escape)
            {
                Close();
            }
            else
            {
                // A key that takes the caret from the word's end closes the list and goes on.
                switch (key & Keys.KeyCode)
                {
                    case Keys.Home:
                    case Keys.End:
                    case Keys.Left:
                    case Keys.Right:
                    case Keys.Up:
                    case Keys.Down:
                    case Keys.PageUp:
                    case Keys.PageDown:
                        Close();
                        break;
                }
                return false;
            }
            return true;
        }

        // Puts the chosen item in place of the word before the caret.
        private void Choose()
        {
            AutocompleteItem item = Items.SelectedItem as AutocompleteItem;
            Close();
            if (item != null)
            {
                int start = WordStart();
                tb.Select(start, tb.SelectionStart - start);
                tb.SelectedText = item.Text;
                tb.Focus();
            }
        }

        private int WordStart()
        {
            return new Range(tb, tb.SelectionStart, tb.SelectionStart).GetFragment(SearchPattern).Start;
        }

        internal void Close()
        {
            popup.Hide();
        }
    }
}
