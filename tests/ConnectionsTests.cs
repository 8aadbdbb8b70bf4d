/*
 * Drives the connections dialog through its buttons and checks, after each step, that the stored
 * rows read back through DataSQL agree with the dialog's grid, and then that the editor's
 * connection list follows after a refresh. Saved and Listed both render rows as NAME=URL joined by
 * semicolons, so the two can be compared as plain strings. Select moves the grid's current cell to
 * a row by name, and Update and Delete act on that row.
 */
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using MDIEditor;
using Xunit;

namespace Tests
{
    public class ConnectionsTests
    {
        private static FormConnections Open()
        {
            FormConnections dialog = new FormConnections();
            dialog.Show();
            return dialog;
        }

        private static void Fill(FormConnections dialog, string name, string url)
        {
            Ui.Get<TextBox>(dialog, "txtName").Text = name;
            Ui.Get<TextBox>(dialog, "txtUrl").Text = url;
            Ui.Get<TextBox>(dialog, "txtUser").Text = "user";
            Ui.Get<TextBox>(dialog, "txtPass").Text = "pass";
        }

        private static string Saved()
        {
            // readData("%") returns every stored connection, including the TEST one that exists
            // before this test adds any.
            return string.Join(";", new DataSQL().readData("%").Cast<Hashtable>().Select(row => row["X_CONN_NAME"] + "=" + row["X_URL"]));
        }

        private static string Listed(FormConnections dialog)
        {
            // Cells 1 and 3 hold the name and URL, matching the X_CONN_NAME and X_URL columns that
            // Saved reads.
            return string.Join(";", Ui.Get<DataGridView>(dialog, "gridConnections").Rows.Cast<DataGridViewRow>().Select(row => row.Cells[1].Value + "=" + row.Cells[3].Value));
        }

        private static void Select(FormConnections dialog, string name)
        {
            DataGridView grid = Ui.Get<DataGridView>(dialog, "gridConnections");
            // First throws when no row has that name, so a failed add or an unexpected delete
            // stops the test here.
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(row => (string)row.Cells[1].Value == name).Cells[1];
        }

        [Fact]
        public void AddChangeAndDeleteConnectionsAndRefreshTheEditorsList()
        {
            Ui.Fresh();
            FormEditor editor = Ui.StartEditor();
            FormConnections dialog = Open();

            Fill(dialog, "DEV", "http://dev");
            Ui.Press(dialog, "btnAdd");
            Fill(dialog, "PROD", "http://prod");
            Ui.Press(dialog, "btnAdd");
            // TEST is not added here; it is already in the store, and the second test relies on it
            // as an existing name.
            Assert.Equal("DEV=http://dev;PROD=http://prod;TEST=https://fa-XXXX-test-saasfaprod1.fa.ocs.oraclecloud.com", Saved());
            Assert.Equal(Saved(), Listed(dialog));

            Select(dialog, "DEV");
            Ui.Get<TextBox>(dialog, "txtUrl").Text = "http://dev2";
            Ui.Press(dialog, "btnUpdate");
            Assert.StartsWith("DEV=http://dev2;PROD=", Saved());
            Assert.Equal(Saved(), Listed(dialog));

            Select(dialog, "PROD");
            Ui.Press(dialog, "btnDelete");
            Assert.DoesNotContain("PROD", Saved());
            Assert.Equal(Saved(), Listed(dialog));
            dialog.Close();

            // The editor's list is reloaded through its refresh handler: PROD, deleted above, must
            // be gone, and the first entry is the prompt item.
            Ui.Click(editor, "btnRefreshConn_Click");
            ComboBox combo = Ui.Get<ComboBox>(editor, "comboConnections");
            Assert.Equal(new[] { "Select or F8", "DEV", "TEST" }, Enumerable.Range(0, combo.Items.Count).Select(i => combo.GetItemText(combo.Items[i])));
        }

        [Fact]
        public void AnExistingNameIsRefusedWithAMessage()
        {
            Ui.Fresh();
            FormConnections dialog = Open();
            string before = Saved();

            Fill(dialog, "TEST", "http://other");
            // Adding a name that already exists must show exactly one message, carrying the
            // store's UNIQUE error, and must leave both the store and the grid unchanged.
            var messages = Ui.Answer(() => Ui.Press(dialog, "btnAdd"));

            Assert.Contains("UNIQUE", messages.Single());
            Assert.Equal(before, Saved());
            Assert.Equal(before, Listed(dialog));
        }
    }
}
