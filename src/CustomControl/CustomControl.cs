/*
 * Declares the enums and constants that the custom WinForms controls share: visual states,
 * drag-handle directions, trackbar overlay items, corner rounding styles, mouse button key codes,
 * a GroupBox subclass for monitor groups, and two tables of window message codes. TBM gives
 * trackbar message codes as offsets from WM_USER. TCM gives the program's own notification codes,
 * 1281 to 1289, which stay clear of the TBM range.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Security.Permissions;
using Win32.WindowsMessage;

namespace CustomControl
{
    public enum ControlState
    {
        Normal,
        Hover,
        Pressed,
        Focused,
    }

    public delegate double Hex2Phy(byte hex);

    /// <summary>
    /// テキストボックスが用いる各マウスポインタの位置判別に用いる
    /// ハンドル方向を示す定義
    /// </summary>
    public enum ThumbArrowDirection
    {
        /// <summary>
        /// Pinned values 0 to 6; None is 0, so it is the default.
        /// </summary>
        None = 0,
        Left = 1,
        Right = 2,
        Up = 3,
        Down = 4,
        LeftRight = 5,
        UpDown = 6,
    };

    /// <summary>
    /// トラックバーの表示情報を拡張するための項目
    /// </summary>
    public enum ExtraItem
    {
        /// <summary>
        /// ExtraItemMax is 7, the count of items declared before it, so it can size an array
        /// indexed by ExtraItem; new items must go above it.
        /// </summary>
        CurrentLine,
        BaseDataLine,
        UpLimitLine,
        DownLimitLine,
        ZeroLine,
        UpWarning,
        LoWarning,
        ExtraItemMax,
    };

    /// <summary>
    /// Which corners GraphicsPathHelper.CreatePath rounds.
    /// </summary>
    public enum RoundStyle
    {
        /// <summary>
        /// None is 0, so an unset RoundStyle rounds no corners.
        /// </summary>
        None,
        All,
        Left,
        Right,
        Top,
        Bottom,
        BottomLeft,
        BottomRight,
    };

    /// <summary>
    /// The group box that holds one group of monitor boxes on a live-monitor tab.
    /// </summary>
    public class GroupBoxCustom : GroupBox
    {
    }

    public enum VK
    {
        /// <summary>
        /// These equal the standard Win32 virtual key codes for the left and right mouse buttons.
        /// </summary>
        VK_LBUTTON = 1,
        VK_RBUTTON = 2,
    };
}

namespace Win32.Struct
{
    internal static class TBM
    {
        /// <summary>
        /// WM_USER (0x0400) is where Win32 private control messages begin; for example TBM_SETPOS
        /// is 0x0400 + 5 = 1029.
        /// </summary>
        private const int WM_USER = 0x0400;
        public const int TBM_GETRANGEMIN = WM_USER + 1;
        public const int TBM_GETRANGEMAX = WM_USER + 2;
        public const int TBM_GETTIC = WM_USER + 3;
        public const int TBM_SETTIC = WM_USER + 4;
        public const int TBM_SETPOS = WM_USER + 5;
        public const int TBM_SETRANGE = WM_USER + 6;
        public const int TBM_SETRANGEMIN = WM_USER + 7;
        public const int TBM_SETRANGEMAX = WM_USER + 8;
        public const int TBM_CLEARTICS = WM_USER + 9;
        public const int TBM_SETSEL = WM_USER + 10;
        public const int TBM_SETSELSTART = WM_USER + 11;
        public const int TBM_SETSELEND = WM_USER + 12;
        public const int TBM_GETPTICS = WM_USER + 14;
        public const int TBM_GETTICPOS = WM_USER + 15;
        public const int TBM_GETNUMTICS = WM_USER + 16;
        public const int TBM_GETSELSTART = WM_USER + 17;
        public const int TBM_GETSELEND = WM_USER + 18;
        public const int TBM_CLEARSEL = WM_USER + 19;
        public const int TBM_SETTICFREQ = WM_USER + 20;
        public const int TBM_SETPAGESIZE = WM_USER + 21;
        public const int TBM_GETPAGESIZE = WM_USER + 22;
        public const int TBM_SETLINESIZE = WM_USER + 23;
        public const int TBM_GETLINESIZE = WM_USER + 24;
        public const int TBM_GETTHUMBRECT = WM_USER + 25;
        public const int TBM_GETCHANNELRECT = WM_USER + 26;
        public const int TBM_SETTHUMBLENGTH = WM_USER + 27;
        public const int TBM_GETTHUMBLENGTH = WM_USER + 28;
        public const int TBM_TABPAGECHANGE = WM_USER + 29;

        /// <summary>
        /// The spellings the trackbars use for the same codes.
        /// </summary>
        public const int TBM_GETNUMTICKS = TBM_GETNUMTICS;
        /// <summary>
        /// These aliases share the same numbers; GETNUMTICS, for example, is 0x0400 + 16 = 1040,
        /// the same as TBM_GETNUMTICS.
        /// </summary>
        public const int GETNUMTICS = TBM_GETNUMTICS;
        public const int GETTHUMBRECT = TBM_GETTHUMBRECT;
        public const int GETCHANNELRECT = TBM_GETCHANNELRECT;
    }
}

namespace Win32.WindowsMessage
{
    internal static class TCM
    {
        /// <summary>
        /// Base for the custom notifications: 1280 + 1 gives TCM_FORCOPY at 1281, above every TBM
        /// code (the highest is 1053).
        /// </summary>
        private const int WM_USERTCM = 1280;
        /// <summary>
        /// 範囲選択コピーの通知
        /// </summary>
        public const int TCM_FORCOPY = WM_USERTCM + 1;

        /// <summary>
        /// 範囲選択ペーストの通知
        /// </summary>
        public const int TCM_FORPASTE = WM_USERTCM + 2;

        /// <summary>
        /// 3DBarの範囲を設定したことの通知
        /// </summary>
        public const int TCM_AREASET = WM_USERTCM + 3;


        /// <summary>
        /// x方向への補完（range)
        /// </summary>
        public const int TCM_X_GRID_SET = WM_USERTCM + 4;

        /// <summary>
        /// y方向への補完（スケール）
        /// </summary>
        public const int TCM_Y_GRID_SET = WM_USERTCM + 5;

        /// <summary>
        /// 通常の値入力による通知
        /// </summary>
        public const int TCM_SINGLESET = WM_USERTCM + 6;

        /// <summary>
        /// Continues the sequence: TCM_NE_SET is 1287, TCM_FORM9_SET is 1288 and
        /// TCM_TEXTBOX_FORM_SET is 1289.
        /// </summary>
        public const int TCM_NE_SET = WM_USERTCM + 7;

        public const int TCM_FORM9_SET = WM_USERTCM + 8;

        public const int TCM_TEXTBOX_FORM_SET = WM_USERTCM + 9;
    }
}
