/*
 * Covers start-up and the main window: the title tasks each pane shows at first start, a second
 * Main that shows the running window and exits, dragging the splitter's cross, and the way the
 * tasks file's version stamp selects the date parsing rules. The second start calls the private
 * Program.Main by reflection on a new thread while the shared app is hidden. The date test calls
 * the form's private reader directly under a de-DE culture and restores the thread's culture in a
 * finally.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using GS.Forms;
using Xunit;

namespace EasyTimePlanner.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartShowsTheFourQuadrantTitleTasks()
        {
            // StartTitles holds what each pane showed at start: one title task per quadrant.
            Assert.Equal(new[] { Local.TitleLeftTop }, App.StartTitles[0]);
            Assert.Equal(new[] { Local.TitleRightTop }, App.StartTitles[1]);
            Assert.Equal(new[] { Local.TitleLeftBottom }, App.StartTitles[2]);
            Assert.Equal(new[] { Local.TitleRightBottom }, App.StartTitles[3]);
            Assert.True(App.Run(() => App.Form.Visible && App.Pane(4).Parent == App.Get<CrossSplitter>("crossSplitter1").Panel4));
        }

        [Fact]
        public void SecondStartShowsTheRunningWindowAndExits()
        {
            // Escape in a list hides the window, so the second start has to bring it back.
            App.Key(App.List(App.Pane(1)), Keys.Escape);
            App.WaitFor(() => !App.Form.Visible);

            // Main runs on its own thread and must return within 10 seconds, and the running
            // window must then become visible again.
            Thread second = new Thread(() =>
                typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null));
            second.Start();
            Assert.True(second.Join(10000));
            App.WaitFor(() => App.Form.Visible);
        }

        [Fact]
        public void DraggingTheCrossMovesBothBars()
        {
            CrossSplitter splitter = App.Get<CrossSplitter>("crossSplitter1");
            App.Run(() => { splitter.RatioX = splitter.RatioY = 0.5; });
            // A point 2 pixels left of pane 2's container and 2 pixels above pane 3's lies on both
            // bars where they cross.
            System.Drawing.Point cross = App.Run(() => new System.Drawing.Point(
                App.Pane(2).Parent.Left - 2, App.Pane(3).Parent.Top - 2));
            System.IntPtr handle = App.Run(() => splitter.Handle);
            // Press at the cross, move 40 right and 30 down, and release; both ratios must then
            // exceed 0.5.
            Program.PostMessage(handle, 0x201, (System.IntPtr)1, App.Coords(cross));
            Program.PostMessage(handle, 0x200, (System.IntPtr)1, App.Coords(cross + new System.Drawing.Size(40, 30)));
            Program.PostMessage(handle, 0x202, System.IntPtr.Zero, App.Coords(cross + new System.Drawing.Size(40, 30)));
            App.WaitFor(() => splitter.RatioX > 0.5 && splitter.RatioY > 0.5);
        }

        [Fact]
        public void TheTasksFileStampPicksTheDateRules()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<tasks><a><task title='t' completed='true' deadline='01/02/2026 10:00:00'/></a></tasks>");
            MethodInfo read = typeof(MainForm).GetMethod("NodeListTaskInfoArray", BindingFlags.NonPublic | BindingFlags.Instance);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE the same deadline text is read day first, while invariant rules read it
            // month first, so the two results differ by swapping day and month.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // Files from 1.2.0.1 and before hold invariant dates; newer ones the user's culture.
                TaskInfo[] old = (TaskInfo[])read.Invoke(App.Form, new object[] { doc.SelectNodes("//a/task"), new Version(1, 2, 0, 1) });
                // A null version takes the rules for newer files, which use the current culture.
                TaskInfo[] current = (TaskInfo[])read.Invoke(App.Form, new object[] { doc.SelectNodes("//a/task"), null });
                Assert.Equal(new DateTime(2026, 1, 2, 10, 0, 0), old[0].Deadline);
                Assert.Equal(new DateTime(2026, 2, 1, 10, 0, 0), current[0].Deadline);
                Assert.True(old[0].Completed);
                // With no start date attribute the start date is null.
                Assert.Null(old[0].StartDate);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
