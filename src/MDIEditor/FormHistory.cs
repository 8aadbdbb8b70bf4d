/*
 * Two tabs of grids, filled from DataSQL when the form is built. The History tab shows the time,
 * connection and SQL of each run. The Favorites tab shows a hidden Id, a name and the SQL. The
 * stored SQL of both is decoded with SystemUtils.DecodeBase64. Only a favourite's name cell is
 * editable: finishing an edit writes the name back through updateSQLFavorites, and Delete favorite
 * removes the current favourite by its Id and reloads that tab.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace MDIEditor
{
    /// <summary>
    /// The run history and the favourites, decoded from their Base64; a favourite's name can be
    /// edited and a favourite deleted.
    /// </summary>
    public class FormHistory : Form
    {
        private DataGridView gridHistory = new DataGridView();

        private DataGridView gridFavorites = new DataGridView();

        public FormHistory()
        {
            Text = "SQL History and Favorites";
            Size = new Size(900, 500);
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;

            SetupGrid(gridHistory, "Time", "Connection", "SQL");
            SetupGrid(gridFavorites, "Id", "Name", "SQL");
            gridFavorites.Columns[0].Visible = false;
            // SetupGrid makes every column read-only, so the name column has to be unlocked after
            // it.
            gridFavorites.Columns[1].ReadOnly = false;
            gridFavorites.CellEndEdit += gridFavorites_CellEndEdit;

            Button deleteButton = new Button();
            deleteButton.Name = "btnDeleteFavorite";
            deleteButton.Text = "Delete favorite";
            deleteButton.Dock = DockStyle.Bottom;
            deleteButton.Height = 30;
            deleteButton.Click += btnDeleteFavorite_Click;

            TabPage historyPage = new TabPage("History");
            historyPage.Controls.Add(gridHistory);
            TabPage favoritesPage = new TabPage("Favorites");
            favoritesPage.Controls.Add(gridFavorites);
            favoritesPage.Controls.Add(deleteButton);

            TabControl tabs = new TabControl();
            tabs.Dock = DockStyle.Fill;
            tabs.TabPages.Add(historyPage);
            tabs.TabPages.Add(favoritesPage);
            Controls.Add(tabs);

            LoadHistory();
            LoadFavorites();
        }

        private static void SetupGrid(DataGridView grid, params string[] headers)
        {
            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.RowHeadersVisible = false;
            foreach (string header in headers)
            {
                // Columns.Add returns the new column's index, which is used at once to lock that
                // column.
                grid.Columns[grid.Columns.Add(header, header)].ReadOnly = true;
            }
            // The last header's column takes the remaining width, so at least one header is
            // needed.
            grid.Columns[headers.Length - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        private void LoadHistory()
        {
            DataSQL dataSql = new DataSQL();
            // History is not cleared before loading, because it is loaded only once, from the
            // constructor.
            foreach (Hashtable row in dataSql.getSQLHistory())
            {
                // The SQL is stored as Base64 text and is shown decoded.
                gridHistory.Rows.Add(row["X_EXEC_TIME"], row["X_CONN"], SystemUtils.DecodeBase64((string)row["X_SQL"]));
            }
        }

        private void LoadFavorites()
        {
            // The grid is cleared because this also runs after each deletion.
            gridFavorites.Rows.Clear();
            DataSQL dataSql = new DataSQL();
            foreach (Hashtable row in dataSql.getSQLFavorites())
            {
                gridFavorites.Rows.Add(row["ID"], row["X_NAME"], SystemUtils.DecodeBase64((string)row["X_SQL"]));
            }
        }

        private void gridFavorites_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewRow row = gridFavorites.Rows[e.RowIndex];
            try
            {
                // The hidden Id names the row, and Convert.ToString sends "" for a cleared name.
                // The grid is not reloaded, so the cell keeps the typed text whether or not the
                // write succeeds.
                new DataSQL().updateSQLFavorites(row.Cells[0].Value.ToString(), Convert.ToString(row.Cells[1].Value));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error !");
            }
        }

        private void btnDeleteFavorite_Click(object sender, EventArgs e)
        {
            if (gridFavorites.CurrentRow != null)
            {
                // The Id in cell 0 selects the row to remove, and the tab is then reloaded from
                // the store.
                new DataSQL().deleteDataFavorites(gridFavorites.CurrentRow.Cells[0].Value.ToString());
                LoadFavorites();
            }
        }
    }
}
