using System;
using System.Drawing;
using System.Windows.Forms;
using ixnelia.controls;

namespace EasyTimePlanner
{
	public partial class TaskPane
	{
		private System.ComponentModel.IContainer components = null;
		private TaskListBox listBox;
		private Panel editPanel;
		private TextBox txtTitle;
		private NullableDateTimePicker dtpStartDate;
		private NullableDateTimePicker dtpDeadline;
		
		/// <summary>
		/// Disposes resources used by the control.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
				// Detaches from the shared timer, which lives on with the form.
				Timer = null;
				if (_dateFont != null) {
					_dateFont.Dispose();
					_dateFont = null;
				}
				if (_completedFont != null) {
					_completedFont.Dispose();
					_completedFont = null;
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Creates the list and the in-place editor, which stays hidden until an edit starts.
		/// </summary>
		private void InitializeComponent()
		{
			this.listBox = new EasyTimePlanner.TaskListBox();
			this.editPanel = new System.Windows.Forms.Panel();
			this.txtTitle = new System.Windows.Forms.TextBox();
			this.dtpStartDate = new ixnelia.controls.NullableDateTimePicker();
			this.dtpDeadline = new ixnelia.controls.NullableDateTimePicker();
			this.editPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// listBox
			// 
			this.listBox.AllowDrop = true;
			this.listBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.listBox.IntegralHeight = false;
			this.listBox.Name = "listBox";
			this.listBox.TabIndex = 0;
			this.listBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBox_DrawItem);
			this.listBox.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.listBox_MeasureItem);
			this.listBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listBox_MouseDown);
			this.listBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listBox_MouseMove);
			this.listBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listBox_MouseUp);
			this.listBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBox_MouseDoubleClick);
			this.listBox.MouseWheel += new System.ComponentModel.CancelEventHandler(this.listBox_MouseWheel);
			this.listBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.listBox_DragOver);
			this.listBox.DragOver += new System.Windows.Forms.DragEventHandler(this.listBox_DragOver);
			this.listBox.DragLeave += new System.EventHandler(this.listBox_DragLeave);
			this.listBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.listBox_DragDrop);
			this.listBox.SizeChanged += new System.EventHandler(this.listBox_SizeChanged);
			// 
			// editPanel
			// 
			this.editPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.editPanel.Controls.Add(this.txtTitle);
			this.editPanel.Controls.Add(this.dtpStartDate);
			this.editPanel.Controls.Add(this.dtpDeadline);
			this.editPanel.Name = "editPanel";
			this.editPanel.TabIndex = 1;
			this.editPanel.Visible = false;
			this.editPanel.Leave += new System.EventHandler(this.editPanel_Leave);
			// 
			// txtTitle
			// 
			this.txtTitle.Location = new System.Drawing.Point(0, 0);
			this.txtTitle.Name = "txtTitle";
			this.txtTitle.TabIndex = 0;
			// 
			// dtpStartDate
			// 
			this.dtpStartDate.Name = "dtpStartDate";
			this.dtpStartDate.TabIndex = 1;
			// 
			// dtpDeadline
			// 
			this.dtpDeadline.Name = "dtpDeadline";
			this.dtpDeadline.TabIndex = 2;
			// 
			// TaskPane
			// 
			this.Controls.Add(this.editPanel);
			this.Controls.Add(this.listBox);
			this.Name = "TaskPane";
			this.editPanel.ResumeLayout(false);
			this.editPanel.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
