/*
 * Captures a key combination typed into a text box and shows it as text such as Ctrl+Alt+F.
 * Key-down events drive a small state machine: modifier keys alone only update held-key flags,
 * while the first other key stores key and modifiers and locks the value. The next key-down after
 * locking starts a new capture. Key-down and key-up are marked handled and key-press does nothing,
 * so typed characters never enter the text directly. Setting HotKey or HotKeyModifiers also locks
 * the shown value, and losing focus mid-capture empties the box.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace EasyTimePlanner
{
    public class HotkeyEditBox : TextBox
    {
        /// <summary>
        /// Starts as Empty, the first enum member; Input means modifiers are being held after a
        /// locked value, and Locked means a full combination is stored.
        /// </summary>
        private State _state;
        /// <summary>
        /// _alt, _control and _shift track modifier keys currently held and are shown only in Input
        /// state; _modifiers holds the flags stored with _key.
        /// </summary>
        private bool _alt = false;
        private bool _control = false;
        private bool _shift = false;
        private Keys _key = Keys.None;
        private Keys _modifiers = Keys.None;

        public HotkeyEditBox()
        {
            InitializeComponent();
        }

        public HotkeyEditBox(IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            InitializeComponent();
        }

        public Keys HotKey
        {
            get { return _key; }
            // Locking makes UpdateText show the stored _modifiers rather than the held-key flags.
            set
            {
                _key = value;
                _state = State.Locked;
                UpdateText();
            }
        }

        public Keys HotKeyModifiers
        {
            get { return _modifiers; }
            set
            {
                _modifiers = value;
                _state = State.Locked;
                UpdateText();
            }
        }

        protected void Clear()
        {
            _key = Keys.None;
            _modifiers = Keys.None;
            _state = State.Empty;
            base.Clear();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Any key press after a locked combination discards it so capture starts over.
            if (_state == State.Locked)
            {
                _state = State.Input;
                _modifiers = Keys.None;
                _key = Keys.None;
            }

            // Keys.Menu is the Alt key; a modifier-only press updates the held flags without
            // storing a key and leaves the state as it is.
            if (e.KeyCode == Keys.ShiftKey ||
                e.KeyCode == Keys.Menu ||
                e.KeyCode == Keys.ControlKey)
            {
                _alt = e.Alt;
                _control = e.Control;
                _shift = e.Shift;
            }
            else
            {
                // Any other key completes the combination: holding Ctrl and Shift then pressing F
                // stores F with Control|Shift, shown as Ctrl+Shift+F.
                _key = e.KeyCode;
                _modifiers = e.Modifiers;
                _state = State.Locked;
            }
            UpdateText();
            e.Handled = true;
            e.SuppressKeyPress = true;
        }

        /// <summary>
        /// Overridden without calling base, so no KeyPress event reaches subscribers.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ShiftKey ||
                e.KeyCode == Keys.Menu ||
                e.KeyCode == Keys.ControlKey)
            {
                _alt = e.Alt;
                _control = e.Control;
                _shift = e.Shift;
                // While no main key is stored, releasing a modifier keeps _modifiers matching the
                // keys still held.
                if (_key == Keys.None)
                {
                    _modifiers = e.Modifiers;
                    UpdateText();
                }
            }

            // Releasing a key while no modifiers are stored drops the main key, so a key without
            // any modifier does not stay in the box.
            if (_modifiers == Keys.None &&
                e.KeyCode != Keys.None)
            {
                _key = Keys.None;
                UpdateText();
            }

            e.Handled = true;
            e.SuppressKeyPress = true;
        }

        protected void UpdateText()
        {
            // Input shows the held flags, Locked shows the stored flags, and Empty adds no
            // modifier prefix.
            string text = "";

            if (_state == State.Input)
            {
                if (_control) text += "Ctrl+";
                if (_alt) text += "Alt+";
                if (_shift) text += "Shift+";
            }

            if (_state == State.Locked)
            {
                if ((_modifiers & Keys.Control) == Keys.Control) text += "Ctrl+";
                if ((_modifiers & Keys.Alt) == Keys.Alt) text += "Alt+";
                if ((_modifiers & Keys.Shift) == Keys.Shift) text += "Shift+";
            }

            if (_key != Keys.None)
            {
                text += _key.ToString();
            }

            Text = text;

            // Keeps the caret at the end of the text after each redraw.
            SelectionStart = text.Length;
            SelectionLength = 0;
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // An unfinished capture is discarded when focus leaves; a locked combination is kept.
            if (_state == State.Input)
            {
                Clear();
            }
            base.OnLostFocus(e);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private enum State
        {
            Empty,
            Input,
            Locked
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
