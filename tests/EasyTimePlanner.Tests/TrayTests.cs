/*
 * These tests drive the running main form to check its tray menu, its global hotkey, mouse-wheel
 * routing between panes, and the unregistered-trial caption. They do this through the App helpers:
 * App.Run for code that touches controls, App.Pump and App.WaitFor to let messages settle, and
 * xdotool for real key presses. Several tests change shared state (the data file, Settings, the
 * registry ticker), and each restores what later tests rely on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace EasyTimePlanner.Tests
{
    public class TrayTests
    {
        [DllImport("User32.dll")]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, Keys vk);

        [DllImport("User32.dll")]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        /// <summary>
        /// Calls the context menu's Opening handler before reading miShow, so the text is refreshed
        /// as it would be when the menu opens: Show while hidden, Hide while visible.
        /// </summary>
        private static string TrayMenuText()
        {
            return App.Run(() =>
            {
                ToolStripMenuItem show = App.Get<ToolStripMenuItem>("miShow");
                App.Call("contextMenu_Opening", App.Get<ContextMenuStrip>("contextMenu"), new CancelEventArgs());
                return show.Text;
            });
        }

        [Fact]
        public void EscapeTrayMenuAndCloseHideToTheTrayAndSave()
        {
            // Deleting the data file first lets the File.Exists check prove that hiding the window
            // wrote it.
            File.Delete(Common.ApplicationDataPath);
            App.Key(App.List(App.Pane(1)), Keys.Escape);
            App.WaitFor(() => !App.Form.Visible);
            Assert.True(File.Exists(Common.ApplicationDataPath));
            Assert.Equal(Local.Show, TrayMenuText());
            App.Restore();
            Assert.Equal(Local.Hide, TrayMenuText());

            // The tray menu's Show / Hide toggles the window.
            App.Click("miShow");
            App.WaitFor(() => !App.Form.Visible);
            App.Click("miShow");
            App.WaitFor(() => App.Form.Visible);

            // Closing with "minimize on close" set, then the global hotkey.
            ChooseHotkey(Keys.Control | Keys.Alt, Keys.K);
            // With MinimizOnClose true, Close hides the form instead of disposing it, as the
            // IsDisposed check confirms. The flag is reset at once so later closes behave
            // normally.
            App.Run(() => { App.Form.Settings.MinimizOnClose = true; App.Form.Close(); });
            App.WaitFor(() => !App.Form.Visible);
            App.Run(() => { App.Form.Settings.MinimizOnClose = false; });
            // Presses the ctrl+alt+k combination chosen above, which must bring the hidden window
            // back.
            App.Output("xdotool", "key ctrl+alt+k");
            App.WaitFor(() => App.Form.Visible);
            Assert.False(App.Form.IsDisposed);
        }

        [Fact]
        public void TheHotkeyChosenInSettingsTogglesTheWindowAndIsReleasedWhenItChanges()
        {
            // An arbitrary handle playing a second program that competes for the same hotkeys.
            IntPtr other = new IntPtr(12345);
            ChooseHotkey(Keys.Control | Keys.Alt, Keys.K);
            // The stand-in refuses a combination that is taken.
            Assert.False(RegisterHotKey(other, 1, 3, Keys.K));
            App.Output("xdotool", "key ctrl+alt+k");
            App.WaitFor(() => !App.Form.Visible);
            App.Output("xdotool", "key ctrl+alt+k");
            App.WaitFor(() => App.Form.Visible);

            ChooseHotkey(Keys.Control | Keys.Shift, Keys.L);
            App.Output("xdotool", "key ctrl+alt+k");
            // The old combination must now do nothing, and that cannot be waited for. The test
            // sleeps, pumps, and then checks the window is still visible.
            Thread.Sleep(500);
            App.Pump();
            Assert.True(App.Run(() => App.Form.Visible));
            // Success here proves ctrl+alt+k was released. Modifier 6 is MOD_CONTROL|MOD_SHIFT, so
            // the next refusal proves ctrl+shift+l is held.
            Assert.True(RegisterHotKey(other, 1, 3, Keys.K));
            Assert.False(RegisterHotKey(other, 2, 6, Keys.L));
            UnregisterHotKey(other, 1);
            Assert.Equal((int)Keys.L, App.Form.Settings.HotKey);
        }

        /// <summary>
        /// The answer is registered before the menu click because the settings dialog is modal. The
        /// answer fills the hotkey editor and returns OK to apply it.
        /// </summary>
        private static void ChooseHotkey(Keys modifiers, Keys key)
        {
            App.Run(() =>
            {
                App.Answer("SettingsForm", f =>
                {
                    SettingsForm settings = (SettingsForm)f;
                    settings.hotkeyEdit.HotKeyModifiers = modifiers;
                    settings.hotkeyEdit.HotKey = key;
                    f.DialogResult = DialogResult.OK;
                });
                App.Get<ToolStripMenuItem>("miSettings").PerformClick();
            });
        }

        [Fact]
        public void TheWheelScrollsThePaneUnderThePointerNotTheFocusedOne()
        {
            TaskListBox focused = App.List(App.Pane(1));
            TaskListBox hovered = App.List(App.Pane(2));
            App.Run(() =>
            {
                // Sixty tasks overflow both lists so that either one can scroll.
                TaskInfo[] many = new TaskInfo[60];
                for (int i = 0; i < many.Length; i++) many[i] = App.Task("task " + i);
                App.Pane(1).Bind(many);
                App.Pane(2).Bind(many);
                focused.Focus();
                focused.TopIndex = 0;
                hovered.TopIndex = 0;
                Cursor.Position = hovered.PointToScreen(new Point(hovered.Width / 2, hovered.Height / 2));
            });
            App.Pump();
            // The wheel message is posted to the focused list, with -120 in the high word of
            // wParam (one notch down). Only the list under the pointer may scroll.
            Program.PostMessage(App.Run(() => focused.Handle), (uint)Program.WM_MOUSEWHEEL, (IntPtr)(-120 << 16), IntPtr.Zero);
            App.WaitFor(() => hovered.TopIndex > 0);
            Assert.Equal(0, App.Run(() => focused.TopIndex));
        }

        [Fact]
        public void AnExpiredTrialShowsInTheCaptionAndOpensRegistrationWhenTheWindowShows()
        {
            // Reflection reaches RegHelper's non-public registry key and the name of its ticker
            // value.
            Microsoft.Win32.RegistryKey key = (Microsoft.Win32.RegistryKey)typeof(RegHelper).GetMethod("GetRegInfoKey", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            string ticker = (string)typeof(RegHelper).GetProperty("TickerValueName", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            string product = typeof(MainForm).Assembly.GetCustomAttribute<AssemblyProductAttribute>().Product;
            Assert.Equal(product + " - " + Local.RegStatusUnregistered, App.Run(() => { App.Call("UpdateMainWindowCaption"); return App.Form.Text; }));

            // Moving the ticker sixteen days back is expected to mark the trial expired in the
            // caption.
            key.SetValue(ticker, DateTime.Now.AddDays(-16).Ticks.ToString());
            try
            {
                Assert.Equal(product + " - " + Local.RegStatusUnregistered + ", " + Local.RegStatusTrialExpired,
                             App.Run(() => { App.Call("UpdateMainWindowCaption"); return App.Form.Text; }));

                bool asked = false;
                App.Click("miShow");
                App.WaitFor(() => !App.Form.Visible);
                // The answer must exist before Restore, since showing the window opens RegForm.
                // Cancel closes it.
                App.Run(() => App.Answer("RegForm", f => { asked = true; f.DialogResult = DialogResult.Cancel; }));
                App.Restore();
                App.WaitFor(() => asked);
            }
            finally
            {
                // Resetting the ticker to now keeps other tests from seeing an expired trial.
                key.SetValue(ticker, DateTime.Now.Ticks.ToString());
            }
        }
    }
}
