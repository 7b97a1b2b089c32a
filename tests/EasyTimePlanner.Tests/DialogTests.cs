/*
 * Drives the app's modal dialogs end to end through the shared App harness. Each test queues an
 * answer for a form by its type name with App.Answer and then clicks the menu item that opens it,
 * both inside App.Run, which these tests use for every touch of a control. The answer edits the
 * dialog's controls and closes it by setting DialogResult, in a finally where a failure inside it
 * must still let the dialog close. Afterwards the tests check the main form's live state together
 * with what was written to the settings file or the registration store. Settings a test changes
 * are put back in a finally, because the running app and its settings file are shared with the
 * other tests.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace EasyTimePlanner.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// Searches the whole control tree under the form, nested containers included; when no
        /// control has that name, the empty result makes the indexing throw.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Opens Tasks > Settings, lets change edit the dialog and closes it with result.
        /// </summary>
        private static void OpenSettings(Action<SettingsForm> change, DialogResult result)
        {
            App.Run(() =>
            {
                App.Answer("SettingsForm", f =>
                {
                    // Setting the result in the finally closes the dialog even when change throws,
                    // so the click that opened it can return.
                    try { change((SettingsForm)f); }
                    finally { f.DialogResult = result; }
                });
                // The answer is queued before the click so that it is waiting when the dialog
                // appears.
                App.Get<ToolStripMenuItem>("miSettings").PerformClick();
            });
        }

        /// <summary>
        /// When no item has that format the selection is left as it was; when several match, the
        /// last one wins.
        /// </summary>
        private static void SelectFormat(SettingsForm f, string format)
        {
            foreach (SettingsForm.DateFormatListItem item in f.cbDateFormats.Items)
                if (item.Format == format) f.cbDateFormats.SelectedItem = item;
        }

        [Fact]
        public void SettingsOkAppliesAndSavesThemAndCancelChangesNothing()
        {
            // The pane 2 list is expected to take the colour chosen on label2 in the dialog, which
            // is saved as BackColor2.
            TaskListBox list = App.List(App.Pane(2));
            // The original colour and format are read first so that the finally can put them back.
            Color back = App.Run(() => App.Pane(2).BackColor);
            string format = App.Run(() => App.Form.Settings.DateFormat), chosen = null;
            // Colours are compared as ARGB values, because Color equality also compares whether a
            // colour is a named one, so Color.Red and the same value built from ARGB differ.
            int red = Color.Red.ToArgb();
            try
            {
                OpenSettings(f =>
                {
                    f.label2.BackColor = Color.Red;
                    // The last format in the list is chosen, and the assertion after the dialog
                    // requires it to differ from the current format; the test therefore depends on
                    // the current format not being the last entry.
                    f.cbDateFormats.SelectedIndex = f.cbDateFormats.Items.Count - 1;
                    chosen = ((SettingsForm.DateFormatListItem)f.cbDateFormats.SelectedItem).Format;
                    f.chkTopMost.Checked = true;
                }, DialogResult.OK);
                Assert.NotEqual(format, chosen);
                Check(list, red, chosen);

                // The dialog opens with what is in effect; Cancel drops its changes.
                bool shown = false;
                OpenSettings(f =>
                {
                    shown = f.label2.BackColor.ToArgb() == red && f.chkTopMost.Checked
                            && ((SettingsForm.DateFormatListItem)f.cbDateFormats.SelectedItem).Format == chosen;
                    f.label2.BackColor = Color.Blue;
                    SelectFormat(f, format);
                    f.chkTopMost.Checked = false;
                }, DialogResult.Cancel);
                Assert.True(shown);
                Check(list, red, chosen);
            }
            finally
            {
                // Restores colour and format with OK and clears TopMost, so the tests that run
                // later see a plain window and settings file.
                OpenSettings(f => { f.label2.BackColor = back; SelectFormat(f, format); f.chkTopMost.Checked = false; }, DialogResult.OK);
            }
        }

        /// <summary>
        /// Checks the live window and the file read back through Settings.Load, so a dialog that
        /// applies values without saving them, or saves without applying them, fails here.
        /// </summary>
        private static void Check(TaskListBox list, int back, string format)
        {
            Assert.Equal(back, App.Run(() => list.BackColor.ToArgb()));
            Assert.Equal(format, App.Run(() => App.Form.Settings.DateFormat));
            Assert.True(App.Run(() => App.Form.TopMost));
            Settings saved = Settings.Load(Common.ApplicationSettingsPath);
            Assert.Equal(back, saved.BackColor2);
            Assert.Equal(format, saved.DateFormat);
            Assert.True(saved.TopMost);
        }

        [Fact]
        public void RegistrationRefusesAnEmptyAndAWrongSerialAndStaysOpen()
        {
            string caption = App.Run(() => App.Form.Text);
            // The stored registration is read before the dialog so the serial can be compared
            // after it closes.
            RegHelper.RegInfo stored = RegHelper.GetRegistrationData();
            List<bool> refused = new List<bool>();
            App.Run(() =>
            {
                App.Answer("RegForm", f =>
                {
                    try
                    {
                        // Two refused inputs: a serial of one space and a 40-character one, each
                        // typed with the same e-mail address.
                        foreach (string serial in new[] { " ", "0123456789abcdef0123456789abcdef01234567" })
                        {
                            Find<TextBox>(f, "txtEmail").Text = "someone@example.com";
                            Find<TextBox>(f, "txtSerial").Text = serial;
                            bool box = false;
                            // A fresh answer is queued for each attempt; box records whether a
                            // message box appeared for that attempt.
                            App.Answer("MessageBoxForm", m => { box = true; m.DialogResult = DialogResult.OK; });
                            ((Button)f.AcceptButton).PerformClick();
                            // An attempt counts as refused only when a message box appeared, the
                            // dialog is still visible and it has no result yet.
                            refused.Add(box && f.Visible && f.DialogResult == DialogResult.None);
                            // Without the refusal the answer above would wait for a later test's box.
                            if (!box) MessageBox.Show("drain");
                        }
                    }
                    finally { f.DialogResult = DialogResult.Cancel; }
                });
                App.Get<ToolStripMenuItem>("miRegistration").PerformClick();
            });
            Assert.Equal(new[] { true, true }, refused);
            Assert.False(RegHelper.IsRegistered);
            // Nothing is stored.
            Assert.Equal(stored.Serial, RegHelper.GetRegistrationData().Serial);
            // The caption read before the dialog must be unchanged after it.
            Assert.Equal(caption, App.Run(() => App.Form.Text));
        }

        [Fact]
        public void PageSelectionWritesMarginsAndKeepsTheRangeInsideTheRemeasuredPages()
        {
            PrinterSettings printer = new PrinterSettings();
            PageSettings page = new PageSettings(printer) { Margins = new Margins(39, 39, 300, 39) };
            int pages = 0, raised = 0;
            string ranges = "";
            App.Run(() =>
            {
                // Constructed with 5 pages, so the range starts as 1-5.
                using (PrintPageSelectionForm pd = new PrintPageSelectionForm(printer, page, 5))
                {
                    // The top margin past the limit is stored as shown, clamped to 200.
                    Assert.Equal(200, page.Margins.Top);
                    // As MainForm's handler does: measure again and set MaxPages.
                    pd.MarginsChanged += (s, e) => { raised++; pd.MaxPages = pages; };
                    App.Answer("PrintPageSelectionForm", f =>
                    {
                        try
                        {
                            // Records From-To after each change: 1-5 when Range is picked, 4-5
                            // after From is set to 4, 2-2 after the left margin of 150 makes the
                            // handler set MaxPages to 2, and 2-6 after the left margin of 20
                            // raises MaxPages to 6.
                            Action step = () => ranges += pd.FromPage + "-" + pd.ToPage + " ";
                            Find<RadioButton>(f, "rbRange").Checked = true;
                            step();
                            Find<NumericUpDown>(f, "nudFrom").Value = 4;
                            step();
                            pages = 2;
                            Find<NumericUpDown>(f, "nudLeft").Value = 150;
                            step();
                            pages = 6;
                            Find<NumericUpDown>(f, "nudLeft").Value = 20;
                            step();
                        }
                        finally { f.DialogResult = DialogResult.OK; }
                    });
                    // Here the dialog is shown directly, not from a menu, so the answer queued
                    // above handles it.
                    Assert.Equal(DialogResult.OK, pd.ShowDialog(App.Form));
                    Assert.False(pd.PrintAllPages);
                }
            });
            // A range that ends on the last page keeps ending there as the page count changes.
            Assert.Equal("1-5 4-5 2-2 2-6 ", ranges);
            // Only the two margin changes raise MarginsChanged; choosing Range and setting From do
            // not.
            Assert.Equal(2, raised);
            // The left margin holds the last value set, and the top keeps the value clamped when
            // the dialog was built.
            Assert.Equal(new Margins(20, 39, 200, 39), page.Margins);
        }

        [Fact]
        public void AboutShowsTheAssemblysProductAndVersionAndClosesWithOk()
        {
            Assembly assembly = typeof(MainForm).Assembly;
            // The expected product name comes from the assembly's product attribute, the same
            // source the dialog is checked against.
            string product = assembly.GetCustomAttribute<AssemblyProductAttribute>().Product;
            string[] texts = null;
            DialogResult closed = DialogResult.None;
            App.Run(() =>
            {
                App.Answer("AboutBox", f =>
                {
                    // All three texts are read before the button is clicked.
                    texts = new[] { f.Text, Find<Label>(f, "lblProductName").Text, Find<Label>(f, "lblVersion").Text };
                    ((Button)f.AcceptButton).PerformClick();
                    closed = f.DialogResult;
                    // If the accept button did not close the dialog with OK, Cancel still closes
                    // it so the test ends, and the assertion on closed then reports the failure.
                    if (closed != DialogResult.OK) f.DialogResult = DialogResult.Cancel;
                });
                App.Get<ToolStripMenuItem>("miAbout").PerformClick();
            });
            Assert.Equal(new[] { string.Format(Local.AboutTitleFormat, product), product,
                                 string.Format(Local.AboutVersionFormat, assembly.GetName().Version) }, texts);
            Assert.Equal(DialogResult.OK, closed);
        }
    }
}
