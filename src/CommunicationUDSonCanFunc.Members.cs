/*
 * Holds the per-instance state of the UDS-over-CAN communication class and builds its command
 * table. The constructor always creates a UDSonCan object and two CommunicationUDSonCanBuf
 * objects, one for transmission and one for reception. Unless the monitor flag is set, it then
 * fills m_CmdInfo with CommandInfo rows. Each row pairs numeric codes with the UDS_SI_RDBI or
 * UDS_SI_WDBI constant and up to two methods passed by name: an enable or init method, and a task
 * method. The fields start in fixed states: both state bytes at 0xFF, six unit flags false, model
 * year at DateTime.MinValue, four model code bytes zero, the add-to-list flag true, an unowned
 * Mutex, and a progress table of 100, 100 and 800, which add up to 1000.
 */
using Kvaser.CanLib;
using System;
using System.Collections;
using System.Collections.Generic;
using static TorsaRo.CommunicationUDSonCanBuf;
using static TorsaRo.Constant;
using static TorsaRo.CommunicationUDSonCan;

namespace TorsaRo
{
    /// <summary>
    /// CAN通信クラス（UDSonCAN)
    /// CommunicationCommFunc基底クラスを継承
    /// 
    /// </summary>
    public partial class CommunicationUDSonCanFunc : CommunicationCommFunc
    {
        /// <summary>
        /// Non-generic System.Collections.Queue, so items go in and come out as object and each
        /// dequeued item must be cast back to its own type. This collection does no locking of its
        /// own, so any use from more than one thread needs outside synchronization. It starts empty
        /// when the instance is created.
        /// </summary>
        private Queue CommStateQueue = new Queue();
        /// <summary>
        /// Starts at 0xFF, the largest value a byte can hold, rather than at 0. Any test of this
        /// byte made before it is first assigned therefore sees 0xFF.
        /// </summary>
        private byte m_E2PState = 0xFF;
        /// <summary>
        /// Has the same 0xFF starting value as m_E2PState. It is a separate byte, so the two states
        /// are held independently and can differ.
        /// </summary>
        private byte m_EngState = 0xFF;
        /// <summary>
        /// UnitIDチェック
        /// </summary>
        private bool[] m_arUnitID = new bool[6] {
            false,  /// HC型
            false,  /// DC型
            false,  /// DT型
            false,  /// HI型
            false,  /// DI型
            false   /// DE型
        };
        /// <summary>
        /// モデルイヤー
        /// </summary>
        private DateTime m_dtModelYear = new DateTime(1, 1, 1);
        /// <summary>
        /// モデルコード
        /// </summary>
        private byte[] m_arModelCode = new byte[4]{
            0x00,   /// モデルコード
            0x00,   /// 地域コード
            0x00,   /// 拡張コードA
            0x00    /// 拡張コードB
        };
        /// <summary>
        /// リストに新規追加するかどうか
        /// </summary>
        private bool m_bIsAddList = true;
        /// <summary>
        /// プログレスバー値
        /// </summary>
        private int[] m_nProgressTbl = new int[] {
            100, 100, 800
        };

        /// <summary>
        /// Mutex型のオブジェクト
        /// </summary>
        private System.Threading.Mutex m_Mutex = new System.Threading.Mutex();

        #region
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="bIsmonitor">モニター機能オン/オフ</param>
        public CommunicationUDSonCanFunc(bool bIsmonitor = false)
        {
            /// リリース
            m_UDSonCan = new UDSonCan();

            /// 送受信バッファをメンバ変数に保持（初期化）
            m_TransmissionBuf = new CommunicationUDSonCanBuf();
            // Both buffers are created before the monitor check, so an instance built in monitor
            // mode still gets two new buffer objects. Transmission and reception each use their
            // own instance.
            m_ReceptionBuf = new CommunicationUDSonCanBuf();

            // bIsmonitor defaults to false. When it is true, the constructor ends here: m_UDSonCan
            // and both buffers are set, but this constructor assigns nothing to m_CmdInfo. A
            // monitor-mode instance therefore carries whatever m_CmdInfo already holds instead of
            // the table below, and any code reading m_CmdInfo on such an instance must allow for
            // that. Some enable methods serve several rows in the table: GetCmnData1Enable is used
            // on the 0x503, 0x504 and 0x700 read rows, and GetExTp2_2TblInfo6Enable on both 0xB36
            // and 0xB39.
            if (bIsmonitor)
            {
                // When this return is skipped, the table is built. Row 0 is a dummy with zero
                // codes and no methods, so real rows start at index 1. Most groups pair a row
                // whose fourth argument is 0x00 and that holds a Get...Task with two more rows
                // sharing one first and third argument. One is a read row (0x1, UDS_SI_RDBI,
                // Read...Task), the other a write row (0x2, UDS_SI_WDBI, Write...Init, null task);
                // for example, 0x504 with 0x04 sits beside two 0x700 rows, also with 0x04. The
                // array is not sorted by first argument: rows 0x506, 0x50A and 0x50B come last,
                // after rows up to 0xE1E.
                return;
            }

            /// Commandテーブル
            m_CmdInfo = new CommandInfo[] {
                 new CommandInfo(0x000, 0x00, 0x00, 0x00, null, null),// dummy

                 /// エンジンモデル情報取出し
                 new CommandInfo(0x500, UDS_SI_RDBI, 0x00, 0x00, null                      , GetMacInfTask),
                 new CommandInfo(0x501, UDS_SI_RDBI, 0x01, 0x00, GetMacNameEnable          , GetMacNameTask),       // 0x21 CMD_CL_RUN
                 new CommandInfo(0x502, UDS_SI_RDBI, 0x02, 0x00, null                      , GetToolInfTask),       // 0x22 CMD_TP0_INF
                 new CommandInfo(0x503, UDS_SI_RDBI, 0x03, 0x00, GetCmnData1Enable         , GetCmnInfTask),        // 0x23 CMD_CMA_INF
                 new CommandInfo(0x504, UDS_SI_RDBI, 0x04, 0x00, GetCmnData1Enable         , GetCmnData1Task),      // 0x24 CMD_CMA
                 new CommandInfo(0x700, UDS_SI_RDBI, 0x04, 0x1, GetCmnData1Enable          , ReadCmnData1Task),
                 new CommandInfo(0x700, UDS_SI_WDBI, 0x04, 0x2, WriteCmnData1Init          , null),
                 new CommandInfo(0x505, UDS_SI_RDBI, 0x05, 0x00, GetCmnData2Enable         , GetCmnData2Task),      // 0x25 CMD_CMB
                 new CommandInfo(0x701, UDS_SI_RDBI, 0x05, 0x1, GetCmnData2Enable          , ReadCmnData2Task),
                 new CommandInfo(0x701, UDS_SI_WDBI, 0x05, 0x2, WriteCmnData2Init          , null),
                 new CommandInfo(0x509, UDS_SI_WDBI, 0x0D, 0x00, WriteCtrlTask             , null),                 // 0x29 BITのON要求
                 new CommandInfo(0x507, UDS_SI_RDBI, 0x0E, 0x00, null                      , GetE2PStateTask),      // 0x2A CMD_ROM

                 /// TP1
                 new CommandInfo(0x510, UDS_SI_RDBI, 0x10, 0x00, null                      , GetTp1InfTask),        // 0x30 CMD_TBL1_INF
                 new CommandInfo(0x511, UDS_SI_RDBI, 0x11, 0x00, GetTp1TabEnable           , GetTp1TabTask),        // 0x31 CMD_TBL1_A 
                 new CommandInfo(0x512, UDS_SI_RDBI, 0x12, 0x00, GetTp1MapNmEnable         , GetTp1MapNmTask),      // 0x32 CMD_TBL1_A_INF 
                 new CommandInfo(0x513, UDS_SI_RDBI, 0x13, 0x00, null                      , GetTp1Map1DataTask),   // 0x33 CMD_TBL1_MAP1
                 new CommandInfo(0x710, UDS_SI_RDBI, 0x13, 0x1, null                       , ReadTp1Map1DataTask),
                 new CommandInfo(0x710, UDS_SI_WDBI, 0x13, 0x2, WriteTp1Map1DataInit       , null),
                 new CommandInfo(0x514, UDS_SI_RDBI, 0x14, 0x00, GetTp1Map2Enable          , GetTp1Map2DataTask),   // 0x34 CMD_TBL1_MAP2
                 new CommandInfo(0x711, UDS_SI_RDBI, 0x14, 0x1, GetTp1Map2Enable          , ReadTp1Map2DataTask),
                 new CommandInfo(0x711, UDS_SI_WDBI, 0x14, 0x2, WriteTp1Map2DataInit       , null),

                 /// TP2
                 new CommandInfo(0x515, UDS_SI_RDBI, 0x20, 0x00, null                      , GetTp2InfTask),        // 0x40 CMD_TBL2_INF
                 new CommandInfo(0x516, UDS_SI_RDBI, 0x21, 0x00, GetTp2TabEnable           , GetTp2TabTask),        // 0x41 CMD_TBL2_A
                 new CommandInfo(0x517, UDS_SI_RDBI, 0x22, 0x00, GetTp2MapNm1Enable        , GetTp2MapNm1Task),     // 0x42 CMD_TBL2_A_INF 
                 new CommandInfo(0x518, UDS_SI_RDBI, 0x23, 0x00, GetTp2MapNm2Enable        , GetTp2MapNm2Task),     // 0x43 CMD_TBL2_B_INF 
                 new CommandInfo(0x519, UDS_SI_RDBI, 0x24, 0x00, null                      , GetTp2Map1DataTask),   // 0x44 CMD_TBL2_MAP1
                 new CommandInfo(0x712, UDS_SI_RDBI, 0x24, 0x1, null                       , ReadTp2Map1DataTask),
                 new CommandInfo(0x712, UDS_SI_WDBI, 0x24, 0x2, WriteTp2Map1DataInit       , null),
                 new CommandInfo(0x51A, UDS_SI_RDBI, 0x25, 0x00, GetTp2Map2Enable          , GetTp2Map2DataTask),   // 0x45 CMD_TBL2_MAP2
                 new CommandInfo(0x713, UDS_SI_RDBI, 0x25, 0x1, GetTp2Map2Enable           , ReadTp2Map2DataTask),
                 new CommandInfo(0x713, UDS_SI_WDBI, 0x25, 0x2, WriteTp2Map2DataInit       , null),

                 new CommandInfo(0x51B, UDS_SI_RDBI, 0x26, 0x00, GetTp2Map3Enable          , GetTp2Map3DataTask),   // 0x46 CMD_TBL2_MAP1
                 new CommandInfo(0x714, UDS_SI_RDBI, 0x26, 0x1, GetTp2Map3Enable           , ReadTp2Map3DataTask),
                 new CommandInfo(0x714, UDS_SI_WDBI, 0x26, 0x2, WriteTp2Map3DataInit       , null),

                 new CommandInfo(0x51C, UDS_SI_RDBI, 0x27, 0x00, GetTp2Map4Enable          , GetTp2Map4DataTask),   // 0x47 CMD_TBL2_MAP2
                 new CommandInfo(0x715, UDS_SI_RDBI, 0x27, 0x1, GetTp2Map4Enable           , ReadTp2Map4DataTask),
                 new CommandInfo(0x715, UDS_SI_WDBI, 0x27, 0x2, WriteTp2Map4DataInit       , null),

                 /// TP3
                 new CommandInfo(0x51D, UDS_SI_RDBI, 0x30, 0x00, null                      , GetTp3InfTask),        // 0x50 CMD_TBL3_INF
                 new CommandInfo(0x51E, UDS_SI_RDBI, 0x31, 0x00, GetTp3TabEnable           , GetTp3TabTask),        // 0x51 CMD_TBL3_TYPE
                 new CommandInfo(0x51F, UDS_SI_RDBI, 0x32, 0x00, null                      , GetTp3TblDataTask),    // 0x52 CMD_TBL3_A
                 new CommandInfo(0x716, UDS_SI_RDBI, 0x32, 0x1, null                       , ReadTp3TblDataTask),
                 new CommandInfo(0x716, UDS_SI_WDBI, 0x32, 0x2, WriteTp3TblDataInit       , null),

                 /// TP4
                 new CommandInfo(0x520, UDS_SI_RDBI, 0x40, 0x00, null                      , GetTp4InfTask),        // 0x60 CMD_TBL4INF
                 new CommandInfo(0x521, UDS_SI_RDBI, 0x41, 0x00, GetTp4DataNmEnable        , GetTp4DataNmTask),     // 0x61 CMD_TBL4_TYPE
                 new CommandInfo(0x522, UDS_SI_RDBI, 0x42, 0x00, null                      , GetTp4DataTask),       // 0x62 CMD_TBL4_A
                 new CommandInfo(0x717, UDS_SI_RDBI, 0x42, 0x1, null                       , ReadTp4DataTask),
                 new CommandInfo(0x717, UDS_SI_WDBI, 0x42, 0x2, WriteTp4DataInit           , null),

                 /// TP5
                 new CommandInfo(0x523, UDS_SI_RDBI, 0x50, 0x00, null                      , GetTp5ManageInfTask),  // 0x70 CMD_TBL5INF
                 new CommandInfo(0x524, UDS_SI_RDBI, 0x51, 0x00, GetTp5DataNameEnable      , GetTp5DataNameTask),   // 0x71 CMD_TBL5_INF 
                 new CommandInfo(0x525, UDS_SI_RDBI, 0x52, 0x00, null                      , GetTp5DataTask),       // 0x72 CMD_TBL5_A
                 new CommandInfo(0x718, UDS_SI_RDBI, 0x52, 0x1, null                       , ReadTp5DataTask),
                 new CommandInfo(0x718, UDS_SI_WDBI, 0x52, 0x2, WriteTp5DataInit           , null),

                 /// TP6
                 new CommandInfo(0x526, UDS_SI_RDBI, 0x60, 0x00, null                      , GetTp6ManageInfTask),  //80 CMD_CALTBL6INF
                 new CommandInfo(0x527, UDS_SI_RDBI, 0x61, 0x00, GetTp6DataNameEnable      , GetTp6DataNameTask),   // 0x81 CMD_TBL6_INF
                 new CommandInfo(0x528, UDS_SI_RDBI, 0x62, 0x00, GetTp6OptionBtnEnable     , GetTp6OptionBtnTask),  // 0x82 CMD_TBL6_SELECT
                 new CommandInfo(0x529, UDS_SI_RDBI, 0x63, 0x00, null                      , GetTp6DataTask),       // 0x83 CMD_TBL6_A
                 new CommandInfo(0x719, UDS_SI_RDBI, 0x63, 0x1, null                       , ReadTp6DataTask),
                 new CommandInfo(0x719, UDS_SI_WDBI, 0x63, 0x2, WriteTp6DataInit           , null),

                 /// TP7
                 new CommandInfo(0x52A, UDS_SI_RDBI, 0x70, 0x00, null                      , GetTp7ManageInfTask),  // 0x90 CMD_CALTBL6INF
                 new CommandInfo(0x52B, UDS_SI_RDBI, 0x71, 0x00, GetTp7DataNameEnable      , GetTp7DataNameTask),   // 0x91 CMD_TBL7_INF
                 new CommandInfo(0x52C, UDS_SI_RDBI, 0x72, 0x00, null                      , GetTp7DataTask),       // 0x92 CMD_TBL7_A
                 new CommandInfo(0x71A, UDS_SI_RDBI, 0x72, 0x1, null                       , ReadTp7DataTask),
                 new CommandInfo(0x71A, UDS_SI_WDBI, 0x72, 0x2, WriteTp7TabInit            , null),

                 /// TP8
                 new CommandInfo(0x52D, UDS_SI_RDBI, 0x80, 0x00, null                      , GetTp8ManageInfTask),  // a0 CMD_TBL8INF
                 new CommandInfo(0x52E, UDS_SI_RDBI, 0x81, 0x00, GetTp8TabName1Enable      , GetTp8TabName1Task),   // a1 CMD_TBL8_INF_NM1
                 new CommandInfo(0x52F, UDS_SI_RDBI, 0x82, 0x00, GetTp8TabName2Enable      , GetTp8TabName2Task),   // a2 CMD_TBL8_INF_NM2 
                 new CommandInfo(0x530, UDS_SI_RDBI, 0x83, 0x00, null                      , GetTp8TabManageInfTask),// a3 CMD_TBL8_INF
                 new CommandInfo(0x531, UDS_SI_RDBI, 0x84, 0x00, null                      , GetTp8TabTask),        // a4 CMD_TBL8_A
                 new CommandInfo(0x71B, UDS_SI_RDBI, 0x84, 0x1, null                       , ReadTp8TabTask),
                 new CommandInfo(0x71B, UDS_SI_WDBI, 0x84, 0x2, WriteTp8TabInit            , null),
                 
                 /// TP9
                 new CommandInfo(0x532, UDS_SI_RDBI, 0x90, 0x00, null                      , GetTp9ManageInfTask),  // b0 CMD_TBL9INF
                 new CommandInfo(0x533, UDS_SI_RDBI, 0x91, 0x00, GetTp9TabNameEnable       , GetTp9TabNameTask),    // b1 CMD_TBL9_INF_NM1
                 new CommandInfo(0x534, UDS_SI_RDBI, 0x92, 0x00, GetTp9IndexName1Enable    , GetTp9IndexName1Task), // b2 CMD_TBL9_INF_NM2
                 new CommandInfo(0x535, UDS_SI_RDBI, 0x93, 0x00, GetTp9IndexName2Enable    , GetTp9IndexName2Task), // b3 CMD_TBL9_INF
                 new CommandInfo(0x536, UDS_SI_RDBI, 0x94, 0x00, null                      , GetTp9DataTask),       // b4 CMD_TBL9_A
                 new CommandInfo(0x71C, UDS_SI_RDBI, 0x94, 0x1, null                       , ReadTp9DataTask),
                 new CommandInfo(0x71C, UDS_SI_WDBI, 0x94, 0x2, WriteTp9DataInit           , null),

                 /// ExTP1
                 new CommandInfo(0x540, UDS_SI_RDBI, 0xa0, 0x00, null                      , GetExTp1ManageInfTask),// c0 CMD_EXTBL1INF
                 new CommandInfo(0x541, UDS_SI_RDBI, 0xa1, 0x00, null                      , GetExTp1TabNameTask),  // c1 CMD_EXTBL1_INF_NM1
                 new CommandInfo(0x542, UDS_SI_RDBI, 0xa2, 0x00, null                      , GetExTp1MapName1Task), // c2 CMD_EXTBL1_INF_NM2
                 new CommandInfo(0x543, UDS_SI_RDBI, 0xa3, 0x00, GetExTp1MapName2Enable    , GetExTp1MapName2Task), // c3 CMD_EXTBL1_INF
                 new CommandInfo(0x544, UDS_SI_RDBI, 0xa4, 0x00, null                      , GetExTp1MapComTask),   // c4 CMD_EXTBL1_COM
                 new CommandInfo(0x730, UDS_SI_RDBI, 0xa4, 0x1, ReadExTp1MapComEnable      , ReadExTp1MapComTask),  // EF文
                 new CommandInfo(0x730, UDS_SI_WDBI, 0xa4, 0x2, WriteExTp1MapComInit       , null),
                 new CommandInfo(0x545, UDS_SI_RDBI, 0xa5, 0x00, null                      , GetExTp1Map1Task),     // c5 CMD_EXTBL1_A
                 new CommandInfo(0x731, UDS_SI_RDBI, 0xa5, 0x1, null                       , ReadExTp1Map1Task),    // EF文
                 new CommandInfo(0x731, UDS_SI_WDBI, 0xa5, 0x2, WriteExTp1Map1Init         , null),    // EF文
                 new CommandInfo(0x546, UDS_SI_RDBI, 0xa6, 0x00, ExTp1Map2Enable           , GetExTp1Map2Task),     // c6 CMD_EXTBL1_B
                 new CommandInfo(0x732, UDS_SI_RDBI, 0xa6, 0x1, ExTp1Map2Enable            , ReadExTp1Map2Task),
                 new CommandInfo(0x732, UDS_SI_WDBI, 0xa6, 0x2, WriteExTp1Map2Init         , null),
                 new CommandInfo(0x547, UDS_SI_RDBI, 0xa7, 0x00, ExTp1Map3Enable           , GetExTp1Map3Task),     // c7 CMD_EXTBL1_C
                 new CommandInfo(0x733, UDS_SI_RDBI, 0xa7, 0x1, ExTp1Map3Enable            , ReadExTp1Map3Task),
                 new CommandInfo(0x733, UDS_SI_WDBI, 0xa7, 0x2, WriteExTp1Map3Init         , null),
                 new CommandInfo(0x548, UDS_SI_RDBI, 0xa8, 0x00, ExTp1Map4Enable           , GetExTp1Map4Task),     // c8 CMD_EXTBL1_D
                 new CommandInfo(0x734, UDS_SI_RDBI, 0xa8, 0x1, ExTp1Map4Enable            , ReadExTp1Map4Task),
                 new CommandInfo(0x734, UDS_SI_WDBI, 0xa8, 0x2, WriteExTp1Map4Init         , null),

                 /// ExTP2
                 new CommandInfo(0x5A0, UDS_SI_RDBI, 0xb0, 0x00, null                      , GetExTp2ManageInfTask),// d0 CMD_EXTBL2INF
                 new CommandInfo(0x5A1, UDS_SI_RDBI, 0xb1, 0x00, null                      , GetExTp2TblName1Task), // d1 CMD_EXTBL2_INF_NM1
                 new CommandInfo(0x5A2, UDS_SI_RDBI, 0xb2, 0x00, null                      , GetExTp2TblName2Task), // d2 CMD_EXTBL2_INF_NM2
                 new CommandInfo(0x5A3, UDS_SI_RDBI, 0xb3, 0x00, GetExTp2TblName3Enable    , GetExTp2TblName3Task), // d3 CMD_EXTBL2_INF
                 new CommandInfo(0x5A4, UDS_SI_RDBI, 0xb4, 0x00, null                      , GetExTp2TblComTask),   // d4 CMD_EXTBL2_COM
                 new CommandInfo(0x770, UDS_SI_RDBI, 0xb4, 0x1, ReadExTp2TblComEnable      , ReadExTp2TblComTask),  // EF文
                 new CommandInfo(0x770, UDS_SI_WDBI, 0xb4, 0x2, WriteExTp2TblComInit       , null),
                 new CommandInfo(0x5A5, UDS_SI_RDBI, 0xb5, 0x00, null                      , GetExTp2TblComTask2),  // d5 CMD_EXTBL2_COMTYPE
                 new CommandInfo(0x5A6, UDS_SI_RDBI, 0xb6, 0x00, null                      , GetExTp2Tbl1Task),     // d6 CMD_EXTBL2_B1
                 new CommandInfo(0x771, UDS_SI_RDBI, 0xb6, 0x1, null                       , ReadExTp2Tbl1Task),    // EF文
                 new CommandInfo(0x771, UDS_SI_WDBI, 0xb6, 0x2, WriteExTp2Tbl1Init         , null),    // EF文
                 new CommandInfo(0x5A7, UDS_SI_RDBI, 0xb7, 0x00, ExTp2Tbl2Enable           , GetExTp2Tbl2Task),     // d7 CMD_EXTBL2_B2
                 new CommandInfo(0x772, UDS_SI_RDBI, 0xb7, 0x1, ExTp2Tbl2Enable            , ReadExTp2Tbl2Task),
                 new CommandInfo(0x772, UDS_SI_WDBI, 0xb7, 0x2, WriteExTp2Tbl2Init         , null),
                 new CommandInfo(0x5A8, UDS_SI_RDBI, 0xb8, 0x00, ExTp2Tbl3Enable           , GetExTp2Tbl3Task),     // d8 CMD_EXTBL2_B3
                 new CommandInfo(0x773, UDS_SI_RDBI, 0xb8, 0x1, ExTp2Tbl3Enable            , ReadExTp2Tbl3Task),
                 new CommandInfo(0x773, UDS_SI_WDBI, 0xb8, 0x2, WriteExTp2Tbl3Init         , null),
                 new CommandInfo(0x5A9, UDS_SI_RDBI, 0xb9, 0x00, ExTp2Tbl4Enable           , GetExTp2Tbl4Task),     // d9 CMD_EXTBL2_B4
                 new CommandInfo(0x774, UDS_SI_RDBI, 0xb9, 0x1, ExTp2Tbl4Enable            , ReadExTp2Tbl4Task),
                 new CommandInfo(0x774, UDS_SI_WDBI, 0xb9, 0x2, WriteExTp2Tbl4Init         , null),

                 /// ExTP3
                 new CommandInfo(0x670, UDS_SI_RDBI, 0xc0, 0x00, null                      , GetExTp3ManageInfTask),//e0 CMD_EXTBL3 INF
                 new CommandInfo(0x671, UDS_SI_RDBI, 0xc1, 0x00, null                      , GetExTp3ItemName1Task),// e1 CMD_EXTBL3 INF NM1
                 new CommandInfo(0x672, UDS_SI_RDBI, 0xc2, 0x00, GetExTp3ItemName2Enable   , GetExTp3ItemName2Task),// e2 CMD_EXTBL3 INF NM2
                 new CommandInfo(0x673, UDS_SI_RDBI, 0xc3, 0x00, GetExTp3ItemName3Enable   , GetExTp3ItemName3Task),// e3 CMD_EXTBL3 INF NM3
                 new CommandInfo(0x674, UDS_SI_RDBI, 0xc4, 0x00, GetExTp3ItemName4Enable   , GetExTp3ItemName4Task),// e4 CMD_EXTBL3 INF NM4
                 new CommandInfo(0x675, UDS_SI_RDBI, 0xc5, 0x00, GetExTp3ItemName5Enable   , GetExTp3ItemName5Task),// e5 CMD_EXTBL3 INF NM5
                 new CommandInfo(0x676, UDS_SI_RDBI, 0xc6, 0x00, GetExTp3ItemName6Enable   , GetExTp3ItemName6Task),// e6 CMD_EXTBL3 INF NM6
                 new CommandInfo(0x677, UDS_SI_RDBI, 0xc7, 0x00, null                      , GetExTp3DataTask),     // e7 CMD_EXTBL3 INF
                 new CommandInfo(0x7E0, UDS_SI_RDBI, 0xc7, 0x1, null                       , ReadExTp3DataTask),
                 new CommandInfo(0x7E0, UDS_SI_WDBI, 0xc7, 0x2, WriteExTp3DataInit         , null),

                 /// ExTP4
                 new CommandInfo(0x6C0, UDS_SI_RDBI, 0xd0, 0x00, null                      , GetExTp4ManageInfTask),// f0 CMD_EXTBL4INF
                 new CommandInfo(0x6C1, UDS_SI_RDBI, 0xd1, 0x00, null                      , GetExTp4SelName1Task), // f1 CMD_EXTBL4_INF_NM1
                 new CommandInfo(0x6C2, UDS_SI_RDBI, 0xd2, 0x00, GetExTp4SelName1Enable    , GetExTp4SelName2Task), // f2 CMD_EXTBL4_INF_NM2
                 new CommandInfo(0x6C3, UDS_SI_RDBI, 0xd3, 0x00, GetExTp4SelName3Enble     , GetExTp4SelName3Task), // f3 CMD_EXTBL4_INF_NM3
                 new CommandInfo(0x6C4, UDS_SI_RDBI, 0xd4, 0x00, null                      , GetExTp4SelDataTask),  // f4 CMD_EXTBL4_A
                 new CommandInfo(0x7F0, UDS_SI_RDBI, 0xd4, 0x1, null                       , ReadExTp4SelDataTask),
                 new CommandInfo(0x7F0, UDS_SI_WDBI, 0xd4, 0x2, WriteExTp4SelDataInit      , null),

                  /// ExTP2_2
                 new CommandInfo(0xB30, UDS_SI_RDBI, 0xE0, 0x00, null                      , GetExTp2_2ManageInfTask),// c0 CMD_EXTBL1INF
                 new CommandInfo(0xB31, UDS_SI_RDBI, 0xE1, 0x00, null                      , GetExTp2_2TblName1Task), // c1 CMD_EXTBL1_INF_NM1
                 new CommandInfo(0xB32, UDS_SI_RDBI, 0xE2, 0x00, null                      , GetExTp2_2TblName2Task), // c2 CMD_EXTBL1_INF_NM2
                 new CommandInfo(0xB33, UDS_SI_RDBI, 0xE3, 0x00, GetExTp2_2TblName3Enable  , GetExTp2_2TblName3Task), // c3 CMD_EXTBL_INF
                 new CommandInfo(0xB34, UDS_SI_RDBI, 0xE4, 0x00, GetExTp2_2TblName4Enable  , GetExTp2_2TblName4Task), // c4 CMD_EXTBL_INF
                 new CommandInfo(0xB35, UDS_SI_RDBI, 0xE5, 0x00, GetExTp2_2TblName5Enable  , GetExTp2_2TblName5Task), // c5 CMD_EXTBL_INF
                 new CommandInfo(0xB36, UDS_SI_RDBI, 0xE6, 0x00, GetExTp2_2TblInfo6Enable  , GetExTp2_2TblInfo6Task), // c4 CMD_EXTBL_COM
                 new CommandInfo(0xB37, UDS_SI_RDBI, 0xE7, 0x00, null                      , GetExTp2_2TblComTask),   // c4 CMD_EXTBL1_COM
                 new CommandInfo(0xD6A, UDS_SI_RDBI, 0xE7, 0x01, ReadExTp2_2TblComEnable   , ReadExTp2_2TblComTask),  // EF文
                 new CommandInfo(0xD6A, UDS_SI_WDBI, 0xE7, 0x2, WriteExTp2_2TblComInit     , null),    // EF文
                 new CommandInfo(0xB38, UDS_SI_RDBI, 0xE8, 0x00, null                      , GetExTp2_2TblComTask2),   // c4 CMD_EXTBL1_COM
                 new CommandInfo(0xB39, UDS_SI_RDBI, 0xE9, 0x00, GetExTp2_2TblInfo6Enable  , GetExTp2_2TblComTask3),   // c4 CMD_EXTBL1_COM
                 new CommandInfo(0xB3A, UDS_SI_RDBI, 0xEA, 0x00, null                      , GetExTp2_2Tbl1Task),     // c5 CMD_EXTBL1_A
                 new CommandInfo(0xD6B, UDS_SI_RDBI, 0xEA, 0x1, null                       , ReadExTp2_2Tbl1Task),    // EF文
                 new CommandInfo(0xD6B, UDS_SI_WDBI, 0xEA, 0x2, WriteExTp2_2Tbl1Init       , null),    // EF文
                 new CommandInfo(0xB3B, UDS_SI_RDBI, 0xEB, 0x00, ExTp2_2Tbl2Enable         , GetExTp2_2Tbl2Task),     // c6 CMD_EXTBL1_B
                 new CommandInfo(0xD6C, UDS_SI_RDBI, 0xEB, 0x1, ExTp2_2Tbl2Enable          , ReadExTp2_2Tbl2Task),
                 new CommandInfo(0xD6C, UDS_SI_WDBI, 0xEB, 0x2, WriteExTp2_2Tbl2Init       , null),
                 new CommandInfo(0xB3C, UDS_SI_RDBI, 0xEC, 0x00, ExTp2_2Tbl3Enable         , GetExTp2_2Tbl3Task),     // c7 CMD_EXTBL1_C
                 new CommandInfo(0xD6D, UDS_SI_RDBI, 0xEC, 0x1, ExTp2_2Tbl3Enable          , ReadExTp2_2Tbl3Task),
                 new CommandInfo(0xD6D, UDS_SI_WDBI, 0xEC, 0x2, WriteExTp2_2Tbl3Init       , null),
                 new CommandInfo(0xB3D, UDS_SI_RDBI, 0xED, 0x00, ExTp2_2Tbl4Enable         , GetExTp2_2Tbl4Task),     // c8 CMD_EXTBL1_D
                 new CommandInfo(0xD6E, UDS_SI_RDBI, 0xED, 0x1, ExTp2_2Tbl4Enable          , ReadExTp2_2Tbl4Task),
                 new CommandInfo(0xD6E, UDS_SI_WDBI, 0xED, 0x2, WriteExTp2_2Tbl4Init       , null),
                 new CommandInfo(0xB3E, UDS_SI_RDBI, 0xEE, 0x00, ExTp2_2Tbl5Enable         , GetExTp2_2Tbl5Task),     // c6 CMD_EXTBL1_B
                 new CommandInfo(0xD6F, UDS_SI_RDBI, 0xEE, 0x1, ExTp2_2Tbl5Enable          , ReadExTp2_2Tbl5Task),
                 new CommandInfo(0xD6F, UDS_SI_WDBI, 0xEE, 0x2, WriteExTp2_2Tbl5Init       , null),
                 new CommandInfo(0xB3F, UDS_SI_RDBI, 0xEF, 0x00, ExTp2_2Tbl6Enable         , GetExTp2_2Tbl6Task),     // c7 CMD_EXTBL1_C
                 new CommandInfo(0xD70, UDS_SI_RDBI, 0xEF, 0x1, ExTp2_2Tbl6Enable          , ReadExTp2_2Tbl6Task),
                 new CommandInfo(0xD70, UDS_SI_WDBI, 0xEF, 0x2, WriteExTp2_2Tbl6Init       ,  null),
                 new CommandInfo(0xB40, UDS_SI_RDBI, 0xF0, 0x00, ExTp2_2Tbl7Enable         , GetExTp2_2Tbl7Task),     // c8 CMD_EXTBL1_D
                 new CommandInfo(0xD71, UDS_SI_RDBI, 0xF0, 0x1, ExTp2_2Tbl7Enable          , ReadExTp2_2Tbl7Task),
                 new CommandInfo(0xD71, UDS_SI_WDBI, 0xF0, 0x2, WriteExTp2_2Tbl7Init       , null),

                 new CommandInfo(0xB41, UDS_SI_RDBI, 0xF1, 0x00, ExTp2_2Tbl8Enable         , GetExTp2_2Tbl8Task),     // c8 CMD_EXTBL1_D
                 new CommandInfo(0xD72, UDS_SI_RDBI, 0xF1, 0x1, ExTp2_2Tbl8Enable          , ReadExTp2_2Tbl8Task),
                 new CommandInfo(0xD72, UDS_SI_WDBI, 0xF1, 0x2, WriteExTp2_2Tbl8Init       , null),

                 /// ExTP3_2
                 new CommandInfo(0xC98, UDS_SI_RDBI, 0xF2, 0x00, null                      , GetExTp3_2ManageInfTask),//e0 CMD_EXTBL3 INF
                 new CommandInfo(0xC99, UDS_SI_RDBI, 0xF3, 0x00, null                      , GetExTp3_2ItemName1Task),// e1 CMD_EXTBL3 INF NM1
                 new CommandInfo(0xC9A, UDS_SI_RDBI, 0xF4, 0x00, GetExTp3_2ItemName2Enable   , GetExTp3_2ItemName2Task),// e2 CMD_EXTBL3 INF NM2
                 new CommandInfo(0xC9B, UDS_SI_RDBI, 0xF5, 0x00, GetExTp3_2ItemName3Enable   , GetExTp3_2ItemName3Task),// e3 CMD_EXTBL3 INF NM3
                 new CommandInfo(0xC9C, UDS_SI_RDBI, 0xF6, 0x00, GetExTp3_2ItemName4Enable   , GetExTp3_2ItemName4Task),// e4 CMD_EXTBL3 INF NM4
                 new CommandInfo(0xC9D, UDS_SI_RDBI, 0xF7, 0x00, GetExTp3_2ItemName5Enable   , GetExTp3_2ItemName5Task),// e5 CMD_EXTBL3 INF NM5
                 new CommandInfo(0xC9E, UDS_SI_RDBI, 0xF8, 0x00, GetExTp3_2ItemName6Enable   , GetExTp3_2ItemName6Task),// e6 CMD_EXTBL3 INF NM6
                 new CommandInfo(0xC9F, UDS_SI_RDBI, 0xF9, 0x00, null                      , GetExTp3_2DataTask),     // e7 CMD_EXTBL3 INF
                 new CommandInfo(0xE1E, UDS_SI_RDBI, 0xF9, 0x01, null                      , ReadExTp3_2DataTask),
                 new CommandInfo(0xE1E, UDS_SI_WDBI, 0xF9, 0x02, WriteExTp3_2DataInit      , null),
                 new CommandInfo(0x506, UDS_SI_RDBI, 0x06, 0x00, GetExtraToolInfEnable     , GetExtraToolInfTask),  // 0x26 CMD_TP0_EXT_INF
                 new CommandInfo(0x50A, UDS_SI_RDBI, 0x09, 0x00, null                      , GetTabOrderTask),      // 0x2c CMD_FI_TBLORD_INF
                 new CommandInfo(0x50B, UDS_SI_RDBI, 0x0B, 0x00, null                      , GetRadioInsertTask),   // 0x2E CMD_RADIO_INSERT
            };
        }
        #endregion
    }
}
