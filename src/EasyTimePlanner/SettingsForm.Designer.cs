using System;
using System.Drawing;
using System.Windows.Forms;

namespace EasyTimePlanner
{
	public partial class SettingsForm
	{
		private System.ComponentModel.IContainer components = null;
		internal Label label1;
		internal Label label2;
		internal Label label3;
		internal Label label4;
		private Label lblHotkey;
		internal HotkeyEditBox hotkeyEdit;
		private Label lblDateFormat;
		internal ComboBox cbDateFormats;
		internal CheckBox chkTopMost;
		internal CheckBox chkShowInTaskbar;
		internal CheckBox chkMinimizeByClose;
		private Button btnOK;
		private Button btnCancel;
		private ContextMenuStrip colorMenu;
		private ToolStripMenuItem miBackColor;
		private ToolStripMenuItem miForeColor;
		private ToolStripMenuItem miFont;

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
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.lblHotkey = new System.Windows.Forms.Label();
			this.hotkeyEdit = new EasyTimePlanner.HotkeyEditBox();
			this.lblDateFormat = new System.Windows.Forms.Label();
			this.cbDateFormats = new System.Windows.Forms.ComboBox();
			this.chkTopMost = new System.Windows.Forms.CheckBox();
			this.chkShowInTaskbar = new System.Windows.Forms.CheckBox();
			this.chkMinimizeByClose = new System.Windows.Forms.CheckBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.colorMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miBackColor = new System.Windows.Forms.ToolStripMenuItem();
			this.miForeColor = new System.Windows.Forms.ToolStripMenuItem();
			this.miFont = new System.Windows.Forms.ToolStripMenuItem();
			this.colorMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label1.Location = new System.Drawing.Point(12, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(170, 60);
			this.label1.TabIndex = 0;
			this.label1.Text = Local.SettingsSampleText;
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label_MouseUp);
			// 
			// label2
			// 
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label2.Location = new System.Drawing.Point(188, 12);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(170, 60);
			this.label2.TabIndex = 1;
			this.label2.Text = Local.SettingsSampleText;
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label_MouseUp);
			// 
			// label3
			// 
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label3.Location = new System.Drawing.Point(12, 78);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(170, 60);
			this.label3.TabIndex = 2;
			this.label3.Text = Local.SettingsSampleText;
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label_MouseUp);
			// 
			// label4
			// 
			this.label4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label4.Location = new System.Drawing.Point(188, 78);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(170, 60);
			this.label4.TabIndex = 3;
			this.label4.Text = Local.SettingsSampleText;
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label_MouseUp);
			// 
			// lblHotkey
			// 
			this.lblHotkey.Location = new System.Drawing.Point(12, 153);
			this.lblHotkey.Name = "lblHotkey";
			this.lblHotkey.Size = new System.Drawing.Size(122, 20);
			this.lblHotkey.TabIndex = 4;
			this.lblHotkey.Text = Local.SettingsHotkey;
			// 
			// hotkeyEdit
			// 
			this.hotkeyEdit.Location = new System.Drawing.Point(140, 150);
			this.hotkeyEdit.Name = "hotkeyEdit";
			this.hotkeyEdit.Size = new System.Drawing.Size(218, 20);
			this.hotkeyEdit.TabIndex = 5;
			// 
			// lblDateFormat
			// 
			this.lblDateFormat.Location = new System.Drawing.Point(12, 182);
			this.lblDateFormat.Name = "lblDateFormat";
			this.lblDateFormat.Size = new System.Drawing.Size(122, 20);
			this.lblDateFormat.TabIndex = 6;
			this.lblDateFormat.Text = Local.SettingsDateFormat;
			// 
			// cbDateFormats
			// 
			this.cbDateFormats.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDateFormats.Location = new System.Drawing.Point(140, 179);
			this.cbDateFormats.Name = "cbDateFormats";
			this.cbDateFormats.Size = new System.Drawing.Size(218, 21);
			this.cbDateFormats.TabIndex = 7;
			// 
			// chkTopMost
			// 
			this.chkTopMost.Location = new System.Drawing.Point(12, 210);
			this.chkTopMost.Name = "chkTopMost";
			this.chkTopMost.Size = new System.Drawing.Size(346, 24);
			this.chkTopMost.TabIndex = 8;
			this.chkTopMost.Text = Local.SettingsTopMost;
			// 
			// chkShowInTaskbar
			// 
			this.chkShowInTaskbar.Location = new System.Drawing.Point(12, 234);
			this.chkShowInTaskbar.Name = "chkShowInTaskbar";
			this.chkShowInTaskbar.Size = new System.Drawing.Size(346, 24);
			this.chkShowInTaskbar.TabIndex = 9;
			this.chkShowInTaskbar.Text = Local.SettingsShowInTaskbar;
			// 
			// chkMinimizeByClose
			// 
			this.chkMinimizeByClose.Location = new System.Drawing.Point(12, 258);
			this.chkMinimizeByClose.Name = "chkMinimizeByClose";
			this.chkMinimizeByClose.Size = new System.Drawing.Size(346, 24);
			this.chkMinimizeByClose.TabIndex = 10;
			this.chkMinimizeByClose.Text = Local.SettingsMinimizeByClose;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(202, 294);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 11;
			this.btnOK.Text = Local.DialogOK;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(283, 294);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 12;
			this.btnCancel.Text = Local.DialogCancel;
			// 
			// colorMenu
			// 
			this.colorMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miBackColor,
			this.miForeColor,
			this.miFont});
			this.colorMenu.Name = "colorMenu";
			// 
			// miBackColor
			// 
			this.miBackColor.Name = "miBackColor";
			this.miBackColor.Text = Local.SettingsBackColor;
			this.miBackColor.Click += new System.EventHandler(this.miBackColor_Click);
			// 
			// miForeColor
			// 
			this.miForeColor.Name = "miForeColor";
			this.miForeColor.Text = Local.SettingsForeColor;
			this.miForeColor.Click += new System.EventHandler(this.miForeColor_Click);
			// 
			// miFont
			// 
			this.miFont.Name = "miFont";
			this.miFont.Text = Local.SettingsFont;
			this.miFont.Click += new System.EventHandler(this.miFont_Click);
			// 
			// SettingsForm
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(370, 329);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.lblHotkey);
			this.Controls.Add(this.hotkeyEdit);
			this.Controls.Add(this.lblDateFormat);
			this.Controls.Add(this.cbDateFormats);
			this.Controls.Add(this.chkTopMost);
			this.Controls.Add(this.chkShowInTaskbar);
			this.Controls.Add(this.chkMinimizeByClose);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SettingsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = Local.SettingsTitle;
			this.colorMenu.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
