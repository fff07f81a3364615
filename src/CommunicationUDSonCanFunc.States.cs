/*
 * Runs a queue-driven state machine that carries out one UDS-over-CAN transfer with a tool, and
 * provides the receive, DID/function-code mapping, progress and monitor-thread helpers it uses.
 * GetFirstState picks the entry state. UDSonCanTransmissionStage then repeatedly calls
 * TransmissionLoopFunc for m_State, lets StateCheck judge the stop, next-unit and error counters,
 * and asks GetNextState for the following step until COMM_STATE_FINISH. Pending steps wait in
 * CommStateQueue, and optional extra templates are queued one at a time by
 * CommStateNextTempEnqueue. ReceivedEndWait reassembles segmented replies and sends flow-control
 * or consecutive frames, and it releases m_Mutex on every return, which is the same mutex the
 * monitor thread takes around each of its own reads. The error counters m_ErrCntA/C/D are raised
 * by the receive methods and read by StateCheck.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using TorsaRo.Properties;
using Kvaser.CanLib;


namespace TorsaRo
{
    // マルチドロップ型通信のファンクション
    public partial class CommunicationUDSonCanFunc : CommunicationCommFunc
    {
        #region コミュニケーション状態(CanComm_ST_e)
        /// <summary>
        /// Each member is one step of the transfer. Values run implicitly from 0 in declaration
        /// order, and CommStateDequeue and CommStatePeek cast queue entries back to this type.
        /// </summary>
        public enum CanCommState
        {
            COMM_STATE_INIT = 0,						// 通信状態：初期状態
            COMM_STATE_MachineInf,					// 通信状態：工作機械情報
            COMM_STATE_MachineName,					// 通信状態：工作機械名
            COMM_STATE_ToolInf,						// 通信状態：工具情報
            COMM_STATE_TempCommonDataInf,			// 通信状態：テンプレート共通・整数情報
            COMM_STATE_TempCommonData1Get,			// 通信状態：テンプレート共通・整数・単一データGet
            COMM_STATE_TempCommonData1Read,			// 通信状態：テンプレート共通・整数・単一データRead
            COMM_STATE_TempCommonData1Write,		// 通信状態：テンプレート共通・整数・単一データWrite
            COMM_STATE_TempCommonData2Get,			// 通信状態：テンプレート共通・整数・複数データGet
            COMM_STATE_TempCommonData2Read,			// 通信状態：テンプレート共通・整数・複数データRead
            COMM_STATE_TempCommonData2Write,		// 通信状態：テンプレート共通・整数・複数データWrite
            COMM_STATE_WriteCtrl,					// 通信状態：テンプレート書込み制御
            COMM_STATE_E2PState,					// 通信状態：EEP状態
            COMM_STATE_Temp1ManageInf,				// 通信状態：整数テンプレート管理情報
            COMM_STATE_Temp1TabName,				// 通信状態：整数テンプレート名称取得
            COMM_STATE_Temp1MapName,				// 通信状態：整数テンプレートMAP名称取得
            COMM_STATE_Temp1Map1Get,				// 通信状態：整数テンプレートMAP[1]Get
            COMM_STATE_Temp1Map1Read,				// 通信状態：整数テンプレートMAP[1]Read
            COMM_STATE_Temp1Map1Write,				// 通信状態：整数テンプレートMAP[1]Write
            COMM_STATE_Temp1Map2Get,				// 通信状態：整数テンプレートMAP[2]Get
            COMM_STATE_Temp1Map2Read,				// 通信状態：整数テンプレートMAP[2]Read
            COMM_STATE_Temp1Map2Write,				// 通信状態：整数テンプレートMAP[2]Write
            COMM_STATE_Temp2ManageInf,				// 通信状態：整数テンプレート管理情報
            COMM_STATE_Temp2TabName,				// 通信状態：少数テンプレート名称取得
            COMM_STATE_Temp2Map1Name,				// 通信状態：少数テンプレートMAP[1]名称取得
            COMM_STATE_Temp2Map2Name,				// 通信状態：少数テンプレートMAP[2]名称取得
            COMM_STATE_Temp2Map1Get,				// 通信状態：少数テンプレートMAP[1]Get
            COMM_STATE_Temp2Map1Read,				// 通信状態：少数テンプレートMAP[1]Read
            COMM_STATE_Temp2Map1Write,				// 通信状態：少数テンプレートMAP[1]Write
            COMM_STATE_Temp2Map2Get,				// 通信状態：少数テンプレートMAP[2]Get
            COMM_STATE_Temp2Map2Read,				// 通信状態：少数テンプレートMAP[2]Read
            COMM_STATE_Temp2Map2Write,				// 通信状態：少数テンプレートMAP[2]Write
            COMM_STATE_Temp2Map3Get,				// 通信状態：少数テンプレートMAP[3]Get
            COMM_STATE_Temp2Map3Read,				// 通信状態：少数テンプレートMAP[3]Read
            COMM_STATE_Temp2Map3Write,				// 通信状態：少数テンプレートMAP[3]Write
            COMM_STATE_Temp2Map4Get,				// 通信状態：少数テンプレートMAP[4]Get
            COMM_STATE_Temp2Map4Read,				// 通信状態：少数テンプレートMAP[4]Read
            COMM_STATE_Temp2Map4Write,				// 通信状態：少数テンプレートMAP[4]Write
            COMM_STATE_Temp3ManageInf,				// 通信状態：少数シンプルテンプレート管理情報
            COMM_STATE_Temp3TabName,				// 通信状態：少数シンプルテンプレート名称取得
            COMM_STATE_Temp3TabGet,					// 通信状態：少数シンプルテンプレートGet
            COMM_STATE_Temp3TabRead,				// 通信状態：少数シンプルテンプレートRead
            COMM_STATE_Temp3TabWrite,				// 通信状態：少数シンプルテンプレートWrite
            COMM_STATE_Temp4ManageInf,				// 通信状態：その他テンプレート管理情報
            COMM_STATE_Temp4DataName,				// 通信状態：その他テンプレートデータ名称取得
            COMM_STATE_Temp4DataGet,				// 通信状態：その他テンプレートデータGet
            COMM_STATE_Temp4DataRead,				// 通信状態：その他テンプレートデータRead
            COMM_STATE_Temp4DataWrite,				// 通信状態：その他テンプレートデータWrite
            COMM_STATE_Temp5ManageInf,				// 通信状態：位置テンプレート管理情報
            COMM_STATE_Temp5DataName,				// 通信状態：位置テンプレートデータ名称取得
            COMM_STATE_Temp5DataGet,				// 通信状態：位置テンプレートデータGet
            COMM_STATE_Temp5DataRead,				// 通信状態：位置テンプレートデータRead
            COMM_STATE_Temp5DataWrite,				// 通信状態：位置テンプレートデータWrite
            COMM_STATE_Temp6ManageInf,				// 通信状態：オプション制御テンプレート管理情報
            COMM_STATE_Temp6DataName,				// 通信状態：オプション制御テンプレートデータ名称取得
            COMM_STATE_Temp6OptionBtn,				// 通信状態：オプション制御テンプレートbtnData確認
            COMM_STATE_Temp6DataGet,				// 通信状態：オプション制御テンプレートデータGet
            COMM_STATE_Temp6DataRead,				// 通信状態：オプション制御テンプレートデータRead
            COMM_STATE_Temp6DataWrite,				// 通信状態：オプション制御テンプレートデータWrite
            COMM_STATE_Temp7ManageInf,				// 通信状態：通信IOテンプレート管理情報
            COMM_STATE_Temp7DataName,				// 通信状態：通信IOテンプレートデータ名称取得
            COMM_STATE_Temp7DataGet,				// 通信状態：通信IOテンプレートデータGet
            COMM_STATE_Temp7DataRead,				// 通信状態：通信IOテンプレートデータRead
            COMM_STATE_Temp7DataWrite,				// 通信状態：通信IOテンプレートデータWrite
            COMM_STATE_Temp8ManageInf,				// 通信状態：タイマ設定テンプレート管理情報
            COMM_STATE_Temp8TabName1,				// 通信状態：タイマ設定テンプレートタブ名称(リスト)
            COMM_STATE_Temp8TabName2,				// 通信状態：タイマ設定テンプレートタブ名称(シート)
            COMM_STATE_Temp8TabManageInf,			// 通信状態：タイマ設定テンプレートタブ個別情報
            COMM_STATE_Temp8TabGet,					// 通信状態：タイマ設定テンプレートタブGet
            COMM_STATE_Temp8TabRead,				// 通信状態：タイマ設定テンプレートタブRead
            COMM_STATE_Temp8TabWrite,				// 通信状態：タイマ設定テンプレートタブWrite
            COMM_STATE_Temp9ManageInf,				// 通信状態：アドレス1-56管理情報
            COMM_STATE_Temp9TabName,				// 通信状態：アドレス1-56タブ名称
            COMM_STATE_Temp9IndexName1,				// 通信状態：アドレス1-56インデックス名称1
            COMM_STATE_Temp9IndexName2,				// 通信状態：アドレス1-56インデックス名称2
            COMM_STATE_Temp9DataGet,				// 通信状態：アドレス1-56データGet
            COMM_STATE_Temp9DataRead,				// 通信状態：アドレス1-56データRead
            COMM_STATE_Temp9DataWrite,				// 通信状態：アドレス1-56データWrite

            /// <summary>
            /// Each ManageInf entry below is the state CommStateNextTempEnqueue queues after
            /// COMM_STATE_ExtraTempSetFirst, for extra-setting indexes 0 to 5.
            /// </summary>
            COMM_STATE_ExtraTemp1ManageInf,			// テンプレート「1.ジョブデータ編集」管理情報
            COMM_STATE_ExtraTemp1TabName,			// テンプレート「1.ジョブデータ編集」テンプレート名称
            COMM_STATE_ExtraTemp1MapName1,			// テンプレート「1.ジョブデータ編集」テーブル名称1
            COMM_STATE_ExtraTemp1MapName2,			// テンプレート「1.ジョブデータ編集」テーブル名称2
            COMM_STATE_ExtraTemp1MapComGet,			// テンプレート「1.ジョブデータ編集」通信状態：「1.ジョブデータ編集」共通用Get
            COMM_STATE_ExtraTemp1MapComRead,		// テンプレート「1.ジョブデータ編集」通信状態：「1.ジョブデータ編集」共通用Read
            COMM_STATE_ExtraTemp1MapComWrite,		// テンプレート「1.ジョブデータ編集」通信状態：「1.ジョブデータ編集」共通用Write
            COMM_STATE_ExtraTemp1Map1Get,			// テンプレート「1.ジョブデータ編集」通信状態：.ジョブ番号10単位設定Get
            COMM_STATE_ExtraTemp1Map1Read,			//                                            .ジョブ番号10単位設定Read
            COMM_STATE_ExtraTemp1Map1Write,			//                                            .ジョブ番号10単位設定Write
            COMM_STATE_ExtraTemp1Map2Get,			// テンプレート「1.ジョブデータ編集」通信状態：.共通設定				Get
            COMM_STATE_ExtraTemp1Map2Read,			//                                            .共通設定				Read
            COMM_STATE_ExtraTemp1Map2Write,			//                                            .共通設定				Write
            COMM_STATE_ExtraTemp1Map3Get,			// テンプレート「1.ジョブデータ編集」通信状態：.ジョブ番号1単位設定		Get
            COMM_STATE_ExtraTemp1Map3Read,			//                                            .ジョブ番号1単位設定	Read
            COMM_STATE_ExtraTemp1Map3Write,			//                                            .ジョブ番号1単位設定	Write
            COMM_STATE_ExtraTemp1Map4Get,			// テンプレート「1.ジョブデータ編集」通信状態：.ジョブ番号1-10個別設定	Get
            COMM_STATE_ExtraTemp1Map4Read,			//                                            .ジョブ番号1-10個別設定	Read
            COMM_STATE_ExtraTemp1Map4Write,			//                                            .ジョブ番号1-10個別設定	Write

            COMM_STATE_ExtraTemp2ManageInf,			// テンプレート「2.デジタルセンサ選択」管理情報
            COMM_STATE_ExtraTemp2TblName1,			// テンプレート「2.デジタルセンサ選択」通信状態：デジタルセンサ名称取得
            COMM_STATE_ExtraTemp2TblName2,			// テンプレート「2.デジタルセンサ選択」通信状態：アナログセンサ名称取得
            COMM_STATE_ExtraTemp2TblName3,			// テンプレート「2.デジタルセンサ選択」通信状態：センサ選択名称1取得
            COMM_STATE_ExtraTemp2TblComGet,			// テンプレート「2.デジタルセンサ選択」通信状態：「2.デジタルセンサ選択」共通用Get
            COMM_STATE_ExtraTemp2TblComRead,		// テンプレート「2.デジタルセンサ選択」通信状態：「2.デジタルセンサ選択」共通用Read
            COMM_STATE_ExtraTemp2TblComWrite,		// テンプレート「2.デジタルセンサ選択」通信状態：「2.デジタルセンサ選択」共通用write
            COMM_STATE_ExtraTemp2TblComGet2,		// テンプレート「2.デジタルセンサ選択」通信状態：テーブル切替完了確認Get
            COMM_STATE_ExtraTemp2Tbl1Get,			// テンプレート「2.デジタルセンサ選択」通信状態：デジタルセンサ選択1			Get
            COMM_STATE_ExtraTemp2Tbl1Read,			//                                            デジタルセンサ選択1			Read
            COMM_STATE_ExtraTemp2Tbl1Write,			//                                            デジタルセンサ選択1			Write
            COMM_STATE_ExtraTemp2Tbl2Get,			// テンプレート「2.デジタルセンサ選択」通信状態：デジタルセンサ選択2			Get
            COMM_STATE_ExtraTemp2Tbl2Read,			//                                            デジタルセンサ選択2			Read
            COMM_STATE_ExtraTemp2Tbl2Write,			//                                            デジタルセンサ選択2			Write
            COMM_STATE_ExtraTemp2Tbl3Get,			// テンプレート「2.デジタルセンサ選択」通信状態：デジタルセンサ選択3			Get
            COMM_STATE_ExtraTemp2Tbl3Read,			//                                            デジタルセンサ選択3			Read
            COMM_STATE_ExtraTemp2Tbl3Write,			//                                            デジタルセンサ選択3			Write
            COMM_STATE_ExtraTemp2Tbl4Get,			// テンプレート「2.デジタルセンサ選択」通信状態：アナログセンサ選択1			Get
            COMM_STATE_ExtraTemp2Tbl4Read,			//                                            アナログセンサ選択1			Read
            COMM_STATE_ExtraTemp2Tbl4Write,			//                                            アナログセンサ選択1			Write

            COMM_STATE_ExtraTemp3ManageInf,			// テンプレート「3.機能設定」管理情報
            COMM_STATE_ExtraTemp3ItemName1,			// テンプレート「3.機能設定」通信状態：テンプレート名称
            COMM_STATE_ExtraTemp3ItemName2,			// テンプレート「3.機能設定」通信状態：アイテム名称
            COMM_STATE_ExtraTemp3ItemName3,			// テンプレート「3.機能設定」通信状態：オプション選択名称1
            COMM_STATE_ExtraTemp3ItemName4,			// テンプレート「3.機能設定」通信状態：オプション選択名称2
            COMM_STATE_ExtraTemp3ItemName5,			// テンプレート「3.機能設定」通信状態：オプション選択名称3
            COMM_STATE_ExtraTemp3ItemName6,			// テンプレート「3.機能設定」通信状態：オプション選択名称4
            COMM_STATE_ExtraTemp3ItemDataGet,		// テンプレート「3.機能設定」通信状態：アイテムデータGet
            COMM_STATE_ExtraTemp3ItemDataRead,		// テンプレート「3.機能設定」通信状態：アイテムデータRead
            COMM_STATE_ExtraTemp3ItemDataWrite,		// テンプレート「3.機能設定」通信状態：アイテムデータWrite

            COMM_STATE_ExtraTemp4ManageInf,			// テンプレート「4.追加設定」管理情報
            COMM_STATE_ExtraTemp4SelName1,			// テンプレート「4.追加設定」通信状態：センサ選択名称1取得
            COMM_STATE_ExtraTemp4SelName2,			// テンプレート「4.追加設定」通信状態：センサ選択名称2取得
            COMM_STATE_ExtraTemp4SelName3,			// テンプレート「4.追加設定」通信状態：センサ選択名称3取得
            COMM_STATE_ExtraTemp4DataGet,			// テンプレート「4.追加設定」通信状態：データGet
            COMM_STATE_ExtraTemp4DataRead,			// テンプレート「4.追加設定」通信状態：データRead
            COMM_STATE_ExtraTemp4DataWrite,			// テンプレート「4.追加設定」通信状態：データWrite

            /// <summary>
            /// Although this group is declared after ExtraTemp4, it is reached from extra-setting
            /// index 4, and the 3-2 group from index 5.
            /// </summary>
            COMM_STATE_ExtraTemp2_2ManageInf,		// テンプレート「2-2.パターン時間設定」管理情報
            COMM_STATE_ExtraTemp2_2TblName1,		// テンプレート「2-2.パターン時間設定」通信状態：テーブル名称1
            COMM_STATE_ExtraTemp2_2TblName2,		// テンプレート「2-2.パターン時間設定」通信状態：テーブル名称2
            COMM_STATE_ExtraTemp2_2TblName3,		// テンプレート「2-2.パターン時間設定」通信状態：テーブル名称3
            COMM_STATE_ExtraTemp2_2TblName4,		// テンプレート「2-2.パターン時間設定」通信状態：テーブル名称4
            COMM_STATE_ExtraTemp2_2TblName5,		// テンプレート「2-2.パターン時間設定」通信状態：テーブル名称5
            COMM_STATE_ExtraTemp2_2TblName6,		// テンプレート「2-2.パターン時間設定」通信状態：テーブル名称6
            COMM_STATE_ExtraTemp2_2TblComGet,		// テンプレート「2-2.パターン時間設定」通信状態：「2-2.パターン時間設定」テーブル共通用Get
            COMM_STATE_ExtraTemp2_2TblComRead,		// テンプレート「2-2.パターン時間設定」通信状態：「2-2.パターン時間設定」テーブル共通用Read
            COMM_STATE_ExtraTemp2_2TblComWrite,		// テンプレート「2-2.パターン時間設定」通信状態：「2-2.パターン時間設定」テーブル共通用Write
            COMM_STATE_ExtraTemp2_2TblComGet2,		// テンプレート「2-2.パターン時間設定」通信状態：パターン時間設定課題番号取得
            COMM_STATE_ExtraTemp2_2TblComGet3,		// テンプレート「2-2.パターン時間設定」通信状態：パターン時間設定テーブル課題設定取得

            COMM_STATE_ExtraTemp2_2Tbl1Get,			// テンプレート「2-2.パターン時間設定」通信状態：パターン時間設定Get
            COMM_STATE_ExtraTemp2_2Tbl1Read,		//                                            パターン時間設定Read
            COMM_STATE_ExtraTemp2_2Tbl1Write,		//                                            パターン時間設定Write
            COMM_STATE_ExtraTemp2_2Tbl2Get,			// テンプレート「2-2.パターン時間設定」通信状態：タイマ設定Get
            COMM_STATE_ExtraTemp2_2Tbl2Read,		//                                            タイマ設定Read
            COMM_STATE_ExtraTemp2_2Tbl2Write,		//                                            タイマ設定Write
            COMM_STATE_ExtraTemp2_2Tbl3Get,			// テンプレート「2-2.パターン時間設定」通信状態：カウント設定Get
            COMM_STATE_ExtraTemp2_2Tbl3Read,		//                                            カウント設定Read
            COMM_STATE_ExtraTemp2_2Tbl3Write,		//                                            カウント設定Write
            COMM_STATE_ExtraTemp2_2Tbl4Get,			// テンプレート「2-2.パターン時間設定」通信状態：ΔT設定Get
            COMM_STATE_ExtraTemp2_2Tbl4Read,		//                                            ΔT設定Read
            COMM_STATE_ExtraTemp2_2Tbl4Write,		//                                            ΔT設定Write
            COMM_STATE_ExtraTemp2_2Tbl5Get,			// テンプレート「2-2.パターン時間設定」通信状態：トルク設定Get
            COMM_STATE_ExtraTemp2_2Tbl5Read,		//                                            トルク設定Read
            COMM_STATE_ExtraTemp2_2Tbl5Write,		//                                            トルク設定Write
            COMM_STATE_ExtraTemp2_2Tbl6Get,			// テンプレート「2-2.パターン時間設定」通信状態：流量設定Get
            COMM_STATE_ExtraTemp2_2Tbl6Read,		//                                            流量設定Read
            COMM_STATE_ExtraTemp2_2Tbl6Write,		//                                            流量設定Write
            COMM_STATE_ExtraTemp2_2Tbl7Get,			// テンプレート「2-2.パターン時間設定」通信状態：圧力設定Get
            COMM_STATE_ExtraTemp2_2Tbl7Read,		//                                            圧力設定Read
            COMM_STATE_ExtraTemp2_2Tbl7Write,		//                                            圧力設定Write
            COMM_STATE_ExtraTemp2_2Tbl8Get,			// テンプレート「2-2.パターン時間設定」通信状態：送り率設定Get
            COMM_STATE_ExtraTemp2_2Tbl8Read,		//                                            送り率設定Read
            COMM_STATE_ExtraTemp2_2Tbl8Write,		//                                            送り率設定Write

            COMM_STATE_ExtraTemp3_2ManageInf,		// テンプレート「3-2.チェック位置設定」管理情報
            COMM_STATE_ExtraTemp3_2ItemName1,		// テンプレート「3-2.チェック位置設定」通信状態：テーブル名称
            COMM_STATE_ExtraTemp3_2ItemName2,		// テンプレート「3-2.チェック位置設定」通信状態：対象軸名称1
            COMM_STATE_ExtraTemp3_2ItemName3,		// テンプレート「3-2.チェック位置設定」通信状態：対象軸名称2
            COMM_STATE_ExtraTemp3_2ItemName4,		// テンプレート「3-2.チェック位置設定」通信状態：対象軸名称3
            COMM_STATE_ExtraTemp3_2ItemName5,		// テンプレート「3-2.チェック位置設定」通信状態：対象軸名称4
            COMM_STATE_ExtraTemp3_2ItemName6,		// テンプレート「3-2.チェック位置設定」通信状態：対象軸名称5
            COMM_STATE_ExtraTemp3_2ItemDataGet,		// テンプレート「3-2.チェック位置設定」通信状態：データGet
            COMM_STATE_ExtraTemp3_2ItemDataRead,	// テンプレート「3-2.チェック位置設定」通信状態：データRead
            COMM_STATE_ExtraTemp3_2ItemDataWrite,	// テンプレート「3-2.チェック位置設定」通信状態：データWrite

            COMM_STATE_ExtraToolInf,				// 通信状態：テンプレート追加オプション・工具情報

            COMM_STATE_TabOrder,					// 通信状態：テンプレートオーダ
            COMM_STATE_TabInsert,					// 通信状態：テンプレートコマンド実行

            COMM_STATE_ExtraTempSetFirst,			// 通信状態：テンプレート追加初期化
            COMM_STATE_ExtraTempSetNext,			// 通信状態：テンプレート追加次へ

            /// <summary>
            /// StateCheck returns -2 for this state, which makes UDSonCanTransmissionStage leave
            /// its loop with success and clear m_bIsAddList.
            /// </summary>
            COMM_STATE_NEXT_UNIT,					// unit 読込み処理へ進む
            /// <summary>
            /// The transmission loop runs while m_State differs from this value. GetFirstState also
            /// returns it for unsupported cases, so no step runs at all.
            /// </summary>
            COMM_STATE_FINISH,						// 終了
            /// <summary>
            /// StateCheck returns -1 for this state, which makes the transmission loop report
            /// failure.
            /// </summary>
            COMM_STATE_STOP							// 中止
        }
        #endregion

        // コマンド情報
        private class CommandInfo
        {
            /// <summary>
            /// Base identifier that GetFunctionDID shifts by template number. Template 1 uses it
            /// unchanged.
            /// </summary>
            public ushort did;
            public byte sid;
            public byte ti;
            public byte fc;
            public EnableCheckFunc fEnable_Init;
            public RcvTaskFunc fRcvTask;

            /// <summary>
            /// Stores the arguments as given, with no validation. All fields stay public and
            /// mutable afterwards.
            /// </summary>
            public CommandInfo(ushort did, byte sid, byte ti, byte fc, EnableCheckFunc fEn, RcvTaskFunc fTask)
            {
                this.did = did;
                this.sid = sid;
                this.ti = ti;
                this.fc = fc;
                this.fEnable_Init = fEn;
                this.fRcvTask = fTask;
            }
        }

        /// <summary>
        /// Searches m_arExtraSetting from idx for the first nonzero entry and queues two states:
        /// ExtraTempSetFirst, then that template's ManageInf state. Example: settings {0,0,1,…}
        /// with idx 0 stop at ii=2 and queue ExtraTempSetFirst then ExtraTemp3ManageInf. If no
        /// entry from idx onwards is nonzero, including when idx is at or past the array length,
        /// TabOrder and TabInsert are queued instead.
        /// </summary>
        private void CommStateNextTempEnqueue(FST_Data data, int idx)
        {
            CommunicationUDSonCanFunc.CanCommState[] arState = null;
            for (int ii = idx; ii < data.m_Info.m_Mac.m_arExtraSetting.Length; ii++)
            {
                if (data.m_Info.m_Mac.m_arExtraSetting[ii] != 0)
                {
                    arState = new CommunicationUDSonCanFunc.CanCommState[2];
                    arState[0] = CommunicationUDSonCanFunc.CanCommState.COMM_STATE_ExtraTempSetFirst;
                    switch (ii)
                    {
                        case 0: arState[1] = CommunicationUDSonCanFunc.CanCommState.COMM_STATE_ExtraTemp1ManageInf; break;
                        case 1: arState[1] = CommunicationUDSonCanFunc.CanCommState.COMM_STATE_ExtraTemp2ManageInf; break;
                        case 2: arState[1] = CommunicationUDSonCanFunc.CanCommState.COMM_STATE_ExtraTemp3ManageInf; break;
                        case 3: arState[1] = CommunicationUDSonCanFunc.CanCommState.COMM_STATE_ExtraTemp4ManageInf; break;
                        case 4: arState[1] = CommunicationUDSonCanFunc.CanCommState.COMM_STATE_ExtraTemp2_2ManageInf; break;
                        case 5: arState[1] = CommunicationUDSonCanFunc.CanCommState.COMM_STATE_ExtraTemp3_2ManageInf; break;
                    }
                    // Only the first enabled template is queued per call. Later ones are reached
                    // only by a further call with a larger idx.
                    break;
                }
            }
            // A null arState means the scan found nothing, so the run moves on to the tab order
            // and insert steps.
            if (arState == null)
            {
                CommStateEnqueue(CommunicationUDSonCanFunc.CanCommState.COMM_STATE_TabOrder);
                CommStateEnqueue(CommunicationUDSonCanFunc.CanCommState.COMM_STATE_TabInsert);
            }
            else
            {
                CommStateEnqueue(arState);
            }
        }

        private void CommStateClear()
        {
            CommStateQueue.Clear();
        }

        /// <summary>
        /// Takes the oldest queued state. There is no fallback value, so callers should make sure
        /// something is queued.
        /// </summary>
        private CanCommState CommStateDequeue()
        {
            return (CanCommState)CommStateQueue.Dequeue();
        }

        private CanCommState CommStatePeek()
        {
            return (CanCommState)CommStateQueue.Peek();
        }

        private void CommStateEnqueue(CommunicationUDSonCanFunc.CanCommState State)
        {
            CommStateQueue.Enqueue(State);
        }

        /// <summary>
        /// Adds the states in array order, so arState[0] is handled before arState[1]. A null array
        /// adds nothing.
        /// </summary>
        private void CommStateEnqueue(CommunicationUDSonCanFunc.CanCommState[] arState)
        {
            if (arState != null)
            {
                for (int ii = 0; ii < arState.Length; ii++)
                {
                    CommStateEnqueue(arState[ii]);
                }
            }
        }

        /// <summary>
        /// Resets all error counters, so a new run never inherits failures from an earlier one.
        /// ROMRead, E2PRead and E2PWrite all begin at MachineInf. Any other case yields FINISH,
        /// which makes the caller skip its loop and report success.
        /// </summary>
        private CanCommState GetFirstState(TransmissionStateCase StateCase)
        {
            ErrorCountClear();
            CanCommState state = CanCommState.COMM_STATE_FINISH;
            switch (StateCase)
            {
                case TransmissionStateCase.ROMRead:
                    state = CanCommState.COMM_STATE_MachineInf;
                    break;
                case TransmissionStateCase.E2PRead:
                    state = CanCommState.COMM_STATE_MachineInf;
                    break;
                case TransmissionStateCase.E2PWrite:
                    state = CanCommState.COMM_STATE_MachineInf;
                    break;
                default:
                    break;
            }
            return state;
        }


        /// <summary>
        /// Wraps one unit's transfer with unit setup and teardown. It returns -1 on any failure, 1
        /// when a ROMRead ends with m_bIsAddList false, and 0 otherwise. Example: a run stopped by
        /// COMM_STATE_NEXT_UNIT clears m_bIsAddList, so a ROMRead then returns 1 once unit end and
        /// disable succeed.
        /// </summary>
        private int UDSonCanTransmissionStage(TransmissionStateCase StateCase, FST_Data data, int nUnitIdx)
        {
            // Stays false here and is passed to both FSTCommUnit calls on the failure path.
            bool bMsg = false;
            // Only ROMRead enables and starts the unit first. The other cases go straight to the
            // transfer.
            if (StateCase == TransmissionStateCase.ROMRead && (FSTCommUnitEnable(nUnitIdx) == false || FSTCommUnitStart(nUnitIdx) == false))
            {
                return -1;
            }

            // Cleared before the run so that the check below sees only table-data errors raised
            // during this transfer.
            _tabDataError = false;
            if (UDSonCanTransmissionStage(StateCase, data) == false)
            {
                // On a failed transfer the unit is called with the Sequence and COffice options.
                // Unit end and disable are not reached on this path.
                FSTCommUnit(nUnitIdx, (int)FSTComm_Option.FSTCOMM_OPT_Sequence, true, bMsg);
                FSTCommUnit(nUnitIdx, (int)FSTComm_Option.FSTCOMM_OPT_COffice, true, bMsg);
                return -1;
            }

            // Table-data errors fail the stage only for ROMRead. For the other cases they are
            // ignored here.
            if (_tabDataError && StateCase == TransmissionStateCase.ROMRead)
            {
                FSTCommMsgBox(CommMsg.COMM_MSG_TabData_Err);
                return -1;
            }

            // Teardown runs for every case after a successful transfer. Either call failing turns
            // the whole stage into -1.
            if (FSTCommUnitEnd(nUnitIdx) == false || FSTCommUnitDisable(nUnitIdx) == false)
            {
                return -1;
            }

            if (false == m_bIsAddList && (StateCase == TransmissionStateCase.ROMRead))
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Each pass runs the current state through TransmissionLoopFunc and then lets StateCheck
        /// decide: -1 means stop with failure, -2 means leave early with success, a positive value
        /// means rerun the same state after 5 ms, and 0 means advance through GetNextState. Nothing
        /// in this loop resets the error counters, so reruns continue until they reach the limit
        /// StateCheck enforces.
        /// </summary>
        private bool UDSonCanTransmissionStage(TransmissionStateCase StateCase, FST_Data data)
        {
            // Drops any states left queued by an earlier run before choosing the entry state.
            CommStateQueue.Clear();

            m_State = GetFirstState(StateCase);

            while (m_State != CanCommState.COMM_STATE_FINISH)
            {
                TransmissionLoopFunc(m_State, data);

                // #58156 対策追加
                if ((m_State == CanCommState.COMM_STATE_TabInsert) && (m_ErrCntA >= 3))
                {
                    // For TabInsert with three or more response errors, StateCheck is bypassed.
                    // That step therefore advances instead of showing the response-error message
                    // and aborting.
                    m_State = GetNextState(StateCase, data);
                    continue;
                }

                int State = StateCheck(StateCase, data);
                if (State == -1)
                {
                    return false;
                }
                else if (State == -2)
                {
                    m_bIsAddList = false;
                    return true;
                }
                else if (State != 0)
                {
                    // ちょっと起きる
                    CommonFunc.Sleep(5);
                    // m_State is left unchanged, so the same step is executed again on the next
                    // pass.
                    continue;
                }

                m_State = GetNextState(StateCase, data);
            }

            // Tops progress up to the full 1000. Example: at 640 this adds 360.
            UpdateProgress(1000 - m_nProgressValue);

            return true;
        }


        /// <summary>
        /// Conditions are checked in priority order: STOP gives -1, NEXT_UNIT gives -2, any nonzero
        /// error counter gives 1 (retry) until one reaches 3, and otherwise the result is 0.
        /// Example: A=1, C=0, D=0 returns 1, while A=3 shows the response error and returns -1.
        /// </summary>
        private int StateCheck(TransmissionStateCase StateCase, FST_Data data)
        {
            if (m_State == CanCommState.COMM_STATE_STOP)
            {
                return -1;
            }
            else if (m_State == CanCommState.COMM_STATE_NEXT_UNIT)
            {
                //次ユニットに進まないといけないときは、Loopが抜けるように-2を返却
                return -2;
            }
            else if (m_ErrCntA != 0 || m_ErrCntC != 0 || m_ErrCntD != 0)/* 通信不良発生時 */
            {
                // Three is the limit for each counter separately. Only one message is shown,
                // picked in A, C, D order.
                if (m_ErrCntA >= 3 || m_ErrCntC >= 3 || m_ErrCntD >= 3)/* 通信不良規定回数を超えた時 */
                {
                    if (m_ErrCntA >= 3)
                    {
                        FSTCommMsgBox(CommMsg.COMM_MSG_Response_Err);
                    }
                    else if (m_ErrCntC >= 3)
                    {
                        FSTCommMsgBox(CommMsg.COMM_MSG_SUMcheck_Err);
                    }
                    else if (m_ErrCntD >= 3)
                    {
                        FSTCommMsgBox(CommMsg.COMM_MSG_System_Err);
                        // Only the D counter is reset after its message. A and C keep their values
                        // until the next ErrorCountClear.
                        m_ErrCntD = 0;
                    }

                    // Setting FINISH means the outer while loop would also end if it were
                    // re-entered without a new first state.
                    m_State = CanCommState.COMM_STATE_FINISH;
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
            return 0;
        }


        /// <summary>
        /// Waits for one reply frame on CANID_TOTOOL and copies it into m_ReceptionBuf.canData. It
        /// treats 0x7F in byte 1, the UDS negative-response service ID, as a failure. Unlike
        /// ReceivedEndWait, it neither parses the frame nor touches m_Mutex. A failed read, a
        /// negative response and any exception each add one to m_ErrCntA and return false.
        /// </summary>
        private bool ReceivedEndWaitEx()
        {
            byte[] pCanData = new byte[CAN_DATA_LENGTH];		// CAN受信データ
            Canlib.canStatus canStat = 0;		// CAN受信ステータス
            int Identifier;						// ID番号

            try
            {
                while (true)
                {
                    Identifier = 0;
                    if (m_UDSonCan.ReadData(ref Identifier, ref pCanData, ref canStat) == false)
                    {
                        m_ErrCntA++;
                        return false;
                    }

                    // Frames from other identifiers are skipped without limit. The loop ends only
                    // on a tool frame, a failed read or an exception.
                    if (Identifier != CANID_TOTOOL)
                    {
                        continue;
                    }

                    // The whole CAN_DATA_LENGTH bytes are copied, whatever length the frame
                    // actually carried.
                    CopyArray(pCanData, m_ReceptionBuf.canData, CAN_DATA_LENGTH);
                    // 否定応答チェック
                    if (m_ReceptionBuf.canData[1] == 0x7F)
                    {
                        m_ErrCntA++;
                        return false;
                    }

                    // A short pause after a good reply, before control returns to the state
                    // machine.
                    CommonFunc.Sleep(5);
                    break;
                }
            }
            catch (Exception)
            {
                m_ErrCntA++;
                return false;
            }

            return true;
        }


        /// <summary>
        /// Reads until a complete answer to the current request has arrived, and takes part in
        /// ISO-TP segmentation in both directions. The caller must hold m_Mutex, because every
        /// return path releases it exactly once: three error returns, the exception return, and the
        /// two breaks that lead to true. Failures add one to m_ErrCntA.
        /// </summary>
        private bool ReceivedEndWait()
        {
            byte[] pCanData = new byte[CAN_DATA_LENGTH];		// CAN受信データ
            Canlib.canStatus canStat = 0;		// CAN受信ステータス
            int Identifier;						// ID番号

            // Resets the receive buffer so that fields from an earlier exchange cannot be mixed
            // into this one.
            m_ReceptionBuf.DataInit();

            try
            {
                while (true)
                {
                    Identifier = 0;
                    if (m_UDSonCan.ReadData(ref Identifier, ref pCanData, ref canStat) == false)
                    {
                        m_ErrCntA++;
                        m_Mutex.ReleaseMutex();
                        return false;
                    }

                    // Only the tool's identifier matters. Other traffic is skipped and the loop
                    // keeps reading.
                    if (Identifier != CANID_TOTOOL)
                    {
                        // 工具向けCAN ID以外は破棄 
                        continue;
                    }

                    // 受信データを覚えておく
                    CopyArray(pCanData, m_ReceptionBuf.canData, CAN_DATA_LENGTH);

                    // 受け取ったデータを解析する
                    if (m_ReceptionBuf.AnalyzeData() == false || m_ReceptionBuf.bIsNResponse)
                    {
                        // Either an unparsable frame or a negative response ends the wait as a
                        // response error.
                        m_ErrCntA++;
                        m_Mutex.ReleaseMutex();
                        return false;
                    }

                    // 来るはずだったものがきたらループを抜ける
                    // flameTypeが CFだったら終わり
                    if (m_ReceptionBuf.frameType == CommunicationUDSonCanBuf.FRAME_TYPE.CF)
                    {
                        // UDSの長さ情報はＦＴＷを含んで3がオフセットになるのSIDDIDの問題でもう四バイト減らさないといけない
                        if (m_ReceptionBuf.funcDataOffset >= (m_ReceptionBuf.msgLen - CommunicationUDSonCanBuf.SID_ADD_DID_LENGTH))
                        {
                            // Reached once funcDataOffset reaches msgLen minus SID_ADD_DID_LENGTH,
                            // meaning all segmented payload has arrived. A CF below that point
                            // falls through and the loop reads the next frame.
                            CommonFunc.Sleep(5);
                            m_Mutex.ReleaseMutex();
                            break;
                        }
                    }
                    else if ((m_ReceptionBuf.frameType == CommunicationUDSonCanBuf.FRAME_TYPE.FF) && (m_ReceptionBuf.msgLen > 6))
                    {
                        // ファーストフレームでかつ４バイト以上あったら複数フレーム
                        if (m_TransmissionBuf.did != m_ReceptionBuf.did)
                        {
                            // A first frame that answers a different DID than the one sent is
                            // rejected before any flow control is sent.
                            m_ErrCntA++;
                            m_Mutex.ReleaseMutex();
                            return false;
                        }

                        // Reuses the receive buffer to build the flow-control frame, which is
                        // copied into the transmit buffer and sent. The loop then continues to
                        // collect the consecutive frames. A first frame with msgLen of 6 or less
                        // does not take this branch and ends the wait through the final else.
                        m_ReceptionBuf.frameType = CommunicationUDSonCanBuf.FRAME_TYPE.FC;
                        m_ReceptionBuf.CombineData();

                        CopyArray(m_ReceptionBuf.canData, m_TransmissionBuf.canData, CAN_DATA_LENGTH);
                        UDSonCanTransmission();

                    }
                    else if (m_ReceptionBuf.frameType == CommunicationUDSonCanBuf.FRAME_TYPE.FC)
                    {
                        // The tool's flow control answers our own segmented request. Its block
                        // size and STmin are adopted, and the block count restarts at zero before
                        // sending.
                        m_TransmissionBuf.bs = m_ReceptionBuf.bs;
                        m_TransmissionBuf.sTmin = m_ReceptionBuf.sTmin;
                        m_TransmissionBuf.cfInBlock = 0;

                        // CombineData builds the next consecutive frame and returns false when
                        // none remain. Each frame is sent after a sleep whose argument is the
                        // received sTmin. After that the loop keeps reading for the reply.
                        m_TransmissionBuf.frameType = CommunicationUDSonCanBuf.FRAME_TYPE.CF;
                        while (m_TransmissionBuf.CombineData())
                        {
                            CommonFunc.Sleep(m_TransmissionBuf.sTmin);
                            UDSonCanTransmission();
                        }
                    }
                    else if (m_ReceptionBuf.frameType == CommunicationUDSonCanBuf.FRAME_TYPE.SF && m_TransmissionBuf.did != m_ReceptionBuf.did)
                    {
                        // シングルフレームでIDが違ったらエラー
                        m_ErrCntA++;
                        // A single frame for another DID is a response error.
                        m_Mutex.ReleaseMutex();
                        return false;
                    }
                    else
                    {
                        // 想定内パターンにあてはまらないデータパターンの場合
                        CommonFunc.Sleep(5);
                        // Covers a single frame matching the requested DID and any other pattern
                        // not handled above. Both end the wait with success after 5 ms.
                        m_Mutex.ReleaseMutex();
                        break;
                    }
                }
            }
            catch (Exception)
            {
                m_ErrCntA++;
                m_Mutex.ReleaseMutex();
                return false;
            }

            return true;
        }
        /// <summary>
        /// Zeroes the three counters that StateCheck compares against 3. GetFirstState calls it at
        /// the start of every run.
        /// </summary>
        private void ErrorCountClear()
        {
            m_ErrCntA = 0;
            m_ErrCntC = 0;
            m_ErrCntD = 0;
        }

        /// <summary>
        /// For ROMRead the kill-switch warning is always shown. For other stages it is shown only
        /// when ToolOption is nonzero. The returned result comes only from the start-info message,
        /// and the warning's result is discarded.
        /// </summary>
        private DialogResult CommStartWarning(Byte ToolOption)
        {
            if (m_TransmissionStage != TransmissionStateCase.ROMRead)
            {
                if (ToolOption != 0)
                {
                    FSTCommMsgBox(CommMsg.COMM_MSG_KillSw_Warn);

                }
            }
            else
            {
                FSTCommMsgBox(CommMsg.COMM_MSG_KillSw_Warn);
            }
            return FSTCommMsgBox(CommMsg.COMM_MSG_Start_Info);

        }

        /// <summary>
        /// Places the template number above the low three bits. Example: m_TemplateSet 2 and fc 5
        /// give (2&lt;&lt;3)+5 = 21 (0x15). Only the low 8 bits survive the cast, so template 32
        /// and above wrap.
        /// </summary>
        private byte GetFunctionCode(byte fc)
        {
            return (byte)((m_TemplateSet << 3) + fc);
        }


        /// <summary>
        /// Maps a template-1 DID to the matching DID of template m_TemplateSet. Each recognised
        /// range has a stride equal to its own width (0x540–0x548 is 9 IDs with stride 9), so
        /// blocks for successive templates lie back to back. Template numbers of 1 or less, and
        /// DIDs outside every listed range, come back unchanged. Example: 0x540 with template 3
        /// gives 0x540 + 2*9 = 0x552.
        /// </summary>
        private ushort GetFunctionDID(CommandInfo cmdInfo)
        {
            ushort NowDID = cmdInfo.did;
            ushort AddWord = 0;
            if (m_TemplateSet <= 1)
            {
                return NowDID;
            }

            ushort NowTemp = (ushort)(m_TemplateSet - 1);

            // From template 11 onwards, this range restarts at a separate base. Template 11 gives
            // 0x540 + 0x3C0 = 0x900, and template 12 gives 0x909.
            if (NowDID >= 0x540 && NowDID <= 0x548)
            {
                AddWord = 9;
                if (m_TemplateSet >= 11)
                {
                    int NowTempWork = m_TemplateSet - 11;
                    ushort Base780 = 0x3C0;
                    NowDID += (ushort)(Base780 + NowTempWork * AddWord);
                }
                else
                {
                    NowDID += (ushort)(NowTemp * AddWord);
                }
            }
            else if ((NowDID >= 0x730) && (NowDID <= 0x734))
            {
                AddWord = 5;
                if (m_TemplateSet >= 11)
                {
                    int NowTempWork = m_TemplateSet - 11;
                    ushort Base45A = 0x338;
                    NowDID += (ushort)(Base45A + NowTempWork * AddWord);
                }
                else
                {
                    NowDID += (ushort)(NowTemp * AddWord);
                }
            }
            else if ((NowDID >= 0x5A0) && (NowDID <= 0x5A9))
            {
                AddWord = 10;
                NowDID += (ushort)(NowTemp * AddWord);
            }
            else if ((NowDID >= 0x770) && (NowDID <= 0x774))
            {
                AddWord = 5;
                NowDID += (ushort)(NowTemp * AddWord);
            }
            else if ((NowDID >= 0x670) && (NowDID <= 0x677))
            {

                AddWord = 8;
                NowDID += (ushort)(NowTemp * AddWord);
            }
            else if ((NowDID == 0x7E0))/* シンプルテンプレート */
            {
                // Single-DID entries step by one per template. Example: template 4 turns 0x7E0
                // into 0x7E3.
                NowDID += NowTemp;
            }
            else if ((NowDID >= 0x6C0) && (NowDID <= 0x6C4))/* オプション制御G */
            {
                // A 5-wide block with a split at template 11. Example: 0x6C0 with template 11
                // gives 0x6C0 + 0x678 = 0xD38.
                AddWord = 5;
                if (m_TemplateSet >= 11)
                {
                    int NowTempWork = m_TemplateSet - 11;
                    ushort Base698 = 0x678;
                    NowDID += (ushort)(Base698 + NowTempWork * AddWord);
                }
                else
                {
                    NowDID += (ushort)(NowTemp * AddWord);
                }
            }
            else if ((NowDID == 0x7F0))/* 通信IO */
            {
                // Steps by one per template. From template 11 it restarts at an extra 0x642, so
                // template 11 turns 0x7F0 into 0xE32.
                if (m_TemplateSet >= 11)
                {
                    int NowTempWork = m_TemplateSet - 11;
                    ushort Base672 = 0x642;
                    NowDID += (ushort)(Base672 + NowTempWork);
                }
                else
                {
                    NowDID += NowTemp;
                }
            }
            else if ((NowDID >= 0xB30) && (NowDID <= 0xB41))
            {
                // 0xB30–0xB41 spans 18 IDs, so the stride of 18 packs each template's block right
                // after the previous one.
                AddWord = 18;
                NowDID += (ushort)(NowTemp * AddWord);
            }
            else if ((NowDID >= 0xD6A) && (NowDID <= 0xD72))
            {
                AddWord = 9;
                NowDID += (ushort)(NowTemp * AddWord);
            }
            else if ((NowDID >= 0xC98) && (NowDID <= 0xC9F))
            {
                AddWord = 8;
                NowDID += (ushort)(NowTemp * AddWord);
            }
            else if (NowDID == 0xE1E)
            {
                NowDID += NowTemp;
            }
            // All additions are cast to ushort, so a result above 0xFFFF would wrap.
            return NowDID;
        }

        private void TemplateSetNext()
        {
            // Advances the template whose DIDs and function codes the next commands use.
            m_TemplateSet++;
        }


        private void TemplateSetFirst()
        {
            // Template 1 makes GetFunctionDID return base DIDs and GetFunctionCode add 8 to fc.
            m_TemplateSet = 1;
        }

        /// <summary>
        /// Adds to the running total, caps it at 1000 and reports (1000, current) to the callback
        /// if one is set. Example: 950 plus 80 reports 1000. There is no lower bound, so a negative
        /// value lowers the total.
        /// </summary>
        private void UpdateProgress(int nAddValue)
        {
            m_nProgressValue += nAddValue;
            if (m_nProgressValue > 1000)
            {
                m_nProgressValue = 1000;
            }

            if (m_UpdatePbFunc != null)
            {
                m_UpdatePbFunc((int)1000, m_nProgressValue);
            }
        }

        private void SetUnitId(FST_Data fstData, bool[] unitId)
        {
            // The loop length comes from m_arUnitID, so both unitId and m_arUnitId must have at
            // least that many entries.
            for (int ii = 0; ii < m_arUnitID.Length; ii++)
            {
                if (unitId[ii] == true)
                {
                    // Each flag is stored as 1 for true and 0 for false.
                    fstData.m_Info.m_Mac.m_arUnitId[ii] = 1;
                }
                else
                {
                    fstData.m_Info.m_Mac.m_arUnitId[ii] = 0;
                }
            }
        }

        private void GetUnitId(FST_Data fstData, bool[] unitId)
        {
            for (int ii = 0; ii < m_arUnitID.Length; ii++)
            {
                // Only zero reads back as false. Any other byte value counts as enabled.
                if (fstData.m_Info.m_Mac.m_arUnitId[ii] == 0x00)
                {
                    unitId[ii] = false;
                }
                else
                {
                    unitId[ii] = true;
                }
            }
        }

        public bool StartMonThread()
        {
            // The bus flag is cleared before opening. If CanOpen fails, no thread is started and
            // false is returned.
            m_UDSonCan.CanBusOn = false;
            if (!CanOpen())
            {
                return false;
            }

            // A background thread does not keep the process alive on exit.
            _monitorThread = new Thread(new ThreadStart(MonThreadMain));
            _monitorThread.IsBackground = true;
            _monitorThread.Name = "monitorThread";
            _monitorThread.Start();
            return true;
        }

        public bool StopMonThread()
        {
            // Nothing to stop, so it counts as success.
            if (_monitorThread == null)
            {
                return true;
            }

            // Thread.Abort is used, and then the code polls every 100 ms until the thread reaches
            // Aborted or Stopped. If the thread never reaches either state, this call blocks.
            _monitorThread.Abort();
            // A thread that never reaches Aborted or Stopped makes this loop wait indefinitely.
            while ((_monitorThread.ThreadState & (ThreadState.Aborted | ThreadState.Stopped)) == 0)
            {
                Thread.Sleep(100);
            }
            _monitorThread = null;
            // Marks all monitor channels offline once reading has stopped. The mutex is replaced
            // next because an abort between WaitOne and ReleaseMutex would leave the old one held
            // by a dead thread.
            CommonFunc.SetAllMonChOffLine();

            // Mutex再初期化
            m_Mutex = new System.Threading.Mutex();

            return true;
        }

        /// <summary>
        /// Reads CAN frames forever, one read per turn, and publishes frames whose identifier
        /// CommonFunc knows about. It exits only when StopMonThread aborts it.
        /// </summary>
        private void MonThreadMain()
        {
            byte[] canData = new byte[CAN_DATA_LENGTH];
            int identifier = 0;
            int canDataLen = 0;
            while (true)
            {
                // Clears the buffer so bytes from an earlier, longer frame cannot leak into a
                // shorter one.
                Array.Clear(canData, 0, CAN_DATA_LENGTH);
                // The mutex is held for a single read only, so the transfer code can take it
                // between reads and keep the monitor off the bus during an exchange.
                m_Mutex.WaitOne();
                bool bRet = m_UDSonCan.ReadData(ref identifier, ref canData, ref canDataLen, 1000);
                m_Mutex.ReleaseMutex();
                // Any failed read, including one that simply receives nothing, marks every channel
                // offline before trying again.
                if (!bRet)
                {
                    CommonFunc.SetAllMonChOffLine();
                    continue;
                }

                // Frames with unknown identifiers are dropped without any error.
                if (CommonFunc.CanIdIsExist(identifier))
                {
                    CommonFunc.SetMonChData(identifier, canData);
                }

            }
        }
    }
}
