using System;
using System.Windows.Forms;

namespace EasyTimePlanner
{
    /// <summary>
    /// Registration dialog. OK keeps it open until the e-mail and serial pass
    /// RegHelper.CheckRegistationInfo; a passing pair is saved and the dialog closes with OK.
    /// </summary>
    public partial class RegForm : Form
    {
        public RegForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The OK button has no DialogResult of its own, so a refused pair leaves the dialog open.
        /// Surrounding blanks from pasting are trimmed.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            RegHelper.RegInfo info = new RegHelper.RegInfo(txtEmail.Text.Trim(), txtSerial.Text.Trim());
            if (info.Email.Length == 0 || info.Serial.Length == 0 || !RegHelper.CheckRegistationInfo(info))
            {
                MessageBox.Show(this, Local.RegInvalid, Program.InstancedAppName,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            RegHelper.SaveRegistrationData(info);
            DialogResult = DialogResult.OK;
        }
    }
}
