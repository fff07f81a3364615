/*
 * Win32 RECT of four int edges; Rect turns it into a Rectangle whose width is Right minus Left.
 */
using System.Drawing;
using System.Runtime.InteropServices;

namespace Win32.Struct
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public Rectangle Rect
        {
            get { return Rectangle.FromLTRB(Left, Top, Right, Bottom); }
        }
    }
}
