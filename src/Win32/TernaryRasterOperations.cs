namespace Win32
{
    /// <summary>
    /// Raster operation codes for BitBlt.
    /// </summary>
    internal enum TernaryRasterOperations : uint
    {
        SRCCOPY = 0x00CC0020,
    }
}
