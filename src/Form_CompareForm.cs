/*
 * Dialog that compares a base data set supplied by the caller with a stored common data set picked
 * from a drop-down list. Before the form loads, the caller fills m_macNow and m_CompareBaseData.
 * Load then fetches the common data names for that machine into the list. The execute button loads
 * the chosen set through DbControl and runs the base data's DataCompare against it. It reports
 * same or different in a message box and ends with OK. Results go back through the public fields:
 * the loaded selection, its name and the two dictionaries DataCompare fills.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlServerCe;

namespace TorsaRo
{
    public partial class Form_CompareForm : Form
    {
        /// <summary>
        /// Decides whether the input controls are usable: Comparing locks all three, None unlocks
        /// them.
        /// </summary>
        private enum ProcMode
        {
            None = 0,// 無し
            Comparing,// コンペア中
        };

        /// <summary>
        /// Common data records for the current machine, in the same order as the drop-down items,
        /// so a combo index is also an index into this list.
        /// </summary>
        private List<CommonData>	m_comList = new List<CommonData>();

        /// <summary>
        /// The caller must set this before the form loads; an m_nMacId of -1 leaves the list empty
        /// and the execute button disabled.
        /// </summary>
        public MachineInfo	m_macNow = new MachineInfo();
        /// <summary>
        /// Base side of the comparison; its m_User, m_TabOrder and m_Info go to DataCompare, and
        /// its m_User is also copied into the selected data's m_Base.
        /// </summary>
        public FST_Data		m_CompareBaseData = new FST_Data();
        /// <summary>
        /// Null until the execute button is pressed, then a new instance filled from the database
        /// for the chosen entry.
        /// </summary>
        public FST_Data		m_CompareSelData;
        public string       m_CompareDataName;

        //================================================================
        // 原点・終点異常カラム追加に伴い表示順テーブルのCHDIVが不揃いになり
        // ユーザーデータが格納されているFST_Data#FST_SubDatas.CHDIVがずれるため
        // FST_Data#FST_SubDatas.CHDIVをキーにして通常CHとHighCHの関係を調べる
        public Dictionary<int, List<bool>> m_lstDiffId = new Dictionary<int, List<bool>>();
        /// <summary>
        /// Both dictionaries are passed by ref to DataCompare, which fills them; m_lstDiffId is
        /// replaced by a new empty dictionary at the start of each comparison.
        /// </summary>
        public Dictionary<int, List<bool>> m_lstDiffHdId = new Dictionary<int, List<bool>>();
        //================================================================

        public Form_CompareForm()
        {
            InitializeComponent();
        }

        //================================================================
        //機能		: フォームのロード時の処理
        //引数		: 
        //戻り値	: なし
        //機能説明	: 
        //=============================================================
        private void Form_CompareForm_Load(object sender, EventArgs e)
        {
            Init_Control_String();
           
            // Returning here skips loading the list and InitController, so the combo stays empty
            // and only Exit does anything.
            if(m_macNow.m_nMacId == -1)
            {// 現在の設定と照合する機種が存在しない
                btnExecution.Enabled = false;
                return;
            }

            // Clearing first keeps the fetch from appending to entries from an earlier load.
            m_comList.Clear();
            DbControl.GetCmnDataList(m_macNow.m_nMacId, m_comList);

            UpdateDataList();
            InitController(ProcMode.None);
        }
        //================================================================
        //機能		: データリストの更新
        //引数		: なし
        //戻り値	: なし
        //機能説明	: 
        //=============================================================
        void UpdateDataList()
        {
            // BeginUpdate/EndUpdate hold off redrawing while the items are replaced.
            cbDataList.BeginUpdate();
            cbDataList.Items.Clear();

            foreach (CommonData com in m_comList)
            {
                cbDataList.Items.Add(com.DataName);
            }

            // With an empty list SelectedIndex stays -1, which GetSelectedData rejects, so
            // pressing execute then shows nothing and leaves the dialog open.
            if (m_comList.Count > 0)
            {
                cbDataList.SelectedIndex = 0;
            }

            cbDataList.EndUpdate();
        }

        //================================================================
        //機能		: フォームのステータス初期化
        //引数		: mode 処理モード
        //戻り値	: なし
        //機能説明	: 
        //=============================================================
        void InitController(ProcMode mode)
        {
            switch (mode)
            {
                case ProcMode.None:
                    {
                        cbDataList.Enabled = true;
                        btnExecution.Enabled = true;
                        btnExit.Enabled = true;
                    }
                    break;
                case ProcMode.Comparing:
                    {
                        cbDataList.Enabled = false;
                        btnExecution.Enabled = false;
                        btnExit.Enabled = false;
                    }
                    break;
                default:
                    break;
            }
        }
        //================================================================
        //機能		: テキストの初期化
        //引数		: なし
        //戻り値	: なし
        //機能説明	: 
        //=============================================================
        private void Init_Control_String()
        {
            if (CommonFunc.GetViewMode())
            {// 表示のみモード
                // In view-only mode the title is product name, read-only label, "---", view
                // number, then version info.
                this.Text = Application.ProductName + Language.GetString(StringID.STR_FORM_READ_ONLY_MODE) + "---" + CommonFunc.GetViewNum() + CommonFunc.GetVerInfo();
            }
            else
            {
                this.Text = Application.ProductName + CommonFunc.GetVerInfo();
            }

            //-----------------
            labCompareName.Text = Language.GetString(StringID.STR_FORM_COMPARE_DATANAME);         //コンペアデータ名
            btnExecution.Text = Language.GetString(StringID.STR_FORM_DO_COMPARE);                 //実行
            btnExit.Text = Language.GetString(StringID.STR_FORM_EXIT);                            //終了
        }

        //================================================================
        //機能		: 実行ボタン
        //引数		: なし
        //戻り値	: なし
        //機能説明	: 
        //=============================================================
        private void btnExecution_Click(object sender, EventArgs e)
        {
            // All of this runs synchronously on the UI thread, so the controls stay locked through
            // the database loads and the result message box, and unlock only after
            // CreateCompareData returns.
            InitController(ProcMode.Comparing);

            // 比較データの作成
            CreateCompareData();

            // Read after the comparison, even if loading failed; a modal form set to OK closes
            // only after this handler returns, so the caller still gets this name.
            m_CompareDataName = cbDataList.Text;

            InitController(ProcMode.None);
        }

        //================================================================
        //機能		: 比較データを作成
        //引数		: なし
        //戻り値	: なし
        //機能説明	: 
        //=============================================================
        private void CreateCompareData()
        {
            m_CompareSelData = new FST_Data();
            m_lstDiffId = new Dictionary<int, List<bool>>();

            // -1 when nothing is selected; GetSelectedData turns that into a silent failure.
            int comIdx	= cbDataList.SelectedIndex;

            // On failure no message is shown and DialogResult is left unset, so the dialog stays
            // open.
            if (!GetSelectedData(m_CompareSelData, comIdx))
            {
                return;
            }

            // ユーザー名をCompareBaseDataからコピーしてくる
            m_CompareSelData.m_Base.CopyFrom(m_CompareBaseData.m_User);

            // A false result picks the "different data" message and true the "same data" message;
            // either way the ref dictionaries hold what DataCompare wrote.
            if (!m_CompareBaseData.m_User.DataCompare(m_CompareBaseData.m_TabOrder, m_CompareSelData.m_User, m_CompareBaseData.m_Info, ref m_lstDiffId, ref m_lstDiffHdId))
            {
                MessageBox.Show(Language.GetString(StringID.STR_FORM_DIFFERENTDATA), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(Language.GetString(StringID.STR_FORM_SAMEDATA), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // For a form shown with ShowDialog this closes it and signals that the result fields
            // are filled.
            DialogResult = DialogResult.OK;
        }

        //================================================================
        //機能		: 選択されたデータを取得する
        //引数		: data 格納先データ, nIdx 選択インデックス
        //戻り値	: true 成功 / false 失敗
        //機能説明	: 
        //=============================================================
        private bool GetSelectedData(FST_Data data, int nIdx)
        {
            // Covers both -1 and an index past the end of m_comList.
            if (nIdx < 0 || nIdx >= m_comList.Count)
            {
                return false;
            }

            // 機種情報をロード
            data.m_Info.m_Mac.CopyFrom(m_macNow);
            // Each step stops at the first failing DbControl call and returns false, leaving data
            // partly filled; the common record is copied in only after SelectMachine succeeds.
            if (!DbControl.SelectMachine(data))
            {
                return false;
            }

            //共通データをロード
            data.m_User.m_Com.CopyFrom(m_comList[nIdx]);

            //ユーザーデータをロード
            if (!DbControl.SelectUserData(data))
            {
                return false;
            }

            return true;
        }

        //================================================================
        //機能		: EXITボタン
        //引数		: なし
        //戻り値	: なし
        //機能説明	: 
        //=============================================================
        private void btnExit_Click(object sender, EventArgs e)
        {
            // Ends the dialog without running a comparison, leaving the result fields as they
            // were.
            DialogResult = DialogResult.Cancel;
        }
    }
}
