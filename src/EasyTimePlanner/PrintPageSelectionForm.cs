using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace EasyTimePlanner
{
    /// <summary>
    /// Asks which pages to print, on which printer and with which margins. The printer and the
    /// margins are written straight to the PrinterSettings and PageSettings given to the
    /// constructor. Each margin is limited to 200 (two inches), so the quadrants keep room for
    /// tasks.
    /// </summary>
    public partial class PrintPageSelectionForm : Form
    {
        private readonly PrinterSettings _printerSettings;
        private PageSettings _pageSettings;
        private int _maxPages;

        /// <summary>
        /// Raised after a margin or the printer changed, since both change the page count. The
        /// handler is expected to measure again and set MaxPages.
        /// </summary>
        public event EventHandler<EventArgs> MarginsChanged;

        /// <param name="printerSettings">Receives the chosen printer.</param>
        /// <param name="pageSettings">Receives the margins, in hundredths of an inch.</param>
        /// <param name="maxPages">Number of pages the job has.</param>
        public PrintPageSelectionForm(PrinterSettings printerSettings, PageSettings pageSettings, int maxPages)
        {
            InitializeComponent();
            _printerSettings = printerSettings;

            foreach (string printer in PrinterSettings.InstalledPrinters)
                cbPrinters.Items.Add(printer);
            cbPrinters.SelectedItem = printerSettings.PrinterName;

            // The margins are shown while _pageSettings is still null, so nothing is written back
            // yet. A margin past the limit is shown clamped and then stored as shown.
            Margins margins = pageSettings.Margins;
            nudLeft.Value = Math.Min(margins.Left, nudLeft.Maximum);
            nudRight.Value = Math.Min(margins.Right, nudRight.Maximum);
            nudTop.Value = Math.Min(margins.Top, nudTop.Maximum);
            nudBottom.Value = Math.Min(margins.Bottom, nudBottom.Maximum);
            _pageSettings = pageSettings;
            WriteMargins();

            // The range starts as 1 to 1, so it ends on the last page from here on.
            MaxPages = maxPages;
        }

        /// <summary>
        /// True when all pages are to be printed, false for the range FromPage to ToPage.
        /// </summary>
        public bool PrintAllPages
        {
            get { return rbAllPages.Checked; }
        }

        /// <summary>
        /// First page of the range, from 1 to ToPage.
        /// </summary>
        public int FromPage
        {
            get { return (int)nudFrom.Value; }
        }

        /// <summary>
        /// Last page of the range, from FromPage to MaxPages.
        /// </summary>
        public int ToPage
        {
            get { return (int)nudTo.Value; }
        }

        /// <summary>
        /// Number of pages of the job, at least 1 (a job without tasks still prints one page).
        /// Setting it updates the shown count and the range limits; a smaller value clamps
        /// FromPage and ToPage, and a range that ended on the last page keeps ending there.
        /// </summary>
        public int MaxPages
        {
            get { return _maxPages; }
            set
            {
                bool toLast = nudTo.Value == nudTo.Maximum;
                _maxPages = Math.Max(1, value);
                nudFrom.Maximum = nudTo.Maximum = _maxPages;
                if (toLast)
                    nudTo.Value = _maxPages;
                rbAllPages.Text = string.Format(Local.PrintAllPagesFormat, _maxPages);
            }
        }

        /// <summary>
        /// Writes the shown margins to the PageSettings, whose Margins property returns a copy.
        /// Returns false when they were already stored.
        /// </summary>
        private bool WriteMargins()
        {
            Margins margins = _pageSettings.Margins;
            if (margins.Left == (int)nudLeft.Value && margins.Right == (int)nudRight.Value
                && margins.Top == (int)nudTop.Value && margins.Bottom == (int)nudBottom.Value)
                return false;
            margins.Left = (int)nudLeft.Value;
            margins.Right = (int)nudRight.Value;
            margins.Top = (int)nudTop.Value;
            margins.Bottom = (int)nudBottom.Value;
            _pageSettings.Margins = margins;
            return true;
        }

        private void OnMarginsChanged()
        {
            EventHandler<EventArgs> handler = MarginsChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void margin_ValueChanged(object sender, EventArgs e)
        {
            if (_pageSettings != null && WriteMargins())
                OnMarginsChanged();
        }

        private void cbPrinters_SelectedIndexChanged(object sender, EventArgs e)
        {
            string printer = (string)cbPrinters.SelectedItem;
            if (_pageSettings != null && printer != null && printer != _printerSettings.PrinterName)
            {
                _printerSettings.PrinterName = printer;
                OnMarginsChanged();
            }
        }

        private void rbRange_CheckedChanged(object sender, EventArgs e)
        {
            nudFrom.Enabled = nudTo.Enabled = rbRange.Checked;
        }

        /// <summary>
        /// Keeps From not past To by moving To along.
        /// </summary>
        private void nudFrom_ValueChanged(object sender, EventArgs e)
        {
            if (nudTo.Value < nudFrom.Value)
                nudTo.Value = nudFrom.Value;
        }

        /// <summary>
        /// Keeps To not before From by moving From along.
        /// </summary>
        private void nudTo_ValueChanged(object sender, EventArgs e)
        {
            if (nudFrom.Value > nudTo.Value)
                nudFrom.Value = nudTo.Value;
        }
    }
}
