/*
 * Shows one template map, chosen by order number, as an editable grid. Init sizes the grid from
 * the template's axis counts and fills the axis limit cells, the axis breakpoints and the map
 * values, then colours each map cell. Row 0 holds the X breakpoints and column 0 holds the Y
 * breakpoints, each framed by a lower-limit cell and an upper-limit cell, so each grid dimension
 * is the axis count plus two plus one header. Each map cell is checked against one of four warning
 * bands, picked by whether its X and Y breakpoints reach the warning change points, and otherwise
 * compared with the base data. Init must succeed before the setters run, because they all read the
 * template info and the arrays it stores.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControl
{
    /// <summary>
    /// DataGridMapくのコントロールクラス
    /// </summary>
    [ToolboxBitmap( typeof( System.Windows.Forms.DataGridView ) )]
    public class DataGridMapComTmp : DataGridMapCustom
    {
        /// <summary>
        /// Write-only; it must be set before Init, because Init reads it to colour the limit cells,
        /// and the X and Y setters read it to make breakpoint cells grey and read-only.
        /// </summary>
        public bool XYDataFix
        {
            set
            {
                m_bXYDataFix = value;
            }
        }

        /// <summary>
        /// This signed-byte overload returns false without reading its arguments or changing the
        /// grid.
        /// </summary>
        public bool Init( TorsaRo.FST_Data editData ,
                          sbyte[] arEdit , sbyte[] arBase ) 
        {
            return( false );
        }

        /// <summary>
        /// Returns false, leaving the grid unchanged, when the order number is outside 0 to 49 or
        /// the template has no info for it; m_IsHeaderDiff is stored before those checks.
        /// </summary>
        public bool Init(TorsaRo.FST_Data editData ,
                            int nOrderId ,
                            byte[] arEdit , byte[] arBase , bool isHeaderDiff )
        {
            int nRow = 0;
            int nCol = 0;

            this.m_IsHeaderDiff = isHeaderDiff;

            if(( nOrderId < 0 ) ||
               ( nOrderId >= 50 )) {
                return( false );
            }

            m_nOrderId = nOrderId;

            m_TpInfo = editData.m_Info.m_ComTp1[nOrderId];
            if( m_TpInfo == null ) {
                return( false );
            }

            m_nXgrid = m_TpInfo.m_X.m_nNum;
            m_nYgrid = m_TpInfo.m_Y.m_nNum;
            m_nXUpLmt = m_TpInfo.m_X.m_nUpperLimit;
            m_nYUpLmt = m_TpInfo.m_Y.m_nUpperLimit;
            m_nXLoLmt = m_TpInfo.m_X.m_nLowerLimit;
            m_nYLoLmt = m_TpInfo.m_Y.m_nLowerLimit;
            // Base and user breakpoint arrays are kept as references, so the X and Y setters
            // always read the current contents of editData.
            m_arXBase = editData.m_Base.m_ComTp1[nOrderId].m_arXGridData;
            m_arYBase = editData.m_Base.m_ComTp1[nOrderId].m_arYGridData;
            m_arXData = editData.m_User.m_ComTp1[nOrderId].m_arXGridData;
            m_arYData = editData.m_User.m_ComTp1[nOrderId].m_arYGridData;

            if( editData.m_Base.m_ComTp1[nOrderId].isFinalColVisible == 0 ) {
                isFinalColVisible = false;
            }

            // Change points and warning limits are converted to ints once here, so SetMapGridData
            // compares plain ints for every cell.
            m_nWngChgX = m_TpInfo.m_X.GetWarningChg();
            m_nWngChgY  = m_TpInfo.m_Y.GetWarningChg();
            m_nMapUpWng1 = m_TpInfo.m_Map.Hex2Int( m_TpInfo.m_Map.m_nUpperWarning1 );
            m_nMapLoWng1 = m_TpInfo.m_Map.Hex2Int( m_TpInfo.m_Map.m_nLowerWarning1 );
            m_nMapUpWng2 = m_TpInfo.m_Map.Hex2Int( m_TpInfo.m_Map.m_nUpperWarning2 );
            m_nMapLoWng2 = m_TpInfo.m_Map.Hex2Int( m_TpInfo.m_Map.m_nLowerWarning2 );
            m_nMapUpWng3 = m_TpInfo.m_Map.Hex2Int( m_TpInfo.m_Map.m_nUpperWarning3 );
            m_nMapLoWng3 = m_TpInfo.m_Map.Hex2Int( m_TpInfo.m_Map.m_nLowerWarning3 );
            m_nMapUpWng4 = m_TpInfo.m_Map.Hex2Int( m_TpInfo.m_Map.m_nUpperWarning4 );
            m_nMapLoWng4 = m_TpInfo.m_Map.Hex2Int( m_TpInfo.m_Map.m_nLowerWarning4 );

            // Each axis count plus two limit cells plus one header; for example 4 X points give 7
            // columns: 0 header, 1 lower limit, 2 to 5 data, 6 upper limit.
            ColumnCount = (m_nXgrid + 2 + 1);
            RowCount = (m_nYgrid + 2 + 1);

            SetCellBackColor( 0 , 0 , RowHeadersDefaultCellStyle.BackColor );
            SetCellReadOnly( 0 , 0 , true );

            //カラムヘッダー設定
            nRow = -1;
            {
                string	strX;
                SetColHeader(0, m_strXlsb);
                for (int i = 0; i < ColumnCount - 1; i++) {
                    nCol = i + 1;
                    strX = m_strXgrid + (i + 1).ToString();
                    SetColHeader(nCol, strX);
                }
            }

            // Limit cells get the fixed colour, or the system control colour when XY data is
            // fixed.
            Color	clGrid = m_clGridFix;
            if ( m_bXYDataFix ) {
                clGrid= SystemColors.Control;
            }
            //方向目標値セット
            nRow = 0;
            {	//int型→物理値変換
                nCol = 1;
                SetCellValue(nCol, nRow, m_TpInfo.m_X.Hex2PhyStr(m_nXLoLmt));
                SetCellBackColor(nCol, nRow, clGrid);
                SetCellReadOnly(nCol, nRow, true);

                nCol = ColumnCount - 1;
                SetCellValue(nCol, nRow, m_TpInfo.m_X.Hex2PhyStr(m_nXUpLmt));
                SetCellBackColor(nCol, nRow, clGrid);
                SetCellReadOnly(nCol, nRow, true);
            }

            //方向ビジュアル設定の場合
            SetXGridData();
            // nCol still holds ColumnCount - 1 here, so this hides or shows the X upper-limit
            // column.
            SetColVisable( nCol , isFinalColVisible );

            //行ヘッダー設定
            nCol = -1;
            for (int i = 0; i < RowCount - 1; i++) {
                nRow = i + 1;
                string strY = m_strYgrid+(i+1).ToString();
                SetRowHeader(nRow , strY );
            }

            bool bFromValid = false;
            bool bIsBefore = false;
            if( m_TpInfo.m_Y.FromInfo < 0 ) {
                bIsBefore = true;
            }
            // The sign of FromInfo chooses prefix or suffix for the marker, and its size picks the
            // row to mark, where 1 is the lower limit and Ynum + 2 the upper limit; with Ynum = 3
            // and FromInfo = -3, row 3 is marked as "～" plus its text.
            int nFrom = Math.Abs( m_TpInfo.m_Y.FromInfo );
            if(( nFrom > 0 ) && ( nFrom <= m_TpInfo.m_Y.m_nNum + 2 )) {
                bFromValid = true;
            }

            //高度目標値（フロント側）セット	Ver13		高度2次元補間
            nRow = 1;
            nCol = 0;
            String strYLo;
            strYLo = m_TpInfo.m_Y.Hex2PhyStr( m_nYLoLmt );
            if( bFromValid && ( nFrom == 1 )) {
                strYLo = GetNewString( strYLo , bIsBefore );
            }
            SetCellValue(nCol, nRow, strYLo );
            SetCellBackColor(nCol, nRow, clGrid);
            SetCellReadOnly(nCol, nRow, true);
            //高度目標値（リア側）セット	Ver13		高度2次元補間
            nRow = RowCount - 1;
            String strYUp;
            strYUp = m_TpInfo.m_Y.Hex2PhyStr( m_nYUpLmt );
            if( bFromValid && ( nFrom == m_TpInfo.m_Y.m_nNum + 2 )) {
                strYUp = GetNewString( strYUp , bIsBefore );
            }
            SetCellValue( nCol , nRow , strYUp );
            SetCellBackColor(nCol, nRow, clGrid);
            SetCellReadOnly(nCol, nRow, true);

            SetYGridData();
            // Middle rows are marked only after SetYGridData has written their values, otherwise
            // the marker would be overwritten.
            if( bFromValid && ( nFrom > 1 ) && ( nFrom < m_TpInfo.m_Y.m_nNum + 2 )) {
                nRow = nFrom;
                string strFrom = GetCellValue( nCol , nRow );
                strFrom = GetNewString( strFrom , bIsBefore );
                SetCellValue( nCol , nRow , strFrom );
            }

            //マップ設定・警告データ設定
            SetMapData(arEdit, arBase);
            SetTopLeftHeader("");
            SetCellReadOnly(-1, 0, true);

            return (true);
        }
        /// <summary>
        /// 外部のセルより直接テキストをセットしている箇所抜粋（マップ２次元補間対応を知っている場所）
        /// </summary>
        public String GetNewString( String srcStr, bool bIsBefore) 
        {
            // For example "100" becomes "～100" when bIsBefore is true and "100～" otherwise.
            String strOut="";
            if( bIsBefore ) {
                strOut = FORM_STR + srcStr;
            }else {
                strOut = srcStr + FORM_STR ; 
            }
            return strOut;
        }

        /// <summary>
        /// マップデータセット関数
        /// </summary>
        public void SetMapData(Byte[] arEdit, Byte[] arBase)
        {
            m_arEdit = arEdit;
            m_arBase = arBase;

            // Visits every non-header cell; SetMapGridData itself skips cells that map to no data.
            for (int i = 1; i < RowCount; i++) {
                for (int j = 1; j < ColumnCount; j++) {
                    SetMapGridData(j, i);
                }
            }
        }

        /// <summary>
        /// 方向目標値データセット
        /// </summary>
        public override void SetXGridData( int nCol)
        {
            int nRow = 0;
            // Column 2 is the first data column, so column 2 reads m_arXData[0]; limit and header
            // columns fall outside the range and are ignored.
            int nXIndex = nCol - 1 - 1;

            if( nXIndex < 0  || nXIndex >= m_nXgrid ) {
                return;
            }

            string sData = GetCellValue(nCol, nRow);
            SetCellValue(nCol, nRow, m_TpInfo.m_X.Hex2PhyStr(m_arXData[nXIndex]));

            if( m_bXYDataFix ) {
                SetCellBackColor(nCol, nRow, SystemColors.Control);
                SetCellReadOnly(nCol, nRow, true);
            }
            //比較モードの場合は強制的に変更データ色
            else if( m_arXData[nXIndex] == m_arXBase[nXIndex] || m_bForCompare ) {
                //基本データ用背景設定
                SetCellBackColor(nCol, nRow, m_clGridBase);
            }else {
                //変更用背景設定
                SetCellBackColor(nCol, nRow, m_clEffect);
            }

            // When the old text was not empty and differs from the control's Text, every map cell
            // in this column is recoloured, because the warning band depends on this breakpoint.
            if ((sData.Length > 0) && 
                (sData != this.Text)){

                for( int j =  1 ; j < m_nYgrid + 2 + 1 ; j ++ ) {
                    SetMapGridData(nCol, j);
                }

            }
        }

        /// <summary>
        /// 高度目標値データセット関数
        /// </summary>
        public override void SetYGridData(int nRow)
        {
            int nCol = 0;
            // Row 2 is the first data row and reads m_arYData[0]; limit and header rows are
            // ignored.
            int nYIndex = nRow - 1 - 1;

            if( nYIndex < 0 || nYIndex >= m_nYgrid ) {
                return;
            }

            string sData = GetCellValue(nCol, nRow);
            SetCellValue(nCol, nRow, m_TpInfo.m_Y.Hex2PhyStr(m_arYData[nYIndex]));

            if( m_bXYDataFix ) {
                SetCellBackColor(nCol, nRow, SystemColors.Control);
                SetCellReadOnly(nCol, nRow, true);
            }
            //比較モードの場合は強制的に変更データ色
            else if( m_arYData[nYIndex] == m_arYBase[nYIndex] || m_bForCompare ) {
                //基本データ用背景設定
                SetCellBackColor(nCol, nRow, m_clGridBase);
            }else {
                //変更用背景設定
                SetCellBackColor(nCol, nRow, m_clEffect);
            }

            // Same rule as for X: a changed breakpoint recolours the whole map row.
            if ((sData.Length > 0) &&
                (sData != this.Text)){

                for( int j =  1 ; j < m_nXgrid + 2 + 1 ; j ++ ) {
                    SetMapGridData( j , nRow );
                }
            }
        }

        /// <summary>
        /// マップデータセット関数
        /// </summary>
        public override void SetMapGridData(int nCol, int nRow)
        {
            int nDataX = 0, nDataY = 0, nIndex = 0;

            CellToGrid(nCol, nRow, ref nDataX, ref nDataY);
            if(nDataX < 0 || nDataY < 0) {
                return;
            }
            // Each data row is Xgrid + 2 wide to include both limit points; with Xgrid = 4, grid
            // point (1, 2) gives 2 * 6 + 1 = 13.
            nIndex = nDataY * (m_nXgrid + 2) + nDataX;

            // Indexes beyond the edit array are skipped, which also covers the empty default array
            // before SetMapData runs.
            if( nIndex >= m_arEdit.Length ) {
                return;
            }
            SetCellValue(nCol, nRow, m_TpInfo.m_Map.Hex2PhyStr(m_arEdit[nIndex]));

            int nData    = m_TpInfo.m_Map.Hex2Int(m_arEdit[nIndex]);
            // The cell's own breakpoints pick the band: with Y at or above the Y change point and
            // X at or above the X change point band 4 is used, high Y with low X uses band 3, low
            // Y with high X uses band 2, and low on both axes uses band 1.
            int nXData   = m_TpInfo.m_X.Hex2Int( GetXGridData( nCol )); 
            int nYData   = m_TpInfo.m_Y.Hex2Int( GetYGridData( nRow )); 

            int nMapWngLo = 0, nMapWngUp = 0;

            //判定したい値が高度目標値Hi以上
            if (nYData >= m_nWngChgY) {

                //方向目標値もHi以上
                if (nXData >= m_nWngChgX) {
                    nMapWngLo = m_nMapLoWng4;
                    nMapWngUp = m_nMapUpWng4;
                } else {		//方向目標値がLo扱い
                    nMapWngLo = m_nMapLoWng3;
                    nMapWngUp = m_nMapUpWng3;
                }

                //高度目標値がLo
            } else {
                //方向目標値がHi
                if (nXData >= m_nWngChgX) {
                    nMapWngLo = m_nMapLoWng2;
                    nMapWngUp = m_nMapUpWng2;
                } else {		//方向目標値がLo
                    nMapWngLo = m_nMapLoWng1;
                    nMapWngUp = m_nMapUpWng1;
                }
            }

            //Warning色にしたい
            if ((nData < nMapWngLo) ||
                (nData > nMapWngUp)) {
                if(( m_arEdit[nIndex] != m_arBase[nIndex] ) &&
                    ( m_IsHeaderDiff ) &&
                    ( !m_bForCompare )) {
                        SetCellBackColor(nCol , nRow , m_clEffect);
                }

                SetCellBackColor(nCol, nRow, m_clWarning);
                return;
            }

            //基本色と同じかそうじゃないか？
            if (m_arEdit[nIndex] == m_arBase[nIndex] ||
              ((m_IsHeaderDiff) && (m_bForCompare))) {
                SetCellBackColor(nCol, nRow, m_clMapBase);

            } else {
                SetCellBackColor(nCol, nRow, m_clEffect);
            }
        }

        protected int m_nOrderId;							//現在編集中のモードID

        /// <summary>
        /// Axis values at which the warning band switches from the low set to the high set.
        /// </summary>
        protected int m_nWngChgX, m_nWngChgY;
        protected int m_nMapUpWng1 , m_nMapLoWng1 ;
        protected int m_nMapUpWng2,  m_nMapLoWng2 ;
        protected int m_nMapUpWng3,  m_nMapLoWng3 ;
        protected int m_nMapUpWng4,  m_nMapLoWng4 ;

        /// <summary>
        /// Empty until SetMapData stores the caller's arrays; cells are indexed row by row as
        /// computed in SetMapGridData.
        /// </summary>
        protected Byte[] m_arEdit=new Byte[0];
        protected Byte[] m_arBase=new Byte[0];
        /// <summary>
        /// Only ever cleared by Init, so a hidden final column stays hidden on later Init calls.
        /// </summary>
        protected bool isFinalColVisible = true;
        protected bool m_bXYDataFix = false;

        /// <summary>
        /// Set by Init; every setter dereferences it, so it must not be null when they run.
        /// </summary>
        protected TorsaRo.CommonTemplate1Info m_TpInfo;

        /// <summary>
        /// Marker added by GetNewString to the Y cell named by FromInfo.
        /// </summary>
        public const string FORM_STR = "～";		//Ver13		高度2次元補間
    }
}
