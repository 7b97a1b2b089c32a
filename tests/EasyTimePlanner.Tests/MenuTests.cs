/*
 * Clicks main menu items through App.Click and checks undo and redo across panes, the enabled
 * state of Undo and Redo while the Edit menu is open, Delete completed with its confirmation, the
 * font size steps and Help. Tasks are completed through Complete, which types Space into a focused
 * list. The Help test starts the program as a separate process under X, with a private HOME and a
 * stub help viewer, because the in-process form cannot find its exe.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace EasyTimePlanner.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Focuses the pane's list, selects the task and types Space, which marks it completed and
        /// adds one undo step.
        /// </summary>
        private static void Complete(int pane, int index)
        {
            TaskListBox list = App.List(App.Pane(pane));
            App.Run(() => { list.Focus(); list.SelectedIndex = index; });
            App.Key(list, Keys.Space);
        }

        /// <summary>
        /// Closes the Edit menu and clicks into the window, as the user leaves the menu.
        /// </summary>
        private static void CloseMenu(ToolStripMenuItem menu)
        {
            // The press and release posted to the splitter's handle, then pumped, stand for the
            // user's click back into the window once the menu is closed.
            App.Run(() => menu.HideDropDown());
            IntPtr splitter = App.Run(() => App.Get<Control>("crossSplitter1").Handle);
            Program.PostMessage(splitter, 0x201, (IntPtr)1, IntPtr.Zero);
            Program.PostMessage(splitter, 0x202, IntPtr.Zero, IntPtr.Zero);
            App.Pump();
        }

        [Fact]
        public void UndoAndRedoSpanChangesInTwoPanes()
        {
            TaskPane p1 = App.Pane(1), p2 = App.Pane(2);
            App.Run(() => { p1.Bind(new[] { App.Task("a") }); p2.Bind(new[] { App.Task("b") }); });
            // Each completion is its own undo step: the first undo reverts pane 2 only, the second
            // reverts pane 1, and one redo reapplies pane 1 only.
            Complete(1, 0);
            Complete(2, 0);
            Assert.True(App.Run(() => p1.Tasks[0].Completed && p2.Tasks[0].Completed));

            App.Click("miUndo");
            Assert.True(App.Run(() => p1.Tasks[0].Completed && !p2.Tasks[0].Completed));
            App.Click("miUndo");
            Assert.False(App.Run(() => p1.Tasks[0].Completed));
            App.Click("miRedo");
            Assert.True(App.Run(() => p1.Tasks[0].Completed && !p2.Tasks[0].Completed));
        }

        [Fact]
        public void UndoAndRedoAreDisabledOnlyWhileTheMenuIsOpenWithNothingToDo()
        {
            ToolStripMenuItem edit = App.Get<ToolStripMenuItem>("miEdit");
            ToolStripMenuItem undo = App.Get<ToolStripMenuItem>("miUndo");
            ToolStripMenuItem redo = App.Get<ToolStripMenuItem>("miRedo");
            // Reset clears the history, so after one completion and its undo there is nothing left
            // to undo and one step to redo.
            App.Run(() => { UndoManager.Instance.Reset(); App.Pane(1).Bind(new[] { App.Task("a") }); });
            Complete(1, 0);
            App.Click("miUndo");
            App.Run(() => edit.ShowDropDown());
            Assert.True(App.Run(() => !undo.Enabled && redo.Enabled));
            CloseMenu(edit);
            // Once the menu is closed, both items are enabled again whatever the history holds.
            Assert.True(App.Run(() => undo.Enabled && redo.Enabled));

            // With an empty history, both items are disabled while the menu is open.
            App.Run(() => UndoManager.Instance.Reset());
            App.Run(() => edit.ShowDropDown());
            Assert.False(App.Run(() => undo.Enabled || redo.Enabled));
            CloseMenu(edit);
        }

        [Fact]
        public void DeleteCompletedEmptiesAllPanesAfterConfirmingAndUndoesInOneStep()
        {
            App.Run(() =>
            {
                for (int n = 1; n <= 4; n++)
                    App.Pane(n).Bind(new[] { App.Task("done " + n, true), App.Task("open " + n) });
            });
            App.Run(() =>
            {
                App.Answer("MessageBoxForm", f => f.DialogResult = DialogResult.Cancel);
                App.Get<ToolStripMenuItem>("miDeleteCompleted").PerformClick();
            });
            // Cancel deletes nothing: 4 panes with 2 tasks each are still 8.
            Assert.Equal(8, App.Run(() => Enumerable.Range(1, 4).Sum(n => App.Pane(n).Tasks.Length)));

            App.Run(() =>
            {
                App.Answer("MessageBoxForm", f => f.DialogResult = DialogResult.OK);
                App.Get<ToolStripMenuItem>("miDeleteCompleted").PerformClick();
            });
            // After OK, each pane keeps only its open task.
            Assert.True(App.Run(() => Enumerable.Range(1, 4).All(n => App.Pane(n).Tasks.Single().Title == "open " + n)));

            // One undo brings back the completed tasks in all four panes.
            App.Click("miUndo");
            Assert.True(App.Run(() => Enumerable.Range(1, 4).All(n => App.Pane(n).Tasks.Length == 2)));
        }

        [Fact]
        public void FontMenuStepsBetweenSixAndTwentyPointsAndSavesTheSize()
        {
            Func<float> size = () => App.Run(() => App.Pane(1).Font.SizeInPoints);
            App.Click("miRestoreDefault");
            Assert.Equal(8f, size());
            // Fifteen clicks each way end at the bounds of 20 and 6 points, so these assertions
            // check that the size stops there.
            for (int i = 0; i < 15; i++) App.Click("miIncreaseFont");
            Assert.Equal(20f, size());
            for (int i = 0; i < 15; i++) App.Click("miDecreaseFont");
            Assert.Equal(6f, size());
            // Pane 4 is checked too, because the size applies to the other panes as well as pane
            // 1.
            Assert.Equal(6f, App.Run(() => App.Pane(4).Font.SizeInPoints));
            App.Click("miRestoreDefault");
            Assert.Equal(8f, size());

            // Once miShow has hidden the window, the settings file must hold the default size;
            // App.Restore brings the window back for later tests.
            App.Click("miShow");
            App.WaitFor(() => !App.Form.Visible);
            App.Restore();
            Assert.Equal(8f, Settings.Load(Common.ApplicationSettingsPath).FontSize);
        }

        [Fact]
        public void HelpOpensTheHelpFileBesideTheExe()
        {
            // Help finds the exe through Assembly.GetEntryAssembly(), which is null in the test
            // host, so the program is started as the README says and F1 is typed into it.
            string home = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "help");
            // The viewer is a shell script that writes its arguments to the file opened, so the
            // test can read what Help asked to show.
            string opened = Path.Combine(home, "opened"), viewer = Path.Combine(home, "viewer");
            Directory.CreateDirectory(home);
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$@\" > " + opened + "\n");
            App.Output("chmod", "+x " + viewer);
            string exe = typeof(MainForm).Assembly.Location;
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\"");
            start.UseShellExecute = false;
            // HOME and XDG_CONFIG_HOME point the new process at the private folder, and
            // MONO_HELP_VIEWER at the stub viewer.
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(home, ".config");
            start.EnvironmentVariables["MONO_HELP_VIEWER"] = viewer;
            // The test host shows a main window of the same name: the new window is the program's.
            string[] before = Windows();
            using (Process program = Process.Start(start))
            {
                try
                {
                    string window = null;
                    // Waits up to 600 × 100 ms, that is 60 seconds, for a window that was not
                    // there before.
                    for (int i = 0; i < 600 && window == null; i++, System.Threading.Thread.Sleep(100))
                        window = Windows().Except(before).FirstOrDefault();
                    // F1 is sent up to 20 times, half a second apart, until the viewer has written
                    // a non-empty file.
                    for (int i = 0; i < 20 && !(File.Exists(opened) && new FileInfo(opened).Length > 0); i++)
                    {
                        App.Output("xdotool", "key --window " + window + " F1");
                        System.Threading.Thread.Sleep(500);
                    }
                    // The viewer must have been given the etp.chm path in the exe's folder, and
                    // that file must exist.
                    Assert.Equal(Path.Combine(Path.GetDirectoryName(exe), "etp.chm"), File.ReadAllText(opened).Trim());
                    Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(exe), "etp.chm")));
                }
                finally
                {
                    // The program is killed in the finally, so it does not outlive a failed
                    // assertion.
                    program.Kill();
                }
            }
        }

        private static string[] Windows()
        {
            // xdotool prints the ids of visible windows whose name starts with EasyTimePlanner,
            // one per line; blank lines are dropped.
            return App.Output("xdotool", "search --onlyvisible --name ^EasyTimePlanner").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
