/*
 * Raises a DoubleClick event from a MonthCalendar when two date selections fall within the system
 * double-click time and distance of each other. Each selection stores the cursor position and time
 * so the next selection can be compared against it.
 */
using System.Windows.Forms;
using System;
using System.Drawing;

namespace EasyTimePlanner
{
    //Handles a problem whereby the MonthCalendar does not raise double-clicked events
    public class CalendarDoubleClick : MonthCalendar
    {
        private Point _LastClickPosition;
        private long _LastClickTime;
        private bool _LastClickRaisedDoubleClick = false;

        [System.ComponentModel.Category("Events")]
        public new event EventHandler DoubleClick;

        protected override void OnDateSelected(DateRangeEventArgs drevent)
        {
            base.OnDateSelected(drevent);
            // DoubleClickTime is in milliseconds and a tick is 100 ns, so multiplying by 10000
            // converts it; 500 ms gives 5,000,000 ticks. The flag pairs each double-click with one
            // selection only, so a third quick selection does not raise a second one.
            if (!_LastClickRaisedDoubleClick && DateTime.Now.Ticks - _LastClickTime <= SystemInformation.DoubleClickTime * 10000 && IsInDoubleClickArea(_LastClickPosition, Cursor.Position))
            {
                OnDoubleClick(EventArgs.Empty);
                _LastClickRaisedDoubleClick = true;
            }
            else
            {
                _LastClickRaisedDoubleClick = false;
            }

            _LastClickPosition = Cursor.Position;
            _LastClickTime = DateTime.Now.Ticks;
        }

        private bool IsInDoubleClickArea(Point point1, Point point2)
        {
            return (Math.Abs(point1.X - point2.X) <= SystemInformation.DoubleClickSize.Width) && (Math.Abs(point1.Y - point2.Y) <= SystemInformation.DoubleClickSize.Height);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            if (DoubleClick != null)
                DoubleClick(this, e);
        }
    }
}
