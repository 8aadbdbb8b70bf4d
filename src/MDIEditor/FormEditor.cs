/*
 * An editor window for SQL text that runs the text through a selected connection and shows the
 * reply in a grid. The constructor loads a Document into the editor and fills autocomplete with
 * table and view names. FormEditor_Shown fills the connection combo, and choosing an entry loads
 * conexao, which every run reads. executeSQL picks the selection or the whole text and records it
 * in the history. It binds parameters through FormParamBind and the static completeQuery, wraps
 * the query in a row limit, and sends it as three Base64 pieces through DataQuery. It then binds
 * the CSV reply to gridResult. Saving updates _document.Text, and HasChanges and the title's star
 * are both worked out from that field.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using FastColoredTextBoxNS;
using System.Data;
using System.Net.Http;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.IO.Compression;
using System.Collections;

using System.Linq;
using System.Threading.Tasks;
using MDIEditor.SQLUtils;
using System.Security.Cryptography;

namespace MDIEditor
{
    public partial class FormEditor : Form
    {
        /// <summary>
        /// Autocomplete popup attached to txtEditor. The constructor fills it once with the names
        /// returned by SystemUtils.fndTables and fndViews, so tables created later do not appear in
        /// it.
        /// </summary>
        private AutocompleteMenu popupMenu;

        /// <summary>
        /// Only FormEditor_FormClosing sets this. It is set to true on the paths that let the form
        /// dispose itself, and while it is false the handler asks whether to save.
        /// </summary>
        private bool isClosed = false;

        /// <summary>
        /// btnPlay_Click sets this to 1 when a run starts, and only that method changes it. After
        /// the first run, each click passes through both of its branches.
        /// </summary>
        int workStatus = 0;

        /// <summary>
        /// executeSQL sets this directly when the query has no parameters, and reads it after
        /// FormParamBind.callForm when it has some. Because it is static, every editor window
        /// shares the same value.
        /// </summary>
        public static string completeQuery = string.Empty;

        /// <summary>
        /// Marker style that txtEditor_SelectionChangedDelayed applies to the other occurrences of
        /// the word at the caret.
        /// </summary>
        private MarkerStyle SameWordsStyle = new MarkerStyle();
        /// <summary>
        /// Set by Ctrl+O and by Save As. Save As reads it only to prefill "Untitled" while it is
        /// still empty.
        /// </summary>
        string mCurrentFile = string.Empty;
        /// <summary>
        /// Every text change sets this to false. Opening a file through btnOpen resets it to true
        /// on the new window. Save does not change it.
        /// </summary>
        private bool mIsSaved = true;

        /// <summary>
        /// Holds the file path and the last saved text. HasChanges compares the editor against this
        /// text, and Save and Save As update it.
        /// </summary>
        private readonly Document _document;

        /// <summary>
        /// Set by comboConnections_SelectedIndexChanged, and null while the placeholder row is
        /// selected. Runs send its name, user, password and URL, so it must be set before
        /// executeSQL or btnExecute_Click runs.
        /// </summary>
        private  MDIEditor.models.Conexao conexao;

        /// <summary>
        /// The text executeSQL chose to run, either the selection or the whole editor.
        /// btnExecute_Click runs it again, and textBox_LostFocus substitutes parameter values into
        /// it.
        /// </summary>
        string queryExecute = string.Empty;

        /// <summary>
        /// Column index of the header last right-clicked. The "Copy Header text" menu item reads
        /// it.
        /// </summary>
        int colHeaderClicked = 0;

        private delegate void SetGridResultCallback(DataTable dataTable);

        /// <summary>
        /// Throws when document is null. InitializeComponent has to run first, because
        /// InitializeGui and RefreshGui write to controls that it creates.
        /// </summary>
        public FormEditor(Document document)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }
          
            _document = document;
            InitializeComponent();
            // Setting the editor text here fires the designer-wired txtEditor_TextChanged, which
            // enables btnSave and clears mIsSaved. The last step of this constructor disables
            // btnSave again.
            InitializeGui();
            RefreshGui();
            toolTipHelper.SetToolTip(btnPlay, "Execute SQL...");
            toolTipHelper.SetToolTip(btnExport, "Export result data to EXCEL...");
            toolTipHelper.SetToolTip(btnHistory, "SQL executing history...");
            toolTipHelper.SetToolTip(btnFindCol, "Find column by name...");
            toolTipHelper.SetToolTip(btnFindData, "Find value in data result...");
            toolTipHelper.SetToolTip(btnOpen, "Open file...");
            toolTipHelper.SetToolTip(btnSave, "Save file...");
            toolTipHelper.SetToolTip(btnSaveAs, "Save file as...");
            toolTipHelper.SetToolTip(columnSearch, "Find column by name...");
            // Control.CheckForIllegalCrossThreadCalls is static, so this turns off the
            // cross-thread access check for every control in the process, not only for this form.
            CheckForIllegalCrossThreadCalls = false;

            // These Base64 images replace the icons that the designer assigned.
            btnPlay.Image = SystemUtils.Base64ToImage(DataHelpers.btnPlay);

            btnExport.Image = SystemUtils.Base64ToImage(DataHelpers.btnExport);
            btnHistory.Image = SystemUtils.Base64ToImage(DataHelpers.btnHistory);
            // Play, Export, History and both search boxes start disabled. Play is enabled when
            // FormEditor_Shown finds at least one connection, or when a connection is selected.
            btnPlay.Enabled = false;
            btnExport.Enabled = false;
            btnHistory.Enabled = false;
            columnSearch.Enabled = false;
            dataSearch.Enabled= false;
            txtRownum.Enabled= true;

            popupMenu = new AutocompleteMenu(txtEditor);
            // Word characters, dots, colons and comparison signs all count as part of the fragment
            // being completed, so text such as "schema.tab" or ":P_" is matched as a whole.
            popupMenu.SearchPattern = @"[\w\.:=!<>]";
            popupMenu.AllowTabKey = true;
            string[] tables = SystemUtils.fndTables();
            string[] views = SystemUtils.fndViews();
            List<AutocompleteItem> items = new List<AutocompleteItem>();

            foreach (string word in tables)
                items.Add(new AutocompleteItem(word));
            foreach (string word in views)
                items.Add(new AutocompleteItem(word));
            popupMenu.Items.SetAutocompleteItems(items);
            popupMenu.Items.MaximumSize = new System.Drawing.Size(400, 200);
            popupMenu.Items.Width = 400;

            // Bold column headers. The two paint handlers add the striped rows and the row
            // numbers.
            gridResult.ColumnHeadersDefaultCellStyle.Font = new Font(Control.DefaultFont, FontStyle.Bold);
            gridResult.RowPrePaint += GridResult_RowPrePaint;
            gridResult.RowPostPaint += GridResult_RowPostPaint;
            // This handler is added on top of the designer's txtEditor_TextChanged, so each edit
            // both marks the text unsaved and refreshes the title's star.
            txtEditor.TextChanged += TbxEditor_TextChanged;

            btnSave.Enabled = false;
        }

        /// <summary>
        /// Copies the document text into the editor. Because _document.Text is the same string,
        /// HasChanges is false right after construction.
        /// </summary>
        private void InitializeGui()
        {
            
            txtEditor.Text = _document.Text;
                    
        }

        /// <summary>
        /// Always returns the point (1, 1).
        /// </summary>
        private Point GetPos()
        {
            
            return new Point(1, 1);
        }

        /// <summary>
        /// Builds the window title from the file name, or "New SQL Query" when there is no path,
        /// and appends "*" while HasChanges is true. For example, an edited "report.sql" shows as
        /// "report.sql*". btnExport_Click strips the star again to build its default file name.
        /// </summary>
        private void RefreshGui()
        {
            if (_document.FilePath != null)
            {
                this.Text = System.IO.Path.GetFileName(_document.FilePath);
            }
            else
            {
                this.Text = "New SQL Query";
            }

            if (HasChanges)
            {
                this.Text += "*";
            }

        }

        /// <summary>
        /// Each successful branch ends by setting _document.Text to what was written, which makes
        /// HasChanges false and makes RefreshGui drop the star. If the user cancels the dialog,
        /// _document is left unchanged.
        /// </summary>
        public void Save()
        {
            if (_document.FilePath == null)
            {
                using (SaveFileDialog save = new SaveFileDialog())
                {
                    save.Title = "Save file";
                    // With AddExtension set, a name typed without an extension gets the extension
                    // of the chosen filter.
                    save.Filter = "Text file|*.sql|All files|*.*";
                    save.FilterIndex = 1;
                    save.AddExtension = true;
                    if (save.ShowDialog(this) == DialogResult.OK)
                    {
                        File.WriteAllText(save.FileName, EditorText);
                        _document.FilePath = save.FileName;
                        _document.Text = EditorText;
                        RefreshGui();
                        btnSave.Enabled = false;
                    }
                }
            }
            else
            {
                File.WriteAllText(_document.FilePath, EditorText);
                _document.Text = EditorText;
                RefreshGui();
                btnSave.Enabled = false;
            }
        }

        /// <summary>
        /// Asks the user whenever mIsSaved is false or isClosed is false. Because isClosed is only
        /// set to true further down in this handler, the first close always asks. Cancel keeps the
        /// form open through e.Cancel.
        /// </summary>
        private void FormEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!mIsSaved || !isClosed)
            {
                string msg = "Save as file ?";
                if (_document.FilePath != null)
                {
                    msg = "Save file " + System.IO.Path.GetFileName(_document.FilePath) + "?";

                }
                // Yes saves and closes only if the save went through, No closes without saving,
                // and Cancel aborts the close.
                DialogResult dlgRes = MessageBox.Show(msg, "Warning", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (dlgRes == DialogResult.Cancel)
                {
                    isClosed = false;
                    e.Cancel = true;
                    return;
                }
                else if (dlgRes == DialogResult.Yes)
                {
                    Save();
                    // A cancelled save dialog leaves the text unsaved, so the form stays open.
                    if (HasChanges)
                    {
                        isClosed = false;
                        e.Cancel = true;
                        return;
                    }
                    isClosed = true;
                    this.Dispose();
                    this.Close();
                    return;
                }
                else if (dlgRes == DialogResult.No)
                {

                    // No discards the edits. The form marks itself closed and disposes without
                    // writing anything.
                    isClosed = true;
                    this.Dispose();
                    this.Close();
                    return;
                }
            }
            else
            {
                isClosed = true;
                this.Dispose();
                this.Close();
            }
        }

        /// <summary>
        /// Keeps the star in the title in step with HasChanges after every edit.
        /// </summary>
        private void TbxEditor_TextChanged(object sender, System.EventArgs e)
        {
            
            RefreshGui();
        }

        /// <summary>
        /// Save, HasChanges and both saving buttons read this property. Setting it raises the
        /// editor's TextChanged handlers.
        /// </summary>
        public string EditorText
        {
            get
            {
                return (txtEditor.Text);
            }
            set
            {
                txtEditor.Text = value;
            }
        }

        /// <summary>
        /// The comparison is on text content, not on edit history. If a file saved as "select 1"
        /// gets an extra space, this is true, and deleting the space again makes it false. A new,
        /// empty document counts as unchanged.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                // New document, not altered
                if (_document.FilePath == null && string.IsNullOrEmpty(EditorText))
                {
                    return false;
                }
                return (EditorText != _document.Text);
            }
        }

        public Document Document
        {
            get
            {
                return _document;
            }
        }

        /// <summary>
        /// When Program.dataLogin differs from today's date in "yyyy-MM-dd" format, FormLogin is
        /// shown modally before anything else runs. The grid is then cleared with an empty
        /// DataTable.
        /// </summary>
        private void btnPlay_Click(object sender, EventArgs e)
        {
            string currentDate = System.DateTime.Now.ToString("yyyy-MM-dd");

            if (Program.dataLogin != currentDate)
            {
                FormLogin formLogin = new FormLogin();

                formLogin.ShowDialog();
                
            }
            gridResult.DataSource = new DataTable();
            // Puts the controls back into their idle state and sets workStatus to 0, so the block
            // that follows always runs too.
            if (workStatus == 1)
            {
                btnPlay.Image = SystemUtils.Base64ToImage(DataHelpers.btnStop);
                btnPlay.Enabled = true;
                btnExport.Enabled = false;
                columnSearch.Enabled = true;
                dataSearch.Enabled = true;
                txtRownum.Enabled = true;
                workStatus = 0;
                comboConnections.Enabled = true;

            }
            // Locks the connection combo, the row limit and the search boxes, and clears both
            // search texts, for the duration of the run.
            if (workStatus == 0)
            {
                workStatus = 1;
                comboConnections.Enabled = false;
                columnSearch.Enabled = false;
                dataSearch.Enabled = false;
                txtRownum.Enabled = false;
                columnSearch.Text = string.Empty;
                dataSearch.Text= string.Empty;
                // executeSQL blocks the UI thread until the reply arrives. After it returns,
                // Escape is sent three times to whichever window has focus.
                executeSQL();
                SendKeys.Send("{ESC}");
                SendKeys.Send("{ESC}");
                SendKeys.Send("{ESC}");

            }

        }

        /// <summary>
        /// Clears every style, switches the language, and re-highlights a range covering the whole
        /// text. It runs when the form is shown and again after every text change.
        /// </summary>
        public void ChangeSyntax(Language language)
        {
                      
            txtEditor.Range.ClearStyle(StyleIndex.All);
            txtEditor.Language = language;
            Range range = new Range(txtEditor);
            range.SelectAll();
            TextChangedEventArgs args = new TextChangedEventArgs(range);
            txtEditor.OnSyntaxHighlight(args);
        }

        /// <summary>
        /// A selection that contains anything other than whitespace takes precedence, and only that
        /// part is run. Otherwise the whole editor text is used.
        /// </summary>
        private void executeSQL()
        {
            string t = txtEditor.SelectedText;
            if (t.Trim().Length > 0)
            {
                queryExecute = t;
            }
            else
            {
                queryExecute = txtEditor.Text;

            }
            string query = queryExecute;


            DataSQL dataSql = new DataSQL();

            // The query is recorded in the history under conexao.ConnName before parameters are
            // bound, so the history keeps the :name placeholders.
            string sqlHistoryEncoded = SystemUtils.ToBase64(query);

            dataSql.postDataHistory(conexao.ConnName, sqlHistoryEncoded);

            // The names returned by splitParam decide whether FormParamBind has to collect values
            // first. If the list is empty, the query text is used as it is.
            string[] pcols = SystemUtils.splitParam(query);

            DataQuery dataQuery;

            if (pcols.Length > 0)
            {
                FormParamBind frm = new FormParamBind();
                t = txtEditor.SelectedText;
                string sqlToBind = "";
                if (t.Trim().Length > 0)
                {
                    sqlToBind = t;
                }
                else
                {
                    sqlToBind = txtEditor.Text; 
                }
                frm.callForm(pcols, sqlToBind);
                txtRownum.Enabled = true;
                // After the bind form returns, the text that actually runs is whatever
                // completeQuery then holds.
                query = completeQuery;

            }
            else
            {
                completeQuery = query;
            }


            // When the text to run is empty or only whitespace, nothing is sent, and the method
            // goes straight to re-enabling the combo and restoring the Play icon.
            if (completeQuery.Trim().Length > 0)
            {
                // Tabs become spaces. The char overload and the string overload do the same
                // replacement.
                query = query.Replace('\t', ' ');
                query = query.Replace("\t", " ");


                btnPlay.Image = SystemUtils.Base64ToImage(DataHelpers.btnStop);

                try
                {
                // The row limit wraps the query as a subquery filtered on ROWNUM. With the default
                // "100" in txtRownum the text ends in "ROWNUM < 101", so at most 100 rows come
                // back. A non-integer row limit makes int.Parse throw here, and the catch below
                // shows the error.
                string sqlText = "SELECT * FROM ( \n" + query + "\n ) WHERE ROWNUM < " + (int.Parse(txtRownum.Text) + 1).ToString() + "    " ;

                // The chunk length passed in is a third of the wrapped text, for example 33 for a
                // text of 100 characters. Only the first three pieces are encoded and sent.
                var sqlPieces = SystemUtils.newSplit(sqlText, sqlText.Length / 3);

                var sqlPiece1 = sqlPieces[0];
                var sqlPiece2 = sqlPieces[1];
                var sqlPiece3 = sqlPieces[2];

                string sqlencoded1 = SystemUtils.ToBase64(sqlPiece1);
                string sqlencoded2 = SystemUtils.ToBase64(sqlPiece2);
                string sqlencoded3 = SystemUtils.ToBase64(sqlPiece3);

                dataQuery = new DataQuery();

                    // callRunReport runs on a pool thread, and .Result waits for it, so the window
                    // does not respond during the call. The reply holds either the error marker or
                    // CSV text.
                    string retString = Task.Run(() => dataQuery.callRunReport(conexao.ConnUser, conexao.ConnPass, conexao.ConnUrl, sqlencoded1, sqlencoded2, sqlencoded3)).Result;
                    if (retString.Contains("ERRO_ERRO_ERRO"))
                    {
                        DataTable table = new DataTable();
                        table.Columns.Add("Result");
                        DataRow row = table.NewRow();
                        row[0] = retString.Replace("ERRO_ERRO_ERRO", "");
                        table.Rows.Add(row);

                                                       
                        gridResult.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
                        gridResult.DataSource = table;
                        gridResult.Columns[0].Width = 600;
                        columnSearch.Enabled = false;
                        dataSearch.Enabled = false;
                        txtRownum.Enabled = false;


                    }
                    else
                    {

                        // Turns the CSV reply into a DataTable. An empty result is handled by the
                        // no-rows branch below.
                        DataTable dt = SystemUtils.ConvertCSVtoDataTable(false, retString);

                        if (dt.Rows.Count > 0)
                        {

                            // The binding is marshalled through Invoke. The other grid calls in
                            // this method run directly on the current thread.
                            gridResult.Invoke(new MethodInvoker(delegate {

                                gridResult.DataSource = dt;


                            }));

                            // With real rows, Export and both searches are enabled again.
                            btnExport.Enabled = true;
                            columnSearch.Enabled = true;
                            dataSearch.Enabled = true;
                            txtRownum.Enabled = true;

                            gridResult.ScrollBars = ScrollBars.Both;
                            gridResult.AutoSize = true;

                            gridResult.AutoResizeColumns();

                            
                            gridResult.ScrollBars = ScrollBars.Both;


                            gridResult.Refresh();
                            gridResult.PerformLayout();
                            this.PerformLayout();
                        }
                        else
                        {
                            // No rows produce a single "No data found!" cell, laid out like the
                            // error reply.
                            dt = new DataTable();
                            dt.Columns.Add("Result");
                            DataRow row = dt.NewRow();
                            row[0] = "No data found!";
                            dt.Rows.Add(row);
                            gridResult.DataSource = dt;
                            gridResult.Columns[0].Width = 600;
                            columnSearch.Enabled = false;
                            dataSearch.Enabled = false;
                            txtRownum.Enabled = false;


                        }

                        gridResult.PerformLayout();
                    }

                }
                catch (Exception ex)
                {
                    // Every failure in the run ends here, including the call to the server and the
                    // CSV conversion. It is logged through printLog and shown in a message box.
                    // The finally block unlocks the row-limit box in every case.
                    string msg = ex.Message;
                    SystemUtils.printLog("Editor Exception " + ex.Message);
                    MessageBox.Show(msg, "Error !");

                }
                finally
                {
                    txtRownum.Enabled = true;
                }

            }
            // These two steps run whether or not a query was sent.
            comboConnections.Enabled = true;

            btnPlay.Image = SystemUtils.Base64ToImage(DataHelpers.btnPlay);
        }

        /// <summary>
        /// On each key release, every cell background is cleared, then each cell whose text
        /// contains the trimmed search text is painted yellow. The match is case-sensitive: "AB"
        /// matches "XABY" but not "xaby". Because the grid scrolls to each match in turn, the view
        /// ends on the last match. Any exception is swallowed.
        /// </summary>
        private void dataSearch_KeyUp(object sender, KeyEventArgs e)
        {
            int row = -1;
            try
            {
                foreach (DataGridViewRow dr in gridResult.Rows) // Set old colors (Search again)
                {
                    for (var i = 0; i < dr.Cells.Count; i++)
                    {
                        row = dr.Index;

                        gridResult.Rows[row].Cells[i].Style.BackColor = Color.Empty;
                    }
                }
                string txt = dataSearch.Text.Trim();

                if (txt.Length > 0)
                {
                    foreach (DataGridViewRow dr in gridResult.Rows)
                    {
                        for (var i = 0; i < dr.Cells.Count; i++)
                        {
                            var cellValue = dr.Cells[i].Value;
                            var cellValueStr = (cellValue == null) ? null : cellValue.ToString();

                            row = dr.Index;

                            if (cellValueStr != null && cellValueStr.Length > 0 && cellValueStr.IndexOf(txt) > -1)
                            {

                                gridResult.Rows[row].Cells[i].Style.BackColor = Color.Yellow;
                                gridResult.FirstDisplayedScrollingRowIndex = row;
                                gridResult.FirstDisplayedScrollingColumnIndex = i;

                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Column headers are matched case-insensitively because both sides are upper-cased. A
        /// single character only clears the previous highlight, since at least two are required.
        /// For example, "id" highlights "CUST_ID". The grid scrolls to the top row and to the last
        /// matching column.
        /// </summary>
        private void columnSearch_KeyUp(object sender, KeyEventArgs e)
        {

            try
            {
                for (int cellx = 0; cellx < gridResult.ColumnCount; cellx++)
                {

                    gridResult.Columns[cellx].HeaderCell.Style.BackColor = Color.Empty;

                }
                string name = columnSearch.Text.Trim().ToUpper();

                if (name.Length > 1)
                {
                    for (int cellx = 0; cellx < gridResult.ColumnCount; cellx++)
                    {
                        string cname = gridResult.Columns[cellx].HeaderText;

                        // Header visual styles have to be off for a header's BackColor to be
                        // painted.
                        gridResult.EnableHeadersVisualStyles = false;

                        if (cname.ToUpper().IndexOf(name) > -1)
                        {
                            gridResult.EnableHeadersVisualStyles = false;


                            gridResult.Columns[cellx].HeaderCell.Style.BackColor = Color.Yellow;
                            gridResult.FirstDisplayedScrollingRowIndex = 0;
                            gridResult.FirstDisplayedScrollingColumnIndex = cellx;

                        }

                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void FormEditor_Shown(object sender, EventArgs e)
        {
            btnPlay.Enabled = false;
            btnExport.Enabled = false;




            // Both columns are untyped, so each Id is stored as a string.
            DataTable table = new DataTable();
            table.Columns.Add(new DataColumn("Id"));
            table.Columns.Add(new DataColumn("Connection"));

            DataSQL dataSql = new DataSQL();

            ArrayList connections = dataSql.readData("%");


            // The placeholder row with an empty Id is index 0, which
            // comboConnections_SelectedIndexChanged treats as "no connection".
            DataRow dRow = table.NewRow();
                dRow["Id"] = "";
                dRow["Connection"] = "Select or F8";
                table.Rows.Add(dRow);

            // readData returns Hashtables with "Id" and "X_CONN_NAME" keys. Play is enabled as
            // soon as at least one entry exists.
            foreach (Hashtable arr in connections)
            {

               
               

                DataRow thisRow = table.NewRow();

                thisRow["Id"] = arr["Id"];
                thisRow["Connection"] = arr["X_CONN_NAME"];
                table.Rows.Add(thisRow);

                btnPlay.Enabled = true;
               
            }

            // DisplayMember and ValueMember are set before DataSource, so the combo binds to the
            // named columns directly.
            comboConnections.DisplayMember = "Connection";
            comboConnections.ValueMember = "Id";
            comboConnections.DataSource = table;
            comboConnections.Enabled = true;


            gridResult.DoubleBuffered(true);
            gridResult.EnableHeadersVisualStyles = false;
            gridResult.ColumnHeadersDefaultCellStyle.BackColor = Color.Silver;

            // Applies SQL highlighting to the loaded text and puts the focus on the connection
            // combo.
            ChangeSyntax(Language.SQL);
            comboConnections.Focus();
            
        }

        private void comboConnections_SelectedIndexChanged(object sender, EventArgs e)
        {
                      


        try
        {
            int selectedIndex = comboConnections.SelectedIndex;
            // Ids pass through a string DataColumn, so SelectedValue is a string and is parsed
            // back to int here. An exception from the lookup is written to the console, and
            // clears conexao and disables Play as the placeholder does.
            string selectedId = (string)comboConnections.SelectedValue;
            // Only a real entry loads conexao and enables History. The placeholder only disables
            // Play, so History stays enabled once it has been enabled.
            if (selectedIndex > 0)
                        {
                DataSQL dataSql = new DataSQL();

                conexao = (MDIEditor.models.Conexao)dataSql.getConexao(int.Parse(selectedId));
                btnPlay.Enabled = true;
                btnHistory.Enabled = true;
            }
            else
            {
                btnPlay.Enabled = false;
                conexao = null;
            }
        }
            catch (Exception exg)
            {
                Console.WriteLine(exg.Message);
                btnPlay.Enabled = false;
                conexao = null;
            }

        }

        private void TextArea_KeyUp(object sender, KeyEventArgs e)
        {
            
        }

        /// <summary>
        /// The default file name is the window title without its star, so "report.sql*" suggests
        /// "report.sql.csv". The grid is copied to a DataTable, written as CSV, and then opened
        /// with its associated program. The single-row "Result" tables count as rows here too.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {


            if (gridResult.Rows.Count > 0)
            {
                try
                {
                    SaveFileDialog sfd = new SaveFileDialog();
                    sfd.Filter = "CSV Data (*.CSV)|*.csv";
                    sfd.FileName = this.Text.Replace("*","") + ".csv";
                    sfd.FilterIndex = 1;

                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        btnExport.Enabled = false;

                        btnExport.Enabled = false;
                        ExportHelper.ToCSV(ExportHelper.DataGridView_To_Datatable(gridResult), sfd.FileName);


                        btnExport.Enabled = true;
                            MessageBox.Show("Data is exported in " + sfd.FileName);
                        btnExport.Enabled = true;

                        Process.Start(sfd.FileName);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            else
            {
                MessageBox.Show("No Record To Export !!!", "Info");
            }
        }

        /// <summary>
        /// Only the selection is replaced when there is one. Otherwise the whole text is formatted
        /// and replaced.
        /// </summary>
        private void formatSQLToolStripMenuItem_Click(object sender, EventArgs e)
        {

            string t = txtEditor.SelectedText;
            if (t.Trim().Length > 0)
            {
                BasicSQLFormatter.SQLFormatter f = new BasicSQLFormatter.SQLFormatter(t);
                string res = f.Format();
                txtEditor.SelectedText = res;
            }
            else
            {
                BasicSQLFormatter.SQLFormatter f = new BasicSQLFormatter.SQLFormatter(txtEditor.Text);
                string res = f.Format();
                txtEditor.Text = res;


            }



        }

        /// <summary>
        /// A left press on any cell starts a copy drag of its column's header text, cleaned by
        /// RemoveSpecialCharacters. DoDragDrop does not return until the drag ends. A press on the
        /// row header gives column index -1, and the resulting exception is swallowed.
        /// </summary>
        private void gridResult_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
               
                    try
                    {
                        gridResult.DoDragDrop(SystemUtils.RemoveSpecialCharacters(gridResult.Columns[e.ColumnIndex].HeaderText), DragDropEffects.Copy);
                        
                    }catch (Exception)
                {
                }


            }


        }

        /// <summary>
        /// Only string data is accepted, and only as a copy.
        /// </summary>
        private void gridResult_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(string)))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;

            }



          
        }

        private void gridResult_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(string)))
            {
                // e.X and e.Y are screen coordinates, so they are mapped into the editor's client
                // space before the bounds check.
                Point point = txtEditor.PointToClient(new Point(e.X, e.Y));
                // A drop over the editor puts the dragged string in at the drop point, and the rest
                // of the text stays.
                if (txtEditor.ClientRectangle.Contains(point))
                {
                    txtEditor.SelectionStart = txtEditor.PointToPosition(point);
                    txtEditor.SelectedText = SystemUtils.RemoveSpecialCharacters((string)e.Data.GetData(typeof(string)));
                }

            }

        }

        /// <summary>
        /// Ctrl+Enter runs through btnPlay_Click only when a connection is loaded. Otherwise it
        /// opens the combo. F8 opens the combo, and Ctrl+S saves.
        /// </summary>
        private void txtEditor_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyData == (Keys.Control | Keys.Enter))
            {
                if (conexao != null)
                {
                    btnPlay_Click(sender, e);
                }
                else
                {
                    MessageBox.Show("Select Connection!");
                    comboConnections.Focus();
                    comboConnections.DroppedDown = true;
                }
            }

            if (e.KeyData == (Keys.F8))
            {
                comboConnections.Focus();
                comboConnections.DroppedDown = true;
            }

            if (e.KeyData == (Keys.Control | Keys.S))
            {
                Save();
            }

            // Ctrl+O opens the file in a new MDI child of Program.formMain. mCurrentFile is set on
            // this window, not on the new one.
            if (e.KeyData == (Keys.Control | Keys.O))
            {
                
                using (OpenFileDialog open = new OpenFileDialog())
                {
                    open.Title = "Open file";
                    open.Filter = "Text files|*.sql|All files|*.*";
                    open.FilterIndex = 1;

                    if (open.ShowDialog(this) == DialogResult.OK)
                    {
                        Document document = new Document();
                        document.FilePath = open.FileName;
                        document.Text = File.ReadAllText(open.FileName);
                        mCurrentFile = open.FileName;
                        FormEditor frmArquivo = new FormEditor(document) { MdiParent = Program.formMain };
                        frmArquivo.Show();                        
                    }
                }

            }

        }

        /// <summary>
        /// Sends queryExecute again as it stands, without history, parameter binding or control
        /// locking, using the same row-limit wrap and three-piece encoding as executeSQL.
        /// </summary>
        private void btnExecute_Click(object sender, EventArgs e)
        {
            string query = queryExecute;
            query = query.Replace('\t', ' ');
            query = query.Replace("\t", " ");


            btnPlay.Image = SystemUtils.Base64ToImage(DataHelpers.btnStop);

            try
                {
            // The trailing spaces pad the text, as in executeSQL, so what newSplit leaves past the
            // three pieces is only spaces.
            string sqlText = "SELECT * FROM ( \n" + query + "\n ) WHERE ROWNUM < " + (int.Parse(txtRownum.Text) + 1).ToString() + "    ";

           
            var sqlPieces = SystemUtils.newSplit(sqlText, sqlText.Length / 3);

            var sqlPiece1 = sqlPieces[0];
            var sqlPiece2 = sqlPieces[1];
            var sqlPiece3 = sqlPieces[2];

            // UTF-8 Base64, as in executeSQL, so accented text survives into the pieces.
            var sqlencoded1 = SystemUtils.ToBase64(sqlPiece1);
            var sqlencoded2 = SystemUtils.ToBase64(sqlPiece2);
            var sqlencoded3 = SystemUtils.ToBase64(sqlPiece3);

            DataQuery dataQuery = new DataQuery();

                string retString = Task.Run(() => dataQuery.callRunReport(conexao.ConnUser, conexao.ConnPass, conexao.ConnUrl, sqlencoded1, sqlencoded2, sqlencoded3)).Result;

                if (retString.Contains("ERRO_ERRO_ERRO"))
                {
                    DataTable table = new DataTable();
                    table.Columns.Add("Result");
                    DataRow row = table.NewRow();
                    row[0] = retString.Replace("ERRO_ERRO_ERRO","");

                    table.Rows.Add(row);
                    gridResult.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
                    gridResult.DataSource = table;
                    gridResult.Columns[0].Width = 600;
                }
                else
                {

                    // The table is bound even when it has no rows. Users may then resize and
                    // reorder its columns.
                    DataTable table = SystemUtils.ConvertCSVtoDataTable(false, retString);

                    gridResult.DataSource = table;
                    gridResult.AllowUserToResizeColumns = true;
                    gridResult.AllowUserToOrderColumns = true;
                    gridResult.AutoResizeColumns();
                    gridResult.PerformLayout();
                }


            }
            catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error !");
                }
            comboConnections.Enabled = true;
            btnPlay.Image = SystemUtils.Base64ToImage(DataHelpers.btnPlay);
        }

        /// <summary>
        /// For a box named "text_X", this replaces ":X" in queryExecute. Text that int.Parse
        /// accepts goes in as it is, for example 42. Anything else is quoted with its single quotes
        /// doubled, so "it's" becomes 'it''s' and "3.5" becomes '3.5'. An empty box leaves the
        /// query unchanged.
        /// </summary>
        private void textBox_LostFocus(object sender, EventArgs e)
        {

            TextBox tb = sender as TextBox;
            if (tb.Text.Trim().Length > 0)
            {
                try
                {
                    int n = int.Parse(tb.Text);
                    queryExecute = SystemUtils.replaceParam(queryExecute, ":" + tb.Name.Replace("text_", ""), tb.Text);
                }
                catch (Exception)
                {

                    queryExecute = SystemUtils.replaceParam(queryExecute, ":" + tb.Name.Replace("text_", ""), "'" + tb.Text.Replace("'", "''") + "'");
                }
            }
        }

        /// <summary>
        /// Hides the row headers so the copy holds only cell data, selects everything, and puts the
        /// grid's clipboard content on the clipboard. The headers stay hidden afterwards.
        /// </summary>
        private void copyAlltoClipboard()
        {
            gridResult.RowHeadersVisible = false;
            gridResult.SelectAll();
            DataObject dataObj = gridResult.GetClipboardContent();
            if (dataObj != null)
                Clipboard.SetDataObject(dataObj);
        }

        /// <summary>
        /// Releases a COM object, shows any error in a message box, and always forces a garbage
        /// collection.
        /// </summary>
        private void releaseObject(object obj)
        {
            try
            {
                Marshal.ReleaseComObject(obj);
                obj = null;
            }
            catch (Exception ex)
            {
                obj = null;
                MessageBox.Show("Exception Occurred while releasing object " + ex.ToString());
            }
            finally
            {
                GC.Collect();
            }
        }
        /// <summary>
        /// The history window opens modally.
        /// </summary>
        private void btnHistory_Click(object sender, EventArgs e)
        {
            FormHistory frm = new FormHistory();
            frm.ShowDialog();
        }

        private void toUPPERToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // These editor commands act on the current selection.
            txtEditor.UpperCase();
        }

        private void toLowerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            txtEditor.LowerCase();
        }

        private void toCommentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            txtEditor.CommentSelected();
        }

        /// <summary>
        /// Stores the selection in favorites, or the whole text when nothing other than whitespace
        /// is selected, encoded as Base64.
        /// </summary>
        private void saveSelectedToFavoritesToolStripMenuItem_Click(object sender, EventArgs e)
        {

            string currentText = txtEditor.SelectedText;

            if (currentText.Trim().Length > 0)
            {
                DataSQL dataSQL = new DataSQL();
                dataSQL.postDataFavorites(SystemUtils.ToBase64(currentText));
            }
            else
            {
                DataSQL dataSQL = new DataSQL();
                dataSQL.postDataFavorites(SystemUtils.ToBase64(txtEditor.Text));

            }
        }
        private void comboConnections_KeyUp(object sender, KeyEventArgs e)
        {
            // F8 inside the combo opens its list.
            if (e.KeyData == (Keys.F8))
            {
                comboConnections.DroppedDown = true;
            }
        }

        private void gridResult_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
        }

        private void copyTextToolStripMenuItem_Click(object sender, EventArgs e)
        {

            txtEditor.Copy();
        }

        private void pasteTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
           
            txtEditor.Paste();
            
        }

        private void selectALLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            txtEditor.SelectAll();
        }

        /// <summary>
        /// Every change marks the text unsaved and enables Save. ChangeSyntax then re-highlights
        /// the whole text, not only the part that changed.
        /// </summary>
        private void txtEditor_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                mIsSaved = false;
                btnSave.Enabled = true;
            }
            catch (Exception)
            {
            }
            ChangeSyntax(Language.SQL);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Save();
        }

        /// <summary>
        /// Always shows the dialog, even when the document already has a path. The name is
        /// prefilled as "Untitled" only before any file has been opened or saved in this window.
        /// </summary>
        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            SaveFileDialog file = new SaveFileDialog();
            file.Title = "Save as file";
            file.Filter = "Text file|*.sql|All files|*.*";
            file.FilterIndex = 1;
            file.AddExtension = true;

            if (mCurrentFile == "") file.FileName = "Untitled";

            if (DialogResult.OK == file.ShowDialog(this))
            {
                
                File.WriteAllText(file.FileName, EditorText);
                _document.FilePath = file.FileName;
                _document.Text = EditorText;
                RefreshGui();                    
               
                btnSave.Enabled = false;

                mCurrentFile = file.FileName;
                // Sets the title directly after RefreshGui. No star is shown because the text was
                // just saved.
                this.Text = System.IO.Path.GetFileName(mCurrentFile);


            }

        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
           

      
            using (OpenFileDialog open = new OpenFileDialog())
            {
                open.Title = "Open file";
                open.Filter = "Text files|*.sql|All files|*.*";
                open.FilterIndex = 1;

                if (open.ShowDialog(this) == DialogResult.OK)
                {
                    // The opened file gets its own editor window, whose save state is reset after its
                    // text was loaded.
                    Document document = new Document();
                    document.FilePath = open.FileName;
                    document.Text = File.ReadAllText(open.FileName);

                    // The constructor's text load marks the new window unsaved. The lines below
                    // restore the icon and a clean state before the window is shown.
                    FormEditor act = new FormEditor(document);
                    var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEditor));
                    act.Icon = (System.Drawing.Icon)(resources.GetObject("$this.Icon"));
                    act.ControlBox = true;
                    act.MdiParent = Program.formMain;
                    act.mIsSaved = true;
                    act.btnSave.Enabled = false;
                    act.Show();
                }
            }


        }

        private void gridResult_ColumnHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {


        }

        private void txtEditor_SelectionChangedDelayed(object sender, EventArgs e)
        {
            //remove previous highlighting 
            txtEditor.Range.ClearStyle(SameWordsStyle);
            //if selection is not empty then return
            if (!txtEditor.Selection.IsEmpty)
                return;

            //get fragment around caret 
            var fragment = txtEditor.Selection.GetFragment(@"\w");
            string text = fragment.Text;
            if (text.Length == 0)
                return;
            //highlight same words 
            var ranges = txtEditor.Range.GetRanges(@"\b" + text + @"\b").ToArray();
            // Highlighting applies only when the word occurs at least twice, for example both
            // "rownum" in a query. The fragment holds only \w characters, so it cannot add regex
            // syntax to the pattern.
            if (ranges.Length > 1)
                foreach (var r in ranges)
                    r.SetStyle(SameWordsStyle);
        }

        /// <summary>
        /// Even-indexed rows (0, 2, …) get WhiteSmoke and odd ones GhostWhite, which overrides the
        /// designer's gray row template.
        /// </summary>
        private void GridResult_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            if (e.RowIndex % 2 == 0)
                {
                    gridResult.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.WhiteSmoke;
                }
                else
                {
                    gridResult.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.GhostWhite;

                }
            }
        

        /// <summary>
        /// Draws a 1-based number right-aligned in each row header, so index 0 shows "1". With the
        /// designer width of 62 the text box is 58 pixels wide.
        /// </summary>
        private void GridResult_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            //Set row numbers in the row header cell

            string indexText = (e.RowIndex + 1).ToString();
            Rectangle rectangle = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, gridResult.RowHeadersWidth - 4, e.RowBounds.Height);
            TextFormatFlags flags = TextFormatFlags.Right | TextFormatFlags.VerticalCenter;
            TextRenderer.DrawText(e.Graphics, indexText, gridResult.RowHeadersDefaultCellStyle.Font, rectangle, gridResult.RowHeadersDefaultCellStyle.ForeColor, flags);
        }

        /// <summary>
        /// This button is hidden in the designer. It hands the grid to DataValueFind.
        /// </summary>
        private void btnFindData_Click(object sender, EventArgs e)
        {
            DataValueFind df = new DataValueFind( );
            df.openSearchValue(gridResult);

        }

        private void gridResult_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+F in the grid moves the focus to the data search box.
            if(e.KeyData == (Keys.Control | Keys.F))
            {
                dataSearch.Focus();
            }
        }

        private void gridResult_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            // Every column gets the same fill weight, so the columns share space evenly when the
            // grid fills its width.
            e.Column.FillWeight = 10;
        }

        /// <summary>
        /// Rebuilds the connection list the same way FormEditor_Shown does. The new binding
        /// replaces the previous list, placeholder included.
        /// </summary>
        private void btnRefreshConn_Click(object sender, EventArgs e)
        {
            DataTable table = new DataTable();
            table.Columns.Add(new DataColumn("Id"));
            table.Columns.Add(new DataColumn("Connection"));

            DataSQL dataSql = new DataSQL();

            ArrayList connections = dataSql.readData("%");


            DataRow dRow = table.NewRow();
            dRow["Id"] = "";
            dRow["Connection"] = "Select or F8";
            table.Rows.Add(dRow);

            foreach (Hashtable arr in connections)
            {

                DataRow thisRow = table.NewRow();
                thisRow["Id"] = arr["Id"];
                thisRow["Connection"] = arr["X_CONN_NAME"];
                table.Rows.Add(thisRow);

                btnPlay.Enabled = true;
               
            }

            comboConnections.DisplayMember = "Connection";
            comboConnections.ValueMember = "Id";
            comboConnections.DataSource = table;
            comboConnections.Enabled = true;

        }

        private void contextMenuGridItemCopyHeader_Click(object sender, EventArgs e)
        {
            // The second argument keeps the copied header text on the clipboard after the
            // application exits.
            Clipboard.SetDataObject(SystemUtils.RemoveSpecialCharacters(gridResult.Columns[colHeaderClicked].HeaderText), true);

        }

        private void contextMenuGridItemCopyCell_Click(object sender, EventArgs e)
        {
            // Copies the current cell as text. This menu item is hidden in the designer.
            if (gridResult.CurrentCell != null)
            {
                Clipboard.SetDataObject(Convert.ToString(gridResult.CurrentCell.Value),true);
            }
        }
        private void gridResult_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {                        
        
        }

        private void gridResult_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
           
        }

        private void gridResult_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A right-click records the column for the copy item and opens the grid menu at the
            // cursor.
            if (e.Button == MouseButtons.Right)
            {
                colHeaderClicked = e.ColumnIndex;
                Point pos = gridResult.PointToClient(Cursor.Position);
                contextMenuGrid.Show(gridResult, pos);
            }
        }

        private void contextMenuGrid_Opening(object sender, CancelEventArgs e)
        {


        }
    }


}
