using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MDIEditor;
using Xunit;

namespace Tests
{
    public class RunQueryTests
    {
        private static DataTable Result(FormEditor editor)
        {
            return Ui.Grid(editor).DataSource as DataTable;
        }

        [Fact]
        public void PlayFillsTheGridCappedByTheRowLimitAndRecordsTheHistory()
        {
            FormEditor editor = Ui.ConnectedEditor();

            // No message is expected, and the view's 5 rows come back under the default row limit.
            Assert.Empty(Ui.Run(editor, "select * from XLE_ESTABLISHMENT_V"));
            Assert.Equal(5, Result(editor).Rows.Count);
            Assert.Equal("Vision Operations, Inc.", Result(editor).Rows[0]["NAME"]);

            // A limit of 2 reaches the query, so only 2 of those rows come back.
            Ui.Get<TextBox>(editor, "txtRownum").Text = "2";
            Ui.Run(editor, "select * from XLE_ESTABLISHMENT_V");
            Assert.Equal(2, Result(editor).Rows.Count);

            // The editor's own binding and Execute handlers keep whole placeholders and the row limit.
            editor.EditorText = "select * from DUAL";
            // queryExecute is private, so it is set by reflection; the 'São' literal checks that a
            // non-ASCII value comes back intact.
            typeof(FormEditor).GetField("queryExecute", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(editor, "select ESTABLISHMENT_ID, 'S\u00e3o' as CITY from XLE_ESTABLISHMENT_V where LEGAL_ENTITY_ID = :P_1 or ESTABLISHMENT_ID = :P_10");
            // The text boxes are named text_ plus the placeholder, as the placeholder dialog names
            // them (see text_P_10 below).
            Ui.Call(editor, "textBox_LostFocus", new TextBox { Name = "text_P_1", Text = "612" }, EventArgs.Empty);
            Ui.Call(editor, "textBox_LostFocus", new TextBox { Name = "text_P_10", Text = "300000001" }, EventArgs.Empty);
            Ui.Click(editor, "btnExecute_Click");
            Assert.Equal(new[] { "300000001", "300000004" }, Result(editor).Rows.Cast<DataRow>().Select(row => row["ESTABLISHMENT_ID"]));
            Assert.Equal("S\u00e3o", Result(editor).Rows[0]["CITY"]);

            // Exactly one history row is left: the two runs of the same query share one row, and
            // the Execute handler's run adds none.
            Hashtable history = (Hashtable)new DataSQL().getSQLHistory().Cast<Hashtable>().Single();
            Assert.Equal("STUB", history["X_CONN"]);
            Assert.Equal("select * from XLE_ESTABLISHMENT_V", SystemUtils.DecodeBase64((string)history["X_SQL"]));
        }

        [Fact]
        public void APlaceholderIsAskedBoundAndOfferedAgainAndCancelRunsNothing()
        {
            FormEditor editor = Ui.ConnectedEditor();
            string sql = "select * from XLE_ESTABLISHMENT_V where rownum < :P_10";
            string[] fields = null;

            editor.EditorText = sql;
            // The caret is put inside :P_10 before Ctrl+Enter runs the statement.
            Ui.Get<RichTextBox>(editor, "txtEditor").Select(sql.Length - 3, 0);
            Ui.Answer(() => Ui.Key(Ui.Get<RichTextBox>(editor, "txtEditor"), Keys.Control | Keys.Enter, '\r'), form =>
            {
                fields = form.Controls.OfType<TextBox>().Select(box => box.Name).ToArray();
                form.Controls.OfType<TextBox>().Single().Text = "4";
                Ui.Press(form, "btnExecute");
            });
            Assert.Equal(new[] { "text_P_10" }, fields);
            Assert.Equal(3, Result(editor).Rows.Count);
            // The bound value is not written into the editor; the text keeps its placeholder.
            Assert.Equal(sql, editor.EditorText);

            string[] offered = null;
            Ui.Run(editor, "select * from HZ_PARTIES where PARTY_NAME = :NAME and PARTY_ID in (:P_10, :C) and STATUS <> 'a:b' -- :D", form =>
            {
                offered = form.Controls.OfType<TextBox>().Select(box => box.Name + "=" + box.Text).ToArray();
                Ui.Press(form, "btnCancel");
            });
            // 'a:b' inside a string literal and :D after "--" are not offered, and P_10 comes back
            // filled with the 4 entered before.
            Assert.Equal(new[] { "text_NAME=", "text_P_10=4", "text_C=" }, offered);
            // Cancel runs nothing, so the result is left empty.
            Assert.Empty(Result(editor).Rows);

            // A placeholder that begins another's name is bound whole.
            Ui.Run(editor, "select * from XLE_ESTABLISHMENT_V where LEGAL_ENTITY_ID = :P_1 or ESTABLISHMENT_ID = :P_10", form =>
            {
                Ui.Find(form, "text_P_1").Text = "612";
                Ui.Find(form, "text_P_10").Text = "300000001";
                Ui.Press(form, "btnExecute");
            });
            Assert.Equal(2, Result(editor).Rows.Count);

            // Closed by its close box, the dialog runs nothing, not the query before.
            Ui.Run(editor, "select * from HZ_PARTIES where PARTY_NAME = :NAME");
            Assert.Empty(Result(editor).Rows);
        }

        [Fact]
        public void ErrorsEmptyResultsAndAWrongPasswordAreShown()
        {
            FormEditor editor = Ui.ConnectedEditor();

            Ui.Run(editor, "select * from NO_SUCH_TABLE");
            Assert.Contains("no such table: NO_SUCH_TABLE", (string)Result(editor).Rows.Cast<DataRow>().Single()["Result"]);

            Ui.Run(editor, "select * from DUAL where 1 = 0");
            // A query with no rows shows one row reading "No data found!" rather than an empty
            // grid.
            Assert.Equal("No data found!", Result(editor).Rows.Cast<DataRow>().Single()["Result"]);

            TextBox rownum = Ui.Get<TextBox>(editor, "txtRownum");
            rownum.Text = "";
            // An empty row limit gives exactly one message and leaves the box enabled; the limit
            // is then set back to 100 for the rest of the test.
            Assert.Single(Ui.Run(editor, "select * from DUAL"));
            Assert.True(rownum.Enabled);
            rownum.Text = "100";

            // The STUB connection's password is changed to "wrong" in the store.
            new DataSQL().updateData("2", "STUB", "LOCAL", Ui.ServerUrl, "demo", "wrong", "Y");
            ComboBox combo = Ui.Get<ComboBox>(editor, "comboConnections");
            // Selecting index 0 first makes the reselection of STUB a real change, since setting
            // SelectedIndex to its current value raises no event.
            combo.SelectedIndex = 0;
            combo.SelectedIndex = combo.FindStringExact("STUB");
            string message = Ui.Run(editor, "select * from DUAL").Single();
            Assert.StartsWith("One or more errors occurred.", message);
            Assert.Contains("invalid username or password", message);
            Assert.Empty(Result(editor).Rows);
        }
    }
}
