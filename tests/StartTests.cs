/*
 * xUnit tests that drive the editor's windows the way a user would, through the Ui helpers. Each
 * test first calls Ui.Fresh to empty the working folder and dispose any open forms. It then calls
 * Ui.StartEditor to build and show the main window and take its first editor child. Private
 * handlers are invoked by name through reflection. Ui.Answer runs an action and answers each modal
 * dialog that action opens, in turn.
 */
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MDIEditor;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void StartOpensOneEditorAndTheMenuOpensASecond()
        {
            Ui.Fresh();
            FormEditor editor = Ui.StartEditor();

            Assert.Single(Program.formMain.MdiChildren);
            Assert.StartsWith("New SQL Query", editor.Text);
            Assert.Contains("select * from XLE_ESTABLISHMENT_V where rownum < :P_10", editor.EditorText);

            ToolStripMenuItem fileMenu = (ToolStripMenuItem)Program.formMain.MainMenuStrip.Items[0];
            // The item is found by its text in the drop-down of the main menu's first top-level
            // item, and PerformClick runs its handler as a click would.
            fileMenu.DropDownItems.Cast<ToolStripItem>().First(item => item.Text == "New SQL Query").PerformClick();
            Assert.Equal(2, Program.formMain.MdiChildren.Length);
        }

        [Fact]
        public void OpenSaveAndSaveAsKeepTheFileAndTheTitle()
        {
            Ui.Fresh();
            FormEditor editor = Ui.StartEditor();
            string path = Path.Combine(Ui.Folder, "report.sql");
            File.WriteAllText(path, "select 1 from dual");

            // The open handler's file dialog gets the path typed into its editable combo box, then
            // its Open button pressed.
            Ui.Answer(() => Ui.Click(editor, "btnOpen_Click"), Ui.FileDialog(path));
            FormEditor opened = (FormEditor)Program.formMain.MdiChildren.Last();
            Assert.NotSame(editor, opened);
            Assert.Equal("report.sql", opened.Text);
            Assert.Equal("select 1 from dual", opened.EditorText);

            opened.EditorText = "select 2 from dual";
            // Ctrl+S goes through the key handler and overwrites report.sql, the file this window
            // was opened from.
            Ui.Call(opened, "txtEditor_KeyDown", null, new KeyEventArgs(Keys.Control | Keys.S));
            Assert.Equal("select 2 from dual", File.ReadAllText(path));

            string copy = Path.Combine(Ui.Folder, "copy.sql");
            Ui.Answer(() => Ui.Click(opened, "btnSaveAs_Click"), Ui.FileDialog(copy));
            Assert.Equal("select 2 from dual", File.ReadAllText(copy));
            Assert.Equal("copy.sql", opened.Text);
            opened.EditorText = "select 3 from dual";
            // An edit after Save As puts an asterisk after the new file name in the title.
            Assert.Equal("copy.sql*", opened.Text);

            // Ctrl+O opens copy.sql in a third window rather than reloading the current one.
            Ui.Answer(() => Ui.Call(opened, "txtEditor_KeyDown", null, new KeyEventArgs(Keys.Control | Keys.O)), Ui.FileDialog(copy));
            Assert.Equal(3, Program.formMain.MdiChildren.Length);
            Assert.Equal("copy.sql", Program.formMain.MdiChildren.Last().Text);

            // Closing a new window: Yes to saving, then a cancelled save dialog, keeps it and its text.
            editor.EditorText = "select 4 from dual";
            // Ui.Answer clicks a message box's first button, and the save dialog that follows is
            // the first queued answer.
            Ui.Answer(() => editor.Close(), form => Ui.Press(form, "Cancel"));
            Assert.False(editor.IsDisposed);
            Assert.Equal("select 4 from dual", editor.EditorText);
        }

        [Fact]
        public void GridToolsMarkColumnsAndCellsAndCopyTheHeader()
        {
            Ui.Fresh();
            FormEditor editor = Ui.StartEditor();
            DataGridView grid = Ui.Get<DataGridView>(editor, "gridResult");
            grid.DataSource = SystemUtils.ConvertCSVtoDataTable(false, "ID,NAME,\"CITY (2)\"\n1,Vision,Lisbon\n2,Acme,Vision Town\n");
            // Pumping messages lets the grid bind its columns and rows before the searches read
            // them.
            Ui.Pump();

            Ui.Get<TextBox>(editor, "columnSearch").Text = "na";
            Ui.Call(editor, "columnSearch_KeyUp", null, new KeyEventArgs(Keys.A));
            // Of ID, NAME and CITY (2), only NAME contains "na" when case is ignored, so only the
            // second header turns yellow.
            Assert.Equal(new[] { Color.Empty, Color.Yellow, Color.Empty }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderCell.Style.BackColor));

            Ui.Get<TextBox>(editor, "dataSearch").Text = "Vision";
            Ui.Call(editor, "dataSearch_KeyUp", null, new KeyEventArgs(Keys.N));
            // "Vision" marks cell [0,1] "Vision" and cell [1,2] "Vision Town", but not cell [1,1]
            // "Acme".
            Assert.Equal(Color.Yellow, grid.Rows[0].Cells[1].Style.BackColor);
            Assert.Equal(Color.Yellow, grid.Rows[1].Cells[2].Style.BackColor);
            Assert.Equal(Color.Empty, grid.Rows[1].Cells[1].Style.BackColor);

            // Column 2 with row -1 is the CITY (2) header, right-clicked.
            Ui.Call(editor, "gridResult_ColumnHeaderMouseClick", grid, new DataGridViewCellMouseEventArgs(2, -1, 5, 5, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0)));
            // Closing the shown menu leaves its copy item free to be clicked directly.
            Ui.Get<ContextMenuStrip>(editor, "contextMenuGrid").Close();
            Ui.Get<ToolStripMenuItem>(editor, "contextMenuGridItemCopyHeader").PerformClick();
            // The header "CITY (2)" is copied without its space and parentheses.
            Assert.Equal("CITY2", Clipboard.GetText());
        }
    }
}
