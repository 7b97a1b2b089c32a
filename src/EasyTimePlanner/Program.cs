using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace EasyTimePlanner
{
    /// <summary>
    /// Entry point of the application and the Win32 declarations the forms share.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// The application's name, used for the instance semaphore, message boxes and the registry
        /// path.
        /// </summary>
        public const string InstancedAppName = "EasyTimePlanner";

        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MINIMIZE = 0xF020;
        public const int WM_MOUSEWHEEL = 0x020A;

        /// <summary>
        /// Only one instance runs: a second start releases the semaphore, which makes the running
        /// instance show its window, and exits.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            bool createdNew;
            Semaphore syncObj = new Semaphore(0, 1, InstancedAppName, out createdNew);
            if (!createdNew)
            {
                try
                {
                    syncObj.Release();
                }
                catch { }
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm.InitInstance(syncObj);
            Application.Run(MainForm.Instance);
        }

        /// <summary>
        /// Writes a timestamped line to the trace listeners.
        /// </summary>
        public static void WriteLog(string message)
        {
            Trace.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message);
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int X;
            public int Y;

            public static explicit operator POINT(Point pt)
            {
                POINT p;
                p.X = pt.X;
                p.Y = pt.Y;
                return p;
            }
        }

        [DllImport("User32.dll", EntryPoint = "WindowFromPoint")]
        public static extern IntPtr WindowFromPoint(POINT pt);

        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("User32.dll", EntryPoint = "PostMessage")]
        public static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("Gdi32.dll", EntryPoint = "GetDeviceCaps")]
        public static extern int GetDeviceCaps(IntPtr hdc, int nIndex);
    }
}
