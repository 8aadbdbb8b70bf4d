/*
 * A modal find dialog over a DataGridView. openSearchValue keeps the grid, builds a label, a text
 * box and two buttons, and then blocks in ShowDialog. Each Find Next press walks the grid's cells
 * as one flat sequence, starting just after the current cell and wrapping to the start. The first
 * cell whose text contains the typed value becomes the current cell. Enter presses Find Next and
 * Escape closes the dialog.
 */
using System;
using System.Windows.Forms;

namespace MDIEditor
{
    /// <summary>
    /// Asks for a value and selects the next cell of the result grid that holds it.
    /// </summary>
    public class DataValueFind : Form
    {
        private DataGridView grid;

        private TextBox txtValue;

        public DataValueFind()
        {
            Text = "Find value...";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Width = 420;
            Height = 130;
        }

        /// <summary>
        /// The grid is stored before ShowDialog because the click handler reads it, and this call
        /// does not return until the dialog is closed.
        /// </summary>
        public void openSearchValue(DataGridView grid)
        {
            this.grid = grid;

            Label newLabel = new Label();
            newLabel.Text = "Value:";
            newLabel.Top = 17;
            newLabel.Left = 7;
            newLabel.Width = 60;
            Controls.Add(newLabel);

            txtValue = new TextBox();
            txtValue.Name = "txtValue";
            txtValue.Top = 14;
            txtValue.Left = 70;
            txtValue.Width = 320;
            Controls.Add(txtValue);

            Button findButton = new Button();
            findButton.Name = "btnFindNext";
            findButton.Text = "Find Next";
            findButton.Top = 45;
            findButton.Left = 70;
            findButton.Width = 125;
            findButton.Click += btnFindNext_Click;
            Controls.Add(findButton);

            Button closeButton = new Button();
            closeButton.Name = "btnClose";
            closeButton.Text = "Close";
            closeButton.Top = 45;
            closeButton.Left = 210;
            closeButton.Width = 125;
            // With DialogResult set to Cancel, a click closes the modal dialog without any
            // handler.
            closeButton.DialogResult = DialogResult.Cancel;
            Controls.Add(closeButton);

            AcceptButton = findButton;
            CancelButton = closeButton;
            ShowDialog();
        }

        private void btnFindNext_Click(object sender, EventArgs e)
        {
            int columns = grid.ColumnCount;
            // The total is zero when the grid has no rows or no columns, and returning then keeps
            // the modulo below from dividing by zero.
            int total = grid.RowCount * columns;
            if (txtValue.Text.Length == 0 || total == 0)
            {
                return;
            }

            // The search starts after the current cell, row by row, and wraps round to the first.
            int start = grid.CurrentCell == null ? -1 : grid.CurrentCell.RowIndex * columns + grid.CurrentCell.ColumnIndex;
            for (int step = 1; step <= total; step++)
            {
                // Example with 3 columns and 4 rows (total 12): a current cell at row 1, column 2
                // gives start 5, so the scan visits 6 to 11 and then 0 to 5. The current cell is
                // checked last. With no current cell, start is -1 and the scan begins at cell 0.
                int index = (start + step) % total;
                DataGridViewCell cell = grid.Rows[index / columns].Cells[index % columns];
                // This is a case-insensitive substring match on the cell's text, and null cells
                // are skipped.
                if (cell.Value != null && cell.Value.ToString().IndexOf(txtValue.Text, StringComparison.OrdinalIgnoreCase) > -1)
                {
                    grid.CurrentCell = cell;
                    return;
                }
            }
            // This is reached only when no cell matches, including the current one.
            MessageBox.Show("Value not found!", "Find");
        }
    }
}
