namespace Win32.Api
{
    /// <summary>
    /// Window command values and control characters used by the input popups.
    /// </summary>
    internal static class CommonConst
    {
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;

        /// <summary>
        /// Characters a KeyPress event delivers for these keys.
        /// </summary>
        public enum Keys
        {
            Ctrl_A = 0x01,
            Ctrl_C = 0x03,
            BackSpace = 0x08,
            Ctrl_V = 0x16,
        }
    }
}
