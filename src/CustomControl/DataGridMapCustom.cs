/*
 * Shows a two-dimensional signed byte map in a DataGridView, together with its X axis row and Y
 * axis column, colours each cell by comparing it with a reference map and with warning bands, and
 * limits mouse and keyboard selection and editing to cells that may be entered. Init stores axis
 * counts, limits and axis arrays from the edit data, sizes the grid, and writes the headers, the
 * axis row and column, and then the map through SetMapData. Map colouring reads the nine-entry
 * warning and limit tables, so Limit_Warning or Limit_Warning_Tmp2 has to be set before Init or
 * SetMapData for the colours to use them. Selection state lives in the m_nSel* fields and
 * m_bSelecting: SetSelectionIn writes them and the SelectionChanged handler reads them. The key
 * and mouse overrides end open edits and refuse moves onto read-only cells or the header column.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControl
{
	/// <summary>
	/// DataGridView column 0 serves as the row header column, because the built-in row headers are
	/// hidden. Most public methods therefore take an API column and add one to reach the
	/// DataGridView column. API column 0 is the Y axis column, row 0 is the X axis row, and the map
	/// starts at API column 1, row 1. The m_nSel* fields and the event handlers work in
	/// DataGridView indices.
	/// </summary>
	[ToolboxBitmap(typeof(DataGridView))]
	public class DataGridMapCustom : DataGridView
	{
		// Grid Header Index
		protected const int HEADER_IDX = -1;

		//Grid Data Index
		protected const int GRIDDATA_IDX = 0;

		// Minimum Number of Cells
		protected const int COLUMN_MIN	= 10;
		/// <summary>
		/// AdjustCellsSize divides the control as if at least COLUMN_MIN columns and ROW_MIN rows
		/// were present.
		/// </summary>
		protected const int ROW_MIN = 7;
		
		// Warnig values
		protected sbyte[] m_nMapUpWng = new sbyte[9];
		/// <summary>
		/// Each of these four tables is indexed 3 × Y band + X band. The bands (0, 1 or 2) come
		/// from comparing the cell's X and Y axis values with the change thresholds below.
		/// GetWarningSingle reads the warning pair and GetLimitSingle reads the limit pair.
		/// </summary>
		protected sbyte[] m_nMapLoWng = new sbyte[9];
		protected sbyte[] m_nMapUpLmt = new sbyte[9];
		protected sbyte[] m_nMapLoLmt = new sbyte[9];

		// Changing Conditions
		protected byte m_nXgrid;
		/// <summary>
		/// m_nXgrid and m_nYgrid count the editable axis points. Each axis adds a lower and an
		/// upper limit entry, so the map is (m_nXgrid + 2) × (m_nYgrid + 2).
		/// </summary>
		protected byte m_nYgrid;
		protected byte m_nXUpLmt;
		protected byte m_nYUpLmt;
		protected byte m_nXLoLmt;
		protected byte m_nYLoLmt;

		/// <summary>
		/// The Ne thresholds are compared with the cell's X axis value and the Th thresholds with
		/// its Y axis value. A zero threshold is skipped, except m_nWngChgNe1, which
		/// GetWarningSingle compares even when it is zero.
		/// </summary>
		protected byte m_nWngChgNe1;
		protected byte m_nWngChgNe2;
		protected byte m_nWngChgTh1;
		protected byte m_nWngChgTh2;
		protected byte m_nLimitChgNe1;
		protected byte m_nLimitChgNe2;
		protected byte m_nLimitChgTh1;
		protected byte m_nLimitChgTh2;

		//Header Indeces
		protected string m_strXgrid = "X";
		protected string m_strYgrid = "Y";
		protected string m_strXlsb = "HEX";
		protected string m_strYlsb = "HEX";
		protected string m_strMapLsb = "HEX";

		/// <summary>
		/// X and Y axis arrays from the base and user parts of the edit data. An axis cell is
		/// coloured m_clEffect where the user value differs from the base value, outside compare
		/// mode.
		/// </summary>
		protected byte[] m_arXBase = new byte[0];
		protected byte[] m_arYBase = new byte[0];
		protected byte[] m_arXData = new byte[0];
		protected byte[] m_arYData = new byte[0];
		// Map の編集値と基準値
		protected sbyte[] m_arMapEdit = new sbyte[0];
		/// <summary>
		/// Both map arrays are the references passed to SetMapData, so the clamping in
		/// SetMapGridDataWithLimitCheck writes into the caller's edit array. Each is row-major,
		/// with m_nXgrid + 2 entries per row.
		/// </summary>
		protected sbyte[] m_arMapBase = new sbyte[0];

		// Background Color
		protected Color m_clGridFix = SystemColors.Control;
		/// <summary>
		/// m_clGridFix colours the four limit cells, m_clGridBase colours axis cells equal to base,
		/// and m_clMapBase colours map cells that are inside their warning band and equal to base.
		/// m_clEffect marks cells that differ from base, and m_clWarning marks map cells outside
		/// their band.
		/// </summary>
		protected Color m_clGridBase = SystemColors.Control;
		protected Color m_clMapBase = SystemColors.Control;
		protected Color m_clEffect = SystemColors.Control;
		protected Color m_clWarning = SystemColors.Control;

		/// <summary>
		/// The inclusive rectangle of the current selection, in DataGridView indices. SelBlockCol
		/// and SelBlockCol2 subtract one from the columns to give API columns.
		/// </summary>
		protected int m_nSelCol1 = 0;
		protected int m_nSelRow1 = 0;
		protected int m_nSelCol2 = 0;
		protected int m_nSelRow2 = 0;
		/// <summary>
		/// True only while SetSelectionIn runs, so Custom_SelectionChanged ignores the selection
		/// changes that SetSelectionIn makes.
		/// </summary>
		protected bool m_bSelecting = false;

		protected bool m_bDpEnbX = false;
		protected bool m_bDpEnbY = false;
		protected bool m_bDpEnbMap = false;
		/// <summary>
		/// Set by PrepareViewForCompare. It colours every axis cell m_clGridBase, changes the map
		/// colouring, and lets OnCellMouseDown skip its read-only check.
		/// </summary>
		protected bool m_bForCompare = false;
		/// <summary>
		/// Client position of the first map cell, measured on the first left drag; (0, 0) means it
		/// has not been measured yet.
		/// </summary>
		protected Point m_ptMapCell = new Point(0, 0);
		/// <summary>
		/// Set by Init. In compare mode it gives map cells inside the warning band m_clMapBase even
		/// when they differ from base, and it keeps cells outside the band from showing m_clEffect.
		/// </summary>
		protected bool m_IsHeaderDiff = false;
		// Set while a key message that may not start a cell edit is processed.
		private bool m_bNoKeyEdit = false;

		/// <summary>
		/// API column of the current cell: -1 when the current cell is in row header column 0.
		/// </summary>
		public int ActiveCol
		{
			get { return CurrentCell.ColumnIndex - 1; }
		}

		public int ActiveRow
		{
			get { return CurrentCell.RowIndex; }
		}

		/// <summary>
		/// Hides the built-in row headers because column 0 takes their place. Turns off user
		/// adding, deleting, reordering and resizing, as well as scroll bars, and then hooks the
		/// handlers below.
		/// </summary>
		public DataGridMapCustom()
		{
			this.RowHeadersVisible = false;
			this.AllowUserToAddRows = false;
			this.AllowUserToDeleteRows = false;
			this.AllowUserToOrderColumns = false;
			this.AllowUserToResizeColumns = false;
			this.AllowUserToResizeRows = false;
			this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.ScrollBars = ScrollBars.None;
			this.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			this.RowHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			this.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

			this.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;

			// **************************************************************
			// ** Event handle will be activated in this function.
			// **************************************************************
			CellDoubleClick += new DataGridViewCellEventHandler(Custom_CellDoubleClick);
			CellMouseDown += new DataGridViewCellMouseEventHandler(Custom_CellMouseDown);
			ColumnAdded += new DataGridViewColumnEventHandler(Custom_ColumnAdded);
			EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(Custom_EditingControlShowing);
			SelectionChanged += new EventHandler(Custom_SelectionChanged);
			this.DoubleBuffered = true;
		}

		/// <summary>
		/// nCol is an API column, so the DataGridView column is nCol + 1. set_RowHeadersWidth sizes
		/// column 0 instead.
		/// </summary>
		public void set_ColWidth(int nCol, int nWidth)
		{
			this.Columns[nCol + 1].Width = nWidth;
		}

		public void set_RowHeadersWidth(int nWidth)
		{
			this.Columns[0].Width = nWidth;
		}

		public void set_RowHeight(int nRow, int nHeigt)
		{
			this.Rows[nRow].Height = nHeigt;
		}

		public void set_ColumnHeadersHeight(int nHeigt)
		{
			this.ColumnHeadersHeight = nHeigt;
		}

		public Color Grid_Fix_Color
		{
			set { m_clGridFix = value; }
		}

		public Color Grid_Base_Color
		{
			set { m_clGridBase = value; }
		}

		public Color Map_Base_Color
		{
			set { m_clMapBase = value; }
		}

		public Color Effective_Color
		{
			set { m_clEffect = value; }
		}

		public Color Warning_Color
		{
			set { m_clWarning = value; }
		}

		public string X_Grid_Label
		{
			set { m_strXgrid = value; }
		}

		public string Y_Grid_Label
		{
			set { m_strYgrid = value; }
		}

		public string X_Grid_Lsb
		{
			set { m_strXlsb = value; }
		}

		public string Y_Grid_Lsb
		{
			set { m_strYlsb = value; }
		}

		public string Map_Grid_Lsb
		{
			set { m_strMapLsb = value; }
		}

		public bool DecimalPointEnable_X
		{
			set { m_bDpEnbX = value; }
		}

		public bool DecimalPointEnable_Y
		{
			set { m_bDpEnbY = value; }
		}

		public bool DecimalPointEnable_Map
		{
			set { m_bDpEnbMap = value; }
		}

		/// <summary>
		/// For templates with a single X switch. Every table entry is first given an empty band
		/// (upper sbyte.MinValue, lower sbyte.MaxValue), so a map cell judged against such a
		/// warning entry shows m_clWarning whatever its value. Only warning entries 0 and 1 and
		/// limit entry 0 get template values. The other threshold fields keep their earlier values;
		/// these are zero on a new control, so only those entries are then reached.
		/// </summary>
		public TorsaRo.Template1Info Limit_Warning
		{
			set
			{
				for (int i = 0; i < m_nMapUpLmt.Length; i++)
				{
					m_nMapUpLmt[i] = sbyte.MinValue;
					m_nMapLoLmt[i] = sbyte.MaxValue;
				}
				for (int i = 0; i < m_nMapLoWng.Length; i++)
				{
					m_nMapUpWng[i] = sbyte.MinValue;
					m_nMapLoWng[i] = sbyte.MaxValue;
				}
				m_nMapUpLmt[0] = value.m_nUpperLimit;
				m_nMapUpWng[0] = value.m_nUpperWarning1;
				m_nMapUpWng[1] = value.m_nUpperWarning2;
				m_nMapLoLmt[0] = value.m_nLowerLimit;
				m_nMapLoWng[0] = value.m_nLowerWarning1;
				m_nMapLoWng[1] = value.m_nLowerWarning2;
				m_nWngChgNe1 = value.m_nWarningChgNe;
			}
		}

		/// <summary>
		/// Copies nine entries into each table, and Array.Copy throws if a source array is shorter.
		/// Unlike Limit_Warning, it also sets all warning and limit change thresholds.
		/// </summary>
		public TorsaRo.Template2Info Limit_Warning_Tmp2
		{
			set
			{
				Array.Copy(value.m_nUpperLimit, m_nMapUpLmt, 9);
				Array.Copy(value.m_nUpperWarning, m_nMapUpWng, 9);
				Array.Copy(value.m_nLowerLimit, m_nMapLoLmt, 9);
				Array.Copy(value.m_nLowerWarning, m_nMapLoWng, 9);
				m_nWngChgNe1 = value.m_nWarningChgNe1;
				m_nWngChgTh1 = value.m_nWarningChgTh1;
				m_nWngChgNe2 = value.m_nWarningChgNe2;
				m_nWngChgTh2 = value.m_nWarningChgTh2;
				m_nLimitChgNe1 = value.m_nLimitChgNe1;
				m_nLimitChgNe2 = value.m_nLimitChgNe2;
				m_nLimitChgTh1 = value.m_nLimitChgTh1;
				m_nLimitChgTh2 = value.m_nLimitChgTh2;
			}
		}

		public void SetCellBackColor(int nCol, int nRow, Color col)
		{
			Rows[nRow].Cells[nCol + 1].Style.BackColor = col;
		}

		public void SetCellReadOnly(int nCol, int nRow, bool bReadOnly)
		{
			Rows[nRow].Cells[nCol + 1].ReadOnly = bReadOnly;
		}

		/// <summary>
		/// Returns false and changes nothing when nCol + 1 lies outside the DataGridView columns.
		/// nCol -1 reaches row header column 0.
		/// </summary>
		public bool SetColVisable(int nCol, bool bVisable)
		{
			int nColIdx = nCol + 1;
			if ((nColIdx >= Columns.Count) || (nColIdx < 0))
			{
				return false;
			}
			Columns[nColIdx].Visible = bVisable;
			return true;
		}

		/// <summary>
		/// Return the visible state of the last column.
		/// </summary>
		public bool GetMaxColVisable()
		{
			return Columns[Columns.Count - 1].Visible;
		}

		// RowHeader は　UnSelectable になるように
		public void SetRowHeader(int nRow, string strVal)
		{
			// Writes DataGridView column 0 directly with no +1 shift, so nRow 0 is the header of
			// the X axis row.
			DataGridViewCell cell = Rows[nRow].Cells[0];
			cell.ReadOnly = true;
			cell.Style.BackColor = RowHeadersDefaultCellStyle.BackColor;
			cell.Value = strVal;
		}

		public void SetColHeader(int nCol, string strVal)
		{
			// NotSortable keeps a header click from reordering the rows.
			Columns[nCol + 1].HeaderCell.Value = strVal;
			Columns[nCol + 1].SortMode = DataGridViewColumnSortMode.NotSortable;
		}

		public void SetTopLeftHeader(string strVal)
		{
			Columns[0].HeaderCell.Value = strVal;
			Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
		}

		public void SetCellValue(int nCol, int nRow, string strVal)
		{
			// Mono raises CellValueChanged for an equal value too (.NET does not), and the owners'
			// handlers set the cell again from it, so an equal value is left in place.
			if (!Equals(Rows[nRow].Cells[nCol + 1].Value, strVal))
				Rows[nRow].Cells[nCol + 1].Value = strVal;
		}

		public void SetCellValue(int nCol, int nRow, int nVal)
		{
			SetCellValue(nCol, nRow, nVal.ToString());
		}

		public void SetCellValue(int nCol, int nRow, double nVal)
		{
			SetCellValue(nCol, nRow, nVal.ToString());
		}

		/// <summary>
		/// Returns an empty string for a cell with no value.
		/// </summary>
		public string GetCellValue(int nCol, int nRow)
		{
			if (Rows[nRow].Cells[nCol + 1].Value != null)
			{
				return Rows[nRow].Cells[nCol + 1].Value.ToString();
			}
			return "";
		}

		/// <summary>
		/// A negative row leaves the current cell unchanged.
		/// </summary>
		public void SetActiveCell(int nCol, int nRow)
		{
			if (nRow < 0)
			{
				return;
			}
			CurrentCell = Rows[nRow].Cells[nCol + 1];
		}

		public void SetRowHeight(int nRow, int nHeight)
		{
			// HEADER_IDX selects the column header row instead of a data row.
			if (nRow == HEADER_IDX)
			{
				ColumnHeadersHeight = nHeight;
				return;
			}
			Rows[nRow].Height = nHeight;
		}

		public void SetColWidth(int nCol, int nWidth)
		{
			Columns[nCol + 1].Width = nWidth;
		}

		/// <summary>
		/// Takes API columns and replaces the current selection. The block is stored in m_nSel* as
		/// DataGridView indices.
		/// </summary>
		public void SetSelection(int nCol1, int nRow1, int nCol2, int nRow2)
		{
			SetSelectionIn(nCol1 + 1, nRow1, nCol2 + 1, nRow2, true);
		}

		// ------------------------------------
		/// <summary>
		/// Initializing Grid
		/// </summary>
		/// <param name="editData">Template Edit Data</param>
		/// <param name="arBase">Map Data for pre synchronometic values</param>
		/// <returns>true:Success false:Failed</returns>
		public bool Init(TorsaRo.FST_Data editData, sbyte[] arEdit, sbyte[] arBase, bool isHeaderDiff)
		{
			// Example: with m_nXgrid 8 and m_nYgrid 6, ColumnCount becomes 11 API columns (12 in
			// the DataGridView) and RowCount becomes 9. Row 0 holds the X lower limit at API
			// column 1, X data in columns 2 to 9, and the upper limit in column 10. Column 0 holds
			// the Y lower limit at row 1, Y data in rows 2 to 7, and the upper limit in row 8. The
			// 10 × 8 map fills columns 1 to 10 and rows 1 to 8. The method has one return, which
			// is true.
			int nRow = 0;
			int nCol = 0;
			m_IsHeaderDiff = isHeaderDiff;

			this.m_nXgrid = editData.m_Info.m_Com.m_nNeNum;
			this.m_nYgrid = editData.m_Info.m_Com.m_nThNum;
			this.m_nXUpLmt = editData.m_Info.m_Com.m_nNeUpperLimit;
			this.m_nYUpLmt = editData.m_Info.m_Com.m_nThUpperLimit;
			this.m_nXLoLmt = editData.m_Info.m_Com.m_nNeLowerLimit;
			this.m_nYLoLmt = editData.m_Info.m_Com.m_nThLowerLimit;
			this.m_arXBase = editData.m_Base.m_Com.m_arNeGridData;
			this.m_arYBase = editData.m_Base.m_Com.m_arThGridData;
			this.m_arXData = editData.m_User.m_Com.m_arNeGridData;
			this.m_arYData = editData.m_User.m_Com.m_arThGridData;

			//************************
			//Setting Grid Information
			//************************
			this.ColumnCount = m_nXgrid + 2 + 1;
			this.RowCount = m_nYgrid + 2 + 1;

			//********************
			//Setting the X Header
			//********************
			nRow = HEADER_IDX;

			//Column 0
			this.SetColHeader(0, m_strXlsb);
			// ColumnCount here is the API count, so the limit columns are labelled too: X 1 to X
			// (m_nXgrid + 2).
			for (int i = 0; i < (this.ColumnCount - 1); i++)
			{
				nCol = i + 1;
				string str = this.m_strXgrid + " " + (i + 1).ToString();
				SetColHeader(nCol, str);
			}

			//Second Row - Cell for Lower Limit Value of X Axis
			nRow = GRIDDATA_IDX;
			nCol = 1;
			// The two X limit cells bracket the editable axis cells and are fixed-coloured and
			// read-only.
			SetCellValue(nCol, nRow, TorsaRo.LsbControl.Hex2Phy_Ne(m_nXLoLmt));
			SetCellBackColor(nCol, nRow, m_clGridFix);
			SetCellReadOnly(nCol, nRow, true);

			//Last Column - Cell for Upper Limit Value of X Axis
			nCol = ColumnCount - 1;
			SetCellValue(nCol, nRow, TorsaRo.LsbControl.Hex2Phy_Ne(m_nXUpLmt));
			SetCellBackColor(nCol, nRow, m_clGridFix);
			SetCellReadOnly(nCol, nRow, true);

			//Grid Data of X Axis
			SetXGridData();

			//********************
			//Setting the Y Header
			//********************
			nCol = HEADER_IDX;

			//Row 0
			SetRowHeader(0, m_strYlsb);
			// Rows 1 to RowCount - 1 get Y 1 to Y (m_nYgrid + 2) in column 0.
			for (int i = 0; i < (this.RowCount - 1); i++)
			{
				nRow = i + 1;
				string str = this.m_strYgrid + " " + (i + 1).ToString();
				SetRowHeader(nRow, str);
			}

			//Second Column - Cell for Lower Limit Value of Y Axis
			nRow = 1;
			nCol = 0;
			// The Y limits sit in API column 0, at row 1 and at the last row.
			SetCellValue(nCol, nRow, TorsaRo.LsbControl.Hex2Phy_Th(m_nYLoLmt));
			SetCellBackColor(nCol, nRow, m_clGridFix);
			SetCellReadOnly(nCol, nRow, true);

			//Last Row - Cell for Upper Limit Value of Y Axis
			nRow = RowCount - 1;
			SetCellValue(nCol, nRow, TorsaRo.LsbControl.Hex2Phy_Th(m_nYUpLmt));
			SetCellBackColor(nCol, nRow, m_clGridFix);
			SetCellReadOnly(nCol, nRow, true);

			//Grid Data of Y Axis
			SetYGridData();

			//********************
			//Setting MAP Data
			//********************
			//Map LSB
			SetCellValue(0, 0, m_strMapLsb);
			// The map LSB label takes API cell (0, 0), where the axis row and axis column meet.
			SetCellBackColor(0, 0, SystemColors.Control);
			SetCellReadOnly(0, 0, true);
			//Map Data
			SetMapData(arEdit, arBase);

			//********************
			//Setting the Left-Top Corner Cell
			//********************
			SetTopLeftHeader("");

			return true;
		}

		/// <summary>
		/// Example: a control 440 wide with 11 API columns gets column width 440 / 12 = 36, and
		/// header column 0 gets 440 − 11 × 36 − 3 = 41. With only 6 columns the divisor stays at
		/// COLUMN_MIN + 1, so the columns fill less than the control's width.
		/// </summary>
		public void AdjustCellsSize()
		{
			int nColumnCount;
			if (this.ColumnCount < COLUMN_MIN)
			{
				nColumnCount = COLUMN_MIN;
			}
			else
			{
				nColumnCount = this.ColumnCount;
			}

			int nRowCount;
			if (this.RowCount < ROW_MIN)
			{
				nRowCount = ROW_MIN;
			}
			else
			{
				nRowCount = this.RowCount;
			}

			int col = this.Size.Width / (nColumnCount + 1);

			for (int i = 0; i < this.ColumnCount; i++)
			{
				this.set_ColWidth(i, col);
			}

			this.set_RowHeadersWidth(this.Size.Width - (nColumnCount * col) - 3);

			int row = this.Size.Height / (nRowCount + 1);

			for (int i = 0; i < this.RowCount; i++)
			{
				this.set_RowHeight(i, row);
			}

			// Heights follow the same rule. A height of 270 with 9 rows gives rows of 27 and a
			// column header of 270 − 243 − 2 = 25.
			this.set_ColumnHeadersHeight(this.Size.Height - (nRowCount * row) - 2);
		}

		// ------------------------------------
		/// <summary>
		/// Set X Grid Data in all columns
		/// </summary>
		public void SetXGridData()
		{
			// Visits API columns 2 to m_nXgrid + 1, the editable X axis cells; Init sets the limit
			// columns at both ends separately.
			int nCol = 1;
			for (int i = 0; i < m_nXgrid; i++)
			{
				nCol++;
				SetXGridData(nCol);
			}
		}

		// ------------------------------------
		/// <summary>
		/// Set X Grid Data of specified column index
		/// </summary>
		/// <param name="nCol">Column Index</param>
		public virtual void SetXGridData(int nCol)
		{
			// nX = nCol - 2, so API column 2 holds m_arXData[0]. Columns outside the axis data, or
			// past either array, are left untouched.
			int nRow = GRIDDATA_IDX;
			int nX = nCol - 1 - 1;

			if ((nX < 0) || (nX >= (int)m_nXgrid) ||
				nX >= m_arXData.Length ||
				nX >= m_arXBase.Length)
			{
				return;
			}

			// The old text is read before the new value is written, so the change test below can
			// use it.
			string str = this.GetCellValue(nCol, nRow);
			SetCellValue(nCol, nRow, TorsaRo.LsbControl.Hex2Phy_Ne(m_arXData[nX]));

			// Synchro グリッドは合致しているなら黒
			// Synchro が合致していない場合(強制設定)は，異なる場合（書き込む時は，ユーザーが設定した値が
			// 設定されるので，Effect Color）
			if ((m_arXData[nX] == m_arXBase[nX])|| m_bForCompare)
			{
				SetCellBackColor(nCol, nRow, m_clGridBase);
			}
			else
			{
				SetCellBackColor(nCol, nRow, m_clEffect);
			}
			// spread sheet であると，リップリスト残像が存在するとき，分岐が発生するため
			if (str.Length > 0)
			{
				// The map column is rechecked only when the cell already held text and that text
				// differs from the control's Text property, so filling an empty cell rechecks
				// nothing. Each map cell in rows 1 to m_nYgrid + 2 goes through
				// SetMapGridDataWithLimitCheck, because a new axis value can move a cell into
				// another limit and warning band.
				if (str != Text)
				{
					// Map Grid も更新
					for (int i = 1; i < (m_nYgrid + 2 + 1); i++)
					{
						SetMapGridDataWithLimitCheck(nCol, i);
					}
				}
			}
		}

		// ------------------------------------
		/// <summary>
		/// Get X Grid Data of specified column index
		/// The value for the grid setting th flat boundaries.
		/// </summary>
		/// <param name="nCol">Column Index</param>
		/// <returns>X Grid Data</returns>
		public byte GetXGridData(int nCol)
		{
			// CellToGrid gives nX = nCol - 1. API column 1 returns the lower limit, column
			// m_nXgrid + 2 returns the upper limit, and a column between them returns
			// m_arXData[nCol - 2]. Example: nCol 3 gives nX 2 and m_arXData[1].
			int nX = 0;
			int nY = 0;
			CellToGrid(nCol, 1, ref nX, ref nY);
			if (nX <= 0)
			{
				// Lower Limit Column
				return m_nXLoLmt;
			}
			if (nX >= m_nXgrid + 1)
			{
				// Upper Limit Column
				return m_nXUpLmt;
			}
			// Grid Data Column(X/Y 分岐をする理由がない）
			return m_arXData[nX - 1];
		}

		// ------------------------------------
		/// <summary>
		/// Set Y Grid Data in all lows
		/// </summary>
		public void SetYGridData()
		{
			// Visits rows 2 to m_nYgrid + 1, the editable Y axis cells.
			int nRow = 1;
			for (int i = 0; i < m_nYgrid; i++)
			{
				nRow++;
				SetYGridData(nRow);
			}
		}

		// ------------------------------------
		/// <summary>
		/// Set Y Grid Data of specified row
		/// </summary>
		/// <param name="nRow">Row Index</param>
		public virtual void SetYGridData(int nRow)
		{
			int nCol = 0;
			// nY = nRow - 2, so row 2 holds m_arYData[0].
			int nY = nRow - 1 - 1;

			if ((nY < 0) || (nY >= m_nYgrid) ||
				nY >= m_arYData.Length ||
				nY >= m_arYBase.Length)
			{
				return;
			}

			string str = GetCellValue(nCol, nRow);
			SetCellValue(nCol, nRow, TorsaRo.LsbControl.Hex2Phy_Th(m_arYData[nY]));

			if ((m_arYData[nY] == m_arYBase[nY])|| m_bForCompare)
			{
				SetCellBackColor(nCol, nRow, m_clGridBase);
			}
			else
			{
				SetCellBackColor(nCol, nRow, m_clEffect);
			}
			// spread sheet であると，リップリスト残像が存在するとき，分岐が発生するため
			if (str.Length > 0)
			{
				// Same rule as the X axis, applied to API columns 1 to m_nXgrid + 2 of this row.
				if (str != Text)
				{
					// Map Grid も更新
					for (int i = 1; i < (m_nXgrid + 2 + 1); i++)
					{
						SetMapGridDataWithLimitCheck(i, nRow);
					}
				}
			}
		}

		public byte GetYGridData(int nRow)
		{
			// Row 1 returns the Y lower limit, row m_nYgrid + 2 returns the upper limit, and rows
			// between them return m_arYData[nRow - 2].
			int nX = 0;
			int nY = 0;
			CellToGrid(1, nRow, ref nX, ref nY);
			if (nY <= 0)
			{
				return m_nYLoLmt;
			}
			if (nY >= m_nYgrid + 1)
			{
				return m_nYUpLmt;
			}
			return m_arYData[nY - 1];
		}

		/// <summary>
		/// Set Map Data for all cells.
		/// This method is for initialize the table with new data.
		/// In this function, the correction will not be performed.
		/// </summary>
		public virtual void SetMapData(sbyte[] arEdit, sbyte[] arBase)
		{
			// Draws API columns 1 to ColumnCount - 1 and rows 1 to RowCount - 1 without clamping.
			// SetMapGridData skips cells whose index falls outside either array.
			this.m_arMapEdit = arEdit;
			this.m_arMapBase = arBase;
			for (int nRow = 1; nRow < this.RowCount; nRow++)
			{
				for (int nCol = 1; nCol < this.ColumnCount; nCol++)
				{
					this.SetMapGridData(nCol, nRow);
				}
			}
		}
		/// <summary>
		/// 指定セルの値に関する表示を適切に行う
		/// </summary>
		/// <param name="nCol">列</param>
		/// <param name="nRow">行</param>
		public virtual void SetMapGridData(int nCol, int nRow)
		{
			// セルからマップのインデックスを計算
			int nX = 0;
			int nY = 0;
			int nIdx = 0;
			this.CellToGrid(nCol, nRow, ref nX, ref nY);
			if ((nX < 0) || (nY < 0))
			{
				return;
			}
			// Example: with m_nXgrid 8, API cell (3, 2) gives nX 2 and nY 1, so the index is 1 ×
			// 10 + 2 = 12.
			nIdx = nY * (int)(this.m_nXgrid + 2) + nX;
			if ((nIdx < 0) ||
				nIdx >= this.m_arMapEdit.Length || nIdx >= this.m_arMapBase.Length)
			{
				return;
			}
			// とりあえずそのまま値をセット
			this.SetCellValue(nCol, nRow, TorsaRo.LsbControl.Hex2Phy_Map(this.m_arMapEdit[nIdx]));

			// The warning band comes from the axis values of this cell's column and row.
			byte nNe = this.GetXGridData(nCol);
			byte nTh = this.GetYGridData(nRow);
			sbyte lowWarning = 0;
			sbyte upWarning = 0;
			this.GetWarningSingle(nNe, nTh, out lowWarning, out upWarning);
			// Outside the band the cell shows m_clWarning, unless compare mode without a header
			// difference finds it differs from base, which shows m_clEffect. Inside the band it
			// shows m_clMapBase when it equals base, or in compare mode with a header difference;
			// otherwise it shows m_clEffect.
			if ((this.m_arMapEdit[nIdx] < lowWarning) || (this.m_arMapEdit[nIdx] > upWarning))
			{
				if (this.m_arMapEdit[nIdx] != this.m_arMapBase[nIdx] && m_bForCompare && !m_IsHeaderDiff)
				{
					this.SetCellBackColor(nCol, nRow, this.m_clEffect);
				}
				else
				{
					this.SetCellBackColor(nCol, nRow, this.m_clWarning);
				}
			}
			else
			{
				if ((this.m_arMapEdit[nIdx] == this.m_arMapBase[nIdx]) || (m_IsHeaderDiff && m_bForCompare))
				{
					this.SetCellBackColor(nCol, nRow, this.m_clMapBase);
				}
				else
				{
					this.SetCellBackColor(nCol, nRow, this.m_clEffect);
				}
			}
		}

		/// <summary>
		/// 指定セルに対して，制限値と数値をチェックし，制限値を超えている場合は強制的に制限値を設定し
		/// </summary>
		/// <param name="nCol">Column Index</param>
		/// <param name="nRow">Row Index</param>
		/// <returns>制限値・警告値を元に表示しなおしたかどうか</returns>
		private bool SetMapGridDataWithLimitCheck(int nCol, int nRow)
		{
			// Returns false without redrawing for an axis cell or an index outside either array.
			// Otherwise it stores GetLimit's result, converted back to hex, in the edit array,
			// redraws the cell and returns true.
			int nX = 0;
			int nY = 0;
			int nIdx = 0;

			this.CellToGrid(nCol, nRow, ref nX, ref nY);
			if ((nX < 0) || (nY < 0))
			{
				return false;
			}
			// 制限値
			// セルからマップのインデックスを計算
			nIdx = nY * (int)(this.m_nXgrid + 2) + nX;
			if ((nIdx < 0) || (nIdx >= this.m_arMapEdit.Length || nIdx >= this.m_arMapBase.Length))
			{
				return false;
			}
			byte nNe = this.GetXGridData(nCol);
			byte nTh = this.GetYGridData(nRow);
			// The check works in physical units, using the limits of the band chosen by this
			// cell's axis values.
			double temp = TorsaRo.LsbControl.Hex2Phy_Map(this.m_arMapEdit[nIdx]);
			sbyte nLimit = TorsaRo.LsbControl.Phy2Hex_Map(this.GetLimit(temp, nNe, nTh));

			if (this.m_arMapEdit[nIdx] != nLimit )
			{
				this.m_arMapEdit[nIdx] = nLimit;
			}
			SetMapGridData(nCol, nRow);
			return true;
		}

		/// <summary>
		/// Subtracts one from each index, so API cell (1, 1) gives (0, 0). An index at or below 0
		/// becomes -1, which callers treat as not being a map cell.
		/// </summary>
		public void CellToGrid(int nCol, int nRow, ref int nX, ref int nY)
		{
			if (nCol <= 0)
			{
				nX = -1;
			}
			else
			{
				nX = nCol - 1;
			}
			if (nRow <= 0)
			{
				nY = -1;
			}
			else
			{
				nY = nRow - 1;
			}
		}

		/// <summary>
		/// For in-range coordinates this undoes CellToGrid. An X outside 0 to m_nXgrid + 1, or a Y
		/// outside 0 to m_nYgrid + 1, maps to 1.
		/// </summary>
		public void GridToCell(int nX, int nY, ref int nCol, ref int nRow)
		{
			if ((nX < 0) || (nX >= m_nXgrid + 2))
			{
				nCol = 1;
			}
			else
			{
				nCol = nX + 1;
			}

			if ((nY < 0) || (nY >= m_nYgrid + 2))
			{
				nRow = 1;
			}
			else
			{
				nRow = nY + 1;
			}
		}

		/// <summary>
		/// Axis cells return 0, the same value as map cell (1, 1).
		/// </summary>
		public int CellToIndex(int nCol, int nRow)
		{
			int nX = 0;
			int nY = 0;
			CellToGrid(nCol, nRow, ref nX, ref nY);
			if ((nX < 0) || (nY < 0))
			{
				return 0;
			}
			return nY * (m_nXgrid + 2) + nX;
		}

		/// <summary>
		/// Any cell past the axis row and column counts, with no comparison against the grid size.
		/// </summary>
		public bool IsMapCell(int nCol, int nRow)
		{
			if (nCol <= 0)
			{
				return false;
			}
			if (nRow <= 0)
			{
				return false;
			}
			return true;
		}

		public bool IsXGridCell(int nCol, int nRow)
		{
			int nIdx = 0;
			return IsXGridCell(nCol, nRow, ref nIdx);
		}

		/// <summary>
		/// True for row 0 in API columns 2 to ColumnCount - 2, the X axis cells between the two
		/// limits. nIdx then becomes the m_arXData index nCol - 2.
		/// </summary>
		public bool IsXGridCell(int nCol, int nRow, ref int nIdx)
		{
			if (nRow != 0)
			{
				return false;
			}
			if ((nCol <= 1) || (nCol >= ColumnCount - 1))
			{
				return false;
			}
			nIdx = nCol - 1 - 1;
			return true;
		}

		public bool IsYGridCell(int nCol, int nRow)
		{
			int nIdx = 0;
			return IsYGridCell(nCol, nRow, ref nIdx);
		}

		/// <summary>
		/// True for API column 0 in rows 2 to RowCount - 2. nIdx becomes the m_arYData index nRow -
		/// 2.
		/// </summary>
		public bool IsYGridCell(int nCol, int nRow, ref int nIdx)
		{
			if (nCol != 0)
			{
				return false;
			}
			if ((nRow <= 1) || (nRow >= RowCount - 1))
			{
				return false;
			}
			nIdx = nRow - 1 - 1;
			return true;
		}

		/// <summary>
		/// Hides DataGridView.ColumnCount so that it counts API columns only. Calls made through a
		/// DataGridView reference reach the base property, which is one higher.
		/// </summary>
		public int ColumnCount
		{
			get { return base.ColumnCount - 1; }
			set { base.ColumnCount = value + 1; }
		}

		/// <summary>
		/// Moves a selection edge that lies on the axis column or axis row to API column 1 or row
		/// 1, then reselects. Example: a block from (0, 0) to (3, 2) becomes (1, 1) to (3, 2).
		/// </summary>
		public void AdjustSelectArea()
		{
			int r1 = SelBlockRow;
			int r2 = SelBlockRow2;
			int c1 = SelBlockCol;
			int c2 = SelBlockCol2;
			if (SelBlockCol <= 0)
			{
				c1 = 1;
			}
			if (SelBlockRow <= 0)
			{
				r1 = 1;
			}
			if (SelBlockCol2 <= 0)
			{
				c2 = 1;
			}
			if (SelBlockRow2 <= 0)
			{
				r2 = 1;
			}
			SetSelection(c1, r1, c2, r2);
		}

		/// <summary>
		/// colIdx is an API column. The position comes from the cell's display rectangle, and the
		/// size is the full cell size.
		/// </summary>
		public void GetCellPos(int colIdx, int rowIdx, ref int nX, ref int nY, ref int nWidth, ref int nHeight)
		{
			colIdx++;
			Rectangle rect = this.GetCellDisplayRectangle(colIdx, rowIdx, false);
			nX = rect.Left;
			nY = rect.Top;
			Size size = Rows[rowIdx].Cells[colIdx].Size;
			nWidth = size.Width;
			nHeight = size.Height;
		}

		public double[] GetColValue(int col)
		{
			double[] value = new double[SelBlockRow2 - SelBlockRow + 1];
			int i = SelBlockRow;
			int j = 0;
			while (i <= SelBlockRow2)
			{
				value[j] = Convert.ToDouble(GetCellValue(col, i));
				i++;
				j++;
			}
			return value;
		}

		/// <summary>
		/// Reads the selected API columns of the given row, under the same parsing rule as
		/// GetColValue.
		/// </summary>
		public double[] GetRowValue(int row)
		{
			double[] value = new double[SelBlockCol2 - SelBlockCol + 1];
			int i = SelBlockCol;
			int j = 0;
			while (i <= SelBlockCol2)
			{
				value[j] = Convert.ToDouble(GetCellValue(i, row));
				i++;
				j++;
			}
			return value;
		}

		/// <summary>
		/// For each selected row, a line is built through (header_x[0], row's head value) and
		/// (header_x[last], row's last value), and the inner cells are recomputed from it. Each
		/// rowHeadValue and rowLastValue entry pairs with one selected row, in order. With fewer
		/// than three header values, a warning box is shown and nothing changes.
		/// </summary>
		public void InterpolationX(double[] header_x, double[] rowHeadValue, double[] rowLastValue)
		{
			TorsaRo.Interpolation inter = new TorsaRo.Interpolation();
			double grad = 0.0;
			double seg = 0;
			double value;
			int head = 0;
			int end = header_x.Length - 1;

			if (header_x.Length >= 3)
			{
				int r = SelBlockRow;
				int aryRow = 0;
				while (r <= SelBlockRow2)
				{
					TorsaRo.CDoublePoint s = new TorsaRo.CDoublePoint(header_x[head], rowHeadValue[aryRow]);
					TorsaRo.CDoublePoint e = new TorsaRo.CDoublePoint(header_x[end], rowLastValue[aryRow]);
					inter.GetGradSeg(s, e, ref grad, ref seg);

					// Only the inner columns are rewritten, with j stepping through header_x from
					// 1 alongside c, so header_x needs one entry per selected column. Example:
					// selected columns 2 to 5 use header_x[1] and header_x[2] for columns 3 and 4.
					int c = SelBlockCol + 1;
					int j = 1;	// skip x grid 1 and 10
					while (c < SelBlockCol2)
					{
						value = inter.Inter(grad, seg, header_x[j]);
						// A cell whose parsed value already equals the computed one is neither
						// rewritten nor redrawn.
						if (Convert.ToDouble(GetCellValue(c, r)) != value)
						{
							// The new text raises the owner's CellValueChanged, which stores the
							// value; SetMapGridData then redraws the cell from the stored map.
							SetCellValue(c, r, value.ToString());
							this.SetMapGridData(c, r);
						}
						c++;
						j++;
					}
					r++;
					aryRow++;
				}
			}
			else
			{
				string msg = TorsaRo.Language.GetString(TorsaRo.StringID.STR_FORM_INTERPOLATION_ERR);
				string caption = Application.ProductName;
				MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Same as InterpolationX with rows and columns swapped: header_y has one entry per
		/// selected row, and each selected column is recomputed between its end values.
		/// </summary>
		public void InterpolationY(double[] header_y, double[] colHeadValue, double[] colLastValue)
		{
			TorsaRo.Interpolation inter = new TorsaRo.Interpolation();
			double grad = 0.0;
			double seg = 0;
			double value;
			int head = 0;
			int end = header_y.Length - 1;

			if (header_y.Length >= 3)
			{
				int column = SelBlockCol;
				int aryCol = 0;
				while (column <= SelBlockCol2)
				{
					TorsaRo.CDoublePoint s = new TorsaRo.CDoublePoint(header_y[head], colHeadValue[aryCol]);
					TorsaRo.CDoublePoint e = new TorsaRo.CDoublePoint(header_y[end], colLastValue[aryCol]);
					inter.GetGradSeg(s, e, ref grad, ref seg);

					int r = SelBlockRow + 1;
					int j = 1;  // skip y grid 1 and 10
					while (r < SelBlockRow2)
					{
						value = inter.Inter(grad, seg, header_y[j]);
						if (Convert.ToDouble(GetCellValue(column, r)) != value)
						{
							this.SetCellValue(column, r, value.ToString());
							this.SetMapGridData(column, r);
						}
						r++;
						j++;
					}
					column++;
					aryCol++;
				}
			}
			else
			{
				string msg = TorsaRo.Language.GetString(TorsaRo.StringID.STR_FORM_INTERPOLATION_ERR);
				string caption = Application.ProductName;
				MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Enable/disable (default is enabled) change the value of a cell.
		/// Prepare this  contol for comparison with other template.
		/// Please note this parameter set all cell values to disable
		/// change default colors to other for look, etc.
		/// (Usarely use this contol this method)
		/// </summary>
		/// <param name="bReadOnly">Disable/Enable</param>
		public void PrepareViewForCompare(bool bReadOnly)
		{
			// 比較する場合，Grid 設定値も Map 値も編集不可
			if (bReadOnly)
			{
				ReadOnly = true;
			}
			// m_bForCompare follows the argument either way. ReadOnly is only turned on here, so
			// passing false leaves an earlier ReadOnly in place.
			m_bForCompare = bReadOnly;
		}

		/// <summary>
		/// The X band is 2 if ne reaches a non-zero m_nWngChgNe2, otherwise 1 if ne reaches
		/// m_nWngChgNe1, otherwise 0. The Y band comes likewise from m_nWngChgTh2 and m_nWngChgTh1.
		/// The result is entry 3 × Y band + X band. Example: Ne1 40, Ne2 80, Th1 30, Th2 0, ne 50
		/// and th 35 give X band 1 and Y band 1, so entry 4.
		/// </summary>
		private bool GetWarningSingle(int ne, int th, out sbyte lowWarning, out sbyte upWarning)
		{
			if ((m_nWngChgNe2 > 0) && (ne >= m_nWngChgNe2))
			{
				if (m_nWngChgTh2 > 0 && th >= m_nWngChgTh2)
				{
					lowWarning = m_nMapLoWng[8];
					upWarning = m_nMapUpWng[8];
				}
				else if (m_nWngChgTh1 > 0 && th >= m_nWngChgTh1)
				{
					lowWarning = m_nMapLoWng[5];
					upWarning = m_nMapUpWng[5];
				}
				else
				{
					lowWarning = m_nMapLoWng[2];
					upWarning = m_nMapUpWng[2];
				}
			}
			else if (ne >= m_nWngChgNe1)
			{
				if (m_nWngChgTh2 > 0 && th >= m_nWngChgTh2)
				{
					lowWarning = m_nMapLoWng[7];
					upWarning = m_nMapUpWng[7];
				}
				else if (m_nWngChgTh1 > 0 && th >= m_nWngChgTh1)
				{
					lowWarning = m_nMapLoWng[4];
					upWarning = m_nMapUpWng[4];
				}
				else
				{
					lowWarning = m_nMapLoWng[1];
					upWarning = m_nMapUpWng[1];
				}
			}
			else if (m_nWngChgTh2 > 0 && th >= m_nWngChgTh2)
			{
				lowWarning = m_nMapLoWng[6];
				upWarning = m_nMapUpWng[6];
			}
			else if (m_nWngChgTh1 > 0 && th >= m_nWngChgTh1)
			{
				lowWarning = m_nMapLoWng[3];
				upWarning = m_nMapUpWng[3];
			}
			else
			{
				lowWarning = m_nMapLoWng[0];
				upWarning = m_nMapUpWng[0];
			}
			return true;
		}

		/// <summary>
		/// Uses the same banding as GetWarningSingle over the limit tables, but every threshold,
		/// m_nLimitChgNe1 included, is skipped when zero. Entry 0 is returned at once when all four
		/// thresholds are zero.
		/// </summary>
		private bool GetLimitSingle(int ne, int th, out sbyte lolimit, out sbyte upLimit)
		{
			lolimit = m_nMapLoLmt[0];
			upLimit = m_nMapUpLmt[0];
			if (m_nLimitChgNe1 <= 0 && m_nLimitChgTh1 <= 0 &&
				m_nLimitChgNe2 <= 0 && m_nLimitChgTh2 <= 0)
			{
				return true;
			}
			if ((m_nLimitChgNe2 > 0) && (ne >= m_nLimitChgNe2))
			{
				if (m_nLimitChgTh2 > 0 && th >= m_nLimitChgTh2)
				{
					lolimit = m_nMapLoLmt[8];
					upLimit = m_nMapUpLmt[8];
				}
				else if (m_nLimitChgTh1 > 0 && th >= m_nLimitChgTh1)
				{
					lolimit = m_nMapLoLmt[5];
					upLimit = m_nMapUpLmt[5];
				}
				else
				{
					lolimit = m_nMapLoLmt[2];
					upLimit = m_nMapUpLmt[2];
				}
			}
			else if (m_nLimitChgNe1 > 0 && (ne >= m_nLimitChgNe1))
			{
				if (m_nLimitChgTh2 > 0 && th >= m_nLimitChgTh2)
				{
					lolimit = m_nMapLoLmt[7];
					upLimit = m_nMapUpLmt[7];
				}
				else if (m_nLimitChgTh1 > 0 && th >= m_nLimitChgTh1)
				{
					lolimit = m_nMapLoLmt[4];
					upLimit = m_nMapUpLmt[4];
				}
				else
				{
					lolimit = m_nMapLoLmt[1];
					upLimit = m_nMapUpLmt[1];
				}
			}
			else if (m_nLimitChgTh2 > 0 && th >= m_nLimitChgTh2)
			{
				lolimit = m_nMapLoLmt[6];
				upLimit = m_nMapUpLmt[6];
			}
			else if (m_nLimitChgTh1 > 0 && th >= m_nLimitChgTh1)
			{
				lolimit = m_nMapLoLmt[3];
				upLimit = m_nMapUpLmt[3];
			}
			else
			{
				lolimit = m_nMapLoLmt[0];
				upLimit = m_nMapUpLmt[0];
			}
			return true;
		}

		/// <summary>
		/// Converts the chosen hex limits to physical units and returns CommonFunc.GetLimit's
		/// result for mapData between them.
		/// </summary>
		public double GetLimit(double mapData, int ne, int th)
		{
			sbyte lolimit;
			sbyte upLimit;
			this.GetLimitSingle(ne, th, out lolimit, out upLimit);
			return TorsaRo.CommonFunc.GetLimit(TorsaRo.LsbControl.Hex2Phy_Map(lolimit), TorsaRo.LsbControl.Hex2Phy_Map(upLimit), mapData);

		}

		/// <summary>
		/// API column of the selection's left edge. The row properties need no shift.
		/// </summary>
		public int SelBlockCol
		{
			get { return m_nSelCol1 - 1; }
		}

		public int SelBlockCol2
		{
			get { return m_nSelCol2 - 1; }
		}

		public int SelBlockRow
		{
			get { return m_nSelRow1; }
		}

		public int SelBlockRow2
		{
			get { return m_nSelRow2; }
		}

		/// <summary>
		/// True when no cell is selected; otherwise true only while SetSelectionIn is running.
		/// </summary>
		public bool IsSelecting
		{
			get
			{
				if (SelectedCells.Count == 0)
				{
					// マウスで Select 中は，このイベントが発生しない
					// キーボードでの複雑な処理がこの方法では楽なので 
					return true;
				}
				else
				{
					return m_bSelecting;
				}
			}
		}

		/// <summary>
		/// Outside compare mode, a press on a cell that CellEnableCheck rejects ends any edit,
		/// keeps the current cell selected and is dropped before the base class, so it does not
		/// move the current cell.
		/// </summary>
		protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
		{
			// Cell Enable Check
			if (!m_bForCompare && !CellEnableCheck(e.ColumnIndex, e.RowIndex))
			{
				if (CurrentCell.IsInEditMode)
				{
					EndEdit();
					CurrentCell.Selected = true;
				}
				return;
			}
			// Shift+left extends a rectangle from the current cell to the pressed one. The base
			// handler is not called, so the CellMouseDown event, and the ClearSelection in
			// Custom_CellMouseDown, do not run.
			if (e.Button == MouseButtons.Left && Control.ModifierKeys == Keys.Shift)
			{
				// index 0 は set しない
				if (e.ColumnIndex == 1 || e.RowIndex == 0)
				{
					return;
				}
				// index 0 は set しない
				if (CurrentCell.ColumnIndex == 1 || CurrentCell.RowIndex == 0)
				{
					return;
				}
				// The corners are ordered so that SetSelectionIn gets the lower indices first.
				// Example: current (5, 4) and pressed (3, 6) give columns 3 to 5 and rows 4 to 6.
				int c1;
				int c2;
				if (e.ColumnIndex < CurrentCell.ColumnIndex)
				{
					c1 = e.ColumnIndex;
					c2 = CurrentCell.ColumnIndex;
				}
				else
				{
					c1 = CurrentCell.ColumnIndex;
					c2 = e.ColumnIndex;
				}
				int r1;
				int r2;
				if (e.RowIndex < CurrentCell.RowIndex)
				{
					r1 = e.RowIndex;
					r2 = CurrentCell.RowIndex;
				}
				else
				{
					r1 = CurrentCell.RowIndex;
					r2 = e.RowIndex;
				}
				// The open edit is ended before the selection moves so its text is committed.
				if (CurrentCell.IsInEditMode)
				{
					EndEdit();
				}
				SetSelectionIn(c1, r1, c2, r2);
			}
			else
			{
				base.OnCellMouseDown(e);
			}
		}

		/// <summary>
		/// A right button press on a cell only raises CellMouseDown, as on Windows. Mono's
		/// DataGridView also moves the current cell and the selection to it and starts an edit
		/// there, which collapsed a selected block before its menu acted on it.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// A right press on a cell goes straight to OnCellMouseDown, which keeps the read-only
			// check and raises CellMouseDown. base.OnMouseDown is skipped for it.
			DataGridViewCellMouseEventArgs cell = RightPressOnCell(this, e);
			if (cell == null)
			{
				base.OnMouseDown(e);
				return;
			}
			OnCellMouseDown(cell);
		}

		/// <summary>
		/// The cell under a right button press, or null (also used by DataGridTblCustom).
		/// </summary>
		internal static DataGridViewCellMouseEventArgs RightPressOnCell(DataGridView grid, MouseEventArgs e)
		{
			// Any other button, or a press outside a cell, gives null. Otherwise the event
			// position is made relative to the cell's display rectangle.
			HitTestInfo hit = grid.HitTest(e.X, e.Y);
			if (e.Button != MouseButtons.Right || hit.Type != DataGridViewHitTestType.Cell)
			{
				return null;
			}
			Rectangle rect = grid.GetCellDisplayRectangle(hit.ColumnIndex, hit.RowIndex, false);
			return new DataGridViewCellMouseEventArgs(hit.ColumnIndex, hit.RowIndex, e.X - rect.X, e.Y - rect.Y, e);
		}

		/// <summary>
		/// Only a key press without Ctrl or Alt starts a cell edit, as on Windows. Mono's
		/// DataGridView also starts one on a key's release, so Ctrl+C and Ctrl+V left an edit whose
		/// old text was written back when the cell was left.
		/// </summary>
		protected override bool ProcessKeyEventArgs(ref Message m)
		{
			// The flag covers only the base key processing, and finally clears it even if that
			// throws, so BeginEdit calls made elsewhere are not refused.
			m_bNoKeyEdit = NoKeyEdit(m);
			try
			{
				return base.ProcessKeyEventArgs(ref m);
			}
			finally
			{
				m_bNoKeyEdit = false;
			}
		}

		/// <summary>
		/// Refuses every edit start while m_bNoKeyEdit is set, returning false without calling the
		/// base class.
		/// </summary>
		public override bool BeginEdit(bool selectAll)
		{
			return !m_bNoKeyEdit && base.BeginEdit(selectAll);
		}

		/// <summary>
		/// Whether the key message may not start a cell edit (also used by DataGridTblCustom).
		/// </summary>
		internal static bool NoKeyEdit(Message m)
		{
			// 0x101 WM_KEYUP, 0x105 WM_SYSKEYUP
			return m.Msg == 0x101 || m.Msg == 0x105 || (ModifierKeys & (Keys.Control | Keys.Alt)) != 0;
		}

		/// <summary>
		/// There is no compare-mode exception here, so a double click on a rejected cell ends any
		/// edit and is dropped in every mode.
		/// </summary>
		protected override void OnCellMouseDoubleClick(DataGridViewCellMouseEventArgs e)
		{
			// Cell Enable Check
			if (!CellEnableCheck(e.ColumnIndex, e.RowIndex))
			{
				if (CurrentCell.IsInEditMode)
				{
					EndEdit();
					CurrentCell.Selected = true;
				}
				return;
			}
			base.OnCellMouseDoubleClick(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// GetCellDisplayRectangle returns an empty rectangle for a cell that is not shown,
				// in which case the position is measured again on a later drag.
				if (m_ptMapCell.X == 0 && m_ptMapCell.Y == 0)
				{
					Rectangle rect = GetCellDisplayRectangle(2, 1, false);
					m_ptMapCell = rect.Location;
				}
				// index 0 は set しない
				if (CurrentCell.ColumnIndex == 1 || CurrentCell.RowIndex == 0)
				{
					// A drag from the Y axis column or the X axis row is ignored, because
					// base.OnMouseDown is never reached for it.
					return;
				}
				// A point left of or above the first map cell is moved onto that cell's edge, so a
				// drag cannot pull the selection into the axis row or column.
				int mouseX = e.X;
				int mouseY = e.Y;
				if (e.X < m_ptMapCell.X ||
					e.Y < m_ptMapCell.Y)
				{
					// おかしな領域選択になってしまう問題対策
					// Map セルの始点より大きい座標でないと不正
					if (mouseX < m_ptMapCell.X)
					{
						mouseX = m_ptMapCell.X;
					}
					if (mouseY < m_ptMapCell.Y)
					{
						mouseY = m_ptMapCell.Y;
					}
					e = new MouseEventArgs(e.Button, e.Clicks, mouseX, mouseY, e.Delta);
				}
			}
			base.OnMouseMove(e);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Returning true consumes a key. Ctrl+A and every Ctrl+Shift combination are
			// swallowed, and Ctrl+Left and Ctrl+Right go straight to the base class before the
			// Home and End handling below.
			if (keyData == (Keys.Control | Keys.A))
			{
				return true;
			}
			// ConlEventArgs.Handled have to be true to cancel operation (SelectAll)
			if ((keyData & Keys.Modifiers) == (Keys.Control | Keys.Shift))
			{
				return true;
			}
			if (keyData == (Keys.Control | Keys.Left) ||
				keyData == (Keys.Control | Keys.Right))
			{
				return base.ProcessCmdKey(ref msg, keyData);
			}
			// Temporal store the active cell position
			int nCol = CurrentCell.ColumnIndex;
			int nRow = CurrentCell.RowIndex;

			// Ctrl-Left 同様
			// 先頭の編集可能セル
			if (keyData == Keys.Home || keyData == (Keys.Control | Keys.Left))
			{
				{
					// Walks the current row from column 0 to the first cell that is not read-only.
					// If there is none, nothing moves but the key is still consumed.
					// SelectionChanged is raised after m_bSelecting has been cleared, so
					// Custom_SelectionChanged records the new cell.
					for (int i = 0; i < Columns.Count; i++)
					{
						if (!Rows[nRow].Cells[i].ReadOnly)
						{
							SetSelectionIn(i, nRow, i, nRow, true);
							CurrentCell = Rows[nRow].Cells[i];
							OnSelectionChanged(new EventArgs());
							break;
						}
					}
				}
				return true;
			}
			// Ctrl-Right
			// 最終の編集可能セル
			if (keyData == Keys.End || keyData == (Keys.Control | Keys.Right))
			{
				{
					// End does the same, walking back from the last column.
					for (int i = Columns.Count - 1; i >= 0; i--)
					{
						if (!Rows[nRow].Cells[i].ReadOnly)
						{
							SetSelectionIn(i, nRow, i, nRow, true);
							CurrentCell = Rows[nRow].Cells[i];
							OnSelectionChanged(new EventArgs());
							break;
						}
					}
				}
				return true;
			}
			// Ctrl-Up
			// 最上列の編集可能セル
			if (keyData == Keys.PageUp || keyData == (Keys.Control | Keys.Up))
			{
				{
					// PageUp and Ctrl+Up go to the first editable row in the current column.
					for (int i = 0; i < Rows.Count; i++)
					{
						if (!Rows[i].Cells[nCol].ReadOnly)
						{
							SetSelectionIn(nCol, i, nCol, i, true);
							CurrentCell = Rows[i].Cells[nCol];
							OnSelectionChanged(new EventArgs());
							break;
						}
					}
				}
				return true;
			}
			// Ctrl-Down
			// 最終列の編集可能セル
			if (keyData == Keys.PageDown || keyData == (Keys.Control | Keys.Down))
			{
				{
					// PageDown and Ctrl+Down go to the last editable row in the current column.
					for (int i = Rows.Count - 1; i >= 0; i--)
					{
						if (!Rows[i].Cells[nCol].ReadOnly)
						{
							SetSelectionIn(nCol, i, nCol, i, true);
							CurrentCell = Rows[i].Cells[nCol];
							OnSelectionChanged(new EventArgs());
							break;
						}
					}
				}
				return true;
			}
			// Shift-Key for Area Selection
			Keys modifiers = keyData & Keys.Modifiers;
			Keys key = keyData & Keys.KeyCode;

			// TAB,Return 時の最終行の場合移動しない必要がある．true が返却された場合
			// 移動しなくなるが，このクラスに記述にFocus の移動は実装しないように
			// 親フォームで処理をする，もしくは Tools にて GridData を継承して宣言して　そちらで行う
			// true を返却するとです，Focus は内部で移動しない

			switch (key)
			{
				case Keys.Up: // Move Active Cell to UP
				case Keys.Down: // Move Active Cell to DOWN
				case Keys.Left:	// Move Active Cell to LEFT
				case Keys.Right:	// Move Active Cell to RIGHT
					{
						// 移動先のセルを求める
						int nNextCol = nCol;
						int nNextRow = nRow;
						switch (key)
						{
							case Keys.Up:	// Move Active Cell to UP
								nNextRow--;
								break;
							case Keys.Down:	// Move Active Cell to DOWN
								nNextRow++;
								break;
							case Keys.Left:	// Move Active Cell to LEFT
								nNextCol--;
								break;
							case Keys.Right:	// Move Active Cell to RIGHT
								nNextCol++;
								break;
						}
						// A move onto a cell that CellEnableCheck rejects (outside the grid,
						// column 0, or read-only) is consumed, so the current cell stays where it
						// is.
						if (!CellEnableCheck(nNextCol, nNextRow))
						{
							return true;
						}
						// 選択範囲移動の場合，ヘッダには移動させない
						if (modifiers == Keys.Shift)
						{
							// index 0 has nothing, cancel operation.
							// 最左列，最上行には移動しない
							if (nCol == 1 || nNextCol == 1 ||
								nRow == 0 || nNextRow == 0)
							{
								return true;
							}
						}
						break;	// Let it to process Tab.
					}
				case Keys.Return:	// Return と Enter の処理を分けるので
					{
						// Enter ends an edit but keeps the cell selected. It is consumed on the
						// last row, or above a read-only cell, so the current cell does not move
						// down.
						if (CurrentCell.IsInEditMode)
						{
							EndEdit();
							CurrentCell.Selected = true;
						}
						// 移動先のセルを求める
						// 最終行には移動しない
						if (!CellEnableCheck(nCol, nRow + 1))
						{
							return true;
						}
						break;
					}
			}
			// Home Position (Ctrl-Home)
			// 0 行 0 列目の表の開始位置
			if (keyData == (Keys.Control | Keys.Home))
			{
				// DataGridView cell (2, 1) is API (1, 1), the map's index 0 cell.
				SetSelectionIn(2, 1, 2, 1, true);
				CurrentCell = Rows[1].Cells[2];
				OnSelectionChanged(new EventArgs());
				return true;
			}
			// Do normal processes.
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Starts an edit with its text selected, except on rejected cells or while only Shift is
		/// held.
		/// </summary>
		private void Custom_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// Cell Enable Check
			if (!CellEnableCheck(e.ColumnIndex, e.RowIndex))
			{
				return;
			}
			// Cancelling Cell Change while the Shift Key pressed
			if (Control.ModifierKeys == Keys.Shift)
			{
				return;
			}

			BeginEdit(true);
		}

		/// <summary>
		/// The editing control gets an empty ContextMenuStrip in place of its default menu. The
		/// handler is removed before it is added, so a reused editing control keeps a single
		/// subscription.
		/// </summary>
		private void Custom_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			Control tb = e.Control;
			tb.ContextMenuStrip = new ContextMenuStrip();
			tb.KeyPress -= new KeyPressEventHandler(cell_KeyPress);
			tb.KeyPress += new KeyPressEventHandler(cell_KeyPress);
		}

		/// <summary>
		/// Handled is first set for every non-digit and then cleared for the characters that are
		/// allowed: minus, backspace (char 8), and the decimal point from CommonFunc when the
		/// active cell's kind has its DecimalPointEnable flag set.
		/// </summary>
		private void cell_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar < '0' || e.KeyChar > '9')
			{
				e.Handled = true;
			}

			// マイナス値対応
			if (e.KeyChar == '-')
			{
				e.Handled = false;
			}

			if ((IsXGridCell(ActiveCol, ActiveRow) && m_bDpEnbX) ||
				(IsYGridCell(ActiveCol, ActiveRow) && m_bDpEnbY) ||
				(IsMapCell(ActiveCol, ActiveRow) && m_bDpEnbMap))
			{
				if (e.KeyChar == TorsaRo.CommonFunc.GetDecimalPointChar())
				{
					e.Handled = false;
				}
			}

			// BackSpace 対応
			if (e.KeyChar == 8)
			{
				e.Handled = false;
			}
		}

		/// <summary>
		/// A left press on a data row clears the selection; a right press keeps a selected block.
		/// </summary>
		private void Custom_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
			// Unselect while select cells.
			if ((e.Button == MouseButtons.Left) && e.RowIndex >= 0)
			{
				ClearSelection();
			}
		}

		// 必ずセル選択が入っている状態を維持
		private void Custom_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
		{
			// Returns when multi selection or no selection.
			if (SelectedCells.Count != 1)
			{
				return;
			}
			// Returns when noting in the sheet
			if (base.ColumnCount < 2)
			{
				return;
			}
			// When Row Header select.
			if (SelectedCells[0].ColumnIndex == 0)
			{
				// A single selected cell in row header column 0 is moved to column 1 of the same
				// row.
				int r = SelectedCells[0].RowIndex;
				SetSelectionIn(1, r, 1, r);
			}
		}

		private void Custom_SelectionChanged(object sender, EventArgs e)
		{
			// SetSelectionIn から呼ばれた時は何もしない
			if (m_bSelecting)
			{
				return;
			}
			// 選択されていない場合，実質は選択モードはExtendのため，このケースは無いと思われる
			if (SelectedCells.Count == 0)
			{
				return;
			}
			// A single selection in column 0 is replaced by the previous rectangle; any other
			// single cell becomes the new rectangle.
			if (SelectedCells.Count == 1)
			{
				if (SelectedCells[0].ColumnIndex == 0)
				{
					// RowHeader が選択されている時は　前の状態を維持する
					SetSelectionIn(m_nSelCol1, m_nSelRow1, m_nSelCol2, m_nSelRow2);
				}
				else
				{
					m_nSelCol1 = SelectedCells[0].ColumnIndex;
					m_nSelCol2 = SelectedCells[0].ColumnIndex;
					m_nSelRow1 = SelectedCells[0].RowIndex;
					m_nSelRow2 = SelectedCells[0].RowIndex;
				}
			}
			else
			{
				// 矩形領域を探す
				int c1 = -1;
				// c1 and r1 collect the largest indices and c2 and r2 the smallest. Example: cells
				// (0, 2), (1, 2) and (2, 3) give columns 0 to 2 and rows 2 to 3.
				int c2 = 1000;
				int r1 = -1;
				int r2 = 1000;
				foreach (DataGridViewCell cell in SelectedCells)
				{
					if (cell.ColumnIndex > c1) c1 = cell.ColumnIndex;
					if (cell.ColumnIndex < c2) c2 = cell.ColumnIndex;
					if (cell.RowIndex > r1) r1 = cell.RowIndex;
					if (cell.RowIndex < r2) r2 = cell.RowIndex;
				}
				// 矩形選択された領域の最左列がRow Header にかかる場合、Row Header は選択解除にする
				if (c2 == 0)
				{
					// With bSelect false this only deselects column 0, without clearing the
					// selection or moving the current cell. It also overwrites m_nSel*, which the
					// lines below set again.
					SetSelectionIn(0, r2, 0, r1, false);
					c2++;
				}
				// When the current cell is in column 0, the block is reselected, which also moves
				// the current cell to its top-left.
				m_nSelCol1 = c2;
				m_nSelCol2 = c1;
				m_nSelRow1 = r2;
				m_nSelRow2 = r1;
				// Cell の 1 行目が選択されている場合は　Header を選択状態にはする
				if (ActiveCol == -1)
				{
					SetSelectionIn(c2, r2, c1, r1);
				}
			}
		}

		/// <summary>
		/// Takes DataGridView indices. With bSelect true the old selection is cleared, and a
		/// current cell in column 0 moves to the block's top-left; with false the block is only
		/// deselected. Either way the inclusive block is stored in m_nSel*.
		/// </summary>
		private void SetSelectionIn(int nCol1, int nRow1, int nCol2, int nRow2, bool bSelect)
		{
			m_bSelecting = true;
			if (bSelect)
			{
				ClearSelection();
			}
			if (ActiveCol == -1)
			{
				if (bSelect)
				{
					SetActiveCell(nCol1 - 1, nRow1);
				}
			}
			for (int c = nCol1; c <= nCol2; c++)
			{
				for (int r = nRow1; r <= nRow2; r++)
				{
					SetSelectedCellCore(c, r, bSelect);
				}
			}
			m_nSelCol1 = nCol1;
			m_nSelCol2 = nCol2;
			m_nSelRow1 = nRow1;
			m_nSelRow2 = nRow2;
			m_bSelecting = false;
		}

		private void SetSelectionIn(int nCol1, int nRow1, int nCol2, int nRow2)
		{
			SetSelectionIn(nCol1, nRow1, nCol2, nRow2, true);
		}

		/// <summary>
		/// Takes DataGridView indices. Column 0, anything outside the grid, or a read-only cell is
		/// rejected; an editable cell in row 0 passes.
		/// </summary>
		private bool CellEnableCheck(int nCol, int nRow)
		{
			if (nCol < 1 || nCol >= base.ColumnCount)
			{
				return false;
			}
			if (nRow < 0 || nRow >= this.RowCount)
			{
				return false;
			}
			if (Rows[nRow].Cells[nCol].ReadOnly)
			{
				return false;
			}
			return true;
		}
	}
}
