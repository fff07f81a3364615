/*
 * Moves two families of per-template lookup tables between the communication buffers and the flash
 * ROM data model. The first family has X and Y grids plus up to four maps; the second has
 * management info, names, limits, an X grid and up to four tables. Get...Task methods copy
 * received FuncData into data.m_Base, or into data.m_Info for management data. Read...Task methods
 * copy the same layout into data.m_User, and Write...Init methods copy m_User into the
 * transmission buffer and return whether anything is to be sent. Every method picks its template
 * with m_TemplateSet - 1, and every copy length comes from counts in data.m_Info.
 */
using System;
using System.Windows.Forms;

namespace TorsaRo
{
    public partial class CommunicationFunc : CommunicationCommFunc
    {
        //////////////////////////////////////////////////////////////////////
        // 1元密接テーブル
        //////////////////////////////////////////////////////////////////////
        #region 共通1元密接テーブル(現在の設定読
        private void GetExTp1MapComTask(FST_Data data)
        {
            // m_TemplateSet is 1-based: set 1 selects element 0, so it must be at least 1 for any
            // method here to index a template. Info supplies the element counts and Base receives
            // the device's current grid values.
            CommonTemplate1Info tp1Info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            CommonTemplate1Data tp1Base = data.m_Base.m_ComTp1[m_TemplateSet - 1];

            // 初期設定
            int readPt = 0;
            // X軸データ
            CopyArray(m_ReceptionBuf.FuncData, tp1Base.m_arXGridData, tp1Info.m_X.m_nNum);
            // The X grid takes the first m_X.m_nNum bytes of FuncData and the Y grid follows with
            // no gap. With 8 X points and 6 Y points, X comes from bytes 0–7 and Y from bytes
            // 8–13.
            readPt += tp1Info.m_X.m_nNum;
            // Y軸データ
            CopyArray(m_ReceptionBuf.FuncData, readPt, tp1Base.m_arYGridData, 0, tp1Info.m_Y.m_nNum);
        }
        #endregion

        #region 共通1元密接テーブル(計算対象データ読込

        /// <summary>
        /// ReadExTp1MapComTask読み込みをスキップする.
        /// </summary>
        /// <param name="data">フラッシュROMデータ.</param>
        private bool ReadExTp1MapComEnable(FST_Data data)
        {
            // Only the X axis's fixed flag is consulted here, yet it decides for both the X and
            // the Y grid.
            CommonTemplate1Info tp1Info = data.m_Info.m_ComTp1[m_TemplateSet - 1];

            // Any nonzero m_nDataFix counts as fixed.
            if (tp1Info.m_X.m_nDataFix != 0)
            {
                CommonTemplate1Data tp1User = data.m_User.m_ComTp1[m_TemplateSet - 1];
                CommonTemplate1Data tp1Base = data.m_Base.m_ComTp1[m_TemplateSet - 1];
                // For a fixed axis, m_User is made to match the device by copying from m_Base.
                // This is only meaningful once GetExTp1MapComTask has filled m_Base; otherwise
                // m_User gets whatever m_Base already held.
                CopyArray(tp1Base.m_arXGridData, tp1User.m_arXGridData, tp1Info.m_X.m_nNum);
                // The Y grid is copied with the Y count, even though the decision came from the X
                // flag.
                CopyArray(tp1Base.m_arYGridData, tp1User.m_arYGridData, tp1Info.m_Y.m_nNum);

                // 処理をスキップ
                return false;
            }

            // Not fixed: the grids must be read into m_User by ReadExTp1MapComTask.
            return true;
        }

        /// <summary>
        /// 共通1元密接テーブルを読み込みを行う.
        /// </summary>
        /// <param name="data">フラッシュROMデータ.</param>
        private void ReadExTp1MapComTask(FST_Data data)
        {
            // Same buffer layout as GetExTp1MapComTask, but the grids land in m_User, the copy
            // that WriteExTp1MapComInit later sends.
            CommonTemplate1Info tp1Info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            CommonTemplate1Data tp1User = data.m_User.m_ComTp1[m_TemplateSet - 1];

            // 初期設定
            int readPt = 0;
            // X軸データ
            CopyArray(m_ReceptionBuf.FuncData, tp1User.m_arXGridData, tp1Info.m_X.m_nNum);
            // readPt now holds the index of the first Y byte, for example 8 when the X axis has 8
            // points.
            readPt += tp1Info.m_X.m_nNum;
            // Y軸データ
            CopyArray(m_ReceptionBuf.FuncData, readPt, tp1User.m_arYGridData, 0, tp1Info.m_Y.m_nNum);
        }

        #endregion

        #region 共通1元密接テーブル(計算対象データ書込
        //--------------------------------------------------------
        // @method  WriteExTp1MapComInit
        // @brief   共通1元密接テーブルを書き込みを行う
        // @dst     送信データのセット
        // @ret     書込対象:true/固定値:false
        //--------------------------------------------------------
        private bool WriteExTp1MapComInit(FST_Data data)
        {
            // The write side mirrors ReadExTp1MapComEnable: the same X fixed flag that skips the
            // read also suppresses the write.
            CommonTemplate1Info TmpInfo = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            CommonTemplate1Data tmpData = data.m_User.m_ComTp1[m_TemplateSet - 1];

            // 固定値の場合は書き込まない
            if (TmpInfo.m_X.m_nDataFix != 0)
            {
                // Nothing is placed in the transmission buffer, and false tells the caller there
                // is nothing to send.
                return false;
            }

            // Packs the grids in the order the read methods expect: X from offset 0, then Y right
            // after the last X value. With 8 X and 6 Y points, transmission bytes 0–13 are filled.
            CopyArray(tmpData.m_arXGridData, m_TransmissionBuf.FuncData, TmpInfo.m_X.m_nNum);
            // The Y grid's destination offset is the X count, so the two grids are contiguous in
            // FuncData.
            CopyArray(tmpData.m_arYGridData, 0, m_TransmissionBuf.FuncData, TmpInfo.m_X.m_nNum, TmpInfo.m_Y.m_nNum);

            return true;
        }
        #endregion

        #region 共通1元密接テーブル(計算値データ読込
        /// <summary>
        /// Reads the device's current map 1 into m_Base. Each map holds (X+2)·(Y+2) values, two
        /// more than each axis count; with 8 X and 6 Y points that is 10·8 = 80 values, taken from
        /// FuncData offset 0.
        /// </summary>
        private void GetExTp1Map1Task(FST_Data data)
        {
            // Only the axis counts are used from Info; the map size follows from them alone.
            CommonTemplate1Info tp1Info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            // m_Base holds the values as the device currently has them, separate from the editable
            // m_User copy.
            CommonTemplate1Data tp1Base = data.m_Base.m_ComTp1[m_TemplateSet - 1];

            // 初期設定
            byte dataNum = (byte)((tp1Info.m_X.m_nNum + 2) * (tp1Info.m_Y.m_nNum + 2));
            // テーブル1
            CopyArray(m_ReceptionBuf.FuncData, tp1Base.m_arMap1Data, dataNum);

        }
        #endregion


        #region 共通1元密接テーブル(計算対象データ読込

        /// <summary>
        /// 共通1元密接テーブル1を読み込みを行う.
        /// </summary>
        /// <param name="data">フラッシュROMデータ.</param>
        private void ReadExTp1Map1Task(FST_Data data)
        {
            // Same size and offset rule as GetExTp1Map1Task, but the map goes into m_User.
            CommonTemplate1Info tp1Info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            // m_User is the copy that the Write...Init methods send back.
            CommonTemplate1Data tp1User = data.m_User.m_ComTp1[m_TemplateSet - 1];

            // 初期設定
            byte dataNum = (byte)((tp1Info.m_X.m_nNum + 2) * (tp1Info.m_Y.m_nNum + 2));
            // テーブル1
            CopyArray(m_ReceptionBuf.FuncData, tp1User.m_arMap1Data, dataNum);
        }

        #endregion

        #region 共通1元密接テーブル(計算対象データ書込
        //--------------------------------------------------------
        // @method  WriteExTp1Map1Init
        // @brief   共通1元密接テーブル1を書き込みを行う
        // @dst     送信データのセット
        // @ret     常にtrue
        //--------------------------------------------------------
        private bool WriteExTp1Map1Init(FST_Data data)
        {
            // Map 1 is sent with no enable check, unlike maps 2–4, which depend on m_Map.m_nNum.
            CommonTemplate1Info TmpInfo = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            // The user copy is the source for transmission.
            CommonTemplate1Data tmpData = data.m_User.m_ComTp1[m_TemplateSet - 1];
            // マップ1
            byte dataNum = (byte)((TmpInfo.m_X.m_nNum + 2) * (TmpInfo.m_Y.m_nNum + 2));
            // The count is cast to byte, which holds products up to 255; for example 13 X and 15 Y
            // points give 15·17 = 255 values.
            CopyArray(tmpData.m_arMap1Data, m_TransmissionBuf.FuncData, dataNum);

            // Map 1 is always reported as a write target.
            return true;
        }
        #endregion

        #region 共通1元密接テーブルのマップ2が有効か調べる
        /// <summary>
        /// ExTp1Map2が有効かを返す
        /// </summary>
        /// <param name="data">フラッシュROMデータ.</param>
        private bool ExTp1Map2Enable(FST_Data data)
        {
            // m_Map.m_nNum is the number of maps; map 2 exists only at 2 or more, so 0 and 1 both
            // disable it.
            if (data.m_Info.m_ComTp1[m_TemplateSet - 1].m_Map.m_nNum <= 1)
            {
                return false;
            }

            // Two or more maps: map 2 takes part in reads and writes.
            return true;
        }
        #endregion

        #region 共通1元密接テーブル(マップ2書込

        /// <summary>
        /// 共通1元密接テーブルのマップ2の書込用データを生成する.
        /// </summary>
        /// <param name="data">フラッシュROMデータ.</param>
        /// <returns>共通1元密接テーブルのマップ2が有効かどうか.</returns>
        private bool WriteExTp1Map2Init(FST_Data data)
        {
            // The enable check comes first so a template without map 2 returns false before any
            // buffer is touched.
            if (!ExTp1Map2Enable(data))
            {
                return false;
            }

            // Counts come from Info and values from the user copy, as for map 1.
            CommonTemplate1Info TmpInfo = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            CommonTemplate1Data tmpData = data.m_User.m_ComTp1[m_TemplateSet - 1];
            // マップ2
            byte dataNum = (byte)((TmpInfo.m_X.m_nNum + 2) * (TmpInfo.m_Y.m_nNum + 2));
            // Same (X+2)·(Y+2) length and offset 0 as map 1; each map travels in its own FuncData
            // payload.
            CopyArray(tmpData.m_arMap2Data, m_TransmissionBuf.FuncData, dataNum);

            // true tells the caller that map 2's data is ready in the transmission buffer.
            return true;
        }
        #endregion

        #region 共通1元密接テーブル(計算値データ読込

        /// <summary>
        /// 共通1元密接テーブルMap2の読み込みを行う.
        /// </summary>
        /// <param name="data">フラッシュROMデータ.</param>
        private void GetExTp1Map2Task(FST_Data data)
        {
            // This method does not consult ExTp1Map2Enable, so it copies whenever it is called.
            CommonTemplate1Info tp1Info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            // Map 2's current device values go into m_Base.
            CommonTemplate1Data tp1Base = data.m_Base.m_ComTp1[m_TemplateSet - 1];

            // 初期設定
            byte dataNum = (byte)((tp1Info.m_X.m_nNum + 2) * (tp1Info.m_Y.m_nNum + 2));
            // テーブル
            CopyArray(m_ReceptionBuf.FuncData, tp1Base.m_arMap2Data, dataNum);
        }

        #endregion

        #region 共通1元密接テーブル(計算対象データ読込

        /// <summary>
        /// 共通1元密接テーブルMap2を読み込みを行う.
        /// </summary>
        /// <param name="data">フラッシュROMデータ.</param>
        private void ReadExTp1Map2Task(FST_Data data)
        {
            // Same layout as GetExTp1Map2Task, with m_User as the destination.
            CommonTemplate1Info tp1Info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            // m_User's map 2 is what WriteExTp1Map2Init later sends.
            CommonTemplate1Data tp1User = data.m_User.m_ComTp1[m_TemplateSet - 1];

            // 初期設定
            byte dataNum = (byte)((tp1Info.m_X.m_nNum + 2) * (tp1Info.m_Y.m_nNum + 2));
            // テーブル
            CopyArray(m_ReceptionBuf.FuncData, tp1User.m_arMap2Data, dataNum);
        }

        #endregion

        #region 共通1元密接テーブルのマップ3が有効か調べる
        /// <summary>
        /// ExTp1Map3が有効かを返す
        /// </summary>
        /// <param name="data">フラッシュROMデータ.</param>
        private bool ExTp1Map3Enable(FST_Data data)
        {
            // Map 3 needs at least 3 maps; a count of 2 enables map 2 but not map 3.
            if (data.m_Info.m_ComTp1[m_TemplateSet - 1].m_Map.m_nNum <= 2)
            {
                return false;
            }

            // Three or more maps: map 3 is present.
            return true;
        }
        #endregion

        #region 共通1元密接テーブル(計算値データ読込

        /// <summary>
        /// 共通1元密接テーブルMap3の読み込みを行う.
        /// </summary>
        /// <param name="data">フラッシュROMデータ.</param>
        private void GetExTp1Map3Task(FST_Data data)
        {
            // Like the other map reads, this copies without checking ExTp1Map3Enable.
            CommonTemplate1Info tp1Info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            // The map goes into m_Base.
            CommonTemplate1Data tp1Base = data.m_Base.m_ComTp1[m_TemplateSet - 1];

            // 初期設定
            byte dataNum = (byte)((tp1Info.m_X.m_nNum + 2) * (tp1Info.m_Y.m_nNum + 2));
            // テーブル
            CopyArray(m_ReceptionBuf.FuncData, tp1Base.m_arMap3Data, dataNum);
        }

        #endregion

        #region 共通1元密接テーブル(計算対象データ読込

        /// <summary>
        /// 共通1元密接テーブルMap3を読み込みを行う.
        /// </summary>
        /// <param name="data">フラッシュROMデータ.</param>
        private void ReadExTp1Map3Task(FST_Data data)
        {
            // Same length rule as the other maps, into m_User.
            CommonTemplate1Info tp1Info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            // The user copy receives map 3 from offset 0 of FuncData.
            CommonTemplate1Data tp1User = data.m_User.m_ComTp1[m_TemplateSet - 1];

            // 初期設定
            byte dataNum = (byte)((tp1Info.m_X.m_nNum + 2) * (tp1Info.m_Y.m_nNum + 2));
            // テーブル
            CopyArray(m_ReceptionBuf.FuncData, tp1User.m_arMap3Data, dataNum);
        }
        #endregion

        #region 共通1元密接テーブル(マップ3書込

        /// <summary>
        /// 共通1元密接テーブルのマップ3の書込用データを生成する.
        /// </summary>
        /// <param name="data">フラッシュROMデータ.</param>
        /// <returns>共通1元密接テーブルのマップ3が有効かどうか.</returns>
        private bool WriteExTp1Map3Init(FST_Data data)
        {
            // Returns false before copying when the template has fewer than 3 maps.
            if (!ExTp1Map3Enable(data))
            {
                return false;
            }

            // Only enabled templates reach this point.
            CommonTemplate1Info tp1Info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            CommonTemplate1Data tp1User = data.m_User.m_ComTp1[m_TemplateSet - 1];
            // マップ3
            byte dataNum = (byte)((tp1Info.m_X.m_nNum + 2) * (tp1Info.m_Y.m_nNum + 2));
            // Same (X+2)·(Y+2) length as every map, cast to byte.
            CopyArray(tp1User.m_arMap3Data, m_TransmissionBuf.FuncData, dataNum);

            // Map 3's data is ready to send.
            return true;
        }
        #endregion

        #region 共通1元密接テーブルのマップ4が有効か調べる
        /// <summary>
        /// ExTp1Map4が有効かを返す
        /// </summary>
        /// <param name="data">フラッシュROMデータ.</param>
        private bool ExTp1Map4Enable(FST_Data data)
        {
            // Map 4 needs at least 4 maps; for example m_nNum = 3 enables maps 2 and 3 but not 4.
            if (data.m_Info.m_ComTp1[m_TemplateSet - 1].m_Map.m_nNum <= 3)
            {
                return false;
            }

            // Four or more maps: map 4 is present.
            return true;
        }
        #endregion

        #region 共通1元密接テーブル(計算値データ読込

        /// <summary>
        /// 共通1元密接テーブルMap4の読み込みを行う.
        /// </summary>
        /// <param name="data">フラッシュROMデータ.</param>
        private void GetExTp1Map4Task(FST_Data data)
        {
            // Copies map 4 without consulting ExTp1Map4Enable.
            CommonTemplate1Info tp1Info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            // Destination is m_Base.
            CommonTemplate1Data tp1Base = data.m_Base.m_ComTp1[m_TemplateSet - 1];

            // 初期設定
            byte dataNum = (byte)((tp1Info.m_X.m_nNum + 2) * (tp1Info.m_Y.m_nNum + 2));
            // テーブル
            CopyArray(m_ReceptionBuf.FuncData, tp1Base.m_arMap4Data, dataNum);
        }

        #endregion

        #region 共通1元密接テーブル(計算対象データ読込

        /// <summary>
        /// 共通1元密接テーブルMap4を読み込みを行う.
        /// </summary>
        /// <param name="data">フラッシュROMデータ.</param>
        private void ReadExTp1Map4Task(FST_Data data)
        {
            // Same layout as GetExTp1Map4Task, into m_User.
            CommonTemplate1Info tp1Info = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            // The user copy is the source for WriteExTp1Map4Init.
            CommonTemplate1Data tp1User = data.m_User.m_ComTp1[m_TemplateSet - 1];

            // 初期設定
            byte dataNum = (byte)((tp1Info.m_X.m_nNum + 2) * (tp1Info.m_Y.m_nNum + 2));
            // テーブル
            CopyArray(m_ReceptionBuf.FuncData, tp1User.m_arMap4Data, dataNum);
        }

        #endregion

        #region 共通1元密接テーブル(マップ4書込
        //--------------------------------------------------------
        // @method  WriteExTp1Map4Init
        // @brief   共通1元密接テーブルのマップ4の書込用データを生成する
        // @dst     送信データのセット
        // @ret     マップ4が有効かどうか
        //--------------------------------------------------------
        private bool WriteExTp1Map4Init(FST_Data data)
        {
            // Skips the write entirely when fewer than 4 maps exist.
            if (!ExTp1Map4Enable(data))
            {
                return false;
            }

            // Only templates with map 4 reach this point.
            CommonTemplate1Info TmpInfo = data.m_Info.m_ComTp1[m_TemplateSet - 1];
            CommonTemplate1Data tmpData = data.m_User.m_ComTp1[m_TemplateSet - 1];
            // マップ4
            byte dataNum = (byte)((TmpInfo.m_X.m_nNum + 2) * (TmpInfo.m_Y.m_nNum + 2));
            // Same length and offset rule as maps 1–3.
            CopyArray(tmpData.m_arMap4Data, m_TransmissionBuf.FuncData, dataNum);

            // Map 4's data is ready to send.
            return true;
        }
        #endregion

        //////////////////////////////////////////////////////////////////////
        // 1次元テーブル
        //////////////////////////////////////////////////////////////////////

        #region 共通1次元テーブル(管理情報読込
        //--------------------------------------------------------
        // @method  GetExTp2ManageInfTask
        // @brief   共通1次元テーブルの管理情報の読込
        // @dst     セットする構造体
        //--------------------------------------------------------
        private void GetExTp2ManageInfTask(FST_Data data)
        {
            // Decodes a fixed record, bytes 0–45 of FuncData, into the 1D template's Info. The
            // counts set here, table count and X element count, size every later Tp2 copy, and the
            // length bytes size the name reads. This method must therefore run before the other
            // Tp2 methods.
            CommonTemplate2Info tmpTp2Info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            // テーブル数
            tmpTp2Info.m_Tbl.m_nNum = m_ReceptionBuf.FuncData[0];
            // 隣接管理
            tmpTp2Info.m_Tbl.m_nAdjointLine = m_ReceptionBuf.FuncData[1];
            // X軸固定値
            tmpTp2Info.m_X.m_nDataFix = m_ReceptionBuf.FuncData[2];
            // 制限モード
            tmpTp2Info.m_Tbl.m_nLimitMode = m_ReceptionBuf.FuncData[3];
            // 警報無効
            tmpTp2Info.m_Tbl.m_nWarnDisable = m_ReceptionBuf.FuncData[4];
            // ライン多重管理
            tmpTp2Info.m_Tbl.m_nMultiLineMode = m_ReceptionBuf.FuncData[5];
            // 数値区分
            tmpTp2Info.m_Tbl.m_nDataType = m_ReceptionBuf.FuncData[6];
            // LSB
            tmpTp2Info.m_Tbl.m_fLsb = ConvertToLsb(m_ReceptionBuf.FuncData, 7);
            // オフセット
            tmpTp2Info.m_Tbl.m_nOffset = ConvertToOffset(m_ReceptionBuf.FuncData[11], m_ReceptionBuf.FuncData[12]);
            // 小数点桁数
            tmpTp2Info.m_Tbl.m_nDecimalPlaces = m_ReceptionBuf.FuncData[13];
            // 単位
            tmpTp2Info.m_Tbl.m_strUnit = new String(' ', m_ReceptionBuf.FuncData[14]);
            // 表示下限
            tmpTp2Info.m_Tbl.m_nLowerLimit = m_ReceptionBuf.FuncData[15];
            // 表示上限
            tmpTp2Info.m_Tbl.m_nUpperLimit = m_ReceptionBuf.FuncData[16];
            // X軸ラベル
            tmpTp2Info.m_X.m_strLabel = new String(' ', m_ReceptionBuf.FuncData[17]);
            // X軸数値区分
            tmpTp2Info.m_X.m_nDataType = m_ReceptionBuf.FuncData[18];
            // X軸LSB
            tmpTp2Info.m_X.m_fLsb = ConvertToLsb(m_ReceptionBuf.FuncData, 19);
            // X軸オフセット
            tmpTp2Info.m_X.m_nOffset = ConvertToOffset(m_ReceptionBuf.FuncData[23], m_ReceptionBuf.FuncData[24]);
            // X軸小数点桁数
            tmpTp2Info.m_X.m_nDecimalPlaces = m_ReceptionBuf.FuncData[25];
            // X軸単位
            tmpTp2Info.m_X.m_strUnit = new String(' ', m_ReceptionBuf.FuncData[26]);
            // 要素数
            tmpTp2Info.m_X.m_nNum = m_ReceptionBuf.FuncData[27];
            // X軸下限値
            tmpTp2Info.m_X.m_nLowerLimit = m_ReceptionBuf.FuncData[28];
            // X軸上限値
            tmpTp2Info.m_X.m_nUpperLimit = m_ReceptionBuf.FuncData[29];
            // X変化点
            tmpTp2Info.m_X.m_nWarningChg = m_ReceptionBuf.FuncData[30];
            // 警報1の下限値
            tmpTp2Info.m_Tbl.m_nLowerWarning1 = m_ReceptionBuf.FuncData[31];
            // 警報1の上限値
            tmpTp2Info.m_Tbl.m_nUpperWarning1 = m_ReceptionBuf.FuncData[32];
            // 警報2の下限値
            tmpTp2Info.m_Tbl.m_nLowerWarning2 = m_ReceptionBuf.FuncData[33];
            // 警報2の上限値
            tmpTp2Info.m_Tbl.m_nUpperWarning2 = m_ReceptionBuf.FuncData[34];
            // 隣接数値
            tmpTp2Info.m_Tbl.m_nAdjointData = m_ReceptionBuf.FuncData[35];
            // タブ名 日本語
            tmpTp2Info.m_strTabName_J = new String(' ', m_ReceptionBuf.FuncData[36]);
            // タブ名 英語
            tmpTp2Info.m_strTabName_E = new String(' ', m_ReceptionBuf.FuncData[37]);
            // テーブル1の名称 日本語
            tmpTp2Info.m_strTbl1Name_J = new String(' ', m_ReceptionBuf.FuncData[38]);
            // テーブル1の名称 英語
            tmpTp2Info.m_strTbl1Name_E = new String(' ', m_ReceptionBuf.FuncData[39]);
            // テーブル2の名称 日本語
            tmpTp2Info.m_strTbl2Name_J = new String(' ', m_ReceptionBuf.FuncData[40]);
            // テーブル2の名称 英語
            tmpTp2Info.m_strTbl2Name_E = new String(' ', m_ReceptionBuf.FuncData[41]);
            // テーブル3の名称 日本語
            tmpTp2Info.m_strTbl3Name_J = new String(' ', m_ReceptionBuf.FuncData[42]);
            // テーブル3の名称 英語
            tmpTp2Info.m_strTbl3Name_E = new String(' ', m_ReceptionBuf.FuncData[43]);
            // テーブル4の名称 日本語
            tmpTp2Info.m_strTbl4Name_J = new String(' ', m_ReceptionBuf.FuncData[44]);
            // テーブル4の名称 英語
            tmpTp2Info.m_strTbl4Name_E = new String(' ', m_ReceptionBuf.FuncData[45]);
        }
        #endregion

        #region 共通1次元テーブル(名称データ読込
        //--------------------------------------------------------
        // @method  GetExTp2TblName1Task
        // @brief   共通1次元テーブルの単位・ラベル・タブ名の読込
        // @dst     セットする構造体
        //--------------------------------------------------------
        private void GetExTp2TblName1Task(FST_Data data)
        {
            // Reads the text fields whose lengths GetExTp2ManageInfTask recorded, so that method
            // must have run first. Each current string's Length is taken as the byte count to
            // decode.
            CommonTemplate2Info tmpTp2Info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            Int32 strUnitByte = tmpTp2Info.m_Tbl.m_strUnit.Length;
            Int32 strXLabelByte = tmpTp2Info.m_X.m_strLabel.Length;
            Int32 strXUnitByte = tmpTp2Info.m_X.m_strUnit.Length;
            Int32 strTabNameByte_J = tmpTp2Info.m_strTabName_J.Length;
            Int32 strTabNameByte_E = tmpTp2Info.m_strTabName_E.Length;

            string lstr;
            // strPos starts at 0 and is passed by ref to every call, so the fields must be read in
            // the buffer's order: unit, X label, X unit, Japanese tab name, English tab name. For
            // example, lengths 2, 4 and 2 put the X label at bytes 2–5.
            Int32 strPos = 0;
            // All five lengths are captured above, before any string is replaced.
            lstr = ConvertToString(m_ReceptionBuf.FuncData, strUnitByte, ref strPos);
            tmpTp2Info.m_Tbl.m_strUnit = lstr;
            lstr = ConvertToString(m_ReceptionBuf.FuncData, strXLabelByte, ref strPos);
            tmpTp2Info.m_X.m_strLabel = lstr;
            lstr = ConvertToString(m_ReceptionBuf.FuncData, strXUnitByte, ref strPos);
            tmpTp2Info.m_X.m_strUnit = lstr;
            lstr = ConvertToString(m_ReceptionBuf.FuncData, strTabNameByte_J, ref strPos);
            tmpTp2Info.m_strTabName_J = lstr;
            lstr = ConvertToString(m_ReceptionBuf.FuncData, strTabNameByte_E, ref strPos);
            tmpTp2Info.m_strTabName_E = lstr;
        }
        #endregion

        #region 共通1次元テーブル(名称データ2読込
        //--------------------------------------------------------
        // @method  GetExTp2TblName2Task
        // @brief   共通1次元テーブルのテーブル1・2の名称の読込
        // @dst     セットする構造体
        //--------------------------------------------------------
        private void GetExTp2TblName2Task(FST_Data data)
        {
            // Reads table names 1 and 2 from their own response, sized by the lengths stored in
            // GetExTp2ManageInfTask.
            CommonTemplate2Info tmpTp2Info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            Int32 strTbl1NameByte_J = tmpTp2Info.m_strTbl1Name_J.Length;
            Int32 strTbl1NameByte_E = tmpTp2Info.m_strTbl1Name_E.Length;
            Int32 strTbl2NameByte_J = tmpTp2Info.m_strTbl2Name_J.Length;
            Int32 strTbl2NameByte_E = tmpTp2Info.m_strTbl2Name_E.Length;

            string lstr;
            // strPos restarts at 0 for this response and advances through each name in turn.
            Int32 strPos = 0;
            lstr = ConvertToString(m_ReceptionBuf.FuncData, strTbl1NameByte_J, ref strPos);
            tmpTp2Info.m_strTbl1Name_J = lstr;
            lstr = ConvertToString(m_ReceptionBuf.FuncData, strTbl1NameByte_E, ref strPos);
            tmpTp2Info.m_strTbl1Name_E = lstr;
            // Table 2's names are read only when at least two tables exist; otherwise they keep
            // the space-filled strings set by GetExTp2ManageInfTask.
            if (tmpTp2Info.m_Tbl.m_nNum > 1)
            {
                lstr = ConvertToString(m_ReceptionBuf.FuncData, strTbl2NameByte_J, ref strPos);
                tmpTp2Info.m_strTbl2Name_J = lstr;
                lstr = ConvertToString(m_ReceptionBuf.FuncData, strTbl2NameByte_E, ref strPos);
                tmpTp2Info.m_strTbl2Name_E = lstr;
            }
        }
        #endregion

        #region 共通1次元テーブル(名称データ3読込

        /// <summary>
        /// テーブル数が3以上の場合実行.
        /// 実行:true/未実行:false.
        /// </summary>
        /// <param name="data">フラッシュROMデータ.</param>
        private bool GetExTp2TblName3Enable(FST_Data data)
        {
            // A table count of 2 or less skips GetExTp2TblName3Task, leaving names 3 and 4 as
            // GetExTp2ManageInfTask set them.
            CommonTemplate2Info tmpTp2Info = data.m_Info.m_ComTp2[m_TemplateSet - 1];

            return 2 < tmpTp2Info.m_Tbl.m_nNum;
        }

        /// <summary>
        /// 共通1次元テーブルのテーブル3・4の名称の読込.
        /// </summary>
        /// <param name="data">フラッシュROMデータ.</param>
        private void GetExTp2TblName3Task(FST_Data data)
        {
            // Lengths come from the strings set by GetExTp2ManageInfTask, as for tables 1 and 2.
            CommonTemplate2Info tmpTp2Info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            Int32 strTbl3NameByte_J = tmpTp2Info.m_strTbl3Name_J.Length;
            Int32 strTbl3NameByte_E = tmpTp2Info.m_strTbl3Name_E.Length;
            Int32 strTbl4NameByte_J = tmpTp2Info.m_strTbl4Name_J.Length;
            Int32 strTbl4NameByte_E = tmpTp2Info.m_strTbl4Name_E.Length;

            string lstr;
            // strPos restarts at 0, so table 3's Japanese name begins at FuncData[0] in this
            // response.
            Int32 strPos = 0;
            lstr = ConvertToString(m_ReceptionBuf.FuncData, strTbl3NameByte_J, ref strPos);
            tmpTp2Info.m_strTbl3Name_J = lstr;
            lstr = ConvertToString(m_ReceptionBuf.FuncData, strTbl3NameByte_E, ref strPos);
            tmpTp2Info.m_strTbl3Name_E = lstr;
            // Table 4's names are read only when four or more tables exist; they follow table 3's
            // English name directly.
            if (tmpTp2Info.m_Tbl.m_nNum > 3)
            {
                lstr = ConvertToString(m_ReceptionBuf.FuncData, strTbl4NameByte_J, ref strPos);
                tmpTp2Info.m_strTbl4Name_J = lstr;
                lstr = ConvertToString(m_ReceptionBuf.FuncData, strTbl4NameByte_E, ref strPos);
                tmpTp2Info.m_strTbl4Name_E = lstr;
            }
        }
        #endregion

        //////////////////////////////////////////////////////////////////////
        // 1次元テーブル(共通)
        //////////////////////////////////////////////////////////////////////

        #region 共通1次元テーブル(現在の設定読込
        //--------------------------------------------------------
        // @method  GetExTp2TblComTask
        // @brief   共通1次元テーブルのX軸データの読込
        // @dst     セットする構造体
        //--------------------------------------------------------
        private void GetExTp2TblComTask(FST_Data data)
        {
            // The 1D template has only an X grid. Its m_nNum values come from FuncData offset 0
            // and go into m_Base.
            CommonTemplate2Info tp2Info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            // m_Base receives the device's current X grid.
            CommonTemplate2Data tp2Base = data.m_Base.m_ComTp2[m_TemplateSet - 1];

            // X軸データ
            CopyArray(m_ReceptionBuf.FuncData, tp2Base.m_arXGridData, tp2Info.m_X.m_nNum);
        }
        #endregion

        #region 共通1次元テーブル(計算対象データ読込

        /// <summary>
        /// 共通1次元テーブルの読み込みを行うかを返す.
        /// </summary>
        /// <param name="data">フラッシュROMデータ.</param>
        private bool ReadExTp2TblComEnable(FST_Data data)
        {
            // Same rule as the map template: a fixed X axis needs no read.
            CommonTemplate2Info tp2Info = data.m_Info.m_ComTp2[m_TemplateSet - 1];

            if (tp2Info.m_X.m_nDataFix != 0)
            {
                // m_User's X grid is aligned with m_Base; this depends on GetExTp2TblComTask
                // having filled m_Base.
                CommonTemplate2Data tp2Base = data.m_Base.m_ComTp2[m_TemplateSet - 1];
                CommonTemplate2Data tp2User = data.m_User.m_ComTp2[m_TemplateSet - 1];
                // Only m_X.m_nNum values are copied, with no +2, matching the grid read.
                CopyArray(tp2Base.m_arXGridData, tp2User.m_arXGridData, tp2Info.m_X.m_nNum);

                // 処理をスキップ
                return false;
            }

            // A non-fixed axis must be read into m_User by ReadExTp2TblComTask.
            return true;
        }

        /// <summary>
        /// Copies the received X grid into m_User, using the same length and offset as
        /// GetExTp2TblComTask.
        /// </summary>
        private void ReadExTp2TblComTask(FST_Data data)
        {
            // The counts come from Info, set by GetExTp2ManageInfTask.
            CommonTemplate2Info tp2Info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            CommonTemplate2Data tp2User = data.m_User.m_ComTp2[m_TemplateSet - 1];

            // X軸データ
            CopyArray(m_ReceptionBuf.FuncData, tp2User.m_arXGridData, tp2Info.m_X.m_nNum);
        }

        #endregion

        #region 共通1次元テーブル(計算対象データ書込
        //--------------------------------------------------------
        // @method  WriteExTp2TblComInit
        // @brief   共通1次元テーブルの初期化
        // @dst     送信データのセット
        // @ret     書込対象:true/固定値:false
        //--------------------------------------------------------
        private bool WriteExTp2TblComInit(FST_Data data)
        {
            // Suppresses the write for a fixed X axis, matching ReadExTp2TblComEnable's skip.
            CommonTemplate2Info tmpTp2Info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            CommonTemplate2Data tmpData = data.m_User.m_ComTp2[m_TemplateSet - 1];

            // 固定値の場合は書き込まない
            if (tmpTp2Info.m_X.m_nDataFix != 0)
            {
                // Nothing is sent for a fixed axis.
                return false;
            }

            // X軸データ
            CopyArray(tmpData.m_arXGridData, m_TransmissionBuf.FuncData, tmpTp2Info.m_X.m_nNum);

            // The X grid is ready to send.
            return true;
        }
        #endregion

        #region 共通1次元テーブル(限界値データ読込

        /// <summary>
        /// Loads per-point limits into m_Info rather than into m_Base or m_User. Lower limits come
        /// first, then upper limits, each with X+2 values. With 10 X points, lower limits come from
        /// bytes 0–11 and upper limits from bytes 12–23.
        /// </summary>
        private void GetExTp2TblComTask2(FST_Data data)
        {
            // Both limit arrays live in the Info table section, beside the display limits set from
            // the management record.
            CommonTemplate2Info tmpTp2Info = data.m_Info.m_ComTp2[m_TemplateSet - 1];

            // 限界値
            // 配列は[X+2]
            CopyArray(m_ReceptionBuf.FuncData, tmpTp2Info.m_Tbl.m_arLowerLimit, tmpTp2Info.m_X.m_nNum + 2);
            // The source offset equals the lower-limit length, so the upper limits start exactly
            // where the lower limits end.
            CopyArray(m_ReceptionBuf.FuncData, tmpTp2Info.m_X.m_nNum + 2, tmpTp2Info.m_Tbl.m_arUpperLimit, 0, tmpTp2Info.m_X.m_nNum + 2);
        }
        #endregion

        #region 共通1次元テーブル(計算値データ読込

        /// <summary>
        /// Each 1D table holds m_nNum + 2 values, two more than the X grid; with 10 X points that
        /// is 12. The count is an int here, with no byte cast.
        /// </summary>
        private void GetExTp2Tbl1Task(FST_Data data)
        {
            // The X count comes from GetExTp2ManageInfTask's byte 27.
            CommonTemplate2Info tp2Info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            CommonTemplate2Data tp2Base = data.m_Base.m_ComTp2[m_TemplateSet - 1];

            // テーブル1
            CopyArray(m_ReceptionBuf.FuncData, tp2Base.m_arTbl1Data, tp2Info.m_X.m_nNum + 2);
        }

        #endregion

        #region 共通1次元テーブル(計算対象データ読込

        /// <summary>
        /// Same length and offset as GetExTp2Tbl1Task, into m_User.
        /// </summary>
        private void ReadExTp2Tbl1Task(FST_Data data)
        {
            // The X count sets the table length.
            CommonTemplate2Info tp2Info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            CommonTemplate2Data tp2User = data.m_User.m_ComTp2[m_TemplateSet - 1];

            // テーブル1
            CopyArray(m_ReceptionBuf.FuncData, tp2User.m_arTbl1Data, tp2Info.m_X.m_nNum + 2);
        }

        #endregion

        #region 共通1次元テーブル(計算対象データ書込

        /// <summary>
        /// Table 1 is always sent; there is no enable check and no fixed flag for table values.
        /// </summary>
        private bool WriteExTp2Tbl1Init(FST_Data data)
        {
            CommonTemplate2Info tp2Info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            // The user copy is the source for transmission.
            CommonTemplate2Data tp2User = data.m_User.m_ComTp2[m_TemplateSet - 1];

            // テーブル1
            CopyArray(tp2User.m_arTbl1Data, m_TransmissionBuf.FuncData, tp2Info.m_X.m_nNum + 2);

            // Always reports table 1 as a write target.
            return true;
        }
        #endregion

        #region 共通1次元テーブルのテーブル2が有効か調べる
        /// <summary>
        /// ExTp2Tbl2が有効(テーブル2が無ければfalse)かを返す
        /// </summary>
        /// <param name="data">フラッシュROMデータ.</param>
        private bool ExTp2Tbl2Enable(FST_Data data)
        {
            // Table 2 exists only when the table count is 2 or more; 0 and 1 disable it.
            CommonTemplate2Info tp2Info = data.m_Info.m_ComTp2[m_TemplateSet - 1];

            if (tp2Info.m_Tbl.m_nNum <= 1)
            {
                return false;
            }

            // Table 2 takes part in reads and writes.
            return true;
        }
        #endregion

        #region 共通1次元テーブル(計算値データ読込

        /// <summary>
        /// 共通1次元テーブルTbl2の読み込みを行う
        /// </summary>
        /// <param name="data">フラッシュROMデータ.</param>
        private void GetExTp2Tbl2Task(FST_Data data)
        {
            // Copies table 2 without consulting ExTp2Tbl2Enable.
            CommonTemplate2Info tp2Info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            // Destination is m_Base.
            CommonTemplate2Data tp2Base = data.m_Base.m_ComTp2[m_TemplateSet - 1];

            // テーブル2
            CopyArray(m_ReceptionBuf.FuncData, tp2Base.m_arTbl2Data, tp2Info.m_X.m_nNum + 2);
        }

        #endregion

        #region 共通1次元テーブル(計算対象データ読込

        /// <summary>
        /// 共通1次元テーブルTbl2を読み込みを行う
        /// </summary>
        /// <param name="data">フラッシュROMデータ.</param>
        private void ReadExTp2Tbl2Task(FST_Data data)
        {
            // Same layout as GetExTp2Tbl2Task, into m_User.
            CommonTemplate2Info tp2Info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            // m_User's table 2 is what WriteExTp2Tbl2Init sends.
            CommonTemplate2Data tp2User = data.m_User.m_ComTp2[m_TemplateSet - 1];

            // テーブル2
            CopyArray(m_ReceptionBuf.FuncData, tp2User.m_arTbl2Data, tp2Info.m_X.m_nNum + 2);
        }

        #endregion

        #region 共通1次元テーブル(計算対象データ書込
        //--------------------------------------------------------
        // @method  WriteExTp2Tbl2Init
        // @brief   共通1次元テーブルのTbl2書き込みの初期化
        // @dst     送信データのセット
        // @ret     テーブル2が有効かどうか
        //--------------------------------------------------------
        private bool WriteExTp2Tbl2Init(FST_Data data)
        {
            // The enable check comes first, so a template with one table leaves the transmission
            // buffer untouched.
            if (ExTp2Tbl2Enable(data)==false)
            {
                return false;
            }

            // Only templates with table 2 reach this point.
            CommonTemplate2Info tmpTp2Info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            CommonTemplate2Data tmpData = data.m_User.m_ComTp2[m_TemplateSet - 1];

            // テーブル2
            CopyArray(tmpData.m_arTbl2Data, m_TransmissionBuf.FuncData, tmpTp2Info.m_X.m_nNum + 2);

            // Table 2 is ready to send.
            return true;
        }
        #endregion

        #region 共通1次元テーブルのテーブル3が有効か調べる
        /// <summary>
        /// ExTp2Tbl3が有効(テーブル3が無ければfalse)かを返す
        /// </summary>
        /// <param name="data">フラッシュROMデータ.</param>
        private bool ExTp2Tbl3Enable(FST_Data data)
        {
            // Table 3 needs at least 3 tables; a count of 2 enables table 2 only.
            if (data.m_Info.m_ComTp2[m_TemplateSet - 1].m_Tbl.m_nNum <= 2)
            {
                return false;
            }

            // Three or more tables: table 3 is present.
            return true;
        }
        #endregion

        #region 共通1次元テーブル(計算値データ読込

        /// <summary>
        /// 共通1次元テーブルTbl3の読み込みを行う
        /// </summary>
        /// <param name="data">フラッシュROMデータ.</param>
        private void GetExTp2Tbl3Task(FST_Data data)
        {
            // Copies table 3 without checking ExTp2Tbl3Enable.
            CommonTemplate2Info tp2Info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            // Destination is m_Base.
            CommonTemplate2Data tp2Base = data.m_Base.m_ComTp2[m_TemplateSet - 1];

            // テーブル3
            CopyArray(m_ReceptionBuf.FuncData, tp2Base.m_arTbl3Data, tp2Info.m_X.m_nNum + 2);
        }

        #endregion

        #region 共通1次元テーブル(計算対象データ読込

        /// <summary>
        /// 共通1次元テーブルTbl3を読み込みを行う
        /// </summary>
        /// <param name="data">フラッシュROMデータ.</param>
        private void ReadExTp2Tbl3Task(FST_Data data)
        {
            // Same layout, into m_User.
            CommonTemplate2Info tp2Info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            // The user copy receives table 3 from offset 0.
            CommonTemplate2Data tp2User = data.m_User.m_ComTp2[m_TemplateSet - 1];

            // テーブル3
            CopyArray(m_ReceptionBuf.FuncData, tp2User.m_arTbl3Data, tp2Info.m_X.m_nNum + 2);
        }
        #endregion

        #region 共通1次元テーブル(計算対象データ書込
        //--------------------------------------------------------
        // @method  WriteExTp2Tbl3Init
        // @brief   共通1次元テーブルのTbl3書き込みの初期化
        // @dst     送信データのセット
        // @ret     テーブル3が有効かどうか
        //--------------------------------------------------------
        private bool WriteExTp2Tbl3Init(FST_Data data)
        {
            // Returns false before copying when fewer than 3 tables exist.
            if (ExTp2Tbl3Enable(data) == false)
            {
                return false;
            }

            // Only templates with table 3 reach this point.
            CommonTemplate2Info tmpTp2Info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            CommonTemplate2Data tmpData = data.m_User.m_ComTp2[m_TemplateSet - 1];

            // テーブル3
            CopyArray(tmpData.m_arTbl3Data, m_TransmissionBuf.FuncData, tmpTp2Info.m_X.m_nNum + 2);

            // Table 3 is ready to send.
            return true;
        }
        #endregion

        #region 共通1次元テーブルのテーブル4が有効か調べる
        /// <summary>
        /// ExTp2Tbl4が有効(テーブル4が無ければfalse)かを返す
        /// </summary>
        /// <param name="data">フラッシュROMデータ.</param>
        private bool ExTp2Tbl4Enable(FST_Data data)
        {
            // Table 4 needs at least 4 tables; for example a count of 3 enables tables 2 and 3
            // only.
            if (data.m_Info.m_ComTp2[m_TemplateSet - 1].m_Tbl.m_nNum <= 3)
            {
                return false;
            }

            // Four or more tables: table 4 is present.
            return true;
        }
        #endregion

        #region 共通1次元テーブル(計算値データ読込

        /// <summary>
        /// 共通1次元テーブルTbl4の読み込みを行う
        /// </summary>
        /// <param name="data">フラッシュROMデータ.</param>
        private void GetExTp2Tbl4Task(FST_Data data)
        {
            // Copies table 4 without checking ExTp2Tbl4Enable.
            CommonTemplate2Info tp2Info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            // Destination is m_Base.
            CommonTemplate2Data tp2Base = data.m_Base.m_ComTp2[m_TemplateSet - 1];

            // テーブル4
            CopyArray(m_ReceptionBuf.FuncData, tp2Base.m_arTbl4Data, tp2Info.m_X.m_nNum + 2);
        }

        #endregion

        #region 共通1次元テーブル(計算対象データ読込

        /// <summary>
        /// 共通1次元テーブルTbl4を読み込みを行う
        /// </summary>
        /// <param name="data">フラッシュROMデータ.</param>
        private void ReadExTp2Tbl4Task(FST_Data data)
        {
            // Same layout as GetExTp2Tbl4Task, into m_User.
            CommonTemplate2Info tp2Info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            // The user copy is the source for WriteExTp2Tbl4Init.
            CommonTemplate2Data tp2User = data.m_User.m_ComTp2[m_TemplateSet - 1];

            // テーブル4
            CopyArray(m_ReceptionBuf.FuncData, tp2User.m_arTbl4Data, tp2Info.m_X.m_nNum + 2);
        }

        #endregion

        #region 共通1次元テーブル(計算対象データ書込
        //--------------------------------------------------------
        // @method  WriteExTp2Tbl4Init
        // @brief   共通1次元テーブルのTbl4書き込みの初期化
        // @dst     送信データのセット
        // @ret     テーブル4が有効かどうか
        //--------------------------------------------------------
        private bool WriteExTp2Tbl4Init(FST_Data data)
        {
            // Skips the write when fewer than 4 tables exist.
            if (ExTp2Tbl4Enable(data) == false)
            {
                return false;
            }

            // Only templates with table 4 reach this point.
            CommonTemplate2Info tmpTp2Info = data.m_Info.m_ComTp2[m_TemplateSet - 1];
            CommonTemplate2Data tmpData = data.m_User.m_ComTp2[m_TemplateSet - 1];

            // テーブル4
            CopyArray(tmpData.m_arTbl4Data, m_TransmissionBuf.FuncData, tmpTp2Info.m_X.m_nNum + 2);

            // Table 4 is ready to send.
            return true;
        }
        #endregion
    }
}
