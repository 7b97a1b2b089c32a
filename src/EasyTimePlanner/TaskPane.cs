using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace EasyTimePlanner
{
    #region Task Pane
    /// <summary>
    /// One quadrant of the chart: lists its tasks and lets the user add, edit, complete, delete
    /// and move them. Every change goes through an undo command whose handlers this pane attaches.
    /// </summary>
    public partial class TaskPane: UserControl
    {
        private const int ItemPadding = 2;
        private const int WM_VSCROLL = 0x115;

        #region Member variables
        /// <summary>
        /// The pane's tasks in display order; the list box items mirror it.
        /// </summary>
        private List<TaskInfo> _tasks = new List<TaskInfo>();
        private Font _dateFont;
        private Font _completedFont;
        private Image _checkedImage;
        private Image _uncheckedImage;
        private Timer _timer;
        /// <summary>
        /// The list width the item heights were measured for.
        /// </summary>
        private int _measuredWidth = -1;
        private bool _editing;
        private bool _editNew;
        /// <summary>
        /// Index of the edited task, or the index a new task goes to.
        /// </summary>
        private int _editIndex;
        /// <summary>
        /// Index of the task under the left button, until a drag starts; -1 when none.
        /// </summary>
        private int _dragIndex = -1;
        private Point _dragStart;
        /// <summary>
        /// -1 or 1 while a drag hovers near the top or bottom edge, 0 otherwise.
        /// </summary>
        private int _dragScroll;
        /// <summary>
        /// The task each NewTaskCommand (the handler's sender) made, so its redo puts back the same task.
        /// </summary>
        private readonly ConditionalWeakTable<object, TaskInfo> _newTasks = new ConditionalWeakTable<object, TaskInfo>();
        #endregion Member variables

        #region Constructor
        public TaskPane()
        {
            InitializeComponent();
            _checkedImage = Properties.Resources.checkmark;
            _uncheckedImage = Properties.Resources.checkmark_empty;
            CreateFonts();
        }
        #endregion Constructor

        #region Properties
        /// <summary>
        /// Gets or sets the pane that Up leads to from the first task.
        /// </summary>
        public TaskPane NeighbourUp
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the pane that Down leads to from the last task.
        /// </summary>
        public TaskPane NeighbourDown
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the pane that Left leads to.
        /// </summary>
        public TaskPane NeighbourLeft
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the pane that Right leads to.
        /// </summary>
        public TaskPane NeighbourRight
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the shared timer whose ticks scroll the list while a drag hovers near an
        /// edge.
        /// </summary>
        public Timer Timer
        {
            get { return _timer; }
            set
            {
                if (_timer != null)
                    _timer.Tick -= new EventHandler(timer_Tick);
                _timer = value;
                if (_timer != null)
                    _timer.Tick += new EventHandler(timer_Tick);
            }
        }

        /// <summary>
        /// Gets the font of the date line, a smaller font of the pane's family.
        /// </summary>
        public Font DateFont
        {
            get { return _dateFont; }
        }

        /// <summary>
        /// Gets the tasks in display order.
        /// </summary>
        public TaskInfo[] Tasks
        {
            get { return _tasks.ToArray(); }
        }
        #endregion Properties

        #region Public methods
        /// <summary>
        /// Shows the given tasks; null shows none.
        /// </summary>
        public void Bind(TaskInfo[] tasks)
        {
            _tasks = (tasks != null) ? new List<TaskInfo>(tasks) : new List<TaskInfo>();
            RefreshList(-1);
        }

        /// <summary>
        /// Appends a task without an undo step.
        /// </summary>
        public void AddTask(TaskInfo task)
        {
            _tasks.Add(task);
            RefreshList(listBox.SelectedIndex);
        }

        /// <summary>
        /// Deletes every completed task, each through a DeleteTaskCommand left uncommitted, so the
        /// caller commits them as one undo step. Deleting from the end keeps the indices of the
        /// remaining ones valid, and undo re-inserts them in the opposite order.
        /// </summary>
        /// <returns>The number of deleted tasks.</returns>
        public int DeleteAllCompleted()
        {
            int count = 0;
            for (int i = _tasks.Count - 1; i >= 0; i--)
            {
                if (_tasks[i].Completed)
                {
                    UndoManager.Instance.Do(CreateDeleteCommand(i), false);
                    count++;
                }
            }
            return count;
        }
        #endregion Public methods

        #region Overrides
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            CreateFonts();
            RefreshList(listBox.SelectedIndex);
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            listBox.BackColor = BackColor;
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            listBox.ForeColor = ForeColor;
        }

        /// <summary>
        /// The list box posts WM_VSCROLL here when it scrolls; an open edit ends, since its task
        /// moves away from the editor.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_VSCROLL)
                EndEdit(true);
            base.WndProc(ref m);
        }

        /// <summary>
        /// Handles the pane's keys before the form's KeyPreview sees them, so Escape in the editor
        /// cancels the edit instead of hiding the window.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (_editing)
            {
                if (keyData == Keys.Enter)
                {
                    EndEdit(true);
                    return true;
                }
                if (keyData == Keys.Escape)
                {
                    EndEdit(false);
                    return true;
                }
            }
            else if (listBox.Focused)
            {
                int index = listBox.SelectedIndex;
                switch (keyData)
                {
                    case Keys.Up:
                        if (index > 0)
                            listBox.SelectedIndex = index - 1;
                        else
                            FocusNeighbour(NeighbourUp, int.MaxValue);
                        return true;
                    case Keys.Down:
                        if (index < _tasks.Count - 1)
                            listBox.SelectedIndex = index + 1;
                        else
                            FocusNeighbour(NeighbourDown, 0);
                        return true;
                    case Keys.Left:
                        FocusNeighbour(NeighbourLeft, index);
                        return true;
                    case Keys.Right:
                        FocusNeighbour(NeighbourRight, index);
                        return true;
                    case Keys.Insert:
                        BeginEdit(index >= 0 ? index : _tasks.Count, true);
                        return true;
                    case Keys.F2:
                    case Keys.Enter:
                        if (index >= 0)
                            BeginEdit(index, false);
                        return true;
                    case Keys.Space:
                        if (index >= 0)
                            CompleteTask(index);
                        return true;
                    case Keys.Delete:
                        if (index >= 0)
                            UndoManager.Instance.Do(CreateDeleteCommand(index));
                        return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion Overrides

        #region List helpers
        /// <summary>
        /// Recreates the date and struck-out fonts from the pane's font.
        /// </summary>
        private void CreateFonts()
        {
            if (_dateFont != null)
                _dateFont.Dispose();
            if (_completedFont != null)
                _completedFont.Dispose();
            _dateFont = new Font(Font.FontFamily, Font.SizeInPoints * 0.85f, FontStyle.Regular, GraphicsUnit.Point);
            _completedFont = new Font(Font, Font.Style | FontStyle.Strikeout);
        }

        /// <summary>
        /// Refills the list box from the task list and keeps the scroll position. Setting the
        /// draw mode again makes the list box measure every item again (Mono measures only then).
        /// An open edit is cancelled, since its index may no longer be valid.
        /// </summary>
        /// <param name="selectedIndex">The task to select, clamped to the last one; -1 for none.</param>
        private void RefreshList(int selectedIndex)
        {
            EndEdit(false);
            int topIndex = listBox.TopIndex;
            listBox.BeginUpdate();
            listBox.Items.Clear();
            _measuredWidth = listBox.ClientSize.Width;
            listBox.Items.AddRange(_tasks.ToArray());
            listBox.DrawMode = DrawMode.Normal;
            listBox.DrawMode = DrawMode.OwnerDrawVariable;
            listBox.EndUpdate();
            if (topIndex >= 0 && topIndex < _tasks.Count)
                listBox.TopIndex = topIndex;
            if (selectedIndex >= 0 && _tasks.Count > 0)
                listBox.SelectedIndex = Math.Min(selectedIndex, _tasks.Count - 1);
        }

        /// <summary>
        /// Returns the index of the task at a point of the list, or -1 when no task is there.
        /// </summary>
        private int TaskAt(Point point)
        {
            int index = listBox.IndexFromPoint(point);
            if (index < 0 || index >= _tasks.Count || !listBox.GetItemRectangle(index).Contains(point))
                return -1;
            return index;
        }

        /// <summary>
        /// Returns the bounds of the check box image of a task.
        /// </summary>
        private Rectangle CheckBounds(Rectangle itemBounds)
        {
            return new Rectangle(itemBounds.X + ItemPadding, itemBounds.Y + ItemPadding,
                                 _uncheckedImage.Width, _uncheckedImage.Height);
        }

        /// <summary>
        /// Returns the width the titles wrap to: the list width less the check box, padding and a
        /// vertical scroll bar, which Mono does not take off the client width when it shows.
        /// </summary>
        private int TitleWidth
        {
            get
            {
                return Math.Max(1, listBox.ClientSize.Width - SystemInformation.VerticalScrollBarWidth
                                   - _uncheckedImage.Width - 3 * ItemPadding);
            }
        }

        private string FormatDate(DateTime date)
        {
            // The pane can be filled while MainForm is still being constructed.
            return date.ToString(MainForm.Instance != null ? MainForm.Instance.Settings.DateFormat : null);
        }

        /// <summary>
        /// Selects a task in a neighbour pane (the index clamped to its tasks) and focuses its list.
        /// </summary>
        private static void FocusNeighbour(TaskPane pane, int index)
        {
            if (pane == null)
                return;
            if (pane._tasks.Count > 0)
                pane.listBox.SelectedIndex = Math.Max(0, Math.Min(index, pane._tasks.Count - 1));
            pane.listBox.Focus();
        }
        #endregion List helpers

        #region Drawing
        private void listBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= _tasks.Count)
                return;
            TaskInfo task = _tasks[e.Index];
            int height = (int)Math.Ceiling(e.Graphics.MeasureString(task.Title, task.Completed ? _completedFont : Font, TitleWidth).Height);
            height = Math.Max(height, Font.Height);
            if (task.HasExtendedData)
                height += _dateFont.Height;
            e.ItemHeight = Math.Max(height, _uncheckedImage.Height) + 2 * ItemPadding;
        }

        /// <summary>
        /// Draws the check box image, the wrapped title and, for a task with dates, the start date
        /// at the left and the deadline at the right under it.
        /// </summary>
        private void listBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= _tasks.Count)
                return;
            TaskInfo task = _tasks[e.Index];
            e.DrawBackground();

            Rectangle check = CheckBounds(e.Bounds);
            e.Graphics.DrawImage(task.Completed ? _checkedImage : _uncheckedImage, check);

            Font titleFont = task.Completed ? _completedFont : Font;
            int left = check.Right + ItemPadding;
            int width = TitleWidth;
            float titleHeight = e.Graphics.MeasureString(task.Title, titleFont, width).Height;
            using (Brush brush = new SolidBrush(e.ForeColor))
            {
                e.Graphics.DrawString(task.Title, titleFont, brush,
                                      new RectangleF(left, e.Bounds.Y + ItemPadding, width, titleHeight));
                // The dates are drawn at points, since Mono clips a right-aligned string in a
                // rectangle by a few pixels.
                float dateTop = e.Bounds.Y + ItemPadding + titleHeight;
                if (task.StartDate != null)
                    e.Graphics.DrawString(FormatDate(task.StartDate.Value), _dateFont, brush, left, dateTop);
                if (task.Deadline != null)
                {
                    string deadline = FormatDate(task.Deadline.Value);
                    float deadlineWidth = e.Graphics.MeasureString(deadline, _dateFont).Width;
                    e.Graphics.DrawString(deadline, _dateFont, brush, left + width - deadlineWidth, dateTop);
                }
            }
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Item heights depend on the width the titles wrap to, so a width change measures again.
        /// </summary>
        private void listBox_SizeChanged(object sender, EventArgs e)
        {
            if (listBox.ClientSize.Width != _measuredWidth)
            {
                EndEdit(true);
                RefreshList(listBox.SelectedIndex);
            }
        }
        #endregion Drawing

        #region In-place editor
        /// <summary>
        /// Opens the editor over a task, or for a new task at the given index.
        /// </summary>
        private void BeginEdit(int index, bool isNew)
        {
            EndEdit(true);
            _editIndex = index;
            _editNew = isNew;
            dtpStartDate.TopMostCalendar = dtpDeadline.TopMostCalendar = FindForm().TopMost;
            if (isNew)
            {
                txtTitle.Text = string.Empty;
                dtpStartDate.Value = null;
                dtpDeadline.Value = null;
            }
            else
            {
                TaskInfo task = _tasks[index];
                txtTitle.Text = task.Title;
                dtpStartDate.Value = task.StartDate;
                dtpDeadline.Value = task.Deadline;
                listBox.SelectedIndex = index;
            }

            // The editor's top is the task's top; a new task at the end goes below the last one.
            int top = 0;
            if (index < _tasks.Count)
                top = listBox.GetItemRectangle(index).Top;
            else if (_tasks.Count > 0)
                top = listBox.GetItemRectangle(_tasks.Count - 1).Bottom;

            int border = editPanel.Height - editPanel.ClientSize.Height;
            int height = txtTitle.Height + dtpStartDate.Height + border;
            top = Math.Max(0, Math.Min(top + listBox.Top, ClientSize.Height - height));
            editPanel.SetBounds(0, top, ClientSize.Width, height);
            int width = editPanel.ClientSize.Width;
            txtTitle.SetBounds(0, 0, width, txtTitle.Height);
            dtpStartDate.Location = new Point(0, txtTitle.Bottom);
            dtpDeadline.Location = new Point(Math.Max(dtpStartDate.Right, width - dtpDeadline.Width), txtTitle.Bottom);

            _editing = true;
            editPanel.Visible = true;
            editPanel.BringToFront();
            txtTitle.Focus();
            txtTitle.SelectAll();
        }

        /// <summary>
        /// Closes the editor. When committing, a non-empty title adds the new task through
        /// NewTaskCommand, or changes the edited task through EditTaskCommand if anything changed;
        /// an empty title changes nothing.
        /// </summary>
        private void EndEdit(bool commit)
        {
            if (!_editing)
                return;
            // Cleared first: moving the focus below raises Leave, which comes back here.
            _editing = false;
            string title = txtTitle.Text.Trim();
            DateTime? startDate = dtpStartDate.Value;
            DateTime? deadline = dtpDeadline.Value;
            if (editPanel.ContainsFocus)
                listBox.Focus();
            editPanel.Visible = false;

            if (!commit || title.Length == 0)
                return;
            if (_editNew)
            {
                NewTaskCommand command = new NewTaskCommand(_editIndex, title, false, startDate, deadline);
                command.DoExecute += new NewCommandEventHandler(NewCommandHandler);
                command.UndoExecute += new NewCommandEventHandler(NewCommandHandler);
                UndoManager.Instance.Do(command);
            }
            else
            {
                TaskInfo task = _tasks[_editIndex];
                if (title != task.Title || startDate != task.StartDate || deadline != task.Deadline)
                {
                    // Built before the task changes, so it captures the old values for undo.
                    EditTaskCommand command = new EditTaskCommand(_editIndex, task, title, task.Completed, startDate, deadline);
                    command.DoExecute += new EditCommandEventHandler(EditCommandHandler);
                    command.UndoExecute += new EditCommandEventHandler(EditCommandHandler);
                    UndoManager.Instance.Do(command);
                }
            }
        }

        private void editPanel_Leave(object sender, EventArgs e)
        {
            EndEdit(true);
        }

        /// <summary>
        /// The list does not scroll under an open editor.
        /// </summary>
        private void listBox_MouseWheel(object sender, CancelEventArgs e)
        {
            if (_editing)
                e.Cancel = true;
        }
        #endregion In-place editor

        #region Mouse
        /// <summary>
        /// A click on the check box image completes or reopens the task; a press elsewhere on a
        /// task may start a drag.
        /// </summary>
        private void listBox_MouseDown(object sender, MouseEventArgs e)
        {
            _dragIndex = -1;
            int index = TaskAt(e.Location);
            if (index < 0 || e.Button != MouseButtons.Left)
                return;
            if (CheckBounds(listBox.GetItemRectangle(index)).Contains(e.Location))
            {
                if (e.Clicks == 1)
                    CompleteTask(index);
                return;
            }
            _dragIndex = index;
            _dragStart = e.Location;
        }

        private void listBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (_dragIndex < 0 || e.Button != MouseButtons.Left)
                return;
            Size dragSize = SystemInformation.DragSize;
            Rectangle dragBox = new Rectangle(_dragStart.X - dragSize.Width / 2, _dragStart.Y - dragSize.Height / 2,
                                              dragSize.Width, dragSize.Height);
            if (dragBox.Contains(e.Location))
                return;
            TaskInfo task = _tasks[_dragIndex];
            _dragIndex = -1;
            listBox.DoDragDrop(new DragDropTaskInfo(task, this), DragDropEffects.Move);
            _dragScroll = 0;
        }

        private void listBox_MouseUp(object sender, MouseEventArgs e)
        {
            _dragIndex = -1;
        }

        /// <summary>
        /// A double-click on a task edits it; below the last task it adds a new one.
        /// </summary>
        private void listBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            int index = TaskAt(e.Location);
            if (index < 0)
                BeginEdit(_tasks.Count, true);
            else if (!CheckBounds(listBox.GetItemRectangle(index)).Contains(e.Location))
                BeginEdit(index, false);
        }
        #endregion Mouse

        #region Drag and drop
        /// <summary>
        /// Accepts a dragged task and notes whether it hovers near the top or bottom edge.
        /// </summary>
        private void listBox_DragOver(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(typeof(DragDropTaskInfo)))
            {
                e.Effect = DragDropEffects.None;
                _dragScroll = 0;
                return;
            }
            e.Effect = DragDropEffects.Move;
            Point point = listBox.PointToClient(new Point(e.X, e.Y));
            int edge = Font.Height;
            if (point.Y < edge)
                _dragScroll = -1;
            else if (point.Y > listBox.ClientSize.Height - edge)
                _dragScroll = 1;
            else
                _dragScroll = 0;
        }

        private void listBox_DragLeave(object sender, EventArgs e)
        {
            _dragScroll = 0;
        }

        /// <summary>
        /// A task dropped on a task takes its place; dropped below the last task it goes to the
        /// end. Within the pane it moves; from another pane it is deleted there and inserted here
        /// as one undo step.
        /// </summary>
        private void listBox_DragDrop(object sender, DragEventArgs e)
        {
            _dragScroll = 0;
            DragDropTaskInfo info = e.Data.GetData(typeof(DragDropTaskInfo)) as DragDropTaskInfo;
            if (info == null)
                return;
            TaskPane source = info.Source as TaskPane;
            if (source == null)
                return;
            int sourceIndex = source._tasks.IndexOf(info.Task);
            if (sourceIndex < 0)
                return;
            int index = TaskAt(listBox.PointToClient(new Point(e.X, e.Y)));

            if (source == this)
            {
                if (index < 0)
                    index = _tasks.Count - 1;
                if (index == sourceIndex)
                    return;
                MoveTaskCommand command = new MoveTaskCommand(sourceIndex, info.Task, index);
                command.DoExecute += new MoveCommandEventHandler(MoveCommandHandler);
                command.UndoExecute += new MoveCommandEventHandler(MoveCommandHandler);
                UndoManager.Instance.Do(command);
            }
            else
            {
                if (index < 0)
                    index = _tasks.Count;
                UndoManager.Instance.Do(source.CreateDeleteCommand(sourceIndex), false);
                InsertTaskCommand command = new InsertTaskCommand(index, info.Task);
                command.DoExecute += new CommandEventHandler(InsertCommandHandler);
                command.UndoExecute += new CommandEventHandler(InsertCommandHandler);
                UndoManager.Instance.Do(command);
            }
            listBox.Focus();
        }

        /// <summary>
        /// Scrolls by one task per tick while a drag hovers near an edge.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            if (_dragScroll == 0)
                return;
            int topIndex = listBox.TopIndex + _dragScroll;
            if (topIndex >= 0 && topIndex < _tasks.Count)
                listBox.TopIndex = topIndex;
        }
        #endregion Drag and drop

        #region Commands
        /// <summary>
        /// Builds a DeleteTaskCommand with this pane's handlers.
        /// </summary>
        private DeleteTaskCommand CreateDeleteCommand(int index)
        {
            DeleteTaskCommand command = new DeleteTaskCommand(index, _tasks[index]);
            command.DoExecute += new CommandEventHandler(DeleteCommandHandler);
            command.UndoExecute += new CommandEventHandler(DeleteCommandHandler);
            return command;
        }

        /// <summary>
        /// Completes or reopens a task through CompleteTaskCommand.
        /// </summary>
        private void CompleteTask(int index)
        {
            CompleteTaskCommand command = new CompleteTaskCommand(index, _tasks[index], !_tasks[index].Completed);
            command.DoExecute += new CompleteCommandEventHandler(CompleteCommandHandler);
            command.UndoExecute += new CompleteCommandEventHandler(CompleteCommandHandler);
            UndoManager.Instance.Do(command);
        }

        private void InsertAt(int index, TaskInfo task)
        {
            _tasks.Insert(index, task);
            RefreshList(index);
        }

        private void RemoveAt(int index)
        {
            _tasks.RemoveAt(index);
            RefreshList(index);
        }

        /// <summary>
        /// A redo of a NewTaskCommand puts back the task its first Do made, the one that the
        /// commands after it (such as DeleteTaskCommand and InsertTaskCommand) keep.
        /// </summary>
        private bool NewCommandHandler(object sender, NewCommandEventArgs e)
        {
            if (e.CmdType == CommandType.Undo)
            {
                RemoveAt(e.Index);
            }
            else
            {
                TaskInfo task = _newTasks.GetOrCreateValue(sender);
                task.Title = e.Title;
                task.Completed = e.Completed;
                task.StartDate = e.StartDate;
                task.Deadline = e.Deadline;
                InsertAt(e.Index, task);
            }
            return true;
        }

        private bool InsertCommandHandler(object sender, CommandEventArgs e)
        {
            if (e.CmdType == CommandType.Undo)
                RemoveAt(e.Index);
            else
                InsertAt(e.Index, e.Task);
            return true;
        }

        private bool DeleteCommandHandler(object sender, CommandEventArgs e)
        {
            if (e.CmdType == CommandType.Undo)
                InsertAt(e.Index, e.Task);
            else
                RemoveAt(e.Index);
            return true;
        }

        private bool EditCommandHandler(object sender, EditCommandEventArgs e)
        {
            TaskInfo task = _tasks[e.Index];
            if (e.CmdType == CommandType.Undo)
            {
                task.Title = e.OldTitle;
                task.Completed = e.OldCompleted;
                task.StartDate = e.OldStartDate;
                task.Deadline = e.OldDeadline;
            }
            else
            {
                task.Title = e.NewTitle;
                task.Completed = e.NewCompleted;
                task.StartDate = e.NewStartDate;
                task.Deadline = e.NewDeadline;
            }
            RefreshList(e.Index);
            return true;
        }

        /// <summary>
        /// Undo sends the same Completed value as Do, so it applies the opposite.
        /// </summary>
        private bool CompleteCommandHandler(object sender, CompleteCommandEventArgs e)
        {
            _tasks[e.Index].Completed = (e.CmdType == CommandType.Undo) ? !e.Completed : e.Completed;
            RefreshList(e.Index);
            return true;
        }

        /// <summary>
        /// NewIndex is the task's index after the move. Undo sends the indices unswapped and moves
        /// the task from NewIndex back to OldIndex.
        /// </summary>
        private bool MoveCommandHandler(object sender, MoveCommandEventArgs e)
        {
            int from = (e.CmdType == CommandType.Undo) ? e.NewIndex : e.OldIndex;
            int to = (e.CmdType == CommandType.Undo) ? e.OldIndex : e.NewIndex;
            TaskInfo task = _tasks[from];
            _tasks.RemoveAt(from);
            _tasks.Insert(to, task);
            RefreshList(to);
            return true;
        }
        #endregion Commands
    }
    #endregion Task Pane
}
