using System;
using System.Drawing;
using System.Windows.Forms;

namespace EasyTimePlanner
{
	public partial class RegForm
	{
		private System.ComponentModel.IContainer components = null;
		private Label lblEmail;
		private TextBox txtEmail;
		private Label lblSerial;
		private TextBox txtSerial;
		private Button btnOK;
		private Button btnCancel;

		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblEmail = new System.Windows.Forms.Label();
			this.txtEmail = new System.Windows.Forms.TextBox();
			this.lblSerial = new System.Windows.Forms.Label();
			this.txtSerial = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblEmail
			// 
			this.lblEmail.Location = new System.Drawing.Point(12, 15);
			this.lblEmail.Name = "lblEmail";
			this.lblEmail.Size = new System.Drawing.Size(100, 20);
			this.lblEmail.TabIndex = 0;
			this.lblEmail.Text = Local.RegEmail;
			// 
			// txtEmail
			// 
			this.txtEmail.Location = new System.Drawing.Point(118, 12);
			this.txtEmail.Name = "txtEmail";
			this.txtEmail.Size = new System.Drawing.Size(294, 20);
			this.txtEmail.TabIndex = 1;
			// 
			// lblSerial
			// 
			this.lblSerial.Location = new System.Drawing.Point(12, 44);
			this.lblSerial.Name = "lblSerial";
			this.lblSerial.Size = new System.Drawing.Size(100, 20);
			this.lblSerial.TabIndex = 2;
			this.lblSerial.Text = Local.RegSerial;
			// 
			// txtSerial
			// 
			this.txtSerial.Location = new System.Drawing.Point(118, 41);
			this.txtSerial.Name = "txtSerial";
			this.txtSerial.Size = new System.Drawing.Size(294, 20);
			this.txtSerial.TabIndex = 3;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(256, 75);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = Local.DialogOK;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(337, 75);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = Local.DialogCancel;
			// 
			// RegForm
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(424, 110);
			this.Controls.Add(this.lblEmail);
			this.Controls.Add(this.txtEmail);
			this.Controls.Add(this.lblSerial);
			this.Controls.Add(this.txtSerial);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RegForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = Local.RegTitle;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
