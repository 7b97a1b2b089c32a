// Stand-in for the third-party GS.Forms.CrossSplitter control (outside code, not part of
// EasyTimePlanner): only the members the program uses.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GS.Forms
{
    /// <summary>
    /// Container split into four panels by a vertical and a horizontal bar. The bars keep their
    /// relative positions (<see cref="RatioX"/>, <see cref="RatioY"/>) when the control is resized,
    /// and the user drags them, or their crossing for both at once, with the mouse.
    /// </summary>
    public class CrossSplitter : Control
    {
        /// <summary>Width of each bar in pixels.</summary>
        private const int BarWidth = 4;

        private readonly Panel _panel1 = new Panel();
        private readonly Panel _panel2 = new Panel();
        private readonly Panel _panel3 = new Panel();
        private readonly Panel _panel4 = new Panel();
        private double _ratioX = 0.5;
        private double _ratioY = 0.5;
        private Size _minPanelSize = new Size(10, 10);

        // Bar positions from the last layout: the left edge of the vertical bar and the top edge
        // of the horizontal bar.
        private int _barX;
        private int _barY;

        // Drag state: which bars move, and where in the bar the mouse grabbed it.
        private bool _draggingX;
        private bool _draggingY;
        private Point _grabOffset;

        /// <summary>
        /// Creates the splitter with its four panels.
        /// </summary>
        public CrossSplitter()
        {
            Controls.Add(_panel1);
            Controls.Add(_panel2);
            Controls.Add(_panel3);
            Controls.Add(_panel4);
        }

        /// <summary>Top left panel.</summary>
        public Panel Panel1 { get { return _panel1; } }

        /// <summary>Top right panel.</summary>
        public Panel Panel2 { get { return _panel2; } }

        /// <summary>Bottom left panel.</summary>
        public Panel Panel3 { get { return _panel3; } }

        /// <summary>Bottom right panel.</summary>
        public Panel Panel4 { get { return _panel4; } }

        /// <summary>
        /// Share (0 to 1) of the width, without the bar, left of the vertical bar.
        /// </summary>
        public double RatioX
        {
            get { return _ratioX; }
            set { _ratioX = ClampRatio(value); PerformLayout(); }
        }

        /// <summary>
        /// Share (0 to 1) of the height, without the bar, above the horizontal bar.
        /// </summary>
        public double RatioY
        {
            get { return _ratioY; }
            set { _ratioY = ClampRatio(value); PerformLayout(); }
        }

        /// <summary>
        /// Smallest size of each panel; the bars stop where a panel would get smaller.
        /// </summary>
        public Size MinPanelSize
        {
            get { return _minPanelSize; }
            set { _minPanelSize = value; PerformLayout(); }
        }

        /// <summary>
        /// Places the bars from the ratios and sizes the panels around them.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            Rectangle area = ClientRectangle;
            _barX = BarPosition(_ratioX, area.Width, _minPanelSize.Width);
            _barY = BarPosition(_ratioY, area.Height, _minPanelSize.Height);
            int rightWidth = Math.Max(0, area.Width - _barX - BarWidth);
            int bottomHeight = Math.Max(0, area.Height - _barY - BarWidth);
            _panel1.SetBounds(0, 0, _barX, _barY);
            _panel2.SetBounds(_barX + BarWidth, 0, rightWidth, _barY);
            _panel3.SetBounds(0, _barY + BarWidth, _barX, bottomHeight);
            _panel4.SetBounds(_barX + BarWidth, _barY + BarWidth, rightWidth, bottomHeight);
            Invalidate();
        }

        /// <summary>
        /// Lays the panels out again for the new size, keeping the ratios.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            PerformLayout();
        }

        /// <summary>
        /// Starts dragging the bar (or both bars at their crossing) under the mouse.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            _draggingX = OnVerticalBar(e.X);
            _draggingY = OnHorizontalBar(e.Y);
            _grabOffset = new Point(e.X - _barX, e.Y - _barY);
        }

        /// <summary>
        /// Moves the dragged bars, or shows which bars the mouse is over.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_draggingX || _draggingY)
            {
                Rectangle area = ClientRectangle;
                if (_draggingX)
                    _ratioX = RatioFromPosition(e.X - _grabOffset.X, area.Width, _minPanelSize.Width);
                if (_draggingY)
                    _ratioY = RatioFromPosition(e.Y - _grabOffset.Y, area.Height, _minPanelSize.Height);
                PerformLayout();
                Update();
                return;
            }
            bool x = OnVerticalBar(e.X);
            bool y = OnHorizontalBar(e.Y);
            Cursor = x && y ? Cursors.SizeAll : x ? Cursors.VSplit : y ? Cursors.HSplit : Cursors.Default;
        }

        /// <summary>
        /// Ends dragging.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _draggingX = _draggingY = false;
        }

        /// <summary>
        /// Ends dragging if the mouse capture is lost before the button is released.
        /// </summary>
        protected override void OnMouseCaptureChanged(EventArgs e)
        {
            base.OnMouseCaptureChanged(e);
            _draggingX = _draggingY = false;
        }

        /// <summary>
        /// Restores the default cursor when the mouse leaves the bars.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (!_draggingX && !_draggingY)
                Cursor = Cursors.Default;
        }

        private bool OnVerticalBar(int x)
        {
            return x >= _barX && x < _barX + BarWidth;
        }

        private bool OnHorizontalBar(int y)
        {
            return y >= _barY && y < _barY + BarWidth;
        }

        /// <summary>
        /// Position of a bar along a side of the given length: the ratio of the space left beside
        /// the bar, kept at least minPanel away from both ends while there is room for that.
        /// </summary>
        private static int BarPosition(double ratio, int length, int minPanel)
        {
            int space = Math.Max(0, length - BarWidth);
            int position = (int)Math.Round(ratio * space);
            int low = Math.Max(0, minPanel);
            int high = space - low;
            if (high < low)
                return space / 2;
            return Math.Max(low, Math.Min(high, position));
        }

        /// <summary>
        /// Ratio that puts a bar at the given position, after clamping it as in <see cref="BarPosition"/>.
        /// </summary>
        private static double RatioFromPosition(int position, int length, int minPanel)
        {
            int space = Math.Max(0, length - BarWidth);
            if (space == 0)
                return 0.5;
            int low = Math.Max(0, minPanel);
            int high = space - low;
            position = high < low ? space / 2 : Math.Max(low, Math.Min(high, position));
            return (double)position / space;
        }

        private static double ClampRatio(double value)
        {
            if (double.IsNaN(value))
                return 0.5;
            return Math.Max(0.0, Math.Min(1.0, value));
        }
    }
}
