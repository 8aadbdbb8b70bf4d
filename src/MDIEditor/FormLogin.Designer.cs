using System.ComponentModel;
using System.Windows.Forms;

namespace MDIEditor
{
	public partial class FormLogin : Form
	{
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FormLogin));
			this.metroSetPanel1 = new Panel();
			this.linkLabel1 = new LinkLabel();
			this.label1 = new Label();
			this.saveLogin = new CheckBox();
			this.metroSetLabel2 = new Label();
			this.metroSetLabel1 = new Label();
			this.btnLogin = new Button();
			this.BtnCancel = new Button();
			this.txtPass = new TextBox();
			this.txtLogin = new TextBox();
			this.metroSetPanel1.SuspendLayout();
			base.SuspendLayout();
			this.metroSetPanel1.Controls.Add(this.linkLabel1);
			this.metroSetPanel1.Controls.Add(this.label1);
			this.metroSetPanel1.Controls.Add(this.saveLogin);
			this.metroSetPanel1.Controls.Add(this.metroSetLabel2);
			this.metroSetPanel1.Controls.Add(this.metroSetLabel1);
			this.metroSetPanel1.Controls.Add(this.btnLogin);
			this.metroSetPanel1.Controls.Add(this.BtnCancel);
			this.metroSetPanel1.Controls.Add(this.txtPass);
			this.metroSetPanel1.Controls.Add(this.txtLogin);
			resources.ApplyResources(this.metroSetPanel1, "metroSetPanel1");
			this.metroSetPanel1.Name = "metroSetPanel1";
			resources.ApplyResources(this.linkLabel1, "linkLabel1");
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.TabStop = true;
			this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			resources.ApplyResources(this.label1, "label1");
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.label1.Name = "label1";
			this.saveLogin.BackColor = System.Drawing.Color.Transparent;
			this.saveLogin.Cursor = Cursors.Hand;
			resources.ApplyResources(this.saveLogin, "saveLogin");
			this.saveLogin.Name = "saveLogin";
			this.saveLogin.UseVisualStyleBackColor = false;
			resources.ApplyResources(this.metroSetLabel2, "metroSetLabel2");
			this.metroSetLabel2.Name = "metroSetLabel2";
			resources.ApplyResources(this.metroSetLabel1, "metroSetLabel1");
			this.metroSetLabel1.Name = "metroSetLabel1";
			resources.ApplyResources(this.btnLogin, "btnLogin");
			this.btnLogin.Name = "btnLogin";
			this.btnLogin.Click += new global::System.EventHandler(this.btnLogin_Click);
			resources.ApplyResources(this.BtnCancel, "BtnCancel");
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.Click += new global::System.EventHandler(this.BtnCancel_Click);
			resources.ApplyResources(this.txtPass, "txtPass");
			this.txtPass.Name = "txtPass";
			this.txtPass.UseSystemPasswordChar = true;
			this.txtPass.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPass_KeyDown);
			resources.ApplyResources(this.txtLogin, "txtLogin");
			this.txtLogin.Name = "txtLogin";
			this.txtLogin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtLogin_KeyDown);
			resources.ApplyResources(this, "$this");
			base.AutoScaleMode = AutoScaleMode.Dpi;
			base.ControlBox = false;
			base.Controls.Add(this.metroSetPanel1);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.Name = "FormLogin";
			base.ShowIcon = false;
			base.TopMost = true;
			base.Load += new global::System.EventHandler(this.FormLogin_Load);
			base.Shown += new global::System.EventHandler(this.FormLogin_Shown);
			this.metroSetPanel1.ResumeLayout(false);
			this.metroSetPanel1.PerformLayout();
			base.ResumeLayout(false);
		}

		private IContainer components;

		private Panel metroSetPanel1;

		private Button BtnCancel;

		private TextBox txtPass;

		private TextBox txtLogin;

		private Button btnLogin;

		private Label metroSetLabel2;

		private Label metroSetLabel1;

		private CheckBox saveLogin;

		private string path = "configuration.cnf";

		private Label label1;

		private LinkLabel linkLabel1;
	}
}
