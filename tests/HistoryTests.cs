/*
 * Checks the history and favourites dialog against what the store holds. Queries run through a
 * connected editor appear once each in the history, and favourites saved from the editor can be
 * renamed and deleted there. Column reads one grid column as strings and sorts them, so the checks
 * do not depend on row order.
 */
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using MDIEditor;
using Xunit;

namespace Tests
{
    public class HistoryTests
    {
        private static string[] Column(DataGridView grid, int column)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(row => (string)row.Cells[column].Value).OrderBy(text => text).ToArray();
        }

        [Fact]
        public void HistoryListsEachQueryOnceDecoded()
        {
            FormEditor editor = Ui.ConnectedEditor();
            Ui.Run(editor, "select * from DUAL");
            Ui.Run(editor, "select * from HZ_PARTIES");
            Ui.Run(editor, "select * from DUAL");

            using (FormHistory history = new FormHistory())
            {
                // DUAL was run twice but appears only once, and column 2 shows the SQL decoded
                // rather than in the Base64 form the store keeps.
                Assert.Equal(new[] { "select * from DUAL", "select * from HZ_PARTIES" }, Column(Ui.Get<DataGridView>(history, "gridHistory"), 2));
            }
        }

        [Fact]
        public void FavoritesAreSavedRenamedAndDeleted()
        {
            Ui.Fresh();
            FormEditor editor = Ui.StartEditor();
            editor.EditorText = "select 1 from dual\nselect 2 from dual";
            // With no selection, the whole two-line text is saved; after Select(0, 18), which
            // covers "select 1 from dual", only that line is saved.
            Ui.Click(editor, "saveSelectedToFavoritesToolStripMenuItem_Click");
            Ui.Get<RichTextBox>(editor, "txtEditor").Select(0, 18);
            Ui.Click(editor, "saveSelectedToFavoritesToolStripMenuItem_Click");

            using (FormHistory history = new FormHistory())
            {
                history.Show();
                DataGridView grid = Ui.Get<DataGridView>(history, "gridFavorites");
                Assert.Equal(new[] { "select 1 from dual", "select 1 from dual\nselect 2 from dual" }, Column(grid, 2));

                // Setting a cell's Value in code does not raise CellEndEdit, so the handler is
                // called by hand to save the new name.
                grid.Rows[0].Cells[1].Value = "first";
                Ui.Call(history, "gridFavorites_CellEndEdit", grid, new DataGridViewCellEventArgs(1, 0));
                // Row 0 is taken to be the one-line favourite and row 1 the two-line one; the
                // checks below hold only in that order.
                grid.CurrentCell = grid.Rows[1].Cells[1];
                Ui.Click(history, "btnDeleteFavorite_Click");
            }

            // Single requires exactly one favourite to be left: the renamed one, with its SQL
            // stored Base64-encoded.
            Hashtable favorite = new DataSQL().getSQLFavorites().Cast<Hashtable>().Single();
            Assert.Equal("first", favorite["X_NAME"]);
            Assert.Equal("select 1 from dual", SystemUtils.DecodeBase64((string)favorite["X_SQL"]));
        }
    }
}
