/*
 * Displays a map as a 3D surface in a chart control that can be rotated, zoomed and panned. The
 * caller sets the write-only properties and copies map bytes in with SetMapData before the form is
 * shown, because Form_3Dgrh_Load reads them once to build the axes and irregular grid. Load takes
 * the template path when Order_ID has been set and the common-value path otherwise. Mouse and key
 * handlers share m_msState and the last mouse position to choose rotation, panning or zooming. The
 * zoom and rotation methods work from the base size and angles recorded at initialization.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorsaRo
{
    /// <summary>
    /// 3Dグラフ フォーム
    /// </summary>
    public partial class Form_3Dgrh : Form
    {
        #region プロパティ
        /// <summary>
        /// 編集データ プロパティ
        /// </summary>
        public FST_Data Edit_Data
        {
            // Write-only; Form_3Dgrh_Load closes the form if this has been set to null.
            set { m_editData = value; }
        }
        /// <summary>
        /// MAP上限値 プロパティ
        /// </summary>
        public sbyte Map_Upper_Limit
        {
            set { m_nMapUpLimit = value; }
        }
        /// <summary>
        /// MAP下限値 プロパティ
        /// </summary>
        public sbyte Map_Lower_Limit
        {
            set { m_nMapLoLimit = value; }
        }
        /// <summary>
        /// X軸タイトル プロパティ
        /// </summary>
        public string X_Axis_Title
        {
            set { m_strXTitle = value; }
        }
        /// <summary>
        /// Y軸タイトル プロパティ
        /// </summary>
        public string Y_Axis_Title
        {
            set { m_strYTitle = value; }
        }
        /// <summary>
        /// Z軸タイトル プロパティ
        /// </summary>
        public string Z_Axis_Title
        {
            set { m_strZTitle = value; }
        }
        /// <summary>
        /// 3Dグラフ題名 プロパティ
        /// </summary>
        public string Graph3DTitle
        {
            // The only property with a getter; both initializers copy it into the label above the
            // chart.
            get { return m_Graph3DTitle; }
            set { m_Graph3DTitle = value; }
        }
        /// <summary>
        /// 通常テンプレート番号 プロパティ
        /// メンバ変数　m_bComTmp:true に設定する
        /// </summary>
        public int Order_ID
        {
            // Setting this is what switches Form_3Dgrh_Load to Graph3DInitForComTmp; the value
            // indexes m_ComTp1 on both the info and user sides, so it must be a valid index into
            // both.
            set
            {
                m_nOrderId = value;
                m_bComTmp = true;
            }
        }
        #endregion

        #region 内部変数
        /// <summary>
        /// With MIN_ZOOM this bounds the plot-area scale factor to 0.1 to 4.0 times the size
        /// recorded at initialization.
        /// </summary>
        private const float MAX_ZOOM = (float)(4.0 * 1.0);    // 最大ズーム率(1.0表示)
        private const float MIN_ZOOM = (float)(0.1 * 1.0);    // 最小ズーム率(1.0表示)
        /// <summary>
        /// Step added to or taken from m_fZoom on each mouse-move event while zooming; half of it
        /// is used as a tolerance in the zoom guards so float rounding does not stop the last step
        /// short of a limit.
        /// </summary>
        private const float PRECISION = (float)(0.05 * 1.0);  // 精度
        /// <summary>
        /// The chart control is made this many times the panel size so that a zoomed or moved plot
        /// area still lies inside the control.
        /// </summary>
        private const float MAX_SIZE_MUL = (float)(8.0 * 1.0);// 3Dグラフ最大サイズ 表示最大サイズ(1.0表示)
        /// <summary>
        /// Current scale factor relative to m_szChartSizeBase, changed only in steps of PRECISION.
        /// </summary>
        private float m_fZoom = (float)1.0;
        private int m_nXAngle;
        private int m_nZAngle;
        /// <summary>
        /// Both bases are recorded at the end of initialization; Graph3DZoom scales
        /// m_szChartSizeBase by m_fZoom.
        /// </summary>
        private Size m_szChartSizeBase;     // チャートが小さい場合のベース値
        private Point m_ptChartLocaBase;    // チャートが小さい場合のベース値
        private int m_nXAngleBase;          // チャートの回転角X軸ベース
        private int m_nZAngleBase;          // チャートの回転角Z軸ベース
        /// <summary>
        /// Set on mouse press from the modifier keys, changed by key events only while it is not
        /// StateNone, and reset to StateNone on release.
        /// </summary>
        private MoveState m_msState;        // 移動状態
        private Point m_ptMousePos;         // マウスの位置
        private sbyte m_nMapUpLimit;        // MAP上限値
        private sbyte m_nMapLoLimit;        // MAP下限値
        private FST_Data m_editData = new FST_Data();
        /// <summary>
        /// Fixed 255-byte buffer filled by SetMapData and read in row-major order by the
        /// initializers; the grid of (X count + 2) × (Y count + 2) cells must fit in it or indexing
        /// throws IndexOutOfRangeException.
        /// </summary>
        private byte[] m_arMapData = new byte[255];
        /// <summary>
        /// Becomes true only through the Order_ID setter.
        /// </summary>
        private bool m_bComTmp = false;
        private int m_nOrderId = 0;
        private string m_strXTitle = "X";
        private string m_strYTitle = "Y";
        private string m_strZTitle = "Z";
        private string m_Graph3DTitle = "";
        #endregion

        #region メソッド
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Form_3Dgrh()
        {
            InitializeComponent();
        }
        /// <summary>
        /// フォームロード
        /// </summary>
        /// <param name="sender">センダー</param>
        /// <param name="e">イベント</param>
        private void Form_3Dgrh_Load(object sender, EventArgs e)
        {
            // 編集データがNULLの場合、本フォームを終了する
            if (m_editData == null)
            {
                // Returning right after Close keeps the initializers from dereferencing the null
                // data.
                this.Close();
                return;
            }
            // タイトルにバージョン情報追加
            this.Text = Application.ProductName + CommonFunc.GetVerInfo();

            // Order_ID must have been set before the form loads for the template path to be
            // chosen.
            if (m_bComTmp)
            {
                // 呼び出し元：通常テンプレートテーブルより呼出
                Graph3DInitForComTmp();
            }
            else
            {
                // 呼び出し元：通常以外から呼出
                Graph3DInit();
            }
        }
        #region マウスイベント
        /// <summary>
        /// マウス押下
        /// </summary>
        /// <param name="sender">センダー</param>
        /// <param name="e">イベント</param>
        private void grh3D_MouseDown(object sender, MouseEventArgs e)
        {
            // Storing the press position makes the first MouseMove delta relative to where the
            // button went down.
            m_ptMousePos.X = e.X;
            m_ptMousePos.Y = e.Y;
            // キーボード入力値確認
            // ※マウスイベント中のキーボード入力チェック & KeyPreviewが効かないので自力でチェック
            bool bShiftKey = ((Control.ModifierKeys & Keys.Shift) == Keys.Shift);
            // Shift alone pans and Alt alone zooms; no modifier, or Shift and Alt together, fall
            // through to rotation.
            bool bAltKey = ((Control.ModifierKeys & Keys.Alt) == Keys.Alt);
            if ((bShiftKey == true) && (bAltKey == false))
            {
                m_msState = MoveState.StateMove;
            }
            else if ((bShiftKey == false) && (bAltKey == true))
            {
                m_msState = MoveState.StateSize;
            }
            else
            {
                m_msState = MoveState.StateAngle;
            }
        }
        /// <summary>
        /// マウスリリース
        /// </summary>
        /// <param name="sender">センダー</param>
        /// <param name="e">イベント</param>
        private void grh3D_MouseUp(object sender, MouseEventArgs e)
        {
            // With StateNone, MouseMove only tracks the position and the key handlers leave the
            // state alone.
            m_msState = MoveState.StateNone;
        }
        /// <summary>
        /// マウス移動値
        /// </summary>
        /// <param name="sender">センダー</param>
        /// <param name="e">イベント</param>
        private void grh3D_MouseMove(object sender, MouseEventArgs e)
        {
            // Deltas are previous position minus current, so moving the mouse up or left gives
            // positive values; for example, a move from (100,50) to (104,47) gives nXWid = -4 and
            // nYWid = 3.
            int nXWid = m_ptMousePos.X - e.X;
            int nYWid = m_ptMousePos.Y - e.Y;
            switch (m_msState)
            {
                case MoveState.StateAngle:    // 角度移動
                    // The vertical delta drives RotationX and the horizontal delta drives
                    // RotationZ; with the example above, RotationX grows by 3 and RotationZ
                    // shrinks by 4.
                    Graph3DAngle(nYWid, nXWid);
                    break;
                case MoveState.StateSize:     // 拡大・縮小
                    // Upward movement (positive nYWid) calls Graph3DZoomIn; any other move,
                    // including one with no vertical change, calls Graph3DZoomOut. Each event
                    // changes the scale by one PRECISION step regardless of distance.
                    if (nYWid > 0)
                    {
                        Graph3DZoomIn();
                    }
                    else
                    {
                        Graph3DZoomOut();
                    }
                    break;
                case MoveState.StateMove:     // 移動
                    // Negating the deltas makes the plot follow the mouse: a 4-pixel move to the
                    // right gives x = +4.
                    Graph3DMove(nXWid * (-1), nYWid * (-1));
                    break;
                case MoveState.StateNone:
                default:
                    break;
            }
            // 現在の座標を最終移動位置としてセット
            m_ptMousePos.X = e.X;
            // Updating the stored position after every event makes each delta incremental rather
            // than cumulative from the press.
            m_ptMousePos.Y = e.Y;
        }
        #endregion
        #region キーボードイベント
        /// <summary>
        /// キー押下
        /// </summary>
        /// <param name="sender">センダー</param>
        /// <param name="e">イベント</param>
        private void grh3D_KeyDown(object sender, KeyEventArgs e)
        {
            // マウス押下かつキー押下の状態で、それまでの状態にキー押下状態をプラス
            if (m_msState != MoveState.StateNone)
            {
                // Same mapping as grh3D_MouseDown, but using the event's modifier flags; it
                // applies only while a drag is in progress.
                if ((e.Shift == true) && (e.Alt == false))
                {
                    m_msState = MoveState.StateMove;
                }
                else if ((e.Shift == false) && (e.Alt == true))
                {
                    m_msState = MoveState.StateSize;
                }
                else
                {
                    m_msState = MoveState.StateAngle;
                }
            }
        }
        /// <summary>
        /// キーリリース
        /// </summary>
        /// <param name="sender">センダー</param>
        /// <param name="e">イベント</param>
        private void grh3D_KeyUp(object sender, KeyEventArgs e)
        {
            // マウス押下かつキーリリースの状態で、それまでの状態からキー押下状態をマイナス
            if (m_msState != MoveState.StateNone)
            {
                // The state is recomputed from the modifier flags reported with this event, using
                // the same mapping as on key press.
                if ((e.Shift == true) && (e.Alt == false))
                {
                    m_msState = MoveState.StateMove;
                }
                else if ((e.Shift == false) && (e.Alt == true))
                {
                    m_msState = MoveState.StateSize;
                }
                else
                {
                    m_msState = MoveState.StateAngle;
                }
            }
        }
        #endregion
        #region 3Dグラフ
        /// <summary>
        /// 3Dグラフ初期化
        /// </summary>
        private void Graph3DInit()
        {
            // Axis limits and grid counts come from the info side, grid positions from the user
            // side.
            CommonInfo comdInfo = m_editData.m_Info.m_Com;      // 通常値情報
            CommonData comd = m_editData.m_User.m_Com;          // 通常値データ
            grh3D.BeginInit();
            // 軸の範囲を設定 - 先に地軸の下限値をセットしない場合は軸の範囲の指定順に意味がある。
            // 設定順１.事後引数.XY軸のMin情報を設定する
            // 設定順２.それ以外の設定を行う
            grh3D.ChartArea.AxisX.Min = LsbControl.Hex2Phy_Ne(comdInfo.m_nNeLowerLimit);
            grh3D.ChartArea.AxisY.Min = LsbControl.Hex2Phy_Th(comdInfo.m_nThLowerLimit);
            grh3D.EndInit();

            // 描画停止
            grh3D.BeginUpdate();

            // 軸のタイトルを設定
            grh3D.ChartArea.AxisX.Title = m_strXTitle;
            // 軸の原点が最上限値 Neのグリッドの上限値
            grh3D.ChartArea.AxisX.Max = LsbControl.Hex2Phy_Ne(comdInfo.m_nNeUpperLimit);
            // Fixed tick spacing in physical units, unlike the template path, which derives
            // spacing from the axis range.
            grh3D.ChartArea.AxisX.UnitMinor = 2000;    // 軸のマイナル目盛の間隔を設定
            grh3D.ChartArea.AxisX.UnitMajor = 5000;    // 軸のメジャー目盛間隔を設定
            grh3D.ChartArea.AxisX.AnnoPosition = C1.Win.C1Chart3D.AnnoPositionEnum.Maximum;

            grh3D.ChartArea.AxisY.Title = m_strYTitle;
            // 軸の原点が最上限値 Thのグリッドの上限値
            grh3D.ChartArea.AxisY.Max = LsbControl.Hex2Phy_Th(comdInfo.m_nThUpperLimit);
            grh3D.ChartArea.AxisY.UnitMinor = 10;     // 軸のマイナル目盛の間隔を設定
            grh3D.ChartArea.AxisY.UnitMajor = 20;     // 軸のメジャー目盛間隔を設定
            grh3D.ChartArea.AxisY.AnnoPosition = C1.Win.C1Chart3D.AnnoPositionEnum.Maximum;
            
            grh3D.ChartArea.AxisZ.Title = m_strZTitle;
            // The Z range comes from Map_Lower_Limit and Map_Upper_Limit, not from the edit data;
            // both are 0 if never set.
            grh3D.ChartArea.AxisZ.Min = LsbControl.Hex2Phy_Map(m_nMapLoLimit);
            grh3D.ChartArea.AxisZ.Max = LsbControl.Hex2Phy_Map(m_nMapUpLimit);
            grh3D.ChartArea.AxisZ.UnitMinor = 5;       // 軸のマイナル目盛の間隔を設定
            grh3D.ChartArea.AxisZ.UnitMajor = 10;      // 軸のメジャー目盛間隔を設定
            grh3D.ChartArea.AxisZ.AnnoPosition = C1.Win.C1Chart3D.AnnoPositionEnum.Maximum;
            // X軸グリッド幅
            // 軸の原点を指定  LsbControl.Hex2Phy_Ne(comdInfo.m_nNeLowerLimit)でもこの先頭値は取得できる
            ((C1.Win.C1Chart3D.Chart3DDataSetGrid)grh3D.ChartGroups[0].ChartData.SetIrGrid).ColumnOrigin
                = LsbControl.Hex2Phy_Ne(comdInfo.m_nNeLowerLimit);
            // グリッド数指定（値数に上限,下限を追加）
            ((C1.Win.C1Chart3D.Chart3DDataSetGrid)grh3D.ChartGroups[0].ChartData.SetIrGrid).ColumnCount
                = comdInfo.m_nNeNum + 2;
            // グリッド幅の指定
            // 先頭
            grh3D.ChartGroups[0].ChartData.SetIrGrid.ColumnDeltaArray[0] = 0;
            // The grid has NeNum + 2 columns: the lower limit, each Ne grid point, and the upper
            // limit. Each delta is the raw difference from the previous point, cast to byte and
            // then converted; for example, lower 10, points 20 and 35, and upper 50 give raw
            // deltas 0, 10, 15, 15.
            grh3D.ChartGroups[0].ChartData.SetIrGrid.ColumnDeltaArray[1]
                = LsbControl.Hex2Phy_Ne((byte)(comd.m_arNeGridData[0] - comdInfo.m_nNeLowerLimit));
            // Fills delta indexes 2 to NeNum; NeNum must be at least 1 because the tail step reads
            // m_arNeGridData[NeNum - 1].
            for (int i = 0; i < comdInfo.m_nNeNum - 1; i++)
            {
                grh3D.ChartGroups[0].ChartData.SetIrGrid.ColumnDeltaArray[i + 2]
                    = LsbControl.Hex2Phy_Ne((byte)(comd.m_arNeGridData[i + 1] - comd.m_arNeGridData[i]));
            }
            // 末尾
            grh3D.ChartGroups[0].ChartData.SetIrGrid.ColumnDeltaArray[comdInfo.m_nNeNum + 1]
                = LsbControl.Hex2Phy_Ne((byte)(comdInfo.m_nNeUpperLimit - comd.m_arNeGridData[comdInfo.m_nNeNum - 1]));

            // Y軸グリッド幅
            // 軸の原点を指定  LsbControl.Hex2Phy_Th(comdInfo.m_nThLowerLimit)でもこの先頭値は取得できる
            ((C1.Win.C1Chart3D.Chart3DDataSetGrid)grh3D.ChartGroups[0].ChartData.SetIrGrid).RowOrigin
                = LsbControl.Hex2Phy_Th(comdInfo.m_nThLowerLimit);
            // グリッド数指定（値数に上限,下限を追加）
            ((C1.Win.C1Chart3D.Chart3DDataSetGrid)grh3D.ChartGroups[0].ChartData.SetIrGrid).RowCount
                = comdInfo.m_nThNum + 2;
            // グリッド幅の指定
            // 先頭
            grh3D.ChartGroups[0].ChartData.SetIrGrid.RowDeltaArray[0] = 0;
            grh3D.ChartGroups[0].ChartData.SetIrGrid.RowDeltaArray[1]
                = LsbControl.Hex2Phy_Th((byte)(comd.m_arThGridData[0] - comdInfo.m_nThLowerLimit));
            for (int i = 0; i < comdInfo.m_nThNum - 1; i++)
            {
                grh3D.ChartGroups[0].ChartData.SetIrGrid.RowDeltaArray[i + 2]
                    = LsbControl.Hex2Phy_Th((byte)(comd.m_arThGridData[i + 1] - comd.m_arThGridData[i]));
            }
            // 末尾
            grh3D.ChartGroups[0].ChartData.SetIrGrid.RowDeltaArray[comdInfo.m_nThNum + 1]
                = LsbControl.Hex2Phy_Th((byte)(comdInfo.m_nThUpperLimit - comd.m_arThGridData[comdInfo.m_nThNum - 1]));

            // 描画データ
            for (int i = 0; i < grh3D.ChartGroups[0].ChartData.SetIrGrid.ColumnDeltaArray.Length; i++)
            {
                // Column i is the X (Ne) position and row j the Y (Th) position. The buffer holds
                // rows of NeNum + 2 bytes, so with NeNum = 3, cell (2, 1) reads index 1 × 5 + 2 =
                // 7. The sbyte cast turns bytes of 128 and above back into negative values before
                // Hex2Phy_Map.
                for (int j = 0; j < grh3D.ChartGroups[0].ChartData.SetIrGrid.RowDeltaArray.Length; j++)
                {
                    ((C1.Win.C1Chart3D.Chart3DDataSetGrid)grh3D.ChartGroups[0].ChartData.SetIrGrid)[i, j]
				        = LsbControl.Hex2Phy_Map((sbyte)m_arMapData[j * (comdInfo.m_nNeNum + 2) + i]);
                }
            }

            // 現在のグラフサイズと同じ大きさのグラフを生成 ※最大限大きいグラフを想定
            Size szPanel = grh3D.Parent.Size;
            // The control is made MAX_SIZE_MUL times the panel and shifted left and up by half the
            // excess, so its center stays on the panel's center; a 786 × 546 panel gives a 6288 ×
            // 4368 control at (-2751, -1911).
            Size szChart = new Size((int)(MAX_SIZE_MUL * szPanel.Width), (int)(MAX_SIZE_MUL * szPanel.Height));
            // 描画領域を作る ※膨張分は端（上,下）対象に作成
            int nSzFx = (szChart.Width - szPanel.Width) / 2;
            int nSzFy = (szChart.Height - szPanel.Height) / 2;
            grh3D.Location = new Point(0 - nSzFx, 0 - nSzFy);
            grh3D.Size = szChart;
            // 膨張後最大化したCeneterの位置を設定
            grh3D.ChartArea.Location = new Point(nSzFx, nSzFy);
            // Placing the plot area at the excess offset with the panel's size puts it exactly
            // over the visible panel, which is the 1.0 zoom that m_szChartSizeBase records.
            grh3D.ChartArea.Size = szPanel;
            // ベース
            m_szChartSizeBase = szPanel;
            m_ptChartLocaBase = grh3D.ChartArea.Location;
            // The current rotations become both the working angles and the base; Graph3DAngle adds
            // mouse deltas to the working values.
            m_nXAngleBase = m_nXAngle = grh3D.ChartArea.View.RotationX;
            m_nZAngleBase = m_nZAngle = grh3D.ChartArea.View.RotationZ;

            // フォーム上部のタイトル表示用
            lbl3Dgrh.Text = Graph3DTitle;

            // 描画開始
            grh3D.EndUpdate();
        }
        /// <summary>
        /// 3Dグラフ初期化 通常テンプレート用
        /// </summary>
        private void Graph3DInitForComTmp()
        {
            if (!m_bComTmp)
            {
                // 通常テンプレートテーブルより呼び出されていない場合は、処理無し
                return;
            }

            // 通常テンプレート（m_nOrderId番目の定義）情報
            CommonTemplate1Info ct = m_editData.m_Info.m_ComTp1[m_nOrderId];
            // Grid positions come from this template entry's user data, while limits and the
            // per-axis conversion come from its info entry.
            CommonTemplate1Data ctd = m_editData.m_User.m_ComTp1[m_nOrderId];
            ConversionGridData ctdX = ct.m_X;
            ConversionGridData ctdY = ct.m_Y;
            ConversionMapData ctdMap = ct.m_Map;
            byte[] xArData = ctd.m_arXGridData;
            byte[] yArData = ctd.m_arYGridData;
            // All limits are in physical units, so the grid deltas below are differences of
            // converted values, not converted byte differences as in Graph3DInit.
            double xLoLimit = ctdX.GetLoLimitPhy();
            double xUpLimit = ctdX.GetUpLimitPhy();
            double yLoLimit = ctdY.GetLoLimitPhy();
            double yUpLimit = ctdY.GetUpLimitPhy();
            double mapLoLimit = ctdMap.GetLoLimitPhy();
            double mapUpLimit = ctdMap.GetUpLimitPhy();

            // Unlike Graph3DInit, drawing is suspended only after the axis settings, just before
            // the grid is built.
            grh3D.BeginInit();
            // 軸の範囲を設定 - 先に地軸の下限値をセットしない場合は軸の範囲の指定順に意味がある。
            // 設定順１.事後引数.XY軸のMin情報を設定する
            // 設定順２.それ以外の設定を行う
            grh3D.ChartArea.AxisX.Min = xLoLimit;
            grh3D.ChartArea.AxisY.Min = yLoLimit;
            grh3D.EndInit();

            // 軸のタイトルを設定
            grh3D.ChartArea.AxisX.Title = m_strXTitle;
            // 軸の原点が最上限値 Xのグリッドの上限値
            grh3D.ChartArea.AxisX.Max = xUpLimit;
            // Tick spacing is a tenth and a fifth of the range; for example, limits 0 to 6000 give
            // minor 600 and major 1200.
            grh3D.ChartArea.AxisX.UnitMinor = (xUpLimit - xLoLimit) * 0.1;    // 軸のマイナル目盛の間隔を設定
            grh3D.ChartArea.AxisX.UnitMajor = (xUpLimit - xLoLimit) * 0.2;    // 軸のメジャー目盛間隔を設定
            grh3D.ChartArea.AxisX.AnnoPosition = C1.Win.C1Chart3D.AnnoPositionEnum.Maximum;

            grh3D.ChartArea.AxisY.Title = m_strYTitle;
            // 軸の原点が最上限値 Yのグリッドの上限値
            grh3D.ChartArea.AxisY.Max = yUpLimit;
            grh3D.ChartArea.AxisY.UnitMinor = (yUpLimit - yLoLimit) * 0.1;     // 軸のマイナル目盛の間隔を設定
            grh3D.ChartArea.AxisY.UnitMajor = (yUpLimit - yLoLimit) * 0.2;     // 軸のメジャー目盛間隔を設定
            grh3D.ChartArea.AxisY.AnnoPosition = C1.Win.C1Chart3D.AnnoPositionEnum.Maximum;

            grh3D.ChartArea.AxisZ.Title = m_strZTitle;
            grh3D.ChartArea.AxisZ.Min = mapLoLimit;
            grh3D.ChartArea.AxisZ.Max = mapUpLimit;
            grh3D.ChartArea.AxisZ.UnitMinor = (mapUpLimit - mapLoLimit) * 0.1;       // 軸のマイナル目盛の間隔を設定
            grh3D.ChartArea.AxisZ.UnitMajor = (mapUpLimit - mapLoLimit) * 0.2;      // 軸のメジャー目盛間隔を設定
            grh3D.ChartArea.AxisZ.AnnoPosition = C1.Win.C1Chart3D.AnnoPositionEnum.Maximum;

            // 描画停止
            grh3D.BeginUpdate();

            // X軸グリッド幅
            // 軸の原点を指定
            ((C1.Win.C1Chart3D.Chart3DDataSetGrid)grh3D.ChartGroups[0].ChartData.SetIrGrid).ColumnOrigin = xLoLimit;
            // グリッド数指定（値数に上限,下限を追加）
            ((C1.Win.C1Chart3D.Chart3DDataSetGrid)grh3D.ChartGroups[0].ChartData.SetIrGrid).ColumnCount
                = ctdX.m_nNum + 2;
            // グリッド幅の指定
            // 先頭
            grh3D.ChartGroups[0].ChartData.SetIrGrid.ColumnDeltaArray[0] = 0;
            // Same layout as Graph3DInit: index 0 is 0, index 1 the distance from the lower limit
            // to the first point, then distances between consecutive points, and the last index
            // the distance from the last point to the upper limit.
            grh3D.ChartGroups[0].ChartData.SetIrGrid.ColumnDeltaArray[1]
                = (ctdX.Hex2Phy(xArData[0]) - xLoLimit);
            // m_nNum must be at least 1, since the tail step reads index m_nNum - 1.
            for (int i = 0; i < ctdX.m_nNum - 1; i++)
            {
                grh3D.ChartGroups[0].ChartData.SetIrGrid.ColumnDeltaArray[i + 2]
                    = (ctdX.Hex2Phy(xArData[i + 1]) - ctdX.Hex2Phy(xArData[i]));
            }
            // 末尾
            grh3D.ChartGroups[0].ChartData.SetIrGrid.ColumnDeltaArray[ctdX.m_nNum + 1]
                = (xUpLimit - ctdX.Hex2Phy(xArData[ctdX.m_nNum - 1]));

            // Y軸グリッド幅
            // 軸の原点を指定
            ((C1.Win.C1Chart3D.Chart3DDataSetGrid)grh3D.ChartGroups[0].ChartData.SetIrGrid).RowOrigin = yLoLimit;
            // グリッド数指定（値数に上限,下限を追加）
            ((C1.Win.C1Chart3D.Chart3DDataSetGrid)grh3D.ChartGroups[0].ChartData.SetIrGrid).RowCount
                = ctdY.m_nNum + 2;
            // グリッド幅の指定
            // 先頭
            grh3D.ChartGroups[0].ChartData.SetIrGrid.RowDeltaArray[0] = 0;
            grh3D.ChartGroups[0].ChartData.SetIrGrid.RowDeltaArray[1]
                = (ctdY.Hex2Phy(yArData[0]) - yLoLimit);
            for (int i = 0; i < ctdY.m_nNum - 1; i++)
            {
                grh3D.ChartGroups[0].ChartData.SetIrGrid.RowDeltaArray[i + 2]
                    = (ctdY.Hex2Phy(yArData[i + 1]) - ctdY.Hex2Phy(yArData[i]));
            }
            // 末尾
            grh3D.ChartGroups[0].ChartData.SetIrGrid.RowDeltaArray[ctdY.m_nNum + 1]
                = (yUpLimit - ctdY.Hex2Phy(yArData[ctdY.m_nNum - 1]));

            // 描画データ
            for (int i = 0; i < grh3D.ChartGroups[0].ChartData.SetIrGrid.ColumnDeltaArray.Length; i++)
            {
                // Same row-major layout with rows of X count + 2 bytes; the byte is passed to the
                // map conversion unsigned, with no sbyte cast.
                for (int j = 0; j < grh3D.ChartGroups[0].ChartData.SetIrGrid.RowDeltaArray.Length; j++)
                {
                    ((C1.Win.C1Chart3D.Chart3DDataSetGrid)grh3D.ChartGroups[0].ChartData.SetIrGrid)[i, j]
                        = ctdMap.Hex2Phy(m_arMapData[j * (ctdX.m_nNum + 2) + i]);
                }
            }

            // 現在のグラフサイズと同じ大きさのグラフを生成 ※最大限大きいグラフを想定
            Size szPanel = grh3D.Parent.Size;
            // Same enlargement and centering as Graph3DInit, recording the bases used by zoom and
            // rotation.
            Size szChart = new Size((int)(MAX_SIZE_MUL * szPanel.Width), (int)(MAX_SIZE_MUL * szPanel.Height));
            // 描画領域を作る ※膨張分は端（上,下）対象に作成
            int nSzFx = (szChart.Width - szPanel.Width) / 2;
            int nSzFy = (szChart.Height - szPanel.Height) / 2;
            grh3D.Location = new Point(0 - nSzFx, 0 - nSzFy);
            grh3D.Size = szChart;
            // 膨張後最大化したCeneterの位置を設定
            grh3D.ChartArea.Location = new Point(nSzFx, nSzFy);
            grh3D.ChartArea.Size = szPanel;
            // ベース
            m_szChartSizeBase = szPanel;
            m_ptChartLocaBase = grh3D.ChartArea.Location;
            m_nXAngleBase = m_nXAngle = grh3D.ChartArea.View.RotationX;
            m_nZAngleBase = m_nZAngle = grh3D.ChartArea.View.RotationZ;

            // フォーム上部のタイトル表示用
            lbl3Dgrh.Text = Graph3DTitle;

            // 描画開始
            grh3D.EndUpdate();
        }
        /// <summary>
        /// 3Dグラフ縮小
        /// </summary>
        private void Graph3DZoomOut()
        {
            // Raises the scale factor, which enlarges the plot area; the half-step tolerance lets
            // repeated steps from 1.0 reach 4.0 despite float rounding and then stop.
            if (m_fZoom < (MAX_ZOOM - PRECISION / 2))
            {
                m_fZoom += PRECISION;
                Graph3DZoom(m_fZoom);
            }
        }
        /// <summary>
        /// 3Dグラフ拡大
        /// </summary>
        private void Graph3DZoomIn()
        {
            // Lowers the scale factor, which shrinks the plot area, stopping near 0.1.
            if (m_fZoom > (MIN_ZOOM + PRECISION / 2))
            {
                m_fZoom -= PRECISION;
                Graph3DZoom(m_fZoom);
            }
        }
        /// <summary>
        /// グラフの拡大・縮小
        /// </summary>
        private void Graph3DZoom(float fZoom)
        {
            // Clamps the factor passed in to the MIN_ZOOM to MAX_ZOOM range before it is used.
            if (fZoom > MAX_ZOOM)
            {
                fZoom = MAX_ZOOM;
            }
            if (fZoom < MIN_ZOOM)
            {
                fZoom = MIN_ZOOM;
            }
            Size szBase = m_szChartSizeBase;             // 基準表示サイズ
            Size szCurt = grh3D.ChartArea.Size;          // 現在表示サイズ
            // The target size is always computed from the base, not the current size, so repeated
            // steps do not compound rounding.
            Size szFuture = new Size((int)(fZoom * szBase.Width), (int)(fZoom * szBase.Height)); 
            // 描画サイズを変更 ※膨張or縮小分を対象に作成
            int nFx = (szFuture.Width - szCurt.Width) / 2;
            // Shifting the location by half the size change keeps the plot centered. With a 786 ×
            // 546 base at 1.0, a factor of 1.05 gives 825 × 573, so nFx = 19 and nFy = 13, and the
            // area moves 19 left and 13 up. An earlier pan stays in effect because the current
            // location is the starting point.
            int nFy = (szFuture.Height - szCurt.Height) / 2;
            // 再描画ポイントを設定
            Point pt = grh3D.ChartArea.Location;
            pt.X = pt.X - nFx;
            pt.Y = pt.Y - nFy;
            // 拡大
            grh3D.BeginUpdate();
            grh3D.ChartArea.Location = pt;
            grh3D.ChartArea.Size = szFuture;
            grh3D.EndUpdate();
        }
        /// <summary>
        /// グラフの移動
        /// </summary>
        private void Graph3DMove(int x, int y)
        {
            // Only the lower bound is clamped: the area cannot move above or left of the control's
            // origin, but it has no upper bound.
            Point pt = grh3D.ChartArea.Location;
            pt.X += x;
            if (pt.X < 0)
            {
                pt.X = 0;
            }
            pt.Y += y;
            if (pt.Y < 0)
            {
                pt.Y = 0;
            }
            grh3D.ChartArea.Location = pt;
        }
        /// <summary>
        /// グラフの角度
        /// </summary>
        private void Graph3DAngle(int x, int z)
        {
            // Each angle is clamped to 0 to 360 rather than wrapped, so rotation stops at either
            // end.
            this.m_nXAngle += x;
            if (this.m_nXAngle < 0)
            {
                this.m_nXAngle = 0;
            }
            if (this.m_nXAngle > 360)
            {
                this.m_nXAngle = 360;
            }
            this.m_nZAngle += z;
            if (this.m_nZAngle < 0)
            {
                this.m_nZAngle = 0;
            }
            if (this.m_nZAngle > 360)
            {
                this.m_nZAngle = 360;
            }
            // The working angles are applied together inside one update so the chart redraws once.
            grh3D.BeginUpdate();
            grh3D.ChartArea.View.RotationX = this.m_nXAngle;
            grh3D.ChartArea.View.RotationZ = this.m_nZAngle;
            grh3D.EndUpdate();
        }
        #endregion

        /// <summary>
        /// MAPデータセット
        /// </summary>
        /// <param name="arData">sbyte MAPデータ</param>
        public void SetMapData(sbyte[] arData)
        {
            // Copies into the fixed 255-byte buffer; longer input throws IndexOutOfRangeException,
            // and shorter input leaves later bytes unchanged. The cast keeps the bit pattern in
            // the default unchecked context, so -1 is stored as 255, and Graph3DInit casts it back
            // to sbyte.
            for (int i = 0; i < arData.Length; i++)
            {
                m_arMapData[i] = (byte)arData[i];
            }
        }
        /// <summary>
        /// MAPデータセット
        /// </summary>
        /// <param name="arData">byte MAPデータ</param>
        public void SetMapData(byte[] arData)
        {
            // Same copy without conversion; it must be called before the form loads, because the
            // initializers read the buffer only once.
            for (int i = 0; i < arData.Length; i++)
            {
                m_arMapData[i] = arData[i];
            }
        }
        #endregion
    }
}
