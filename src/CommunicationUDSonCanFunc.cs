/*
 * Holds the shared fields and constants for one part of a partial class that extends
 * CommunicationCommFunc for diagnostic messaging over CAN through Kvaser CanLib. The fields cover
 * UI callback delegates, the transmit and receive buffers, transfer state, error counters and
 * progress values. The constants fix the frame identifiers, frame sizes, diagnostic service IDs
 * and name length limits.
 */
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
        /// Delegates the class uses to update the progress bar, the port label and the end-of-read
        /// handling.
        /// </summary>
        public UpdateProgressBar            m_UpdatePbFunc;
        public UpdateLabelPortName          m_UpdateLblFunc;
        public ReadCompleteTask             m_ReadCompleteTask;

        ////////////////////////
        // private変数
        ////////////////////////
        private TransmissionStateCase       m_TransmissionStage;

        // 送信データ格納バッファ
        private CommunicationUDSonCanBuf    m_TransmissionBuf;
        // 受信データ格納バッファ
        private CommunicationUDSonCanBuf    m_ReceptionBuf;

        private CanCommState                m_State;
        private bool m_bMacAuthent_Err;

        /// <summary>
        /// Separate counters for erroneous frames, kept apart by where the error was seen.
        /// </summary>
        private short m_ErrCntA = 0;    // 受信Framesの誤りフレーム数
        private short m_ErrCntC = 0;    // 受信Data枠の誤りフレーム数
        private short m_ErrCntD = 0;

        private byte m_TemplateSet = 0x00;
        private int m_nTemplateIdx = 0;

        private int                         m_nProgressValue;               // プログレスバーカウント値
        /// <summary>
        /// Upper end of the progress bar scale, so a count of 500 stands for half done.
        /// </summary>
        private const int                   PROGRESS_MAX_VALUE = 1000;      // プログレスバー最大値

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
        /// Reply identifier: the same as CANID_TOECU with its last two bytes swapped, 10F1 becoming
        /// F110.
        /// </summary>
        public const int CANID_TOTOOL = 0x18DAF110; //ECU send ID 0x18DAF110
        public const int RECV_OFFSET = 5;                  // 読み：受信データにオフセットがある為の値

        /// <summary>
        /// A classic CAN frame carries at most 8 data bytes.
        /// </summary>
        public const int CAN_DATA_LENGTH = 8;           // CANのデータ長(CANは8Byte固定)
        public const int SF_DATA_LENGTH = 3;            // STディレクミニマムボーレートのデータ長


        // TesterPresent制御用スレッド
        private System.Threading.Thread m_TesterPresentThread;
        private bool _tabDataError;

        // EEで最大４８回を指定すると止まる
        // その時のリトライカウント
        // EE$2F　０４が止まり(54)
        private const int RETRY_MAX_COUNT = 54;

        /// <summary>
        /// Stays null until a monitor thread is created.
        /// </summary>
        private System.Threading.Thread _monitorThread = null;

#region コマンドID情報テーブル

        private CommandInfo[] m_CmdInfo;

		/// <summary>
		/// Diagnostic service IDs for reading (0x22) and writing (0x2E) data by identifier.
		/// </summary>
		private const byte SID_READ = 0x22;
		private const byte SID_WRITE = 0x2E;


#endregion

        private const int NAME_MAX_SIZE = 25;
        private const int LABEL_NAME_MAX_SIZE = 15;
        private const int UNIT_NAME_MAX_SIZE = 5;
        private const int MAP_NUM_MAX = 4;

        private const int MONITOR_TIME_OUT = 1000;
    }
}
