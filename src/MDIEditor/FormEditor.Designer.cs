namespace MDIEditor
{
    partial class FormEditor
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEditor));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnToolbar = new System.Windows.Forms.Panel();
            this.btnRefreshConn = new System.Windows.Forms.Button();
            this.comboConnections = new System.Windows.Forms.ComboBox();
            this.btnHistory = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.label1 = new System.Windows.Forms.Label();
            this.lblConnection = new System.Windows.Forms.Label();
            this.txtRownum = new System.Windows.Forms.TextBox();
            this.btnPlay = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.txtEditor = new FastColoredTextBoxNS.FastColoredTextBox();
            this.contextMenuEditor = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.formatSQLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toUPPERToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toLowerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toCommentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveSelectedToFavoritesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectALLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gridResult = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.dataSearch = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.columnSearch = new System.Windows.Forms.TextBox();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnFindData = new System.Windows.Forms.Button();
            this.btnFindCol = new System.Windows.Forms.Button();
            this.btnSaveAs = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.contextMenuGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuGridItemCopyHeader = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuGridItemCopyCell = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTipHelper = new System.Windows.Forms.ToolTip(this.components);
            this.pnToolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEditor)).BeginInit();
            this.contextMenuEditor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridResult)).BeginInit();
            this.panel1.SuspendLayout();
            this.contextMenuGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnToolbar
            // 
            this.pnToolbar.Controls.Add(this.btnRefreshConn);
            this.pnToolbar.Controls.Add(this.comboConnections);
            this.pnToolbar.Controls.Add(this.btnHistory);
            this.pnToolbar.Controls.Add(this.label4);
            this.pnToolbar.Controls.Add(this.label3);
            this.pnToolbar.Controls.Add(this.splitter2);
            this.pnToolbar.Controls.Add(this.label1);
            this.pnToolbar.Controls.Add(this.lblConnection);
            this.pnToolbar.Controls.Add(this.txtRownum);
            this.pnToolbar.Controls.Add(this.btnPlay);
            this.pnToolbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnToolbar.Location = new System.Drawing.Point(0, 0);
            this.pnToolbar.MaximumSize = new System.Drawing.Size(0, 29);
            this.pnToolbar.MinimumSize = new System.Drawing.Size(0, 29);
            this.pnToolbar.Name = "pnToolbar";
            this.pnToolbar.Size = new System.Drawing.Size(911, 29);
            this.pnToolbar.TabIndex = 4;
            // 
            // btnRefreshConn
            // 
            this.btnRefreshConn.Image = global::ZalvaTra.Properties.Resources.icons8_refresh_16__1_;
            this.btnRefreshConn.Location = new System.Drawing.Point(651, 3);
            this.btnRefreshConn.Name = "btnRefreshConn";
            this.btnRefreshConn.Size = new System.Drawing.Size(29, 23);
            this.btnRefreshConn.TabIndex = 21;
            this.btnRefreshConn.UseVisualStyleBackColor = true;
            this.btnRefreshConn.Click += new System.EventHandler(this.btnRefreshConn_Click);
            // 
            // comboConnections
            // 
            this.comboConnections.FormattingEnabled = true;
            this.comboConnections.Location = new System.Drawing.Point(312, 4);
            this.comboConnections.Name = "comboConnections";
            this.comboConnections.Size = new System.Drawing.Size(333, 21);
            this.comboConnections.TabIndex = 20;
            this.comboConnections.Text = "Select or F8";
            this.comboConnections.SelectedIndexChanged += new System.EventHandler(this.comboConnections_SelectedIndexChanged);
            this.comboConnections.KeyUp += new System.Windows.Forms.KeyEventHandler(this.comboConnections_KeyUp);
            // 
            // btnHistory
            // 
            this.btnHistory.Image = global::ZalvaTra.Properties.Resources.icons8_history_16;
            this.btnHistory.Location = new System.Drawing.Point(40, 3);
            this.btnHistory.Name = "btnHistory";
            this.btnHistory.Size = new System.Drawing.Size(29, 23);
            this.btnHistory.TabIndex = 19;
            this.btnHistory.UseVisualStyleBackColor = true;
            this.btnHistory.Click += new System.EventHandler(this.btnHistory_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(72, 2);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(14, 20);
            this.label4.TabIndex = 13;
            this.label4.Text = "|";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(219, 2);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(14, 20);
            this.label3.TabIndex = 12;
            this.label3.Text = "|";
            // 
            // splitter2
            // 
            this.splitter2.Location = new System.Drawing.Point(0, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(3, 29);
            this.splitter2.TabIndex = 10;
            this.splitter2.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(90, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Rows:";
            // 
            // lblConnection
            // 
            this.lblConnection.AutoSize = true;
            this.lblConnection.Location = new System.Drawing.Point(239, 8);
            this.lblConnection.Name = "lblConnection";
            this.lblConnection.Size = new System.Drawing.Size(67, 13);
            this.lblConnection.TabIndex = 6;
            this.lblConnection.Text = "Connection: ";
            // 
            // txtRownum
            // 
            this.txtRownum.Location = new System.Drawing.Point(133, 5);
            this.txtRownum.Name = "txtRownum";
            this.txtRownum.Size = new System.Drawing.Size(80, 20);
            this.txtRownum.TabIndex = 5;
            this.txtRownum.Text = "100";
            // 
            // btnPlay
            // 
            this.btnPlay.Image = global::ZalvaTra.Properties.Resources.icons8_start_16;
            this.btnPlay.Location = new System.Drawing.Point(9, 3);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new System.Drawing.Size(29, 23);
            this.btnPlay.TabIndex = 0;
            this.btnPlay.UseVisualStyleBackColor = true;
            this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 29);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.txtEditor);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.splitContainer1.Panel2.Controls.Add(this.gridResult);
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Panel2.ForeColor = System.Drawing.Color.Black;
            this.splitContainer1.Size = new System.Drawing.Size(911, 626);
            this.splitContainer1.SplitterDistance = 286;
            this.splitContainer1.SplitterWidth = 3;
            this.splitContainer1.TabIndex = 7;
            // 
            // txtEditor
            // 
            this.txtEditor.AllowMacroRecording = false;
            this.txtEditor.AutoCompleteBracketsList = new char[] {
        '(',
        ')',
        '{',
        '}',
        '[',
        ']',
        '\"',
        '\"',
        '\'',
        '\''};
            this.txtEditor.AutoIndent = false;
            this.txtEditor.AutoIndentCharsPatterns = "^\\s*[\\w\\.]+(\\s\\w+)?\\s*(?<range>=)\\s*(?<range>[^;=]+);\n^\\s*(case|default)\\s*[^:]*(?<range>:)\\s*(?<range>[^;]+);";
            this.txtEditor.AutoScrollMinSize = new System.Drawing.Size(515, 32);
            this.txtEditor.BackBrush = null;
            this.txtEditor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.txtEditor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEditor.CausesValidation = false;
            this.txtEditor.CharHeight = 16;
            this.txtEditor.CharWidth = 9;
            this.txtEditor.CommentPrefix = "--";
            this.txtEditor.ContextMenuStrip = this.contextMenuEditor;
            this.txtEditor.CurrentLineColor = System.Drawing.Color.Silver;
            this.txtEditor.Cursor = System.Windows.Forms.Cursors.Default;
            this.txtEditor.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.txtEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtEditor.FoldingIndicatorColor = System.Drawing.Color.SteelBlue;
            this.txtEditor.Font = new System.Drawing.Font("Courier New", 11.25F);
            this.txtEditor.HighlightFoldingIndicator = false;
            this.txtEditor.HighlightingRangeType = FastColoredTextBoxNS.HighlightingRangeType.AllTextRange;
            this.txtEditor.Hotkeys = resources.GetString("txtEditor.Hotkeys");
            this.txtEditor.IsReplaceMode = false;
            this.txtEditor.LeftBracket = '(';
            this.txtEditor.LineNumberColor = System.Drawing.Color.DimGray;
            this.txtEditor.Location = new System.Drawing.Point(0, 0);
            this.txtEditor.Name = "txtEditor";
            this.txtEditor.Paddings = new System.Windows.Forms.Padding(0);
            this.txtEditor.RightBracket = ')';
            this.txtEditor.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.txtEditor.ServiceColors = ((FastColoredTextBoxNS.ServiceColors)(resources.GetObject("txtEditor.ServiceColors")));
            this.txtEditor.Size = new System.Drawing.Size(911, 286);
            this.txtEditor.TabIndex = 7;
            this.txtEditor.Text = "-- example \r\nselect * from XLE_ESTABLISHMENT_V where rownum < :P_10";
            this.txtEditor.Zoom = 100;
            this.txtEditor.TextChanged += new System.EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.txtEditor_TextChanged);
            this.txtEditor.SelectionChangedDelayed += new System.EventHandler(this.txtEditor_SelectionChangedDelayed);
            this.txtEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtEditor_KeyDown);
            // 
            // contextMenuEditor
            // 
            this.contextMenuEditor.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuEditor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.formatSQLToolStripMenuItem,
            this.toUPPERToolStripMenuItem,
            this.toLowerToolStripMenuItem,
            this.toCommentsToolStripMenuItem,
            this.saveSelectedToFavoritesToolStripMenuItem,
            this.copyTextToolStripMenuItem,
            this.pasteTextToolStripMenuItem,
            this.selectALLToolStripMenuItem});
            this.contextMenuEditor.Name = "contextMenuStrip1";
            this.contextMenuEditor.Size = new System.Drawing.Size(281, 180);
            // 
            // formatSQLToolStripMenuItem
            // 
            this.formatSQLToolStripMenuItem.Name = "formatSQLToolStripMenuItem";
            this.formatSQLToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.formatSQLToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.formatSQLToolStripMenuItem.Text = "Format SQL";
            this.formatSQLToolStripMenuItem.Click += new System.EventHandler(this.formatSQLToolStripMenuItem_Click);
            // 
            // toUPPERToolStripMenuItem
            // 
            this.toUPPERToolStripMenuItem.Name = "toUPPERToolStripMenuItem";
            this.toUPPERToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
            this.toUPPERToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.toUPPERToolStripMenuItem.Text = "To UPPER";
            this.toUPPERToolStripMenuItem.Click += new System.EventHandler(this.toUPPERToolStripMenuItem_Click);
            // 
            // toLowerToolStripMenuItem
            // 
            this.toLowerToolStripMenuItem.Name = "toLowerToolStripMenuItem";
            this.toLowerToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L)));
            this.toLowerToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.toLowerToolStripMenuItem.Text = "To lower";
            this.toLowerToolStripMenuItem.Click += new System.EventHandler(this.toLowerToolStripMenuItem_Click);
            // 
            // toCommentsToolStripMenuItem
            // 
            this.toCommentsToolStripMenuItem.Name = "toCommentsToolStripMenuItem";
            this.toCommentsToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.OemQuestion)));
            this.toCommentsToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.toCommentsToolStripMenuItem.Text = "To Comments";
            this.toCommentsToolStripMenuItem.Click += new System.EventHandler(this.toCommentsToolStripMenuItem_Click);
            // 
            // saveSelectedToFavoritesToolStripMenuItem
            // 
            this.saveSelectedToFavoritesToolStripMenuItem.Name = "saveSelectedToFavoritesToolStripMenuItem";
            this.saveSelectedToFavoritesToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.S)));
            this.saveSelectedToFavoritesToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.saveSelectedToFavoritesToolStripMenuItem.Text = "Save selected to Favorites";
            this.saveSelectedToFavoritesToolStripMenuItem.Click += new System.EventHandler(this.saveSelectedToFavoritesToolStripMenuItem_Click);
            // 
            // copyTextToolStripMenuItem
            // 
            this.copyTextToolStripMenuItem.Name = "copyTextToolStripMenuItem";
            this.copyTextToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyTextToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.copyTextToolStripMenuItem.Text = "Copy text";
            this.copyTextToolStripMenuItem.Click += new System.EventHandler(this.copyTextToolStripMenuItem_Click);
            // 
            // pasteTextToolStripMenuItem
            // 
            this.pasteTextToolStripMenuItem.Name = "pasteTextToolStripMenuItem";
            this.pasteTextToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteTextToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.pasteTextToolStripMenuItem.Text = "Paste text";
            this.pasteTextToolStripMenuItem.Click += new System.EventHandler(this.pasteTextToolStripMenuItem_Click);
            // 
            // selectALLToolStripMenuItem
            // 
            this.selectALLToolStripMenuItem.Name = "selectALLToolStripMenuItem";
            this.selectALLToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.selectALLToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.selectALLToolStripMenuItem.Text = "Select ALL";
            this.selectALLToolStripMenuItem.Click += new System.EventHandler(this.selectALLToolStripMenuItem_Click);
            // 
            // gridResult
            // 
            this.gridResult.AllowUserToAddRows = false;
            this.gridResult.AllowUserToDeleteRows = false;
            this.gridResult.AllowUserToResizeRows = false;
            this.gridResult.BackgroundColor = System.Drawing.Color.White;
            this.gridResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridResult.GridColor = System.Drawing.Color.Black;
            this.gridResult.Location = new System.Drawing.Point(0, 27);
            this.gridResult.Margin = new System.Windows.Forms.Padding(3, 27, 3, 3);
            this.gridResult.Name = "gridResult";
            this.gridResult.ReadOnly = true;
            this.gridResult.RightToLeft = System.Windows.Forms.RightToLeft.No;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridResult.RowHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridResult.RowHeadersWidth = 62;
            this.gridResult.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.gridResult.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.gridResult.ShowEditingIcon = false;
            this.gridResult.Size = new System.Drawing.Size(911, 310);
            this.gridResult.TabIndex = 0;
            this.gridResult.VirtualMode = true;
            this.gridResult.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridResult_CellMouseClick);
            this.gridResult.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridResult_CellMouseDown);
            this.gridResult.CellMouseMove += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridResult_CellMouseMove);
            this.gridResult.ColumnAdded += new System.Windows.Forms.DataGridViewColumnEventHandler(this.gridResult_ColumnAdded);
            this.gridResult.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridResult_ColumnHeaderMouseClick);
            this.gridResult.ColumnHeaderMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridResult_ColumnHeaderMouseDoubleClick);
            this.gridResult.DragDrop += new System.Windows.Forms.DragEventHandler(this.gridResult_DragDrop);
            this.gridResult.DragEnter += new System.Windows.Forms.DragEventHandler(this.gridResult_DragEnter);
            this.gridResult.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridResult_KeyDown);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.dataSearch);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.columnSearch);
            this.panel1.Controls.Add(this.btnOpen);
            this.panel1.Controls.Add(this.btnFindData);
            this.panel1.Controls.Add(this.btnFindCol);
            this.panel1.Controls.Add(this.btnSaveAs);
            this.panel1.Controls.Add(this.btnSave);
            this.panel1.Controls.Add(this.btnExport);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(911, 27);
            this.panel1.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(138, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(14, 20);
            this.label2.TabIndex = 22;
            this.label2.Text = "|";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(389, 8);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(67, 13);
            this.label6.TabIndex = 21;
            this.label6.Text = "Search Data";
            // 
            // dataSearch
            // 
            this.dataSearch.Location = new System.Drawing.Point(462, 5);
            this.dataSearch.Name = "dataSearch";
            this.dataSearch.Size = new System.Drawing.Size(140, 20);
            this.dataSearch.TabIndex = 20;
            this.dataSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dataSearch_KeyUp);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(158, 8);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(79, 13);
            this.label5.TabIndex = 19;
            this.label5.Text = "Search Column";
            // 
            // columnSearch
            // 
            this.columnSearch.Location = new System.Drawing.Point(243, 5);
            this.columnSearch.Name = "columnSearch";
            this.columnSearch.Size = new System.Drawing.Size(140, 20);
            this.columnSearch.TabIndex = 18;
            this.columnSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.columnSearch_KeyUp);
            // 
            // btnOpen
            // 
            this.btnOpen.Image = global::ZalvaTra.Properties.Resources.icons8_open_file_16;
            this.btnOpen.Location = new System.Drawing.Point(9, 3);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(29, 23);
            this.btnOpen.TabIndex = 7;
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnFindData
            // 
            this.btnFindData.Image = global::ZalvaTra.Properties.Resources.icons8_find_16_data;
            this.btnFindData.Location = new System.Drawing.Point(667, 4);
            this.btnFindData.Name = "btnFindData";
            this.btnFindData.Size = new System.Drawing.Size(29, 23);
            this.btnFindData.TabIndex = 6;
            this.btnFindData.UseVisualStyleBackColor = true;
            this.btnFindData.Visible = false;
            this.btnFindData.Click += new System.EventHandler(this.btnFindData_Click);
            // 
            // btnFindCol
            // 
            this.btnFindCol.Image = global::ZalvaTra.Properties.Resources.icons8_find_16_col;
            this.btnFindCol.Location = new System.Drawing.Point(634, 4);
            this.btnFindCol.Name = "btnFindCol";
            this.btnFindCol.Size = new System.Drawing.Size(29, 23);
            this.btnFindCol.TabIndex = 5;
            this.btnFindCol.UseVisualStyleBackColor = true;
            this.btnFindCol.Visible = false;
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Image = global::ZalvaTra.Properties.Resources.icons8_save_all_16;
            this.btnSaveAs.Location = new System.Drawing.Point(74, 3);
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new System.Drawing.Size(29, 23);
            this.btnSaveAs.TabIndex = 4;
            this.btnSaveAs.UseVisualStyleBackColor = true;
            this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
            // 
            // btnSave
            // 
            this.btnSave.Image = global::ZalvaTra.Properties.Resources.icons8_save_16;
            this.btnSave.Location = new System.Drawing.Point(42, 3);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(29, 23);
            this.btnSave.TabIndex = 3;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = global::ZalvaTra.Properties.Resources.icons8_export_csv_16;
            this.btnExport.Location = new System.Drawing.Point(105, 3);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(29, 23);
            this.btnExport.TabIndex = 2;
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // contextMenuGrid
            // 
            this.contextMenuGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuGridItemCopyHeader,
            this.contextMenuGridItemCopyCell});
            this.contextMenuGrid.Name = "contextMenuStrip2";
            this.contextMenuGrid.Size = new System.Drawing.Size(203, 48);
            this.contextMenuGrid.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuGrid_Opening);
            // 
            // contextMenuGridItemCopyHeader
            // 
            this.contextMenuGridItemCopyHeader.Name = "contextMenuGridItemCopyHeader";
            this.contextMenuGridItemCopyHeader.Size = new System.Drawing.Size(202, 22);
            this.contextMenuGridItemCopyHeader.Text = "Copy Header text...";
            this.contextMenuGridItemCopyHeader.Click += new System.EventHandler(this.contextMenuGridItemCopyHeader_Click);
            // 
            // contextMenuGridItemCopyCell
            // 
            this.contextMenuGridItemCopyCell.Name = "contextMenuGridItemCopyCell";
            this.contextMenuGridItemCopyCell.Size = new System.Drawing.Size(202, 22);
            this.contextMenuGridItemCopyCell.Text = "Copy Column Cell Value";
            this.contextMenuGridItemCopyCell.Visible = false;
            this.contextMenuGridItemCopyCell.Click += new System.EventHandler(this.contextMenuGridItemCopyCell_Click);
            // 
            // FormEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(911, 655);
            this.ControlBox = true;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.pnToolbar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormEditor";
            this.Text = "SQL Editor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormEditor_FormClosing);
            this.Shown += new System.EventHandler(this.FormEditor_Shown);
            this.pnToolbar.ResumeLayout(false);
            this.pnToolbar.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtEditor)).EndInit();
            this.contextMenuEditor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridResult)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.contextMenuGrid.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel pnToolbar;
        private System.Windows.Forms.Button btnPlay;
        private System.Windows.Forms.TextBox txtRownum;
        private System.Windows.Forms.Label lblConnection;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Button btnHistory;
        private System.Windows.Forms.ComboBox comboConnections;
        private System.Windows.Forms.ContextMenuStrip contextMenuEditor;
        private System.Windows.Forms.ToolStripMenuItem formatSQLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toUPPERToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toLowerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toCommentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveSelectedToFavoritesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyTextToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteTextToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectALLToolStripMenuItem;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnSaveAs;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnFindCol;
        private System.Windows.Forms.Button btnFindData;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.ToolTip toolTipHelper;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox dataSearch;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox columnSearch;
        private FastColoredTextBoxNS.FastColoredTextBox txtEditor;
        private System.Windows.Forms.Button btnRefreshConn;
        private System.Windows.Forms.DataGridView gridResult;
        private System.Windows.Forms.ContextMenuStrip contextMenuGrid;
        private System.Windows.Forms.ToolStripMenuItem contextMenuGridItemCopyHeader;
        private System.Windows.Forms.ToolStripMenuItem contextMenuGridItemCopyCell;
    }
}
