using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EasyTimePlanner;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("EasyTimePlanner.Tests.ExitLast", "EasyTimePlanner.Tests")]

namespace EasyTimePlanner.Tests
{
    /// <summary>
    /// Starts the program once, as Program.Main does, on its own UI thread against a fresh HOME,
    /// and runs the tests' actions on that thread.
    /// </summary>
    internal static class App
    {
        public static Thread UiThread;
        /// <summary>
        /// The titles each pane held once the program had started.
        /// </summary>
        public static string[][] StartTitles;
        private static Exception _startError;
        private static Exception _uiError;

        static App()
        {
            // test.runsettings gives the test host a HOME of its own; it starts empty.
            string home = Environment.GetEnvironmentVariable("HOME");
            Assert.EndsWith("easytimeplanner-tests-home", home);
            if (Directory.Exists(home))
                Directory.Delete(home, true);
            Directory.CreateDirectory(home);

            Thread ui = UiThread = new Thread(() =>
            {
                Application.ThreadException += (s, e) => _uiError = e.Exception;
                try
                {
                    typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                }
                catch (Exception ex)
                {
                    _startError = ex;
                }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            DateTime end = DateTime.Now.AddSeconds(60);
            while (_startError == null && DateTime.Now < end
                   && (MainForm.Instance == null || !MainForm.Instance.IsHandleCreated))
                Thread.Sleep(20);
            // The UI thread must not touch this class while its type initializer runs.
            MainForm form = MainForm.Instance;
            string[][] titles = new string[4][];
            if (_startError == null)
                form.Invoke((MethodInvoker)delegate
                {
                    for (int i = 0; i < 4; i++)
                        titles[i] = Array.ConvertAll(((TaskPane)typeof(MainForm).GetField("taskPane" + (i + 1),
                            BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Tasks, t => t.Title);
                });
            StartTitles = titles;
        }

        public static MainForm Form
        {
            get
            {
                if (_startError != null) throw _startError;
                return MainForm.Instance;
            }
        }

        /// <summary>
        /// Runs the action on the UI thread and waits for it.
        /// </summary>
        public static void Run(Action action)
        {
            Exception error = null;
            IAsyncResult done = Form.BeginInvoke((MethodInvoker)delegate
            {
                try { action(); }
                catch (Exception ex) { error = ex; }
            });
            if (!done.AsyncWaitHandle.WaitOne(60000))
                throw new TimeoutException("The UI thread did not answer.");
            error = error ?? _uiError;
            _uiError = null;
            if (error != null) throw new Exception(error.Message, error);
        }

        public static T Run<T>(Func<T> func)
        {
            T result = default(T);
            Run(() => { result = func(); });
            return result;
        }

        /// <summary>
        /// Reads a private field of the main form, such as a pane or a menu item.
        /// </summary>
        public static T Get<T>(string name)
        {
            return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        /// <summary>
        /// Calls a private method of the main form.
        /// </summary>
        public static object Call(string name, params object[] args)
        {
            return typeof(MainForm).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(Form, args);
        }

        public static TaskPane Pane(int number)
        {
            return Get<TaskPane>("taskPane" + number);
        }

        /// <summary>
        /// The list of a pane.
        /// </summary>
        public static TaskListBox List(TaskPane pane)
        {
            return Run(() => Find<TaskListBox>(pane));
        }

        private static T Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                T found = c as T ?? Find<T>(c);
                if (found != null) return found;
            }
            return null;
        }

        public static TaskInfo Task(string title, bool completed = false)
        {
            TaskInfo task = new TaskInfo();
            task.Title = title;
            task.Completed = completed;
            return task;
        }

        public static void Click(string menuItem)
        {
            Run(() => Get<ToolStripMenuItem>(menuItem).PerformClick());
        }

        /// <summary>
        /// Packs a point of a control into a mouse message's LParam.
        /// </summary>
        public static IntPtr Coords(System.Drawing.Point p)
        {
            return (IntPtr)((p.Y << 16) | (p.X & 0xffff));
        }

        /// <summary>
        /// Posts a key press to a control, so it goes through the message loop as typed keys do.
        /// </summary>
        public static void Key(Control target, Keys key)
        {
            IntPtr handle = Run(() => target.Handle);
            Program.PostMessage(handle, 0x100, (IntPtr)(int)key, IntPtr.Zero);
            Pump();
            Pump();
        }

        /// <summary>
        /// Brings the window back from the tray with a left click on the tray icon.
        /// </summary>
        public static void Restore()
        {
            Run(() => Call("notifyIcon_MouseClick", Get<NotifyIcon>("notifyIcon"), new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            WaitFor(() => Form.Visible && Form.WindowState != FormWindowState.Minimized);
        }

        /// <summary>
        /// Pumps the UI thread until the condition holds, and asserts that it does.
        /// </summary>
        public static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!Run(condition) && DateTime.Now < end)
            {
                Pump();
                Thread.Sleep(20);
            }
            Assert.True(Run(condition));
        }

        /// <summary>
        /// Once a visible form whose type name is typeName opens (a modal dialog or a message
        /// box), runs answer on it. Call it on the UI thread before the action that opens it.
        /// </summary>
        public static void Answer(string typeName, Action<Form> answer)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if ((typeName == null ? !(f is MainForm) : f.GetType().Name == typeName) && f.Visible)
                    {
                        timer.Stop();
                        timer.Dispose();
                        answer(f);
                        return;
                    }
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Runs a command (such as xdotool, pressing keys as the user would) and returns its output.
        /// </summary>
        public static string Output(string command, string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo(command, arguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        /// <summary>
        /// Lets the UI thread handle what is queued, such as posted messages and timers.
        /// </summary>
        public static void Pump()
        {
            Run(() => Application.DoEvents());
        }
    }

    /// <summary>
    /// Runs the Exit collection last: exiting ends the program the other tests share.
    /// </summary>
    public class ExitLast : ITestCollectionOrderer
    {
        public System.Collections.Generic.IEnumerable<Xunit.Abstractions.ITestCollection> OrderTestCollections(
            System.Collections.Generic.IEnumerable<Xunit.Abstractions.ITestCollection> collections)
        {
            System.Collections.Generic.List<Xunit.Abstractions.ITestCollection> list =
                new System.Collections.Generic.List<Xunit.Abstractions.ITestCollection>(collections);
            list.Sort((a, b) => (a.DisplayName == "Exit").CompareTo(b.DisplayName == "Exit"));
            return list;
        }
    }
}
