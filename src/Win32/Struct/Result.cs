/*
 * Pointer-sized one and zero values used as true and false results.
 */
using System;

namespace Win32.Struct
{
    internal static class Result
    {
        public static readonly IntPtr TRUE = new IntPtr( 1 );
        public static readonly IntPtr FALSE = new IntPtr( 0 );
    }
}
