using System;
using System.Drawing;
using System.Windows.Forms;

namespace EasyTimePlanner
{
	public partial class PrintPageSelectionForm
	{
		private System.ComponentModel.IContainer components = null;
		private Label lblPrinter;
		private ComboBox cbPrinters;
		private RadioButton rbAllPages;
		private RadioButton rbRange;
		private NumericUpDown nudFrom;
		private Label lblTo;
		private NumericUpDown nudTo;
		private Label lblMargins;
		private Label lblLeft;
		private NumericUpDown nudLeft;
		private Label lblRight;
		private NumericUpDown nudRight;
		private Label lblTop;
		private NumericUpDown nudTop;
		private Label lblBottom;
		private NumericUpDown nudBottom;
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
			this.lblPrinter = new System.Windows.Forms.Label();
			this.cbPrinters = new System.Windows.Forms.ComboBox();
			this.rbAllPages = new System.Windows.Forms.RadioButton();
			this.rbRange = new System.Windows.Forms.RadioButton();
			this.nudFrom = new System.Windows.Forms.NumericUpDown();
			this.lblTo = new System.Windows.Forms.Label();
			this.nudTo = new System.Windows.Forms.NumericUpDown();
			this.lblMargins = new System.Windows.Forms.Label();
			this.lblLeft = new System.Windows.Forms.Label();
			this.nudLeft = new System.Windows.Forms.NumericUpDown();
			this.lblRight = new System.Windows.Forms.Label();
			this.nudRight = new System.Windows.Forms.NumericUpDown();
			this.lblTop = new System.Windows.Forms.Label();
			this.nudTop = new System.Windows.Forms.NumericUpDown();
			this.lblBottom = new System.Windows.Forms.Label();
			this.nudBottom = new System.Windows.Forms.NumericUpDown();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.nudFrom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudTo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudTop)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudBottom)).BeginInit();
			this.SuspendLayout();
			// 
			// lblPrinter
			// 
			this.lblPrinter.Location = new System.Drawing.Point(12, 15);
			this.lblPrinter.Name = "lblPrinter";
			this.lblPrinter.Size = new System.Drawing.Size(70, 20);
			this.lblPrinter.TabIndex = 0;
			this.lblPrinter.Text = Local.PrintPrinter;
			// 
			// cbPrinters
			// 
			this.cbPrinters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPrinters.Location = new System.Drawing.Point(88, 12);
			this.cbPrinters.Name = "cbPrinters";
			this.cbPrinters.Size = new System.Drawing.Size(264, 21);
			this.cbPrinters.TabIndex = 1;
			this.cbPrinters.SelectedIndexChanged += new System.EventHandler(this.cbPrinters_SelectedIndexChanged);
			// 
			// rbAllPages
			// 
			this.rbAllPages.Checked = true;
			this.rbAllPages.Location = new System.Drawing.Point(12, 44);
			this.rbAllPages.Name = "rbAllPages";
			this.rbAllPages.Size = new System.Drawing.Size(340, 24);
			this.rbAllPages.TabIndex = 2;
			this.rbAllPages.TabStop = true;
			// 
			// rbRange
			// 
			this.rbRange.Location = new System.Drawing.Point(12, 70);
			this.rbRange.Name = "rbRange";
			this.rbRange.Size = new System.Drawing.Size(100, 24);
			this.rbRange.TabIndex = 3;
			this.rbRange.Text = Local.PrintPagesFrom;
			this.rbRange.CheckedChanged += new System.EventHandler(this.rbRange_CheckedChanged);
			// 
			// nudFrom
			// 
			this.nudFrom.Enabled = false;
			this.nudFrom.Location = new System.Drawing.Point(115, 72);
			this.nudFrom.Maximum = new decimal(new int[] { 1, 0, 0, 0});
			this.nudFrom.Minimum = new decimal(new int[] { 1, 0, 0, 0});
			this.nudFrom.Name = "nudFrom";
			this.nudFrom.Size = new System.Drawing.Size(60, 20);
			this.nudFrom.TabIndex = 4;
			this.nudFrom.Value = new decimal(new int[] { 1, 0, 0, 0});
			this.nudFrom.ValueChanged += new System.EventHandler(this.nudFrom_ValueChanged);
			// 
			// lblTo
			// 
			this.lblTo.Location = new System.Drawing.Point(185, 75);
			this.lblTo.Name = "lblTo";
			this.lblTo.Size = new System.Drawing.Size(40, 20);
			this.lblTo.TabIndex = 5;
			this.lblTo.Text = Local.PrintPagesTo;
			// 
			// nudTo
			// 
			this.nudTo.Enabled = false;
			this.nudTo.Location = new System.Drawing.Point(230, 72);
			this.nudTo.Maximum = new decimal(new int[] { 1, 0, 0, 0});
			this.nudTo.Minimum = new decimal(new int[] { 1, 0, 0, 0});
			this.nudTo.Name = "nudTo";
			this.nudTo.Size = new System.Drawing.Size(60, 20);
			this.nudTo.TabIndex = 6;
			this.nudTo.Value = new decimal(new int[] { 1, 0, 0, 0});
			this.nudTo.ValueChanged += new System.EventHandler(this.nudTo_ValueChanged);
			// 
			// lblMargins
			// 
			this.lblMargins.Location = new System.Drawing.Point(12, 108);
			this.lblMargins.Name = "lblMargins";
			this.lblMargins.Size = new System.Drawing.Size(340, 20);
			this.lblMargins.TabIndex = 7;
			this.lblMargins.Text = Local.PrintMargins;
			// 
			// lblLeft
			// 
			this.lblLeft.Location = new System.Drawing.Point(12, 135);
			this.lblLeft.Name = "lblLeft";
			this.lblLeft.Size = new System.Drawing.Size(70, 20);
			this.lblLeft.TabIndex = 8;
			this.lblLeft.Text = Local.PrintMarginLeft;
			// 
			// nudLeft
			// 
			this.nudLeft.Location = new System.Drawing.Point(88, 132);
			this.nudLeft.Maximum = new decimal(new int[] { 200, 0, 0, 0});
			this.nudLeft.Minimum = new decimal(new int[] { 0, 0, 0, 0});
			this.nudLeft.Name = "nudLeft";
			this.nudLeft.Size = new System.Drawing.Size(70, 20);
			this.nudLeft.TabIndex = 9;
			this.nudLeft.ValueChanged += new System.EventHandler(this.margin_ValueChanged);
			// 
			// lblRight
			// 
			this.lblRight.Location = new System.Drawing.Point(188, 135);
			this.lblRight.Name = "lblRight";
			this.lblRight.Size = new System.Drawing.Size(70, 20);
			this.lblRight.TabIndex = 10;
			this.lblRight.Text = Local.PrintMarginRight;
			// 
			// nudRight
			// 
			this.nudRight.Location = new System.Drawing.Point(264, 132);
			this.nudRight.Maximum = new decimal(new int[] { 200, 0, 0, 0});
			this.nudRight.Minimum = new decimal(new int[] { 0, 0, 0, 0});
			this.nudRight.Name = "nudRight";
			this.nudRight.Size = new System.Drawing.Size(70, 20);
			this.nudRight.TabIndex = 11;
			this.nudRight.ValueChanged += new System.EventHandler(this.margin_ValueChanged);
			// 
			// lblTop
			// 
			this.lblTop.Location = new System.Drawing.Point(12, 161);
			this.lblTop.Name = "lblTop";
			this.lblTop.Size = new System.Drawing.Size(70, 20);
			this.lblTop.TabIndex = 12;
			this.lblTop.Text = Local.PrintMarginTop;
			// 
			// nudTop
			// 
			this.nudTop.Location = new System.Drawing.Point(88, 158);
			this.nudTop.Maximum = new decimal(new int[] { 200, 0, 0, 0});
			this.nudTop.Minimum = new decimal(new int[] { 0, 0, 0, 0});
			this.nudTop.Name = "nudTop";
			this.nudTop.Size = new System.Drawing.Size(70, 20);
			this.nudTop.TabIndex = 13;
			this.nudTop.ValueChanged += new System.EventHandler(this.margin_ValueChanged);
			// 
			// lblBottom
			// 
			this.lblBottom.Location = new System.Drawing.Point(188, 161);
			this.lblBottom.Name = "lblBottom";
			this.lblBottom.Size = new System.Drawing.Size(70, 20);
			this.lblBottom.TabIndex = 14;
			this.lblBottom.Text = Local.PrintMarginBottom;
			// 
			// nudBottom
			// 
			this.nudBottom.Location = new System.Drawing.Point(264, 158);
			this.nudBottom.Maximum = new decimal(new int[] { 200, 0, 0, 0});
			this.nudBottom.Minimum = new decimal(new int[] { 0, 0, 0, 0});
			this.nudBottom.Name = "nudBottom";
			this.nudBottom.Size = new System.Drawing.Size(70, 20);
			this.nudBottom.TabIndex = 15;
			this.nudBottom.ValueChanged += new System.EventHandler(this.margin_ValueChanged);
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(196, 196);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 16;
			this.btnOK.Text = Local.DialogOK;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(277, 196);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 17;
			this.btnCancel.Text = Local.DialogCancel;
			// 
			// PrintPageSelectionForm
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(364, 231);
			this.Controls.Add(this.lblPrinter);
			this.Controls.Add(this.cbPrinters);
			this.Controls.Add(this.rbAllPages);
			this.Controls.Add(this.rbRange);
			this.Controls.Add(this.nudFrom);
			this.Controls.Add(this.lblTo);
			this.Controls.Add(this.nudTo);
			this.Controls.Add(this.lblMargins);
			this.Controls.Add(this.lblLeft);
			this.Controls.Add(this.nudLeft);
			this.Controls.Add(this.lblRight);
			this.Controls.Add(this.nudRight);
			this.Controls.Add(this.lblTop);
			this.Controls.Add(this.nudTop);
			this.Controls.Add(this.lblBottom);
			this.Controls.Add(this.nudBottom);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrintPageSelectionForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = Local.PrintTitle;
			((System.ComponentModel.ISupportInitialize)(this.nudFrom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudTo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudTop)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudBottom)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
