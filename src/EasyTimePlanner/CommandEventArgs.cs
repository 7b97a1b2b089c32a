/*
 * Event data for task commands. The base class carries the task, its index and the command kind.
 * One subclass adds the old and new index of a move, and the other adds the title, completion flag
 * and dates for a task to be created.
 */
using System;

namespace EasyTimePlanner
{
    public class CommandEventArgs : EventArgs
    {
        public TaskInfo Task
        {
            get;
            set;
        }

        public int Index
        {
            get;
            set;
        }

        public CommandType CmdType
        {
            get;
            set;
        }
    }

    public class MoveCommandEventArgs : CommandEventArgs
    {
        public int NewIndex
        {
            get;
            set;
        }

        public int OldIndex
        {
            get;
            set;
        }
    }

    public class NewCommandEventArgs : CommandEventArgs
    {
        public string Title
        {
            get;
            set;
        }

        public bool Completed
        {
            get;
            set;
        }

        /// <summary>
        /// Both dates are nullable, so a new task may have no start date, no deadline, or neither.
        /// </summary>
        public DateTime? StartDate
        {
            get;
            set;
        }
        public DateTime? Deadline
        {
            get;
            set;
        }
    }
}
