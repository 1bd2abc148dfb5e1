using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DigitalDBA.License;

namespace DigitalDBA.GUI
{
	/// <summary>
	/// Dialog for entering a licence key. Only a key that verifies as a full licence is saved;
	/// anything else leaves license.lic as it was, so the dialog can neither restart nor end the
	/// trial.
	/// </summary>
	public class EnterLicense : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblLicenseKey;
		private System.Windows.Forms.TextBox txtLicenseKey;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public EnterLicense()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblLicenseKey = new System.Windows.Forms.Label();
			this.txtLicenseKey = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblLicenseKey
			// 
			this.lblLicenseKey.Location = new System.Drawing.Point(12, 18);
			this.lblLicenseKey.Name = "lblLicenseKey";
			this.lblLicenseKey.Size = new System.Drawing.Size(80, 16);
			this.lblLicenseKey.TabIndex = 0;
			this.lblLicenseKey.Text = "License key:";
			// 
			// txtLicenseKey
			// 
			this.txtLicenseKey.Location = new System.Drawing.Point(98, 15);
			this.txtLicenseKey.Name = "txtLicenseKey";
			this.txtLicenseKey.Size = new System.Drawing.Size(190, 20);
			this.txtLicenseKey.TabIndex = 1;
			this.txtLicenseKey.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(132, 51);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(213, 51);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// EnterLicense
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(300, 86);
			this.Controls.Add(this.lblLicenseKey);
			this.Controls.Add(this.txtLicenseKey);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EnterLicense";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Enter License Key";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// SaveLicense stamps the current date on whatever it saves, so any key that is not a full
		/// licence ("DEMO" included) is refused here rather than saved.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			License.License license = new License.License(this.txtLicenseKey.Text);
			if (license.Type == LicenseType.Full)
			{
				License.LicenseManager.SaveLicense(license);
				this.Close();
			}
			else
			{
				MessageBox.Show("Invalid license key.");
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
