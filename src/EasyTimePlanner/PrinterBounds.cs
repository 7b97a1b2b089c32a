/*
 * Turns page margin bounds into coordinates measured from the printer's printable-area corner: it
 * reads two raw offsets from the device context, converts them to hundredths of an inch, and
 * shifts the margins back by them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

namespace EasyTimePlanner
{
    class PrinterBounds
    {
        public readonly Rectangle Bounds;
        public readonly int HardMarginLeft;
        public readonly int HardMarginTop;

        public PrinterBounds(Graphics g, Rectangle marginBounds)
        {
            IntPtr hDC = g.GetHdc();
            HardMarginLeft = EasyTimePlanner.Program.GetDeviceCaps(hDC, 112);
            HardMarginTop = EasyTimePlanner.Program.GetDeviceCaps(hDC, 113);
            g.ReleaseHdc(hDC);
            // Raw values are scaled by 100 / DPI, so 60 at 600 DPI becomes 10, matching the units
            // of marginBounds.
            HardMarginLeft = (int)(HardMarginLeft * 100.0 / g.DpiX);
            HardMarginTop = (int)(HardMarginTop * 100.0 / g.DpiY);
            Bounds = marginBounds;
            Bounds.Offset(-HardMarginLeft, -HardMarginTop);
        }
    }
}
