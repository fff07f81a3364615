/*
 * Platform call declarations: window messages, painting, device contexts, key and cursor state,
 * rectangles, bit block transfer and the multimedia timer.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Win32.Struct;

namespace Win32.Api
{
    /// <summary>
    /// Windows API calls used by the program (user32, gdi32, winmm).
    /// </summary>
    internal static class NativeMethods
    {
        #region user32
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        /// <summary>
        /// This overload passes the RECT by reference, so the receiving window can write into it.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, ref RECT lParam);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// BeginPaint fills the PAINTSTRUCT; pass the same one to EndPaint.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr BeginPaint(IntPtr hWnd, ref PAINTSTRUCT lpPaint);

        [DllImport("user32.dll")]
        public static extern bool EndPaint(IntPtr hWnd, ref PAINTSTRUCT lpPaint);

        [DllImport("user32.dll")]
        public static extern bool ValidateRect(IntPtr hWnd, ref RECT lpRect);

        /// <summary>
        /// Each DC taken here must be given back with ReleaseDC.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        /// <summary>
        /// The high bit (a negative result) is set while the key is down.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern short GetKeyState(int nVirtKey);

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, ref RECT lpRect);

        /// <summary>
        /// Moves the RECT in place.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool OffsetRect(ref RECT lprc, int dx, int dy);

        /// <summary>
        /// Writes screen coordinates; Point's two ints match the native POINT.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool GetCursorPos(ref Point lpPoint);

        [DllImport("user32.dll")]
        public static extern bool PtInRect(ref RECT lprc, Point pt);
        #endregion

        #region gdi32
        /// <summary>
        /// dwRop is a raster code such as ROP.SRCCOPY.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool BitBlt(IntPtr hdc, int nXDest, int nYDest, int nWidth, int nHeight,
            IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);

        [DllImport("gdi32.dll")]
        public static extern int GetDeviceCaps(IntPtr hdc, int nIndex);
        #endregion

        #region winmm
        /// <summary>
        /// Milliseconds since Windows started, as a uint that wraps.
        /// </summary>
        [DllImport("winmm.dll")]
        public static extern uint timeGetTime();

        /// <summary>
        /// Each call must be matched by timeEndPeriod with the same period.
        /// </summary>
        [DllImport("winmm.dll")]
        public static extern uint timeBeginPeriod(uint uPeriod);

        [DllImport("winmm.dll")]
        public static extern uint timeEndPeriod(uint uPeriod);
        #endregion
    }
}
