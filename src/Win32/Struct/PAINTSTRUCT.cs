/*
 * Managed layout of the Win32 PAINTSTRUCT, filled by BeginPaint and handed back unchanged to
 * EndPaint.
 */
using System;
using System.Runtime.InteropServices;

namespace Win32.Struct
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct PAINTSTRUCT
    {
        public IntPtr hdc;
        public int fErase;
        public RECT rcPaint;
        public int fRestore;
        public int fIncUpdate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] rgbReserved;
    }
}
