/*
 * Records executed commands so they can be undone and redone in groups, through one shared
 * instance created on first access. Two lists act as stacks with the newest entry at the end, and
 * a null entry ends a transaction, so each Undo or Redo call reverses or replays every command
 * back to the previous separator. Undo moves commands to the redo list and Redo moves them back,
 * while a newly recorded command empties the redo list. Both lists are trimmed from their oldest
 * end to the capacity.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Windows.Forms;

namespace EasyTimePlanner
{
	internal class UndoManager
	{
        public delegate void TaskChangedEventHandler(object sender, EventArgs e);

        public event TaskChangedEventHandler TaskChanged;

        private void FireTaskChanged()
        {
            if (this.TaskChanged != null)
                this.TaskChanged(this, new EventArgs());
        }

		private static UndoManager _instance;
		public static UndoManager Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new UndoManager();
				}

				return _instance;
			}
		}

		private List<ICommand> _undoStack = new List<ICommand>();
		private List<ICommand> _redoStack = new List<ICommand>();
		/// <summary>
		/// Limits list entries, separators included, rather than transactions.
		/// </summary>
		private int _capacity = 10;

		private UndoManager()
		{
		}

		public void Undo()
		{
            if (_undoStack.Count == 0)
                return;

			// remove any separator top of stack
            if (_undoStack[_undoStack.Count - 1] == null)
                _undoStack.RemoveAt(_undoStack.Count - 1);

            // Commands come off newest first: for the undo list [a, b, null], b is undone before a
            // and the redo list becomes [b, a, null], so Redo later replays a then b.
            while (_undoStack.Count > 0 && _undoStack[_undoStack.Count - 1] != null)
            {
                ICommand command = _undoStack[_undoStack.Count - 1];
                _undoStack.RemoveAt(_undoStack.Count - 1);
                command.Undo();
                _redoStack.Add(command);
            }
			_redoStack.Add(null); // transaction separator
			ShrinkRedoStack();
            FireTaskChanged();
		}

		public bool CanUndo
		{
			get
			{
				return _undoStack.Count > 0;
			}
		}

		public void Redo()
		{
            if (_redoStack.Count == 0)
                return;

			// Close any open undo transaction before redoing.
            if (_undoStack.Count > 0 && _undoStack[_undoStack.Count - 1] != null)
            {
                _undoStack.Add(null);
                ShrinkUndoStack();
            }

			// remove any separator top of stack
            if (_redoStack[_redoStack.Count - 1] == null)
                _redoStack.RemoveAt(_redoStack.Count - 1);

            while (_redoStack.Count > 0 && _redoStack[_redoStack.Count - 1] != null)
            {
                ICommand command = _redoStack[_redoStack.Count - 1];
                _redoStack.RemoveAt(_redoStack.Count - 1);
                // The true argument marks a replay, and its result is ignored, unlike the first
                // run in Do(command, commit).
                command.Do(true);
                _undoStack.Add(command);
            }
			_undoStack.Add(null); // transaction separator
			ShrinkUndoStack();
            FireTaskChanged();
		}

		public bool CanRedo
		{
			get
			{
				return _redoStack.Count > 0;
			}
		}

        public void Do(ICommand command)
        {
            Do(command, true);
        }

		public void Do(ICommand command, bool commit)
		{
            // Only a command whose Do(false) returns true is recorded; with commit false it stays
            // in an open transaction that later commands join until a separator is added.
            if (command.Do(false))
            {
                _undoStack.Add(command);
                if (commit)
                {
                    _undoStack.Add(null); // transaction separator
                    ShrinkUndoStack();
                    FireTaskChanged();
                }
                _redoStack.Clear(); // This new action makes it impossible to Redo
            }
		}

        /// <summary>
        /// Adds a separator without trimming the list or raising TaskChanged.
        /// </summary>
        public void Commit()
        {
            _undoStack.Add(null); // transaction separator
        }

		public int StackSize
		{
			get
			{
				return _capacity;
			}

			set
			{
				if (value <= 0)
				{
					throw new ArgumentException("Invalid stack size");
				}

				_capacity = value;
				ShrinkRedoStack();
				ShrinkUndoStack();
			}
		}

		public void Reset()
		{
			_undoStack.Clear();
			_redoStack.Clear();
		}

		private void ShrinkUndoStack()
		{
			// Trimming drops whole transactions: with capacity 10 and four two-command
			// transactions (12 entries), the oldest three entries go, leaving 9.
			while (_undoStack.Count > _capacity)
			{
				RemoveHeadTrans(_undoStack);
			}
		}

		private void ShrinkRedoStack()
		{
			while (_redoStack.Count > _capacity)
			{
				RemoveHeadTrans(_redoStack);
			}
		}

		/// <summary>
		/// Deletes the oldest entries up to and including the first separator; on a list with no
		/// separator it empties the list.
		/// </summary>
		private static void RemoveHeadTrans(List<ICommand> stack)
		{
            while (stack.Count > 0 && stack[0] != null)
            {
                stack.RemoveAt(0);
            }

            if (stack.Count > 0 && stack[0] == null)
			{
				stack.RemoveAt(0);
			}
		}
	}
}
