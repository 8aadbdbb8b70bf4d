/*
 * A dialog for the saved connections. The grid lists the rows that DataSQL.readData gives, and
 * selecting a row copies its fields into the text boxes and the check box. Add, Update and Delete
 * pass those boxes to DataSQL and then reload the grid. The hidden first column holds each row's
 * Id, which Update and Delete send back to identify the row, and the check box is stored as "Y" or
 * "N". Each change goes through Apply, so an error is shown in a message box and the grid is still
 * refreshed afterwards.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace MDIEditor
{
    /// <summary>
    /// Lists the saved connections and adds, changes and deletes them through DataSQL.
    /// </summary>
    public class FormConnections : Form
    {
        /// <summary>
        /// The column order set in the constructor (Id, Name, Type, URL, User, Password,
        /// Configured) is the index order used by LoadConnections, the selection handler and the
        /// button handlers.
        /// </summary>
        private DataGridView gridConnections = new DataGridView();

        private TextBox txtName = new TextBox();
        private TextBox txtType = new TextBox();
        private TextBox txtUrl = new TextBox();
        private TextBox txtUser = new TextBox();
        private TextBox txtPass = new TextBox();
        private CheckBox chkConfigured = new CheckBox();

        public FormConnections()
        {
            Text = "Connections";
            ClientSize = new Size(700, 400);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;

            gridConnections.Dock = DockStyle.Top;
            gridConnections.Height = 200;
            gridConnections.ReadOnly = true;
            gridConnections.AllowUserToAddRows = false;
            gridConnections.RowHeadersVisible = false;
            gridConnections.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gridConnections.MultiSelect = false;
            foreach (string header in new[] { "Id", "Name", "Type", "URL", "User", "Password", "Configured" })
            {
                gridConnections.Columns.Add(header, header);
            }
            // The Id column is hidden but kept, because Update and Delete read it from cell 0.
            gridConnections.Columns[0].Visible = false;
            gridConnections.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            gridConnections.SelectionChanged += gridConnections_SelectionChanged;
            Controls.Add(gridConnections);

            // Each label and text box pair sits 27 pixels below the previous one, starting at 210.
            // After the five fields, top is 345, and the check box and buttons share that row.
            var top = 210;
            foreach (var field in new[] { Tuple.Create("Name", txtName), Tuple.Create("Type", txtType), Tuple.Create("URL", txtUrl), Tuple.Create("User", txtUser), Tuple.Create("Password", txtPass) })
            {
                Label newLabel = new Label();
                newLabel.Text = field.Item1;
                newLabel.Top = top + 3;
                newLabel.Left = 7;
                newLabel.Width = 80;
                Controls.Add(newLabel);

                field.Item2.Top = top;
                field.Item2.Left = 90;
                field.Item2.Width = 590;
                Controls.Add(field.Item2);
                top = top + 27;
            }
            // This default is overwritten as soon as LoadConnections finds a current row, so it is
            // kept only when the list is empty.
            txtType.Text = "LOCAL";
            txtPass.UseSystemPasswordChar = true;

            chkConfigured.Text = "Configured";
            chkConfigured.Top = top;
            chkConfigured.Left = 90;
            Controls.Add(chkConfigured);

            // The three buttons land at left 250, 390 and 530, to the right of the check box on
            // the same row.
            var left = 250;
            foreach (var action in new[] { Tuple.Create("Add", (EventHandler)btnAdd_Click), Tuple.Create("Update", (EventHandler)btnUpdate_Click), Tuple.Create("Delete", (EventHandler)btnDelete_Click) })
            {
                Button newButton = new Button();
                newButton.Name = "btn" + action.Item1;
                newButton.Text = action.Item1;
                newButton.Top = top;
                newButton.Left = left;
                newButton.Width = 125;
                newButton.Click += action.Item2;
                Controls.Add(newButton);
                left = left + 140;
            }

            // The grid is filled, and the boxes follow its current row, before the form is shown.
            LoadConnections();
        }

        private void LoadConnections()
        {
            // The grid is cleared first, so the reload after every change does not duplicate rows.
            gridConnections.Rows.Clear();
            foreach (Hashtable row in new DataSQL().readData("%"))
            {
                // Each row is a Hashtable keyed by the store's column names, and its values are
                // added in the grid's column order.
                gridConnections.Rows.Add(row["Id"], row["X_CONN_NAME"], row["X_CONN_TYPE"], row["X_URL"], row["X_USER"], row["X_PASS"], row["X_CONFIGURED"]);
            }
            // The handler is called directly so the boxes show whichever row is current after a
            // reload.
            gridConnections_SelectionChanged(gridConnections, EventArgs.Empty);
        }

        private void gridConnections_SelectionChanged(object sender, EventArgs e)
        {
            // With no current row, for example an empty list, the boxes keep whatever they already
            // hold.
            if (gridConnections.CurrentRow != null)
            {
                DataGridViewCellCollection cells = gridConnections.CurrentRow.Cells;
                txtName.Text = Convert.ToString(cells[1].Value);
                txtType.Text = Convert.ToString(cells[2].Value);
                txtUrl.Text = Convert.ToString(cells[3].Value);
                txtUser.Text = Convert.ToString(cells[4].Value);
                txtPass.Text = Convert.ToString(cells[5].Value);
                // Convert.ToString turns a null cell into "", and only the exact value "Y" checks
                // the box.
                chkConfigured.Checked = Convert.ToString(cells[6].Value) == "Y";
            }
        }

        /// <summary>
        /// Runs one change and lists the connections again; a refused change (such as a name that
        /// exists) is shown and changes nothing.
        /// </summary>
        private void Apply(Action<DataSQL> change)
        {
            try
            {
                // A fresh DataSQL is created for each change.
                change(new DataSQL());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error !");
            }
            // The reload runs after a failure too, so the grid always shows what the store now
            // holds.
            LoadConnections();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Add needs no selected row and sends the boxes as they stand, with the check box
            // stored as "Y" or "N".
            Apply(data => data.postData(txtName.Text, txtType.Text, txtUrl.Text, txtUser.Text, txtPass.Text, chkConfigured.Checked ? "Y" : "N"));
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            if (gridConnections.CurrentRow != null)
            {
                // The Id comes from the row that is current at click time, and the new field
                // values come from the boxes.
                string id = gridConnections.CurrentRow.Cells[0].Value.ToString();
                Apply(data => data.updateData(id, txtName.Text, txtType.Text, txtUrl.Text, txtUser.Text, txtPass.Text, chkConfigured.Checked ? "Y" : "N"));
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (gridConnections.CurrentRow != null)
            {
                string id = gridConnections.CurrentRow.Cells[0].Value.ToString();
                // Delete sends only the hidden Id, and the boxes are ignored.
                Apply(data => data.deleteData(id));
            }
        }
    }
}
