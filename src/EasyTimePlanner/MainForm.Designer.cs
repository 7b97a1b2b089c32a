using System;
using System.Threading;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using GS.Forms;
namespace EasyTimePlanner
{
	public partial class MainForm
	{
		private System.ComponentModel.IContainer components;
        private TaskPane taskPane1;
        private TaskPane taskPane2;
        private TaskPane taskPane3;
        private TaskPane taskPane4;
        private NotifyIcon notifyIcon;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem miShow;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem miExit;
        private MenuStrip mainMenu;
        private ToolStripMenuItem miTasks;
        private ToolStripMenuItem miView;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem miExit1;
        private ToolStripMenuItem miIncreaseFont;
        private ToolStripMenuItem miDecreaseFont;
        private ToolStripMenuItem miRestoreDefault;
        private ToolStripMenuItem miSettings;
        private ToolStripMenuItem miHelpSystem;
        private ToolStripMenuItem miHelp;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem miAbout;
        private ToolStripMenuItem miRegistration;
        private System.Windows.Forms.Timer timer;
        private CrossSplitter crossSplitter1;
        private ToolStripMenuItem miUpdate;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripMenuItem miUndo;
		private ToolStripMenuItem miRedo;
		private ToolStripSeparator toolStripMenuItem1;
		private ToolStripMenuItem miDeleteCompleted;
		private ToolStripMenuItem miEdit;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem miPrint;
		private ToolStripMenuItem miPrintPreview;
		private ToolStripMenuItem miPrinterSetup;
		private PageSetupDialog pageSetupDialog;
		private PrintPreviewDialog printPreviewDialog;
		private PrintDocument printDocument;
		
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.crossSplitter1 = new GS.Forms.CrossSplitter();
			this.taskPane1 = new EasyTimePlanner.TaskPane();
			this.taskPane3 = new EasyTimePlanner.TaskPane();
			this.taskPane4 = new EasyTimePlanner.TaskPane();
			this.taskPane2 = new EasyTimePlanner.TaskPane();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miShow = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.miExit = new System.Windows.Forms.ToolStripMenuItem();
			this.mainMenu = new System.Windows.Forms.MenuStrip();
			this.miTasks = new System.Windows.Forms.ToolStripMenuItem();
			this.miSettings = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.miPrinterSetup = new System.Windows.Forms.ToolStripMenuItem();
			this.miPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
			this.miPrint = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.miExit1 = new System.Windows.Forms.ToolStripMenuItem();
			this.miEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.miUndo = new System.Windows.Forms.ToolStripMenuItem();
			this.miRedo = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.miDeleteCompleted = new System.Windows.Forms.ToolStripMenuItem();
			this.miView = new System.Windows.Forms.ToolStripMenuItem();
			this.miIncreaseFont = new System.Windows.Forms.ToolStripMenuItem();
			this.miDecreaseFont = new System.Windows.Forms.ToolStripMenuItem();
			this.miRestoreDefault = new System.Windows.Forms.ToolStripMenuItem();
			this.miHelpSystem = new System.Windows.Forms.ToolStripMenuItem();
			this.miHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.miRegistration = new System.Windows.Forms.ToolStripMenuItem();
			this.miUpdate = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.miAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.pageSetupDialog = new System.Windows.Forms.PageSetupDialog();
			this.printPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
			this.printDocument = new System.Drawing.Printing.PrintDocument();
			this.crossSplitter1.Panel1.SuspendLayout();
			this.crossSplitter1.Panel2.SuspendLayout();
			this.crossSplitter1.Panel3.SuspendLayout();
			this.crossSplitter1.Panel4.SuspendLayout();
			this.crossSplitter1.SuspendLayout();
			this.contextMenu.SuspendLayout();
			this.mainMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// crossSplitter1
			// 
			resources.ApplyResources(this.crossSplitter1, "crossSplitter1");
			this.crossSplitter1.MinPanelSize = new System.Drawing.Size(10, 10);
			this.crossSplitter1.Name = "crossSplitter1";
			// 
			// crossSplitter1.Panel1
			// 
			this.crossSplitter1.Panel1.Controls.Add(this.taskPane1);
			resources.ApplyResources(this.crossSplitter1.Panel1, "crossSplitter1.Panel1");
			this.crossSplitter1.Panel1.Name = "Panel1";
			// 
			// crossSplitter1.Panel2
			// 
			this.crossSplitter1.Panel2.Controls.Add(this.taskPane2);
			resources.ApplyResources(this.crossSplitter1.Panel2, "crossSplitter1.Panel2");
			this.crossSplitter1.Panel2.Name = "Panel2";
			// 
			// crossSplitter1.Panel3
			// 
			this.crossSplitter1.Panel3.Controls.Add(this.taskPane3);
			resources.ApplyResources(this.crossSplitter1.Panel3, "crossSplitter1.Panel3");
			this.crossSplitter1.Panel3.Name = "Panel3";
			// 
			// crossSplitter1.Panel4
			// 
			this.crossSplitter1.Panel4.Controls.Add(this.taskPane4);
			resources.ApplyResources(this.crossSplitter1.Panel4, "crossSplitter1.Panel4");
			this.crossSplitter1.Panel4.Name = "Panel4";
			this.crossSplitter1.RatioX = 0.5D;
			this.crossSplitter1.RatioY = 0.5D;
			// 
			// taskPane1
			// 
			this.taskPane1.BackColor = System.Drawing.Color.Linen;
			resources.ApplyResources(this.taskPane1, "taskPane1");
			this.taskPane1.Name = "taskPane1";
			this.taskPane1.NeighbourDown = this.taskPane3;
			this.taskPane1.NeighbourLeft = null;
			this.taskPane1.NeighbourRight = this.taskPane2;
			this.taskPane1.NeighbourUp = null;
			this.taskPane1.Tag = "1";
			this.taskPane1.Timer = this.timer;
			// 
			// taskPane3
			// 
			this.taskPane3.BackColor = System.Drawing.Color.Honeydew;
			resources.ApplyResources(this.taskPane3, "taskPane3");
			this.taskPane3.Name = "taskPane3";
			this.taskPane3.NeighbourDown = null;
			this.taskPane3.NeighbourLeft = null;
			this.taskPane3.NeighbourRight = this.taskPane4;
			this.taskPane3.NeighbourUp = this.taskPane1;
			this.taskPane3.Tag = "3";
			this.taskPane3.Timer = this.timer;
			// 
			// taskPane4
			// 
			this.taskPane4.BackColor = System.Drawing.Color.WhiteSmoke;
			resources.ApplyResources(this.taskPane4, "taskPane4");
			this.taskPane4.Name = "taskPane4";
			this.taskPane4.NeighbourDown = null;
			this.taskPane4.NeighbourLeft = this.taskPane3;
			this.taskPane4.NeighbourRight = null;
			this.taskPane4.NeighbourUp = this.taskPane2;
			this.taskPane4.Tag = "4";
			this.taskPane4.Timer = this.timer;
			// 
			// taskPane2
			// 
			this.taskPane2.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			resources.ApplyResources(this.taskPane2, "taskPane2");
			this.taskPane2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.taskPane2.Name = "taskPane2";
			this.taskPane2.NeighbourDown = this.taskPane4;
			this.taskPane2.NeighbourLeft = this.taskPane1;
			this.taskPane2.NeighbourRight = null;
			this.taskPane2.NeighbourUp = null;
			this.taskPane2.Tag = "2";
			this.taskPane2.Timer = this.timer;
			// 
			// timer
			// 
			this.timer.Enabled = true;
			this.timer.Interval = 50;
			// 
			// notifyIcon
			// 
			resources.ApplyResources(this.notifyIcon, "notifyIcon");
			this.notifyIcon.ContextMenuStrip = this.contextMenu;
			this.notifyIcon.Tag = "";
			this.notifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseClick);
			// 
			// contextMenu
			// 
			this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.miShow,
									this.toolStripSeparator1,
									this.miExit});
			this.contextMenu.Name = "contextMenu";
			resources.ApplyResources(this.contextMenu, "contextMenu");
			this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_Opening);
			// 
			// miShow
			// 
			resources.ApplyResources(this.miShow, "miShow");
			this.miShow.Name = "miShow";
			this.miShow.Click += new System.EventHandler(this.miShow_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// miExit
			// 
			this.miExit.Name = "miExit";
			resources.ApplyResources(this.miExit, "miExit");
			this.miExit.Click += new System.EventHandler(this.miExit_Click);
			// 
			// mainMenu
			// 
			this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.miTasks,
									this.miEdit,
									this.miView,
									this.miHelpSystem});
			this.mainMenu.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			resources.ApplyResources(this.mainMenu, "mainMenu");
			this.mainMenu.Name = "mainMenu";
			// 
			// miTasks
			// 
			this.miTasks.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.miSettings,
									this.toolStripSeparator3,
									this.miPrinterSetup,
									this.miPrintPreview,
									this.miPrint,
									this.toolStripSeparator2,
									this.miExit1});
			this.miTasks.Name = "miTasks";
			resources.ApplyResources(this.miTasks, "miTasks");
			// 
			// miSettings
			// 
			this.miSettings.Name = "miSettings";
			resources.ApplyResources(this.miSettings, "miSettings");
			this.miSettings.Click += new System.EventHandler(this.miSettings_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			// 
			// miPrinterSetup
			// 
			this.miPrinterSetup.Name = "miPrinterSetup";
			resources.ApplyResources(this.miPrinterSetup, "miPrinterSetup");
			this.miPrinterSetup.Click += new System.EventHandler(this.miPrinterSetup_Click);
			// 
			// miPrintPreview
			// 
			this.miPrintPreview.Name = "miPrintPreview";
			resources.ApplyResources(this.miPrintPreview, "miPrintPreview");
			this.miPrintPreview.Click += new System.EventHandler(this.miPrintPreview_Click);
			// 
			// miPrint
			// 
			this.miPrint.Name = "miPrint";
			resources.ApplyResources(this.miPrint, "miPrint");
			this.miPrint.Click += new System.EventHandler(this.miPrint_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// miExit1
			// 
			this.miExit1.Name = "miExit1";
			resources.ApplyResources(this.miExit1, "miExit1");
			this.miExit1.Click += new System.EventHandler(this.miExit_Click);
			// 
			// miEdit
			// 
			this.miEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.miUndo,
									this.miRedo,
									this.toolStripMenuItem1,
									this.miDeleteCompleted});
			this.miEdit.Name = "miEdit";
			resources.ApplyResources(this.miEdit, "miEdit");
			this.miEdit.DropDownOpening += new System.EventHandler(this.miEdit_DropDownOpening);
			this.miEdit.DropDownClosed += new System.EventHandler(this.miEdit_DropDownClosed);
			// 
			// miUndo
			// 
			this.miUndo.Name = "miUndo";
			resources.ApplyResources(this.miUndo, "miUndo");
			this.miUndo.Click += new System.EventHandler(this.miUndo_Click);
			// 
			// miRedo
			// 
			this.miRedo.Name = "miRedo";
			resources.ApplyResources(this.miRedo, "miRedo");
			this.miRedo.Click += new System.EventHandler(this.miRedo_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			// 
			// miDeleteCompleted
			// 
			this.miDeleteCompleted.Name = "miDeleteCompleted";
			resources.ApplyResources(this.miDeleteCompleted, "miDeleteCompleted");
			this.miDeleteCompleted.Click += new System.EventHandler(this.miDeleteCompleted_Click);
			// 
			// miView
			// 
			this.miView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.miIncreaseFont,
									this.miDecreaseFont,
									this.miRestoreDefault});
			this.miView.Name = "miView";
			resources.ApplyResources(this.miView, "miView");
			// 
			// miIncreaseFont
			// 
			this.miIncreaseFont.Name = "miIncreaseFont";
			resources.ApplyResources(this.miIncreaseFont, "miIncreaseFont");
			this.miIncreaseFont.Click += new System.EventHandler(this.miIncreaseFont_Click);
			// 
			// miDecreaseFont
			// 
			this.miDecreaseFont.Name = "miDecreaseFont";
			resources.ApplyResources(this.miDecreaseFont, "miDecreaseFont");
			this.miDecreaseFont.Click += new System.EventHandler(this.miDecreaseFont_Click);
			// 
			// miRestoreDefault
			// 
			this.miRestoreDefault.Name = "miRestoreDefault";
			resources.ApplyResources(this.miRestoreDefault, "miRestoreDefault");
			this.miRestoreDefault.Click += new System.EventHandler(this.miRestoreDefault_Click);
			// 
			// miHelpSystem
			// 
			this.miHelpSystem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.miHelp,
									this.toolStripSeparator4,
									this.miRegistration,
									this.miUpdate,
									this.toolStripSeparator5,
									this.miAbout});
			this.miHelpSystem.Name = "miHelpSystem";
			resources.ApplyResources(this.miHelpSystem, "miHelpSystem");
			// 
			// miHelp
			// 
			this.miHelp.Name = "miHelp";
			resources.ApplyResources(this.miHelp, "miHelp");
			this.miHelp.Click += new System.EventHandler(this.miHelp_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
			// 
			// miRegistration
			// 
			this.miRegistration.Name = "miRegistration";
			resources.ApplyResources(this.miRegistration, "miRegistration");
			this.miRegistration.Click += new System.EventHandler(this.miRegistration_Click);
			// 
			// miUpdate
			// 
			this.miUpdate.Name = "miUpdate";
			resources.ApplyResources(this.miUpdate, "miUpdate");
			this.miUpdate.Click += new System.EventHandler(this.miUpdate_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
			// 
			// miAbout
			// 
			this.miAbout.Name = "miAbout";
			resources.ApplyResources(this.miAbout, "miAbout");
			this.miAbout.Click += new System.EventHandler(this.miAbout_Click);
			// 
			// printPreviewDialog
			// 
			resources.ApplyResources(this.printPreviewDialog, "printPreviewDialog");
			this.printPreviewDialog.Document = this.printDocument;
			this.printPreviewDialog.Name = "printPreviewDialog";
			this.printPreviewDialog.UseAntiAlias = true;
			// 
			// MainForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.Controls.Add(this.crossSplitter1);
			this.Controls.Add(this.mainMenu);
			this.DoubleBuffered = true;
			this.KeyPreview = true;
			this.MainMenuStrip = this.mainMenu;
			this.Name = "MainForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Deactivate += new System.EventHandler(this.MainForm_Deactivate);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.Activated += new System.EventHandler(this.MainForm_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Resize += new System.EventHandler(this.MainForm_Resize);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
			this.crossSplitter1.Panel1.ResumeLayout(false);
			this.crossSplitter1.Panel2.ResumeLayout(false);
			this.crossSplitter1.Panel3.ResumeLayout(false);
			this.crossSplitter1.Panel4.ResumeLayout(false);
			this.crossSplitter1.ResumeLayout(false);
			this.contextMenu.ResumeLayout(false);
			this.mainMenu.ResumeLayout(false);
			this.mainMenu.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
