/*
 * Drives a task pane's list and editor the way a user would: keys through App.Key, typed text and
 * clicks as posted window messages, and drags with the real X pointer through XTEST, because the
 * drag loop follows that pointer. Show fills a pane, focuses its list, selects a task and resets
 * the undo history, so the undo and redo counts in each test start from nothing. Titles turns
 * panes into one comparable string. The tests check the tasks after each action and then after
 * undo and redo. Pick and the calendar tests answer the picker's CalendarForm, and a timer closes
 * it if the clicks miss.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using ixnelia.controls;
using Xunit;

namespace EasyTimePlanner.Tests
{
    public class TaskPaneTests
    {
        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")]
        private static extern int XFlush(IntPtr display);
        [DllImport("libXtst.so.6")]
        private static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, ulong delay);
        [DllImport("libXtst.so.6")]
        private static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool press, ulong delay);
        /// <summary>
        /// The X display connection is opened on first use by Mouse and kept for the rest of the
        /// run.
        /// </summary>
        private static IntPtr _display;

        /// <summary>
        /// Depth first: each control is yielded before the controls inside it, so First returns the
        /// outermost, earliest match.
        /// </summary>
        private static IEnumerable<T> All<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T found in All<T>(c)) yield return found;
            }
        }

        /// <summary>Fills a pane, focuses its list on a task and starts a fresh undo history.</summary>
        private static TaskListBox Show(TaskPane pane, int selected, params TaskInfo[] tasks)
        {
            // A selected value of -1 leaves no task selected.
            TaskListBox list = App.List(pane);
            App.Run(() =>
            {
                UndoManager.Instance.Reset();
                pane.Bind(tasks);
                list.Focus();
                list.SelectedIndex = selected;
            });
            return list;
        }

        /// <summary>The titles of the panes' tasks, a completed one marked with "+".</summary>
        private static string Titles(params TaskPane[] panes)
        {
            // Panes are separated by "|" and tasks by ","; for example "c,b,d|x,a,y" is pane p1
            // then pane p2.
            return App.Run(() => string.Join("|", panes.Select(pane =>
                string.Join(",", pane.Tasks.Select(t => t.Title + (t.Completed ? "+" : ""))))));
        }

        /// <summary>
        /// The first panel in the pane is taken as the editor; it is visible only while a task is
        /// being edited.
        /// </summary>
        private static bool Editing(TaskPane pane) { return App.Run(() => All<Panel>(pane).First().Visible); }

        private static TextBox Title(TaskPane pane) { return App.Run(() => All<TextBox>(pane).First()); }


        /// <summary>
        /// Each character becomes one posted character message; the pump then lets the box handle
        /// them before the caller goes on.
        /// </summary>
        private static void Type(Control box, string text)
        {
            IntPtr handle = App.Run(() => box.Handle);
            foreach (char c in text)
                Program.PostMessage(handle, 0x102 /*WM_CHAR*/, (IntPtr)c, IntPtr.Zero);
            App.Pump();
        }

        /// <summary>Posts a left click, or a click and a double-click, at a point of a control.</summary>
        private static void Click(Control control, Point p, bool twice = false)
        {
            IntPtr handle = App.Run(() => control.Handle);
            // With twice, the second press is posted as the double-click message, as a real
            // double-click sends it.
            for (int i = 0; i < (twice ? 2 : 1); i++)
            {
                Program.PostMessage(handle, i == 0 ? 0x201u : 0x203u, (IntPtr)1, App.Coords(p));
                Program.PostMessage(handle, 0x202, IntPtr.Zero, App.Coords(p));
            }
            App.Pump();
            App.Pump();
        }

        /// <summary>A point on a task's title, or below the last task for index == count.</summary>
        private static Point At(TaskListBox list, int index)
        {
            // 40 pixels right of and 5 below an item's top-left corner, or 5 pixels below the last
            // item; the list needs at least one item when index equals its count.
            return App.Run(() => index < list.Items.Count ? list.GetItemRectangle(index).Location + new Size(40, 5)
                : new Point(40, list.GetItemRectangle(index - 1).Bottom + 5));
        }

        /// <summary>Moves the X pointer over a list and presses or releases the left button (XTEST).</summary>
        private static void Mouse(TaskListBox list, Point p, bool? press = null)
        {
            // The point is converted to screen coordinates, since XTEST moves the real pointer;
            // screen -1 means the current screen, and the 50 ms sleep gives the app time to see
            // the event.
            Point screen = App.Run(() => list.PointToScreen(p));
            if (_display == IntPtr.Zero) _display = XOpenDisplay(IntPtr.Zero);
            XTestFakeMotionEvent(_display, -1, screen.X, screen.Y, 0);
            if (press != null) XTestFakeButtonEvent(_display, 1, press.Value, 0);
            XFlush(_display);
            Thread.Sleep(50);
        }

        /// <summary>
        /// Drags a task onto a task of a pane, or below its last task, with the real pointer (Mono's
        /// DoDragDrop is modal and follows the X pointer): lets go once the target accepts it.
        /// </summary>
        private static void Drag(TaskPane from, int index, TaskPane to, int onto)
        {
            TaskListBox source = App.List(from), target = App.List(to);
            Point start = At(source, index), end = At(target, onto);
            bool over = false, dropped = false, back = false;
            // over turns true once the target offers Move, which is when the drop will be
            // accepted.
            DragEventHandler hover = (s, e) => over = e.Effect == DragDropEffects.Move;
            DragEventHandler drop = (s, e) => dropped = true;
            // Runs after the pane's MouseMove handler, so once its DoDragDrop has returned.
            MouseEventHandler move = (s, e) => back |= e.Button == MouseButtons.Left;
            App.Run(() => { target.DragOver += hover; target.DragDrop += drop; source.MouseMove += move; });
            Mouse(source, start);
            // Press at the task and move 10 pixels down with the button held; the pane's MouseMove
            // handler then starts DoDragDrop.
            Mouse(source, start, true);
            Mouse(source, start + new Size(0, 10));
            // The button is released in the finally, so a failed wait never leaves the X pointer
            // pressed.
            try { Mouse(target, end); App.WaitFor(() => over); Thread.Sleep(100); }
            finally { Mouse(target, end, false); }
            // Waits for both the drop and the return of the source's MouseMove, so the drag has
            // fully ended before the handlers are removed.
            App.WaitFor(() => back && dropped);
            App.Run(() => { target.DragOver -= hover; target.DragDrop -= drop; source.MouseMove -= move; });
        }

        [Fact]
        public void InsertOrADoubleClickBelowTheTasksAddsATaskAndAnEmptyTitleAddsNone()
        {
            TaskPane pane = App.Pane(1);
            // With b selected, Insert adds the new task before it, giving a,new,b.
            TaskListBox list = Show(pane, 1, App.Task("a"), App.Task("b"));
            TextBox title = Title(pane);
            App.Key(list, Keys.Insert);
            Assert.True(Editing(pane));
            Type(title, "new");
            App.Key(title, Keys.Enter);
            Assert.False(Editing(pane));
            Assert.Equal("a,new,b", Titles(pane));

            // Index 3 equals the item count, so the double-click falls below the last task and
            // adds one at the end.
            Click(list, At(list, 3), true);
            Type(title, "last");
            App.Key(title, Keys.Enter);
            Assert.Equal("a,new,b,last", Titles(pane));

            // Closing the editor with an empty title adds no task and no undo step, so the two
            // undos below remove last and then new.
            App.Key(list, Keys.Insert);
            App.Key(title, Keys.Enter);
            Assert.False(Editing(pane));
            Assert.Equal("a,new,b,last", Titles(pane));

            App.Click("miUndo");
            App.Click("miUndo");
            Assert.Equal("a,b", Titles(pane));
            App.Click("miRedo");
            Assert.Equal("a,new,b", Titles(pane));
        }

        [Fact]
        public void EditingChangesTitleAndDatesInOneStepAndEscapeCancelsWithoutHidingTheWindow()
        {
            TaskPane pane = App.Pane(2);
            TaskListBox list = Show(pane, 0, App.Task("a"), App.Task("b"));
            TextBox title = Title(pane);
            MaskedTextBox[] dates = App.Run(() => All<MaskedTextBox>(pane).ToArray());
            DateTime start = new DateTime(2031, 5, 17), deadline = new DateTime(2031, 6, 2);
            Func<string> first = () => App.Run(() => string.Join(" ", pane.Tasks[0].Title, pane.Tasks[0].StartDate, pane.Tasks[0].Deadline));
            // Built with DateTime's default formatting, the same as the first function, so the
            // strings compare one to one.
            string edited = "x " + start + " " + deadline;

            App.Key(list, Keys.F2);
            Type(title, "x");
            // Each date box is clicked before typing so that it has the focus.
            Click(dates[0], new Point(5, 5));
            Type(dates[0], start.ToShortDateString());
            Click(dates[1], new Point(5, 5));
            Type(dates[1], deadline.ToShortDateString());
            App.Key(dates[1], Keys.Enter);
            Assert.False(Editing(pane));
            Assert.Equal(edited, first());
            App.Click("miUndo");
            // The original task has no dates, and the two null dates format as empty strings.
            Assert.Equal("a  ", first());
            App.Click("miRedo");
            Assert.Equal(edited, first());

            Click(list, At(list, 0), true);
            Assert.True(Editing(pane));
            Assert.Equal("x", App.Run(() => title.Text));
            Type(title, "y");
            App.Key(title, Keys.Escape);
            bool visible = App.Run(() => App.Form.Visible);
            // The window is restored before the assertion, so a failure does not leave it hidden
            // for later tests.
            if (!visible) App.Restore();
            Assert.True(visible);
            Assert.False(Editing(pane));
            Assert.Equal(edited, first());
        }

        [Fact]
        public void SpaceCompletesAndAClickOnTheCheckBoxReopens()
        {
            TaskPane pane = App.Pane(3);
            TaskListBox list = Show(pane, 1, App.Task("a"), App.Task("b"));
            App.Key(list, Keys.Space);
            Assert.Equal("a,b+", Titles(pane));
            App.Click("miUndo");
            Assert.Equal("a,b", Titles(pane));
            App.Click("miRedo");
            Assert.Equal("a,b+", Titles(pane));
            // A click 5 pixels into the item lands on its check box, which reopens the task.
            Click(list, App.Run(() => list.GetItemRectangle(1).Location + new Size(5, 5)));
            Assert.Equal("a,b", Titles(pane));
        }

        [Fact]
        public void DeleteRemovesTheSelectedTask()
        {
            TaskPane pane = App.Pane(4);
            TaskListBox list = Show(pane, 1, App.Task("a"), App.Task("b"), App.Task("c"));
            App.Key(list, Keys.Delete);
            Assert.Equal("a,c", Titles(pane));
            App.Click("miUndo");
            Assert.Equal("a,b,c", Titles(pane));
            App.Click("miRedo");
            Assert.Equal("a,c", Titles(pane));
        }

        [Fact]
        public void DraggingMovesATaskWithinItsPaneOrIntoAnotherInOneUndoStep()
        {
            TaskPane p1 = App.Pane(1), p2 = App.Pane(2);
            Show(p2, -1, App.Task("x"), App.Task("y"));
            Show(p1, 0, App.Task("a"), App.Task("b"), App.Task("c"), App.Task("d"));
            // Dragging index 2 onto index 0 gives c,a,b,d; then a, now at index 1, goes to index 1
            // of pane 2, giving x,a,y.
            Drag(p1, 2, p1, 0);
            Assert.Equal("c,a,b,d", Titles(p1));
            Drag(p1, 1, p2, 1);
            Assert.Equal("c,b,d|x,a,y", Titles(p1, p2));

            App.Click("miUndo");
            Assert.Equal("c,a,b,d|x,y", Titles(p1, p2));
            App.Click("miUndo");
            Assert.Equal("a,b,c,d", Titles(p1));
            App.Click("miRedo");
            App.Click("miRedo");
            Assert.Equal("c,b,d|x,a,y", Titles(p1, p2));
        }

        /// <summary>
        /// A move's undo takes the task from NewIndex back to OldIndex, a transfer's undo removes
        /// it from the target and puts it back in the source, and a completion's undo gets the
        /// same Completed as its Do and applies the opposite: undoing a reopening, a downward move
        /// to the end and a transfer to the end restores each state exactly, and redo replays them.
        /// </summary>
        [Fact]
        public void UndoWalksBackAReopeningADownwardMoveAndATransferExactly()
        {
            TaskPane p3 = App.Pane(3), p4 = App.Pane(4);
            Show(p4, -1, App.Task("x"));
            TaskListBox list = Show(p3, 0, App.Task("a", true), App.Task("b"), App.Task("c"), App.Task("d"));
            App.Key(list, Keys.Space);
            Drag(p3, 0, p3, 4);
            Drag(p3, 1, p4, 1);
            // states[i] is the expected state after i undos: the transfer, the move to the end and
            // the reopening are undone in that order.
            string[] states = { "b,d,a|x,c", "b,c,d,a|x", "a,b,c,d|x", "a+,b,c,d|x" };
            Assert.Equal(states[0], Titles(p3, p4));
            for (int i = 1; i < 4; i++)
            {
                App.Click("miUndo");
                Assert.Equal(states[i], Titles(p3, p4));
            }
            for (int i = 2; i >= 0; i--)
            {
                App.Click("miRedo");
                Assert.Equal(states[i], Titles(p3, p4));
            }
        }

        /// <summary>
        /// A redo of a new task puts back the task that the commands after it keep: after adding,
        /// editing, completing and deleting it, undoing and redoing all four, one undo shows it
        /// edited and completed.
        /// </summary>
        [Fact]
        public void RedoOfANewTaskPutsBackTheTaskThatTheLaterStepsChange()
        {
            TaskPane pane = App.Pane(2);
            TaskListBox list = Show(pane, 0, App.Task("a"));
            TextBox title = Title(pane);
            // With a selected, the new task n is added before it, so n is at index 0 for the edit,
            // the completion and the delete.
            App.Key(list, Keys.Insert);
            Type(title, "n");
            App.Key(title, Keys.Enter);
            App.Run(() => list.SelectedIndex = 0);
            App.Key(list, Keys.F2);
            Type(title, "n2");
            App.Key(title, Keys.Enter);
            App.Key(list, Keys.Space);
            App.Key(list, Keys.Delete);
            Assert.Equal("a", Titles(pane));
            for (int i = 0; i < 4; i++) App.Click("miUndo");
            for (int i = 0; i < 4; i++) App.Click("miRedo");
            // After four undos and four redos, one undo reverts only the delete and shows the task
            // as edited and completed.
            App.Click("miUndo");
            Assert.Equal("n2+,a", Titles(pane));
        }

        [Fact]
        public void ArrowsMoveTheSelectionAndCrossIntoTheNeighbourPanes()
        {
            // The lists are filled in this order so that pane 3's list, filled last, keeps the
            // focus.
            TaskListBox l2 = Show(App.Pane(2), -1, App.Task("c"));
            TaskListBox l1 = Show(App.Pane(1), -1, App.Task("a"), App.Task("b"));
            TaskListBox l3 = Show(App.Pane(3), 1, App.Task("d"), App.Task("e"), App.Task("f"));
            // Returns -2 when the list does not have the focus, so a selection that stayed behind
            // in an unfocused pane does not count.
            Func<TaskListBox, int> at = l => App.Run(() => l.Focused ? l.SelectedIndex : -2);
            App.Key(l3, Keys.Up);
            Assert.Equal(0, at(l3));
            // Up from the top task crosses into pane 1 above and selects its last task; Down past
            // pane 1's last task crosses into pane 3 and selects its first.
            App.Key(l3, Keys.Up);
            Assert.Equal(1, at(l1));
            App.Key(l1, Keys.Right);
            Assert.Equal(0, at(l2));
            App.Key(l2, Keys.Left);
            Assert.Equal(0, at(l1));
            App.Key(l1, Keys.Down);
            Assert.Equal(1, at(l1));
            App.Key(l1, Keys.Down);
            Assert.Equal(0, at(l3));
        }

        /// <summary>
        /// Clicks the picker's calendar button and, in the calendar, clicks the date twice, or
        /// once and presses Enter. A calendar still open two seconds later is cancelled.
        /// </summary>
        private static void Pick(NullableDateTimePicker picker, DateTime date, bool doubleClick)
        {
            App.Run(() =>
            {
                App.Answer("CalendarForm", f =>
                {
                    MonthCalendar calendar = ((CalendarForm)f).monthCalendar;
                    Point p = Point.Empty;
                    MonthCalendar.HitTestInfo hit;
                    // Scans the calendar from the bottom-right corner in steps of 2 pixels until a
                    // point hits the wanted date.
                    for (int y = calendar.Height - 1; y > 0 && p.IsEmpty; y -= 2)
                        for (int x = calendar.Width - 1; x > 0 && p.IsEmpty; x -= 2)
                            if ((hit = calendar.HitTest(x, y)).HitArea == MonthCalendar.HitArea.Date && hit.Time.Date == date)
                                p = new Point(x - 4, y - 4);
                    for (int i = 0; i < (doubleClick ? 2 : 1); i++)
                    {
                        Program.PostMessage(calendar.Handle, 0x201, (IntPtr)1, App.Coords(p));
                        Program.PostMessage(calendar.Handle, 0x202, IntPtr.Zero, App.Coords(p));
                    }
                    if (!doubleClick)
                        Program.PostMessage(calendar.Handle, 0x100, (IntPtr)(int)Keys.Enter, IntPtr.Zero);
                    // If the clicks miss, the timer cancels the calendar after two seconds so that
                    // the modal loop ends.
                    var timeout = new System.Windows.Forms.Timer { Interval = 2000, Enabled = true };
                    timeout.Tick += (s, e) => { timeout.Dispose(); if (!f.IsDisposed) f.DialogResult = DialogResult.Cancel; };
                });
                All<Button>(picker).First(b => b.Name == "btnCalendar").PerformClick();
            });
        }

        [Fact]
        public void TheCalendarPicksADateOnADoubleClickOrEnter()
        {
            TaskPane pane = App.Pane(4);
            TaskListBox list = Show(pane, 0, App.Task("a"));
            // Day 10 and day 15 of the current month, so both dates are in the month the calendar
            // first shows.
            DateTime start = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 10), deadline = start.AddDays(5);
            // Enter on the list opens the editor, which holds the two pickers.
            App.Key(list, Keys.Enter);
            NullableDateTimePicker[] pickers = App.Run(() => All<NullableDateTimePicker>(pane).ToArray());
            Pick(pickers[0], start, true);
            Pick(pickers[1], deadline, false);
            Assert.True(Editing(pane));
            App.Key(Title(pane), Keys.Enter);
            // Enter in the title closes the editor with both picked dates.
            Assert.Equal(start + " " + deadline, App.Run(() => pane.Tasks[0].StartDate + " " + pane.Tasks[0].Deadline));
        }

        [Fact]
        public void TheCalendarIsTopMostWhenTheWindowIs()
        {
            TaskPane pane = App.Pane(3);
            TaskListBox list = Show(pane, 0, App.Task("a"));
            try
            {
                foreach (bool topMost in new[] { true, false })
                {
                    bool? calendarTopMost = null;
                    // A closed calendar leaves the list unfocused where no window manager gives the focus back.
                    App.Run(() => { App.Form.TopMost = topMost; list.Focus(); });
                    App.Key(list, Keys.Enter);
                    App.Run(() =>
                    {
                        App.Answer("CalendarForm", f => { calendarTopMost = f.TopMost; f.DialogResult = DialogResult.Cancel; });
                        // The last picker in the pane is used; its calendar button opens
                        // CalendarForm.
                        All<Button>(All<NullableDateTimePicker>(pane).Last()).First(b => b.Name == "btnCalendar").PerformClick();
                    });
                    // Escape closes the editor without saving, ready for the next round.
                    App.Key(Title(pane), Keys.Escape);
                    Assert.Equal(topMost, calendarTopMost);
                }
            }
            finally
            {
                // Resets TopMost, since the last round may not have run.
                App.Run(() => App.Form.TopMost = false);
            }
        }

        [Fact]
        public void APickerShowsItsDefaultDateAndTakesADefaultSetLater()
        {
            App.Run(() =>
            {
                using (NullableDateTimePicker picker = new NullableDateTimePicker())
                {
                    MaskedTextBox text = All<MaskedTextBox>(picker).First();
                    // A new picker shows today's date until another default is chosen.
                    Assert.Equal(DateTime.Today.ToShortDateString(), text.Text);
                    picker.DefaultValue = NullableDateTimePicker.NullableDateTimePickerDefaultValue.Empty;
                    // With the Empty default both the text and the value are empty.
                    Assert.Equal("", text.Text + picker.Value);
                    picker.DefaultValue = NullableDateTimePicker.NullableDateTimePickerDefaultValue.Tomorrow;
                    // Setting Tomorrow after the picker was built still changes its value.
                    Assert.Equal(DateTime.Today.AddDays(1), picker.Value);
                }
            });
        }
    }
}
