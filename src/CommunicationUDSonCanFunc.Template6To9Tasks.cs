/*
 * Decodes data-management responses for tabs 6 to 9 and for common template 1 from
 * m_ReceptionBuf.funcData, and builds write requests for tabs 6 to 9 in
 * m_TransmissionBuf.funcData, with every payload starting at index 5. Text arrives in steps: a
 * ManageInf task keeps each text's byte length as a string of that many spaces, an Enable check
 * sums those lengths to tell whether any text is expected, and the matching name task reads the
 * lengths back and decodes the text found from index 5 of the response then in the buffer. Get
 * tasks fill the m_Base copy and Read tasks the m_User copy from the same layout. Write tasks
 * serialise the m_User copy.
 */
using System;


namespace TorsaRo
{
    public partial class CommunicationUDSonCanFunc : CommunicationCommFunc
    {

        /******************************************************************************
		 *  データマネージ画面タブ６用処理
		 ******************************************************************************/

        /****************************************************************************************
         * [ 機能 ] 選択項目情報取得処理.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 機能説明 ]
         *  選択項目情報を取得し、それぞれ対応する配列のインデックス０からセットする.
         *  取得情報はFST_Data構造体の以下のメンバにセットされる.
         *      Info.Tp6.TabName_J
         *      Info.Tp6.TabName_E
         *      Info.Tp6.SelName_J
         *      Info.Tp6.SelName_E
         *      Info.Tp6.SelOpt1_J
         *      Info.Tp6.SelOpt1_E
         *      Info.Tp6.SelOpt2_J
         *      Info.Tp6.SelOpt2_E
         **************************************************************************************/
        private void GetTp6ManageInfTask(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // Each byte from index 5 is one text length, taken in the order of the assignments
            // below, so indices 5 to 12 are read. new string(' ', n) keeps only the count: a byte
            // of 3 gives three spaces and a byte of 0 an empty string. GetTp6DataNameEnable and
            // GetTp6OptionBtnEnable read these lengths, and GetTp6DataNameTask and
            // GetTp6OptionBtnTask replace the placeholders with decoded text, so this method has
            // to run before all four.
            int recOffset = 5;  // プロトコルのオフセット.

            // 情報取得とセット.
            {
                // 選択項目名称情報（日本語） のキャラクター数.
                data.m_Info.m_Tp6.m_strTabName_J = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 選択項目名称情報（英語） のキャラクター数.
                data.m_Info.m_Tp6.m_strTabName_E = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 選択項目詳細名称情報（日本語） のキャラクター数.
                data.m_Info.m_Tp6.m_strSelName_J = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 選択項目詳細名称情報（英語） のキャラクター数.
                data.m_Info.m_Tp6.m_strSelName_E = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 選択内容①テキスト（日本語） のキャラクター数.
                data.m_Info.m_Tp6.m_strSelOpt1_J = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 選択内容①テキスト（英語） のキャラクター数.
                data.m_Info.m_Tp6.m_strSelOpt1_E = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 選択内容②テキスト（日本語） のキャラクター数.
                data.m_Info.m_Tp6.m_strSelOpt2_J = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 選択内容②テキスト（英語） のキャラクター数.
                data.m_Info.m_Tp6.m_strSelOpt2_E = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
            }
        }


        /****************************************************************************************
         * [ 機能 ] 選択項目テキスト有効判定処理.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 返値 ] 有効判定状態
         * [ 機能説明 ]
         *  すべてのテキスト量が０かを判定する.
         **************************************************************************************/
        private Boolean GetTp6DataNameEnable(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // Checks only the tab name and selection name lengths placed by GetTp6ManageInfTask.
            // The two option texts have their own check in GetTp6OptionBtnEnable.
            int maxLength_J = data.m_Info.m_Tp6.m_strTabName_J.Length;
            int maxLength_E = data.m_Info.m_Tp6.m_strTabName_E.Length;
            int maxLength_2J = data.m_Info.m_Tp6.m_strSelName_J.Length;
            int maxLength_2E = data.m_Info.m_Tp6.m_strSelName_E.Length;

            // When set by GetTp6ManageInfTask, each length came from one byte, so the sum lies
            // between 0 and 1020 and is 0 only when all four are 0. For example, lengths 0, 0, 2
            // and 0 give 2, so the result is true.
            if ((maxLength_J + maxLength_E + maxLength_2J + maxLength_2E) <= (int)0)
            {
                // No name text is expected, so the caller can skip GetTp6DataNameTask.
                return (false);
            }

            return (true);
        }

        /****************************************************************************************
         * [ 機能 ] 選択項目情報取得処理.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 機能説明 ]
         *  選択項目情報を取得し、それぞれ対応する配列のインデックス０からセットする.
         *  取得情報はFST_Data構造体の以下のメンバにセットされる.
         *      Info.Tp6.TabName_J
         *      Info.Tp6.TabName_E
         *      Info.Tp6.SelName_J
         *      Info.Tp6.SelName_E
         **************************************************************************************/
        private void GetTp6DataNameTask(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // The lengths must be captured before the assignments below replace the placeholder
            // strings. After replacement a field holds decoded text, and its Length no longer
            // comes from the received length byte.
            int dataLen1_J = data.m_Info.m_Tp6.m_strTabName_J.Length;
            int dataLen1_E = data.m_Info.m_Tp6.m_strTabName_E.Length;
            int dataLen2_J = data.m_Info.m_Tp6.m_strSelName_J.Length;
            int dataLen2_E = data.m_Info.m_Tp6.m_strSelName_E.Length;

            // The texts lie back to back from index 5 in the order J tab name, E tab name, J
            // selection name, E selection name. idx is passed by reference so each call starts
            // where the previous ConvertToString call left it. With lengths 3, 4, 0 and 2, and idx
            // moving on by each length, the texts occupy 5..7, 8..11, nothing, and 12..13.
            int idx = 5;

            // Buff[5]からテキスト量分が切り出し.
            {
                // 選択項目名称情報（日本語） のキャラクター数.
                data.m_Info.m_Tp6.m_strTabName_J = ConvertToString(m_ReceptionBuf.funcData, dataLen1_J, ref idx);
                // 選択項目名称情報（英語） のキャラクター数.
                data.m_Info.m_Tp6.m_strTabName_E = ConvertToString(m_ReceptionBuf.funcData, dataLen1_E, ref idx);
                // 選択項目詳細名称情報（日本語） のキャラクター数.
                data.m_Info.m_Tp6.m_strSelName_J = ConvertToString(m_ReceptionBuf.funcData, dataLen2_J, ref idx);
                // 選択項目詳細名称情報（英語） のキャラクター数.
                data.m_Info.m_Tp6.m_strSelName_E = ConvertToString(m_ReceptionBuf.funcData, dataLen2_E, ref idx);
            }
        }


        /****************************************************************************************
         * [ 機能 ] 「選択内容セット」テキスト有効判定処理.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 返値 ] 有効判定状態
         * [ 機能説明 ]
         *  すべてのテキスト量が０かを判定する.
         **************************************************************************************/
        private Boolean GetTp6OptionBtnEnable(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // Same rule as GetTp6DataNameEnable, applied to the texts of option 1 and option 2 in
            // both languages. GetTp6OptionBtnTask reads the same four lengths, so they must still
            // be the placeholders at that point.
            int maxLength_1J = data.m_Info.m_Tp6.m_strSelOpt1_J.Length;
            int maxLength_1E = data.m_Info.m_Tp6.m_strSelOpt1_E.Length;
            int maxLength_2J = data.m_Info.m_Tp6.m_strSelOpt2_J.Length;
            int maxLength_2E = data.m_Info.m_Tp6.m_strSelOpt2_E.Length;

            // False only when all four option text lengths are 0. Any single non-zero length makes
            // the option texts expected.
            if ((maxLength_1J + maxLength_1E + maxLength_2J + maxLength_2E) <= (int)0)
            {
                return (false);
            }

            return (true);
        }

        /****************************************************************************************
         * [ 機能 ] 「選択内容セット」情報取得処理.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 機能説明 ]
         *  選択内容情報を取得し、それぞれ対応する配列のインデックス０からセットする.
         *  取得情報はFST_Data構造体の以下のメンバにセットされる.
         *      Info.Tp6.SelOpt1_J
         *      Info.Tp6.SelOpt1_E
         *      Info.Tp6.SelOpt2_J
         *      Info.Tp6.SelOpt2_E
         **************************************************************************************/
        private void GetTp6OptionBtnTask(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // Lengths of the two option texts in both languages, taken before the placeholders are
            // overwritten below.
            int dataLen1_J = data.m_Info.m_Tp6.m_strSelOpt1_J.Length;
            int dataLen1_E = data.m_Info.m_Tp6.m_strSelOpt1_E.Length;
            int dataLen2_J = data.m_Info.m_Tp6.m_strSelOpt2_J.Length;
            int dataLen2_E = data.m_Info.m_Tp6.m_strSelOpt2_E.Length;

            // Option texts are decoded from index 5 of the buffer, not after the names handled by
            // GetTp6DataNameTask. The order is option 1 J, option 1 E, option 2 J, option 2 E.
            int idx = 5;

            // Buff[5]からテキスト量分が切り出し.
            {
                // 選択内容①テキスト（日本語） のキャラクター数.
                data.m_Info.m_Tp6.m_strSelOpt1_J = ConvertToString(m_ReceptionBuf.funcData, dataLen1_J, ref idx);
                // 選択内容①テキスト（英語） のキャラクター数.
                data.m_Info.m_Tp6.m_strSelOpt1_E = ConvertToString(m_ReceptionBuf.funcData, dataLen1_E, ref idx);
                // 選択内容②テキスト（日本語） のキャラクター数.
                data.m_Info.m_Tp6.m_strSelOpt2_J = ConvertToString(m_ReceptionBuf.funcData, dataLen2_J, ref idx);
                // 選択内容②テキスト（英語） のキャラクター数.
                data.m_Info.m_Tp6.m_strSelOpt2_E = ConvertToString(m_ReceptionBuf.funcData, dataLen2_E, ref idx);
            }
        }

        /****************************************************************************************
         * [ 機能 ] データマネージ選択項目データを受信するタスク。
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 機能説明 ]
         *  正常終了時は、FST_Data構造体の以下のメンバにセットされる.
         *      Base.Tp6.nSelData
         **************************************************************************************/
        private void GetTp6DataTask(
            FST_Data data	// 情報保持バッファ.
           )
        {
            // 選択項目連動データ
            data.m_Base.m_Tp6.m_nSelData = m_ReceptionBuf.funcData[5];
        }


        /****************************************************************************************
         * [ 機能 ] データマネージ項目データを受信するタスク.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 機能説明 ]
         *  正常終了時は、FST_Data構造体の以下のメンバにセットされる.
         *      User.Tp6.nSelData
         **************************************************************************************/
        private void ReadTp6DataTask(
            FST_Data data   // 情報保持バッファ.
            )
        {
            // 選択項目連動データ
            data.m_User.m_Tp6.m_nSelData = m_ReceptionBuf.funcData[5];
        }
        
        /****************************************************************************************
         * [ 機能 ] データマネージ選択項目データを送受信するメッセージの作成.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 返値 ] 処理実行結果
         * [ 機能説明 ]
         *  FST_Data構造体の以下のメンバに書き込まれているデータを使用する.
         *      User.Tp6.nSelData
         **************************************************************************************/
        private Boolean WriteTp6DataInit(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // Builds the tab 6 write request. Bytes 0 and 1 are zeroed, bytes 2 and 3 are skipped,
            // byte 4 carries the item count, and the payload follows from byte 5, the same offset
            // the receive tasks read from.
            int index = 0;

            // 送信バッファ初期化.
            m_TransmissionBuf.funcData[index++]  = 0x00;
            m_TransmissionBuf.funcData[index++] = 0x00;
            // index goes from 2 to 4 without writing, so bytes 2 and 3 keep whatever the buffer
            // already holds.
            index += 2;

            // MtoCDataLengthの設定
            Byte ItemNum = 1;
            // The count is 1 because the payload is the single selection byte from
            // m_User.m_Tp6.m_nSelData.
            m_TransmissionBuf.funcData[index++] = ItemNum;
            // dataLength receives the item count, not the number of bytes written. Here it is 1
            // while six bytes, indices 0 to 5, are filled.
            m_TransmissionBuf.dataLength = ItemNum;

            // 画面6
            m_TransmissionBuf.funcData[index++] = data.m_User.m_Tp6.m_nSelData;
            // No step here can fail, so every call returns true.
            return true;
        }

        #region "Stage manage tab 4 and Tab 5"

        /*************************************************************************
		 *  データマネージ画面タブ７用処理
		 *************************************************************************/

        /****************************************************************************************
         * [ 機能 ] 設定項目情報取得処理.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 機能説明 ]
         *  設定項目情報を取得し、それぞれ対応する配列のインデックス０からセットする.
         *  取得情報はFST_Data構造体の以下のメンバにセットされる.
         *      Info.Tp7.nLowerLimit
         *      Info.Tp7.nPointNum
         *      Info.Tp7.TabName_J
         *      Info.Tp7.TabName_E
         *      Info.Tp7.ItemName_J
         *      Info.Tp7.ItemName_E
         **************************************************************************************/
        private void GetTp7ManageInfTask(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // Indices 5 and 6 are the lower limit and point count, stored as plain numbers.
            // Indices 7 to 10 are the four text lengths, kept as space placeholders for
            // GetTp7DataNameEnable and GetTp7DataNameTask. The order follows the response layout,
            // so moving one line would shift every later field by one byte.
            int recOffset = 5;  // プロトコルのオフセット.

            // 情報取得とセット.
            {
                // 表示数制限値.
                data.m_Info.m_Tp7.m_nLowerLimit = m_ReceptionBuf.funcData[recOffset++];
                // 表示可能数.
                data.m_Info.m_Tp7.m_nPointNum = m_ReceptionBuf.funcData[recOffset++];
                // 設定項目名称情報（日本語）のキャラクター数.
                data.m_Info.m_Tp7.m_strTabName_J = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 設定項目名称情報（英語）のキャラクター数.
                data.m_Info.m_Tp7.m_strTabName_E = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 設定項目詳細名称情報（日本語）のキャラクター数.
                data.m_Info.m_Tp7.m_strItemName_J = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 設定項目詳細名称情報（英語）のキャラクター数.
                data.m_Info.m_Tp7.m_strItemName_E = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
            }
        }

        /****************************************************************************************
         * [ 機能 ] 設定項目テキスト有効判定処理.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 返値 ] 有効判定状態
         * [ 機能説明 ]
         *  すべてのテキスト量が０かを判定する.
         **************************************************************************************/
        private Boolean GetTp7DataNameEnable(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // Checks the tab and item name lengths, in both languages, that GetTp7ManageInfTask
            // stored.
            int maxLength_J = data.m_Info.m_Tp7.m_strTabName_J.Length;
            int maxLength_E = data.m_Info.m_Tp7.m_strTabName_E.Length;
            int maxLength_2J = data.m_Info.m_Tp7.m_strItemName_J.Length;
            int maxLength_2E = data.m_Info.m_Tp7.m_strItemName_E.Length;

            // False only when all four lengths are 0. Lengths such as 0, 5, 0 and 0 give a sum of
            // 5 and a true result.
            if ((maxLength_J + maxLength_E + maxLength_2J + maxLength_2E) <= (int)0)
            {
                return (false);
            }

            return (true);
        }

        /****************************************************************************************
         * [ 機能 ] 設定項目情報取得処理.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 機能説明 ]
         *  設定項目情報を取得し、それぞれ対応する配列のインデックス０からセットする.
         *  取得情報はFST_Data構造体の以下のメンバにセットされる.
         *      Info.Tp7.TabName_J
         *      Info.Tp7.TabName_E
         *      Info.Tp7.ItemName_J
         *      Info.Tp7.ItemName_E
         **************************************************************************************/
        private void GetTp7DataNameTask(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // The four lengths are read here, before the assignments below replace the
            // placeholders with text.
            int dataLen1_J = data.m_Info.m_Tp7.m_strTabName_J.Length;
            int dataLen1_E = data.m_Info.m_Tp7.m_strTabName_E.Length;
            int dataLen2_J = data.m_Info.m_Tp7.m_strItemName_J.Length;
            int dataLen2_E = data.m_Info.m_Tp7.m_strItemName_E.Length;

            // Decoding starts at index 5 regardless of the two limit bytes read in
            // GetTp7ManageInfTask, so the buffer must hold the name response by then. The texts
            // are taken as J tab, E tab, J item, E item, each continuing from the idx the previous
            // call left.
            int idx = 5;

            // Buff[5]からテキスト量分が切り出し.
            {
                // 設定項目名称情報（日本語）のキャラクター数.
                data.m_Info.m_Tp7.m_strTabName_J = ConvertToString(m_ReceptionBuf.funcData, dataLen1_J, ref idx);
                // 設定項目名称情報（英語）のキャラクター数.
                data.m_Info.m_Tp7.m_strTabName_E = ConvertToString(m_ReceptionBuf.funcData, dataLen1_E, ref idx);
                // 設定項目詳細名称情報（日本語）のキャラクター数.
                data.m_Info.m_Tp7.m_strItemName_J = ConvertToString(m_ReceptionBuf.funcData, dataLen2_J, ref idx);
                // 設定項目詳細名称情報（英語）のキャラクター数.
                data.m_Info.m_Tp7.m_strItemName_E = ConvertToString(m_ReceptionBuf.funcData, dataLen2_E, ref idx);
            }
        }


        /****************************************************************************************
         * [ 機能 ] データマネージ設定項目データを受信するタスク。
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 機能説明 ]
         *  正常終了時は、FST_Data構造体の以下のメンバにセットされる.
         *      Base.Tp7.nItemData
         **************************************************************************************/
        private void GetTp7DataTask(
            FST_Data data	// 情報保持バッファ.
           )
        {
            // The first payload byte is the baseline item value. ReadTp7DataTask reads the same
            // byte into the m_User copy instead.
            data.m_Base.m_Tp7.m_nItemData = m_ReceptionBuf.funcData[5];
        }


        /****************************************************************************************
         * [ 機能 ] データマネージ設定項目データを受信するタスク.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 機能説明 ]
         *  正常終了時は、FST_Data構造体の以下のメンバにセットされる.
         *      User.Tp7.nItemData
         **************************************************************************************/
        private void ReadTp7DataTask(
            FST_Data data   // 情報保持バッファ.
            )
        {
            // Same byte as GetTp7DataTask, stored in the user copy that WriteTp7TabInit later
            // sends.
            data.m_User.m_Tp7.m_nItemData = m_ReceptionBuf.funcData[5];
        }


        /****************************************************************************************
         * [ 機能 ] データマネージ設定項目データを送受信するメッセージの作成.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 返値 ] 処理実行結果
         * [ 機能説明 ]
         *  FST_Data構造体の以下のメンバに書き込まれているデータを使用する.
         *      User.Tp7.nItemData
         **************************************************************************************/
        private Boolean WriteTp7TabInit(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // Same frame layout as WriteTp6DataInit: bytes 0 and 1 zeroed, bytes 2 and 3 left as
            // they are, count at byte 4, item value at byte 5.
            int index = 0;

            // 送信バッファ初期化.
            m_TransmissionBuf.funcData[index++] = 0x00;
            m_TransmissionBuf.funcData[index++] = 0x00;
            index += 2;

            // MtoCDataLengthの設定
            Byte ItemNum = 1;
            m_TransmissionBuf.funcData[index++] = ItemNum;
            // dataLength is the item count, 1, while indices 0 to 5 are filled.
            m_TransmissionBuf.dataLength = ItemNum;

            // 画面7
            m_TransmissionBuf.funcData[index++] = data.m_User.m_Tp7.m_nItemData;
            // Every call returns true; nothing in this builder checks its input.
            return true;
        }


        /*************************************************************************
		 *  データマネージ画面タブ８用処理
		 *************************************************************************/

        /****************************************************************************************
         * [ 機能 ] ２軸データ情報取得処理.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 機能説明 ]
         *  ２軸データ情報を取得し、それぞれ対応する配列のインデックス０からセットする.
         *  取得情報はFST_Data構造体の以下のメンバにセットされる.
         *      Info.Tp8.nNeDivNum
         *      Info.Tp8.nSettingLimit
         *      Info.Tp8.nNeMin
         *      Info.Tp8.nNeMax
         *      Info.Tp8.TabName_J
         *      Info.Tp8.TabName_E
         *      Info.Tp8.TableName_J
         *      Info.Tp8.TableName_E
         *      Info.Tp8.Idx1Name_J
         *      Info.Tp8.Idx1Name_E
         *      Info.Tp8.Idx2Name_J
         *      Info.Tp8.Idx2Name_E
         **************************************************************************************/
        private void GetTp8ManageInfTask(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // Indices 5 to 8 hold the division count, setting limit and the X-axis lower and upper
            // range. Indices 9 to 16 are eight text lengths: the first four are used by
            // GetTp8TabName1Enable and GetTp8TabName1Task, the last four by GetTp8TabName2Enable
            // and GetTp8TabName2Task. m_nNeDivNum set here bounds the loops in
            // GetTp8TabManageInfTask, GetTp8TabTask, ReadTp8TabTask and WriteTp8TabInit, so this
            // must run before them.
            int recOffset = 5;  // プロトコルのオフセット.

            // 情報取得とセット.
            {
                // テーブル数.
                data.m_Info.m_Tp8.m_nNeDivNum = m_ReceptionBuf.funcData[recOffset++];
                // 表示可能数.
                data.m_Info.m_Tp8.m_nSettingLimit = m_ReceptionBuf.funcData[recOffset++];
                // 軸Xの範囲下限値.
                data.m_Info.m_Tp8.m_nNeMin = m_ReceptionBuf.funcData[recOffset++];
                // 軸Xの範囲上限値.
                data.m_Info.m_Tp8.m_nNeMax = m_ReceptionBuf.funcData[recOffset++];
                // タブ名称情報（日本語）のキャラクター数.
                data.m_Info.m_Tp8.m_strTabName_J = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // タブ名称情報（英語）のキャラクター数.
                data.m_Info.m_Tp8.m_strTabName_E = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 切り換え項目情報（日本語）のキャラクター数.
                data.m_Info.m_Tp8.m_strTableName_J = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 切り換え項目情報（英語）のキャラクター数.
                data.m_Info.m_Tp8.m_strTableName_E = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 軸Y値情報（日本語）のキャラクター数.
                data.m_Info.m_Tp8.m_strIdx1Name_J = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 軸Y値情報（英語）のキャラクター数.
                data.m_Info.m_Tp8.m_strIdx1Name_E = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 軸Y値情報（日本語）のキャラクター数.
                data.m_Info.m_Tp8.m_strIdx2Name_J = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 軸Y値情報（英語）のキャラクター数.
                data.m_Info.m_Tp8.m_strIdx2Name_E = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
            }
        }

        /****************************************************************************************
         * [ 機能 ] タブ名称（切り換え項目）テキスト有効判定処理.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 返値 ] 有効判定状態
         * [ 機能説明 ]
         *  すべてのテキスト量が０かを判定する.
         **************************************************************************************/
        private Boolean GetTp8TabName1Enable(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // Tests the tab name and table name lengths in both languages; the Idx name lengths
            // are tested by GetTp8TabName2Enable.
            int maxLength_J = data.m_Info.m_Tp8.m_strTabName_J.Length;
            int maxLength_E = data.m_Info.m_Tp8.m_strTabName_E.Length;
            int maxLength_2J = data.m_Info.m_Tp8.m_strTableName_J.Length;
            int maxLength_2E = data.m_Info.m_Tp8.m_strTableName_E.Length;

            // Each length is at most 255 when set from a byte, so the sum cannot overflow and is 0
            // only when all four are 0.
            if ((maxLength_J + maxLength_E + maxLength_2J + maxLength_2E) <= (int)0)
            {
                return (false);
            }

            return (true);
        }

        /****************************************************************************************
         * [ 機能 ] タブ名称（切り換え項目）情報取得処理.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 機能説明 ]
         *  タブ名称（切り換え項目）情報を取得し、それぞれ  
         *   対応する配列のインデックス０からセットする.
         *  取得情報はFST_Data構造体の以下のメンバにセットされる.
         *      Info.Tp8.TabName_J
         *      Info.Tp8.TabName_E
         *      Info.Tp8.TableName_J
         *      Info.Tp8.TableName_E
         **************************************************************************************/
        private void GetTp8TabName1Task(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // The lengths are captured before the placeholders are overwritten by decoded text.
            int dataLen1_J = data.m_Info.m_Tp8.m_strTabName_J.Length;
            int dataLen1_E = data.m_Info.m_Tp8.m_strTabName_E.Length;
            int dataLen2_J = data.m_Info.m_Tp8.m_strTableName_J.Length;
            int dataLen2_E = data.m_Info.m_Tp8.m_strTableName_E.Length;

            // Texts run from index 5 as J tab, E tab, J table, E table. With lengths 2, 2, 1 and 1
            // and idx advancing by each length, they sit at 5..6, 7..8, 9 and 10.
            int idx = 5;

            // Buff[5]からテキスト量分が切り出し.
            {
                // タブ名称情報（日本語）のキャラクター数.
                data.m_Info.m_Tp8.m_strTabName_J = ConvertToString(m_ReceptionBuf.funcData, dataLen1_J, ref idx);
                // タブ名称情報（英語）のキャラクター数.
                data.m_Info.m_Tp8.m_strTabName_E = ConvertToString(m_ReceptionBuf.funcData, dataLen1_E, ref idx);
                // 切り換え項目情報（日本語）のキャラクター数.
                data.m_Info.m_Tp8.m_strTableName_J = ConvertToString(m_ReceptionBuf.funcData, dataLen2_J, ref idx);
                // 切り換え項目情報（英語）のキャラクター数.
                data.m_Info.m_Tp8.m_strTableName_E = ConvertToString(m_ReceptionBuf.funcData, dataLen2_E, ref idx);
            }
        }

        /****************************************************************************************
         * [ 機能 ] 軸Y値テキスト有効判定処理.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 返値 ] 有効判定状態
         * [ 機能説明 ]
         *  すべてのテキスト量が０かを判定する.
         **************************************************************************************/
        private Boolean GetTp8TabName2Enable(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // Uses the Idx1 and Idx2 name lengths, the last four of the eight set by
            // GetTp8ManageInfTask.
            int maxLength_J = data.m_Info.m_Tp8.m_strIdx1Name_J.Length;
            int maxLength_E = data.m_Info.m_Tp8.m_strIdx1Name_E.Length;
            int maxLength_2J = data.m_Info.m_Tp8.m_strIdx2Name_J.Length;
            int maxLength_2E = data.m_Info.m_Tp8.m_strIdx2Name_E.Length;

            // False only when none of the four Idx texts has a length, so GetTp8TabName2Task has
            // nothing to decode.
            if ((maxLength_J + maxLength_E + maxLength_2J + maxLength_2E) <= (int)0)
            {
                return (false);
            }

            return (true);
        }

        /****************************************************************************************
         * [ 機能 ] 軸Y値情報取得処理
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 機能説明 ]
         *  軸Y値情報を取得し、それぞれ対応する配列のインデックス０からセットする.
         *  取得情報はFST_Data構造体の以下のメンバにセットされる.
         *      Info.Tp8.Idx1Name_J
         *      Info.Tp8.Idx1Name_E
         *      Info.Tp8.Idx2Name_J
         *      Info.Tp8.Idx2Name_E
         **************************************************************************************/
        private void GetTp8TabName2Task(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // Lengths are read while the fields still hold the space placeholders.
            int dataLen1_J = data.m_Info.m_Tp8.m_strIdx1Name_J.Length;
            int dataLen1_E = data.m_Info.m_Tp8.m_strIdx1Name_E.Length;
            int dataLen2_J = data.m_Info.m_Tp8.m_strIdx2Name_J.Length;
            int dataLen2_E = data.m_Info.m_Tp8.m_strIdx2Name_E.Length;

            // Idx texts are decoded from index 5 in the order Idx1 J, Idx1 E, Idx2 J, Idx2 E.
            int idx = 5;

            // Buff[5]からテキスト量分が切り出し.
            {
                // 軸Y値情報（日本語）のキャラクター数.
                data.m_Info.m_Tp8.m_strIdx1Name_J = ConvertToString(m_ReceptionBuf.funcData, dataLen1_J, ref idx);
                // 軸Y値情報（英語）のキャラクター数.
                data.m_Info.m_Tp8.m_strIdx1Name_E = ConvertToString(m_ReceptionBuf.funcData, dataLen1_E, ref idx);
                // 軸Y値情報（日本語）のキャラクター数.
                data.m_Info.m_Tp8.m_strIdx2Name_J = ConvertToString(m_ReceptionBuf.funcData, dataLen2_J, ref idx);
                // 軸Y値情報（英語）のキャラクター数.
                data.m_Info.m_Tp8.m_strIdx2Name_E = ConvertToString(m_ReceptionBuf.funcData, dataLen2_E, ref idx);
            }
        }

        /****************************************************************************************
         * [ 機能 ] データマネージ割当域タブ情報を受信するタスク.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 機能説明 ]
         *  正常終了時は、FST_Data構造体の以下のメンバにセットされる.
         *      Info.Tp8.arNeDivData
         *      Info.Tp8.arLowerLimit
         *      Info.Tp8.arUpperLimit
         **************************************************************************************/
        private void GetTp8TabManageInfTask(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // Uses m_nNeDivNum from GetTp8ManageInfTask as n. The response holds n raw bytes, then
            // n lower limits, then n upper limits, each block straight after the last; for n = 3
            // these sit at 5..7, 8..10 and 11..13. The three target arrays must have at least n
            // entries, and n = 0 reads nothing.
            int recOffset = 5;  // プロトコルのオフセット.

            // 情報取得とセット.
            {
                // The first block is copied byte for byte into m_arNeDivData starting at element
                // 0, with no sign conversion.
                CommunicationCommFunc.CopyArray(m_ReceptionBuf.funcData, recOffset,
                        data.m_Info.m_Tp8.m_arNeDivData, 0, (int)data.m_Info.m_Tp8.m_nNeDivNum);
                // Step past the n raw bytes so recOffset points at the first lower limit.
                recOffset = recOffset + (int)data.m_Info.m_Tp8.m_nNeDivNum;

                for (int idx = 0; idx < (int)data.m_Info.m_Tp8.m_nNeDivNum; idx++)
                {
                    // Casting to sbyte reinterprets the byte as signed, so 0xFF becomes -1 before
                    // ReversalData is applied.
                    data.m_Info.m_Tp8.m_arLowerLimit[idx] = ReversalData((sbyte)m_ReceptionBuf.funcData[recOffset + idx]);
                }
                // Step past the n lower limits so recOffset points at the first upper limit.
                recOffset = recOffset + (int)data.m_Info.m_Tp8.m_nNeDivNum;

                for (int idx = 0; idx < (int)data.m_Info.m_Tp8.m_nNeDivNum; idx++)
                {
                    // Upper limits get the same signed cast and ReversalData as the lower limits.
                    data.m_Info.m_Tp8.m_arUpperLimit[idx] = ReversalData((sbyte)m_ReceptionBuf.funcData[recOffset + idx]);
                }
            }
        }

        /****************************************************************************************
         * [ 機能 ] エンジン回転数配分データ[8000rpm-16000rpm]を受信するタスク.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 機能説明 ]
         *  正常終了時は、FST_Data構造体の以下のメンバにセットされる.
         *      Base.Tp8.TableData[]
         **************************************************************************************/
        private void GetTp8TabTask(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // One table entry per division from index 5, with n taken from m_nNeDivNum; n = 0
            // leaves m_arTableData unchanged. Each byte is cast to sbyte before ReversalData, as
            // with the limits in GetTp8TabManageInfTask.
            for (int i = 0; i < (int)data.m_Info.m_Tp8.m_nNeDivNum; i++)
            {
                // エンジン回転配分.
                data.m_Base.m_Tp8.m_arTableData[i] =
                    ReversalData((sbyte)m_ReceptionBuf.funcData[5 + i]);
            }
        }


        /****************************************************************************************
         * [ 機能 ] エンジン回転数配分データ[8000rpm-16000rpm]を受信するタスク.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 機能説明 ]
         *  正常終了時は、FST_Data構造体の以下のメンバにセットされる.
         *      User.Tp8.TableData[]
         **************************************************************************************/
        private void ReadTp8TabTask(
            FST_Data data   // 情報保持バッファ.
            )
        {
            // Same decoding as GetTp8TabTask, written to the user copy that WriteTp8TabInit sends
            // back.
            for (int i = 0; i < (int)data.m_Info.m_Tp8.m_nNeDivNum; i++)
            {
                // エンジン回転配分.
                data.m_User.m_Tp8.m_arTableData[i] =
                    ReversalData((sbyte)m_ReceptionBuf.funcData[5 + i]);
            }
        }

        /****************************************************************************************
         * [ 機能 ] エンジン回転数設定をエンジン回転数配分[8000rpm-16000rpm]に設定するメッセージの作成.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 返値 ] 処理実行結果
         * [ 機能説明 ]
         *  FST_Data構造体の以下のメンバに書き込まれているデータを使用する.
         *      User.Tp8.TableData[]
         **************************************************************************************/
        private Boolean WriteTp8TabInit(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // Same frame header as the other write builders. The item count is the division count,
            // and each payload byte is one table entry.
            int index = 0;

            // 送信バッファ初期化.
            m_TransmissionBuf.funcData[index++]  = 0x00;
            m_TransmissionBuf.funcData[index++] = 0x00;
            index += 2;

            // MtoCDataLengthの設定
            Byte ItemNum = (Byte)data.m_Info.m_Tp8.m_nNeDivNum;
            m_TransmissionBuf.funcData[index++] = ItemNum;
            // dataLength equals the number of entries. For example, four divisions give dataLength
            // 4 while the frame spans indices 0 to 8.
            m_TransmissionBuf.dataLength = ItemNum;

            for (int i = 0; i < (int)data.m_Info.m_Tp8.m_nNeDivNum; i++)
            {
                // Entries go through ReversalData, as on receive, and are then cast to Byte, so a
                // result of -1 is sent as 0xFF.
                m_TransmissionBuf.funcData[index++] = (Byte)ReversalData(data.m_User.m_Tp8.m_arTableData[i]);
            }
            // Returns true on every path, whatever the entry values are.
            return true;
        }


        /*************************************************************************
		 *  データマネージ画面タブ９用処理
		 *************************************************************************/

        /****************************************************************************************
         * [ 機能 ] シフトタイミング情報取得処理.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 機能説明 ]
         *  シフトタイミング情報を取得し、それぞれ対応する配列のインデックス０からセットする.
         *  取得情報はFST_Data構造体の以下のメンバにセットされる.
         *      Info.Tp9.nNeLowerLimit
         *      Info.Tp9.nNeUpperLimit
         *      Info.Tp9.nTimeLowerLimit
         *      Info.Tp9.nTimeUpperLimit
         *      Info.Tp9.nGearLowerLimit
         *      Info.Tp9.nGearUpperLimit
         *      Info.Tp9.TabName_J
         *      Info.Tp9.TabName_E
         *      Info.Tp9.ItemName1_J ～ ItemName5_E
         **************************************************************************************/
        private void GetTp9ManageInfTask(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // Six limit bytes at indices 5 to 10 are kept as numbers. The next twelve bytes, 11 to
            // 22, are text lengths for the tab name and item names 1 to 5 in J/E pairs. The three
            // Tp9 Enable checks and their name tasks each consume two of these pairs, so this
            // method must run before any of them.
            int recOffset = 5;  // プロトコルのオフセット.

            // 情報取得とセット.
            {
                // 回転数下限値.
                data.m_Info.m_Tp9.m_nNeLowerLimit = m_ReceptionBuf.funcData[recOffset++];
                // 回転数上限値.
                data.m_Info.m_Tp9.m_nNeUpperLimit = m_ReceptionBuf.funcData[recOffset++];
                // 時間下限値.
                data.m_Info.m_Tp9.m_nTimeLowerLimit = m_ReceptionBuf.funcData[recOffset++];
                // 時間上限値.
                data.m_Info.m_Tp9.m_nTimeUpperLimit = m_ReceptionBuf.funcData[recOffset++];
                // ギア下限値.
                data.m_Info.m_Tp9.m_nGearLowerLimit = m_ReceptionBuf.funcData[recOffset++];
                // ギア上限値.
                data.m_Info.m_Tp9.m_nGearUpperLimit = m_ReceptionBuf.funcData[recOffset++];
                // タブ名称情報（日本語）のキャラクター数.
                data.m_Info.m_Tp9.m_strTabName_J = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // タブ名称情報（英語）のキャラクター数.
                data.m_Info.m_Tp9.m_strTabName_E = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 項目名称１（日本語）のキャラクター数.
                data.m_Info.m_Tp9.m_strItemName1_J = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 項目名称１（英語）のキャラクター数.
                data.m_Info.m_Tp9.m_strItemName1_E = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 項目名称２（日本語）のキャラクター数.
                data.m_Info.m_Tp9.m_strItemName2_J = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 項目名称２（英語）のキャラクター数.
                data.m_Info.m_Tp9.m_strItemName2_E = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 項目名称３（日本語）のキャラクター数.
                data.m_Info.m_Tp9.m_strItemName3_J = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 項目名称３（英語）のキャラクター数.
                data.m_Info.m_Tp9.m_strItemName3_E = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 項目名称４（日本語）のキャラクター数.
                data.m_Info.m_Tp9.m_strItemName4_J = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 項目名称４（英語）のキャラクター数.
                data.m_Info.m_Tp9.m_strItemName4_E = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 項目名称５（日本語）のキャラクター数.
                data.m_Info.m_Tp9.m_strItemName5_J = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 項目名称５（英語）のキャラクター数.
                data.m_Info.m_Tp9.m_strItemName5_E = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
            }
        }

        /****************************************************************************************
         * [ 機能 ] タブ名称テキスト有効判定処理.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 返値 ] 有効判定状態
         * [ 機能説明 ]
         *  すべてのテキスト量が０かを判定する.
         **************************************************************************************/
        private Boolean GetTp9TabNameEnable(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // The tab name pair and item name 1 pair are tested together, the same four texts that
            // GetTp9TabNameTask decodes.
            int maxLength_J = data.m_Info.m_Tp9.m_strTabName_J.Length;
            int maxLength_E = data.m_Info.m_Tp9.m_strTabName_E.Length;
            int maxLength_2J = data.m_Info.m_Tp9.m_strItemName1_J.Length;
            int maxLength_2E = data.m_Info.m_Tp9.m_strItemName1_E.Length;

            // Zero only when all four lengths are 0; one non-zero length is enough for true.
            if ((maxLength_J + maxLength_E + maxLength_2J + maxLength_2E) <= (int)0)
            {
                return (false);
            }

            return (true);
        }

        /****************************************************************************************
         * [ 機能 ] タブ名称情報取得処理.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 機能説明 ]
         *  取得情報はFST_Data構造体の以下のメンバにセットされる.
         *      Info.Tp9.TabName_J
         *      Info.Tp9.TabName_E
         *      Info.Tp9.ItemName1_J
         *      Info.Tp9.ItemName1_E
         **************************************************************************************/
        private void GetTp9TabNameTask(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // Lengths are taken before the placeholders are replaced.
            int dataLen1_J = data.m_Info.m_Tp9.m_strTabName_J.Length;
            int dataLen1_E = data.m_Info.m_Tp9.m_strTabName_E.Length;
            int dataLen2_J = data.m_Info.m_Tp9.m_strItemName1_J.Length;
            int dataLen2_E = data.m_Info.m_Tp9.m_strItemName1_E.Length;

            // Decoding starts at index 5 in the order J tab, E tab, J item 1, E item 1.
            int idx = 5;

            // Buff[5]からテキスト量分が切り出し.
            {
                data.m_Info.m_Tp9.m_strTabName_J = ConvertToString(m_ReceptionBuf.funcData, dataLen1_J, ref idx);
                data.m_Info.m_Tp9.m_strTabName_E = ConvertToString(m_ReceptionBuf.funcData, dataLen1_E, ref idx);
                data.m_Info.m_Tp9.m_strItemName1_J = ConvertToString(m_ReceptionBuf.funcData, dataLen2_J, ref idx);
                data.m_Info.m_Tp9.m_strItemName1_E = ConvertToString(m_ReceptionBuf.funcData, dataLen2_E, ref idx);
            }
        }

        /****************************************************************************************
         * [ 機能 ] 項目名称２・３テキスト有効判定処理.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 返値 ] 有効判定状態
         * [ 機能説明 ]
         *  すべてのテキスト量が０かを判定する.
         **************************************************************************************/
        private Boolean GetTp9IndexName1Enable(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // Item names 2 and 3 form the second group, decoded by GetTp9IndexName1Task.
            int maxLength_J = data.m_Info.m_Tp9.m_strItemName2_J.Length;
            int maxLength_E = data.m_Info.m_Tp9.m_strItemName2_E.Length;
            int maxLength_2J = data.m_Info.m_Tp9.m_strItemName3_J.Length;
            int maxLength_2E = data.m_Info.m_Tp9.m_strItemName3_E.Length;

            // False only when all four item 2 and item 3 lengths are 0.
            if ((maxLength_J + maxLength_E + maxLength_2J + maxLength_2E) <= (int)0)
            {
                return (false);
            }

            return (true);
        }

        /****************************************************************************************
         * [ 機能 ] 項目名称２・３情報取得処理.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 機能説明 ]
         *  取得情報はFST_Data構造体の以下のメンバにセットされる.
         *      Info.Tp9.ItemName2_J
         *      Info.Tp9.ItemName2_E
         *      Info.Tp9.ItemName3_J
         *      Info.Tp9.ItemName3_E
         **************************************************************************************/
        private void GetTp9IndexName1Task(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // Lengths of item names 2 and 3, read while the fields still hold spaces.
            int dataLen1_J = data.m_Info.m_Tp9.m_strItemName2_J.Length;
            int dataLen1_E = data.m_Info.m_Tp9.m_strItemName2_E.Length;
            int dataLen2_J = data.m_Info.m_Tp9.m_strItemName3_J.Length;
            int dataLen2_E = data.m_Info.m_Tp9.m_strItemName3_E.Length;

            // From index 5: item 2 J, item 2 E, item 3 J, item 3 E.
            int idx = 5;

            // Buff[5]からテキスト量分が切り出し.
            {
                data.m_Info.m_Tp9.m_strItemName2_J = ConvertToString(m_ReceptionBuf.funcData, dataLen1_J, ref idx);
                data.m_Info.m_Tp9.m_strItemName2_E = ConvertToString(m_ReceptionBuf.funcData, dataLen1_E, ref idx);
                data.m_Info.m_Tp9.m_strItemName3_J = ConvertToString(m_ReceptionBuf.funcData, dataLen2_J, ref idx);
                data.m_Info.m_Tp9.m_strItemName3_E = ConvertToString(m_ReceptionBuf.funcData, dataLen2_E, ref idx);
            }
        }

        /****************************************************************************************
         * [ 機能 ] 項目名称４・５テキスト有効判定処理.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 返値 ] 有効判定状態
         * [ 機能説明 ]
         *  すべてのテキスト量が０かを判定する.
         **************************************************************************************/
        private Boolean GetTp9IndexName2Enable(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // Item names 4 and 5 form the third group, decoded by GetTp9IndexName2Task.
            int maxLength_J = data.m_Info.m_Tp9.m_strItemName4_J.Length;
            int maxLength_E = data.m_Info.m_Tp9.m_strItemName4_E.Length;
            int maxLength_2J = data.m_Info.m_Tp9.m_strItemName5_J.Length;
            int maxLength_2E = data.m_Info.m_Tp9.m_strItemName5_E.Length;

            // False only when all four item 4 and item 5 lengths are 0.
            if ((maxLength_J + maxLength_E + maxLength_2J + maxLength_2E) <= (int)0)
            {
                return (false);
            }

            return (true);
        }

        /****************************************************************************************
         * [ 機能 ] 項目名称４・５情報取得処理.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 機能説明 ]
         *  取得情報はFST_Data構造体の以下のメンバにセットされる.
         *      Info.Tp9.ItemName4_J
         *      Info.Tp9.ItemName4_E
         *      Info.Tp9.ItemName5_J
         *      Info.Tp9.ItemName5_E
         **************************************************************************************/
        private void GetTp9IndexName2Task(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // Lengths of item names 4 and 5, read before replacement.
            int dataLen1_J = data.m_Info.m_Tp9.m_strItemName4_J.Length;
            int dataLen1_E = data.m_Info.m_Tp9.m_strItemName4_E.Length;
            int dataLen2_J = data.m_Info.m_Tp9.m_strItemName5_J.Length;
            int dataLen2_E = data.m_Info.m_Tp9.m_strItemName5_E.Length;

            // From index 5: item 4 J, item 4 E, item 5 J, item 5 E.
            int idx = 5;

            // Buff[5]からテキスト量分が切り出し.
            {
                data.m_Info.m_Tp9.m_strItemName4_J = ConvertToString(m_ReceptionBuf.funcData, dataLen1_J, ref idx);
                data.m_Info.m_Tp9.m_strItemName4_E = ConvertToString(m_ReceptionBuf.funcData, dataLen1_E, ref idx);
                data.m_Info.m_Tp9.m_strItemName5_J = ConvertToString(m_ReceptionBuf.funcData, dataLen2_J, ref idx);
                data.m_Info.m_Tp9.m_strItemName5_E = ConvertToString(m_ReceptionBuf.funcData, dataLen2_E, ref idx);
            }
        }

        /****************************************************************************************
         * [ 機能 ] シフトタイミングデータを受信するタスク.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 機能説明 ]
         *  正常終了時は、FST_Data構造体の以下のメンバにセットされる.
         *      Base.Tp9.nSTM_LowerNe
         *      Base.Tp9.nSTM_UpperNe
         *      Base.Tp9.nSTM_Time
         *      Base.Tp9.nSTM_UpperGear
         *      Base.Tp9.nSTM_LowerGear
         **************************************************************************************/
        private void GetTp9DataTask(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // Five consecutive bytes from index 5. The upper gear byte comes before the lower gear
            // byte, the same order WriteTp9DataInit sends.
            int recOffset = 5;  // プロトコルのオフセット.

            data.m_Base.m_Tp9.m_nSTM_LowerNe = m_ReceptionBuf.funcData[recOffset++];
            data.m_Base.m_Tp9.m_nSTM_UpperNe = m_ReceptionBuf.funcData[recOffset++];
            data.m_Base.m_Tp9.m_nSTM_Time = m_ReceptionBuf.funcData[recOffset++];
            data.m_Base.m_Tp9.m_nSTM_UpperGear = m_ReceptionBuf.funcData[recOffset++];
            data.m_Base.m_Tp9.m_nSTM_LowerGear = m_ReceptionBuf.funcData[recOffset++];
        }

        /****************************************************************************************
         * [ 機能 ] シフトタイミングデータを受信するタスク.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 機能説明 ]
         *  正常終了時は、FST_Data構造体の以下のメンバにセットされる.
         *      User.Tp9.nSTM_LowerNe
         *      User.Tp9.nSTM_UpperNe
         *      User.Tp9.nSTM_Time
         *      User.Tp9.nSTM_UpperGear
         *      User.Tp9.nSTM_LowerGear
         **************************************************************************************/
        private void ReadTp9DataTask(
            FST_Data data   // 情報保持バッファ.
            )
        {
            // Same five-byte layout as GetTp9DataTask, written to the user copy that
            // WriteTp9DataInit serialises.
            int recOffset = 5;  // プロトコルのオフセット.

            data.m_User.m_Tp9.m_nSTM_LowerNe = m_ReceptionBuf.funcData[recOffset++];
            data.m_User.m_Tp9.m_nSTM_UpperNe = m_ReceptionBuf.funcData[recOffset++];
            data.m_User.m_Tp9.m_nSTM_Time = m_ReceptionBuf.funcData[recOffset++];
            data.m_User.m_Tp9.m_nSTM_UpperGear = m_ReceptionBuf.funcData[recOffset++];
            data.m_User.m_Tp9.m_nSTM_LowerGear = m_ReceptionBuf.funcData[recOffset++];
        }

        /****************************************************************************************
         * [ 機能 ] シフトタイミングデータを送信するメッセージの作成.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 返値 ] 処理実行結果
         * [ 機能説明 ]
         *  FST_Data構造体の以下のメンバに書き込まれているデータを使用する.
         *      User.Tp9
         **************************************************************************************/
        private Boolean WriteTp9DataInit(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // Same frame header as the other write builders, with five items following byte 4.
            int index = 0;

            // 送信バッファ初期化.
            m_TransmissionBuf.funcData[index++] = 0x00;
            m_TransmissionBuf.funcData[index++] = 0x00;
            index += 2;

            // MtoCDataLengthの設定
            Byte ItemNum = 5;
            m_TransmissionBuf.funcData[index++] = ItemNum;
            // dataLength is 5, equal to the five payload bytes at indices 5 to 9.
            m_TransmissionBuf.dataLength = ItemNum;

            // 画面9
            m_TransmissionBuf.funcData[index++] = data.m_User.m_Tp9.m_nSTM_LowerNe;
            m_TransmissionBuf.funcData[index++] = data.m_User.m_Tp9.m_nSTM_UpperNe;
            m_TransmissionBuf.funcData[index++] = data.m_User.m_Tp9.m_nSTM_Time;
            // Upper gear precedes lower gear, mirroring GetTp9DataTask and ReadTp9DataTask, so a
            // value read and then written back keeps its position.
            m_TransmissionBuf.funcData[index++] = data.m_User.m_Tp9.m_nSTM_UpperGear;
            m_TransmissionBuf.funcData[index++] = data.m_User.m_Tp9.m_nSTM_LowerGear;
            // Returns true on every path.
            return true;
        }

        /**************************************************
		 * 汎用テンプレート１フォーマット画面情報取得処理 *
		 **************************************************/

        /****************************************************************************************
         * [ 機能 ] 共通テンプレート1フォーマット画面情報取得処理.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 機能説明 ]
         *  共通テンプレート1フォーマット画面情報を取得し、それぞれ
         *  対応する配列にセットする.
         *  取得情報はFST_Data構造体の以下のメンバにセットされる.
         *      Info.ComTp1
         **************************************************************************************/
        private void GetExTp1ManageInfTask(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // Offsets in this method: 5 map count, 6 m_nDataFix, 7 map type, 8..11 map resolution,
            // 12..13 map offset, 14 decimals, 15 unit length. X axis fields follow at 16..28 and Y
            // axis fields at 29..41. The two change-tab numbers are at 42..43, map limits and
            // warnings at 44..53, and ten text lengths at 54..63, with one optional byte at 64.
            int recOffset = 5;  // プロトコルのオフセット.
            // m_TemplateSet is used 1-based: a value of 1 selects element 0 of m_ComTp1.
            // GetExTp1TabNameTask picks its element the same way, so m_TemplateSet must hold the
            // same value for both calls.
            CommonTemplate1Info temp1Inf = data.m_Info.m_ComTp1[m_TemplateSet - 1];

            // 情報取得とセット.
            {
                // MAP数.
                temp1Inf.m_Map.m_nNum = m_ReceptionBuf.funcData[recOffset++];
                // X軸Y軸指定情報(0:可変、1-7:行軸固定、8-15:列軸固定).
                temp1Inf.m_Y.m_nDataFix = temp1Inf.m_X.m_nDataFix = m_ReceptionBuf.funcData[recOffset++];


                // MAP情報：データ型.
                temp1Inf.m_Map.m_nDataType = m_ReceptionBuf.funcData[recOffset++];
                // MAP情報：データ分解能(値).
                temp1Inf.m_Map.m_fLsb = ConvertToLsb(m_ReceptionBuf.funcData, recOffset);
                // ConvertToLsb takes recOffset by value, so the four-byte map resolution at 8..11
                // is stepped over here by hand. The map offset then comes from index 12 (low) and
                // 13 (high), since C# evaluates the two funcData[recOffset++] arguments left to
                // right.
                recOffset += 4;

                // MAP情報：データオフセット(下位byte).
                // MAP情報：データオフセット(上位byte).
                temp1Inf.m_Map.m_nOffset =
                    ConvertToOffset(m_ReceptionBuf.funcData[recOffset++], m_ReceptionBuf.funcData[recOffset++]);

                // MAP情報：小数点表示桁数.
                temp1Inf.m_Map.m_nDecimalPlaces = m_ReceptionBuf.funcData[recOffset++];
                // MAP情報：テキスト情報のキャラクター数.
                temp1Inf.m_Map.m_strUnit = new string(' ', m_ReceptionBuf.funcData[recOffset++]);

                // X軸情報：ラベル情報のキャラクター数.
                temp1Inf.m_X.m_strLabel = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // X軸情報：データ型.
                temp1Inf.m_X.m_nDataType = m_ReceptionBuf.funcData[recOffset++];
                // X軸情報：データ分解能(値).
                temp1Inf.m_X.m_fLsb = ConvertToLsb(m_ReceptionBuf.funcData, recOffset);
                // Same four-byte step for the X resolution at 18..21. The X offset follows at 22
                // (low) and 23 (high).
                recOffset += 4;

                // X軸情報：データオフセット(下位byte).
                // X軸情報：データオフセット(上位byte).
                temp1Inf.m_X.m_nOffset =
                    ConvertToOffset(m_ReceptionBuf.funcData[recOffset++], m_ReceptionBuf.funcData[recOffset++]);

                // X軸情報：小数点表示桁数.
                temp1Inf.m_X.m_nDecimalPlaces = m_ReceptionBuf.funcData[recOffset++];
                // X軸情報：テキスト情報のキャラクター数.
                temp1Inf.m_X.m_strUnit = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // X軸情報：インデックス数.
                temp1Inf.m_X.m_nNum = m_ReceptionBuf.funcData[recOffset++];
                // X軸情報：下限値.
                temp1Inf.m_X.m_nLowerLimit = m_ReceptionBuf.funcData[recOffset++];
                // X軸情報：上限値.
                temp1Inf.m_X.m_nUpperLimit = m_ReceptionBuf.funcData[recOffset++];

                // Y軸情報：ラベル情報のキャラクター数.
                temp1Inf.m_Y.m_strLabel = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // Y軸情報：データ型.
                temp1Inf.m_Y.m_nDataType = m_ReceptionBuf.funcData[recOffset++];
                // Y軸情報：データ分解能(値).
                temp1Inf.m_Y.m_fLsb = ConvertToLsb(m_ReceptionBuf.funcData, recOffset);
                // Same step for the Y resolution at 31..34. The Y offset follows at 35 (low) and
                // 36 (high).
                recOffset += 4;

                // Y軸情報：データオフセット(下位byte).
                // Y軸情報：データオフセット(上位byte).
                temp1Inf.m_Y.m_nOffset =
                    ConvertToOffset(m_ReceptionBuf.funcData[recOffset++], m_ReceptionBuf.funcData[recOffset++]);

                // Y軸情報：小数点表示桁数.
                temp1Inf.m_Y.m_nDecimalPlaces = m_ReceptionBuf.funcData[recOffset++];
                // Y軸情報：テキスト情報のキャラクター数.
                temp1Inf.m_Y.m_strUnit = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // Y軸情報：インデックス数.
                temp1Inf.m_Y.m_nNum = m_ReceptionBuf.funcData[recOffset++];
                // Y軸情報：下限値.
                temp1Inf.m_Y.m_nLowerLimit = m_ReceptionBuf.funcData[recOffset++];
                // Y軸情報：上限値.
                temp1Inf.m_Y.m_nUpperLimit = m_ReceptionBuf.funcData[recOffset++];

                // X軸変更時の切換タブ番号取得.
                temp1Inf.m_X.m_nWarningChg = m_ReceptionBuf.funcData[recOffset++];
                // Y軸変更時の切換タブ番号取得.
                temp1Inf.m_Y.m_nWarningChg = m_ReceptionBuf.funcData[recOffset++];

                // MAP 下限値.
                temp1Inf.m_Map.m_nLowerLimit = m_ReceptionBuf.funcData[recOffset++];
                // MAP 上限値.
                temp1Inf.m_Map.m_nUpperLimit = m_ReceptionBuf.funcData[recOffset++];

                // MAP 警告値1(下限) 【2nd】.
                temp1Inf.m_Map.m_nLowerWarning1 = m_ReceptionBuf.funcData[recOffset++];
                // MAP 警告値1(上限) 【2nd】.
                temp1Inf.m_Map.m_nUpperWarning1 = m_ReceptionBuf.funcData[recOffset++];
                // MAP 警告値2(下限) 【3rd】.
                temp1Inf.m_Map.m_nLowerWarning2 = m_ReceptionBuf.funcData[recOffset++];
                // MAP 警告値2(上限) 【3rd】.
                temp1Inf.m_Map.m_nUpperWarning2 = m_ReceptionBuf.funcData[recOffset++];
                // MAP 警告値3(下限) 【4th】.
                temp1Inf.m_Map.m_nLowerWarning3 = m_ReceptionBuf.funcData[recOffset++];
                // MAP 警告値3(上限) 【4th】.
                temp1Inf.m_Map.m_nUpperWarning3 = m_ReceptionBuf.funcData[recOffset++];
                // MAP 警告値4(下限) 【5th】.
                temp1Inf.m_Map.m_nLowerWarning4 = m_ReceptionBuf.funcData[recOffset++];
                // MAP 警告値4(上限) 【5th】.
                temp1Inf.m_Map.m_nUpperWarning4 = m_ReceptionBuf.funcData[recOffset++];

                // タブ名称情報（日本語）のキャラクター数.
                temp1Inf.m_strTabName_J = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // タブ名称情報（英語）のキャラクター数.
                temp1Inf.m_strTabName_E = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // MAP情報：テキスト情報（日本語）のキャラクター数.
                temp1Inf.m_strMap1Name_J = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // MAP情報：テキスト情報（英語）のキャラクター数.
                temp1Inf.m_strMap1Name_E = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // X軸テキスト情報（日本語）のキャラクター数.
                temp1Inf.m_strMap2Name_J = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // X軸テキスト情報（英語）のキャラクター数.
                temp1Inf.m_strMap2Name_E = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // Y軸テキスト情報（日本語）のキャラクター数.
                temp1Inf.m_strMap3Name_J = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // Y軸テキスト情報（英語）のキャラクター数.
                temp1Inf.m_strMap3Name_E = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 警告値テキスト情報（日本語）のキャラクター数.
                temp1Inf.m_strMap4Name_J = new string(' ', m_ReceptionBuf.funcData[recOffset++]);
                // 警告値テキスト情報（英語）のキャラクター数.
                temp1Inf.m_strMap4Name_E = new string(' ', m_ReceptionBuf.funcData[recOffset++]);

                // 連動テーブル数
                if (m_ReceptionBuf.funcData[0 + 4] >= 60)
                {
                    // The fields from index 5 through 63 total 59 bytes, so header byte 4, the
                    // length byte, must be 60 or more before index 64 is read. A shorter response
                    // leaves FromInfo as it was. The SByte cast turns a byte above 127 negative,
                    // so 0xFE becomes -2.
                    temp1Inf.m_Y.FromInfo = ((SByte)m_ReceptionBuf.funcData[recOffset++]);
                }
            }
        }



        /****************************************************************************************
         * [ 機能 ] 共通テンプレート1フォーマット用タブ名称（切り換え項目）情報取得処理.
         * [ 引数 ] data	FST_Data	情報保持バッファ.
         * [ 機能説明 ]
         *  共通テンプレート1フォーマット用切り換え項目情報を取得し、それぞれ
         *  対応する配列のインデックス０からセットする.
         *  取得情報はFST_Data構造体の以下のメンバにセットされる.
         *      Info.ComTp1
         **************************************************************************************/
        private void GetExTp1TabNameTask(
            FST_Data data	// 情報保持バッファ.
            )
        {
            // Decodes the texts whose lengths GetExTp1ManageInfTask left as space placeholders,
            // using the same m_ComTp1 element.
            int recOffset = 5;  // プロトコルのオフセット.
            CommonTemplate1Info temp1Inf = data.m_Info.m_ComTp1[m_TemplateSet - 1];

            // Seven lengths are used: map unit, X label, X unit, Y label, Y unit, and the J and E
            // tab names. The m_strMap1Name to m_strMap4Name placeholders are not read here and
            // keep their spaces.
            int dataLen1 = temp1Inf.m_Map.m_strUnit.Length;
            int dataLen2 = temp1Inf.m_X.m_strLabel.Length;
            int dataLen3 = temp1Inf.m_X.m_strUnit.Length;
            int dataLen4 = temp1Inf.m_Y.m_strLabel.Length;
            int dataLen5 = temp1Inf.m_Y.m_strUnit.Length;
            int dataLen6 = temp1Inf.m_strTabName_J.Length;
            int dataLen7 = temp1Inf.m_strTabName_E.Length;
            // buf only carries each decoded text to its field; its initial value is never read.
            String buf = "";

            // Buff[5]からテキスト量分が切り出し.
            {
                // MAP情報：テキスト情報.
                buf = ConvertToString(m_ReceptionBuf.funcData, dataLen1, ref recOffset);
                // Texts are packed from index 5 in the order of the lengths above. With a map unit
                // length of 2 and an X label length of 3, and recOffset advancing by each length,
                // they occupy 5..6 and 7..9.
                temp1Inf.m_Map.m_strUnit = buf;

                // X軸情報：ラベル情報.
                buf = ConvertToString(m_ReceptionBuf.funcData, dataLen2, ref recOffset);
                temp1Inf.m_X.m_strLabel = buf;

                // X軸情報：テキスト情報.
                buf = ConvertToString(m_ReceptionBuf.funcData, dataLen3, ref recOffset);
                temp1Inf.m_X.m_strUnit = buf;

                // Y軸情報：ラベル情報.
                buf = ConvertToString(m_ReceptionBuf.funcData, dataLen4, ref recOffset);
                temp1Inf.m_Y.m_strLabel = buf;

                // Y軸情報：テキスト情報.
                buf = ConvertToString(m_ReceptionBuf.funcData, dataLen5, ref recOffset);
                temp1Inf.m_Y.m_strUnit = buf;

                // タブ名称情報（日本語）.
                buf = ConvertToString(m_ReceptionBuf.funcData, dataLen6, ref recOffset);
                temp1Inf.m_strTabName_J = buf;

                // タブ名称情報（英語）.
                buf = ConvertToString(m_ReceptionBuf.funcData, dataLen7, ref recOffset);
                // The tab names come last, after the five unit and label texts; a length
                // placeholder set wrongly earlier would misalign them.
                temp1Inf.m_strTabName_E = buf;
            }
        }
        #endregion
    }
}
