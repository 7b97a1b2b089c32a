/*
 * A Windows Forms control that holds an optional date in a masked text box, with one button that
 * opens a calendar dialog and one that clears the entry. The nullable date lives in m_value. The
 * Value setter stores it and rewrites the text, while the TextChanged handler parses the text back
 * into m_value, so text and value stay in step in both directions. Format chooses short-date or
 * full date-time text, and DefaultValue picks the starting value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;

namespace ixnelia.controls
{
	public class NullableDateTimePicker : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.MaskedTextBox txtDateTime;
		private System.Windows.Forms.Button btnCalendar;
		private System.Windows.Forms.Button btnClear;
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if(disposing && null != components)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NullableDateTimePicker));
			this.txtDateTime = new System.Windows.Forms.MaskedTextBox();
			this.btnCalendar = new System.Windows.Forms.Button();
			this.btnClear = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtDateTime
			// 
			resources.ApplyResources(this.txtDateTime, "txtDateTime");
			this.txtDateTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtDateTime.Name = "txtDateTime";
			this.txtDateTime.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDateTime_KeyDown);
			this.txtDateTime.TextChanged += new System.EventHandler(this.txtDateTime_TextChanged);
			// 
			// btnCalendar
			// 
			resources.ApplyResources(this.btnCalendar, "btnCalendar");
			this.btnCalendar.FlatAppearance.BorderSize = 0;
			this.btnCalendar.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnCalendar.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnCalendar.Name = "btnCalendar";
			this.btnCalendar.UseVisualStyleBackColor = false;
			this.btnCalendar.Click += new System.EventHandler(this.btnCalendar_Click);
			// 
			// btnClear
			// 
			resources.ApplyResources(this.btnClear, "btnClear");
			this.btnClear.FlatAppearance.BorderSize = 0;
			this.btnClear.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnClear.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnClear.Name = "btnClear";
			this.btnClear.UseVisualStyleBackColor = false;
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// NullableDateTimePicker
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnClear);
			this.Controls.Add(this.btnCalendar);
			this.Controls.Add(this.txtDateTime);
			this.Name = "NullableDateTimePicker";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		
		public enum NullableDateTimePickerFormat
		{
			DateTime,
			Date
		}
		
		public enum NullableDateTimePickerDefaultValue
		{
			Empty,
			Today,
			Now,
			Yesterday,
			Tomorrow
		}
		
		NullableDateTimePickerFormat m_format = NullableDateTimePickerFormat.Date;
		NullableDateTimePickerDefaultValue m_defaultValue = NullableDateTimePickerDefaultValue.Today;
		DateTime? m_value = DateTime.Now;
	
		public NullableDateTimePicker()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// This replaces the field initializer's DateTime.Now; m_defaultValue is still Today
			// here, so a new control starts at today's midnight.
			m_value = GetDefaultValue();
			RefreshText();
		}

		DateTime? GetDefaultValue()
		{
			switch( m_defaultValue )
			{
				case NullableDateTimePickerDefaultValue.Empty:
					return null;
				case NullableDateTimePickerDefaultValue.Today:
					return DateTime.Today;
				case NullableDateTimePickerDefaultValue.Now:
					return DateTime.Now;
				case NullableDateTimePickerDefaultValue.Tomorrow:
					return DateTime.Today.AddDays( 1d );
				case NullableDateTimePickerDefaultValue.Yesterday:
					return DateTime.Today.AddDays( -1d );
				default:
					return DateTime.Today;
			}
		}

		String GetFormattedValue()
		{
			if( m_value.HasValue )
			{
				switch( m_format )
				{
					case NullableDateTimePickerFormat.Date:
						return m_value.Value.ToShortDateString();
					case NullableDateTimePickerFormat.DateTime:
						return m_value.Value.ToString();
					default:
						return m_value.Value.ToShortDateString();
				}
			}
			else
				return String.Empty;
		}

		void RefreshText()
		{
			this.txtDateTime.Text = GetFormattedValue();
		}

		public NullableDateTimePickerFormat Format
		{
			get 
			{
				return m_format;
			}
			set
			{
				m_format = value;
				RefreshText();
			}
		}
		
		public NullableDateTimePickerDefaultValue DefaultValue
		{
			get 
			{
				return m_defaultValue;
			}
			set
			{
				m_defaultValue = value; 
				// Assigning through Value rather than m_value refreshes the text as well.
				Value = GetDefaultValue();
			}
		}
		private object m_lock = new object();
		public DateTime? Value
		{
			get
			{
				return m_value;
			}
			set
			{
				lock( m_lock )
				{
					m_value = value;
					// Setting Text raises TextChanged, which parses the formatted string back into
					// m_value. With the Date format, ToShortDateString drops the time, so
					// assigning 14:30 on a day ends as 00:00 that day.
					RefreshText();
				}
			}
		}

		bool _topMost;

		public bool TopMostCalendar
		{
			set
			{
				_topMost = value;
			}
		}

		private void ShowCalendarDialog( Point position )
		{
			using( CalendarForm calendarForm = new CalendarForm( _topMost ) )
			{
				// With no value set, the calendar opens on today.
				calendarForm.monthCalendar.SetDate(
					!m_value.HasValue ? DateTime.Today : m_value.Value );
				calendarForm.Location = position;
				calendarForm.BackColor = this.BackColor;
				calendarForm.ForeColor = this.ForeColor;

				if( calendarForm.ShowDialog() == DialogResult.OK )
				{
					this.Value = calendarForm.monthCalendar.SelectionStart;
				}
			}
		}
		
		private void txtDateTime_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if( e.Alt && e.KeyCode == Keys.Down )
			{
				// Centre of the calendar button, converted to screen coordinates, so the dialog
				// opens where the button is.
				Point position = btnCalendar.Location;
				position.X += btnCalendar.Width / 2;
				position.Y += btnCalendar.Height / 2;
				ShowCalendarDialog( PointToScreen( position ) );
			}
			
			// Ctrl+Delete or Ctrl+Backspace clears the value to null.
			if( e.Control && ( e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back ) )
			{
				this.Value = null;
			}
		}

		private void btnCalendar_Click(object sender, System.EventArgs e)
		{
			Point position = btnCalendar.Location;
			position.X += btnCalendar.Width / 2;
			position.Y += btnCalendar.Height / 2;
			ShowCalendarDialog( PointToScreen( position ) );
		}

		private void txtDateTime_TextChanged(object sender, System.EventArgs e)
		{
			string text = this.txtDateTime.Text;

			if( text != string.Empty )
			{
				try
				{
					// Parsing uses the current culture, matching the culture-dependent text
					// written by GetFormattedValue. If parsing fails, m_value keeps its previous
					// date and the text is shown in red.
					m_value = Convert.ToDateTime( text );
					txtDateTime.ForeColor = SystemColors.ControlText;

				}
				catch
				{
					txtDateTime.ForeColor = Color.Red;
				}
			}
			else
				m_value = null;
		}

		private void btnClear_Click( object sender, EventArgs e )
		{
			// The cleared text reaches the empty branch of txtDateTime_TextChanged, which sets
			// m_value to null.
			this.txtDateTime.Text = null;
		}

	}
}
