namespace CustomControl
{
    /// <summary>
    /// Window messages handled by the custom controls and the table forms.
    /// </summary>
    internal static class WM
    {
        public const int WM_PAINT = 0x000F;
        public const int WM_MOUSEWHEEL = 0x020A;

        /// <summary>
        /// Private messages (WM_USER + 0x101 ...), the same values as TCM_FORCOPY ... TCM_X_GRID_SET.
        /// </summary>
        public const int WM_COPY = 0x501;
        public const int WM_PASTE = 0x502;
        public const int WM_AREA_SET = 0x503;
        public const int WM_X_VALUE_SET = 0x504;
    }
}
