/*
 * Pairs a dragged task with the control it was dragged from, so a drop handler can check the
 * drag's origin; both are set once in the constructor and only read afterwards.
 */
using System.Windows.Forms;

namespace EasyTimePlanner
{
    internal class DragDropTaskInfo
    {
        private TaskInfo _task;
        private Control _source;
        public DragDropTaskInfo(TaskInfo task, Control source)
        {
            _task = task;
            _source = source;
        }

        public TaskInfo Task
        {
            get
            {
                return _task;
            }
        }

        public Control Source
        {
            get {
                return _source;
            }
        }
    }
}
