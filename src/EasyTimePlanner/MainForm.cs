/*
 * Main window of a task planner that shows four task panes in a two-by-two splitter and keeps them
 * in an XML data file. The form is a singleton built through InitInstance: the constructor sets up
 * printing, starts a thread that waits on a shared semaphore, installs a mouse-wheel message
 * filter, and then loads settings and tasks in that order. Tasks are saved on every UndoManager
 * change, on hide to tray and on real exit. The tray icon, a global hotkey, Escape, minimizing and
 * closing all toggle between hidden and shown through HideToTray and the
 * semaphore/Application.Idle handshake. Printing lays out all four panes as quadrants of one chart
 * and splits them into pages, with MeasureTasks shared between page counting and drawing.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Reflection;

namespace EasyTimePlanner
{
    #region Main Form
    public partial class MainForm: System.Windows.Forms.Form, IMessageFilter
	{
		#region Member variables
		/// <summary>
		/// Printer used for preview and printing; the page setup dialog edits it in place and each
		/// print job is given it again.
		/// </summary>
		private PrinterSettings _printerSettings;
		/// <summary>
		/// The single page-settings object shared by the page setup dialog, the print document,
		/// QueryPageSettings and MeasureNumPages, so margin changes made in one place are seen by
		/// all of them.
		/// </summary>
		private PageSettings _pageSettings;
		private Settings _settings;
		/// <summary>
		/// Set only by the Exit menu handler; FormClosing treats it as a request to quit instead of
		/// hiding, and the waiter loop tests it before each wait.
		/// </summary>
		private bool _realExit;
		/// <summary>
		/// Semaphore shared with other instances of the program; a Release on it, from another
		/// instance or from RestoreFromTray, asks this window to show itself.
		/// </summary>
		private Semaphore _syncObj;
        private Thread _loopThread;
		/// <summary>
		/// Written by the waiter thread and read and cleared by Application_Idle on the UI thread,
		/// always under _lockJumpOut.
		/// </summary>
		private bool _jumpOut;		
		private static MainForm _instance;
		/// <summary>
		/// Window state captured just before a minimize system command, so ShowMainWindow can bring
		/// a minimized window back as maximized or normal.
		/// </summary>
		private FormWindowState _prevState;
		/// <summary>
		/// Zero-based index into _printPages of the page that the next PrintPage call draws.
		/// </summary>
		private int _printPageNumber;
		/// <summary>
		/// Page layout cache: cleared in BeginPrint and filled by the first PrintPage of a job, so
		/// later pages reuse one measurement.
		/// </summary>
		private List<PageTasks> _printPages;
        #endregion Member variables
		
		#region Properties
		/// <summary>
		/// The object LoadSettings created in the constructor; SaveSettings and the settings dialog
		/// change this same instance.
		/// </summary>
		public Settings Settings
		{
			get { return _settings; }
		}
		#endregion Properties
		
		#region Instance management		
		
		/// <summary>
		///     Creates singleton instance of the main  
		///     form of application
		/// </summary>   
		/// <param name="syncObj">A semaphore object that is used to  
		///     synchronize communication between several run instances
		///     of this program.  
		///     A special waiter thread is created to wait for some other
		///     instance of the program to rise semaphore. As soon as 
		///     waiter thread receives the signal, it switches the on/off flag  
		///     inside main form, after which Application.Idle event occurs.
		///     Inside Application.Idle event handler we catch signal for
		///     jumping out, reset the flag, and restore main window.
		/// </param>
		public static void InitInstance(Semaphore syncObj)
		{
			// Each call replaces the singleton, so Instance returns null until this has run.
			_instance = new MainForm(syncObj);
		}
		
		/// <summary>
		///     Reads the value of singleton instance member variable
		/// </summary>
		public static MainForm Instance
		{
			get {
				return _instance;
			}
		}
        #endregion Instance management
        
        #region Constructor
        /// <summary>
        /// Guards only _jumpOut, which two threads touch.
        /// </summary>
        private readonly object _lockJumpOut = new object();
        /// <summary>
        /// Serialises LoadData and SaveData so a document is never read while another is being
        /// built and saved.
        /// </summary>
        private readonly object _lockData = new object();
		
		/// <summary>
		/// The order matters: InitializeComponent creates the controls the rest touches, the data
		/// folders must exist before settings and tasks are read, and _settings must be loaded
		/// before TopMost and ShowInTaskbar are read from it.
		/// </summary>
		private MainForm(Semaphore syncObj)
		{
			Program.WriteLog("MainForm...");
			InitializeComponent();
			_printerSettings = new PrinterSettings();
			_pageSettings = _printerSettings.DefaultPageSettings;
			// Margins are in hundredths of an inch, so each side starts at 0.39 inch before the
			// user changes it.
			_pageSettings.Margins.Left = _pageSettings.Margins.Right =
				_pageSettings.Margins.Top = _pageSettings.Margins.Bottom = 39;
			pageSetupDialog.PageSettings = _pageSettings;
			pageSetupDialog.PrinterSettings = _printerSettings;
			
			// Every task change reported by UndoManager rewrites the data file through
			// TaskChangedHandler.
			UndoManager.Instance.TaskChanged += new UndoManager.TaskChangedEventHandler(TaskChangedHandler);

			_syncObj = syncObj;
            _loopThread = new Thread(WaitingLoop);
            // The thread starts before any window is shown, so a signal from another instance sent
            // during start-up is already counted by the semaphore.
            _loopThread.Start(); // Wait for signal coming from other application instance

            // Routes every message of the application's loop through PreFilterMessage first; only
            // mouse-wheel messages are handled there.
            Application.AddMessageFilter(this);

            Common.CreateApplicationDataFolders();
            LoadSettings();

            notifyIcon.Visible = true;
            LoadData();
            // Caption reflects registration state from the start.
            UpdateMainWindowCaption();
            TopMost = _settings.TopMost;
            ShowInTaskbar = _settings.ShowInTaskbar;
            // Application_Idle is where a show request from the waiter thread finally reaches the
            // UI thread.
            Application.Idle += new EventHandler(Application_Idle);
            // These handlers share _printPages and _printPageNumber; BeginPrint must run before
            // the PrintPage calls of a job.
            printDocument.QueryPageSettings += new QueryPageSettingsEventHandler(printDocument_QueryPageSettings);
            printDocument.BeginPrint += new PrintEventHandler(printDocument_BeginPrint);
            printDocument.PrintPage += new PrintPageEventHandler(printDocument_PrintPage);
            Program.WriteLog("MainForm finished");
        }

        // Main waiter thread
        private void WaitingLoop() {
            while (!_realExit) {
                _syncObj.WaitOne();
                lock (_lockJumpOut) {
                    _jumpOut = true;
                }
            }
        }

		/// <summary>
		/// A HotKey of 0 means none is configured and nothing is registered; a failed registration
		/// is only reported, and the program keeps running without the hotkey.
		/// </summary>
		private void RegisterHotKey()
		{
			if (_settings.HotKey!=0&&!HKManager.Instance.Register(
				Handle,(Keys)_settings.HotKeyModifiers,(Keys)_settings.HotKey))
			{
				MessageBox.Show(Local.FailedRegHotkey,Program.InstancedAppName,
				                MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
        #endregion Constructor
        
        #region Application exiting
		
		/// <summary>
		/// Final shutdown path from FormClosing: tasks and settings are saved first, then the
		/// waiter thread, the hotkey and the tray icon are released.
		/// </summary>
		private void RealExit()
		{
			Program.WriteLog("RealExit...");
			
			SaveData();
            _loopThread.Abort();
            
            HKManager.Instance.UnRegister();
            notifyIcon.Icon = null;
			notifyIcon.Visible = false;	
			
			Program.WriteLog("RealExit finished");
		}
        #endregion Application exiting
        
        #region Event handlers
        /// <summary>
        /// The flag is copied and cleared inside the lock, and the window is shown after the lock
        /// is left, so the waiter thread is never blocked while the UI works.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            bool jumpOut = false;
            lock (_lockJumpOut)
            {
                if (_jumpOut)
                {
                    _jumpOut = false;
                    jumpOut = true;
                }
            }
            if (jumpOut)
            {
                ShowMainWindow();
            } 
        }
        #endregion Event handlers
        
        #region GUI Helpers
        
        /// <summary>
        /// Rebuilt from the product name each time, so calling it again after registration drops
        /// the status suffix.
        /// </summary>
        private void UpdateMainWindowCaption()
		{
			this.Text = Application.ProductName;
            if (!RegHelper.IsRegistered)
            {
				this.Text += " - " + Local.RegStatusUnregistered;
				if (RegHelper.IsTrialExpired)
					this.Text += ", " + Local.RegStatusTrialExpired;
            }
		}
		
		/// <summary>
		/// Saving right after hiding means tasks are on disk whenever the window goes to the tray,
		/// whether by Escape, minimize, close or the tray toggle.
		/// </summary>
		private void HideToTray()
		{
			Program.WriteLog("HideToTray...");
            
			Hide();
			SaveData();
			Program.WriteLog("HideToTray finished");
		}
		
		/// <summary>
		/// Restoring goes through the same semaphore that other instances use, so the waiter thread
		/// and Application_Idle do the showing; any exception from Release, such as when the
		/// semaphore is already at its maximum count, is ignored.
		/// </summary>
		private void RestoreFromTray()
		{
			Program.WriteLog("RestoreFromTray...");
			try
			{
				_syncObj.Release();
			}
			catch { }
			Program.WriteLog("RestoreFromTray finished");
		}
		
		/// <summary>
		/// Called only on the UI thread from Application_Idle; shows, un-minimizes, activates and
		/// raises the window.
		/// </summary>
		private void ShowMainWindow()
		{
			Program.WriteLog("ShowMainWindow...");
            
			base.Show();
			// A minimized window returns to the state recorded in WndProc before minimizing, for
			// example Maximized rather than Normal.
			if (FormWindowState.Minimized == WindowState)
				WindowState = _prevState;
			Activate();
			this.BringToFront();
			
			// Each time the window is shown while unregistered with an expired trial, the
			// registration dialog appears modally; a successful registration refreshes the
			// caption.
			if(!RegHelper.IsRegistered && RegHelper.IsTrialExpired)
			{
                using (RegForm regForm = new RegForm())
                {
                    if (_settings.TopMost)
                        regForm.TopMost = true;
                    if (DialogResult.OK == regForm.ShowDialog())
                    {
                        UpdateMainWindowCaption();
                    }
                }
			}
			
			Program.WriteLog("ShowMainWindow finished");
		}
        #endregion GUI Helpers
        
        #region Save and load data
        /// <summary>
        /// Turns the task elements of one pane into TaskInfo objects in document order; nodes that
        /// are not elements are skipped, completed is true only for the exact text "true", and a
        /// missing or unparsable date leaves that property unset.
        /// </summary>
        private TaskInfo[] NodeListTaskInfoArray(XmlNodeList nodes, Version writerVersion)
        {
            List<TaskInfo> tasks = new List<TaskInfo>();
            foreach (XmlNode node in nodes)
            {
                XmlElement taskNode = node as XmlElement;
                if (taskNode!=null)
                {
                    TaskInfo ti = new TaskInfo();
                    ti.Title = taskNode.GetAttribute("title");
                    ti.Completed = taskNode.GetAttribute("completed")=="true";
                    string deadlineStr = taskNode.GetAttribute("deadline");
                    string startDateStr = taskNode.GetAttribute("startdate");
                    if (writerVersion == null || writerVersion > new Version(1, 2, 0, 1))
                    {
						DateTime dtD;
						if (!string.IsNullOrEmpty(deadlineStr)
						    && DateTime.TryParse(deadlineStr,out dtD))
							ti.Deadline = dtD;
						DateTime dtSD;
						if (!string.IsNullOrEmpty(startDateStr)
						    && DateTime.TryParse(startDateStr,out dtSD))
							ti.StartDate = dtSD;						
                    }
                    else
                    {
                    	DateTime dtD;
						if (!string.IsNullOrEmpty(deadlineStr)
						    && DateTime.TryParse(deadlineStr,CultureInfo.InvariantCulture,
						                         DateTimeStyles.None,out dtD))
							ti.Deadline = dtD;
						DateTime dtSD;
						if (!string.IsNullOrEmpty(startDateStr)
						    && DateTime.TryParse(startDateStr,CultureInfo.InvariantCulture,
						                         DateTimeStyles.None,out dtSD))
							ti.StartDate = dtSD;
                    }
                    tasks.Add(ti);
                }
            }
            return tasks.ToArray();
        }
        
        /// <summary>
        /// Reads the data file into the four panes, or, when no file exists yet, starts each pane
        /// empty with one sample task.
        /// </summary>
        private void LoadData()
        {
            Program.WriteLog("LoadData...");
            lock (_lockData)
            {
                if (System.IO.File.Exists(Common.ApplicationDataPath))
                {
                    XmlDocument doc = new XmlDocument();
                    // Without a resolver the parser does not fetch external DTDs or entities named
                    // in the file.
                    doc.XmlResolver = null;
                    doc.Load(Common.ApplicationDataPath);
                    
                    // If several stamps exist, the last one with a value sets writerVersion; with
                    // none it stays null.
                    XmlNodeList versionStamps = doc.SelectNodes("/tasks/versionStamp");
                    Version writerVersion = null;
                    if (versionStamps.Count>0)
                    {
                    	foreach(XmlElement writerVersionElement in versionStamps)
                    	{
                    		if (writerVersionElement.Attributes["writerVersion"].Value != null)
                    			writerVersion = new Version(writerVersionElement.Attributes["writerVersion"].Value);
                    	}
                    }
                    
                    // Element names map to panes in splitter order: a is top left, b top right, c
                    // bottom left, d bottom right; SaveData writes the same names.
                    taskPane1.Bind(NodeListTaskInfoArray(doc.SelectNodes("//a/task"), writerVersion));
                    taskPane2.Bind(NodeListTaskInfoArray(doc.SelectNodes("//b/task"), writerVersion));
                    taskPane3.Bind(NodeListTaskInfoArray(doc.SelectNodes("//c/task"), writerVersion));
                    taskPane4.Bind(NodeListTaskInfoArray(doc.SelectNodes("//d/task"), writerVersion));
                }
                else
                {
                    // Binding null clears each pane before the one sample task per pane is added
                    // with a localized title.
                    taskPane1.Bind(null);
                    taskPane2.Bind(null);
                    taskPane3.Bind(null);
                    taskPane4.Bind(null);
                    
                    {
                    	TaskInfo ti = new TaskInfo();
                    	ti.Title = Local.TitleLeftTop;
                    	taskPane1.AddTask(ti);
                    }
                    {
                    	TaskInfo ti = new TaskInfo();
                    	ti.Title = Local.TitleRightTop;
                    	taskPane2.AddTask(ti);
                    }
                    {
                    	TaskInfo ti = new TaskInfo();
                    	ti.Title = Local.TitleLeftBottom;
                    	taskPane3.AddTask(ti);
                    }
                    {
                    	TaskInfo ti = new TaskInfo();
                    	ti.Title = Local.TitleRightBottom;
                    	taskPane4.AddTask(ti);
                    }
                }
            }
            Program.WriteLog("LoadData finished");
        }
        
        /// <summary>
        /// The pane element is appended even when tasks is null, so every saved file has all four
        /// pane elements, possibly empty.
        /// </summary>
        private void AddTasksToXml(XmlDocument doc, string elementName, TaskInfo[] tasks)
        {
            XmlElement paneElement = doc.CreateElement(elementName);
            doc.DocumentElement.AppendChild(paneElement);
            if (tasks!=null)
            {
                foreach (TaskInfo ti in tasks)
                {
                    XmlElement taskElement = doc.CreateElement("task");
                        XmlAttribute titleAttribute = doc.CreateAttribute("title"); titleAttribute.Value = ti.Title;    taskElement.Attributes.Append(titleAttribute);
                        XmlAttribute completedAttribute = doc.CreateAttribute("completed"); completedAttribute.Value = ti.Completed ? "true" : "false";    taskElement.Attributes.Append(completedAttribute);
                        // The "s" sortable format with the invariant culture gives text such as
                        // 2024-03-05T14:30:00, which the current-culture parse in
                        // NodeListTaskInfoArray reads back; dates that are null are not written.
                        if (ti.StartDate != null) {
                            XmlAttribute startDateAttribute = doc.CreateAttribute("startdate"); startDateAttribute.Value = ti.StartDate.Value.ToString("s", CultureInfo.InvariantCulture); taskElement.Attributes.Append(startDateAttribute);
                        }
                        if (ti.Deadline != null) {
                            XmlAttribute deadlineAttribute = doc.CreateAttribute("deadline"); deadlineAttribute.Value = ti.Deadline.Value.ToString("s", CultureInfo.InvariantCulture); taskElement.Attributes.Append(deadlineAttribute);
                        }

                    paneElement.AppendChild(taskElement);
                } 
            }
        }
        
        /// <summary>
        /// Builds a fresh document from the panes' current tasks and overwrites the data file, then
        /// saves settings; called on every task change as well as on hide and exit.
        /// </summary>
        private void SaveData()
        {
            Program.WriteLog("SaveData...");

            lock(_lockData)
            {
	            XmlDocument doc = new XmlDocument();
	
	            XmlDeclaration xmldecl;
	            xmldecl = doc.CreateXmlDeclaration("1.0", "utf-8", "");
	            doc.AppendChild(xmldecl);
	
	            XmlElement tasks = doc.CreateElement("tasks");
	            doc.AppendChild(tasks);
	            {
	                AddTasksToXml(doc, "a", taskPane1.Tasks);
	                AddTasksToXml(doc, "b", taskPane2.Tasks);
	                AddTasksToXml(doc, "c", taskPane3.Tasks);
	                AddTasksToXml(doc, "d", taskPane4.Tasks);
	                
	                // The stamp records the four-part assembly version of the writer, which
	                // NodeListTaskInfoArray uses to pick a date parsing rule on the next load.
	                XmlElement versionStamp = doc.CreateElement("versionStamp");
	                {
	                	XmlAttribute writerVersion = doc.CreateAttribute("writerVersion");
	                	writerVersion.Value = Assembly.GetExecutingAssembly().GetName().Version.ToString(4);
	                	
	                	versionStamp.Attributes.Append(writerVersion);
	                }
	                tasks.AppendChild(versionStamp);
	            }
	            doc.Save(Common.ApplicationDataPath);
            }
            // Settings are written outside the data lock, after the task file has been saved.
            SaveSettings();
            Program.WriteLog("SaveData finished");
        }
        
        /// <summary>
        /// Sums removals over all four panes so the deletions can be committed together.
        /// </summary>
        private void DeleteAllCompletedTasks()
        {
            int removed = 0;
            removed += taskPane1.DeleteAllCompleted();
            removed += taskPane2.DeleteAllCompleted();
            removed += taskPane3.DeleteAllCompleted();
            removed += taskPane4.DeleteAllCompleted();
            
            // Commits only when some pane removed a task, so a run that deletes nothing leaves
            // nothing to commit.
            if (removed > 0)
            {
            	UndoManager.Instance.Commit();
            }
        }
        
        /// <summary>
        /// Raised by UndoManager for each task change, so the file on disk follows every edit, undo
        /// and redo.
        /// </summary>
        private void TaskChangedHandler(object sender, EventArgs e)
        {
        	SaveData();
        }
        #endregion Save and load data

        #region Menu handlers
        #region Settings menu item
        /// <summary>
        /// Applies saved settings to splitter ratios, pane fonts and colours, and window geometry;
        /// any exception is logged and the values already applied stay, while ResumeLayout always
        /// runs.
        /// </summary>
        private void LoadSettings()
		{
			try
			{
				this.SuspendLayout();
				// A null result from Settings.Load falls back to a default Settings object.
				_settings = Settings.Load(Common.ApplicationSettingsPath);
				if (_settings == null)
					_settings = new Settings();
				
				crossSplitter1.RatioX = _settings.SplitterRatioX;
				crossSplitter1.RatioY = _settings.SplitterRatioY;
				
				{
					// One Font object is shared by all four panes.
					Font fnt = new Font(_settings.DefaultFontFamily,_settings.FontSize);
					taskPane1.Font = taskPane2.Font = taskPane3.Font = taskPane4.Font = fnt;
				}
				
				// Colours are stored as packed ARGB integers and unpacked here; the settings
				// dialog packs them again with ToArgb.
				taskPane1.BackColor = Color.FromArgb(_settings.BackColor1);
				taskPane2.BackColor = Color.FromArgb(_settings.BackColor2);
				taskPane3.BackColor = Color.FromArgb(_settings.BackColor3);
				taskPane4.BackColor = Color.FromArgb(_settings.BackColor4);
				
				taskPane1.ForeColor = Color.FromArgb(_settings.ForeColor1);
				taskPane2.ForeColor = Color.FromArgb(_settings.ForeColor2);
				taskPane3.ForeColor = Color.FromArgb(_settings.ForeColor3);
				taskPane4.ForeColor = Color.FromArgb(_settings.ForeColor4);
				
		        Point location = _settings.MainWindowLocation;
		        Size size = _settings.MainWindowSize;
		        
		        // Clamps the saved bounds to the working area of the screen they overlap; with a
		        // 1920x1040 area, a 400x300 window saved at (1800,100) has its right edge at 2200,
		        // so X becomes 1920-400=1520.
		        Rectangle visibleRect = Screen.GetWorkingArea(new Rectangle(location,size));
		        if (size.Width > visibleRect.Width) size.Width = visibleRect.Width;
		        if (size.Height > visibleRect.Height) size.Height = visibleRect.Height;
		        if (location.X < visibleRect.Left) location.X = visibleRect.Left;
		        if (location.Y < visibleRect.Top) location.Y = visibleRect.Top;
		        if (location.X + size.Width > visibleRect.Right) location.X = visibleRect.Right - size.Width;
		        if (location.Y + size.Height > visibleRect.Bottom) location.Y = visibleRect.Bottom - size.Height;
		        
		        Location = location;
		        Size = size;

				// A window saved as minimized reopens as normal; any other state than minimized or
				// normal reopens maximized.
				FormWindowState wstate = _settings.MainWindowState;
				if(wstate==FormWindowState.Minimized||wstate==FormWindowState.Normal)
					WindowState = FormWindowState.Normal;
				else
					WindowState = FormWindowState.Maximized;
			}
			catch(Exception ex)
			{
				Program.WriteLog(ex.Message);
			}
			finally
			{
				this.ResumeLayout();
			}
		}
		
		/// <summary>
		/// RestoreBounds is used when maximized or minimized, so the saved location and size are
		/// those of the normal window and not of the screen-filling or hidden one.
		/// </summary>
		private void SaveSettings()
		{
			if (WindowState==FormWindowState.Normal)
			{
				_settings.MainWindowLocation = DesktopBounds.Location;
				_settings.MainWindowSize = DesktopBounds.Size;
			}
			else
			{
				_settings.MainWindowLocation = RestoreBounds.Location;
				_settings.MainWindowSize = RestoreBounds.Size;
			}
			_settings.MainWindowState = WindowState;
			// Only the size of the pane font is saved here; its family is saved by the settings
			// dialog.
			_settings.FontSize = taskPane1.Font.Size;
			_settings.SplitterRatioX = crossSplitter1.RatioX;
			_settings.SplitterRatioY = crossSplitter1.RatioY;
			_settings.Save(Common.ApplicationSettingsPath);
		}
		
		/// <summary>
		/// The dialog's four labels carry the pane colours and font in and out; nothing is applied
		/// unless the dialog returns OK, and then all values are copied back and the settings
		/// saved.
		/// </summary>
		private void miSettings_Click(object sender, EventArgs e)
		{
            using (SettingsForm sf = new SettingsForm())
            {
				sf.label1.BackColor = taskPane1.BackColor;
				sf.label2.BackColor = taskPane2.BackColor;
				sf.label3.BackColor = taskPane3.BackColor;
				sf.label4.BackColor = taskPane4.BackColor;
				
				sf.label1.ForeColor = taskPane1.ForeColor;
				sf.label2.ForeColor = taskPane2.ForeColor;
				sf.label3.ForeColor = taskPane3.ForeColor;
				sf.label4.ForeColor = taskPane4.ForeColor;
				
				sf.label4.Font = sf.label3.Font = sf.label2.Font = sf.label1.Font = taskPane1.Font;
				
				sf.hotkeyEdit.HotKey = (Keys) _settings.HotKey;
				sf.hotkeyEdit.HotKeyModifiers = (Keys) _settings.HotKeyModifiers;
				
				sf.chkTopMost.Checked = _settings.TopMost;
				sf.TopMost = _settings.TopMost;
				
				sf.chkShowInTaskbar.Checked = _settings.ShowInTaskbar;
				
				sf.chkMinimizeByClose.Checked = _settings.MinimizOnClose;
				
				// Selects the list entry whose format string equals the saved one; with no match,
				// the combo box keeps its own selection.
				foreach (SettingsForm.DateFormatListItem item in sf.cbDateFormats.Items)
				{
					if (item.Format == _settings.DateFormat)
					{
						sf.cbDateFormats.SelectedItem = item;
					}
				}
				
				if (sf.ShowDialog()==DialogResult.OK)
				{
					taskPane1.BackColor = sf.label1.BackColor;
					taskPane2.BackColor = sf.label2.BackColor;
					taskPane3.BackColor = sf.label3.BackColor;
					taskPane4.BackColor = sf.label4.BackColor;
					
					taskPane1.ForeColor = sf.label1.ForeColor;
					taskPane2.ForeColor = sf.label2.ForeColor;
					taskPane3.ForeColor = sf.label3.ForeColor;
					taskPane4.ForeColor = sf.label4.ForeColor;
					
					taskPane1.Font = taskPane2.Font = taskPane3.Font = taskPane4.Font = sf.label1.Font;
					
					_settings.DefaultFontFamily = sf.label1.Font.FontFamily.Name;
					_settings.DefaultFontSize = sf.label1.Font.Size;
					
					_settings.BackColor1 = sf.label1.BackColor.ToArgb();
					_settings.BackColor2 = sf.label2.BackColor.ToArgb();
					_settings.BackColor3 = sf.label3.BackColor.ToArgb();
					_settings.BackColor4 = sf.label4.BackColor.ToArgb();
					
					_settings.ForeColor1 = sf.label1.ForeColor.ToArgb();
					_settings.ForeColor2 = sf.label2.ForeColor.ToArgb();
					_settings.ForeColor3 = sf.label3.ForeColor.ToArgb();
					_settings.ForeColor4 = sf.label4.ForeColor.ToArgb();
					
					// The hotkey is re-registered only if key or modifiers changed, and the old
					// one is unregistered first so the same combination can be taken again.
					if (_settings.HotKey!=(int) sf.hotkeyEdit.HotKey 
					    || _settings.HotKeyModifiers!=(int) sf.hotkeyEdit.HotKeyModifiers)
					{
						HKManager.Instance.UnRegister();
						_settings.HotKey = (int) sf.hotkeyEdit.HotKey;
						_settings.HotKeyModifiers = (int) sf.hotkeyEdit.HotKeyModifiers;
						RegisterHotKey();
					}
					
					if (_settings.TopMost!=sf.chkTopMost.Checked)
					{
						_settings.TopMost=sf.chkTopMost.Checked;
						TopMost = _settings.TopMost;
					}

					if (_settings.ShowInTaskbar != sf.chkShowInTaskbar.Checked)
					{
						_settings.ShowInTaskbar = sf.chkShowInTaskbar.Checked;
						ShowInTaskbar = _settings.ShowInTaskbar;
					}
					
					_settings.MinimizOnClose = sf.chkMinimizeByClose.Checked;
					_settings.DateFormat = ((SettingsForm.DateFormatListItem)(sf.cbDateFormats.SelectedItem)).Format;
					
					SaveSettings();
				}	
			}
        }
        #endregion Settings menu item
        
        #region System tray menu commands
        /// <summary>
        /// Hides a visible, non-minimized window; in every other case asks for the window to be
        /// shown through the semaphore.
        /// </summary>
        private void TrayCommand()
        {
            Program.WriteLog("HandleTray...");
            if (Visible && WindowState!=FormWindowState.Minimized)
                HideToTray();
            else
            	RestoreFromTray();
            Program.WriteLog("HandleTray finished");
        }

        /// <summary>
        /// Only left clicks toggle; a right click is left to the tray icon's context menu.
        /// </summary>
        private void notifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            Program.WriteLog("notifyIcon_MouseClick...");
            if (e.Button==MouseButtons.Left)
            {
                TrayCommand();
            }
            Program.WriteLog("notifyIcon_MouseClick finished");
        }
        #endregion System tray menu commands

        #region Form events
        /// <summary>
        /// Runs for every window message before the base handling, which still runs for all
        /// messages.
        /// </summary>
        protected override void WndProc(ref Message message)
        {
            // Captures the window state before a minimize command is applied, since afterwards
            // WindowState already reads Minimized.
            if(message.Msg==Program.WM_SYSCOMMAND &&
            	(int)message.WParam == Program.SC_MINIMIZE &&
            	WindowState!=FormWindowState.Minimized)
            	_prevState = WindowState;
            
            if (message.Msg == 0x0312) // WM_HOTKEY
            {
                // The registered global hotkey toggles the window the same way a tray click does.
                TrayCommand();
            }

            base.WndProc(ref message);
        }

        /// <summary>
        /// KeyPreview is set on the form, so Escape reaches this handler even when a child control
        /// has the focus.
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
        	if(e.KeyCode==Keys.Escape)
        		HideToTray();
        }
        
        /// <summary>
        /// A close is a real exit when Exit was chosen, when Windows is shutting down, or when
        /// minimize-on-close is off; otherwise the close is cancelled and the window goes to the
        /// tray.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Program.WriteLog("MainForm_FormClosing...");
            if (_realExit || e.CloseReason == CloseReason.WindowsShutDown || !_settings.MinimizOnClose)
            {
                RealExit();
            }
            else
            {
                e.Cancel = true;
                HideToTray();
            }
            Program.WriteLog("MainForm_FormClosing finished");
        }

        /// <summary>
        /// Minimizing never leaves the window in the taskbar minimized; it is hidden to the tray,
        /// and tasks are saved.
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            Program.WriteLog("MainForm_Resize...");
            if (FormWindowState.Minimized == WindowState)
                HideToTray();
            Program.WriteLog("MainForm_Resize finished");
        }

        /// <summary>
        /// By Load the window handle exists, which RegisterHotKey passes to the hotkey
        /// registration.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            RegisterHotKey();
        }

        private void MainForm_Deactivate(object sender, EventArgs e)
        {
        }

        private void MainForm_Activated(object sender, EventArgs e)
        {
        }
        #endregion Form events

        #region Help menu
        private void miAbout_Click(object sender, EventArgs e)
        {
        	using (AboutBox about = new AboutBox())
        	{
	        	if (_settings.TopMost)
	        		about.TopMost = _settings.TopMost;
	        	about.ShowDialog();
        	}
        }

        private void miRegistration_Click(object sender, EventArgs e)
        {
            using(RegForm regForm = new RegForm())
            {
	        	if (_settings.TopMost)
	        		regForm.TopMost = true;
            	if (DialogResult.OK == regForm.ShowDialog())
            	{
            		UpdateMainWindowCaption();
            	}
            }
        }

		/// <summary>
		/// The help file is looked up next to the entry assembly's executable.
		/// </summary>
		private void miHelp_Click(object sender, EventArgs e)
		{
			String exeFolder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
			Help.ShowHelp(this,exeFolder+Path.DirectorySeparatorChar+"etp.chm");
		}

		#endregion Help menu
		
		#region Tasks menu
		private void miDeleteCompleted_Click(object sender, EventArgs e)
		{
        	if (MessageBox.Show(Local.DeleteAllCompleted,
        	                    Program.InstancedAppName,MessageBoxButtons.OKCancel,
        	                    MessageBoxIcon.Question)==DialogResult.OK)
        	{
				DeleteAllCompletedTasks();
        	}
		}
        #endregion Tasks menu

        #region View menu
        /// <summary>
        /// Grows the shared pane font by one unit while it is below 20 points; the old font is
        /// disposed only after all four panes have been switched to the new one.
        /// </summary>
        private void miIncreaseFont_Click(object sender, EventArgs e)
        {
            Font fnt = taskPane1.Font;
            if (fnt.SizeInPoints < 20)
            {
                Font newFnt = new Font(fnt.FontFamily, fnt.Size + 1);
                taskPane1.Font = taskPane2.Font = taskPane3.Font = taskPane4.Font = newFnt;
                fnt.Dispose();
            }
        }

        /// <summary>
        /// Shrinks the shared pane font by one unit while it is above 6 points, disposing the old
        /// font after the switch.
        /// </summary>
        private void miDecreaseFont_Click(object sender, EventArgs e)
        {
            Font fnt = taskPane1.Font;
            if (fnt.SizeInPoints > 6)
            {
                Font newFnt = new Font(fnt.FontFamily, fnt.Size - 1);
                taskPane1.Font = taskPane2.Font = taskPane3.Font = taskPane4.Font = newFnt;
                fnt.Dispose();
            }
        }

        /// <summary>
        /// Resets the size to 8 while keeping the family, with no limit check.
        /// </summary>
        private void miRestoreDefault_Click(object sender, EventArgs e)
        {
            Font fnt = taskPane1.Font;
            Font newFnt = new Font(fnt.FontFamily, 8.0f);
            taskPane1.Font = taskPane2.Font = taskPane3.Font = taskPane4.Font = newFnt;
            fnt.Dispose();
        }
        #endregion View menu
        
        #region System tray context menu member events
        private void miShow_Click(object sender, EventArgs e)
        {
            Program.WriteLog("miShow_Click...");
            TrayCommand();
            Program.WriteLog("miShow_Click finished");
        }

        /// <summary>
        /// Shared by the tray menu Exit and the Tasks menu Exit; the flag must be set before Close
        /// so FormClosing takes the RealExit branch instead of hiding.
        /// </summary>
        private void miExit_Click(object sender, EventArgs e)
        {
            Program.WriteLog("miExit_Click...");
            _realExit = true;
            Close();
            Program.WriteLog("miExit_Click finished");
        }
        #endregion System tray context menu member events

        #region Help member events
        /// <summary>
        /// Builds an update-check address from the four version parts of the executing assembly and
        /// passes it to Process.Start, which opens it with the shell's default handler.
        /// </summary>
        private void miUpdate_Click(object sender, System.EventArgs e)
        {
            Version v = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            string url = string.Format("http://www.taskquad.example/update.aspx?platform=WIN&version={0}.{1}.{2}.{3}", v.Major, v.Minor, v.Build, v.Revision);
            System.Diagnostics.Process.Start(url);
        }
        #endregion Help member events

        #region Edit menu
        private void miRedo_Click(object sender, EventArgs e)
        {
        	UndoManager.Instance.Redo();
        }

        private void miUndo_Click(object sender, EventArgs e)
        {
        	UndoManager.Instance.Undo();
        }
        #endregion Edit menu
        #endregion Menu handlers

        #region Context menu handler
		/// <summary>
		/// Undo and Redo are enabled from UndoManager only while the Edit menu is open.
		/// </summary>
		private void miEdit_DropDownOpening(object sender, EventArgs e)
		{
			miUndo.Enabled = UndoManager.Instance.CanUndo;
			miRedo.Enabled = UndoManager.Instance.CanRedo;
		}

		/// <summary>
		/// Once the menu closes both items are enabled again, whatever UndoManager reports.
		/// </summary>
		private void miEdit_DropDownClosed(object sender, EventArgs e)
		{
			miUndo.Enabled = true;
			miRedo.Enabled = true;
		}

		/// <summary>
		/// The first tray menu item reads Hide while the window is visible and Show otherwise;
		/// either way it runs TrayCommand.
		/// </summary>
		private void contextMenu_Opening(object sender, CancelEventArgs e)
        {
            Program.WriteLog("contextMenu_Opening...");
            if(Visible)
                miShow.Text = Local.Hide;
            else
                miShow.Text = Local.Show;
            Program.WriteLog("contextMenu_Opening finished");
        }
        #endregion Context menu handler

        #region Message filter		
        /// <summary>
        /// Sends each mouse-wheel message to the window under the cursor instead of the focused
        /// one, so a pane can be scrolled without clicking it first.
        /// </summary>
        public bool PreFilterMessage(ref Message message)
        {
            if (message.Msg != Program.WM_MOUSEWHEEL) return false;
            
            if (message.HWnd != IntPtr.Zero)
            {
                // LParam packs the cursor's screen X in its low word and Y in its high word, each
                // signed: left of or above the primary monitor they are negative.
                Point pt = new Point(unchecked((short)(long)message.LParam), unchecked((short)((long)message.LParam >> 16)));
                // WindowFromPoint picks the window under the cursor, and SendMessage delivers the
                // wheel message to it synchronously.
                message.HWnd = Program.WindowFromPoint((Program.POINT)pt);
                Program.SendMessage(message.HWnd, (uint)message.Msg, message.WParam, message.LParam);
                // The message is blanked after being forwarded, so it has no target if anything
                // still looks at it.
                message.HWnd = IntPtr.Zero;
                message.Msg = 0;
            }
            // Returns true for every wheel message, including those without a window handle, so no
            // wheel message is dispatched through the normal loop.
            return true;
        }
        #endregion Message filter

        #region Printing
        /// <summary>
        /// On metric systems the margins are converted from hundredths of an inch to tenths of a
        /// millimetre before the dialog opens, so 39 becomes about 99; on Cancel the original
        /// Margins object is put back.
        /// </summary>
        private void miPrinterSetup_Click(object sender, EventArgs e)
        {
            Margins oldMargins = _pageSettings.Margins;
            if (RegionInfo.CurrentRegion.IsMetric)
            {
                _pageSettings.Margins = PrinterUnitConvert.Convert(_pageSettings.Margins,
                    PrinterUnit.Display, PrinterUnit.TenthsOfAMillimeter);
            }
            if (DialogResult.OK != pageSetupDialog.ShowDialog(this))
            {
                _pageSettings.Margins = oldMargins;
            }
        }

        /// <summary>
        /// Preview uses the same settings as printing and opens maximized over the primary screen's
        /// working area, on top only if the main window is.
        /// </summary>
        private void miPrintPreview_Click(object sender, EventArgs e)
        {
            // Manually set it for print preview dialog
            printDocument.DefaultPageSettings = _pageSettings;
            printDocument.PrinterSettings     = _printerSettings;
            
            printPreviewDialog.SetDesktopBounds(
            	Screen.PrimaryScreen.WorkingArea.Left,Screen.PrimaryScreen.WorkingArea.Top,
            	Screen.PrimaryScreen.WorkingArea.Width,Screen.PrimaryScreen.WorkingArea.Height);
            printPreviewDialog.WindowState = FormWindowState.Maximized;
            printPreviewDialog.ShowIcon = false;
            
            printPreviewDialog.TopMost = TopMost;
            // The title is the localized resource string of the dialog followed by the product
            // name.
            printPreviewDialog.Text = new ComponentResourceManager(typeof(MainForm)).GetString("printPreviewDialog.Text") + " - " + Application.ProductName;			
			printPreviewDialog.UseAntiAlias = true;
            
            printPreviewDialog.ShowDialog(this);
        }

        /// <summary>
        /// Print runs BeginPrint, which shows the page selection dialog, and then PrintPage for
        /// each page.
        /// </summary>
        private void miPrint_Click(object sender, EventArgs e)
        {
            // Manually set it for direct print
            printDocument.DefaultPageSettings = _pageSettings;
            printDocument.PrinterSettings     = _printerSettings;
            printDocument.Print();
        }

        /// <summary>
        /// Every page of a job uses the shared page settings.
        /// </summary>
        private void printDocument_QueryPageSettings(object sender, QueryPageSettingsEventArgs e)
        {
            e.PageSettings = _pageSettings;
        }

        /// <summary>
        /// A real print job asks for a page range first, using the measured page count as the
        /// limit, and cancelling that dialog cancels the job; a preview always covers all pages.
        /// </summary>
        private void printDocument_BeginPrint(object sender, PrintEventArgs e)
        {
        	if (!printDocument.PrintController.IsPreview)
        	{
	            int maxPages = MeasureNumPages();
	            using (PrintPageSelectionForm pd = new PrintPageSelectionForm(_printerSettings, _pageSettings, maxPages))
	            {
	            	pd.MarginsChanged += new EventHandler<EventArgs>(dlg_MarginsChanged);
	            	
	                if (pd.ShowDialog(this) != DialogResult.OK)
	                {
	                    e.Cancel = true;
	                    return;
	                }
	                if (pd.PrintAllPages)
	                {
	                    printDocument.PrinterSettings.PrintRange = PrintRange.AllPages;
	                    _printPageNumber = 0;
	                }
	                else
	                {
	                    printDocument.PrinterSettings.FromPage = pd.FromPage;
	                    printDocument.PrinterSettings.ToPage = pd.ToPage;
	                    printDocument.PrinterSettings.PrintRange = PrintRange.SomePages;
	                    // The dialog's page numbers are one-based and _printPageNumber is
	                    // zero-based, so From page 3 starts drawing at index 2.
	                    _printPageNumber = pd.FromPage - 1;
	                }
	            }
        	}
        	else
        	{
                printDocument.PrinterSettings.PrintRange = PrintRange.AllPages;
                _printPageNumber = 0;
        	}
            // Forces PrintPage to measure the layout again with this job's Graphics and page
            // settings.
            _printPages = null;
        }
        
        /// <summary>
        /// When the page selection dialog changes margins, the page count limit is measured again.
        /// </summary>
        private void dlg_MarginsChanged(object sender, EventArgs e)
        {
        	PrintPageSelectionForm dlg = sender as PrintPageSelectionForm;
        	if (dlg==null) return;
        	
        	dlg.MaxPages = MeasureNumPages();
        }
        
        /// <summary>
        /// Counts the pages a print job will need from the current page settings. It uses the same
        /// margin bounds, caption band and quadrant split as printDocument_PrintPage, so the
        /// "from/to" limits in the page selection dialog match what is printed.
        /// </summary>
        public int MeasureNumPages()
        {
            using (Graphics g = printDocument.PrinterSettings.CreateMeasurementGraphics(_pageSettings,true))
            {
                // The printable area is the page minus its margins; a Letter page 850 by 1100
                // hundredths of an inch with 39 on each side leaves 772 by 1022.
                PrinterBounds bounds = new PrinterBounds(g, new Rectangle(
                                _pageSettings.Margins.Left,
                                _pageSettings.Margins.Top,
                                _pageSettings.Bounds.Width  - _pageSettings.Margins.Left - _pageSettings.Margins.Right,
                                _pageSettings.Bounds.Height - _pageSettings.Margins.Top - _pageSettings.Margins.Bottom));

                using (Scope scope = new Scope())
                {
	                Font captionFont = new Font("Arial", 8, GraphicsUnit.Point);
	                scope.Add(captionFont);
	                Font taskFont = new Font(taskPane1.Font.FontFamily, taskPane1.Font.SizeInPoints, GraphicsUnit.Point);
	                scope.Add(taskFont);
	                
	                float captionHeight = captionFont.GetHeight(g);
	                // The chart sits one caption height below the top of the area and leaves 1.2
	                // caption heights free at the bottom, for the header and footer lines.
	                RectangleF cp = new RectangleF(bounds.Bounds.Left,
	                                                  bounds.Bounds.Top + captionHeight,
	                                                  bounds.Bounds.Width,
	                                                  bounds.Bounds.Height - 2.2f*captionHeight);
	                                                  
	                return MeasureTasks(g, cp, taskFont).Count;
                }
            }
        }
        
        /// <summary>
        /// Draws one page: the header, the footer with page number, the two dividing lines and the
        /// tasks of the current page in each quadrant; then advances the page index and decides
        /// whether another page follows.
        /// </summary>
        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            PrinterBounds bounds = new PrinterBounds(e.Graphics,e.MarginBounds);

            Graphics g = e.Graphics;
            // Drawing happens inside a graphics container, ended in finally, so state changes on
            // the page's Graphics do not leak out of this handler.
            GraphicsContainer gc = g.BeginContainer();
            try
            {
                using (Scope scope = new Scope())
                {
	                Brush brushBlack = new SolidBrush(Color.Black);
	                scope.Add(brushBlack);
	                Brush brushDimGray = new SolidBrush(Color.DimGray);
	                scope.Add(brushDimGray);
	                
	                Font captionFont = new Font("Arial", 8, GraphicsUnit.Point);
	                scope.Add(captionFont);
	                Font dateFont = new Font("Arial", 8, FontStyle.Regular, GraphicsUnit.Point);
	                scope.Add(dateFont);
	                Font taskFont = new Font(taskPane1.Font.FontFamily, taskPane1.Font.SizeInPoints, FontStyle.Regular, GraphicsUnit.Point);
	                scope.Add(taskFont);
	                Font taskFontCompleted = new Font(taskPane1.Font.FontFamily, taskPane1.Font.SizeInPoints, FontStyle.Strikeout, GraphicsUnit.Point);
	                scope.Add(taskFontCompleted);
	                Font taskDateFont = new Font(taskPane1.DateFont.FontFamily, taskPane1.DateFont.SizeInPoints, FontStyle.Regular, GraphicsUnit.Point);
	                scope.Add(taskDateFont);
	                
	                float captionHeight = captionFont.GetHeight(g);
	                RectangleF cp = new RectangleF(bounds.Bounds.Left,
	                                                  bounds.Bounds.Top + captionHeight,
	                                                  bounds.Bounds.Width,
	                                                  bounds.Bounds.Height - 2.2f*captionHeight);
                	// Vertical and horizontal divider lines through the centre of the chart split
                	// it into the four quadrants.
                	g.DrawLine(Pens.DimGray,(cp.Left+cp.Right)/2.0f,cp.Top,(cp.Left+cp.Right)/2.0f,cp.Bottom);
                	g.DrawLine(Pens.DimGray,cp.Left,(cp.Top+cp.Bottom)/2.0f,cp.Right,(cp.Top+cp.Bottom)/2.0f);
                	
                	// Layout is measured once per job, on the first page, and reused for the rest.
                	if (_printPages==null)
						_printPages = MeasureTasks(g, cp, taskFont);
					
					
                    using (StringFormat format = new StringFormat())
                    {
                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Center;
                        format.Trimming = StringTrimming.EllipsisCharacter;
                        format.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap;
                        
                        // The header band has the caption's height rounded up and sits at the top
                        // of the margin area; the footer band uses the same height at the bottom.
                        RectangleF cr = new RectangleF(bounds.Bounds.Left, bounds.Bounds.Top,
                                        bounds.Bounds.Width, (float) Math.Ceiling(captionHeight));
                        g.DrawString(Local.EisenhowerChart, captionFont, brushBlack, cr, format);
                        
                        RectangleF cr2 = new RectangleF(bounds.Bounds.Left, bounds.Bounds.Bottom-cr.Height,
                                        bounds.Bounds.Width, (float) Math.Ceiling(captionHeight));

                        // With no pages measured the footer shows a dash instead of page numbers.
                        g.DrawString(_printPages.Count>0 ?
							string.Format(Local.PageOfPagesFormat,_printPageNumber+1,_printPages.Count)
							:"-",captionFont,brushBlack,cr2, format);
						format.Alignment = StringAlignment.Far;
						g.DrawString("taskquad.example", dateFont, brushDimGray, cr2, format);                        
                    }
                    
					// Beyond the last measured page only the frame, header and footer are drawn.
					if (_printPageNumber<_printPages.Count)
					{
	                    using (StringFormat format = new StringFormat())
	                    {
	                    	format.FormatFlags = StringFormatFlags.FitBlackBox;
							
							PageTasks pt = _printPages[_printPageNumber];
							// Quadrant 0 to 3 follow panes 1 to 4; an empty or missing list is
							// skipped.
							for (int taskSet=0;taskSet<4;taskSet++)
							{
								List<PrintTaskItem> printTasks = pt[taskSet];
								if (printTasks==null||printTasks.Count==0)
									continue;
								foreach(PrintTaskItem item in printTasks)
								{
	                                // Completed tasks use the struck-out font; each title fills
	                                // its precomputed titleBounds.
	                                g.DrawString(item.task.Title,item.task.Completed?taskFontCompleted:taskFont,brushBlack,item.titleBounds,format);
	                                if (item.task.StartDate!=null)
	                                {
	                                	// Dates go on the line below the title: the start date at
	                                	// the left edge and the deadline ending dateWidth before
	                                	// the right edge.
	                                	g.DrawString(item.task.StartDate.Value.ToString(_settings.DateFormat),
	                                	             taskDateFont,brushBlack,
	                                	             new PointF(item.titleBounds.X,item.titleBounds.Y+item.titleBounds.Height),format);
	                                }
	                                if (item.task.Deadline!=null)
	                                {
	                                	g.DrawString(item.task.Deadline.Value.ToString(_settings.DateFormat),
	                                	             taskDateFont,brushBlack,
	                                	             new PointF(item.titleBounds.X+item.titleBounds.Width-item.dateWidth,item.titleBounds.Y+item.titleBounds.Height),
	                                	             format);
	                                }
								}
							}
	                    }
	                }
                }
            }
            finally
            {
                if (gc!=null)
                {
                    g.EndContainer(gc);
                    gc = null;
                }
            }
            
			// Incremented after the page is drawn, so it now counts the pages printed so far.
			_printPageNumber++;

			// A page range ends at ToPage or at the last measured page, whichever is first; with
			// ToPage 5 and 3 measured pages, printing stops after page 3.
			e.HasMorePages = ((printDocument.PrinterSettings.PrintRange==PrintRange.SomePages)?
							   (_printPageNumber<Math.Min(printDocument.PrinterSettings.ToPage,_printPages.Count))
							   :(_printPageNumber<_printPages.Count));
        }

		/// <summary>
		/// Per-page lists of laid-out tasks for the four quadrants; all four lists always exist,
		/// even if empty.
		/// </summary>
		public class PageTasks
		{
			/// <summary>
			/// Index 0 to 3 gives top left, top right, bottom left and bottom right, matching panes
			/// 1 to 4; any other index gives null.
			/// </summary>
			public List<PrintTaskItem> this [int taskSet]
			{
				get
				{
					switch(taskSet)
					{
						case 0: return tasks_tl;
						case 1: return tasks_tr;
						case 2: return tasks_bl;
						case 3: return tasks_br;
					}
					return null;
				}
			}
			public List<PrintTaskItem> tasks_tl = new List<PrintTaskItem>();
			public List<PrintTaskItem> tasks_tr = new List<PrintTaskItem>();
			public List<PrintTaskItem> tasks_bl = new List<PrintTaskItem>();
			public List<PrintTaskItem> tasks_br = new List<PrintTaskItem>();
		}
		
		/// <summary>
		/// One task placed on a page: posTop is its offset from the top of its quadrant, height
		/// covers the title plus the optional date line, titleHeight the title alone, dateWidth the
		/// width of the date text, and bounds and titleBounds are absolute page rectangles.
		/// </summary>
		public struct PrintTaskItem
		{
			public TaskInfo task;
			public float posTop;
			public float height;
			public float titleHeight;
			public float dateWidth;
			public RectangleF bounds;
			public RectangleF titleBounds;
		}
		
		/// <summary>
		/// Splits the chart rectangle into four quadrants and packs each pane's tasks from top to
		/// bottom, starting a new page when a quadrant is full; all quadrants share one page list,
		/// so the page count is that of the longest quadrant.
		/// </summary>
		private List<PageTasks> MeasureTasks(Graphics g, RectangleF cp, Font f)
		{
			List<PageTasks> pages = new List<PageTasks>();
			
            using (StringFormat format = new StringFormat())
            {
            	RectangleF textBounds;
            	
            	format.FormatFlags = StringFormatFlags.FitBlackBox;
            	// Half a text line is both the gap between tasks and the margin around the
            	// dividers; for a 700-wide chart with 20-high lines it is 10, so the left
            	// quadrants are 340 wide and the right ones start 10 past the centre line.
            	float taskSpacing = f.GetHeight(g)/2.0f;
            	
            	RectangleF tl = new RectangleF(cp.Left,cp.Top,cp.Width/2.0f-taskSpacing,cp.Height/2.0f-taskSpacing);
            	RectangleF tr = new RectangleF((cp.Left+cp.Right)/2.0f+taskSpacing,cp.Top,cp.Width/2.0f-taskSpacing,cp.Height/2.0f-taskSpacing);
            	RectangleF bl = new RectangleF(cp.Left,(cp.Top+cp.Bottom)/2.0f+taskSpacing,cp.Width/2.0f-taskSpacing,cp.Height/2.0f-taskSpacing);
            	RectangleF br = new RectangleF((cp.Left+cp.Right)/2.0f+taskSpacing,(cp.Top+cp.Bottom)/2.0f+taskSpacing,cp.Width/2.0f-taskSpacing,cp.Height/2.0f-taskSpacing);
				
                for (int taskSet=0;taskSet<4;taskSet++)
                {
                	int taskIdx = 0;
                	
					// Positions are relative to the quadrant, and the first task starts half a
					// line below its top.
					float taskTop = taskSpacing;
                	
                	TaskInfo[] rawTasks;
                	switch(taskSet)
                	{
                		case 0: rawTasks = taskPane1.Tasks; break;
                		case 1: rawTasks = taskPane2.Tasks; break;
                		case 2: rawTasks = taskPane3.Tasks; break;
                		case 3: rawTasks = taskPane4.Tasks; break;
                		default: rawTasks = null; break;
                	}
                	
                	switch(taskSet)
                	{
                		case 0:
                			textBounds = tl; break;
                		case 1:
                			textBounds = tr; break;
                		case 2:
                			textBounds = bl; break;
                		case 3:
                			textBounds = br; break;
                		default:
                			textBounds = cp; break;
                	}

					int pageNo=1;
					float y = taskTop;
					
					// Each pass of this loop fills one page of the current quadrant; the page is
					// created here if no earlier quadrant needed it.
					while (taskIdx<rawTasks.Length)
					{
						TaskInfo ti = rawTasks[taskIdx];
						
						if (pages.Count<pageNo)
						{
							pages.Add(new PageTasks());
						}
						
						PageTasks page = pages[pageNo-1];
						List<PrintTaskItem> pageTasks = page[taskSet];
                	
						for (;taskIdx<rawTasks.Length;taskIdx++)
						{
							ti = rawTasks[taskIdx];
							
							PrintTaskItem pti = new PrintTaskItem();
							pti.task = ti;
							pti.posTop = y;
							pti.titleHeight = pti.height = g.MeasureString(pti.task.Title,f,textBounds.Size,format).Height;
							
							// One date line is reserved when the task has extended data; its width
							// comes from the deadline, or from the start date when there is no
							// deadline, and is what PrintPage uses to right-align the deadline.
							if (pti.task.HasExtendedData)
							{
								string s = null;
								if (pti.task.Deadline!=null)
									s = pti.task.Deadline.Value.ToString(_settings.DateFormat);
								else if (pti.task.StartDate!=null)
									s = pti.task.StartDate.Value.ToString(_settings.DateFormat);
								SizeF dateSize = g.MeasureString(s,f,textBounds.Size,format);
										
								pti.height += dateSize.Height;
								pti.dateWidth = dateSize.Width;
							}
	
							// The overflow test compares against the quadrant height because
							// positions are relative. The task is not consumed here; the outer
							// loop retries it on the next page. A task taller than the quadrant
							// stays on the page where it is the first.
							if (pti.posTop+pti.height>textBounds.Height && pageTasks.Count>0)
							{
								pageNo++;
								y = taskTop;
								break;
							}
							
							// Absolute bounds add the quadrant's top to the relative y;
							// titleBounds is the same rectangle cut to the title's height.
							pti.bounds = new RectangleF(textBounds.Left,textBounds.Top+y,textBounds.Width,pti.height);
							pti.titleBounds = new RectangleF(textBounds.Left,textBounds.Top+y,textBounds.Width,pti.titleHeight);
							
							// The next task starts after this task's full height plus the spacing
							// gap.
							y += pti.height + taskSpacing;
							
							pageTasks.Add(pti);
						}
					}
                }
            }
            
            // An empty result means no pane had tasks; PrintPage then prints one page with only
            // the frame.
            return pages;
		}
		#endregion			
    }
    #endregion Main Form
}
