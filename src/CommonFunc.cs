/*
 * Static helpers and global state for a Windows Forms tool: placing controls and popups, clamping
 * values, converting and comparing byte/sbyte/ushort arrays, scaling between physical values and
 * raw integers, timing, handling other running instances, logging errors and deleting empty
 * folders. Most state is held in static fields (view mode, view number, communication line, bit
 * rate, tab counts, decimal-point cache), so every caller sees and changes the same values.
 * Received CAN frames go through monInfoDict: callers check CanIdIsExist, then SetMonChData
 * updates that id's channels, while SetAllMonChOffLine flags every channel offline.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Diagnostics;

using Win32.Api;
using System.Threading;

using System.Text.RegularExpressions;
using System.Linq;

using System.Reflection;

namespace TorsaRo
{
    /// <summary>
    /// Mutable pair of doubles; the parameterless constructor leaves both coordinates at 0.
    /// </summary>
    public class CDoublePoint
    {
        public double x;
        public double y;

        public CDoublePoint()
        {
        }
        public CDoublePoint(double x, double y)
        {
            Set(x, y);
        }
        public void Set(double x, double y)
        {
            this.x = x;
            this.y = y;
        }
    }

    //===============================
    //=== function class
    //===============================
    public static class CommonFunc
    {
        public enum ParentCtrlType
        {
            isEditMain,
            isTabCtrol,
            isTabPage
        }
        //定数定義
        public const int EXCTYPE_COUNT = 9;
        public const int GENMAP_COUNT_50 = 50;
        public const int GENMAP_COUNT_10 = 10;
        public const int GENMAP_KLINE_COUNT = 10;
        public const int GENTABLE_COUNT = 20;
        public const int GENSING_COUNT = 10;
        public const int GENRADIO_COUNT_10 = 10;
        public const int GENRADIO_COUNT_20 = 20;
        public const int GENTABLE_EX_COUNT = 20;
        public const int GENSING_EX_COUNT = 20;
        public const int ALL_COUNT_59 = 59;
        public const int ALL_COUNT_99 = 99;
        public const int ALL_COUNT_149 = 149;

        public const int GENTABLE_COL_COUNT = 18;
        public const int GENTABLE_2BYTE_COL_COUNT = 30;

        public class TabCountDetail
        {
            public int ExcType
            {
                get;
                set;
            } 

            public int GenMap
            {
                get;
                set;
            }

            public int GenTable
            {
                get;
                set;
            }

            public int GenSing
            {
                get;
                set;
            }

            public int GenRadio
            {
                get;
                set;
            } 

            public int GenTableEx
            {
                get;
                set;
            }

            public int GenSingEx
            {
                get;
                set;
            }
        }
        public const int GENSING_EX_DATA_COUNT = 10;

        public const int MAX_RADIOBUTTON_COUNT = 6;

        public const int BYTE_BITLEN = 8;

        /// <summary>
        /// Minimum number of bytes SetMonChData accepts in one received frame.
        /// </summary>
        public const int RECV_BYTE_COUNT = 8;

        /// <summary>
        /// Total bits in one received frame: 8 bits times 8 bytes gives 64.
        /// </summary>
        public const int ALL_BITLEN = BYTE_BITLEN * RECV_BYTE_COUNT;

        public const int ERROR_COUNT_MAX = 3;

        /// <summary>
        /// Regex character class matching * / ? \ | " : &gt; and &lt;; ReplaceIlleagalChar turns
        /// each match into "-".
        /// </summary>
        public const string ILLEAGAL_CHARS = @"[*/?\\|"":><]";

        /// <summary>
        /// Log file name, placed next to the executable by ErrorLogging.
        /// </summary>
        private const string LOG_FILE_NAME = "Error.log";

        /// <summary>
        /// One shared instance; every caller reads and writes the same counts.
        /// </summary>
        public static TabCountDetail tabCountDetail = new TabCountDetail();

        /// <summary>
        /// Monitor channels grouped by CAN id; SetMonChData feeds each frame to every channel
        /// listed under its id.
        /// </summary>
        public static Dictionary<int, List<MonCh>> monInfoDict = new Dictionary<int, List<MonCh>>();

        public enum EcuCommType
        {
            NONE,
            K_LINE,
            AUTO_K_LINE,
            CAN,
            AUTO_CAN
        }

        public enum DataType
        {
            Default,
            SByte,
            Byte,
            Int16,
            UInt16,
        }

        /// <summary>
        /// What a converted value is for (ConversionTable.Phy2HexEx).
        /// </summary>
        public enum DataSettingType
        {
            DataSettingTable = 1,
            DataSettingEngineLoadX = 2,
        }

        /// <summary>
        /// Communication line in use, shared by the whole program; it starts as NONE until
        /// something sets it.
        /// </summary>
        public static EcuCommType ecuCommLine = EcuCommType.NONE;

        /// <summary>
        /// Shared CAN bit rate setting; it starts at -2.
        /// </summary>
        public static int canBitRate = -2;

        #region CenterControlicToTabPage(センター移動制御)
        /// <summary>
        /// Centres the control under Handle inside an area of size sizePnl. For example, a panel
        /// 400 wide and a control 300 wide give x = 50. A control larger than the panel gets a
        /// negative coordinate, because nothing clamps it.
        /// </summary>
        public static void CenterToContainer(IntPtr Handle, Size sizePnl)
        {
            Control ctrMove = Control.FromHandle(Handle);

            //移動する座標を計算
            int x = (sizePnl.Width - ctrMove.Width) / 2;
            int y = (sizePnl.Height - ctrMove.Height) / 2;
            ctrMove.Location = new Point(x, y);
        }
        public static void CenterToContainer(Control frm, Size sizePnl)
        {
            // Converts the control to its window handle and uses the handle-based overload.
            CenterToContainer(frm.Handle, sizePnl);
        }
        #endregion

        //ポップアップ用関数
        public static Point GetPopupLocationH(Point ptOld, Size szPopup, Rectangle rectMain)
        {
            var pt = new Point(ptOld.X, ptOld.Y);

            if (pt.X - (szPopup.Width / 2) < rectMain.Left)
            {
                pt.X = rectMain.Left;
            }
            else if (pt.X + (szPopup.Width / 2) > rectMain.Right)
            {
                pt.X = rectMain.Right - szPopup.Width;
            }
            else
            {
                pt.X -= (szPopup.Width / 2);
            }
            return pt;
        }
        
        /// <summary>
        /// Keeps ptOld.Y as the popup's top edge, but clamps it so the popup stays between
        /// rectMain.Top and rectMain.Bottom. It does not centre vertically, and X is returned
        /// unchanged.
        /// </summary>
        public static Point GetPopupLocationV(Point ptOld, Size szPopup, Rectangle rectMain)
        {
            var pt = new Point(ptOld.X, ptOld.Y);

            if (pt.Y < rectMain.Top)
            {
                pt.Y = rectMain.Top;
            }
            else if (pt.Y + szPopup.Height > rectMain.Bottom)
            {
                pt.Y = rectMain.Bottom - szPopup.Height;
            }
            return pt;
        }        

        /// <summary>
        /// Needs at least three parent levels above fr. The result has the grandparent's size, and
        /// its location is the grandparent's location shifted by the great-grandparent's location.
        /// A shallower parent chain throws when Parent is null.
        /// </summary>
        public static Rectangle GetCurTabControlRectangle(Form fr)
        {
            var ptForm = fr.Parent.Parent.Parent.Location;
            var ptTab = fr.Parent.Parent.Location;

            ptTab.X = ptForm.X + ptTab.X;
            ptTab.Y = ptForm.Y + ptTab.Y;

            var szTab = fr.Parent.Parent.Size;

            return new Rectangle(ptTab, szTab);
        }

        /// <summary>
        /// 下限-上限チェック処理
        /// </summary>
        /// <param name="nLower">下限</param>
        /// <param name="nUpper">上限</param>
        /// <param name="nVal">値</param>
        /// <returns>下限<=値<=上限 : 値</returns>
        /// <returns>下限 > 値 : 下限</returns>
        /// <returns>  値 < 上限 : 上限</returns>
        public static int GetLimit(int nLower, int nUpper, int nVal)
        {
            if (nVal < nLower)
            {
                return nLower;
            }
            else if (nVal > nUpper)
            {
                return nUpper;
            }
            return nVal;
        }
        public static sbyte GetLimit(sbyte nLower, sbyte nUpper, sbyte nVal)
        {
            if (nVal < nLower)
            {
                return nLower;
            }
            else if (nVal > nUpper)
            {
                return nUpper;
            }
            return nVal;
        }
        /// <summary>
        /// A NaN input fails both comparisons and is returned unchanged.
        /// </summary>
        public static double GetLimit(double nLower, double nUpper, double nVal)
        {
            if (nVal < nLower)
            {
                return nLower;
            }
            else if (nVal > nUpper)
            {
                return nUpper;
            }
            return nVal;
        }

        /// <summary>
        /// 符号付き配列を符号なし配列に変換
        /// </summary>
        /// <param name="nArr">符号付き配列</param>
        /// <returns>変換された符号なし配列</returns>
        public static byte[] SignArrayToUnsign(sbyte[] src)
        {
            if (src == null)
            {
                return null;
            }
            else
            {
                byte[] arrDst = new byte[src.Length];
                for (int i = 0; i < src.Length; i++)
                {
                    arrDst[i] = (byte)src[i];
                }
                return arrDst;
            }
        }

        /// <summary>
        /// 符号なし配列を符号付き配列に変換
        /// </summary>
        /// <param name="nArr">符号なし配列</param>
        /// <returns>変換された符号付き配列</returns>
        public static sbyte[] UnsignArrayToSign(byte[] src)
        {
            if (src == null)
            {
                return null;
            }
            else
            {
                sbyte[] arrDst = new sbyte[src.Length];
                for (int i = 0; i < src.Length; i++)
                {
                    arrDst[i] = (sbyte)src[i];
                }
                return arrDst;
            }
        }

        /// <summary>
        /// ２配列の比較
        /// </summary>
        /// <param name="arr1">配列１</param>
        /// <param name="arr2">配列２</param>
        /// <param name="nNum">比較数</param>
        /// <returns>true : 一致</returns>
        /// <returns>false : 不一致</returns>
        /// <remarks>指定した数だけの比較</remarks>
        public static bool ArrayCompare(byte[] arr1, byte[] arr2, int nNum)
        {
            if (nNum > arr1.Length || nNum > arr2.Length)
            {
                return false;
            }

            for (int i = 0; i < nNum; i++)
            {
                if (arr1[i] != arr2[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// ２配列の比較
        /// </summary>
        /// <param name="arr1">配列１</param>
        /// <param name="arr2">配列２</param>
        /// <param name="nNum">比較数</param>
        /// <returns>true : 一致</returns>
        /// <returns>false : 不一致</returns>
        /// <remarks>指定した数だけの比較</remarks>
        public static bool ArrayCompare(ushort[] arr1, ushort[] arr2, int nNum)
        {
            if (nNum > arr1.Length || nNum > arr2.Length)
            {
                return false;
            }

            for (int i = 0; i < nNum; i++)
            {
                if (arr1[i] != arr2[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// ２配列の比較
        /// </summary>
        /// <param name="arr1">配列１</param>
        /// <param name="arr2">配列２</param>
        /// <param name="nNum">比較数</param>
        /// <returns>true : 一致</returns>
        /// <returns>false : 不一致</returns>
        /// <remarks>指定した数だけの比較</remarks>
        public static bool ArrayCompare(sbyte[] arr1, sbyte[] arr2, int nNum)
        {
            if (nNum > arr1.Length || nNum > arr2.Length)
            {
                return false;
            }

            for (int i = 0; i < nNum; i++)
            {
                if (arr1[i] != arr2[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 16bit配列データをByte配列に変換
        /// </summary>
        /// <param name="src">16bit配列データ</param>
        /// <returns>変換後のbyte型配列データ</returns>
        public static byte[] ToByteArray(ushort[] src)
        {
            if (src == null)
            {
                return null;
            }

            byte[] bDst = new byte[src.Length * 2];
            for (int i = 0, j = 0; i < src.Length; i++, j += 2)
            {
                bDst[j] = (byte)(src[i] & 0xff);
                bDst[j + 1] = (byte)(src[i] >> 8);
            }
            return bDst;
        }

        /// <summary>
        /// ２配列の比較
        /// </summary>
        /// <param name="arr1">配列１</param>
        /// <param name="arr2">配列２</param>
        /// <param name="nNum">比較数</param>
        /// <returns>true : 一致</returns>
        /// <returns>false : 不一致</returns>
        /// <remarks>指定した数だけの比較</remarks>
        public static bool ArrayDataCompare(byte[] arr1, byte[] arr2, int nNum, List<bool> lstBool)
        {
            if (nNum > arr1.Length || nNum > arr2.Length)
            {
                return false;
            }

            bool bRet = true;
            for (int i = 0; i < nNum; i++)
            {
                if (arr1[i] != arr2[i])
                {
                    bRet = false;
                    lstBool.Add(false);
                }
                else
                {
                    lstBool.Add(true);
                }
            }
            return bRet;
        }

        /// <summary>
        /// ２配列の比較
        /// </summary>
        /// <param name="arr1">配列１</param>
        /// <param name="arr2">配列２</param>
        /// <param name="nNum">比較数</param>
        /// <returns>true : 一致</returns>
        /// <returns>false : 不一致</returns>
        /// <remarks>指定した数だけの比較</remarks>
        public static bool ArrayDataCompare(sbyte[] arr1, sbyte[] arr2, int nNum, List<bool> lstBool)
        {
            if (nNum > arr1.Length || nNum > arr2.Length)
            {
                return false;
            }

            bool bRet = true;
            for (int i = 0; i < nNum; i++)
            {
                if (arr1[i] != arr2[i])
                {
                    bRet = false;
                    lstBool.Add(false);
                }
                else
                {
                    lstBool.Add(true);
                }
            }
            return bRet;
        }

        /// <summary>
        /// ２配列の比較
        /// </summary>
        /// <param name="arr1">配列１</param>
        /// <param name="arr2">配列２</param>
        /// <param name="nNum">比較数</param>
        /// <returns>true : 一致</returns>
        /// <returns>false : 不一致</returns>
        /// <remarks>指定した数だけの比較</remarks>
        public static bool ArrayDataCompare(ushort[] arr1, ushort[] arr2, int nNum, List<bool> lstBool)
        {
            if (nNum > arr1.Length || nNum > arr2.Length)
            {
                return false;
            }

            bool bRet = true;
            for (int i = 0; i < nNum; i++)
            {
                if (arr1[i] != arr2[i])
                {
                    bRet = false;
                    lstBool.Add(false);
                }
                else
                {
                    lstBool.Add(true);
                }
            }
            return bRet;
        }

        /// <summary>
        /// トラックバーの自動目盛りを設定
        /// </summary>
        /// <param name="tb">対象トラックバー</param>
        public static void AutoTickFrequency(TrackBar tb)
        {
            var nFreq = (tb.Maximum - tb.Minimum) / 10;
            if (nFreq <= 0)
            {
                nFreq = 1;
            }
            tb.TickFrequency = nFreq;
        }

        /// <summary>
        /// SLEEP関数
        /// </summary>
        /// <param name="time">SLEEP時間</param>
        public static void Sleep(int time)
        {
            Thread.Sleep(time);
        }

        #region Timer 
        /// <summary>
        /// タイムアウチェック
        /// </summary>
        /// <param name="starttime">開始時間</param>
        /// <param name="timelength">タイムアウト時間</param>
        /// <returns>True:タイムアウト、False:時間内</returns>
        public static bool Timeout(uint starttime, uint timelength)
        {
            if (NativeMethods.timeGetTime() - starttime > timelength)
            {
                return true;
            }
            return false;
        }
        #region タイマ制度調整
        /// <summary>
        /// タイマの初期化を行う。PCによって精度は異なる。
        /// </summary>
        /// <param name="time">分解能[ms](1ms）</param>
        public static uint timeBeginPeriod(uint time)
        {
            return NativeMethods.timeBeginPeriod(time);
        }

        /// <summary>
        /// タイマを終了し、設定した分解能を元に戻す。
        /// </summary>
        /// <param name="time">分解能[ms](1ms）</param>
        /// <returns>終了時に変化した精度(1ms)を返します。</returns>
        public static uint timeEndPeriod(uint time)
        {
            return NativeMethods.timeEndPeriod(time);
        }

        /// <summary>
        /// システム時間を取得を行う。
        /// </summary>
        /// <returns>起動してからの時間を返す。使用方法：開始を表す変数=timeGetTime()　経過時間を表す変数=timeGetTime()-開始時間　単位：(ms)</returns>
        public static uint timeGetTime()
        {
            return NativeMethods.timeGetTime();
        }
        #endregion
        #endregion

        /// <summary>
        /// Returns true only for the NT platform with major.minor equal to 5.1, 6.0, 6.1, 6.2, 6.3
        /// or 10.0; every other version and platform gives false.
        /// </summary>
        public static bool OSCheck(OperatingSystem osVersion)
        {
            bool ret = false;
            var platformId = osVersion.Platform;
            if (PlatformID.Win32NT == platformId)
            {
                int major = osVersion.Version.Major;
                int minor = osVersion.Version.Minor;
                if (major == 5 && minor == 1)
                {
                    ret = true;
                }
                if (major == 6 && minor == 0)
                {
                    ret = true;
                }
                if (major == 6 && minor == 1)
                {
                    ret = true;
                }
                if (major == 6 && minor == 2)
                {
                    ret = true;
                }
                if (major == 6 && minor == 3)
                {
                    ret = true;
                }
                if (major == 10 && minor == 0)
                {
                    ret = true;
                }
            }
            return ret;
        }

        public static bool IsWindowsXP(OperatingSystem osVersion)
        {
            bool ret = false;
            var platformId = osVersion.Platform;
            if (PlatformID.Win32NT == platformId)
            {
                int major = osVersion.Version.Major;
                int minor = osVersion.Version.Minor;
                if (major == 5 && minor == 1)
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Process-wide flag set and read through SetViewMode and GetViewMode.
        /// </summary>
        private static bool m_bViewMode = false;
        public static void SetViewMode(bool bViewMode)
        {
            m_bViewMode = bViewMode;
        }
        public static bool GetViewMode()
        {
            return m_bViewMode;
        }

        /// <summary>
        /// Appends a timestamp line, the message and two blank lines to the log next to the
        /// executable, using the system default encoding. Any exception while opening or writing is
        /// swallowed, so logging never stops the caller. The finally block closes whatever was
        /// opened.
        /// </summary>
        public static void ErrorLogging(string strErrMsg)
        {
            FileStream fs = null;
            StreamWriter srw = null;
            try
            {
                fs = new FileStream(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), LOG_FILE_NAME), FileMode.Append);
                srw = new StreamWriter(fs, System.Text.Encoding.Default);
                srw.WriteLine(DateTime.Now.ToString());
                srw.WriteLine(strErrMsg);
                srw.WriteLine();
                srw.WriteLine();
            }
            catch (Exception)
            {
            }
            finally
            {
                if (srw != null)
                {
                    srw.Close();
                }

                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Looks at the other running processes that share this process's name. A window title
        /// equal to the product name plus GetVerInfo() marks slot 0. A title whose last "---" is
        /// followed by one digit 1 to 4 marks that slot; for example "...---3" marks arViewNum[3].
        /// Titles that do not parse are skipped. The return value is the number of same-name
        /// processes minus one.
        /// </summary>
        public static int GetViewState(ref bool[] arViewNum)
        {
            Process ps = Process.GetCurrentProcess();
            Process[] p = Process.GetProcessesByName(ps.ProcessName);
            arViewNum = new bool[5];
            foreach (var pp in p)
            {
                if (pp.Id != ps.Id)
                {
                    string strTitle = pp.MainWindowTitle;
                    if (strTitle == Application.ProductName + GetVerInfo())
                    {
                        arViewNum[0] = true;
                    }
                    else
                    {
                        // nPos > 0 also skips titles that begin with "---".
                        int nPos = strTitle.LastIndexOf("---");
                        if (nPos > 0)
                        {
                            try
                            {
                                Int16 uNum = Convert.ToInt16(strTitle.Substring(nPos + 3, 1));
                                if (uNum > 0 && uNum < arViewNum.Length)
                                {
                                    arViewNum[uNum] = true;
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            return p.Length - 1;
        }
        /// <summary>
        /// View number shared through SetViewNum and GetViewNum; it starts at 1.
        /// </summary>
        private static int m_nViewNum = 1;
        public static void SetViewNum(int nViewNum)
        {
            m_nViewNum = nViewNum;
        }
        public static int GetViewNum()
        {
            return m_nViewNum;
        }

        /// <summary>
        /// Ends every other process that has the same process name as the current one; the current
        /// process is skipped by Id.
        /// </summary>
        public static void KillOtherProcess()
        {
            Process currentProcess = Process.GetCurrentProcess();
            Process[] prossList = Process.GetProcessesByName(currentProcess.ProcessName);

            foreach (Process process in prossList)
            {
                if (process.Id != currentProcess.Id)
                {
                    process.Kill();
                }
            }
        }
        /// <summary>
        /// A space means "not yet computed". The first call formats 0.1 with the current culture
        /// and takes the character at index 1, such as '.' or ','. Later calls return the cached
        /// value.
        /// </summary>
        private static char m_chDp = ' ';
        public static char GetDecimalPointChar()
        {
            if (m_chDp == ' ')
            {
                float testValue = 0.1f;
                m_chDp = testValue.ToString().ToCharArray()[1];
            }
            return m_chDp;
        }

        /// <summary>
        /// Changes the given array in place and returns that same array.
        /// </summary>
        public static byte[] Fill(byte[] btArray, byte value)
        {
            for (int i = 0; i < btArray.Length; i++)
            {
                btArray[i] = value;
            }
            return btArray;
        }

        public static string GetVerInfo()
        {
            var Ver = Assembly.GetExecutingAssembly().GetName().Version;
            //アセンブリのリビジョン番号,製品のリビジョン等
            if (Ver.MinorRevision != 0)
            {
                return String.Format("(Ver {0}_仕様確認版{1})", Ver, Ver.MinorRevision);
            }
            else
            {
                return String.Format("(Ver {0})", Ver);
            }
        }

        /// <summary>
        /// Walks up the parent chain recursively and returns the nearest ancestor of the requested
        /// type (Form_EditMain, TabCtrol or TabPage). It returns null when the chain ends first, or
        /// for an unknown enum value.
        /// </summary>
        public static Control FindParentCtrl(Control childCtrl, ParentCtrlType parentCtrlType)
        {
            if (childCtrl == null || childCtrl.Parent == null)
            {
                return null;
            }
            switch (parentCtrlType)
            {
                case ParentCtrlType.isEditMain:
                    if (!(childCtrl.Parent is Form_EditMain))
                    {
                        return FindParentCtrl(childCtrl.Parent, parentCtrlType);
                    }
                    break;
                case ParentCtrlType.isTabCtrol:
                    if (!(childCtrl.Parent is TabCtrol))
                    {
                        return FindParentCtrl(childCtrl.Parent, parentCtrlType);
                    }
                    break;
                case ParentCtrlType.isTabPage:
                    if (!(childCtrl.Parent is TabPage))
                    {
                        return FindParentCtrl(childCtrl.Parent, parentCtrlType);
                    }
                    break;
                default:
                    return null;
            }
            return childCtrl.Parent;
        }

        /// <summary>
        /// 物理値を16進数に変換
        /// </summary>
        /// <param name="phy">現在の物理値</param>
        /// <param name="upperlimit">16進上限</param>
        /// <param name="lowerlimit">16進下限</param>
        /// <param name="type">物理値の型(例：8bit符号付整数はDataType.SByteとする)</param>
        /// <param name="offset">オフセット値</param>
        /// <param name="lsb">最小単位の値</param>
        /// <returns>入力物理値に対応する16進数</returns>
        public static int Phy2HexEx(double phy, int upperlimit, int lowerlimit, DataType type, short offset, float lsb)
        {
            int iKeyVal = (int)Math.Round(phy / lsb);    //物理値の計算

            iKeyVal = iKeyVal - offset;

            // For signed types the limits are cast first, so a raw upper limit of 0xFF read as
            // SByte becomes -1; this lets limits given as unsigned raw values compare against
            // signed results.
            switch (type)    //上下限の値を符号付変数の上下限に合わせる
            {
                case DataType.SByte:
                    upperlimit = (sbyte)upperlimit;
                    lowerlimit = (sbyte)lowerlimit;
                    break;
                case DataType.Int16:
                    upperlimit = (Int16)upperlimit;
                    lowerlimit = (Int16)lowerlimit;
                    break;
                case DataType.UInt16:
                case DataType.Byte:
                default:
                    break;
            }

            // Upper limit is applied before lower, so if the limits cross, the lower limit wins.
            if (iKeyVal > upperlimit)    //上下限のチェック
            {
                iKeyVal = upperlimit;
            }
            if (iKeyVal < lowerlimit)
            {
                iKeyVal = lowerlimit;
            }

            return iKeyVal;
        }

        /// <summary>
        /// 16進数を物理値に変換
        /// </summary>
        /// <param name="hex">16進数</param>
        /// <param name="upperlimit">16進上限</param>
        /// <param name="lowerlimit">16進下限</param>
        /// <param name="type">16進数の型(例：8bit符号付整数はDataType.SByteとする)</param>
        /// <param name="offset">オフセット値</param>
        /// <param name="lsb">最小単位の値</param>
        /// <returns>変換後の物理値</returns>
        public static double Hex2PhyStrEX(int hex, int upperlimit, int lowerlimit, DataType type, short offset, float lsb)
        {

            int iKeyValue = hex;  //16進数取得

            switch (type)    //16進数を符号付き値に変換後、上下限の値を符号付き値の上下限に合わせる
            {
                case DataType.SByte:
                    iKeyValue = (int)((sbyte)iKeyValue);
                    upperlimit = (sbyte)upperlimit;
                    lowerlimit = (sbyte)lowerlimit;
                    break;
                case DataType.Int16:
                    iKeyValue = (int)((Int16)iKeyValue);
                    upperlimit = (Int16)upperlimit;
                    lowerlimit = (Int16)lowerlimit;
                    break;
                case DataType.UInt16:
                case DataType.Byte:
                default:
                    break;
            }

            if (iKeyValue > upperlimit)    //上下限のチェック
            {
                iKeyValue = upperlimit;
            }
            if (iKeyValue < lowerlimit)
            {
                iKeyValue = lowerlimit;
            }

            iKeyValue += offset;

            return lsb * iKeyValue;   //物理値計算
        }

        /// <summary>
        ///     フォルダ・ファイル名の禁則処理の置換
        /// </summary>
        /// <param name="pathStr">パス</param>
        /// <returns>true : 置換あり</returns>
        public static bool ReplaceIlleagalChar(ref string pathStr)
        {

            bool editWasDone = Regex.IsMatch(pathStr, ILLEAGAL_CHARS);
            if (editWasDone)
            {
                pathStr = Regex.Replace(pathStr, ILLEAGAL_CHARS, "-");
            }

            return editWasDone;
        }

        /// <summary>
        ///     空きフォルダを削除
        /// </summary>
        /// <param name="folder">フォルダ</param>
        /// <returns>true : 正常</returns>
        public static bool DeleteEmptyFolder(string folder)
        {
            var bRet = true;

            try
            {
                foreach (string subFolder in Directory.GetDirectories(folder))
                {
                    if(!DeleteEmptyFolder(subFolder))
                    {
                        return false;
                    }
                }
                if (Directory.GetDirectories(folder).Count() == 0 && Directory.GetFiles(folder).Count() == 0)
                {
                    Directory.Delete(folder, true);
                }
            }
            catch
            {
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Callers use this before SetMonChData, which reads monInfoDict[canId] directly and throws
        /// for an unknown id.
        /// </summary>
        public static bool CanIdIsExist(int canId)
        {
            if (monInfoDict.ContainsKey(canId))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 16進目の全てにデータを入れたらすぐに物理値に変換する
        /// </summary>
        public static bool SetMonChData(int canId, byte[] recvData)
        {
            if (recvData == null || recvData.Length < RECV_BYTE_COUNT)
            {
                return false;
            }
            List<MonCh> monCh = monInfoDict[canId];
            for (int i = 0; i < monCh.Count; i++)
            {
                monCh[i].SetHexData(recvData);
                monCh[i].HexToPhy();
                monCh[i].Offline = false;
            }

            return true;
        }

        /// <summary>
        /// Marks every channel of every CAN id offline until SetMonChData sees its id again; it
        /// always returns true.
        /// </summary>
        public static bool SetAllMonChOffLine()
        {
            foreach (var lstMonch in monInfoDict.Values)
            {
                for (int i = 0; i < lstMonch.Count; i++)
                {
                    lstMonch[i].Offline = true;
                }
            }
            return true;
        }
    }
}
