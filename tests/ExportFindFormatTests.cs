/*
 * Loads into the editor's grid a two-row result whose values hold a comma, doubled quotes and a
 * line break. The tests then check that export writes the result back as the same CSV, that Find
 * Data selects the cell holding a value, and that Format SQL splits clauses onto separate lines,
 * either over the whole text or over the selection only.
 */
using System.IO;
using System.Windows.Forms;
using MDIEditor;
using Xunit;

namespace Tests
{
    public class ExportFindFormatTests
    {
        private static FormEditor EditorWithResult()
        {
            Ui.Fresh();
            FormEditor editor = Ui.StartEditor();
            // "Vision Operations, Inc." keeps its comma, "Acme ""West""" keeps its quotes, and the
            // line break inside the quotes stays part of the value.
            Ui.Grid(editor).DataSource = SystemUtils.ConvertCSVtoDataTable(false, "ID,NAME\n1,\"Vision Operations, Inc.\"\n2,\"Acme \"\"West\"\"\nBranch\"\n");
            Ui.Pump();
            return editor;
        }

        [Fact]
        public void ExportWritesTheGridAsCsvOrSaysThereIsNothing()
        {
            FormEditor editor = EditorWithResult();
            string path = Path.Combine(Ui.Folder, "result.csv");

            var messages = Ui.Answer(() => Ui.Click(editor, "btnExport_Click"), Ui.FileDialog(path));
            Assert.Equal("Data is exported in " + path, messages[0]);
            // Line breaks are normalised before comparing, so the check holds whichever break the
            // export writes, but the quoted fields must come back exactly as they were loaded.
            Assert.Equal("ID,NAME\n1,\"Vision Operations, Inc.\"\n2,\"Acme \"\"West\"\"\nBranch\"\n", File.ReadAllText(path).Replace("\r\n", "\n"));

            Ui.Grid(editor).DataSource = null;
            // With no data source, export shows just this message.
            Assert.Equal(new[] { "No Record To Export !!!" }, Ui.Answer(() => Ui.Click(editor, "btnExport_Click")));
        }

        [Fact]
        public void FindDataSelectsTheCellHoldingTheValue()
        {
            FormEditor editor = EditorWithResult();

            Ui.Answer(() => Ui.Click(editor, "btnFindData_Click"), form =>
            {
                // Lower-case "acme" matches part of "Acme "West"\nBranch", so the search ignores
                // case and matches substrings; the cell it finds is row 1, column 1.
                Ui.Find(form, "txtValue").Text = "acme";
                Ui.Press(form, "btnFindNext");
                form.Close();
            });

            Assert.Equal(1, Ui.Grid(editor).CurrentCell.RowIndex);
            Assert.Equal(1, Ui.Grid(editor).CurrentCell.ColumnIndex);
        }

        [Fact]
        public void FormatSqlPutsEachClauseOnALineAndKeepsToTheSelection()
        {
            Ui.Fresh();
            FormEditor editor = Ui.StartEditor();
            editor.EditorText = "select a, b from t where x = 1 order by a";
            // ProcessCmdKey is called directly with Ctrl+R, as if the key had reached it; with no
            // selection, the whole text is formatted.
            Ui.Call(Ui.Get<RichTextBox>(editor, "txtEditor"), "ProcessCmdKey", new Message(), Keys.Control | Keys.R);
            // Keywords are upper-cased, and the second select-list item is aligned under the
            // first, after "SELECT " (seven spaces).
            Assert.Equal(new[] { "SELECT a,", "       b", "FROM t", "WHERE x = 1", "ORDER BY a" }, editor.EditorText.Split('\n'));

            editor.EditorText = "select 1 from dual;\nselect a from t where x = 1";
            // The first line plus its break is 20 characters and the second line is 27, so this
            // selects exactly the second statement; the first must stay as typed.
            Ui.Get<RichTextBox>(editor, "txtEditor").Select(20, 27);
            Ui.Click(editor, "formatSQLToolStripMenuItem_Click");
            Assert.Equal(new[] { "select 1 from dual;", "SELECT a", "FROM t", "WHERE x = 1" }, editor.EditorText.Split('\n'));
        }
    }
}
