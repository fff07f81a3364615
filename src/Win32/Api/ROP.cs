namespace Win32.Api
{
    /// <summary>
    /// Raster operation codes for BitBlt.
    /// </summary>
    internal static class ROP
    {
        public const int SRCCOPY = 0x00CC0020;
    }
}
