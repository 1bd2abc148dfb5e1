/*
 * Edits the settings held in Option's static members. The constructor copies each one into its
 * control, and OK copies every control back over the same nine settings before one Option.Update
 * call. The form keeps no copy of its own, so Option changes only when OK is clicked. The backup
 * location can be typed or picked with the folder browser; both land in the same text box, and
 * that text box is the only place OK reads it from.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DigitalDBA.Utility;

namespace DigitalDBA.GUI
{
	/// <summary>
	/// Dialog for the settings kept by Option. It opens filled from Option; OK writes them back
	/// with Option.Update, Cancel leaves Option and options.opt as they were.
	/// </summary>
	public class SetOption : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblMailServerType;
		private System.Windows.Forms.ComboBox cboMailServerType;
		private System.Windows.Forms.Label lblSMTPServerAddress;
		private System.Windows.Forms.TextBox txtSMTPServerAddress;
		private System.Windows.Forms.Label lblSMTPServerPort;
		private System.Windows.Forms.TextBox txtSMTPServerPort;
		private System.Windows.Forms.Label lblDNSServerAddress;
		private System.Windows.Forms.TextBox txtDNSServerAddress;
		private System.Windows.Forms.Label lblHostName;
		private System.Windows.Forms.TextBox txtHostName;
		private System.Windows.Forms.Label lblDefaultFromEmailAddress;
		private System.Windows.Forms.TextBox txtDefaultFromEmailAddress;
		private System.Windows.Forms.Label lblDefaultRecipientEmailAddress;
		private System.Windows.Forms.TextBox txtDefaultRecipientEmailAddress;
		private System.Windows.Forms.Label lblDefaultBackupLocation;
		private System.Windows.Forms.TextBox txtDefaultBackupLocation;
		private System.Windows.Forms.Button btnBrowseBackupLocation;
		private System.Windows.Forms.CheckBox chkStartWithWindows;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SetOption()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Must follow InitializeComponent, which creates the controls and fills this list with
			// the two MailServerType values; selecting an item works only for a value that is in
			// that list.
			this.cboMailServerType.SelectedItem = Option.ServerType;
			this.txtSMTPServerAddress.Text = Option.SMTPServerAddress;
			// Option holds the port as a string, so it is shown and stored without parsing.
			this.txtSMTPServerPort.Text = Option.SMTPServerPort;
			this.txtDNSServerAddress.Text = Option.DNSServerAddress;
			this.txtHostName.Text = Option.HostName;
			this.txtDefaultFromEmailAddress.Text = Option.DefaultFromEmailAddress;
			this.txtDefaultRecipientEmailAddress.Text = Option.DefaultRecipientEmailAddress;
			this.txtDefaultBackupLocation.Text = Option.DefaultBackupLocation;
			this.chkStartWithWindows.Checked = Option.StartWithWindows;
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
			this.lblMailServerType = new System.Windows.Forms.Label();
			this.cboMailServerType = new System.Windows.Forms.ComboBox();
			this.lblSMTPServerAddress = new System.Windows.Forms.Label();
			this.txtSMTPServerAddress = new System.Windows.Forms.TextBox();
			this.lblSMTPServerPort = new System.Windows.Forms.Label();
			this.txtSMTPServerPort = new System.Windows.Forms.TextBox();
			this.lblDNSServerAddress = new System.Windows.Forms.Label();
			this.txtDNSServerAddress = new System.Windows.Forms.TextBox();
			this.lblHostName = new System.Windows.Forms.Label();
			this.txtHostName = new System.Windows.Forms.TextBox();
			this.lblDefaultFromEmailAddress = new System.Windows.Forms.Label();
			this.txtDefaultFromEmailAddress = new System.Windows.Forms.TextBox();
			this.lblDefaultRecipientEmailAddress = new System.Windows.Forms.Label();
			this.txtDefaultRecipientEmailAddress = new System.Windows.Forms.TextBox();
			this.lblDefaultBackupLocation = new System.Windows.Forms.Label();
			this.txtDefaultBackupLocation = new System.Windows.Forms.TextBox();
			this.btnBrowseBackupLocation = new System.Windows.Forms.Button();
			this.chkStartWithWindows = new System.Windows.Forms.CheckBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.SuspendLayout();
			// 
			// lblMailServerType
			// 
			this.lblMailServerType.Location = new System.Drawing.Point(12, 18);
			this.lblMailServerType.Name = "lblMailServerType";
			this.lblMailServerType.Size = new System.Drawing.Size(150, 16);
			this.lblMailServerType.TabIndex = 0;
			this.lblMailServerType.Text = "Mail server type:";
			// 
			// cboMailServerType
			// 
			this.cboMailServerType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboMailServerType.Items.AddRange(new object[] {
																   MailServerType.BuiltIn,
																   MailServerType.SMTP});
			this.cboMailServerType.Location = new System.Drawing.Point(168, 15);
			this.cboMailServerType.Name = "cboMailServerType";
			this.cboMailServerType.Size = new System.Drawing.Size(120, 21);
			this.cboMailServerType.TabIndex = 1;
			// 
			// lblSMTPServerAddress
			// 
			this.lblSMTPServerAddress.Location = new System.Drawing.Point(12, 46);
			this.lblSMTPServerAddress.Name = "lblSMTPServerAddress";
			this.lblSMTPServerAddress.Size = new System.Drawing.Size(150, 16);
			this.lblSMTPServerAddress.TabIndex = 2;
			this.lblSMTPServerAddress.Text = "SMTP server address:";
			// 
			// txtSMTPServerAddress
			// 
			this.txtSMTPServerAddress.Location = new System.Drawing.Point(168, 43);
			this.txtSMTPServerAddress.Name = "txtSMTPServerAddress";
			this.txtSMTPServerAddress.Size = new System.Drawing.Size(240, 20);
			this.txtSMTPServerAddress.TabIndex = 3;
			this.txtSMTPServerAddress.Text = "";
			// 
			// lblSMTPServerPort
			// 
			this.lblSMTPServerPort.Location = new System.Drawing.Point(12, 74);
			this.lblSMTPServerPort.Name = "lblSMTPServerPort";
			this.lblSMTPServerPort.Size = new System.Drawing.Size(150, 16);
			this.lblSMTPServerPort.TabIndex = 4;
			this.lblSMTPServerPort.Text = "SMTP server port:";
			// 
			// txtSMTPServerPort
			// 
			this.txtSMTPServerPort.Location = new System.Drawing.Point(168, 71);
			this.txtSMTPServerPort.Name = "txtSMTPServerPort";
			this.txtSMTPServerPort.Size = new System.Drawing.Size(60, 20);
			this.txtSMTPServerPort.TabIndex = 5;
			this.txtSMTPServerPort.Text = "";
			// 
			// lblDNSServerAddress
			// 
			this.lblDNSServerAddress.Location = new System.Drawing.Point(12, 102);
			this.lblDNSServerAddress.Name = "lblDNSServerAddress";
			this.lblDNSServerAddress.Size = new System.Drawing.Size(150, 16);
			this.lblDNSServerAddress.TabIndex = 6;
			this.lblDNSServerAddress.Text = "DNS server address:";
			// 
			// txtDNSServerAddress
			// 
			this.txtDNSServerAddress.Location = new System.Drawing.Point(168, 99);
			this.txtDNSServerAddress.Name = "txtDNSServerAddress";
			this.txtDNSServerAddress.Size = new System.Drawing.Size(240, 20);
			this.txtDNSServerAddress.TabIndex = 7;
			this.txtDNSServerAddress.Text = "";
			// 
			// lblHostName
			// 
			this.lblHostName.Location = new System.Drawing.Point(12, 130);
			this.lblHostName.Name = "lblHostName";
			this.lblHostName.Size = new System.Drawing.Size(150, 16);
			this.lblHostName.TabIndex = 8;
			this.lblHostName.Text = "Host name:";
			// 
			// txtHostName
			// 
			this.txtHostName.Location = new System.Drawing.Point(168, 127);
			this.txtHostName.Name = "txtHostName";
			this.txtHostName.Size = new System.Drawing.Size(240, 20);
			this.txtHostName.TabIndex = 9;
			this.txtHostName.Text = "";
			// 
			// lblDefaultFromEmailAddress
			// 
			this.lblDefaultFromEmailAddress.Location = new System.Drawing.Point(12, 158);
			this.lblDefaultFromEmailAddress.Name = "lblDefaultFromEmailAddress";
			this.lblDefaultFromEmailAddress.Size = new System.Drawing.Size(150, 16);
			this.lblDefaultFromEmailAddress.TabIndex = 10;
			this.lblDefaultFromEmailAddress.Text = "Default From address:";
			// 
			// txtDefaultFromEmailAddress
			// 
			this.txtDefaultFromEmailAddress.Location = new System.Drawing.Point(168, 155);
			this.txtDefaultFromEmailAddress.Name = "txtDefaultFromEmailAddress";
			this.txtDefaultFromEmailAddress.Size = new System.Drawing.Size(240, 20);
			this.txtDefaultFromEmailAddress.TabIndex = 11;
			this.txtDefaultFromEmailAddress.Text = "";
			// 
			// lblDefaultRecipientEmailAddress
			// 
			this.lblDefaultRecipientEmailAddress.Location = new System.Drawing.Point(12, 186);
			this.lblDefaultRecipientEmailAddress.Name = "lblDefaultRecipientEmailAddress";
			this.lblDefaultRecipientEmailAddress.Size = new System.Drawing.Size(150, 16);
			this.lblDefaultRecipientEmailAddress.TabIndex = 12;
			this.lblDefaultRecipientEmailAddress.Text = "Default recipient address:";
			// 
			// txtDefaultRecipientEmailAddress
			// 
			this.txtDefaultRecipientEmailAddress.Location = new System.Drawing.Point(168, 183);
			this.txtDefaultRecipientEmailAddress.Name = "txtDefaultRecipientEmailAddress";
			this.txtDefaultRecipientEmailAddress.Size = new System.Drawing.Size(240, 20);
			this.txtDefaultRecipientEmailAddress.TabIndex = 13;
			this.txtDefaultRecipientEmailAddress.Text = "";
			// 
			// lblDefaultBackupLocation
			// 
			this.lblDefaultBackupLocation.Location = new System.Drawing.Point(12, 214);
			this.lblDefaultBackupLocation.Name = "lblDefaultBackupLocation";
			this.lblDefaultBackupLocation.Size = new System.Drawing.Size(150, 16);
			this.lblDefaultBackupLocation.TabIndex = 14;
			this.lblDefaultBackupLocation.Text = "Default backup location:";
			// 
			// txtDefaultBackupLocation
			// 
			this.txtDefaultBackupLocation.Location = new System.Drawing.Point(168, 211);
			this.txtDefaultBackupLocation.Name = "txtDefaultBackupLocation";
			this.txtDefaultBackupLocation.Size = new System.Drawing.Size(170, 20);
			this.txtDefaultBackupLocation.TabIndex = 15;
			this.txtDefaultBackupLocation.Text = "";
			// 
			// btnBrowseBackupLocation
			// 
			this.btnBrowseBackupLocation.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnBrowseBackupLocation.Location = new System.Drawing.Point(344, 210);
			this.btnBrowseBackupLocation.Name = "btnBrowseBackupLocation";
			this.btnBrowseBackupLocation.Size = new System.Drawing.Size(64, 23);
			this.btnBrowseBackupLocation.TabIndex = 16;
			this.btnBrowseBackupLocation.Text = "Browse...";
			this.btnBrowseBackupLocation.Click += new System.EventHandler(this.btnBrowseBackupLocation_Click);
			// 
			// chkStartWithWindows
			// 
			this.chkStartWithWindows.Location = new System.Drawing.Point(168, 239);
			this.chkStartWithWindows.Name = "chkStartWithWindows";
			this.chkStartWithWindows.Size = new System.Drawing.Size(240, 20);
			this.chkStartWithWindows.TabIndex = 17;
			this.chkStartWithWindows.Text = "Start with Windows";
			// 
			// btnOK
			// 
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(252, 275);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 18;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(333, 275);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 19;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// SetOption
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(420, 310);
			this.Controls.Add(this.lblMailServerType);
			this.Controls.Add(this.cboMailServerType);
			this.Controls.Add(this.lblSMTPServerAddress);
			this.Controls.Add(this.txtSMTPServerAddress);
			this.Controls.Add(this.lblSMTPServerPort);
			this.Controls.Add(this.txtSMTPServerPort);
			this.Controls.Add(this.lblDNSServerAddress);
			this.Controls.Add(this.txtDNSServerAddress);
			this.Controls.Add(this.lblHostName);
			this.Controls.Add(this.txtHostName);
			this.Controls.Add(this.lblDefaultFromEmailAddress);
			this.Controls.Add(this.txtDefaultFromEmailAddress);
			this.Controls.Add(this.lblDefaultRecipientEmailAddress);
			this.Controls.Add(this.txtDefaultRecipientEmailAddress);
			this.Controls.Add(this.lblDefaultBackupLocation);
			this.Controls.Add(this.txtDefaultBackupLocation);
			this.Controls.Add(this.btnBrowseBackupLocation);
			this.Controls.Add(this.chkStartWithWindows);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SetOption";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnBrowseBackupLocation_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Reset clears what an earlier click left on the shared browser, such as the last
				// selected path, before the browser is shown again.
				this.folderBrowserDialog1.Reset();
				this.folderBrowserDialog1.ShowNewFolderButton = true;
				// Only OK in the browser changes the text box; cancelling the browser keeps
				// whatever was typed or chosen before.
				if (this.folderBrowserDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					this.txtDefaultBackupLocation.Text = this.folderBrowserDialog1.SelectedPath;
				}
			}
			catch (Exception ex) { ExceptionLogger.Log(ex); }
		}

		/// <summary>
		/// Sets every value on Option and writes them all with Option.Update, which also sets or
		/// removes the autostart entry.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// The list holds MailServerType values themselves, so the selected item casts straight
			// back to the enum.
			Option.ServerType = (MailServerType)this.cboMailServerType.SelectedItem;
			Option.SMTPServerAddress = this.txtSMTPServerAddress.Text;
			Option.SMTPServerPort = this.txtSMTPServerPort.Text;
			Option.DNSServerAddress = this.txtDNSServerAddress.Text;
			Option.HostName = this.txtHostName.Text;
			Option.DefaultFromEmailAddress = this.txtDefaultFromEmailAddress.Text;
			Option.DefaultRecipientEmailAddress = this.txtDefaultRecipientEmailAddress.Text;
			Option.DefaultBackupLocation = this.txtDefaultBackupLocation.Text;
			Option.StartWithWindows = this.chkStartWithWindows.Checked;
			// Called once, after all nine assignments, so it sees the complete new set of values
			// at the same time.
			Option.Update();
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
