using System.Collections;
using System.Data;
using System.Linq;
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

            Assert.Empty(Ui.Run(editor, "select * from XLE_ESTABLISHMENT_V"));
            Assert.Equal(5, Result(editor).Rows.Count);
            Assert.Equal("Vision Operations, Inc.", Result(editor).Rows[0]["NAME"]);

            Ui.Get<TextBox>(editor, "txtRownum").Text = "2";
            Ui.Run(editor, "select * from XLE_ESTABLISHMENT_V");
            Assert.Equal(2, Result(editor).Rows.Count);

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
            Ui.Get<RichTextBox>(editor, "txtEditor").Select(sql.Length - 3, 0);
            Ui.Answer(() => Ui.Key(Ui.Get<RichTextBox>(editor, "txtEditor"), Keys.Control | Keys.Enter, '\r'), form =>
            {
                fields = form.Controls.OfType<TextBox>().Select(box => box.Name).ToArray();
                form.Controls.OfType<TextBox>().Single().Text = "4";
                Ui.Press(form, "btnExecute");
            });
            Assert.Equal(new[] { "text_P_10" }, fields);
            Assert.Equal(3, Result(editor).Rows.Count);
            Assert.Equal(sql, editor.EditorText);

            string[] offered = null;
            Ui.Run(editor, "select * from HZ_PARTIES where PARTY_NAME = :NAME and PARTY_ID in (:P_10, :C) and STATUS <> 'a:b' -- :D", form =>
            {
                offered = form.Controls.OfType<TextBox>().Select(box => box.Name + "=" + box.Text).ToArray();
                Ui.Press(form, "btnCancel");
            });
            Assert.Equal(new[] { "text_NAME=", "text_P_10=4", "text_C=" }, offered);
            Assert.Empty(Result(editor).Rows);
        }

        [Fact]
        public void ErrorsEmptyResultsAndAWrongPasswordAreShown()
        {
            FormEditor editor = Ui.ConnectedEditor();

            Ui.Run(editor, "select * from NO_SUCH_TABLE");
            Assert.Contains("no such table: NO_SUCH_TABLE", (string)Result(editor).Rows.Cast<DataRow>().Single()["Result"]);

            Ui.Run(editor, "select * from DUAL where 1 = 0");
            Assert.Equal("No data found!", Result(editor).Rows.Cast<DataRow>().Single()["Result"]);

            new DataSQL().updateData("2", "STUB", "LOCAL", Ui.ServerUrl, "demo", "wrong", "Y");
            ComboBox combo = Ui.Get<ComboBox>(editor, "comboConnections");
            combo.SelectedIndex = 0;
            combo.SelectedIndex = combo.FindStringExact("STUB");
            string message = Ui.Run(editor, "select * from DUAL").Single();
            Assert.StartsWith("One or more errors occurred.", message);
            Assert.Contains("invalid username or password", message);
            Assert.Empty(Result(editor).Rows);
        }
    }
}
