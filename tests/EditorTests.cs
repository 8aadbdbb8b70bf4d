/*
 * Checks the SQL editor's RichTextBox through its colours, text and menus. The tests cover keyword
 * colouring, marking of the word at the caret, line splitting, the context menu's case, comment,
 * select, copy and paste items, and the autocomplete list of table and view names. Each test
 * starts a fresh editor, sets EditorText directly, and then reads back the text, selection colours
 * or a rendered bitmap.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using MDIEditor;
using Xunit;

namespace Tests
{
    public class EditorTests
    {
        private static RichTextBox Box(FormEditor editor)
        {
            return Ui.Get<RichTextBox>(editor, "txtEditor");
        }

        private static void Menu(FormEditor editor, string item)
        {
            Ui.Get<ToolStripMenuItem>(editor, item).PerformClick();
        }

        [Fact]
        public void KeywordsAreColouredAndTheWordAtTheCaretIsMarkedElsewhere()
        {
            Ui.Fresh();
            FormEditor editor = Ui.StartEditor();
            RichTextBox box = Box(editor);
            editor.EditorText = "select name from dual where name = 'x'";
            // A caret at 8 sits inside the first "name" (7 to 10), so its other occurrence,
            // starting at 28, should get the mark background.
            box.Select(8, 0);
            Ui.Pump();

            // Offsets into the text: 28 is the second "name", 13 is the "r" of "from" (a keyword,
            // not marked), and 8 is an "a" of the first "name" (plain, in the box's fore colour).
            box.Select(28, 1);
            Color marked = box.SelectionBackColor;
            box.Select(13, 1);
            Color unmarked = box.SelectionBackColor;
            Color keyword = box.SelectionColor;
            box.Select(8, 1);
            Color plain = box.SelectionColor;

            Assert.NotEqual(box.BackColor.ToArgb(), marked.ToArgb());
            Assert.Equal(box.BackColor.ToArgb(), unmarked.ToArgb());
            Assert.NotEqual(plain.ToArgb(), keyword.ToArgb());
            Assert.Equal(box.ForeColor.ToArgb(), plain.ToArgb());

            // Enter, typed inside the coloured line, splits it; the control still paints.
            foreach (Keys key in new[] { Keys.Home, Keys.Right, Keys.Right, Keys.Right, Keys.Enter })
            {
                // Home and then three Rights leave the caret after "sel"; Enter is sent with its
                // '\r' character so that the box inserts the break.
                Ui.Key(box, key, key == Keys.Enter ? '\r' : '\0');
            }
            Assert.Equal("sel\nect name from dual where name = 'x'", editor.EditorText);
            // Rendering to a bitmap forces a paint after the split, and that paint must not throw.
            box.DrawToBitmap(new Bitmap(box.Width, box.Height), box.ClientRectangle);
            // The break shifts the text by one, so "from" now spans 13 to 16 and must keep the
            // keyword colour it had before.
            box.Select(13, 4);
            Assert.Equal(keyword.ToArgb(), box.SelectionColor.ToArgb());
        }

        [Fact]
        public void TheContextMenuChangesCaseCommentsSelectsCopiesAndPastes()
        {
            Ui.Fresh();
            FormEditor editor = Ui.StartEditor();
            RichTextBox box = Box(editor);
            editor.EditorText = "select a from t\nselect b from u";

            // Select(0, 8) covers "select a", so only those letters change case; Select(0, 6) then
            // lowers just "SELECT".
            box.Select(0, 8);
            Menu(editor, "toUPPERToolStripMenuItem");
            Assert.Equal("SELECT A from t\nselect b from u", editor.EditorText);
            box.Select(0, 6);
            Menu(editor, "toLowerToolStripMenuItem");
            Assert.Equal("select A from t\nselect b from u", editor.EditorText);

            // The selection from 3 to 18 starts mid-line and reaches into the second line, which
            // begins at 16, yet both whole lines get "--". The second click on the same item
            // removes them.
            box.Select(3, 15);
            Menu(editor, "toCommentsToolStripMenuItem");
            Assert.Equal("--select A from t\n--select b from u", editor.EditorText);
            Menu(editor, "toCommentsToolStripMenuItem");
            Assert.Equal("select A from t\nselect b from u", editor.EditorText);

            // Select All from the caret at the end of a text that ends with a line break.
            editor.EditorText += "\n";
            box.Select(editor.EditorText.Length, 0);
            Ui.Pump();
            Menu(editor, "selectALLToolStripMenuItem");
            Assert.Equal(editor.EditorText, box.SelectedText);
            // The selection is painted, also where the caret's word marks were cleared.
            Bitmap shot = new Bitmap(box.Width, box.Height);
            box.DrawToBitmap(shot, box.ClientRectangle);
            // Pixel (10, 5) lies on the first line's text, which must be painted in the system
            // highlight colour.
            Assert.Equal(SystemColors.Highlight.ToArgb(), shot.GetPixel(10, 5).ToArgb());
            // Offsets 16 to 22 hold the second line's "select".
            box.Select(16, 6);
            Menu(editor, "copyTextToolStripMenuItem");
            Assert.Equal("select", Clipboard.GetText());
            // Pasting "select" over the selected "select" leaves the text unchanged; the next
            // paste, at the end, appends it.
            box.Select(0, 6);
            Menu(editor, "pasteTextToolStripMenuItem");
            Assert.Equal("select A from t\nselect b from u\n", editor.EditorText);
            box.Select(editor.EditorText.Length, 0);
            Menu(editor, "pasteTextToolStripMenuItem");
            Assert.Equal("select A from t\nselect b from u\nselect", editor.EditorText);
        }

        [Fact]
        public void AutocompleteOffersAndInsertsTableAndViewNames()
        {
            Ui.Fresh();
            FormEditor editor = Ui.StartEditor();
            RichTextBox box = Box(editor);
            // The autocomplete's Items property is itself a ListBox, and that ListBox's own Items
            // hold the offered names.
            ListBox list = Ui.Get<AutocompleteMenu>(editor, "popupMenu").Items;

            Action<string> type = text =>
            {
                editor.EditorText = text;
                box.Select(text.Length, 0);
                // Setting EditorText raises no key press, so OnKeyPress is called with the last
                // typed character to open the list.
                Ui.Call(box, "OnKeyPress", new KeyPressEventArgs(text.Last()));
                Ui.Pump();
            };
            foreach (var typed in new[] { new[] { "select * from hz_part", "HZ_PARTIES" }, new[] { "select * from XLE_ES", "XLE_ESTABLISHMENT_V" } })
            {
                type(typed[0]);
                // Lower-case "hz_part" still offers the upper-case table name first, and Enter
                // then replaces the partial word with that name.
                Assert.Equal(typed[1], list.Items[0].ToString());

                Ui.Key(box, Keys.Enter, '\r');
                Assert.Equal("select * from " + typed[1], editor.EditorText);
            }

            // A key that takes the caret from the word closes the list: Enter then breaks the line.
            type("select * from XLE_ES");
            Ui.Key(box, Keys.Home, '\0');
            Ui.Key(box, Keys.Enter, '\r');
            Assert.Equal("\nselect * from XLE_ES", editor.EditorText);
        }
    }
}
