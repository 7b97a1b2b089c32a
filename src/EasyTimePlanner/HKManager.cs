/*
 * Registers and removes one Windows global hotkey at a time through a single shared instance.
 * Register stores the window handle and a freshly added global atom, which serves as the hotkey
 * id, then maps WinForms modifier flags onto native ones. UnRegister releases the hotkey and the
 * atom and resets both fields so Register can run again.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace EasyTimePlanner
{
    /// <summary>
    /// Windows 全局热键管理器
    /// </summary>
    public sealed class HKManager
    {
        /// <summary>
        /// 控制键
        /// </summary>
        public enum ModifierKey : uint { None = 0, Alt = 1, Control = 2, Shift = 4, MOD_WIN = 8 }
        
        //内部变量
        private ushort _atom;
        private IntPtr _handle = IntPtr.Zero;

        //为了实现单例模式
        private HKManager() { }
        public static readonly HKManager Instance = new HKManager();

        public static Keys VK = Keys.None;
        public static bool clearClicked = false;
        public static string backup = "";

        /// <summary>
        /// 注册指定的全局热键
        /// </summary>
        /// <param name="handle">主窗体句柄</param>
        /// <param name="modifiers">Control | Alt | Shift</param>
        /// <param name="kCode">键</param>
        public bool Register(IntPtr handle, Keys modifiers, Keys kCode)
        {
            // A non-zero handle means a hotkey is still held, so a second Register returns false
            // until UnRegister clears it.
            if (_handle != IntPtr.Zero) return false;

            _handle = handle;//将主窗体句柄传给变量
            // A new GUID string gives an atom name that no other registration shares, so the
            // hotkey id does not clash.
            _atom = GlobalAddAtom(Guid.NewGuid().ToString());//全局唯一的标识

            //组合功能按键
            ModifierKey modifierKeys = ModifierKey.None;
            // Each modifier bit is tested separately, e.g. Control|Shift maps to 2|4 = 6; the
            // Windows-key flag is never set here.
            if ((modifiers & Keys.Control) == Keys.Control) modifierKeys |= ModifierKey.Control;
            if ((modifiers & Keys.Alt) == Keys.Alt) modifierKeys |= ModifierKey.Alt;
            if ((modifiers & Keys.Shift) == Keys.Shift) modifierKeys |= ModifierKey.Shift;

            //注册全局热键
            return RegisterHotKey(_handle, _atom, modifierKeys, kCode);
        }

        /// <summary>
        /// 注销指定的全局热键
        /// </summary>
        public void UnRegister()
        {
            //注销热键
            UnregisterHotKey(_handle, _atom);
            //删除原子，释放内存
            GlobalDeleteAtom(_atom);

            //置空变量，解决热键重复注销的问题
            this._handle = IntPtr.Zero;
            // Resetting the handle to zero is what lets Register accept a new hotkey afterwards.
            this._atom = 0;
        }

        /// <summary>
        /// The ushort atom widens to the int id, and the Keys value goes through unchanged as the
        /// virtual-key code.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "RegisterHotKey")]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, ModifierKey fsModifiers, System.Windows.Forms.Keys vk);

        [DllImport("User32.dll", EntryPoint = "UnregisterHotKey")]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        [DllImport("Kernel32.dll", EntryPoint = "GlobalAddAtom")]
        private static extern ushort GlobalAddAtom(string lpString);

        [DllImport("Kernel32.dll", EntryPoint = "GlobalDeleteAtom")]
        private static extern ushort GlobalDeleteAtom(ushort nAtom);
    }
}
