/*
 * Drives a serial link to a target unit. It configures a 19200-baud 8N1 port and holds a table of
 * command entries, each binding four byte values to optional enable-check and receive-task
 * delegates. The public methods GetMachineInfo, ReadUserData and WriteUserData pass a list of
 * FST_Data to TransmissionMain with a ROMRead, E2PRead or E2PWrite stage. After a successful
 * transfer each shows a result message, waits in Wait_ECU_Shut until ECU_Shut_Check reports true,
 * and disposes the port unless the application is exiting. CheckPort walks the system's COM ports
 * with the last-used one first, opening each through SetPortName and probing it with CheckFeedback
 * and then UnitCheck or CheckConnect; it leaves the first port that connects open and closes the
 * others. Error codes 3, 4 and 5 are raised step by step through a ref argument, so the furthest
 * stage reached chooses the failure message.
 */
using System;
using System.Windows.Forms;

using System.Collections.Generic;
using System.Management;
using System.IO.Ports;
using System.Linq;


namespace TorsaRo
{
	public partial class CommunicationFunc : CommunicationCommFunc
	{
		//非通信データ		
		//バックアップの場合trueを返すデリゲート
		public UpdateFormFunc m_CbFunc;
		//プログレスバー制御デリゲート
		public UpdateProgressBar m_UpdatePbFunc;
		//ラベル更新デリゲート
		public UpdateLabelPortName m_UpdateLblFunc;
		//Read動作の場合に呼ばれるデリゲート（Log表示タスク）
		public ReadCompleteTask m_ReadCompleteTask;
		TransmissionStateCase m_TransmissionStage;//処理の状態ステージ
		/// <summary>
		/// The single port object that every open, close and rename goes through. The completion
		/// methods dispose it and set it to null, so a new SerialPort must be assigned before
		/// PortOpen or SetPortName can read IsOpen again.
		/// </summary>
		SerialPort m_Com;   //送受信ポート
		/// <summary>
		/// These framing settings (19200 baud, no parity, 8 data bits, one stop bit) are applied
		/// once in the constructor. SetPortName only swaps the name on the same object, so every
		/// port CheckPort probes uses these values.
		/// </summary>
		const short m_BaudRate = 19200;                    //送受信ポートのボーレート
		const Parity m_Parity = Parity.None;               //送受信ポートparity
		const short m_DataBits = 8;                       //送受信ポートデータビット
		const StopBits m_StopBits = StopBits.One;              //送受信ポートストップビット
		/// <summary>
		/// SerialPort timeouts are in milliseconds, so a read gives up after 160 ms and a write
		/// after one second.
		/// </summary>
		const short m_ReadTimeout = 160;                  //データ受信タイムアウト時間
		const short m_WriteTimeout = 1000;                 //データ送信タイムアウト時間;
		/// <summary>
		/// The three buffers are created once in the constructor and reused across transfers. They
		/// are not recreated when m_Com is disposed and nulled.
		/// </summary>
		CommunicationBuf m_TransmissionBuf;        //送信バッファ
		CommunicationBuf m_ReceptionBuf;           //受信バッファ
		CommunicationBuf m_FeedbackBuf;            //不明（疎通確認用？）
		private CommState m_State;                 //ターゲットとの通信状態
		

		public bool KLineConnect { get; set; }
		private bool m_bMacAuthent_Err;            //認証エラー
		private short m_ErrCntA = 0;                     //マルチパケットを使用した通信でのエラー回数
		private short m_ErrCntB = 0;                     //参照なし
		private short m_ErrCntC = 0;                     //矮?受信のタイムアウト
		private short m_ErrCntD = 0;                     //マルチパケットを使用した通信での再送要求回数
		private byte m_TemplateSet;
		private int m_nTemplateIdx = 0;

		private byte m_WriteState = 0xFF;
		private byte m_E2PState = 0xFF;
		private byte m_EngState = 0xFF;


		/// <summary>
		/// The three entries of m_nProgressTbl add up to this value (100 + 100 + 800 = 1000), so
		/// changing it means adjusting the table as well.
		/// </summary>
		const int PROGRESS_MAX_VALUE = 1000;								// プログレスバー最大値の設定　※設定は３ヵ所必須！
		/// <summary>
		/// Running progress total. CheckPort reads it to work out the remaining step when a port
		/// connects.
		/// </summary>
		private int m_nProgressValue = 0;									// プログレスバーの現在値
		/// <summary>
		/// CheckPort spends the first two shares, 100 + 100 = 200, on the port scan. Each visited
		/// port that does not connect adds 200 divided by the port count, and a connecting port
		/// adds whatever remains to reach 200.
		/// </summary>
		private int[] m_nProgressTbl = { 100, 100, 800,	};		// コモン認証進捗 status0：接続確認・読み出し・書き込み専用　status1... UnitCheck			

		private const string KLINE_DEVICE_NAME = "CP210x USB to UART Bridge";
		private const int KLINE_EXTRASETTING_LENGTH = 4;

		/// <summary>
		/// Command table built in the constructor. Entries come in groups sharing the first byte.
		/// Where the second byte is 0x02, the receive task is null and the check delegate is a
		/// Write...Init method. The 0x01 entries carry Read... receive tasks, and the 0x00 entries
		/// other than the first carry Get... tasks. The entry with first byte 0x06 sits last, after
		/// the 0xD4 group, so the table is not sorted by that byte.
		/// </summary>
		private CommandInfo[] m_CmdInfo;

		private System.Collections.Queue CommStateQueue = new System.Collections.Queue();
		/// <summary>
		/// Six flags read by CheckConnect. Index 0 selects the engine-state check. Indexes 1 to 5
		/// each require FSTCommUnit to answer for unit index 0 to 4.
		/// </summary>
		private bool[] m_arUnitID = new bool[6];
		/// <summary>
		/// DateTime(1, 1, 1) is the same value as DateTime.MinValue.
		/// </summary>
		private DateTime m_dtModelYear = new DateTime(1, 1, 1);
		private byte[] m_arModelCode = new byte[4];
		private bool m_bIsAddList = true;

		/// <summary>
		/// The constructor uses this only to build the port name. SetPortName overwrites it with
		/// each port it tries, even when opening that port then fails.
		/// </summary>
		short m_PortName = 1;//1=COM1を使う

		//送受信ポートの設定
		public CommunicationFunc()
		{
			// The constructor configures the port and buffers and builds the command table, but it
			// never opens the port, so no COM port is held until PortOpen runs.
			m_Com = new SerialPort();
            m_Com.PortName = "COM" + m_PortName.ToString();
			m_Com.BaudRate = m_BaudRate;
			m_Com.Parity = m_Parity;
			m_Com.DataBits = m_DataBits;
			m_Com.StopBits = m_StopBits;

			m_Com.ReadTimeout = m_ReadTimeout;
			m_Com.WriteTimeout = m_WriteTimeout;

			// DataReceived発生に必要なバッファサイズの設定
			// Mono's SerialPort has no setter for it (NotImplementedException) and keeps its default.
			try { m_Com.ReceivedBytesThreshold = 100; } catch (NotImplementedException) { }
			
			m_TransmissionBuf = new CommunicationBuf();
			m_ReceptionBuf = new CommunicationBuf();
			// After this buffer the command table is built. Its delegates bind instance methods,
			// which C# does not allow in a field initializer, so the table has to be created here.
			m_FeedbackBuf = new CommunicationBuf();

			//コマンド情報の初期化
			m_CmdInfo = new CommandInfo[] {
                                //Tool
                new CommandInfo( 0x00, 0x00	, 0x00	, 0x00	, null                  , null                                 ), //TS_id_Go
                new CommandInfo( 0x00, 0x00	, 0x06	, 0x0D	, null                  , new RcvTaskFunc(GetMacInfTask)            ), //TS_id_Get_Mac_Inf
                new CommandInfo( 0x01, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetMacNameEnable)        , new RcvTaskFunc(GetMacNameTask)           ), //TS_id_Get_Name
                new CommandInfo( 0x02, 0x00	, 0x06	, 0x10	, null                  , new RcvTaskFunc(GetToolInfTask)           ), //TS_id_Get_Tool_Inf
                new CommandInfo( 0x03, 0x00	, 0x06	, 0x0C	, new EnableCheckFunc(GetCmnData1Enable)       , new RcvTaskFunc(GetCmnInfTask)            ), //TS_id_Get_Cmn_Inf
                new CommandInfo( 0x04, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetCmnData1Enable)       , new RcvTaskFunc(GetCmnData1Task)          ), //TS_id_Get_Cmn_Data
                new CommandInfo( 0x04, 0x01	, 0x06	, 0x00	, new EnableCheckFunc(GetCmnData1Enable)       , new RcvTaskFunc(ReadCmnData1Task)         ), //TS_id_Read_Cmn_Data
                new CommandInfo( 0x04, 0x02	, 0x00	, 0x06	, new EnableCheckFunc(WriteCmnData1Init)        , null                                 ), //TS_id_Write_Cmn_Data
                new CommandInfo( 0x05, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetCmnData2Enable)       , new RcvTaskFunc(GetCmnData2Task)          ), //TS_id_Get_Cmn_Data_2
                new CommandInfo( 0x05, 0x01	, 0x06	, 0x00	, new EnableCheckFunc(GetCmnData2Enable)       , new RcvTaskFunc(ReadCmnData2Task)         ), //TS_id_Read_Cmn_Data_2
                new CommandInfo( 0x05, 0x02	, 0x00	, 0x06	, new EnableCheckFunc(WriteCmnData2Init)      , null                                 ), //TS_id_Write_Cmn_Data_2
                new CommandInfo( 0x0D, 0x00	, 0x06	, 0x07	, null                  , new RcvTaskFunc(GetWriteCtrlTask)         ), //TS_id_Wrt_Stat
                new CommandInfo( 0x0E, 0x00	, 0x06	, 0x07	, null                  , new RcvTaskFunc(GetE2PStateTask)          ), //TS_id_E2P_Stat
            
                //Template1
                new CommandInfo( 0x10, 0x00	, 0x06	, 0x14	, null                  , new RcvTaskFunc(GetTp1InfTask)            ), //TS_id_Get_Template1_Inf
                new CommandInfo( 0x11, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetTp1TabEnable)         , new RcvTaskFunc(GetTp1TabTask)            ), //TS_id_Get_Template1_Tables
                new CommandInfo( 0x12, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetTp1MapNmEnable)	   , new RcvTaskFunc(GetTp1MapNmTask)			), //TS_id_Get_Template1_Map1Name
                new CommandInfo( 0x13, 0x00	, 0x06	, 0x00	, null                  , new RcvTaskFunc(GetTp1Map1DataTask)       ), //TS_id_Get_Template1_Map1Data
                new CommandInfo( 0x13, 0x01	, 0x06	, 0x00	, null                  , new RcvTaskFunc(ReadTp1Map1DataTask)      ), //TS_id_Read_Template1_Map1Data
                new CommandInfo( 0x13, 0x02	, 0x00  , 0x06  , new EnableCheckFunc(WriteTp1Map1DataInit )     , null                                 ), //TS_id_Write_Template1_Map1Data
                new CommandInfo( 0x14, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetTp1Map2Enable)        , new RcvTaskFunc(GetTp1Map2DataTask)       ), //TS_id_Get_Template1_Map2Data
                new CommandInfo( 0x14, 0x01	, 0x06	, 0x00	, new EnableCheckFunc(GetTp1Map2Enable)        , new RcvTaskFunc(ReadTp1Map2DataTask)      ), //TS_id_Read_Template1_Map2Data
                new CommandInfo( 0x14, 0x02	, 0x00  , 0x06  , new EnableCheckFunc(WriteTp1Map2DataInit )     , null                                 ), //TS_id_Write_Template1_Map2Data
    
                //Template2
                new CommandInfo( 0x20, 0x00	, 0x06	, 0x18	, null                  , new RcvTaskFunc(GetTp2InfTask)            ), //TS_id_Get_Template2_Inf
                new CommandInfo( 0x21, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetTp2TabEnable)         , new RcvTaskFunc(GetTp2TabTask)            ), //TS_id_Get_Template2_Tables
                new CommandInfo( 0x22, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetTp2MapNm1Enable)      , new RcvTaskFunc(GetTp2MapNm1Task)         ), //TS_id_Get_Template2_Map1Name
                new CommandInfo( 0x23, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetTp2MapNm2Enable)      , new RcvTaskFunc(GetTp2MapNm2Task)         ), //TS_id_Get_Template2_Map2Name
                new CommandInfo( 0x24, 0x00	, 0x06	, 0x00	, null                  , new RcvTaskFunc(GetTp2Map1DataTask)       ), //TS_id_Get_Template2_Map1Data
                new CommandInfo( 0x24, 0x01	, 0x06	, 0x00	, null                  , new RcvTaskFunc(ReadTp2Map1DataTask)      ), //TS_id_Read_Template2_Map1Data
                new CommandInfo( 0x24, 0x02	, 0x00  , 0x06  , new EnableCheckFunc(WriteTp2Map1DataInit)     , null                                 ), //TS_id_Write_Template2_Map1Data
                new CommandInfo( 0x25, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetTp2Map2Enable)        , new RcvTaskFunc(GetTp2Map2DataTask)       ), //TS_id_Get_Template2_Map2Data
                new CommandInfo( 0x25, 0x01	, 0x06	, 0x00	, new EnableCheckFunc(GetTp2Map2Enable)        , new RcvTaskFunc(ReadTp2Map2DataTask)      ), //TS_id_Read_Template2_Map2Data
                new CommandInfo( 0x25, 0x02	, 0x00  , 0x06  , new EnableCheckFunc(WriteTp2Map2DataInit )     , null                                 ), //TS_id_Write_Template2_Map2Data
                new CommandInfo( 0x26, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetTp2Map3Enable)        , new RcvTaskFunc(GetTp2Map3DataTask)       ), //TS_id_Get_Template2_Map3
                new CommandInfo( 0x26, 0x01	, 0x06	, 0x00	, new EnableCheckFunc(GetTp2Map3Enable)        , new RcvTaskFunc(ReadTp2Map3DataTask)      ), //TS_id_Read_Template2_Map3Data
                new CommandInfo( 0x26, 0x02	, 0x00  , 0x06  , new EnableCheckFunc(WriteTp2Map3DataInit )     , null                                 ), //TS_id_Write_Template2_Map3Data
                new CommandInfo( 0x27, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetTp2Map4Enable)        , new RcvTaskFunc(GetTp2Map4DataTask)       ), //TS_id_Get_Template2_Map4Data
                new CommandInfo( 0x27, 0x01	, 0x06	, 0x00	, new EnableCheckFunc(GetTp2Map4Enable)        , new RcvTaskFunc(ReadTp2Map4DataTask)      ), //TS_id_Read_Template2_Map4Data
                new CommandInfo( 0x27, 0x02	, 0x00  , 0x06  , new EnableCheckFunc(WriteTp2Map4DataInit )     , null                                 ), //TS_id_Write_Template2_Map4Data

                //Factory
                new CommandInfo( 0x30, 0x00	, 0x06	, 0x0A	, null                  , new RcvTaskFunc(GetTp3InfTask)            ), //TS_id_Get_Fcty_Inf
                new CommandInfo( 0x31, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetTp3TabEnable)         , new RcvTaskFunc(GetTp3TabTask)            ), //TS_id_Get_Fcty_Tables
                new CommandInfo( 0x32, 0x00	, 0x06	, 0x00	, null                  , new RcvTaskFunc(GetTp3TblDataTask)        ), //TS_id_Get_Fcty_TblData
                new CommandInfo( 0x32, 0x01	, 0x06	, 0x00	, null                  , new RcvTaskFunc(ReadTp3TblDataTask)       ), //TS_id_Read_Fcty_TblData
                new CommandInfo( 0x32, 0x02	, 0x00  , 0x06  , new EnableCheckFunc(WriteTp3TblDataInit )      , null                                 ), //TS_id_Write_Fcty_TblData

                //TemplateC
                new CommandInfo( 0x40, 0x00	, 0x06	, 0x0C	, null                  , new RcvTaskFunc(GetTp4InfTask)            ), //TS_id_Get_TemplateC_Inf
                new CommandInfo( 0x41, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetTp4DataNmEnable)      , new RcvTaskFunc(GetTp4DataNmTask)         ), //TS_id_Get_TemplateC_DataName
                new CommandInfo( 0x42, 0x00	, 0x06	, 0x07	, null                  , new RcvTaskFunc(GetTp4DataTask)           ), //TS_id_Get_TemplateC_Data
                new CommandInfo( 0x42, 0x01	, 0x06	, 0x07	, null                  , new RcvTaskFunc(ReadTp4DataTask)          ), //TS_id_Read_TemplateC_Data
                new CommandInfo( 0x42, 0x02	, 0x07	, 0x06	, new EnableCheckFunc(WriteTp4DataInit )         , null                                 ), //TS_id_Write_TemplateC_Data

                //TemplateD-管理
                new CommandInfo( 0x50, 0x00	, 0x06	, 0x0C	, null                  , new RcvTaskFunc(GetTp5ManageInfTask)      ), //TS_id_Get_TemplateD_ManageInf     
                new CommandInfo( 0x51, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetTp5DataNameEnable)    , new RcvTaskFunc(GetTp5DataNameTask)       ), //TS_id_Get_TemplateD_DataName      
                new CommandInfo( 0x52, 0x00	, 0x06	, 0x07	, null                  , new RcvTaskFunc(GetTp5DataTask)           ), //TS_id_Get_TemplateD_Data2         
                new CommandInfo( 0x52, 0x01	, 0x06	, 0x07	, null                  , new RcvTaskFunc(ReadTp5DataTask)          ), //TS_id_Read_TemplateD_Data         
                new CommandInfo( 0x52, 0x02	, 0x07	, 0x06	, new EnableCheckFunc(WriteTp5DataInit)     , null                                 ), //TS_id_Write_TemplateD_Data        

                //TemplateE-管理
                new CommandInfo( 0x60, 0x00	, 0x06	, 0x0E	, null                  , new RcvTaskFunc(GetTp6ManageInfTask)      ), //TS_id_Get_TemplateE_ManageInf     
                new CommandInfo( 0x61, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetTp6DataNameEnable)    , new RcvTaskFunc(GetTp6DataNameTask)       ), //TS_id_Get_TemplateE_DataName      
                new CommandInfo( 0x62, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetTp6OptionBtnEnable)   , new RcvTaskFunc(GetTp6OptionBtnTask)      ), //TS_id_Get_TemplateE_OptionButton
                new CommandInfo( 0x63, 0x00	, 0x06	, 0x07	, null                  , new RcvTaskFunc(GetTp6DataTask)           ), //TS_id_Get_TemplateE_Data
                new CommandInfo( 0x63, 0x01	, 0x06	, 0x07	, null                  , new RcvTaskFunc(ReadTp6DataTask)          ), //TS_id_Read_TemplateE_Data
                new CommandInfo( 0x63, 0x02	, 0x07	, 0x06	, new EnableCheckFunc(WriteTp6DataInit)     , null                                 ), //TS_id_Write_TemplateE_Data
			
        		//TemplateE_new-管理
                new CommandInfo( 0x70, 0x00	, 0x06	, 0x0C	, null                  , new RcvTaskFunc(GetTp7ManageInfTask)      ), //TS_id_Get_TemplateE_new_ManageInf     
                new CommandInfo( 0x71, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetTp7DataNameEnable)    , new RcvTaskFunc(GetTp7DataNameTask)       ), //TS_id_Get_TemplateE_new_DataName      
                new CommandInfo( 0x72, 0x00	, 0x06	, 0x07	, null                  , new RcvTaskFunc(GetTp7DataTask)           ), //TS_id_Get_TemplateE_new_Data
                new CommandInfo( 0x72, 0x01	, 0x06	, 0x07	, null                  , new RcvTaskFunc(ReadTp7DataTask)          ), //TS_id_Read_TemplateE_new_Data
                new CommandInfo( 0x72, 0x02	, 0x07	, 0x06	, new EnableCheckFunc(WriteTp7TabInit)              , null                                 ), //TS_id_Write_TemplateE_new_Data
                                    								
                //TemplateF-管理
                new CommandInfo( 0x80, 0x00	, 0x06	, 0x12	, null                  , new RcvTaskFunc(GetTp8ManageInfTask)      ), //TS_id_Get_TemplateF_ManageInf     
                new CommandInfo( 0x81, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetTp8TabName1Enable)    , new RcvTaskFunc(GetTp8TabName1Task)       ), //TS_id_Get_TemplateF_Tab1Name      
                new CommandInfo( 0x82, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetTp8TabName2Enable)    , new RcvTaskFunc(GetTp8TabName2Task)       ), //TS_id_Get_TemplateF_Tab2Name      
                new CommandInfo( 0x83, 0x00	, 0x06	, 0x00	, null                  , new RcvTaskFunc(GetTp8TabManageInfTask)   ), //TS_id_Get_TemplateF_Tabmanage_Inf 
                new CommandInfo( 0x84, 0x00	, 0x06	, 0x00	, null                  , new RcvTaskFunc(GetTp8TabTask)            ), //TS_id_Get_TemplateF_Tab_Inf       
                new CommandInfo( 0x84, 0x01	, 0x06	, 0x00	, null                  , new RcvTaskFunc(ReadTp8TabTask)           ), //TS_id_Read_TemplateF_Tab_Inf       
                new CommandInfo( 0x84, 0x02	, 0x00  , 0x06  , new EnableCheckFunc(WriteTp8TabInit )         , null                                 ), //TS_id_Write_TemplateF_Tab_Inf       
			
                //TemplateG-管理
                new CommandInfo( 0x90, 0x00	, 0x06	, 0x18	, null                  , new RcvTaskFunc(GetTp9ManageInfTask)      ), //TS_id_Get_TemplateG_ManageInf     
                new CommandInfo( 0x91, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetTp9TabNameEnable)     , new RcvTaskFunc(GetTp9TabNameTask)        ), //TS_id_Get_TemplateG_DataTabName     
                new CommandInfo( 0x92, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetTp9IndexName1Enable)  , new RcvTaskFunc(GetTp9IndexName1Task)     ), //TS_id_Get_TemplateG_IndexName1     
                new CommandInfo( 0x93, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetTp9IndexName2Enable)  , new RcvTaskFunc(GetTp9IndexName2Task)     ), //TS_id_Get_TemplateG_IndexName2     
                new CommandInfo( 0x94, 0x00	, 0x06	, 0x0B	, null                  , new RcvTaskFunc(GetTp9DataTask)           ), //TS_id_Get_TemplateG_Data2         
                new CommandInfo( 0x94, 0x01	, 0x06	, 0x0B	, null                  , new RcvTaskFunc(ReadTp9DataTask)          ), //TS_id_Read_TemplateG_Data         
                new CommandInfo( 0x94, 0x02	, 0x0B	, 0x06	, new EnableCheckFunc(WriteTp9DataInit)     , null                                 ), //TS_id_Write_TemplateG_Data        
	
                //TemplateH-管理
                new CommandInfo( 0xA0, 0x00	, 0x06	, 0x41	, null                  , new RcvTaskFunc(GetExTp1ManageInfTask)    ), //TS_id_Get_TemplateH_ManageInf
                new CommandInfo( 0xA1, 0x00	, 0x06	, 0x00	, null                  , new RcvTaskFunc(GetExTp1TabNameTask)      ), //TS_id_Get_TemplateH_TableName
                new CommandInfo( 0xA2, 0x00	, 0x06	, 0x00	, null                  , new RcvTaskFunc(GetExTp1MapName1Task)     ), //TS_id_Get_TemplateH_MapName1
                new CommandInfo( 0xA3, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetExTp1MapName2Enable)  , new RcvTaskFunc(GetExTp1MapName2Task)     ), //TS_id_Get_TemplateH_MapName2
                new CommandInfo( 0xA4, 0x00	, 0x06	, 0x00	, null                  , new RcvTaskFunc(GetExTp1MapComTask)       ), //TS_id_Get_TemplateH_Map_Com       
                new CommandInfo( 0xA4, 0x01	, 0x06	, 0x00	, new EnableCheckFunc(ReadExTp1MapComEnable)   , new RcvTaskFunc(ReadExTp1MapComTask)      ), //TS_id_Read_TemplateH_Map_Com      
                new CommandInfo( 0xA4, 0x02	, 0x00  , 0x06  , new EnableCheckFunc(WriteExTp1MapComInit )	, null                                 ), //TS_id_Write_TemplateH_Map_Com     
                new CommandInfo( 0xA5, 0x00	, 0x06	, 0x00	, null                  , new RcvTaskFunc(GetExTp1Map1Task)         ), //TS_id_Get_TemplateH_Map1          
                new CommandInfo( 0xA5, 0x01	, 0x06	, 0x00	, null                  , new RcvTaskFunc(ReadExTp1Map1Task)        ), //TS_id_Read_TemplateH_Map1         
                new CommandInfo( 0xA5, 0x02	, 0x00  , 0x06  , new EnableCheckFunc(WriteExTp1Map1Init )		, null                                 ), //TS_id_Write_TemplateH_Map1        
                new CommandInfo( 0xA6, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(ExTp1Map2Enable)         , new RcvTaskFunc(GetExTp1Map2Task)         ), //TS_id_Get_TemplateH_Map2          
                new CommandInfo( 0xA6, 0x01	, 0x06	, 0x00	, new EnableCheckFunc(ExTp1Map2Enable)         , new RcvTaskFunc(ReadExTp1Map2Task)        ), //TS_id_Read_TemplateH_Map2         
                new CommandInfo( 0xA6, 0x02	, 0x00  , 0x06  , new EnableCheckFunc(WriteExTp1Map2Init )     , null                                 ), //TS_id_Write_TemplateH_Map2        
                new CommandInfo( 0xA7, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(ExTp1Map3Enable)         , new RcvTaskFunc(GetExTp1Map3Task)         ), //TS_id_Get_TemplateH_Map3          
                new CommandInfo( 0xA7, 0x01	, 0x06	, 0x00	, new EnableCheckFunc(ExTp1Map3Enable)         , new RcvTaskFunc(ReadExTp1Map3Task)        ), //TS_id_Read_TemplateH_Map3         
                new CommandInfo( 0xA7, 0x02	, 0x00  , 0x06  , new EnableCheckFunc(WriteExTp1Map3Init )     , null                                 ), //TS_id_Write_TemplateH_Map3        
                new CommandInfo( 0xA8, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(ExTp1Map4Enable)         , new RcvTaskFunc(GetExTp1Map4Task)         ), //TS_id_Get_TemplateH_Map4          
                new CommandInfo( 0xA8, 0x01	, 0x06	, 0x00	, new EnableCheckFunc(ExTp1Map4Enable)         , new RcvTaskFunc(ReadExTp1Map4Task)        ), //TS_id_Read_TemplateH_Map4         
                new CommandInfo( 0xA8, 0x02	, 0x00  , 0x06  , new EnableCheckFunc(WriteExTp1Map4Init )     , null                                 ), //TS_id_Write_TemplateH_Map4        
	
                //TemplateI-管理
                new CommandInfo( 0xB0, 0x00	, 0x06	, 0x34	, null                  , new RcvTaskFunc(GetExTp2ManageInfTask)    ), //TS_id_Get_TemplateI_ManageInf      
                new CommandInfo( 0xB1, 0x00	, 0x06	, 0x00	, null                  , new RcvTaskFunc(GetExTp2TblName1Task)     ), //TS_id_Get_TemplateI_TableName1     
                new CommandInfo( 0xB2, 0x00	, 0x06	, 0x00	, null                  , new RcvTaskFunc(GetExTp2TblName2Task)     ), //TS_id_Get_TemplateI_TableName2     
                new CommandInfo( 0xB3, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetExTp2TblName3Enable)  , new RcvTaskFunc(GetExTp2TblName3Task)     ), //TS_id_Get_TemplateI_TableName3     
                new CommandInfo( 0xB4, 0x00	, 0x06	, 0x00	, null                  , new RcvTaskFunc(GetExTp2TblComTask)        ), //TS_id_Get_TemplateI_Tbl_Com        
                new CommandInfo( 0xB4, 0x01	, 0x06	, 0x00	, new EnableCheckFunc(ReadExTp2TblComEnable)   , new RcvTaskFunc(ReadExTp2TblComTask)       ), //TS_id_Read_TemplateI_Tbl_Com        
                new CommandInfo( 0xB4, 0x02	, 0x00  , 0x06  , new EnableCheckFunc(WriteExTp2TblComInit )	, null                                 ), //TS_id_Write_TemplateI_Tbl_Com          
                new CommandInfo( 0xB5, 0x00	, 0x06	, 0x00	, null                  , new RcvTaskFunc(GetExTp2TblComTask2)      ), //TS_id_Get_TemplateI_Tbl_Com2        
                new CommandInfo( 0xB6, 0x00	, 0x06	, 0x00	, null                  , new RcvTaskFunc(GetExTp2Tbl1Task)         ), //TS_id_Get_TemplateI_Tbl1           
                new CommandInfo( 0xB6, 0x01	, 0x06	, 0x00	, null                  , new RcvTaskFunc(ReadExTp2Tbl1Task)        ), //TS_id_Read_TemplateI_Tbl1          
                new CommandInfo( 0xB6, 0x02	, 0x00  , 0x06  , new EnableCheckFunc(WriteExTp2Tbl1Init )		, null                                 ), //TS_id_Write_TemplateI_Tbl1         
                new CommandInfo( 0xB7, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(ExTp2Tbl2Enable)         , new RcvTaskFunc(GetExTp2Tbl2Task)         ), //TS_id_Get_TemplateI_Tbl2           
                new CommandInfo( 0xB7, 0x01	, 0x06	, 0x00	, new EnableCheckFunc(ExTp2Tbl2Enable)         , new RcvTaskFunc(ReadExTp2Tbl2Task)        ), //TS_id_Read_TemplateI_Tbl2          
                new CommandInfo( 0xB7, 0x02	, 0x00  , 0x06  , new EnableCheckFunc(WriteExTp2Tbl2Init )     , null                                 ), //TS_id_Write_TemplateI_Tbl2          
                new CommandInfo( 0xB8, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(ExTp2Tbl3Enable)         , new RcvTaskFunc(GetExTp2Tbl3Task)         ), //TS_id_Get_TemplateI_Tbl3           
                new CommandInfo( 0xB8, 0x01	, 0x06	, 0x00	, new EnableCheckFunc(ExTp2Tbl3Enable)         , new RcvTaskFunc(ReadExTp2Tbl3Task)        ), //TS_id_Read_TemplateI_Tbl3          
                new CommandInfo( 0xB8, 0x02	, 0x00  , 0x06  , new EnableCheckFunc(WriteExTp2Tbl3Init )     , null                                 ), //TS_id_Write_TemplateI_Tbl3          
                new CommandInfo( 0xB9, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(ExTp2Tbl4Enable)         , new RcvTaskFunc(GetExTp2Tbl4Task)         ), //TS_id_Get_TemplateI_Tbl4           
                new CommandInfo( 0xB9, 0x01	, 0x06	, 0x00	, new EnableCheckFunc(ExTp2Tbl4Enable)         , new RcvTaskFunc(ReadExTp2Tbl4Task)        ), //TS_id_Read_TemplateI_Tbl4          
                new CommandInfo( 0xB9, 0x02	, 0x00  , 0x06  , new EnableCheckFunc(WriteExTp2Tbl4Init )     , null                                 ), //TS_id_Write_TemplateI_Tbl4          
	
                //TemplateJ-管理
                new CommandInfo( 0xC0, 0x00	, 0x06	, 0x8B	, null                  , new RcvTaskFunc(GetExTp3ManageInfTask)    ), //TS_id_Get_TemplateJ_ManageInf      
                new CommandInfo( 0xC1, 0x00	, 0x06	, 0x00	, null                  , new RcvTaskFunc(GetExTp3ItemName1Task)    ), //TS_id_Get_TemplateJ_Tab1Name        
                new CommandInfo( 0xC2, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetExTp3ItemName2Enable) , new RcvTaskFunc(GetExTp3ItemName2Task)    ), //TS_id_Get_TemplateJ_Tab2Name       
                new CommandInfo( 0xC3, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetExTp3ItemName3Enable) , new RcvTaskFunc(GetExTp3ItemName3Task)    ), //TS_id_Get_TemplateJ_Tab3Name       
                new CommandInfo( 0xC4, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetExTp3ItemName4Enable) , new RcvTaskFunc(GetExTp3ItemName4Task)    ), //TS_id_Get_TemplateJ_Tab4Name       
                new CommandInfo( 0xC5, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetExTp3ItemName5Enable) , new RcvTaskFunc(GetExTp3ItemName5Task)    ), //TS_id_Get_TemplateJ_Tab5Name       
                new CommandInfo( 0xC6, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetExTp3ItemName6Enable) , new RcvTaskFunc(GetExTp3ItemName6Task)    ), //TS_id_Get_TemplateJ_Tab6Name       
                new CommandInfo( 0xC7, 0x00	, 0x06	, 0x10	, null                  , new RcvTaskFunc(GetExTp3DataTask)         ), //TS_id_Get_TemplateJ_Data           
                new CommandInfo( 0xC7, 0x01	, 0x06	, 0x10	, null                  , new RcvTaskFunc(ReadExTp3DataTask)        ), //TS_id_Read_TemplateJ_Data          
                new CommandInfo( 0xC7, 0x02	, 0x10	, 0x06	, new EnableCheckFunc(WriteExTp3DataInit)      , null                                 ), //TS_id_Write_TemplateJ_Data          
			
                //TemplateK-管理
                new CommandInfo( 0xD0, 0x00	, 0x06	, 0x13	, null                  , new RcvTaskFunc(GetExTp4ManageInfTask)    ), //TS_id_Get_TemplateK_ManageInf      
                new CommandInfo( 0xD1, 0x00	, 0x06	, 0x00	, null                  , new RcvTaskFunc(GetExTp4SelName1Task)     ), //TS_id_Get_TemplateK_DataName1      
                new CommandInfo( 0xD2, 0x00	, 0x06	, 0x00	, null                  , new RcvTaskFunc(GetExTp4SelName2Task)     ), //TS_id_Get_TemplateK_DataName2      
                new CommandInfo( 0xD3, 0x00	, 0x06	, 0x00	, new EnableCheckFunc(GetExTp4SelName3Enble)   , new RcvTaskFunc(GetExTp4SelName3Task)     ), //TS_id_Get_TemplateK_DataName3      
                new CommandInfo( 0xD4, 0x00	, 0x06	, 0x07	, null                  , new RcvTaskFunc(GetExTp4SelDataTask)      ), //TS_id_Get_TemplateK_Data2          
                new CommandInfo( 0xD4, 0x01	, 0x06	, 0x07	, null                  , new RcvTaskFunc(ReadExTp4SelDataTask)     ), //TS_id_Read_TemplateK_Data          
                new CommandInfo( 0xD4, 0x02	, 0x07	, 0x06	, new EnableCheckFunc(WriteExTp4SelDataInit)   , null                                 ), //TS_id_Write_TemplateK_Data          

                //Template0
                new CommandInfo( 0x06, 0x00	, 0x06	, 0x0A	, new EnableCheckFunc(GetExtraToolInfEnable)   , new RcvTaskFunc(GetExtraToolInfTask    ) ), //TS_id_Get_Extra_Tool_Inf
		};
		}

        /// <summary>
        /// 物理IDとCID情報取得
        /// </summary>
        /// <param name="fst_List"></param>
        /// <returns>true:正常  false:異常</returns>
        public bool GetMachineInfo(List<FST_Data> fst_List)
        {
            // A failed ROMRead closes the port, shows the warning and returns false without
            // calling Wait_ECU_Shut. Only the success path waits for the shut check and then
            // disposes the port.
            bool ret;
            //CID情報取得
            ret = TransmissionMain(TransmissionStateCase.ROMRead, fst_List);
            if (ret == false)
            {
                PortClose();
                FSTCommMsgBox(CommMsg.COMM_MSG_ECU_Shut_Warn);
                return ret;
            }

            // Only the first entry's name is shown, even when the list holds several. An empty
            // list makes the List indexer throw ArgumentOutOfRangeException here.
            FSTCommMsgBox(CommMsg.COMM_MSG_GET_Complete_Info, fst_List[0].m_User.m_Com.DataName);

            //パワースライド消灯待ち
            Wait_ECU_Shut();
            //ポートを閉じる
            if (m_bAppExiting == false)
            {
                //（メモ）閉じた状態で直近のポートに顧客が繋いだら、接続表示になってしまう。Dispose完了まで若干の間隔があるため。
                m_Com.Dispose();
                // From here m_Com is null until something assigns a new port. While the
                // application is exiting, the object is kept rather than disposed.
                m_Com = null;
            }
            // Always true at this point, since the false case returned earlier.
            return ret;
        }
        /// <summary>
        /// ユーザー認証
        /// </summary>
        /// <param name="fst_Data"></param>
        /// <returns></returns>
        public bool ReadUserData(FST_Data fst_Data)
        {
            // The single record is wrapped in a list because TransmissionMain takes a list, the
            // same form GetMachineInfo passes.
            List<FST_Data> lstFST_Data = new List<FST_Data>();
            lstFST_Data.Add(fst_Data);
            bool ret = TransmissionMain(TransmissionStateCase.E2PRead, lstFST_Data);
            // Because || short-circuits, m_ReadCompleteTask runs only after a successful transfer
            // and only when a delegate is attached. A false from it turns the read into a failure
            // even though the data arrived. With no delegate, a successful transfer counts as
            // success.
            if (ret == false || (m_ReadCompleteTask != null && m_ReadCompleteTask(fst_Data) == false))
            {
                // The two failures differ. A failed transfer closes the port at once. When the
                // callback rejects the data, ret is still true, so the port stays open until
                // Wait_ECU_Shut closes it once ECU_Shut_Check passes. Both cases show the same
                // warning and return false.
                if (ret == false)
                {
                    PortClose();
                }
                FSTCommMsgBox(CommMsg.COMM_MSG_ECU_Shut_Warn);
                if (ret == true)
                {
                    Wait_ECU_Shut();
                }
                // Returning here skips the completion message and the dispose below, so after a
                // callback rejection m_Com stays assigned, closed by Wait_ECU_Shut.
                return false;
            }
            // Reached only when the transfer succeeded and the callback, if attached, accepted the
            // data.
            FSTCommMsgBox(CommMsg.COMM_MSG_Read_Complete_Info, fst_Data.m_User.m_Com.DataName);

            //パワースライド消灯待ち
            Wait_ECU_Shut();
            //ポートを閉じる
            if (m_bAppExiting == false)
            {
                //（メモ）閉じた状態で直近のポートに顧客が繋いだら、接続表示になってしまう。Dispose完了まで若干の間隔があるため。
                m_Com.Dispose();
                // Same dispose rule as GetMachineInfo: m_Com is null afterwards unless the
                // application is exiting.
                m_Com = null;
            }
            return ret;
        }
        /// <summary>
        /// EEPROM書き込み
        /// </summary>
        /// <param name="fst_Data"></param>
        /// <returns></returns>
        public bool WriteUserData(FST_Data fst_Data)
        {
            // Same sequence as ReadUserData but with the E2PWrite stage and no read-complete
            // callback, so the only failure is TransmissionMain returning false.
            List<FST_Data> lstFST_Data = new List<FST_Data>();
            lstFST_Data.Add(fst_Data);
            bool ret = TransmissionMain(TransmissionStateCase.E2PWrite, lstFST_Data);
            if (ret == false)
            {
                // On failure the port is closed at once, and no wait for the shut check follows
                // before returning false.
                PortClose();
                FSTCommMsgBox(CommMsg.COMM_MSG_ECU_Shut_Warn);
                return ret;
            }
            FSTCommMsgBox(CommMsg.COMM_MSG_Write_Complete_Info, fst_Data.m_User.m_Com.DataName);

            //パワースライド消灯待ち
            Wait_ECU_Shut();
            //ポートを閉じる
            if (m_bAppExiting == false)
            {
                //（メモ）閉じた状態で直近のポートに顧客が繋いだら、接続表示になってしまう。Dispose完了まで若干の間隔があるため。
                m_Com.Dispose();
                m_Com = null;
            }
            return ret;
        }

        /// <summary>
		/// シリアルポートをオープンする
		/// </summary>
		/// <returns>true:正常  false:異常</returns>
		bool PortOpen()
		{
			// A port that is already open is reused and reported as success without reopening. If
			// Open throws, for example because the port is in use or the name does not exist,
			// PortClose runs and false is returned; SetPortName passes this on, and CheckPort
			// skips that port.
			if (!m_Com.IsOpen)
			{
				try
				{
					m_Com.Open();
				}
				catch (Exception)
				{
					PortClose();
					return false;
				}
			}
            return true;
		}

		/// <summary>
		/// シリアルポートをクローズする
		/// </summary>
		/// <returns></returns>
		bool PortClose()
		{
			
			// DriverErrorAvoid runs first, even when the application is exiting. Any exception,
			// including one from DriverErrorAvoid or from m_Com being null, is swallowed and true
			// is returned. The only false result is the exiting case.
			try
			{
                DriverErrorAvoid();
                // During application exit nothing is closed and false is returned. SetPortName
                // treats that false as a reason not to switch ports.
                if (m_bAppExiting)
                {
                    return false;
                }
                Console.WriteLine("Port Close");
				m_Com.Close();		//ポートを閉じる
			}
			catch (Exception)
			{
			}
			return true;
		}

        /// <summary>
        /// 拡張コモン通信の疎通確認（通信チェックのみの場合は、モードを強制的に上書きします）
        /// </summary>
        /// <param name="err_No"></param>
        /// <returns>true:正常  false:異常</returns>
        bool CheckFeedback(ref int err_No)
        {
            // err_No is set to 3 before probing and left at 3 whatever the outcome. A port that
            // opens but never answers this probe therefore ends with code 3, which CheckPort maps
            // to COMM_MSG_IFBox_Err_2.
            err_No = 3;
            // Up to three attempts. Each sends with mode 0x06 and both size and count set to 0xFF,
            // then waits for the reply through ReceivedEndWait, measured from the time taken
            // before sending.
            int retryCnt = 0;
            do
            {
                uint beforTime = CommonFunc.timeGetTime();

                byte mode = 0x06;
                byte GetDataSize = 0xFF;
                byte modeKeepCnt = 0xFF;
                // A failed send and a missed reply are treated alike: both fall through to the
                // padding below and then to the next attempt.
                if (SerialTransmission(mode, GetDataSize, modeKeepCnt) == true)
                {
                    if(ReceivedEndWait(beforTime, mode, 0, false))
                    {
                        // Each attempt lasts at least 200 ms from beforTime. A reply after 70 ms
                        // is followed by a 130 ms sleep, and a reply after 250 ms by none.
                        // Unsigned subtraction of the two timeGetTime values still gives the
                        // elapsed time if the counter wraps between them.
                        uint time = CommonFunc.timeGetTime();
                        if (time - beforTime < 0)
                        {
                            CommonFunc.Sleep(200);
                        }
                        else if (time - beforTime < 200)
                        {
                            CommonFunc.Sleep((int)(200 - (time - beforTime)));
                        }
                        return true;
                    }
                }
                // The failing path pads the same way, so three unanswered attempts take at least
                // 600 ms before false is returned.
                uint time2 = CommonFunc.timeGetTime();
                if (time2 - beforTime < 0)
                {
                    CommonFunc.Sleep(200);
                }
                else if (time2 - beforTime < 200)
                {
                    CommonFunc.Sleep((int)(200 - (time2 - beforTime)));
                }

            }while (++retryCnt < 3);

            return false;
        }

        /// <summary>
        /// ターゲットへの接続確認
        /// </summary>
        /// <param name="err_No"></param>
        /// <returns>true:正常  false:異常</returns>
        bool CheckConnect(ref int err_No, int nUnitCategory)
        {
            // Code 4 covers the per-unit checks below. It becomes 5 only once every flagged unit
            // among indexes 1 to 5 has answered, so the final value shows how far the check got.
            err_No = 4;
           
            // 通信端末への接続確認
            for (int i = 0; i < 5; i++)
            {
                // Flags 1 to 5 map onto unit indexes 0 to 4. An unflagged unit is skipped, and the
                // first flagged unit whose FSTCommUnit call fails ends the check with err_No still
                // 4.
                if (m_arUnitID[i + 1] == true
                     && FSTCommUnit(i, 1, true, false) == false)
                    return false;
            }
            err_No = 5;
            // With flag 0 set, only the engine state is polled, up to three times; the first true
            // result succeeds, and nUnitCategory is not used. Otherwise, unit nUnitCategory - 1
            // must pass FSTCommUnit with the second argument 2 and then 3, and either failure
            // returns with err_No 5.
            if (m_arUnitID[0] == true)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (FSTCommEngState())
                        return true;
                }
                return false;
            }
            else
            {
                // A category of 1 selects unit index 0. CheckPort rejects categories above 5 for
                // these stages, so the index here is at most 4.
                if (FSTCommUnit(nUnitCategory - 1, 2, true, false) == false)
                    return false;
                if (FSTCommUnit(nUnitCategory - 1, 3, true, false) == false)
                    return false;
            }

            return true;
        }

        #region PortNameCheck//COMポートのチェック

        /// <summary>
        /// Returns every port name the system reports, with the name equal to "COM" plus m_UesdPort
        /// moved to the front; the rest keep their reported order. Example: COM1, COM3, COM5 with
        /// m_UesdPort 3 gives COM3, COM1, COM5. When m_UesdPort is -1 the string is COM-1, nothing
        /// matches, and the order is unchanged.
        /// </summary>
        private List<string> GetPortNames()
        {
            // ｼﾘｱﾙﾎﾟｰﾄ名称全取得
            string[] PortNameArray = SerialPort.GetPortNames();//配列ポートに入っているポートを取得
            List<string> PortNames = new List<string>();
            string usedPortName = "COM" + m_UesdPort.ToString();

            for(int i = 0; i < PortNameArray.Length; i++)
            {
                if(PortNameArray[i] == usedPortName)
                {
                    PortNames.Insert(0, PortNameArray[i]);
                }
                else
                {
                    PortNames.Add(PortNameArray[i]);
                }
            }
            return PortNames;
        }

		/// <summary>
		/// 使用可能なポートをチェック（指定した段階からチェックを開始する）
		/// </summary>
		/// <param name="tsc"></param>
		/// <returns></returns>
        private short CheckPort(TransmissionStateCase tsc, int nUnitCategory)
        {
            // For any stage other than ROMRead, a category above 5 returns -1 at once. This
            // happens before the progress reset, before m_UesdPort changes and before the label
            // callback runs.
            if ((tsc != TransmissionStateCase.ROMRead) && nUnitCategory > 5)
            {
                return -1;
            }
            UpdateProgress(0);

           
            // err_No tracks how far the current port got: 1 before the scan, 2 while no port has
            // opened, 3 once one opens and after CheckFeedback, then whatever UnitCheck or
            // CheckConnect sets. max_err_No keeps the furthest value reached by earlier ports.
            int err_No = 1;  //='このポートではありません
            int max_err_No = 1;
            // ﾎﾟｰﾄ存在ﾁｪｯｸ 
            List<string> PortName = GetPortNames();

            short retPort = -1;
            bool isCanConnect = false;

            //検査機が接続されている所がない
            if (PortName.Count == 0)
            {
                // With no ports at all, m_UesdPort becomes -1 and the message is shown. This early
                // return skips the label callback at the end, so the label is not updated in this
                // case.
                m_UesdPort = -1;
                FSTCommMsgBox(CommMsg.COMM_MSG_NoPort_Err);
                return m_UesdPort;
            }

            err_No = 2;//='ポートのオープンに失敗したためチェックを中止しました
            short portCheckCount = 0;
            // Each name is opened in turn, and SetPortName closes an open port before renaming.
            // retPort is reset for each port and is set from the name even when opening then
            // fails.
            for (int p = 0; p < PortName.Count; p++)
            {
                retPort = -1;
                if (SetPortName(PortName[p], ref retPort))
                {
                    // The previous port's final err_No is folded into max_err_No here, before this
                    // port is probed; the last port's value is compared after the loop instead.
                    // The first time a port opens, err_No moves from 2 to 3.
                    if (max_err_No < err_No)
                        max_err_No = err_No;

                    if (err_No == 2)
                        err_No = 3;

                    // Counts ports that opened, not ports listed. Zero after the loop means none
                    // could be opened.
                    portCheckCount++;
                    //疎通確認
                    if (CheckFeedback(ref err_No))
                    {
                        bool isConnect = false;

                        //ターゲットへの接続確認
                        if (tsc == TransmissionStateCase.ROMRead)
                        {
                            isConnect = UnitCheck(ref err_No);
                        }
                        else
                        {
                            isConnect = CheckConnect(ref err_No, nUnitCategory);
                        }

						// On success, the remaining progress up to 200 is passed, the loop stops,
						// and PortClose below is skipped, so this port stays open.
						if (isConnect == true)
						{
							UpdateProgress(m_nProgressTbl[0] + m_nProgressTbl[1] - m_nProgressValue);	// 最大値まで表示

							isCanConnect = true;
							break;
						}
                    }

                    //次のポートを使用できるように前のポートを閉じておく
                    PortClose();
                }

                // Every visited port that does not connect adds (100 + 100) / count with integer
                // division. With 3 ports each adds 66 (198 in total); with 7 ports each adds 28. A
                // connecting port skips this step because of the break.
                UpdateProgress((m_nProgressTbl[0] + m_nProgressTbl[1]) / PortName.Count);
            }

            // If no port opened, this outcome takes priority, and err_No plays no part in choosing
            // the message.
            if (portCheckCount <= 0)
            {
                // ｼﾘｱﾙﾎﾟｰﾄが開かなかった
                m_UesdPort = -1;
                ErrorCountClear();
                FSTCommMsgBox(CommMsg.COMM_MSG_PortOpen_Err);
            }
            else if (isCanConnect == false)
            {
                // If ports opened but none connected, the larger of max_err_No and the last port's
                // err_No chooses the message. Example: the first port passes CheckFeedback but
                // fails CheckConnect (4), and the second never answers (3). max_err_No is 4, so
                // the code-4 message is shown, not the code-3 one.
                m_UesdPort = -1;
                ErrorCountClear();
                if (max_err_No > err_No)
                    err_No = max_err_No;
                // Only 3, 4 and 5 produce a message. For any other value nothing is shown, but -1
                // is still returned and the label callback still runs.
                if (err_No == 3)
                {
                    FSTCommMsgBox(CommMsg.COMM_MSG_IFBox_Err_2);
                }
                else if (err_No == 4)
                {
                    if (tsc == TransmissionStateCase.ROMRead)
                        FSTCommMsgBox(CommMsg.COMM_MSG_Response_Err);
                    else
                        FSTCommMsgBox(CommMsg.COMM_MSG_UNIT_System_Err);
                }
                else if (err_No == 5)
                {
                    FSTCommMsgBox(CommMsg.COMM_MSG_UNIT_Connect_Err);
                }
            }
            else
            {
                // Success stores the number parsed from the connected port's name, for example 4
                // for COM4, so GetPortNames tries that port first next time.
                m_UesdPort = retPort;
            }
            // The main window shows the port found, or unconnected for -1.
            if (m_UpdateLblFunc != null)
                m_UpdateLblFunc(m_UesdPort);
            return m_UesdPort;
        }


        /// <summary>
        /// Takes the enum value as the port number. m_PortName is set here and set again by the
        /// short overload.
        /// </summary>
        private bool SetPortName(PortNameId port)
        {
            m_PortName = (short)port;

            return SetPortName(m_PortName);
        }

        

        /// <summary>
        /// Removes every "COM" from the name, parses the rest as a short, and writes it to nPort
        /// before any open is attempted, so the caller gets the number even if opening fails. A
        /// remainder that is not a number makes Convert.ToInt16 throw FormatException, which is not
        /// caught here.
        /// </summary>
        private bool SetPortName(string portName, ref short nPort)
        {
            portName = portName.Replace("COM", "");
            nPort = Convert.ToInt16(portName);
            return SetPortName(nPort);
        }

        private bool SetPortName(short port)
        {
            // SerialPort does not allow PortName to change while the port is open, so an open port
            // is closed first. PortClose returns false only while the application is exiting, and
            // in that case the switch is abandoned.
            if (m_Com.IsOpen)
            {
                if (!(PortClose()))//ぽーとを閉じる
                {
                    return false;
                }
            }
            // The new number is kept in m_PortName even when the open below fails.
            m_PortName = port;
            m_Com.PortName = "COM" + m_PortName.ToString();

            if (!(PortOpen()))//ポートを開く
            {
                return false;
            }
            return true;
        }

		#endregion

		#region 通信処理
        /// <summary>
        /// When true, PortClose leaves the port as it is and returns false, and the three
        /// completion methods skip disposing m_Com.
        /// </summary>
        private bool m_bAppExiting = false;
		/// <summary>
		/// Blocks until ECU_Shut_Check returns true, then closes the port. Each failed check shows
		/// the shut warning again and pumps pending window messages with Application.DoEvents, so
		/// other UI events can run inside this loop. There is no timeout or retry limit; only
		/// ECU_Shut_Check ends the wait.
		/// </summary>
		private void Wait_ECU_Shut()
		{
			while(true)
			{
				if (ECU_Shut_Check())
                {
                    PortClose();
                    break;
                }
				FSTCommMsgBox(CommMsg.COMM_MSG_ECU_Shut_Warn);
				Application.DoEvents();
			}
		}
		#endregion
	}
}
