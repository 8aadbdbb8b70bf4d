/*
 * Prompts for values of the colon-prefixed parameters in a SQL text and hands the filled query
 * back through FormEditor.completeQuery. callForm builds one label and text box per parameter
 * token, then shows the form modally; Shown refills the boxes from values saved earlier, and
 * Execute substitutes each box's value as a quoted literal and saves it for next time.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MDIEditor
{
	public partial class FormParamBind : Form
	{
		private IContainer components = null;

		/// <summary>
		/// Working copy of the SQL; Execute rewrites it one parameter at a time.
		/// </summary>
		private string queryExecute = string.Empty;

        public FormParamBind()
        {
	        InitializeComponent();
	        this.Width = 600;
	        StartPosition = FormStartPosition.CenterScreen;
        }

        public void callForm(string[] par, string sql)
        {
	        this.queryExecute = sql;

	        var top = 20;
	        Text = "PARAMETERS...";

	        foreach (var item in par)
	        {
		        // Strips punctuation the tokens may carry, so ":id," becomes "id" and its box is
		        // named "text_id".
		        var desc = item.Trim().Replace(":","").Replace(",","").Replace(")", "").Replace("||","").Replace(";","");
		        // Tokens without a colon get no row.
		        if (item.Contains(":"))
		        {
			        Label newLabel = new Label();
			        newLabel.Text = desc;
			        newLabel.Top = top + 10;
			        newLabel.Width = 230;
			        newLabel.Left = 7;
			        Controls.Add(newLabel);

			        TextBox newInput = new TextBox();
			        newInput.Text = "";
			        newInput.Top = top+7;
			        newInput.Left = 250;
			        newInput.Name = "text_" + desc;
			        newInput.Width = 300;
			        newInput.KeyDown += textBox_KeyDown;

			        Controls.Add(newInput);

			        // Each row moves the next one down by the box height plus 7 pixels, starting
			        // from 20.
			        top = top + newInput.Height + 7;
		        }
	        }

	        // execute button
	        Button executeButton = new Button();
	        executeButton.Name = "btnExecute";
	        executeButton.Text = "Execute";
	        executeButton.Top = top + 7;
	        executeButton.Left = 250;
	        executeButton.Width = 125;
	        executeButton.Height = 40;
	        executeButton.Click += btnExecute_Click;
	        Controls.Add(executeButton);


	        // cancel button
	        Button cancelButton = new Button();
	        cancelButton.Name = "btnCancel";
	        cancelButton.Text = "Cancel";
	        cancelButton.Top = top + 7;
	        cancelButton.Left = 250 + 140;
	        cancelButton.Width = 125;
	        cancelButton.Height = 40;
	        cancelButton.Click += btnCancel_Click;
	        Controls.Add(cancelButton);

	        ResumeLayout();

	        this.Width = 600;
	        // Height leaves room below the last row for the buttons.
	        this.Height = top + 125;

	        // Closed without Execute, as by its close box, the dialog leaves nothing to run, as Cancel does.
	        FormEditor.completeQuery = "";
	        this.ShowDialog();

        }

        private void btnExecute_Click(object sender, EventArgs e)
        {
	        foreach (Control control in this.Controls)
	        {
		        // Exact type match, so only the parameter boxes are visited; labels and buttons
		        // are skipped.
		        if (control.GetType() == typeof(System.Windows.Forms.TextBox))
		        {
			        TextBox txtBox = (TextBox)control;
			        // Single quotes are doubled inside the literal, so O'Brien is inserted as
			        // 'O''Brien'.
			        this.queryExecute = SystemUtils.replaceParam(this.queryExecute, ":" + txtBox.Name.Replace("text_",""), "'" + txtBox.Text.Replace("'", "''") + "'");

			        SystemUtils.saveParamValue(":" + txtBox.Name.Replace("text_", ""), txtBox.Text);
		        }
	        }

	        FormEditor.completeQuery = this.queryExecute;
	        Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
	        FormEditor.completeQuery = "";
	        Close();
        }

        private void FormParamBind_Load(object sender, EventArgs e)
        {

        }

        private void FormParamBind_Shown(object sender, EventArgs e)
        {
	        foreach (Control control in this.Controls)
	        {
		        if (control.GetType() == typeof(System.Windows.Forms.TextBox))
		        {
			        TextBox txtBox = (TextBox)control;
			        // Substring(5) drops the "text_" prefix to rebuild the ":name" key used by
			        // saveParamValue.
			        var desc = SystemUtils.getParamValue(":" + txtBox.Name.Substring(5));

			        txtBox.Text = desc;
		        }
	        }
	        
        }

        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
	        if (e.KeyCode == Keys.Return)
	        {
		        // Enter in any parameter box executes as the button does.
		        btnExecute_Click(sender, e);
	        }
        }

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
	        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormParamBind));
	        this.SuspendLayout();
	        // FormParamBind
	        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
	        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	        this.ClientSize = new System.Drawing.Size(800, 450);
	        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
	        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
	        this.MaximizeBox = false;
	        this.MinimizeBox = false;
	        this.Name = "FormParamBind";
	        this.ShowIcon = false;
	        this.ShowInTaskbar = false;
	        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
	        this.Text = "Bind Parameter";
	        this.Load += new System.EventHandler(this.FormParamBind_Load);
	        this.Shown += new System.EventHandler(this.FormParamBind_Shown);
	        this.ResumeLayout(false);

        }
    }
}
