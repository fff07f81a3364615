using TorsaRo.Properties;
using System.Windows.Forms;
using System.Threading;
using Kvaser.CanLib;

namespace TorsaRo
{
    public partial class CommunicationUDSonCanFunc : CommunicationCommFunc
    {
        ////////////////////////
        // public変数
        ////////////////////////
        public UpdateFormFunc               m_CbFunc;
        /// <summary>
        /// Callbacks into the form. They are invoked from the communication threads, so the targets
        /// must marshal onto the UI thread themselves.
        /// </summary>
        public UpdateProgressBar            m_UpdatePbFunc;
        public UpdateLabelPortName          m_UpdateLblFunc;
        /// <summary>
        /// Called once a read sequence has finished.
        /// </summary>
        public ReadCompleteTask             m_ReadCompleteTask;

        ////////////////////////
        // private変数
        ////////////////////////
        private TransmissionStateCase       m_TransmissionStage;

        // 送信データ格納バッファ
        private CommunicationUDSonCanBuf    m_TransmissionBuf;
        // 受信データ格納バッファ
        private CommunicationUDSonCanBuf    m_ReceptionBuf;

        /// <summary>
        /// Current connection state of the CAN session, separate from m_TransmissionStage, which
        /// tracks the step within one transfer.
        /// </summary>
        private CanCommState                m_State;
        /// <summary>
        /// Set when MAC authentication fails, so later steps can stop instead of continuing.
        /// </summary>
        private bool m_bMacAuthent_Err;

        /// <summary>
        /// Error counters are short, so they wrap to negative after 32767 increments.
        /// </summary>
        private short m_ErrCntA = 0;    // 受信Framesの誤りフレーム数
        private short m_ErrCntC = 0;    // 受信Data枠の誤りフレーム数
        private short m_ErrCntD = 0;

        /// <summary>
        /// Template selection state. It starts at zero, which means no template index has been
        /// chosen yet.
        /// </summary>
        private byte m_TemplateSet = 0x00;
        private int m_nTemplateIdx = 0;

        /// <summary>
        /// Progress count, kept within 0..PROGRESS_MAX_VALUE. A count of 500 shows as half of the
        /// bar.
        /// </summary>
        private int                         m_nProgressValue;               // プログレスバーカウント値
        /// <summary>
        /// The bar is scaled to 1000 steps rather than to percent, for finer resolution on long
        /// transfers.
        /// </summary>
        private const int                   PROGRESS_MAX_VALUE = 1000;      // プログレスバー最大値

        /// <summary>
        /// One instance for the lifetime of this object. All frames go through it.
        /// </summary>
        private UDSonCan                    m_UDSonCan = new UDSonCan();    // UDSonCanクラス実体

        ////////////////////////
        // const変数
        ////////////////////////
        //--------------------------------------------
        // CANの通信関連の定数
        //　indexⅠ：保守ツールが送信するID　
        //　indexⅡ：保守ツールが受信するID　
        //--------------------------------------------
        public const int CANID_TOECU  = 0x18DA10F1;//Only Send Request
        /// <summary>
        /// The tool sends requests on CANID_TOECU and listens for replies on this ID. The two IDs
        /// differ only in that the last two address bytes are swapped (10/F1 versus F1/10), so
        /// changing one side means changing the other.
        /// </summary>
        public const int CANID_TOTOOL = 0x18DAF110; //ECU send ID 0x18DAF110
        /// <summary>
        /// Received data starts 5 bytes into the reply buffer, so reads must skip this many bytes
        /// before the payload.
        /// </summary>
        public const int RECV_OFFSET = 5;                  // 読み：受信データにオフセットがある為の値

        /// <summary>
        /// A classic CAN frame carries at most 8 data bytes. Any payload larger than that has to be
        /// split across several frames.
        /// </summary>
        public const int CAN_DATA_LENGTH = 8;           // CANのデータ長(CANは8Byte固定)
        /// <summary>
        /// Length in bytes of the STmin/flow-control portion.
        /// </summary>
        public const int SF_DATA_LENGTH = 3;            // STディレクミニマムボーレートのデータ長


        // TesterPresent制御用スレッド
        private System.Threading.Thread m_TesterPresentThread;
        private bool _tabDataError;

        // EEで最大４８回を指定すると止まる
        // その時のリトライカウント
        // EE$2F　０４が止まり(54)
        private const int RETRY_MAX_COUNT = 54;

        /// <summary>
        /// Separate from the TesterPresent thread. Both threads run beside the request/response
        /// traffic.
        /// </summary>
        private System.Threading.Thread _monitorThread = null;

#region コマンドID情報テーブル

        /// <summary>
        /// Lookup table for the data identifiers. Each entry pairs a file category and command with
        /// the data ID sent on the bus, and read and write for the same item always share one data
        /// ID.
        /// </summary>
        private CommandInfo[] m_CmdInfo = new CommandInfo[]
        {
        	new CommandInfo{codeId = SETTING_FILE, cmdID = (byte)NLS_READ, subFuncID = 0x00, dataID = 0x0001},
        	new CommandInfo{codeId = SETTING_FILE, cmdID = (byte)NLS_WRITE, subFuncID = 0x00, dataID = 0x0001},
        	new CommandInfo{codeId = SETTING_FILE, cmdID = (byte)SAFELAMP_READ, subFuncID = 0x00, dataID = 0x0002},
        	new CommandInfo{codeId = SETTING_FILE, cmdID = (byte)SAFELAMP_WRITE, subFuncID = 0x00, dataID = 0x0002},
        	new CommandInfo{codeId = SETTING_FILE, cmdID = (byte)MPM_READ, subFuncID = 0x00, dataID = 0x0007},
        	new CommandInfo{codeId = SETTING_FILE, cmdID = (byte)MPM_WRITE, subFuncID = 0x00, dataID = 0x0007},
        	new CommandInfo{codeId = SETTING_FILE, cmdID = (byte)DISPLAY_READ, subFuncID = 0x00, dataID = 0x0008},
        	new CommandInfo{codeId = SETTING_FILE, cmdID = (byte)DISPLAY_WRITE, subFuncID = 0x00, dataID = 0x0008},
        	new CommandInfo{codeId = SETTING_FILE, cmdID = (byte)SVE_READ, subFuncID = 0x00, dataID = 0x0009},
        	new CommandInfo{codeId = SETTING_FILE, cmdID = (byte)SVE_WRITE, subFuncID = 0x00, dataID = 0x0009},

        	// ターゲットスロットル
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_READ, subFuncID = (byte)TARGET_THROTTLE, dataID = 0x0011},
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_WRITE, subFuncID = (byte)TARGET_THROTTLE, dataID = 0x0011},
        	// 上限目標スロットル
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_READ, subFuncID = (byte)UPLIMIT_THROTTLE, dataID = 0x0012},
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_WRITE, subFuncID = (byte)UPLIMIT_THROTTLE, dataID = 0x0012},
        	// アイドルスロットル低温時
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_READ, subFuncID = (byte)ID_THROTTLE_COLD, dataID = 0x0013},
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_WRITE, subFuncID = (byte)ID_THROTTLE_COLD, dataID = 0x0013},
        	// 締切スロットル
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_READ, subFuncID = (byte)CUTOFF_THROTTLE, dataID = 0x0014},
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_WRITE, subFuncID = (byte)CUTOFF_THROTTLE, dataID = 0x0014},
        	// 水温補正F1
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_READ, subFuncID = (byte)WATER_F1, dataID = 0x0015},
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_WRITE, subFuncID = (byte)WATER_F1, dataID = 0x0015},
        	// 水温補正F2
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_READ, subFuncID = (byte)WATER_F2, dataID = 0x0016},
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_WRITE, subFuncID = (byte)WATER_F2, dataID = 0x0016},
        	// 毎行程補正T1
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_READ, subFuncID = (byte)STROKE_T1, dataID = 0x0017},
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_WRITE, subFuncID = (byte)STROKE_T1, dataID = 0x0017},
        	// 毎行程補正T2
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_READ, subFuncID = (byte)STROKE_T2, dataID = 0x0018},
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_WRITE, subFuncID = (byte)STROKE_T2, dataID = 0x0018},
        	// 毎行程補正T3
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_READ, subFuncID = (byte)STROKE_T3, dataID = 0x0019},
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_WRITE, subFuncID = (byte)STROKE_T3, dataID = 0x0019},
        	// 上限時
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_READ, subFuncID = (byte)UPLIMIT_CONTROL, dataID = 0x001A},
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_WRITE, subFuncID = (byte)UPLIMIT_CONTROL, dataID = 0x001A},
        	// タイプ
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_READ, subFuncID = (byte)TYPE_INFO, dataID = 0x001B},
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_WRITE, subFuncID = (byte)TYPE_INFO, dataID = 0x001B},
        	// 年式
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_READ, subFuncID = (byte)YEAR_INFO, dataID = 0x001C},
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_WRITE, subFuncID = (byte)YEAR_INFO, dataID = 0x001C},
        	// 品番
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_READ, subFuncID = (byte)PARTS_INFO, dataID = 0x001D},
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_WRITE, subFuncID = (byte)PARTS_INFO, dataID = 0x001D},
        	// 備考
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_READ, subFuncID = (byte)NOTE_INFO, dataID = 0x001E},
        	new CommandInfo{codeId = TEMPLATE_FILE, cmdID = (byte)NLS_WRITE, subFuncID = (byte)NOTE_INFO, dataID = 0x001E},
        	// FIデータ１
        	new CommandInfo{codeId = FI_DATA, cmdID = (byte)FI_NLS_READ, subFuncID = (byte)FI_DATA_1, dataID = 0x0021},
        	new CommandInfo{codeId = FI_DATA, cmdID = (byte)FI_NLS_WRITE, subFuncID = (byte)FI_DATA_1, dataID = 0x0021},
        	// FIデータ２
        	new CommandInfo{codeId = FI_DATA, cmdID = (byte)FI_NLS_READ, subFuncID = (byte)FI_DATA_2, dataID = 0x0022},
        	new CommandInfo{codeId = FI_DATA, cmdID = (byte)FI_NLS_WRITE, subFuncID = (byte)FI_DATA_2, dataID = 0x0022},
        	// エンスト回転数１
        	new CommandInfo{codeId = ENST_INFO, cmdID = (byte)NLS_READ, subFuncID = (byte)ENST_INFO_1, dataID = 0x0025},
        	new CommandInfo{codeId = ENST_INFO, cmdID = (byte)NLS_WRITE, subFuncID = (byte)ENST_INFO_1, dataID = 0x0025},
        	// エンスト回転数２
        	new CommandInfo{codeId = ENST_INFO, cmdID = (byte)NLS_READ, subFuncID = (byte)ENST_INFO_2, dataID = 0x0026},
        	new CommandInfo{codeId = ENST_INFO, cmdID = (byte)NLS_WRITE, subFuncID = (byte)ENST_INFO_2, dataID = 0x0026},
        	// 設定情報
        	new CommandInfo{codeId = SETTING_DATA, cmdID = (byte)SETTING_NLS_READ, subFuncID = 0x00, dataID = 0x0031},
        	new CommandInfo{codeId = SETTING_DATA, cmdID = (byte)SETTING_NLS_WRITE, subFuncID = 0x00, dataID = 0x0031},
        	// エンジン稼動時間
        	new CommandInfo{codeId = ENGINE_RUNNING_TIME, cmdID = (byte)ENGINE_RUNNING_TIME_READ, subFuncID = 0x00, dataID = 0x0032},
        	new CommandInfo{codeId = ENGINE_RUNNING_TIME, cmdID = (byte)ENGINE_RUNNING_TIME_WRITE, subFuncID = 0x00, dataID = 0x0032},
        };

		/// <summary>
		/// Service IDs sent as the first data byte: 0x22 is ReadDataByIdentifier and 0x2E is
		/// WriteDataByIdentifier in the standard diagnostic protocol.
		/// </summary>
		private const byte SID_READ = 0x22;
		private const byte SID_WRITE = 0x2E;


#endregion

        /// <summary>
        /// Byte limits for name, label and unit text fields. Longer strings will not fit their
        /// fixed fields.
        /// </summary>
        private const int NAME_MAX_SIZE = 25;
        private const int LABEL_NAME_MAX_SIZE = 15;
        private const int UNIT_NAME_MAX_SIZE = 5;
        /// <summary>
        /// At most four maps are handled.
        /// </summary>
        private const int MAP_NUM_MAX = 4;

        /// <summary>
        /// Monitor timeout, in milliseconds (1000 = 1 s).
        /// </summary>
        private const int MONITOR_TIME_OUT = 1000;
    }
}
