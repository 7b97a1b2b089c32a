using System;
using System.Drawing;
using System.Windows.Forms;
using EasyTimePlanner;

namespace ixnelia.controls
{
	/// <summary>
	/// The small window NullableDateTimePicker shows to pick a date: a double-click on a date or
	/// Enter closes it with OK, Escape closes it with Cancel.
	/// </summary>
	public class CalendarForm : System.Windows.Forms.Form
	{
		public CalendarDoubleClick monthCalendar;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="CalendarForm"/> class.
		/// </summary>
		/// <param name="topMost">if set to <c>true</c> the window stays above other windows.</param>
		public CalendarForm(bool topMost)
		{
			InitializeComponent();
			TopMost = topMost;
		}
		
		private void InitializeComponent()
		{
			this.monthCalendar = new EasyTimePlanner.CalendarDoubleClick();
			this.SuspendLayout();
			// 
			// monthCalendar
			// 
			// Mono draws no day grid with its default 8.25 pt font in the calendar's fixed size;
			// at 8 pt the grid fits.
			this.monthCalendar.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8F);
			this.monthCalendar.Location = new System.Drawing.Point(0, 0);
			this.monthCalendar.MaxSelectionCount = 1;
			this.monthCalendar.Name = "monthCalendar";
			this.monthCalendar.TabIndex = 0;
			this.monthCalendar.DoubleClick += new System.EventHandler(this.monthCalendar_DoubleClick);
			// 
			// CalendarForm
			// 
			this.ClientSize = this.monthCalendar.Size;
			this.Controls.Add(this.monthCalendar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CalendarForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.ResumeLayout(false);
		}
		
		private void monthCalendar_DoubleClick(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}
		
		/// <summary>
		/// Enter and Escape are taken before the calendar sees them.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.Enter)
			{
				DialogResult = DialogResult.OK;
				return true;
			}
			if (keyData == Keys.Escape)
			{
				DialogResult = DialogResult.Cancel;
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}
