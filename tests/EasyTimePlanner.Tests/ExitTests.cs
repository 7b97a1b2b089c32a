/*
 * Exits the shared app through the Exit menu item and checks what shutdown left behind: the tray
 * icon hidden, the hotkey handle cleared and the settings and tasks files written. Known tasks,
 * one of them completed with a start date and a deadline, are bound first and a hotkey is
 * registered, so the saved state is predictable. The pane titles and the splitter ratio are
 * captured on the UI thread before exit, for comparison with the files. The tasks XML is then read
 * back through the form's private reader, reached by reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using GS.Forms;
using Xunit;

namespace EasyTimePlanner.Tests
{
    [CollectionDefinition("Exit")]
    public class ExitCollection { }

    /// <summary>
    /// Runs last (see ExitLast): exiting ends the program that the other tests share.
    /// </summary>
    [Collection("Exit")]
    public class ExitTests
    {
        [Fact]
        public void ExitSavesTasksAndSettingsReleasesTheHotkeyAndRemovesTheTrayIcon()
        {
            TaskInfo dated = App.Task("dated", true);
            dated.StartDate = new DateTime(2026, 1, 2);
            dated.Deadline = new DateTime(2026, 3, 4, 5, 6, 7);
            App.Run(() =>
            {
                App.Pane(4).Bind(new[] { App.Task("first"), dated });
                // Unregistering before registering leaves one known registration, whose release is
                // checked after exit.
                HKManager.Instance.UnRegister();
                HKManager.Instance.Register(App.Form.Handle, Keys.Control | Keys.Alt, Keys.F11);
            });
            string[][] titles = App.Run(() => Enumerable.Range(1, 4)
                .Select(n => App.Pane(n).Tasks.Select(t => t.Title).ToArray()).ToArray());
            double ratioX = App.Run(() => App.Get<CrossSplitter>("crossSplitter1").RatioX);
            NotifyIcon tray = App.Get<NotifyIcon>("notifyIcon");

            // The click is posted with BeginInvoke rather than run and waited on, because it ends
            // the UI thread; the test then waits up to 20 seconds for that thread to finish.
            App.Form.BeginInvoke((MethodInvoker)(() => App.Get<ToolStripMenuItem>("miExit1").PerformClick()));
            Assert.True(App.UiThread.Join(20000));

            Assert.False(tray.Visible);
            // The private _handle field being zero shows that the hotkey was released.
            Assert.Equal(IntPtr.Zero, typeof(HKManager).GetField("_handle", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(HKManager.Instance));
            Settings settings = Settings.Load(Common.ApplicationSettingsPath);
            Assert.NotNull(settings);
            Assert.Equal(ratioX, settings.SplitterRatioX);

            XmlDocument doc = new XmlDocument();
            doc.Load(Common.ApplicationDataPath);
            // Element names a to d hold panes 1 to 4, in that order.
            string[] panes = { "a", "b", "c", "d" };
            for (int i = 0; i < 4; i++)
                Assert.Equal(titles[i], doc.SelectNodes("//" + panes[i] + "/task").Cast<XmlElement>().Select(e => e.GetAttribute("title")).ToArray());

            // Loading it back, as LoadData does, gives the same tasks, dates and states.
            Version writer = new Version(((XmlElement)doc.SelectSingleNode("/tasks/versionStamp")).GetAttribute("writerVersion"));
            Assert.True(writer > new Version(1, 2, 0, 1));
            TaskInfo[] pane4 = (TaskInfo[])typeof(MainForm).GetMethod("NodeListTaskInfoArray", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(App.Form, new object[] { doc.SelectNodes("//d/task"), writer });
            // The dated task was bound second in pane 4, so it is at index 1.
            TaskInfo loaded = pane4[1];
            Assert.Equal("dated", loaded.Title);
            Assert.True(loaded.Completed);
            Assert.Equal(dated.StartDate, loaded.StartDate);
            Assert.Equal(dated.Deadline, loaded.Deadline);
            Assert.False(pane4[0].Completed);
        }
    }
}
