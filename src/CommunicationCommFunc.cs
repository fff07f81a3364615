/*
 * Static helpers for the communication screens. FunctionCodeReverseCheck compares one byte against
 * the nibble-swapped form of another. FSTCommMsgBox maps each CommMsg value to a localized string,
 * picks buttons and an icon for it, and shows a dialog. A set of CompareArray and CopyArray
 * overloads moves data between byte, sbyte and UInt16 arrays, and the converters build numbers
 * from raw bytes. CheckReverse and ConvertToString decode fixed-length names through
 * EncodingConvert. CheckReverse writes the static flag EncodingConvert.m_bReverse, which lives in
 * the same class that ConvertToString calls to decode, so the flag is shared state between the
 * two.
 */
using System;
using System.Text;
using System.Windows.Forms;
using TorsaRo;

// ========================================================================
// 
// ファイル名：CommunicationCommFunc.cs
// 機　能　名：画面間のデータの受け渡しで必要な定義を行う
// 
// ========================================================================
namespace TorsaRo
{
    /// <summary>
    /// Every member is static and the class keeps no fields of its own, so callers use it without
    /// creating an instance.
    /// </summary>
    public class CommunicationCommFunc
    {
        #region === 機能コードチェック ===
        /// <summary>
        /// ファンクションデータチェック
        /// </summary>
        public static bool FunctionCodeReverseCheck(byte Fc, byte Fd)
        {
            // Holds the nibble-swapped form of Fd, built before the comparison.
            byte ReverseFc;

            // Moves the low nibble of Fd to the high position and the high nibble to the low
            // position. For example, Fd = 0x3A gives (0x0A << 4) + (0x30 >> 4) = 0xA0 + 0x03 =
            // 0xA3, so the check passes only when Fc is 0xA3.
            ReverseFc = (byte)(((Fd & 0x0f) << 4) + ((Fd & 0xf0) >> 4));
            if (ReverseFc != Fc)
            {
                return false;
            }
            return true;
        }
        #endregion
        #region === 通信MsgBox ===
        /// <summary>
        /// 通信メッセージBox
        /// </summary>
        public enum CommMsg
        {
            /// <summary>
            /// The switch in FSTCommMsgBox has a case for 29 of these 31 values. COMM_MSG_INI and
            /// COMM_MSG_ComEnd have no case, so passing either shows no dialog and returns
            /// DialogResult.OK.
            /// </summary>
            COMM_MSG_INI,
            COMM_MSG_KillSw_Warn,
            COMM_MSG_Start_Info,
            COMM_MSG_NoPort_Err,
            COMM_MSG_IFBox_Err,
            COMM_MSG_IFBox_Err_2,
            COMM_MSG_Response_Err,
            COMM_MSG_SUMcheck_Err,
            COMM_MSG_System_Err,
            COMM_MSG_ComEnd,
            COMM_MSG_MacRegist_Err,
            COMM_MSG_MacAuthent_Err,
            COMM_MSG_SetDataNG_Warn,
            COMM_MSG_SetDataNG_Err,
            COMM_MSG_ECU_TimeOver_Err,
            COMM_MSG_PortOpen_Err,
            COMM_MSG_Read_Complete_Info,
            COMM_MSG_Write_Complete_Info,
            COMM_MSG_ECU_Shut_Warn,
            COMM_MSG_GET_Complete_Info,
            COMM_MSG_ECU_DataWrite_Err,
            COMM_MSG_UNIT_Complete_Info,
            COMM_MSG_UNIT_Authent_Err,
            COMM_MSG_UNIT_System_Err,
            COMM_MSG_UNIT_Connect_Err,
            COMM_MSG_Driver_Err,
            COMM_MSG_UNIT_Start_Info,
            COMM_MSG_MacAuthent_Err2,
            COMM_MSG_NoConnect_Err,
            COMM_MSG_CanOpen_Err,
            COMM_MSG_TabData_Err,
        }

        /// <summary>
        /// Passes "***" as the name. Only messages that replace "%s" use it, so those dialogs show
        /// "***" where a data name would go.
        /// </summary>
        public static System.Windows.Forms.DialogResult FSTCommMsgBox(CommunicationCommFunc.CommMsg msg)
        {
            return FSTCommMsgBox(msg, "***");
        }

        public static System.Windows.Forms.DialogResult FSTCommMsgBox(CommunicationCommFunc.CommMsg msg, String dataName)
        {
            string msgStr = "";
            // Every dialog uses the application's product name as its caption.
            string fstName = Application.ProductName;
            // This default is returned unchanged for any value that has no case, so callers get OK
            // even though no dialog was shown.
            System.Windows.Forms.DialogResult res = DialogResult.OK;

            switch (msg)
            {
                // === ポートオープンエラー ===
                case CommMsg.COMM_MSG_PortOpen_Err:
                    // Each case follows the same pattern: look up the localized text by StringID,
                    // then show it with MessageBox.Show. The result of Show is returned to the
                    // caller.
                    msgStr = Language.GetString(StringID.STR_MSG_COMM_PORTOPEN_ERR);
                    res = MessageBox.Show(msgStr, fstName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    break;
                // === CANオープンエラー ===
                case CommMsg.COMM_MSG_CanOpen_Err:
                    msgStr = Language.GetString(StringID.STR_MSG_CAN_OPEN_ERR);
                    res = MessageBox.Show(msgStr, fstName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                // === 通信開始確認 ===
                case CommMsg.COMM_MSG_Start_Info:
                    // IK-VIFユニット用に表示メッセージを変更	
                    if ((CommonFunc.ecuCommLine == CommonFunc.EcuCommType.K_LINE) || (CommonFunc.ecuCommLine == CommonFunc.EcuCommType.AUTO_K_LINE))
                    {
                        msgStr = Language.GetString(StringID.STR_MSG_COMM_START_INFO);
                    }
                    else
                    {
                        msgStr = Language.GetString(StringID.STR_MSG_CAN_START_INFO);
                    }
                    // This is the only case that offers Cancel, so callers of COMM_MSG_Start_Info
                    // must check for DialogResult.Cancel. COMM_MSG_UNIT_Start_Info shows OK only.
                    res = MessageBox.Show(msgStr, fstName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                    break;
                // === ポート無しエラー ===
                case CommMsg.COMM_MSG_NoPort_Err:
                    msgStr = Language.GetString(StringID.STR_MSG_COMM_NOPORT_ERR);
                    res = MessageBox.Show(msgStr, fstName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    break;
                // === 接続不可エラー ===
                case CommMsg.COMM_MSG_NoConnect_Err:
                    msgStr = Language.GetString(StringID.STR_MSG_CAN_NOT_CONNECT);
                    res = MessageBox.Show(msgStr, fstName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                // === MACアドレス認証エラー
                case CommMsg.COMM_MSG_MacAuthent_Err:
                    msgStr = Language.GetString(StringID.STR_MSG_COMM_MACAUTHENT_ERR);
                    // Replace substitutes every "%s" in the text. If dataName is null,
                    // String.Replace removes the placeholder instead of inserting text. Only five
                    // messages do this substitution: both MAC authentication errors, read
                    // complete, write complete and unit complete.
                    msgStr = msgStr.Replace("%s", dataName);
                    res = System.Windows.Forms.MessageBox.Show(msgStr, fstName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    break;
                case CommMsg.COMM_MSG_MacAuthent_Err2:
                    msgStr = Language.GetString(StringID.STR_MSG_COMM_MACAUTHENT_ERR2);
                    msgStr = msgStr.Replace("%s", dataName);
                    res = System.Windows.Forms.MessageBox.Show(msgStr, fstName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    break;
                // === ECUが認証しない ===
                case CommMsg.COMM_MSG_MacRegist_Err:
                    // This message uses a Warning icon, like the kill switch, SetDataNG_Warn and
                    // ECU shutdown messages. The other error cases use the Error icon.
                    msgStr = Language.GetString(StringID.STR_MSG_COMM_MACREGIST_ERR);
                    res = System.Windows.Forms.MessageBox.Show(msgStr, fstName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    break;
                // === レスポンスエラー ===
                case CommMsg.COMM_MSG_Response_Err:
                    msgStr = Language.GetString(StringID.STR_MSG_COMM_RESPONSE_ERR);
                    res = System.Windows.Forms.MessageBox.Show(msgStr, fstName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    break;
                // === USB接続チェック
                case CommMsg.COMM_MSG_IFBox_Err_2:
                    msgStr = Language.GetString(StringID.STR_MSG_COMM_IFBOX_ERR_2);
                    res = System.Windows.Forms.MessageBox.Show(msgStr, fstName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    break;
                // === USB認証エラー
                case CommMsg.COMM_MSG_IFBox_Err:
                    msgStr = Language.GetString(StringID.STR_MSG_COMM_IFBOX_ERR);
                    res = System.Windows.Forms.MessageBox.Show(msgStr, fstName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    break;
                // === ドライバ認証エラー
                case CommMsg.COMM_MSG_Driver_Err:
                    msgStr = Language.GetString(StringID.STR_MSG_COMM_IFBOX_DRIVER_ERR);
                    res = System.Windows.Forms.MessageBox.Show(msgStr, fstName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    break;
                // === キルスイッチエラー ===
                case CommMsg.COMM_MSG_KillSw_Warn:
                    msgStr = Language.GetString(StringID.STR_MSG_COMM_KILLSW_WARN);
                    res = System.Windows.Forms.MessageBox.Show(msgStr, fstName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    break;
                // === ECU無反応エラー ===
                case CommMsg.COMM_MSG_UNIT_System_Err:
                    msgStr = Language.GetString(StringID.STR_MSG_COMM_UNIT_SYSTEM_ERR);
                    res = System.Windows.Forms.MessageBox.Show(msgStr, fstName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    break;
                case CommMsg.COMM_MSG_System_Err:
                    msgStr = Language.GetString(StringID.STR_MSG_COMM_SYSTEM_ERR);
                    res = System.Windows.Forms.MessageBox.Show(msgStr, fstName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    break;
                // === チェックサムエラー ===
                case CommMsg.COMM_MSG_SUMcheck_Err:
                    msgStr = Language.GetString(StringID.STR_MSG_COMM_SUMCHECK_ERR);
                    res = System.Windows.Forms.MessageBox.Show(msgStr, fstName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    break;
                // === データNGエラー ===
                case CommMsg.COMM_MSG_SetDataNG_Warn:
                    msgStr = Language.GetString(StringID.STR_MSG_COMM_SETDATANG_WARN);
                    res = System.Windows.Forms.MessageBox.Show(msgStr, fstName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    break;
                case CommMsg.COMM_MSG_SetDataNG_Err:
                    msgStr = Language.GetString(StringID.STR_MSG_COMM_SETDATANG_ERR);
                    res = System.Windows.Forms.MessageBox.Show(msgStr, fstName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    break;
                // === ECU未反応エラー ===
                case CommMsg.COMM_MSG_ECU_TimeOver_Err:
                    msgStr = Language.GetString(StringID.STR_MSG_COMM_TIMEOVER_ERR);
                    res = System.Windows.Forms.MessageBox.Show(msgStr, fstName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    break;
                // === 通信終了 ===
                case CommMsg.COMM_MSG_Read_Complete_Info:
                    // For example, dataName "MAP" replaces each "%s" in the read-complete text
                    // with "MAP".
                    msgStr = Language.GetString(StringID.STR_MSG_COMM_READ_COMPLETE_INFO);
                    msgStr = msgStr.Replace("%s", dataName);
                    res = MessageBox.Show(msgStr, fstName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                case CommMsg.COMM_MSG_Write_Complete_Info:
                    msgStr = Language.GetString(StringID.STR_MSG_COMM_WRITE_COMPLETE_INFO);
                    msgStr = msgStr.Replace("%s", dataName);
                    res = MessageBox.Show(msgStr, fstName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                // === ECUシャットダウン要求 ===
                case CommMsg.COMM_MSG_ECU_Shut_Warn:
                    msgStr = Language.GetString(StringID.STR_MSG_COMM_ECU_SHUT_WARN);
                    res = System.Windows.Forms.MessageBox.Show(msgStr, fstName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    break;
                // === データ取得完了 ===
                case CommMsg.COMM_MSG_GET_Complete_Info:
                    msgStr = Language.GetString(StringID.STR_MSG_COMM_GET_COMPLETE_INFO);
                    res = System.Windows.Forms.MessageBox.Show(msgStr, fstName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    break;
                case CommMsg.COMM_MSG_ECU_DataWrite_Err:
                    msgStr = Language.GetString(StringID.STR_MSG_COMM_DATAWRITE_ERR);
                    res = System.Windows.Forms.MessageBox.Show(msgStr, fstName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    break;
                // === Unit通信終了 ===
                case CommMsg.COMM_MSG_UNIT_Complete_Info:
                    msgStr = Language.GetString(StringID.STR_MSG_COMM_UNIT_COMPLETE_INFO);
                    msgStr = msgStr.Replace("%s", dataName);
                    res = System.Windows.Forms.MessageBox.Show(msgStr, fstName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    break;
                // === Unit認証ではじかれる ===
                case CommMsg.COMM_MSG_UNIT_Authent_Err:
                    msgStr = Language.GetString(StringID.STR_MSG_COMM_UNIT_AUTHENT_ERR);
                    res = System.Windows.Forms.MessageBox.Show(msgStr, fstName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    break;
                // === Unit接続エラー ===
                case CommMsg.COMM_MSG_UNIT_Connect_Err:
                    msgStr = Language.GetString(StringID.STR_MSG_COMM_UNIT_CONNECT_ERR);
                    res = System.Windows.Forms.MessageBox.Show(msgStr, fstName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    break;
                // === Unit確認 ===
                case CommMsg.COMM_MSG_UNIT_Start_Info:
                    msgStr = Language.GetString(StringID.STR_MSG_COMM_UNIT_START_INFO);
                    res = System.Windows.Forms.MessageBox.Show(msgStr, fstName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    break;
                case CommMsg.COMM_MSG_TabData_Err:
                    msgStr = Language.GetString(StringID.STR_MSG_COMM_TAB_DATA_ERR);
                    res = System.Windows.Forms.MessageBox.Show(msgStr, fstName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    break;
            }
            // Holds the button the user pressed, or OK when no case matched.
            return res;
        }
        #endregion
        #region === 配列比較変換 ===
        /// <summary>
        /// 配列を比較する関数
        /// </summary>
        /// <param name="srcArray">比較元配列</param>
        /// <param name="srcIndex">比較元Index</param>
        /// <param name="dscArray">比較先配列</param>
        /// <param name="dscIndex">比較先Index</param>
        /// <param name="Length">比較長さ</param>
        /// <returns>true:OK false:NG</returns>
        public static bool CompareArray(byte[] srcArray, int srcIndex, byte[] dscArray, int dscIndex, int Length)
        {
            // A null array or an index past either end throws inside the loop. The catch turns
            // that into false, so false means either a mismatch or an invalid range.
            try
            {
                // When Length is zero or negative the loop body never runs, so the method returns
                // true without reading either array.
                for (short i = 0; i < Length; i++)
                {
                    // Stops at the first differing byte. For example, comparing {1,2,3} with
                    // {1,9,3} for length 3 returns false at i = 1.
                    if (srcArray[srcIndex + i] != dscArray[dscIndex + i])
                    {
                        return false;
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 配列を比較する関数
        /// </summary>
        /// <param name="srcArray">比較元配列</param>
        /// <param name="dscArray">比較先配列</param>
        /// <param name="Length">比較長さ</param>
        /// <returns>true:OK false:NG</returns>
        public static bool CompareArray(byte[] srcArray, byte[] dscArray, int Length)
        {
            // Compares the first Length elements of both arrays from index 0. The same rules apply
            // for empty, null or short arrays.
            return (CompareArray(srcArray, 0, dscArray, 0, Length));
        }

        /// <summary>
        /// 現配列から先配列へコピーする関数
        /// </summary>
        /// <param name="srcArray">Copy元配列</param>
        /// <param name="srcIndex">Copy元のIndex</param>
        /// <param name="dscArray">Copy先配列</param>
        /// <param name="dscIndex">Copy先のIndex</param>
        /// <param name="Length">Copy長さ</param>
        public static void CopyArray(byte[] srcArray, int srcIndex, sbyte[] dscArray, int dscIndex, int Length)
        {
            // An exception is swallowed with no signal to the caller. Elements written before the
            // failure stay in dscArray, so a bad range can leave a partial copy.
            try
            {
                int i = srcIndex;
                int j = dscIndex;

                while (i < srcIndex + Length)
                {
                    // The cast keeps the bit pattern, so byte 0xFF becomes sbyte -1 and 0x80
                    // becomes -128.
                    dscArray[j] = (sbyte)srcArray[i];
                    i++; j++;
                }
            }
            catch (Exception)
            {
            }
        }

        public static bool CopyArray(UInt16[] srcArray, int srcIndex, UInt16[] dscArray, int dscIndex, int length)
        {
            // Returns false for null arrays instead of throwing, and writes nothing.
            if ((srcArray == null) || (dscArray == null))
            {
                return false;
            }

            // Checks the last index on both sides before any write, so a range that passes is
            // copied in full and one that fails leaves dscArray untouched. For example, dscIndex
            // 2, length 3 and a 5-element destination gives last index 4 < 5, which passes.
            if (((dscIndex + length - 1) >= dscArray.Length) || ((srcIndex + length - 1) >= srcArray.Length))
            {
                return false;
            }

            for (int i = 0; i < length; i++)
            {
                dscArray[i + dscIndex] = srcArray[i + srcIndex];
            }

            return true;
        }

        public static bool CopyArray(byte[] srcArray, int srcIndex, UInt16[] dscArray, int dscIndex, int length)
        {
            try
            {
                // This overload packs bytes into 16-bit values and reads two source bytes for each
                // destination element, so it consumes 2 × length bytes starting at srcIndex.
                if ((srcArray == null) || (dscArray == null))
                {
                    return false;
                }

                int src_idx = srcIndex;
                for (int i = 0; i < length; i++)
                {
                    // Bounds are checked per element, not up front. Elements converted before a
                    // failing check remain written when false is returned.
                    if (((i + dscIndex) >= dscArray.Length) || ((src_idx + 1) >= srcArray.Length))
                    {
                        return false;
                    }

                    // The byte at src_idx is the low byte and the next byte is the high byte. For
                    // example, 0x34, 0x12 becomes 0x1234.
                    dscArray[i + dscIndex] = CommunicationCommFunc.ConvertToUInt16(srcArray[src_idx], srcArray[src_idx + 1]);
                    src_idx += 2;
                }
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }

        public static bool CopyArray(UInt16[] srcArray, int srcIndex, byte[] dscArray, int dscIndex, int length)
        {
            try
            {
                if ((srcArray == null) || (dscArray == null))
                {
                    return false;
                }

                // This is the reverse of the byte-to-UInt16 overload: each source element is
                // written as two destination bytes, 2 × length in all, starting at dscIndex.
                int dst_idx = dscIndex;
                for (int i = 0; i < length; i++)
                {
                    // Checks are made per element, so a failure partway through leaves the earlier
                    // bytes already written.
                    if (((dst_idx + 1) >= dscArray.Length) || ((srcIndex + i) >= srcArray.Length))
                    {
                        return false;
                    }

                    // Writes the low byte first, then the high byte. For example, 0x1234 becomes
                    // 0x34 at dst_idx and 0x12 at dst_idx + 1.
                    dscArray[dst_idx] = (byte)(srcArray[srcIndex + i] & 0xff);
                    dscArray[dst_idx + 1] = (byte)(srcArray[srcIndex + i] >> 8);
                    dst_idx += 2;
                }
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 現配列から先配列へコピーする関数
        /// </summary>
        /// <param name="srcArray">Copy元配列</param>
        /// <param name="srcIndex">Copy元のIndex</param>
        /// <param name="dscArray">Copy先配列</param>
        /// <param name="dscIndex">Copy先のIndex</param>
        /// <param name="Length">Copy長さ</param>
        public static void CopyArray(sbyte[] srcArray, int srcIndex, byte[] dscArray, int dscIndex, int Length)
        {
            try
            {
                int i = srcIndex;
                int j = dscIndex;

                while (i < srcIndex + Length)
                {
                    // The cast keeps the bit pattern, so sbyte -1 becomes 0xFF and -128 becomes
                    // 0x80.
                    dscArray[j] = (byte)srcArray[i];
                    i++; j++;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// sbyte型配列をbyte型配列にコピーする関数
        /// </summary>
        /// <param name="srcArray">Copy元配列</param>
        /// <param name="dscArray">Copy先配列</param>
        /// <param name="Length">Copy長さ</param>
        public static void CopyArray(sbyte[] srcArray, byte[] dscArray, int Length)
        {
            // Copies the first Length elements from index 0 of both arrays. Failures are silent,
            // as in the indexed overload.
            CopyArray(srcArray, 0, dscArray, 0, Length);
        }

        public static bool CopyArray(UInt16[] srcArray, UInt16[] dscArray, int length)
        {
            // Delegates to the checked UInt16 overload with both indexes at 0. It returns false
            // for null arrays or when length exceeds either array.
            return CopyArray(srcArray, 0, dscArray, 0, length);
        }

        /// <summary>
        /// byte型配列をsbyte型配列にコピーする関数
        /// </summary>
        /// <param name="srcArray">Copy元配列</param>
        /// <param name="dscArray">Copy先配列</param>
        /// <param name="Length">Copy長さ</param>
        public static void CopyArray(byte[] srcArray, sbyte[] dscArray, int Length)
        {
            // Copies from index 0 of both arrays with the bit-preserving byte-to-sbyte cast.
            // Exceptions are swallowed by the called overload.
            CopyArray(srcArray, 0, dscArray, 0, Length);
        }

        /// <summary>
        /// byte型配列をbyte型配列にコピーする関数
        /// </summary>
        /// <param name="srcArray">Copy元配列</param>
        /// <param name="dscArray">Copy先配列</param>
        /// <param name="Length">Copy長さ</param>
        public static void CopyArray(byte[] srcArray, byte[] dscArray, int Length)
        {
            try
            {
                // Array.Copy starts at index 0 of both arrays. Any exception, such as null arrays
                // or a Length that is too long or negative, is swallowed and the caller gets no
                // indication.
                Array.Copy(srcArray, dscArray, Length);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// byte型配列をbyte型配列にIndex付きでコピーする関数
        /// </summary>
        /// <param name="srcArray">Copy元配列</param>
        /// <param name="srcIndex">Copy元Index位置</param>
        /// <param name="dscArray">Copy先配列</param>
        /// <param name="dscIndex">Copy先Index位置</param>
        /// <param name="Length">Copy長さ</param>
        public static void CopyArray(byte[] srcArray, int srcIndex, byte[] dscArray, int dscIndex, int Length)
        {
            try
            {
                // Array.Copy handles the range. Errors are swallowed, so callers that need to know
                // whether the copy happened must check the bounds themselves.
                Array.Copy(srcArray, srcIndex, dscArray, dscIndex, Length);
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #region === 符号付整数 ⇔ 無現整数 型変換 ===
        /// <summary>
        /// バイナリデータから符号付き整数のLsb(単位)への変換関数
        /// </summary>
        /// <param name="data">データ配列</param>
        /// <param name="index">配列のINDEX</param>
        /// <returns>符号付き整数のLsb</returns>
        public static float ConvertToLsb(byte[] data, int index)
        {
            // Reads four bytes starting at index as a single-precision float, in the machine's
            // byte order as BitConverter does. It throws if fewer than four bytes remain from
            // index.
            return System.BitConverter.ToSingle(data, index);
        }

        /// <summary>
        /// バイナリデータから符号付き整数のオフセットへの変換関数
        /// </summary>
        /// <param name="Offset1">オフセット下位バイト</param>
        /// <param name="Offset2">オフセット上位バイト</param>
        /// <returns>符号付き整数のオフセット</returns>
        public static Int16 ConvertToOffset(byte Offset1, byte Offset2)
        {
            // Offset1 is the first array byte, so on a little-endian machine it is the low byte.
            // For example, 0xFF, 0xFF gives -1 and 0x00, 0x80 gives -32768.
            return (Int16)(System.BitConverter.ToInt16(new byte[] { Offset1, Offset2 }, 0));
        }

        /// <summary>
        /// バイナリデータから符号なし整数への変換関数
        /// </summary>
        /// <param name="Offset1">下位バイト</param>
        /// <param name="Offset2">上位バイト</param>
        /// <returns>符号無し整数</returns>
        public static UInt16 ConvertToUInt16(byte Offset1, byte Offset2)
        {
            // Offset1 is the first array byte, so on a little-endian machine 0x34, 0x12 gives
            // 0x1234.
            return System.BitConverter.ToUInt16(new byte[] { Offset1, Offset2 }, 0);
        }

        /// <summary>
        /// データの反転処理
        /// </summary>
        public static sbyte ReversalData(sbyte data)
        {
            // The value is widened to int before negating so that -(-128) = 128 can be
            // represented. It is then clamped back into the sbyte range.
            int value = (int)data;
            value *= -1;
            // Only an input of -128 reaches 128 after negation, so it comes back as 127. Any other
            // input is simply negated, for example 5 becomes -5 and -127 becomes 127.
            if (value > 127)
            {
                value = 127;
            }
            if (value < -128)
            {
                value = -128;
            }
            return (sbyte)value;
        }
        #endregion
        #region === 配列変換 ===
        /// <summary>
        /// UnicodeかどうかのCheck
        /// </summary>
        public static void CheckReverse(byte[] buf, int Offset)
        {
            byte[] tmp = new byte[2];
            // The flag is reset before reading, so a failed read leaves it false rather than
            // keeping the previous call's value.
            EncodingConvert.m_bReverse = false;
            try
            {
                // Copies two bytes at Offset. This CopyArray overload swallows range errors, so an
                // Offset near the end leaves tmp all zero and the flag false.
                CopyArray(buf, Offset, tmp, 0, tmp.Length);
                // Only the second byte decides the result. For example, bytes 0x41, 0x00 leave the
                // flag false and 0x00, 0x41 set it true. Offset is not advanced here.
                if (tmp[1] != 0)
                {
                    EncodingConvert.m_bReverse = true;
                }
            }
            catch (Exception)
            {
            }
        }

        public static String ConvertToString(byte[] buf, int nameLen, ref int Offset)
        {
            // Accepts only 1 to 25 characters. Any other nameLen returns an empty string without
            // moving Offset.
            if ((nameLen <= 0) || (nameLen > 25))
            {
                return ("");
            }

            // Each character takes two bytes, so nameLen 10 reads 20 bytes and the largest allowed
            // read is 50 bytes.
            byte[] tmp = new byte[nameLen * 2];
            string Retstr = "";
            try
            {

                // A range error is swallowed by CopyArray, leaving tmp all zero. Decoding still
                // runs on those zeros.
                CopyArray(buf, Offset, tmp, 0, tmp.Length);
                // Offset advances by the full byte count even if the copy failed. This happens
                // before decoding, so it advances even when EncodingConvert.ConvertToString
                // throws. The byte cast is lossless because tmp.Length is at most 50.
                Offset += (byte)tmp.Length;
                Retstr = EncodingConvert.ConvertToString(tmp);
            }
            catch (Exception)
            {
            }

            // NUL characters in the decoded name become spaces, so zero padding in a fixed-length
            // field shows up as spaces instead of being cut off.
            return (Retstr.Replace("\0", " "));
        }
        #endregion
        #region === 送受信Case構造体 ===
        /// <summary>
        /// ROMRead is fixed at 0, so E2PRead is 1 and E2PWrite is 2. Inserting a member before the
        /// end would renumber the ones after it.
        /// </summary>
        public enum TransmissionStateCase
        {
            ROMRead = 0,
            E2PRead,
            E2PWrite,
        }
        #endregion
    }
}
