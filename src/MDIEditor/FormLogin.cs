/*
 * Signs a user in against a remote licence service before the editor runs. It reads board
 * identifiers through WMI, posts them with the typed login, and checks the returned record's
 * encrypted password and status locally. On success it can write a three-line file (login,
 * encrypted password, Base64 hardware string) that the Load handler reads back next time,
 * discarding it when the hardware no longer matches. Results leave through static fields on
 * Program before the form closes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Diagnostics;
using Newtonsoft.Json;
using System.Security.Principal;

namespace MDIEditor
{
    public partial class FormLogin : Form
	{

		/// <summary>
		/// Returns the first baseboard row's SerialNumber, an empty string when WMI yields no row,
		/// and the exception's message if the query fails.
		/// </summary>
		private string SerialNumber
		{
			get
			{
				try
				{
					foreach (ManagementObject managementObject in FormLogin.baseboardSearcher.Get())
					{
						return managementObject["SerialNumber"].ToString();
					}
					return "";
				}
				catch (Exception ex)
				{
					return ex.Message;
				}
			}
		}

		/// <summary>
		/// Same pattern over the motherboard-device query: the first row's SystemName, else empty,
		/// else the exception message.
		/// </summary>
		private string SystemName
		{
			get
			{
				try
				{
					foreach (ManagementObject managementObject in FormLogin.motherboardSearcher.Get())
					{
						return managementObject["SystemName"].ToString();
					}
					return "";
				}
				catch (Exception ex)
				{
					return ex.Message;
				}
			}
		}

		public FormLogin()
		{
			this.InitializeComponent();
		}

		private void FormLogin_FormClosed(object sender, FormClosedEventArgs e)
		{
		
		}

		private void BtnCancel_Click(object sender, EventArgs e)
		{
			// Ends the whole process with exit code 0 rather than closing only this dialog.
			Environment.Exit(0);
		}

        private void btnLogin_Click(object sender, EventArgs e)
        {
	        // Read once so the request and the saved file use the same strings.
	        var systemName = this.SystemName;
	        var serialNumber = this.SerialNumber;
	        var publicIP = "0.0.0.0";

	        if (this.txtLogin.Text.ToString().Length < 1)
	        {
		        MessageBox.Show("Please enter your login", "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
		        this.txtLogin.Text = "";
		        this.txtLogin.Focus();
		        return;
	        }

	        if (this.txtPass.Text.ToString().Length < 1)
	        {
		        MessageBox.Show("Please enter your password", "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
		        this.txtPass.Text = "";
		        this.txtPass.Focus();
		        return;
	        }
	        

	        // check credentiasl online
	        var passwordEncrypt = CryptoHelper.EncryptData(this.txtPass.Text.ToString());

	        // Task.Run with .Result blocks the UI thread until the service replies or the
	        // 300-second client timeout passes.
	        var ret = Task.Run(async () =>
	        {
		        return await PostInfo(this.txtLogin.Text.ToLower(), systemName, serialNumber, publicIP);
	        }).Result;

			
	        var obj2 = ret.ToString();

	        // PostInfo returns an empty string for any non-success status, so a server error also
	        // lands here.
	        if (obj2.ToString().Length == 0)
	        {
		        MessageBox.Show("User not found!", "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
		        this.txtLogin.Focus();
		        return;
	        }

	        var loginObj = JsonConvert.DeserializeObject<Login>(obj2);

	        // Both sides must be in the same encrypted form for this comparison to match.
	        if (!passwordEncrypt.Equals(loginObj.password))
	        {
		        MessageBox.Show("Incorrect password!", "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
		        this.txtPass.Text = "";
		        this.txtPass.Focus();
		        return;
	        }

	        if (!loginObj.status.Equals("Valid"))
	        {
		        MessageBox.Show("Your access is expired!. Contact our support sales@licensing.example", "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
		        this.txtLogin.Text = "";
		        this.txtPass.Text = "";
				this.txtLogin.Focus();
		        return;
	        }

	        if (this.saveLogin.Checked)
	        {
		        // File.AppendText adds to an existing file, so it is deleted first to leave
		        // exactly the three lines FormLogin_Load reads by index.
		        if (File.Exists(path))
		        {
			        File.Delete(path);
		        }

		        using (StreamWriter sw = File.AppendText(path))
		        {
			        sw.Write(this.txtLogin.Text.ToString() + Environment.NewLine);
			        sw.Write(passwordEncrypt + Environment.NewLine);
			        sw.Write(SystemUtils.ToBase64(systemName + serialNumber) + Environment.NewLine);
		        }
	        }
	        else
	        {
		        // Unticking the box removes any earlier saved login.
		        if (File.Exists(path))
		        {
			        File.Delete(path);
		        }
	        }


	        // InvariantCulture makes a reply such as "1.5" parse as 1.5 even where the comma is
	        // the decimal separator.
	        Program.newVersion = Convert.ToDouble(loginObj.new_versao, CultureInfo.InvariantCulture);
	        Program.username = this.txtLogin.Text;
			Program.dataLogin = DateTime.Now.ToString("yyyy-MM-dd");
			this.Close();
        }



		private void FormLogin_Load(object sender, EventArgs e)
		{
			var backupDeExiste = new DataSQL();
			backupDeExiste.checkDatabaseExists();

			backupDeExiste.addUpdates();

			this.txtLogin.Focus();

			// A saved file ticks the box and refills both fields; the password line is decrypted
			// back into the masked box.
			if (File.Exists(path))
			{
				this.saveLogin.Checked = true;
				string[] array = File.ReadLines(this.path).ToArray<string>();
				this.txtLogin.Text = array[0].ToString();
				this.txtPass.Text = CryptoHelper.DecryptData(array[1].ToString());

				var sysInfo = string.Empty;

				// A missing or undecodable third line leaves sysInfo empty for the comparison
				// below.
				try
				{
					sysInfo = SystemUtils.DecodeBase64(array[2].ToString());
				}
				catch (Exception ex)
				{
					
				}

				// A file written on other hardware no longer matches SystemName + SerialNumber, so
				// it is deleted and the fields cleared.
				if (!sysInfo.ToString().Trim().Equals(SystemName + SerialNumber))
				{
					try
					{
						File.Delete(path);
					}
					catch (Exception delexception)
					{
					}

					this.txtLogin.Text = string.Empty;
					this.txtPass.Text = string.Empty;
				}
			}
		}

		/// <summary>
		/// Posts the login and hardware fields as JSON with Basic authentication from
		/// Program.apiUsername and apiPassword to the LicenceServiceUrl app setting; returns the
		/// body only for a success status, otherwise an empty string.
		/// </summary>
		public async Task<string> PostInfo(string username, string systemName, string serialNumber, string publicIP)
		{

			var sysId = WindowsIdentity.GetCurrent().Name;



			var responseObj = string.Empty;
			var authenticationString = SystemUtils.ToBase64($"{Program.apiUsername}:{Program.apiPassword}");

			var dictObj = new Dictionary<string, string>()
			{
				{"user_name", username},
				{"systemname", systemName},
				{"systemserialnumber", serialNumber},
				{"publicip", publicIP},
				{"versao", "1.01"},
				{"system_username", sysId}
			};

			var json = JsonConvert.SerializeObject(dictObj);

			var postdata = new StringContent(json, Encoding.UTF8, "application/json");


			var client = new HttpClient();
			client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", authenticationString);

			client.Timeout = TimeSpan.FromSeconds(300);

	        var url = System.Configuration.ConfigurationManager.AppSettings["LicenceServiceUrl"];

			var response = await client.PostAsync(url, postdata);

			if (response.IsSuccessStatusCode)
			{
				responseObj = response.Content.ReadAsStringAsync().Result;
			}

			client.Dispose();

			return responseObj;
		}

		private void txtLogin_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter in either field runs the same path as the login button.
			if (e.KeyCode == Keys.Return)
			{
				btnLogin_Click(sender, e);
			}
		}

		private void txtPass_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				btnLogin_Click(sender, e);
			}
		}

		private void FormLogin_Shown(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Static searchers are shared by all instances and re-run on every property read.
		/// </summary>
		private static ManagementObjectSearcher baseboardSearcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_BaseBoard");

		private static ManagementObjectSearcher motherboardSearcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_MotherboardDevice");


		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			linkLabel1.LinkVisited = true;

			System.Diagnostics.Process.Start("https://licensing.example:8443/ords/r/app/app-users-application");
		}
	}

}
