/*
 * Extends a ListBox so each vertical-scroll message also calls Program.PostMessage with the
 * parent's handle, and mouse-wheel messages can be cancelled by MouseWheel handlers before default
 * processing.
 */
using System;
using System.Windows.Forms;

namespace EasyTimePlanner
{
    public class TaskListBox: ListBox
    {
        private const int WM_VSCROLL = 0x115;
        private const int WM_MOUSEWHEEL = 0x20A;

        public event System.ComponentModel.CancelEventHandler MouseWheel;

        protected override void WndProc(ref System.Windows.Forms.Message message)
        {
            // Vertical scroll: forward to the parent
            if (message.Msg == WM_VSCROLL)
                Program.PostMessage(Parent.Handle, WM_VSCROLL, new IntPtr(0), new IntPtr(0));

            // Mouse wheel: subscribers may cancel it
            if (message.Msg == WM_MOUSEWHEEL)
            {
                // Cancel starts false, so without subscribers the wheel message goes on to base
                // handling; a handler setting Cancel stops it here.
                System.ComponentModel.CancelEventArgs arg = new System.ComponentModel.CancelEventArgs(false);
                if (MouseWheel != null)
                    MouseWheel(this, arg);
                if (arg.Cancel)
                    return;
            }

            base.WndProc(ref message);
        }
 
        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskListBox));
            this.SuspendLayout();
            // 
            // TaskListBox
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Font = null;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
