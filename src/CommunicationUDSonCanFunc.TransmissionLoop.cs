/*
 * Performs one step of the UDS-over-CAN transmission sequence for the state ID it is given, using
 * fields shared across this partial class. Each call first empties the shared send and receive
 * buffers, then a switch picks the work. The Control state zeroes m_TemplateSet and then hands the
 * FST data to CommunicationProcess. The long run of machine, tool, temperature-correction and tab
 * states hands the data to CommunicationProcess unchanged. The two template states call
 * TemplateSetFirst or TemplateSetNext without the data, and the next-unit and finish states stop
 * after the clearing.
 */
namespace TorsaRo {
    /// <summary>
    /// 通信 UDSon CAN 基本機能を規定するクラス
    /// </summary>
    public partial class CommunicationUDSonCanFunc : CommunicationCommFunc {

        /// <summary>
        /// 送信ループ
        /// </summary>
        /// <param name="StateId"> 状態 ID</param>
        /// <param name="data">FST データ</param>
        private void TransmissionLoopFunc(CanCommState StateId,
            FST_Data data)
        {
            // ループのはじめに、毎回送信バッファを初期化
            m_TransmissionBuf.ClearCanData();
            // The reception buffer is emptied along with the send buffer, so a handler that reads
            // m_ReceptionBuf on this pass starts from a cleared buffer rather than the reply left
            // by the previous state. Both clears run before the switch, so every call leaves the
            // method with both buffers cleared first. That includes the next-unit and finish
            // states and any state ID with no matching label.
            m_ReceptionBuf.ClearCanData();

            // The switch has no default branch, so a StateId that matches none of the labels below
            // does nothing further. A new CanCommState member therefore needs a label here, or a
            // call with it only clears the buffers. Labels are matched by value, so their order in
            // this list has no effect on which handler runs.
            switch (StateId) {
                // Control
                case CanCommState.COMM_STATE_WriteCtrl:
                    // No other label in this switch assigns m_TemplateSet directly, so on every
                    // other path it keeps the value it had when the method was entered.
                    m_TemplateSet = 0;
                    // The reset comes before the call, so CommunicationProcess sees m_TemplateSet
                    // as 0 on the Control state. Example: StateId = COMM_STATE_WriteCtrl clears
                    // both buffers, sets m_TemplateSet to 0, calls CommunicationProcess(data) and
                    // leaves by the break below.
                    CommunicationProcess(data);
                    // The break keeps the Control path out of the next section. C# does not allow
                    // falling from a section that has statements into the next one, so the shared
                    // call further down cannot be reused by dropping this break.
                    break;
                // マシン情報
                // マシン名称
                // ツール情報
                // 一時温情報
                // 一時温,共通情報1
                // 一時温,共通情報1,アドレス取得
                // 一時温,共通情報1,Read
                // 一時温,共通情報1,Write
                // 一時温,共通情報2
                // 一時温,共通情報2,アドレス取得
                // 一時温,共通情報2,Read
                // 一時温,共通情報2,Write
                // 一時温,E2PROM
                // 一時温補正-テーブル1-管理情報取得
                // 一時温補正-テーブル1-タブ名称取得
                // 一時温補正-テーブル1-データマップ名称取得
                // 一時温補正-テーブル1-データマップ1-アドレス取得
                // 一時温補正-テーブル1-データマップ1-Read
                // 一時温補正-テーブル1-データマップ1-Write
                // 一時温補正-テーブル1-データマップ2-アドレス取得
                // 一時温補正-テーブル1-データマップ2-Read
                // 一時温補正-テーブル1-データマップ2-Write
                // 一時温補正-テーブル2-管理情報取得
                // 一時温補正-テーブル2-タブ名称取得
                // 一時温補正-テーブル2-データマップ1名称取得
                // 一時温補正-テーブル2-データマップ2名称取得
                // 一時温補正-テーブル2-データマップ1-アドレス取得
                // 一時温補正-テーブル2-データマップ1-Read
                // 一時温補正-テーブル2-データマップ1-Write
                // 一時温補正-テーブル2-データマップ2-アドレス取得
                // 一時温補正-テーブル2-データマップ2-Read
                // 一時温補正-テーブル2-データマップ2-Write
                // 一時温補正-テーブル2-データマップ3-アドレス取得
                // 一時温補正-テーブル2-データマップ3-Read
                // 一時温補正-テーブル2-データマップ3-Write
                // 一時温補正-テーブル2-データマップ4-アドレス取得
                // 一時温補正-テーブル2-データマップ4-Read
                // 一時温補正-テーブル2-データマップ4-Write
                // 一時温補正-テーブル3-管理情報取得
                // 一時温補正-テーブル3-タブ名称
                // 一時温補正-テーブル3-タブ-アドレス取得
                // 一時温補正-テーブル3-タブ-Read
                // 一時温補正-テーブル3-タブ-Write
                // 一時温補正-テーブル4-管理情報取得
                // 一時温補正-テーブル4-データ名称
                // 一時温補正-テーブル4-データ-アドレス取得
                // 一時温補正-テーブル4-データ-Read
                // 一時温補正-テーブル4-データ-Write
                // 一時温補正-テーブル5-管理情報取得
                // 一時温補正-テーブル5-データ名称取得
                // 一時温補正-テーブル5-データ-アドレス取得
                // 一時温補正-テーブル5-データ-Read
                // 一時温補正-テーブル5-データ-Write
                // 一時温補正-テーブル6-管理情報取得
                // 一時温補正-テーブル6-データ名称取得
                // 一時温補正-テーブル6-オプションボタン名称取得
                // 一時温補正-テーブル6-データ-アドレス取得
                // 一時温補正-テーブル6-データ-Read
                // 一時温補正-テーブル6-データ-Write
                // 一時温補正-テーブル7-管理情報取得
                // 一時温補正-テーブル7-データ名称取得
                // 一時温補正-テーブル7-データ-アドレス取得
                // 一時温補正-テーブル7-データ-Read
                // 一時温補正-テーブル7-データ-Write
                // 一時温補正-テーブル8-管理情報取得
                // 一時温補正-テーブル8-タブ名称1取得
                // 一時温補正-テーブル8-タブ名称2取得
                // 一時温補正-テーブル8-タブ管理情報取得
                // 一時温補正-テーブル8-タブ-アドレス取得
                // 一時温補正-テーブル8-タブ-Read
                // 一時温補正-テーブル8-タブ-Write
                // 一時温補正-テーブル9-管理情報取得
                // 一時温補正-テーブル9-タブ名称取得
                // 一時温補正-テーブル9-インデックス名称1取得
                // 一時温補正-テーブル9-インデックス名称2取得
                // 一時温補正-テーブル9-データ-アドレス取得
                // 一時温補正-テーブル9-データ-Read
                // 一時温補正-テーブル9-データ-Write
                case CanCommState.COMM_STATE_MachineInf:
                // The labels from machine information down to tab insertion are stacked with no
                // statements between them, so each of them reaches the single
                // CommunicationProcess(data) call at the end of the run. The comment lines between
                // groups do not break the stacking.
                case CanCommState.COMM_STATE_MachineName:
                case CanCommState.COMM_STATE_ToolInf:
                // The shared temperature data labels come as an information request, then an
                // address Get, a Read and a Write for each of the two blocks. Here they all take
                // the same path, so any difference in what Get, Read or Write sends cannot come
                // from this method.
                case CanCommState.COMM_STATE_TempCommonDataInf:
                case CanCommState.COMM_STATE_TempCommonData1Get:
                case CanCommState.COMM_STATE_TempCommonData1Read:
                case CanCommState.COMM_STATE_TempCommonData1Write:
                case CanCommState.COMM_STATE_TempCommonData2Get:
                case CanCommState.COMM_STATE_TempCommonData2Read:
                case CanCommState.COMM_STATE_TempCommonData2Write:
                // The E2PROM state gets no extra preparation in this method and is treated exactly
                // like the data states around it.
                case CanCommState.COMM_STATE_E2PState:
                // Each temperature-correction table starts with a ManageInf label, followed by its
                // name labels and then Get, Read and Write labels. Moving one label out of this
                // run changes which code it reaches.
                case CanCommState.COMM_STATE_Temp1ManageInf:
                case CanCommState.COMM_STATE_Temp1TabName:
                case CanCommState.COMM_STATE_Temp1MapName:
                case CanCommState.COMM_STATE_Temp1Map1Get:
                case CanCommState.COMM_STATE_Temp1Map1Read:
                case CanCommState.COMM_STATE_Temp1Map1Write:
                case CanCommState.COMM_STATE_Temp1Map2Get:
                case CanCommState.COMM_STATE_Temp1Map2Read:
                case CanCommState.COMM_STATE_Temp1Map2Write:
                case CanCommState.COMM_STATE_Temp2ManageInf:
                case CanCommState.COMM_STATE_Temp2TabName:
                case CanCommState.COMM_STATE_Temp2Map1Name:
                case CanCommState.COMM_STATE_Temp2Map2Name:
                case CanCommState.COMM_STATE_Temp2Map1Get:
                case CanCommState.COMM_STATE_Temp2Map1Read:
                case CanCommState.COMM_STATE_Temp2Map1Write:
                case CanCommState.COMM_STATE_Temp2Map2Get:
                case CanCommState.COMM_STATE_Temp2Map2Read:
                case CanCommState.COMM_STATE_Temp2Map2Write:
                case CanCommState.COMM_STATE_Temp2Map3Get:
                // Example: StateId = COMM_STATE_Temp2Map3Read clears both buffers, matches this
                // label, falls through the remaining stacked labels to CommunicationProcess(data),
                // then breaks. m_TemplateSet is not touched on the way.
                case CanCommState.COMM_STATE_Temp2Map3Read:
                case CanCommState.COMM_STATE_Temp2Map3Write:
                case CanCommState.COMM_STATE_Temp2Map4Get:
                case CanCommState.COMM_STATE_Temp2Map4Read:
                case CanCommState.COMM_STATE_Temp2Map4Write:
                case CanCommState.COMM_STATE_Temp3ManageInf:
                case CanCommState.COMM_STATE_Temp3TabName:
                case CanCommState.COMM_STATE_Temp3TabGet:
                case CanCommState.COMM_STATE_Temp3TabRead:
                case CanCommState.COMM_STATE_Temp3TabWrite:
                case CanCommState.COMM_STATE_Temp4ManageInf:
                case CanCommState.COMM_STATE_Temp4DataName:
                case CanCommState.COMM_STATE_Temp4DataGet:
                case CanCommState.COMM_STATE_Temp4DataRead:
                case CanCommState.COMM_STATE_Temp4DataWrite:
                case CanCommState.COMM_STATE_Temp5ManageInf:
                case CanCommState.COMM_STATE_Temp5DataName:
                case CanCommState.COMM_STATE_Temp5DataGet:
                case CanCommState.COMM_STATE_Temp5DataRead:
                case CanCommState.COMM_STATE_Temp5DataWrite:
                case CanCommState.COMM_STATE_Temp6ManageInf:
                case CanCommState.COMM_STATE_Temp6DataName:
                case CanCommState.COMM_STATE_Temp6OptionBtn:
                case CanCommState.COMM_STATE_Temp6DataGet:
                case CanCommState.COMM_STATE_Temp6DataRead:
                case CanCommState.COMM_STATE_Temp6DataWrite:
                case CanCommState.COMM_STATE_Temp7ManageInf:
                case CanCommState.COMM_STATE_Temp7DataName:
                case CanCommState.COMM_STATE_Temp7DataGet:
                case CanCommState.COMM_STATE_Temp7DataRead:
                case CanCommState.COMM_STATE_Temp7DataWrite:
                case CanCommState.COMM_STATE_Temp8ManageInf:
                case CanCommState.COMM_STATE_Temp8TabName1:
                case CanCommState.COMM_STATE_Temp8TabName2:
                case CanCommState.COMM_STATE_Temp8TabManageInf:
                case CanCommState.COMM_STATE_Temp8TabGet:
                case CanCommState.COMM_STATE_Temp8TabRead:
                case CanCommState.COMM_STATE_Temp8TabWrite:
                case CanCommState.COMM_STATE_Temp9ManageInf:
                case CanCommState.COMM_STATE_Temp9TabName:
                case CanCommState.COMM_STATE_Temp9IndexName1:
                case CanCommState.COMM_STATE_Temp9IndexName2:
                case CanCommState.COMM_STATE_Temp9DataGet:
                case CanCommState.COMM_STATE_Temp9DataRead:
                // The temperature-correction labels end here and the extra-correction labels
                // continue straight on, so both families still share one switch section.
                case CanCommState.COMM_STATE_Temp9DataWrite:
                // 一時温追加補正-テーブル1-管理情報取得
                // 一時温追加補正-テーブル1-テーブル名称
                // 一時温追加補正-テーブル1-データマップ名称
                // 一時温追加補正-テーブル1-オプションボタン名称
                // 一時温追加補正-テーブル1-テーブル,アドレス取得
                // 一時温追加補正-テーブル1-テーブル,Read
                // 一時温追加補正-テーブル1-テーブル,Write
                // 一時温追加補正-テーブル1-マップ1-アドレス取得
                // 一時温追加補正-テーブル1-マップ1-Read
                // 一時温追加補正-テーブル1-マップ1-Write
                // 一時温追加補正-テーブル1-マップ2-アドレス取得
                // 一時温追加補正-テーブル1-マップ2-Read
                // 一時温追加補正-テーブル1-マップ2-Write
                // 一時温追加補正-テーブル1-マップ3-アドレス取得
                // 一時温追加補正-テーブル1-マップ3-Read
                // 一時温追加補正-テーブル1-マップ3-Write
                // 一時温追加補正-テーブル1-マップ4-アドレス取得
                // 一時温追加補正-テーブル1-マップ4-Read
                // 一時温追加補正-テーブル1-マップ4-Write
                // 一時温追加補正-テーブル2-管理情報取得
                // 一時温追加補正-テーブル2-テーブル名称1取得   
                // 一時温追加補正-テーブル2-テーブル名称2取得
                // 一時温追加補正-テーブル2-テーブル名称3取得
                // 一時温追加補正-テーブル2-テーブル,アドレス取得
                // 一時温追加補正-テーブル2-テーブル,Read
                // 一時温追加補正-テーブル2-テーブル,Write
                // 一時温追加補正-テーブル2-テーブル,アドレス取得2
                // 一時温追加補正-テーブル2-詳細1-アドレス取得
                // 一時温追加補正-テーブル2-詳細1-Read
                // 一時温追加補正-テーブル2-詳細1-Write
                // 一時温追加補正-テーブル2-詳細2-アドレス取得
                // 一時温追加補正-テーブル2-詳細2-Read
                // 一時温追加補正-テーブル2-詳細2-Write
                // 一時温追加補正-テーブル2-詳細3-アドレス取得
                // 一時温追加補正-テーブル2-詳細3-Read
                // 一時温追加補正-テーブル2-詳細3-Write
                // 一時温追加補正-テーブル2-詳細4-アドレス取得
                // 一時温追加補正-テーブル2-詳細4-Read
                // 一時温追加補正-テーブル2-詳細4-Write
                case CanCommState.COMM_STATE_ExtraTemp1ManageInf:
                // In the first extra-correction table, the ManageInf label just above and the name
                // labels here come before a common-table Get, Read and Write set and four map Get,
                // Read and Write sets. None of them does anything in this method except reach
                // CommunicationProcess(data).
                case CanCommState.COMM_STATE_ExtraTemp1TabName:
                case CanCommState.COMM_STATE_ExtraTemp1MapName1:
                case CanCommState.COMM_STATE_ExtraTemp1MapName2:
                // The common-table address, Read and Write labels sit between the names and the
                // per-map labels, but that placement in the list does not decide when they run.
                // Only the StateId value passed in selects them.
                case CanCommState.COMM_STATE_ExtraTemp1MapComGet:
                case CanCommState.COMM_STATE_ExtraTemp1MapComRead:
                case CanCommState.COMM_STATE_ExtraTemp1MapComWrite:
                case CanCommState.COMM_STATE_ExtraTemp1Map1Get:
                case CanCommState.COMM_STATE_ExtraTemp1Map1Read:
                case CanCommState.COMM_STATE_ExtraTemp1Map1Write:
                case CanCommState.COMM_STATE_ExtraTemp1Map2Get:
                case CanCommState.COMM_STATE_ExtraTemp1Map2Read:
                case CanCommState.COMM_STATE_ExtraTemp1Map2Write:
                case CanCommState.COMM_STATE_ExtraTemp1Map3Get:
                case CanCommState.COMM_STATE_ExtraTemp1Map3Read:
                case CanCommState.COMM_STATE_ExtraTemp1Map3Write:
                case CanCommState.COMM_STATE_ExtraTemp1Map4Get:
                case CanCommState.COMM_STATE_ExtraTemp1Map4Read:
                case CanCommState.COMM_STATE_ExtraTemp1Map4Write:
                case CanCommState.COMM_STATE_ExtraTemp2ManageInf:
                case CanCommState.COMM_STATE_ExtraTemp2TblName1:
                case CanCommState.COMM_STATE_ExtraTemp2TblName2:
                case CanCommState.COMM_STATE_ExtraTemp2TblName3:
                case CanCommState.COMM_STATE_ExtraTemp2TblComGet:
                case CanCommState.COMM_STATE_ExtraTemp2TblComRead:
                case CanCommState.COMM_STATE_ExtraTemp2TblComWrite:
                // ExtraTemp2TblComGet2 is a second address-fetch label for the common table. It is
                // a distinct enum value but takes the same path as TblComGet.
                case CanCommState.COMM_STATE_ExtraTemp2TblComGet2:
                case CanCommState.COMM_STATE_ExtraTemp2Tbl1Get:
                case CanCommState.COMM_STATE_ExtraTemp2Tbl1Read:
                case CanCommState.COMM_STATE_ExtraTemp2Tbl1Write:
                case CanCommState.COMM_STATE_ExtraTemp2Tbl2Get:
                case CanCommState.COMM_STATE_ExtraTemp2Tbl2Read:
                case CanCommState.COMM_STATE_ExtraTemp2Tbl2Write:
                case CanCommState.COMM_STATE_ExtraTemp2Tbl3Get:
                case CanCommState.COMM_STATE_ExtraTemp2Tbl3Read:
                case CanCommState.COMM_STATE_ExtraTemp2Tbl3Write:
                case CanCommState.COMM_STATE_ExtraTemp2Tbl4Get:
                case CanCommState.COMM_STATE_ExtraTemp2Tbl4Read:
                // After the last map Write label of the second extra-correction table, the
                // stacking continues into the third and fourth tables with only comments in
                // between.
                case CanCommState.COMM_STATE_ExtraTemp2Tbl4Write:
                // 一時温追加補正-テーブル3-管理情報取得
                // 一時温追加補正-テーブル3-項目名称1
                // 一時温追加補正-テーブル3-項目名称2
                // 一時温追加補正-テーブル3-項目名称3
                // 一時温追加補正-テーブル3-項目名称4
                // 一時温追加補正-テーブル3-項目名称5
                // 一時温追加補正-テーブル3-項目名称6
                // 一時温追加補正-テーブル3-項目,アドレス取得
                // 一時温追加補正-テーブル3-項目,Read
                // 一時温追加補正-テーブル3-項目,Write
                // 一時温追加補正-テーブル4-管理情報取得
                // 一時温追加補正-テーブル4-選択肢1名称
                // 一時温追加補正-テーブル4-選択肢2名称
                // 一時温追加補正-テーブル4-選択肢3名称
                // 一時温追加補正-テーブル4-項目,アドレス取得
                // 一時温追加補正-テーブル4-項目,Read
                // 一時温追加補正-テーブル4-項目,Write
                case CanCommState.COMM_STATE_ExtraTemp3ManageInf:
                // The third extra-correction table has six item-name labels and a single Get, Read
                // and Write set for its item data, all routed to the same handler.
                case CanCommState.COMM_STATE_ExtraTemp3ItemName1:
                case CanCommState.COMM_STATE_ExtraTemp3ItemName2:
                case CanCommState.COMM_STATE_ExtraTemp3ItemName3:
                case CanCommState.COMM_STATE_ExtraTemp3ItemName4:
                case CanCommState.COMM_STATE_ExtraTemp3ItemName5:
                case CanCommState.COMM_STATE_ExtraTemp3ItemName6:
                // The item data address Get, Read and Write labels follow the names directly and,
                // like them, carry no per-state work of their own here.
                case CanCommState.COMM_STATE_ExtraTemp3ItemDataGet:
                case CanCommState.COMM_STATE_ExtraTemp3ItemDataRead:
                case CanCommState.COMM_STATE_ExtraTemp3ItemDataWrite:
                // The fourth extra-correction table has three selection-name labels before its
                // Get, Read and Write set.
                case CanCommState.COMM_STATE_ExtraTemp4ManageInf:
                case CanCommState.COMM_STATE_ExtraTemp4SelName1:
                case CanCommState.COMM_STATE_ExtraTemp4SelName2:
                case CanCommState.COMM_STATE_ExtraTemp4SelName3:
                case CanCommState.COMM_STATE_ExtraTemp4DataGet:
                case CanCommState.COMM_STATE_ExtraTemp4DataRead:
                // The fourth table's Write label is followed by the second extra-correction family
                // without any statement, so that family joins the same section.
                case CanCommState.COMM_STATE_ExtraTemp4DataWrite:
                // 一時温追加補正２-テーブル1-管理情報取得
                // 一時温追加補正２-テーブル1-テーブル名称
                // 一時温追加補正２-テーブル1-データマップ名称
                // 一時温追加補正２-テーブル1-オプションボタン名称
                // 一時温追加補正２-テーブル1-テーブル,アドレス取得
                // 一時温追加補正２-テーブル1-テーブル,Read
                // 一時温追加補正２-テーブル1-テーブル,Write
                // 一時温追加補正２-テーブル1-マップ1-アドレス取得
                // 一時温追加補正２-テーブル1-マップ1-Read
                // 一時温追加補正２-テーブル1-マップ1-Write
                // 一時温追加補正２-テーブル1-マップ2-アドレス取得
                // 一時温追加補正２-テーブル1-マップ2-Read
                // 一時温追加補正２-テーブル1-マップ2-Write
                // 一時温追加補正２-テーブル1-マップ3-アドレス取得
                // 一時温追加補正２-テーブル1-マップ3-Read
                // 一時温追加補正２-テーブル1-マップ3-Write
                // 一時温追加補正２-テーブル1-マップ4-アドレス取得
                // 一時温追加補正２-テーブル1-マップ4-Read
                // 一時温追加補正２-テーブル1-マップ4-Write
                // 一時温追加補正２-テーブル1-マップ5-アドレス取得
                // 一時温追加補正２-テーブル1-マップ5-Read
                // 一時温追加補正２-テーブル1-マップ5-Write
                // 一時温追加補正２-テーブル1-マップ6-アドレス取得
                // 一時温追加補正２-テーブル1-マップ6-Read
                // 一時温追加補正２-テーブル1-マップ6-Write
                // 一時温追加補正２-テーブル1-マップ7-アドレス取得
                // 一時温追加補正２-テーブル1-マップ7-Read
                // 一時温追加補正２-テーブル1-マップ7-Write
                // 一時温追加補正２-テーブル1-マップ8-アドレス取得
                // 一時温追加補正２-テーブル1-マップ8-Read
                // 一時温追加補正２-テーブル1-マップ8-Write
                case CanCommState.COMM_STATE_ExtraTemp2_2ManageInf:
                // The _2 family mirrors the first extra-correction family with more entries. It
                // has six table names, common-table Get, Read and Write plus Get2 and Get3, and
                // eight table Get, Read and Write sets.
                case CanCommState.COMM_STATE_ExtraTemp2_2TblName1:
                case CanCommState.COMM_STATE_ExtraTemp2_2TblName2:
                case CanCommState.COMM_STATE_ExtraTemp2_2TblName3:
                case CanCommState.COMM_STATE_ExtraTemp2_2TblName4:
                case CanCommState.COMM_STATE_ExtraTemp2_2TblName5:
                case CanCommState.COMM_STATE_ExtraTemp2_2TblName6:
                case CanCommState.COMM_STATE_ExtraTemp2_2TblComGet:
                case CanCommState.COMM_STATE_ExtraTemp2_2TblComRead:
                case CanCommState.COMM_STATE_ExtraTemp2_2TblComWrite:
                // ExtraTemp2_2TblComGet2 and ExtraTemp2_2TblComGet3 are separate enum values that
                // still share the one handler. Giving either its own behaviour would mean moving
                // it into a section of its own with its own break.
                case CanCommState.COMM_STATE_ExtraTemp2_2TblComGet2:
                case CanCommState.COMM_STATE_ExtraTemp2_2TblComGet3:
                case CanCommState.COMM_STATE_ExtraTemp2_2Tbl1Get:
                case CanCommState.COMM_STATE_ExtraTemp2_2Tbl1Read:
                case CanCommState.COMM_STATE_ExtraTemp2_2Tbl1Write:
                case CanCommState.COMM_STATE_ExtraTemp2_2Tbl2Get:
                case CanCommState.COMM_STATE_ExtraTemp2_2Tbl2Read:
                case CanCommState.COMM_STATE_ExtraTemp2_2Tbl2Write:
                case CanCommState.COMM_STATE_ExtraTemp2_2Tbl3Get:
                case CanCommState.COMM_STATE_ExtraTemp2_2Tbl3Read:
                case CanCommState.COMM_STATE_ExtraTemp2_2Tbl3Write:
                case CanCommState.COMM_STATE_ExtraTemp2_2Tbl4Get:
                case CanCommState.COMM_STATE_ExtraTemp2_2Tbl4Read:
                case CanCommState.COMM_STATE_ExtraTemp2_2Tbl4Write:
                case CanCommState.COMM_STATE_ExtraTemp2_2Tbl5Get:
                case CanCommState.COMM_STATE_ExtraTemp2_2Tbl5Read:
                case CanCommState.COMM_STATE_ExtraTemp2_2Tbl5Write:
                case CanCommState.COMM_STATE_ExtraTemp2_2Tbl6Get:
                case CanCommState.COMM_STATE_ExtraTemp2_2Tbl6Read:
                case CanCommState.COMM_STATE_ExtraTemp2_2Tbl6Write:
                case CanCommState.COMM_STATE_ExtraTemp2_2Tbl7Get:
                case CanCommState.COMM_STATE_ExtraTemp2_2Tbl7Read:
                case CanCommState.COMM_STATE_ExtraTemp2_2Tbl7Write:
                case CanCommState.COMM_STATE_ExtraTemp2_2Tbl8Get:
                case CanCommState.COMM_STATE_ExtraTemp2_2Tbl8Read:
                // Within this method, only the enum value distinguishes ExtraTemp2_2Tbl8Write from
                // ExtraTemp2Tbl4Write, since both end in the same CommunicationProcess(data) call.
                case CanCommState.COMM_STATE_ExtraTemp2_2Tbl8Write:
                // 一時温追加補正２-テーブル3-管理情報取得
                // 一時温追加補正２-テーブル3-項目名称1
                // 一時温追加補正２-テーブル3-項目名称2
                // 一時温追加補正２-テーブル3-項目名称3
                // 一時温追加補正２-テーブル3-項目名称4
                // 一時温追加補正２-テーブル3-項目名称5
                // 一時温追加補正２-テーブル3-項目名称6
                // 一時温追加補正２-テーブル3-項目,アドレス取得
                // 一時温追加補正２-テーブル3-項目,Read
                // 一時温追加補正２-テーブル3-項目,Write
                case CanCommState.COMM_STATE_ExtraTemp3_2ManageInf:
                // The _2 item table repeats the third table's layout: six item names, then one
                // Get, Read and Write set for the item data.
                case CanCommState.COMM_STATE_ExtraTemp3_2ItemName1:
                case CanCommState.COMM_STATE_ExtraTemp3_2ItemName2:
                case CanCommState.COMM_STATE_ExtraTemp3_2ItemName3:
                case CanCommState.COMM_STATE_ExtraTemp3_2ItemName4:
                case CanCommState.COMM_STATE_ExtraTemp3_2ItemName5:
                case CanCommState.COMM_STATE_ExtraTemp3_2ItemName6:
                case CanCommState.COMM_STATE_ExtraTemp3_2ItemDataGet:
                case CanCommState.COMM_STATE_ExtraTemp3_2ItemDataRead:
                // The three labels after this one, for overwriting tool information, tab order and
                // tab insertion, are the last in the run. They do no extra work here and still
                // pass data to CommunicationProcess.
                case CanCommState.COMM_STATE_ExtraTemp3_2ItemDataWrite:
                // ツール情報の上書き
                case CanCommState.COMM_STATE_ExtraToolInf:
                // タブオーダー
                case CanCommState.COMM_STATE_TabOrder:
                // タブの挿入
                case CanCommState.COMM_STATE_TabInsert:
                    // This single call serves every stacked label above. It receives only data,
                    // not StateId, so this method passes it nothing that tells those states apart.
                    // It also runs without resetting m_TemplateSet, so the handler sees the value
                    // the field held on entry.
                    CommunicationProcess(data);
                    break;
                // 補正機能拡充のシグナル名セット【追加テンプレート１】の送信実行
                case CanCommState.COMM_STATE_ExtraTempSetFirst:
                    // TemplateSetFirst takes no arguments, so the FST data passed to this method
                    // is unused on this path. If it works with the shared buffers, it finds them
                    // already cleared.
                    TemplateSetFirst();
                    break;
                // 補正機能拡充のシグナル名セット【追加テンプレート１】の送信実行
                case CanCommState.COMM_STATE_ExtraTempSetNext:
                    // This label calls TemplateSetNext rather than TemplateSetFirst and also
                    // ignores data. Nothing in this method moves from one template state to the
                    // other, so which of the two runs depends only on the StateId the caller
                    // passes.
                    TemplateSetNext();
                    break;
                // 次のユニットへ
                case CanCommState.COMM_STATE_NEXT_UNIT:
                // 送信終了
                case CanCommState.COMM_STATE_FINISH:
                    // The next-unit and finish states send nothing; the buffer clearing before the
                    // switch is the only effect of a call with either of them. A StateId with no
                    // label at all ends the same way, leaving both buffers empty for whatever runs
                    // after this method returns.
                    break;
            }
        }
    }
}
