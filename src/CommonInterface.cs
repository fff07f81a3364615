/*
 * Declares the shared contracts of the TorsaRo program: an interface that edit forms implement so
 * callers can fill, host and label them, delegate signatures for value conversion and callbacks,
 * and enums for setting slots, templates, comparison results, read errors, mouse edit modes and UI
 * string identifiers. Form_Interface extends IWin32Window, so any implementer can also be passed
 * where an owner window is expected. StringID is laid out in numbered blocks, and members without
 * an explicit value count up by one from the one before. Nothing here holds state; the types only
 * fix the shapes other code must agree on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TorsaRo
{
    /// <summary>
    /// No access modifier, so the interface is internal to the assembly. TopLevel, Parent and Show
    /// match members that a Form subclass already inherits, so such a class satisfies them without
    /// writing them again.
    /// </summary>
    interface Form_Interface : IWin32Window
    {
        /// <summary>
        /// The FST_Data the form displays and edits; callers can both read it and replace it.
        /// </summary>
        FST_Data Edit_Data
        {
            get;
            set;
        }


        #region Form用メソッド
        void Show();
        void Init();
        void SetTbData(int num);
        String Tab1Text
        {
            get;
        }
        String Tab2Text
        {
            get;
        }
        String Tab3Text
        {
            get;
        }
        String Tab4Text
        {
            get;
        }
        String Tab5Text
        {
            get;
        }
        String Tab6Text
        {
            get;
        }
        /// <summary>
        /// Typed as Object, so a caller must cast it to whatever concrete type the implementing
        /// form returns.
        /// </summary>
        Object DataView
        {
            get;
        }
        #endregion


        /// <summary>
        /// WinForms refuses to add a top-level form as a child control, so TopLevel must be set to
        /// false before Parent is assigned when embedding the form.
        /// </summary>
        bool TopLevel
        {
            get;
            set;
        }

        Control Parent
        {
            get;
            set;
        }

        /// <summary>
        /// Settable by callers so a form can be prepared for a comparison view; which item each
        /// index of bDiffList stands for is left to the implementer.
        /// </summary>
        bool bForCompare
        {
            get;
            set;
        }

        bool IsHeaderDiff
        {
            get;
            set;
        }

        List<bool> bDiffList
        {
            get;
            set;
        }
    }


    /// <summary>
    /// Conversions from a raw value to a display string, differing by input width: Byte here,
    /// UInt16 for the Ex variant.
    /// </summary>
    public delegate string Hex2PhyStr(Byte hex);

    public delegate string Hex2PhyStrEx(UInt16 hex);

    /// <summary>
    /// Takes an Int32 together with upper and lower limits; how the limits are applied belongs to
    /// the supplied method.
    /// </summary>
    public delegate string Hex2PhyEX(Int32 hex, Int32 upperlimit, Int32 lowerlimit);

    /// <summary>
    /// 追加設定の種類 (index of m_arExtraSetting)
    /// </summary>
    public enum ExtraSetType
    {
        /// <summary>
        /// Values run 0 to 5 in declaration order and are used as array indices (Tp2_2 is 4, Tp3_2
        /// is 5), so inserting or reordering members moves the index of every member after the
        /// change.
        /// </summary>
        Tp1,
        Tp2,
        Tp3,
        Tp4,
        Tp2_2,
        Tp3_2,
    };

    /// <summary>
    /// 固定テンプレートの種類 (value of m_arEXCType)
    /// </summary>
    public enum EXCType
    {
        /// <summary>
        /// EXC_TP1 is 0 through EXC_TP9 at 8; since these are stored as values, reordering members
        /// changes what stored numbers mean.
        /// </summary>
        EXC_TP1,
        EXC_TP2,
        EXC_TP3,
        EXC_TP4,
        EXC_TP5,
        EXC_TP6,
        EXC_TP7,
        EXC_TP8,
        EXC_TP9,
    };

    /// <summary>
    /// 差分判定の分類
    /// </summary>
    public enum CommonDiff
    {
        Same,       // 共通:○
        DiffNe,     // 共通:NE×時間○
        DiffTh,     // 共通:TH×時間○
        DiffNeTh,   // 共通:NE×TH○
    };

    /// <summary>
    /// Pinned numeric values, so Same is also default(DiffType).
    /// </summary>
    public enum DiffType : int
    {
        Same = 0,
        DiffData = 1,
        DiffHeader = 2,
    };

    [Serializable()]
    public enum ReadError : int
    {
        /// <summary>
        /// NoErr is 0, so an uninitialized ReadError reads as no error.
        /// </summary>
        NoErr = 0,
        FileIOErr = 1,
        SchemaErr = 2,
        IdentifyErr = 3,
        FileFormatErr = 4, 
    };

    public enum MoveState : int
    {
        /// <summary>
        /// StateNone is 0 and therefore the value a field of this type starts with.
        /// </summary>
        StateNone,
        StateAngle, // 回転     
        StateSize, // 拡大縮小 
        StateMove, // 移動       
    };

    /// <summary>
    /// Both take the FST_Data involved; ReadCompleteTask also returns a bool that its caller can
    /// act on, while RcvTaskFunc returns nothing.
    /// </summary>
    public delegate bool ReadCompleteTask(FST_Data data);

    public delegate void RcvTaskFunc(FST_Data data);

    /// <summary>
    /// Runs the reverse direction of the Hex2Phy delegates: a double in, an int out, with an int
    /// selector chosen by the caller.
    /// </summary>
    public delegate int Phy2HexEx(double phy, int dataSettingType);

    /// <summary>
    /// POPUP テキストボックス イベント実行時に有効か判定するデリゲート用
    /// </summary>
    public delegate bool EnableCheckFunc(FST_Data data);

    /// <summary>
    /// 画面全体の言語設定用
    /// </summary>
    public enum StringID : int
    {
        // メニューバー
        STR_MENU_MAIN_FILE = 10100,
        /// <summary>
        /// Counts on from the block start: STR_MENU_MAIN_FILE is 10100, so this is 10101 and
        /// STR_MENU_MAIN_MAC_EXPORT is 10104.
        /// </summary>
        STR_MENU_MAIN_FILE_EXIT, 
        STR_MENU_MAIN_FUNCTION, 
        STR_MENU_MAIN_EDIT_OPTIONS,
        STR_MENU_MAIN_MAC_EXPORT,

        // 言語設定
        STR_MENU_MAIN_LANGUAGE = 10200, 
        /// <summary>
        /// Follows 10200, so the J entry is 10201 and the E entry is 10202.
        /// </summary>
        STR_MENU_MAIN_LANGUAGE_J, 
        STR_MENU_MAIN_LANGUAGE_E, 
        
        // 共通
        STR_FORM_COMMON_MAC_INFO = 20001, 
        /// <summary>
        /// The common block runs from 20001 to 20018 at STR_FORM_UNEXPECTED_ERR_MSG; a block must
        /// stay below the next block's start, because C# accepts duplicate enum values silently.
        /// </summary>
        STR_FORM_COMMON_MAC_NAME, 
        STR_FORM_COMMON_MAC_YEAR, 
        STR_FORM_COMMON_MAC_UNIT, 
        STR_FORM_COMMON_DATAMG_INFO, 
        STR_FORM_COMMON_DATA_NAME, 
        STR_FORM_COMMON_DATA_DATE, 
        STR_FORM_COMMON_DATA_MEMO, 
        STR_FORM_COMMON_BUTTON_OK, 
        STR_FORM_COMMON_BUTTON_CANCEL, 
        STR_FORM_COMMON_BASE_DATA, 
        STR_FORM_COMMON_BASE_MEMO, 
        STR_FORM_COMMON_UNIT_INFO, 
        STR_FORM_READ_ONLY_MODE, 
        STR_FORM_DATAPASTE_ERR, 
        STR_FORM_INTERPOLATION_ERR, 
        STR_FORM_DATACOPY_ERR,
        STR_FORM_UNEXPECTED_ERR_MSG, 

        // データ管理画面
        STR_FORM_DATAMANAGE_MAC_CHANGE = 20101,
        /// <summary>
        /// Starts at 20102 after the explicit 20101 and ends at 20118 with
        /// STR_FORM_DATAMANAGE_CAN_COMMUNICATION_WARNING.
        /// </summary>
        STR_FORM_DATAMANAGE_DUMMY, 
        STR_FORM_DATAMANAGE_EDIT_DATA, 
        STR_FORM_DATAMANAGE_COMM_ECU, 
        STR_FORM_DATAMANAGE_EDIT_START,
        STR_FORM_DATAMANAGE_DATA_IMPORT, 
        STR_FORM_DATAMANAGE_DATA_EXPORT, 
        STR_FORM_DATAMANAGE_TRAN_START, 
        STR_FORM_DATAMANAGE_RECV_START, 
        STR_FORM_DATAMANAGE_PORT_UNCONN, 
        STR_FORM_DATAMANAGE_COM_DATA_NAME, 
        STR_FORM_DATAMANAGE_COM_COMMENT, 
        STR_FORM_DATAMANAGE_MAC_EXPORT,
        STR_FORM_DATAMANAGE_LIVE_MONITOR,
        STR_FORM_DATAMANAGE_LIVE_MONITOR_WARNING,
        STR_FORM_DATAMANAGE_DBC_FILE_WARNING,
        STR_FORM_DATAMANAGE_LAYOUT_FILE_WARNING,
        STR_FORM_DATAMANAGE_CAN_COMMUNICATION_WARNING,
        // 機種選択
        STR_FORM_SELECTMAC_MAC_SELECT = 20201, 
        STR_FORM_SELECTMAC_DECISION, 
        STR_FORM_SELECTMAC_ADD, 
        STR_FORM_SELECTMAC_DELETE, 
        STR_FORM_SELECTMAC_ADD_BY_FILE,
        STR_FORM_SELECTMAC_IMPORT_TITLE,

        // 機種追加
        STR_FORM_ADDMAC_GET_MAC_INFO = 20301, 
        STR_FORM_ADDMAC_COMM_START, 
        STR_FORM_ADDMAC_COMM_RETRY, 
        STR_FORM_ADDMAC_COMM_ABORT,
        STR_FORM_ADDMAC_UNIT_LABEL, 
        STR_FORM_ADDMAC_CONNECT,

        // データ編集画面
        STR_FORM_EDITMAIN_SUBMIT = 20401, 
        STR_FORM_EDITMAIN_CANCEL,
        STR_FORM_EDITMAIN_2STAGE,
        STR_FORM_EDITMAIN_CSV_EXPORT,
        STR_FORM_EDITMAIN_SHOW_DATACOMPARE,
        STR_FORM_EDITMAIN_DO_DATACOMPARE,
        STR_FORM_EDITMAIN_STOP_STAGE2_1, 
        STR_FORM_EDITMAIN_STOP_STAGE2_2,
        STR_CSV_EXPORT_SUCCESS_MSG,
        STR_CSV_EXPORT_ERROR_MSG,
        STR_CSV_EXPORT_MODEL_NAME,
        STR_CSV_EXPORT_DATA_NAME,
        STR_CSV_EXPORT_TAB_NAME,
        STR_FORM_EDITMAIN_ALLTAB,
        STR_COMPARE_WARNING_MSG,

        // Input名称
        STR_FORM_INPUTNAME_MESSAGE = 20501, 
        STR_FORM_INPUTNAME_MESSAGE_2, 
        STR_FORM_INPUTNAME_DATA_NAME, 
        STR_FORM_INPUTNAME_DATA_MEMO, 

        // 各タブ
        STR_FORM_1_TP_TITLE = 30100, 
        /// <summary>
        /// STR_FORM_1_TP_TITLE is 30100, so this block ends at STR_FORM_1_WARN_DATA with 30107,
        /// well below the 30200 of the next tab.
        /// </summary>
        STR_FORM_1_MODE_A, 
        STR_FORM_1_MODE_B, 
        STR_FORM_1_3D_INDICATION, 
        STR_FORM_1_FIX_DATA, 
        STR_FORM_1_BASE_DATA, 
        STR_FORM_1_VALID_DATA, 
        STR_FORM_1_WARN_DATA, 

        STR_FORM_2_TP_TITLE = 30200,
        STR_FORM_2_MODE_A, 
        STR_FORM_2_MODE_B, 
        STR_FORM_2_MODE_C, 
        STR_FORM_2_MODE_D, 
        STR_FORM_2_3D_INDICATION, 
        STR_FORM_2_FIX_DATA, 
        STR_FORM_2_BASE_DATA, 
        STR_FORM_2_VALID_DATA, 
        STR_FORM_2_WARN_DATA, 
        STR_FORM_2_VALID_DATA_COMPARE, 


        STR_FORM_3_TP_TITLE = 30300,

        STR_FORM_4_TP_TITLE = 30400, 
        STR_FORM_4_ITEM_NAME, 

        STR_FORM_5_TP_TITLE = 30500, 
        STR_FORM_5_ITEM_NAME, 

        STR_FORM_6_TP_TITLE = 30600, 
        STR_FORM_6_SEL_NAME, 
        STR_FORM_6_OPT1_NAME, 
        STR_FORM_6_OPT2_NAME, 

        STR_FORM_7_TP_TITLE = 30700, 
        STR_FORM_7_ITEM_NAME, 

        STR_FORM_8_TP_TITLE = 30800, 
        STR_FORM_8_TABLE_NAME, 
        STR_FORM_8_INDEX1_NAME, 
        STR_FORM_8_INDEX2_NAME, 

        STR_FORM_9_TP_TITLE = 30900, 
        STR_FORM_9_TP_NE_LOWER, 
        STR_FORM_9_TP_NE_UPPER, 
        STR_FORM_9_TP_TIME, 
        STR_FORM_9_TP_GEAR_UPPER, 
        STR_FORM_9_TP_GEAR_LOWER, 

        // メッセージ
        STR_MSG_COMM_IFBOX_ERR = 40101, 
        STR_MSG_COMM_RESPONSE_ERR, 
        STR_MSG_COMM_SUMCHECK_ERR, 
        STR_MSG_COMM_SYSTEM_ERR, 
        STR_MSG_COMM_KILLSW_WARN, 
        STR_MSG_COMM_START_INFO, 
        STR_MSG_COMM_NOPORT_ERR, 
        STR_MSG_COMM_PORTOPEN_ERR, 
        STR_MSG_COMM_IFBOX_ERR_2, 
        STR_MSG_COMM_MACAUTHENT_ERR, 
        STR_MSG_COMM_SETDATANG_WARN, 
        STR_MSG_COMM_TIMEOVER_ERR, 
        STR_MSG_COMM_DATAWRITE_ERR, 
        STR_MSG_COMM_WRITE_COMPLETE_INFO, 
        STR_MSG_COMM_ECU_SHUT_WARN, 
        STR_MSG_COMM_SETDATANG_ERR, 
        STR_MSG_COMM_READ_COMPLETE_INFO, 
        STR_MSG_COMM_MACREGIST_ERR, 
        /// <summary>
        /// Counting on from 40101, STR_MSG_COMM_GET_COMPLETE_INFO is 40119 and the run carries on
        /// across the blank line.
        /// </summary>
        STR_MSG_COMM_GET_COMPLETE_INFO, 

        STR_MSG_COMM_UNIT_COMPLETE_INFO, 
        STR_MSG_COMM_UNIT_AUTHENT_ERR, 
        STR_MSG_COMM_COMPARED_INFO,
        STR_MSG_COMM_UNIT_SYSTEM_ERR, 
        STR_MSG_COMM_UNIT_CONNECT_ERR,
        STR_MSG_COMM_IFBOX_DRIVER_ERR, 
        STR_MSG_COMM_UNIT_START_INFO,
        /// <summary>
        /// This member lands on 40127, so the explicit 40128 below matches the count; inserting a
        /// member above it would give two names the value 40128.
        /// </summary>
        STR_MSG_COMM_MACAUTHENT_ERR2, 
        STR_MSG_COMM_TAB_DATA_ERR = 40128, 

        STR_MSG_SAVE_DATACHECK_WARN = 40201, 
        STR_MSG_SAVE_BASEDATA_WARN, 
        STR_MSG_SAVE_NONAME_WARN, 
        STR_MSG_SAVE_LENGTH_WARN, 
        STR_MSG_SAVE_OVERWRITE_WARN, 
        STR_MSG_SAVE_CANCEL_WARN, 
        STR_MSG_OPEN_OVERWRITE_WARN, 
        STR_MSG_EDIT_DEFAULT_DATA_ERR, 
        STR_MSG_EDIT_DEFAULT_DATA_WARN, 
        STR_MSG_SAVE_DATAMAX_WARN, 
        STR_MSG_SAVE_DATA_OK, 

        STR_MSG_DELE_CONFIRM_WARN = 40301, 
        STR_MSG_DELE_SUCCESS_INFO, 

        STR_MSG_PROC_DATABASE_WARN = 40401, 
        STR_MSG_PROC_WIN7_DPI_WARN, 
        STR_MSG_PROC_WINXP_DPI_WARN, 
        STR_MSG_PROC_READ_ONLY_WARN, 
        STR_MSG_PROC_NO_DATA_ERR, 
        STR_MSG_PROC_RUN_MAX_ERR, 
        STR_MSG_PROC_DATABASE_UPDATE_WARN, 

        STR_MSG_IMPT_FILEIO_ERR = 40501, 
        STR_MSG_IMPT_IDENTIFY_ERR, 
        STR_MSG_IMPT_SCHEMA_ERR, 
        STR_MSG_IMPT_DATABASE_ERR, 
        STR_MSG_IMPT_FINISH_INFO, 
        STR_MSG_IMPT_FILEFORMAT_ERR,
        STR_MSG_IMPT_COMPARED_INFO,

        STR_MSG_EXPT_DB_ACCESS_ERR = 40601, 
        STR_MSG_EXPT_DEL_QUESTION, 
        STR_MSG_EXPT_DEL_FINISH_INFO, 
        STR_MSG_EXPT_FINISH_INFO,
        STR_MSG_EXPT_NAME_CHANGED,
        STR_MSG_EXPT_DATA_CONTAINS_ILLEGAL_CHAR,

        STR_MSG_MAC_EXPORT_SUCCESS_INFO = 40701,
        STR_MSG_MAC_DB_ACCESS_ERR, 
        STR_MSG_MAC_EXPORT_FAILED_ERR, 

        STR_MSG_MAC_IMPORT_SUCCESS_INFO = 40801,
        STR_MSG_MAC_IMPORT_TYPE_ERR,
        STR_MSG_MAC_IMPORT_NO_REV_ERR,
        STR_MSG_MAC_IMPORT_REV_MISMATCH_ERR,
        STR_MSG_MAC_IMPORT_PROFILE_INFO,
        STR_MSG_MAC_IMPORT_NO_JSON_ERR,
        STR_MSG_MAC_IMPORT_DESERIALIZE_ERR,
        STR_MSG_MAC_IMPORT_EXISTING_INFO, 

        STR_POPUP_SCROLL_INPUT = 50101,
        STR_POPUP_AREA_SETTING,

        /// <summary>
        /// Counting on from 50101, STR_POPUP_AREA_SETTING is 50102; from here each member is pinned
        /// explicitly, so adding a member between them needs its own unused number.
        /// </summary>
        STR_MSG_CAN_START_INFO = 50103,

        STR_MSG_CAN_OPEN_ERR = 50104,
        STR_MSG_CAN_NOT_CONNECT = 50105,

        STR_POPUP_COPY = 50106,
        STR_POPUP_PASTE = 50107,
        STR_POPUP_XINTER = 50108,
        STR_POPUP_YINTER = 50109,
        STR_POPUP_LINTER = 50110,
        STR_POPUP_OFFSET_SETTING = 50111,
        STR_POPUP_RESTORE_TO_UNEDITED_VALUE = 50112,

        
        STR_MSG_COMM_LINE = 50201,
        STR_MSG_KLINE = 50202,
        STR_MSG_CAN = 50203,

        STR_MSG_OK = 50204,
        STR_MSG_AUTO = 50205,
        STR_MSG_AUTO_KLINE = 50206,
        STR_MSG_AUTO_CAN = 50207,

        STR_EDIT_OPTION_SET_TAB = 50301, 
        STR_EDIT_OPTION_TAB_NAME, 
        STR_EDIT_OPTION_TAB_DISPLAY, 
        STR_EDIT_OPTION_TAB_LOCATION, 
        STR_EDIT_OPTION_TAB_EXPORT,
        STR_EDIT_OPTION_TAB_ORDER, 
        STR_EDIT_OPTION_SET_TAB_ORDER,
        STR_EDIT_OPTION_OK, 
        STR_EDIT_OPTION_CANCEL, 

        STR_TAB_ORDER_TWO_STAGE = 50401, 
        STR_TAB_ORDER_FIRSTSTAGE,
        STR_TAB_ORDER_SECONDSTAGE, 
        STR_TAB_ORDER_MOVETOP, 
        STR_TAB_ORDER_MOVEUP, 
        STR_TAB_ORDER_MOVEDOWN, 
        STR_TAB_ORDER_MOVEBOTTOM, 
        STR_TAB_ORDER_OK, 
        STR_TAB_ORDER_CANCEL, 

        STR_FORM_COMPARE_DATANAME = 50501, 
        STR_FORM_DO_COMPARE, 
        STR_FORM_EXIT, 
        STR_FORM_DIFFERENTDATA, 
        STR_FORM_SAMEDATA, 

        STR_SELECT_EXPORT_FORM_EXPORT = 50601, 
        STR_SELECT_EXPORT_FORM_DATA_EXPORT, 
        STR_SELECT_EXPORT_FORM_SELECT_ALL,
        STR_SELECT_EXPORT_FORM_CLEAR_ALL,
        STR_SELECT_EXPORT_FORM_CANCEL, 
        STR_SELECT_EXPORT_FORM_OK,
        STR_SELECT_EXPORT_FORM_EXPORT_FOLDER,

        /// <summary>
        /// The last block; any new block must take a start value that no existing run reaches.
        /// </summary>
        STR_MONITOR_FORM_TITLE = 50701, 

    };

    /// <summary>
    /// 機種情報更新関数
    /// </summary>
    /// <param name="macInfo">対象のMacInfo</param>
    /// <param name="arUnit"> MacInfo.arUnit[]の要素数分の配列</param>
    public delegate void UpdateFormFunc(MachineInfo macInfo,bool[] arUnit);

    /// <summary>
    /// Receives a total and a current count; how the two are shown is up to the method supplied.
    /// </summary>
    public delegate void UpdateProgressBar(int nTotal, int nCurrent);

    public delegate void UpdateLabelPortName(int portName);
}
