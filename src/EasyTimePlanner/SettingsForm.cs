using System;
using System.Drawing;
using System.Windows.Forms;

namespace EasyTimePlanner
{
    /// <summary>
    /// Settings dialog. MainForm fills the controls before ShowDialog and reads them back only
    /// when it returns OK, so the pickers below write straight to the preview labels and Cancel
    /// changes nothing.
    /// </summary>
    public partial class SettingsForm : Form
    {
        /// <summary>
        /// Date formats offered; the first one, the default of Settings, is selected until
        /// MainForm selects the stored one.
        /// </summary>
        private static readonly string[] DateFormats =
        {
            "dd.MM.yy", "dd.MM.yyyy", "yyyy-MM-dd", "MM/dd/yyyy", "dd/MM/yyyy", "d MMM yyyy"
        };

        /// <summary>
        /// The preview label whose colour menu is open.
        /// </summary>
        private Label _targetLabel;

        /// <summary>
        /// An entry of cbDateFormats: shows today's date written in its format.
        /// </summary>
        public class DateFormatListItem
        {
            public string Format { get; }

            public DateFormatListItem(string format)
            {
                Format = format;
            }

            public override string ToString()
            {
                return DateTime.Today.ToString(Format);
            }
        }

        public SettingsForm()
        {
            InitializeComponent();
            foreach (string format in DateFormats)
                cbDateFormats.Items.Add(new DateFormatListItem(format));
            cbDateFormats.SelectedIndex = 0;
        }

        /// <summary>
        /// Any mouse button on a preview label opens the menu of colour and font pickers for it.
        /// </summary>
        private void label_MouseUp(object sender, MouseEventArgs e)
        {
            _targetLabel = (Label)sender;
            colorMenu.Show(_targetLabel, e.Location);
        }

        private void miBackColor_Click(object sender, EventArgs e)
        {
            _targetLabel.BackColor = PickColor(_targetLabel.BackColor);
        }

        private void miForeColor_Click(object sender, EventArgs e)
        {
            _targetLabel.ForeColor = PickColor(_targetLabel.ForeColor);
        }

        /// <summary>
        /// One font serves all four quadrants, so it is set on every label.
        /// </summary>
        private void miFont_Click(object sender, EventArgs e)
        {
            using (FontDialog dlg = new FontDialog())
            {
                dlg.Font = label1.Font;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    label1.Font = label2.Font = label3.Font = label4.Font = dlg.Font;
            }
        }

        /// <summary>
        /// Returns the colour chosen in a ColorDialog, or <paramref name="color"/> when it is
        /// cancelled.
        /// </summary>
        private Color PickColor(Color color)
        {
            using (ColorDialog dlg = new ColorDialog())
            {
                dlg.Color = color;
                dlg.FullOpen = true;
                return dlg.ShowDialog(this) == DialogResult.OK ? dlg.Color : color;
            }
        }
    }
}
