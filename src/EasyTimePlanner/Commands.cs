using System;

namespace EasyTimePlanner
{
    /// <summary>
    /// Event args passed when an edit-command is executed.
    /// </summary>
    public class EditCommandEventArgs : CommandEventArgs
    {
        /// <summary>
        /// Gets or sets the new title.
        /// </summary>
        /// <value>The new title.</value>
        public string NewTitle
        {
            // Old and new values travel together so one args type serves both Do and Undo; CmdType
            // tells the handler which side to apply.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether new task is completed.
        /// </summary>
        /// <value><c>true</c> if completed; otherwise, <c>false</c>.</value>
        public bool NewCompleted
        {
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets the new start date.
        /// </summary>
        /// <value>The new start date.</value>
        public DateTime? NewStartDate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the new deadline.
        /// </summary>
        /// <value>The new deadline.</value>
        public DateTime? NewDeadline
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the old title.
        /// </summary>
        /// <value>The old title.</value>
        public string OldTitle
        {
            // The old values are read from the task when the edit command is built, and Undo sends
            // them back so the edit can be reverted.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether old task is completed.
        /// </summary>
        /// <value><c>true</c> if old task is completed; otherwise, <c>false</c>.</value>
        public bool OldCompleted
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the old start date.
        /// </summary>
        /// <value>The old start date.</value>
        public DateTime? OldStartDate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the old deadline.
        /// </summary>
        /// <value>The old deadline.</value>
        public DateTime? OldDeadline
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Event args passed when a complete-command is executed.
    /// </summary>
    public class CompleteCommandEventArgs : CommandEventArgs 
    {
        /// <summary>
        /// Gets or sets a value indicating whether task should be completeld.
        /// </summary>
        /// <value><c>true</c> if task should be complete; otherwise, <c>false</c>.</value>
        public bool Completed
        {
            // This is the state Do applies. Undo sends the same value, and only CmdType marks it
            // as a reversal.
            get; set;
        }
    }

    /// <summary>
    /// A command to insert task to the database.
    /// </summary>
    internal class InsertTaskCommand : ICommand
    {
        /// <summary>
        /// Index to the task.
        /// </summary>
        private int _index;
        /// <summary>
        /// Task object.
        /// </summary>
        private TaskInfo _task;

        /// <summary>
        /// Initializes a new instance of the <see cref="InsertTaskCommand"/> class.
        /// </summary>
        /// <param name="index">Index to place the new task at.</param>
        /// <param name="task">Task object.</param>
        public InsertTaskCommand(int index, TaskInfo task)
        {
            // The index is kept so that Undo refers to the same position the task was inserted at.
            _task = task;
            _index = index;
        }

        #region ICommand Members

        /// <summary>
        /// Occurs when command is being executed.
        /// </summary>
        public event CommandEventHandler DoExecute;

        /// <summary>
        /// Occurs when command is being undone.
        /// </summary>
        public event CommandEventHandler UndoExecute;

        /// <summary>
        /// Perform the command.
        /// Calls DoExecute, marking the command as a re-do if isRedo is true.
        /// </summary>
        /// <param name="isRedo">Determines if command has to be executed as a re-do command.</param>
        /// <returns>Returns true if successfull; otherwise false.</returns>
        public bool Do(bool isRedo)
        {
            // A fresh args object is built on each call, so a handler that changes Index or
            // CmdType does not affect a later redo or undo.
            CommandEventArgs arg = new CommandEventArgs();
            arg.Task = _task;
            arg.Index = _index;
            // DoRedo lets the handler tell a redo apart from the first execution.
            arg.CmdType = (isRedo) ? CommandType.DoRedo : CommandType.Do;

            // The event is raised without a null check, so a handler must be attached before Do is
            // called. With several handlers, the last one's return value becomes the result.
            return DoExecute(this, arg);
        }

        /// <summary>
        /// Undoes the command.
        /// Calls UndoExecute.
        /// </summary>
        public void Undo()
        {
            CommandEventArgs arg = new CommandEventArgs();
            arg.Task = _task;
            arg.Index = _index;
            arg.CmdType = CommandType.Undo;

            // The handler's result is discarded, so Undo reports no failure to its caller.
            UndoExecute(this, arg);
        }

        #endregion
    }

    /// <summary>
    /// Command to create a new task.
    /// </summary>
    internal class NewTaskCommand : ICommand
    {
        /// <summary>
        /// Task index.
        /// </summary>
        private int _index;
        /// <summary>
        /// Task object.
        /// </summary>
        private TaskInfo _task;
        /// <summary>
        /// Task title.
        /// </summary>
        private string _title;
        /// <summary>
        /// Determines if task is completed.
        /// </summary>
        private bool _completed;
        /// <summary>
        /// Task start date.
        /// </summary>
        private DateTime? _startDate;
        /// <summary>
        /// Task deadline.
        /// </summary>
        private DateTime? _deadline;

        /// <summary>
        /// Initializes a new instance of the <see cref="NewTaskCommand"/> class.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <param name="title">Task title.</param>
        /// <param name="completed">if set to <c>true</c> the task is completed.</param>
        /// <param name="startDate">Task start date.</param>
        /// <param name="deadline">Task deadline.</param>
        public NewTaskCommand(int index, string title, bool completed, DateTime? startDate, DateTime? deadline)
        {
            // No task object exists yet, so Do passes null as Task together with the values for
            // the new one.
            _task = null;
            _index = index;
            _title = title;
            _completed = completed;
            _startDate = startDate;
            _deadline = deadline;
        }

        #region ICommand Members

        /// <summary>
        /// Occurs when the command is being executed.
        /// </summary>
        public event NewCommandEventHandler DoExecute;

        /// <summary>
        /// Occurs when the command is being undone.
        /// </summary>
        public event NewCommandEventHandler UndoExecute;

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="isRedo">Determines if command has to be executed as a re-do command.</param>
        /// <returns>Returns true if successfull; otherwise false.</returns>
        public bool Do(bool isRedo)
        {
            NewCommandEventArgs arg = new NewCommandEventArgs();
            arg.Task = _task;
            arg.Index = _index;
            arg.Title = _title;
            arg.Completed = _completed;
            arg.StartDate = _startDate;
            arg.Deadline = _deadline;

            // DoRedo lets the handler tell a redo apart from the first execution.
            arg.CmdType = (isRedo) ? CommandType.DoRedo : CommandType.Do;

            return DoExecute(this, arg);
        }

        /// <summary>
        /// Undoes the command.
        /// Executes UndoExecute.
        /// </summary>
        public void Undo()
        {
            NewCommandEventArgs arg = new NewCommandEventArgs();
            // _task is assigned only in the constructor, so Task is always null here as well. Only
            // the index, title and completed state go along; the dates are left unset.
            arg.Task = _task;
            arg.Index = _index;
            arg.Title = _title;
            arg.Completed = _completed;
            arg.CmdType = CommandType.Undo;

            UndoExecute(this, arg);
        }

        #endregion
    }

    /// <summary>
    /// Command to perform an edit upon a task in the database.
    /// </summary>
    internal class EditTaskCommand : ICommand
    {

        /// <summary>
        /// Task index.
        /// </summary>
        private int _index;
        /// <summary>
        /// Task object.
        /// </summary>
        private TaskInfo _task;
        /// <summary>
        /// New task title.
        /// </summary>
        private string _newTitle;       
        /// <summary>
        /// Determines if the new task is completed.
        /// </summary>
        private bool _newCompleted;
        /// <summary>
        /// New task start date.
        /// </summary>
        private DateTime? _newStartDate;
        /// <summary>
        /// New task deadline.
        /// </summary>
        private DateTime? _newDeadline;
        /// <summary>
        /// Old task title.
        /// </summary>
        private string _oldTitle;
        /// <summary>
        /// Determines whether the old task is complete.
        /// </summary>
        private bool _oldCompleted;
        /// <summary>
        /// Old task start date.
        /// </summary>
        private DateTime? _oldStartDate;
        /// <summary>
        /// Old task deadline.
        /// </summary>
        private DateTime? _oldDeadline;

        /// <summary>
        /// Initializes a new instance of the <see cref="EditTaskCommand"/> class.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <param name="task">Task object.</param>
        /// <param name="title">New task title.</param>
        /// <param name="completed">If the new task is completed.</param>
        /// <param name="startDate">New task start date.</param>
        /// <param name="deadline">New task deadline.</param>
        public EditTaskCommand(int index, TaskInfo task, string title, bool completed, DateTime? startDate, DateTime? deadline)
        {
            // The task must not be null, because its current values are read below as the old
            // state.
            _task = task;
            _index = index;

            // These values are captured at construction, so the command has to be created before
            // the task is changed. Created afterwards, Undo would restore the new values instead
            // of the old ones.
            _oldTitle = task.Title;
            _oldCompleted = task.Completed;
            _oldStartDate = task.StartDate;
            _oldDeadline = task.Deadline;

            _newTitle = title;
            _newCompleted = completed;
            _newStartDate = startDate;
            _newDeadline = deadline;
        }

        #region ICommand Members

        /// <summary>
        /// Occurs when command is being executed.
        /// </summary>
        public event EditCommandEventHandler DoExecute;

        /// <summary>
        /// Occurs when command is being undone.
        /// </summary>
        public event EditCommandEventHandler UndoExecute;

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="isRedo">Determines if command has to be executed as a re-do command.</param>
        /// <returns>Returns true if successfull; otherwise false.</returns>
        public bool Do(bool isRedo)
        {
            // Do sends both the new values and the old ones, so the handler can apply or revert
            // from the same data.
            EditCommandEventArgs arg = new EditCommandEventArgs();
            arg.Task = _task;
            arg.Index = _index;
            arg.NewTitle = _newTitle;
            arg.NewCompleted = _newCompleted;
            arg.NewStartDate = _newStartDate;
            arg.NewDeadline = _newDeadline;
            arg.OldTitle = _oldTitle;
            arg.OldCompleted = _oldCompleted;
            arg.OldStartDate = _oldStartDate;
            arg.OldDeadline = _oldDeadline;

            arg.CmdType = (isRedo) ? CommandType.DoRedo : CommandType.Do;

            // A handler must be attached to DoExecute before Do is called. Its return value
            // becomes the result of Do.
            return DoExecute(this, arg);
        }

        /// <summary>
        /// Undoes the command.
        /// Executes UndoExecute.
        /// </summary>
        public void Undo()
        {
            // Undo sends exactly the same old and new values as Do; only CmdType differs.
            EditCommandEventArgs arg = new EditCommandEventArgs();
            arg.Task = _task;
            arg.Index = _index;
            arg.NewTitle = _newTitle;
            arg.NewCompleted = _newCompleted;
            arg.NewStartDate = _newStartDate;
            arg.NewDeadline = _newDeadline;
            arg.OldTitle = _oldTitle;
            arg.OldCompleted = _oldCompleted;
            arg.OldStartDate = _oldStartDate;
            arg.OldDeadline = _oldDeadline;
            arg.CmdType = CommandType.Undo;

            UndoExecute(this, arg);
        }

        #endregion
    }

    /// <summary>
    /// Command to be executed when a task is completed.
    /// </summary>
    internal class CompleteTaskCommand : ICommand
    {
        /// <summary>
        /// Task index.
        /// </summary>
        private int _index;
        /// <summary>
        /// Task object.
        /// </summary>
        private TaskInfo _task;
        /// <summary>
        /// Determines if the task is completed.
        /// </summary>
        private bool _completed;

        /// <summary>
        /// Initializes a new instance of the <see cref="CompleteTaskCommand"/> class.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <param name="task">Task object.</param>
        /// <param name="completed">if set to <c>true</c> the task is complete.</param>
        public CompleteTaskCommand(int index, TaskInfo task, bool completed)
        {
            // _completed is the state Do applies. It is never inverted for undo.
            _task = task;
            _index = index;
            _completed = completed;
        }

        #region ICommand Members

        /// <summary>
        /// Occurs when the command is being executed.
        /// </summary>
        public event CompleteCommandEventHandler DoExecute;

        /// <summary>
        /// Occurs when the command is being undone.
        /// </summary>
        public event CompleteCommandEventHandler UndoExecute;

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="isRedo">Determines if command has to be executed as a re-do command.</param>
        /// <returns>Returns true if successfull; otherwise false.</returns>
        public bool Do(bool isRedo)
        {
            CompleteCommandEventArgs arg = new CompleteCommandEventArgs();
            arg.Task = _task;
            arg.Index = _index;
            arg.Completed = _completed;

            arg.CmdType = (isRedo) ? CommandType.DoRedo : CommandType.Do;

            // A handler must be attached to DoExecute before Do is called. Its return value
            // becomes the result of Do.
            return DoExecute(this, arg);
        }

        /// <summary>
        /// Undoes the command.
        /// Calls UndoExecute.
        /// </summary>
        public void Undo()
        {
            // Undo sends the same Completed value as Do, so the handler has to reverse it based on
            // CmdType. For example, for a command built with true, Undo still sends true.
            CompleteCommandEventArgs arg = new CompleteCommandEventArgs();
            arg.Task = _task;
            arg.Index = _index;
            arg.Completed = _completed;
            arg.CmdType = CommandType.Undo;

            UndoExecute(this, arg);
        }

        #endregion
    }

    /// <summary>
    /// Command to perform a delete upon a task in the database.
    /// </summary>
    internal class DeleteTaskCommand : ICommand
    {
        /// <summary>
        /// Task index.
        /// </summary>
        private int _index;
        /// <summary>
        /// Task object.
        /// </summary>
        private TaskInfo _task;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteTaskCommand"/> class.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <param name="task">Task object.</param>
        public DeleteTaskCommand(int index, TaskInfo task)
        {
            // The task object is kept after deletion so Undo can hand it back with its original
            // index.
            _task = task;
            _index = index;
        }

        #region ICommand Members

        /// <summary>
        /// Occurs when the command is being executed.
        /// </summary>
        public event CommandEventHandler DoExecute;

        /// <summary>
        /// Occurs when the command is being undone.
        /// </summary>
        public event CommandEventHandler UndoExecute;

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="isRedo">Determines if command has to be executed as a re-do command.</param>
        /// <returns>Returns true if successfull; otherwise false.</returns>
        public bool Do(bool isRedo)
        {
            CommandEventArgs arg = new CommandEventArgs();
            arg.Index = _index;
            arg.Task = _task;

            arg.CmdType = (isRedo) ? CommandType.DoRedo : CommandType.Do;

            // A handler must be attached to DoExecute before Do is called. Its return value
            // becomes the result of Do.
            return DoExecute(this, arg);
        }

        /// <summary>
        /// Undoes the command.
        /// Calls UndoExecute.
        /// </summary>
        public void Undo()
        {
            CommandEventArgs arg = new CommandEventArgs();
            arg.Index = _index;
            arg.Task = _task;
            arg.CmdType = CommandType.Undo;

            UndoExecute(this, arg);
        }

        #endregion
    }



    /// <summary>
    /// Command to be executed when a task is moved in the database.
    /// </summary>
    internal class MoveTaskCommand : ICommand
    {
        /// <summary>
        /// Task index.
        /// </summary>
        private int _index;
        /// <summary>
        /// New task index.
        /// </summary>
        private int _newIndex;
        /// <summary>
        /// Task object.
        /// </summary>
        private TaskInfo _task;

        /// <summary>
        /// Initializes a new instance of the <see cref="MoveTaskCommand"/> class.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <param name="task">Task object.</param>
        /// <param name="newIndex">New task index.</param>
        public MoveTaskCommand(int index, TaskInfo task, int newIndex)
        {
            // index is the position before the move and newIndex the target. For example, moving
            // from 2 to 0 sends OldIndex 2 and NewIndex 0.
            _task = task;
            _index = index;
            _newIndex = newIndex;
        }

        #region ICommand Members

        /// <summary>
        /// Occurs when the command is being executed.
        /// </summary>
        public event MoveCommandEventHandler DoExecute;

        /// <summary>
        /// Occurs when the command is being undone.
        /// </summary>
        public event MoveCommandEventHandler UndoExecute;


        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="isRedo">Determines if command has to be executed as a re-do command.</param>
        /// <returns>Returns true if successfull; otherwise false.</returns>
        public bool Do(bool isRedo)
        {
            MoveCommandEventArgs arg = new MoveCommandEventArgs();
            arg.Task = _task;
            arg.OldIndex = _index;
            arg.NewIndex = _newIndex;

            arg.CmdType = (isRedo) ? CommandType.DoRedo : CommandType.Do;

            // A handler must be attached to DoExecute before Do is called. Its return value
            // becomes the result of Do.
            return DoExecute(this, arg);
        }

        /// <summary>
        /// Undoes the command.
        /// Calls UndoExecute.
        /// </summary>
        public void Undo()
        {
            // Undo passes OldIndex and NewIndex unswapped, so the handler has to treat NewIndex as
            // the source when CmdType is Undo.
            MoveCommandEventArgs arg = new MoveCommandEventArgs();
            arg.Task = _task;
            arg.OldIndex = _index;
            arg.NewIndex = _newIndex;
            arg.CmdType = CommandType.Undo;

            UndoExecute(this, arg);
        }

        #endregion
    }
}
