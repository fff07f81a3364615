/*
 * Hosts a data set's editing pages as tabs, and lets the user save the set, export it to CSV or
 * compare it with another stored set. On load, Get_TabPage_Data turns the set's tab order and
 * insert tables into a sorted dictionary of (embedded form, page, category, index, inserted
 * indexes). Set_TabPage_Data then docks each form into a page of tabControl and, when tab
 * locations differ, lists pages for the second-stage control tabControl2. A comparison builds a
 * second dictionary keyed by page id for tabCtrlCompare, marks per-item differences on each
 * compare form, and keeps the two controls' selection and order in step. Page ids follow fixed
 * ranges per category (0–8, 9–58, 59–78, 79–88, 89–108, 109–128, 129 on), which SetTabOrder and
 * SetTabDiffInfoForCompare both rely on, and the layout code repositions controls and resizes the
 * form after every change of the all-tab, second-stage or compare boxes.
 */
using Kvaser.CanLib;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace TorsaRo
{
    public partial class Form_EditMain : Form
    {
        /// <summary>
        /// The set being edited; the loaders, SetTabOrder and btnSubmit_Click all go through
        /// m_editData, so a set assigned here before the form loads is what the tabs show. A null
        /// assigned here is replaced by an empty FST_Data in Load.
        /// </summary>
        public FST_Data Edit_Data
        {
            get { return m_editData; }
            set { m_editData = value; }
        }
        /// <summary>
        /// Write-only switch for whether the user may type a data name; it only enables or disables
        /// the text box and leaves m_editData alone.
        /// </summary>
        public bool CanEditDataName
        {
            set { txtDataName.Enabled = value; }
        }
        /// <summary>
        /// Y position of tabControl2 as laid out by the designer, recorded in the constructor; the
        /// second-stage and compare controls are placed at this Y plus the height of tabControl's
        /// extra tab rows.
        /// </summary>
        private int TabCtrlY
        {
            get; set;
        }
        /// <summary>
        /// Height of tabControl as first laid out; multiline layouts add TAB_HEAD_HEIGHT per extra
        /// tab row to this base, and single-line layouts return to it.
        /// </summary>
        private int TabCtrlHeight
        {
            get; set;
        }
        /// <summary>
        /// Holds the pop-up input forms opened from the pages, one reference per kind;
        /// CloseAllScrollForm reads its flags to decide whether to dispose them and whether to
        /// reset the whole struct.
        /// </summary>
        public struct ScrollForms
        {
            public Form_ScrollInputArea ScrollInputAreaForm
            {
                get; set; //スクロール入力(エリア)フォーム
            }
            public Form_ScrollInputMap ScrollInputMapForm
            {
                get; set; //スクロール入力(マップ)フォーム
            }
            public Form_ScrollInputNe ScrollInputNeForm
            {
                get; set; //スクロール入力(エンジン回転数)フォーム
            }
            public Form_LimitInput LimitInputForm
            {
                get; set; //リミット入力
            }
            /// <summary>
            /// True when every form that is set has a DialogResult other than None; unset forms
            /// count as closed, so an empty struct reports true.
            /// </summary>
            public bool IsClosedNomally
            {
                get
                {
                    if (ScrollInputAreaForm != null && ScrollInputAreaForm.DialogResult == DialogResult.None) return false;
                    if (ScrollInputMapForm != null && ScrollInputMapForm.DialogResult == DialogResult.None) return false;
                    if (ScrollInputNeForm != null && ScrollInputNeForm.DialogResult == DialogResult.None) return false;
                    if (LimitInputForm != null && LimitInputForm.DialogResult == DialogResult.None) return false;
                    return true;
                }
            }
            /// <summary>
            /// While true, CloseAllScrollForm does not replace the struct, so the references
            /// survive a tab change or reactivation.
            /// </summary>
            public bool IsOverReOpenArea {
                get; set;
            }
            /// <summary>
            /// Getter reports whether any reference is set. Setting false disposes every set form;
            /// setting true does nothing. The setter leaves the references in place, so the getter
            /// keeps returning true until the struct itself is replaced.
            /// </summary>
            public bool HasScroll
            {
                get
                {
                    if (ScrollInputAreaForm != null) return true;
                    if (ScrollInputMapForm != null) return true;
                    if (ScrollInputNeForm != null) return true;
                    if (LimitInputForm != null) return true;
                    return false;
                }
                set
                {
                    if (value) return;
                    if (ScrollInputAreaForm != null) ScrollInputAreaForm.Dispose();
                    if (ScrollInputMapForm != null) ScrollInputMapForm.Dispose();
                    if (LimitInputForm != null) LimitInputForm.Dispose();
                    if (ScrollInputNeForm != null) ScrollInputNeForm.Dispose();
                }
            }
        }

        /// <summary>
        /// Category of a tab; the member order matches the page-id ranges starting at 0, 9, 59, 79,
        /// 89, 109 and 129, and each category is served by its own embedded form class.
        /// </summary>
        public enum TemplateType
        {
            EXCType, GENMap, GENTable, GENSing, GENRadio, GENTableEx, GENSingEx
        }

        /// <summary>
        /// Starts as an empty set, so Load only sees null if a caller assigns null through
        /// Edit_Data.
        /// </summary>
        private FST_Data m_editData = new FST_Data();
        /// <summary>
        /// Owner that stores saved data; btnSubmit_Click and btnDataCompare_Click use it, so it
        /// must be set before either button is pressed.
        /// </summary>
        public Form_DataManage m_DataManage;
        /// <summary>
        /// Unsaved-change flag: set by the text boxes' TextChanged, cleared after load, save and
        /// cancel, and read by cancel and FormClosing to decide whether to ask for confirmation.
        /// </summary>
        private bool m_bModified;
        /// <summary>
        /// Pages of the map, table and extended-table categories, kept so WarningCheck can ask each
        /// page's embedded form for a warning.
        /// </summary>
        private List<TabPage> m_Com1Pages = new List<TabPage>();
        private List<TabPage> m_Com2Pages = new List<TabPage>();
        private List<TabPage> m_Com2_2Pages = new List<TabPage>();
        /// <summary>
        /// Pages of the first three fixed types, set only while loading the edited set and never
        /// for a comparison; WarningCheck uses the first two.
        /// </summary>
        private TabPage m_EXC1Page;
        private TabPage m_EXC2Page;
        private TabPage m_EXC3Page;
        /// <summary>
        /// Tabs of the edited set keyed by their m_TabOrder value, so iteration gives display
        /// order. Each tuple holds the embedded form, its page, the category, the index within that
        /// category and the indexes of tables inserted into it.
        /// </summary>
        private SortedDictionary<int, Tuple<Form_Interface, TabPage, TemplateType, int, List<int>>> m_TabDic = new SortedDictionary<int, Tuple<Form_Interface, TabPage, TemplateType, int, List<int>>>();
        /// <summary>
        /// Set chosen in the comparison dialog; its tabs are built into tabCtrlCompare.
        /// </summary>
        private FST_Data m_CompData;
        /// <summary>
        /// Tabs of the compared set, keyed by page id (the page's Tag) rather than by order, so
        /// they can be looked up from the edited set's pages.
        /// </summary>
        private SortedDictionary<int, Tuple<Form_Interface, TabPage, TemplateType, int, List<int>>> m_TabCompDic = new SortedDictionary<int, Tuple<Form_Interface, TabPage, TemplateType, int, List<int>>>();
        /// <summary>
        /// True when every visible tab has the same location value; then no page goes to the second
        /// stage and the second-stage box is disabled.
        /// </summary>
        private bool m_bIsTheSame;
        /// <summary>
        /// Height added for each extra row of tabs when a tab control is multiline. Example: 3 rows
        /// give (3 − 1) × 24 = 48 pixels.
        /// </summary>
        private const int TAB_HEAD_HEIGHT = 24;
        /// <summary>
        /// Margins added by SetEitMainFormSize to the lowest tab control's bottom and tabControl's
        /// right edge; WARNING_MSG_HEIGHT is added as well when a lower control is shown, leaving
        /// room for the warning panel.
        /// </summary>
        private const int HEIGHT_OFFSET = 39;
        private const int WARNING_MSG_HEIGHT = 25;
        private const int WIDTH_OFFSET = 23;
        /// <summary>
        /// Vertical scroll position saved by SaveCurScrollStatus and restored by SetScrollStatus,
        /// together with m_CurActiveTab, the control that gets the focus back.
        /// </summary>
        public int m_CurVScrollValue;
        public TabControl m_CurActiveTab;
        /// <summary>
        /// Pages whose location is not 1 when locations differ; chkStage moves exactly these pages
        /// between tabControl and tabControl2, and unticking it re-sorts the list into
        /// tabControl2's order.
        /// </summary>
        private List<TabPage> m_Stage2ndList = new List<TabPage>();

        /// <summary>
        /// Pop-up input forms currently open; a value-type field, so assigning a new ScrollForms
        /// clears all four references at once.
        /// </summary>
        public ScrollForms ScrollForm;

        public Form_EditMain()
        {
            InitializeComponent();
            // Base height and position are taken before anything changes the layout, because
            // DesignInit and chkAllTab_CheckedChanged compute from these originals rather than
            // from the current values.
            this.TabCtrlHeight = tabControl.Height;
            this.TabCtrlY = tabControl2.Location.Y;

            // Empty menus replace the text boxes' standard right-click edit menu, so
            // right-clicking them shows no commands.
            txtDataName.ContextMenu = new ContextMenu();
            txtComment.ContextMenu = new ContextMenu();
        }

        /// <summary>
        /// Order matters: m_bIsTheSame must be known before Set_TabPage_Data fills m_Stage2ndList,
        /// and the tabs must exist before the stored box states are applied, since ticking
        /// chkAllTab or chkStage runs their handlers at once and moves or resizes tab controls.
        /// </summary>
        private void Form_EditMain_Load(object sender, EventArgs e)
        {
            if(m_editData == null)
                m_editData = new FST_Data();

            // Example: visible tabs with locations 1, 1, 2 give false, so two-stage display is
            // possible; locations all 1 give true.
            m_bIsTheSame = CheckTabLocationIsTheSame();

            // Fills the captions and copies the name and comment into their boxes; those
            // assignments raise TextChanged and set m_bModified.
            Init_Control_String();
            Init_TabPage_Data();
            // Clears the flag raised by filling the text boxes, so a freshly opened set closes
            // without a confirmation.
            SetModifiedFlg(false);

            int bAllTabFlg = 0;
            int bIsStage2 = 0;
            // Stored per machine: whether all tab rows were shown and whether the second stage was
            // shown; 1 means on.
            DbControl.SelectToolCommonInfoFromDb(m_editData.m_Info.m_Mac.m_nMacId, ref bAllTabFlg, ref bIsStage2);
            if(bAllTabFlg == 1) chkAllTab.Checked = true;
            // The second stage is only restored when locations differ; ticking here fires
            // chkStage_CheckedChanged, which moves the second-stage pages into tabControl2 and
            // saves the tab order.
            if(bIsStage2 == 1 && !m_bIsTheSame) chkStage.Checked = true;
            if(m_bIsTheSame) chkStage.Enabled = false;

            // In view mode nothing can be saved, so OK is disabled; FormClosing and SaveTabOrder
            // also skip their database writes in this mode.
            if(CommonFunc.GetViewMode())
                this.btnSubmit.Enabled = false;

            // Lays out tabControl2 below tabControl, or hides it, and sizes the form.
            DesignInit(tabControl2, chkStage.Checked);

            // The compare control takes tabControl2's place and size; it stays hidden and its show
            // box disabled until a comparison has been made.
            this.tabCtrlCompare.Location = this.tabControl2.Location;
            this.tabCtrlCompare.Size = this.tabControl2.Size;
            this.tabCtrlCompare.Visible = false;
            this.chkShowCompareRes.Enabled = false;
            this.tabCtrlCompare.SetCompareProp();

            // Export is only offered when at least one tab survives Csv_Control's filter.
            this.btnCsvExport.Enabled = GetCsvExportEnable();

            // Back references so each tab control can reach this form.
            this.tabControl.m_EditMain = this;
            this.tabControl2.m_EditMain = this;
            this.tabCtrlCompare.m_EditMain = this;
        }

        /// <summary>
        /// Builds the same (page id, index, title, inserted indexes) entries the export uses, in
        /// m_TabDic order, and lets FilterTab drop the ones it does not export; any remaining entry
        /// enables the button, so a set with no tabs leaves it disabled.
        /// </summary>
        private bool GetCsvExportEnable()
        {
            bool bCsvExportEnable = false;
            var TabDic = new SortedDictionary<int, Tuple<int, int, string, List<int>>>();
            foreach(KeyValuePair<int, Tuple<Form_Interface, TabPage, TemplateType, int, List<int>>> pair in m_TabDic)
            {
                TabDic[pair.Key] = Tuple.Create((int)pair.Value.Item2.Tag, pair.Value.Item4, pair.Value.Item2.Text, pair.Value.Item5);
            }
            Csv_Control.FilterTab(m_editData, ref TabDic);

            if(TabDic.Count > 0) bCsvExportEnable = true;
            return bCsvExportEnable;
        }

        /// <summary>
        /// Lays out a lower tab control (tabControl2 or tabCtrlCompare) below tabControl or hides
        /// it, then places the warning panel and resizes the form. bShowHide true shows tabCtrl,
        /// and the all-tab box chooses multiline or single-line for it.
        /// </summary>
        private void DesignInit(TabControl tabCtrl, bool bShowHide)
        {
            this.AutoScroll = false;
            // The lower control moves down by the extra rows tabControl needs. Example: tabControl
            // wraps to 2 rows, Offset = 24, so tabCtrl is placed at TabCtrlY + 24.
            int Offset = (tabControl.RowCount - 1) * TAB_HEAD_HEIGHT;
            if(bShowHide)
            {
                tabCtrl.Location = new Point(tabCtrl.Location.X, this.TabCtrlY + Offset);
                if(chkAllTab.Checked)
                {                   
                    tabCtrl.Multiline = true;
                    // Offset is reused for tabCtrl's own extra rows once it is multiline, giving
                    // its height.
                    Offset = (tabCtrl.RowCount - 1) * TAB_HEAD_HEIGHT;
                    tabCtrl.Height = this.TabCtrlHeight + Offset;
                }
                else
                {
                    tabCtrl.Multiline = false;
                    tabCtrl.Height = this.TabCtrlHeight;
                }
                tabCtrl.Show();
            }
            else
            {
                // When the lower control is hidden, tabControl still keeps the height for all its
                // rows while the all-tab box is ticked.
                if(chkAllTab.Checked) tabControl.Height = this.TabCtrlHeight + Offset;
                tabCtrl.Hide();
            }

            // Panel placement depends on tabCtrlCompare's new bottom edge, so it runs after the
            // move.
            SetCommentLabelDesign();

            SetEitMainFormSize();
            this.Invalidate();
        }

        /// <summary>
        /// Places the red warning panel just below tabCtrlCompare and shows it only while the
        /// compare control is visible and its selected page's header differs.
        /// </summary>
        private void SetCommentLabelDesign()
        {
            if(!tabCtrlCompare.Visible)
            {
                pnlWarningArea.Visible = false;
                return;
            }

            pnlWarningArea.Location = new System.Drawing.Point(tabControl.Location.X,
                                                            tabCtrlCompare.Bottom);
            ShowCommentLabel();
        }

        private void ShowCommentLabel()
        {
            // m_DiffHdList is keyed by page id, which the selected tab's Tag holds.
            if(tabCtrlCompare.m_DiffHdList.ContainsKey((int)(tabCtrlCompare.SelectedTab.Tag)))
                pnlWarningArea.Visible = true;
            else
                pnlWarningArea.Visible = false;
        }

        /// <summary>
        /// The name box ends up with the focus when the form first appears.
        /// </summary>
        private void Form_EditMain_Shown(object sender, EventArgs e)
        {
            txtComment.Focus();
            txtDataName.Focus();
        }
        /// <summary>
        /// Stores the all-tab and second-stage states for the machine unless in view mode, then,
        /// with unsaved changes, runs the cancel confirmation. The states are written before that
        /// question, so they are stored even when the close is then cancelled.
        /// </summary>
        private void Form_EditMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(!CommonFunc.GetViewMode())
            {
                int bAllTabFlg = chkAllTab.Checked ? 1 : 0;
                int bIsStage2 = chkStage.Checked ? 1 : 0;
                DbControl.SetToolCommonInfoToDb(m_editData.m_Info.m_Mac.m_nMacId, bAllTabFlg, bIsStage2);
            }

            if(m_bModified)
            {
                EventArgs e1 = new EventArgs();
                // On Yes the cancel handler clears the flag and closes again; the check below
                // reads the flag to learn which answer was given, and on No the close is
                // cancelled.
                btnCancel_Click(btnCancel, e1);
                if(m_bModified)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// データ登録処理
        /// </summary>
        private void btnSubmit_Click(object sender, EventArgs e)
        {
            // Checks run in order: item warnings, reserved base-data name, empty name, length
            // limits, then overwrite; any refusal returns before m_editData is changed.
            bool bNewSetId = false;
            int nMacId = m_editData.m_Info.m_Mac.m_nMacId;
            // Each checked page's form is asked; the default button is No, so pressing Enter
            // abandons the save.
            if(WarningCheck())
            {
                if(MessageBox.Show(Language.GetString(StringID.STR_MSG_SAVE_DATACHECK_WARN),
                                       Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    return;
                }
            }

            // The machine's base-data name is reserved and cannot be used for user data.
            if(txtDataName.Text == DbControl.GetBaseDataName(nMacId))
            {
                MessageBox.Show(Language.GetString(StringID.STR_MSG_SAVE_BASEDATA_WARN),
                                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtDataName.Focus();
                return;
            }
            if(txtDataName.TextLength == 0)
            {
                MessageBox.Show(Language.GetString(StringID.STR_MSG_SAVE_NONAME_WARN),
                                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtDataName.Focus();
                return;
            }
            // Limits: 25 characters for the name and 1000 for the comment.
            if(txtDataName.TextLength > 25 || txtComment.TextLength > 1000)
            {
                MessageBox.Show(Language.GetString(StringID.STR_MSG_SAVE_LENGTH_WARN),
                               Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // oldDataId stays -1 for a new name; nNextSetId 255 marks that no set id has been
            // assigned yet.
            int oldDataId = -1;
            byte nNextSetId = 255;
            // True when the name already exists; oldDataId and nNextSetId are then filled with
            // that entry's ids, so confirming reuses them and overwrites the entry.
            if(DbControl.CheckDataName(nMacId, txtDataName.Text, ref oldDataId, ref nNextSetId))
            {
                if(MessageBox.Show(Language.GetString(StringID.STR_MSG_SAVE_OVERWRITE_WARN).Replace("%s", txtDataName.Text),
                                       Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    txtDataName.Focus();
                    return;
                }
            }

            if(nNextSetId == 255)//255はデフォルトのため代入されることない
            {
                // Still 255 means a new entry: a fresh set id is fetched and bNewSetId tells
                // DataManageUpdate the entry is new. A returned 255 or an id above 30 stops the
                // save.
                nNextSetId = DbControl.GetNextSetId(nMacId);

                bNewSetId = true;

                if(nNextSetId == 255 || nNextSetId > 30)
                {
                    MessageBox.Show("ユーザー・データが既に３０個登録しました。それ以上の追加はできません。", Application.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            // The name, comment and ids are written into the set only after every check has
            // passed, so a refused save leaves m_editData as it was.
            m_editData.m_User.m_Com.DataName = txtDataName.Text;
            m_editData.m_User.m_Com.Comment = txtComment.Text;
            m_editData.m_User.m_Com.m_nSetId = nNextSetId;
            m_editData.m_User.m_Com.m_nDataId = oldDataId;

            // The owner stores the set; the flag is cleared afterwards so closing no longer asks.
            m_DataManage.DataManageUpdate(m_editData, bNewSetId);

            SetModifiedFlg(false);
        }

        /// <summary>
        /// Positions come from the displayed order: tabControl's pages first, then tabControl2's
        /// pages continuing after them. Example: with 5 pages in tabControl, each of tabControl2's
        /// keys gets 5 added.
        /// </summary>
        private void UpdateTabOrder()
        {
            if(tabControl.TabPages.Count > 0) SetTabOrder(tabControl.GetTabOrder());
            if(tabControl2.TabPages.Count > 0) SetTabOrder(tabControl2.GetTabOrder(), tabControl.TabPages.Count);
        }

        /// <summary>
        /// Writes each page's position into the m_TabOrder array for its category, found from the
        /// page-id range. Example: page id 65 falls in 59–78, so m_arGENTable[65 − 59] =
        /// m_arGENTable[6] receives the position. Positions are stored as bytes, so index + offset
        /// must stay below 256.
        /// </summary>
        private void SetTabOrder(SortedDictionary<int, int> tabOrderDic, int offset = 0)
        {
            SortedDictionary<int, int>.KeyCollection keys = tabOrderDic.Keys;
            TabInitInfo tabOrderInfo = Edit_Data.m_TabOrder;
            int offsetSum = 0;
            foreach(int index in keys)
            {
                int page_id = tabOrderDic[index];
                byte ordered_id = (byte)(index + offset);
                if(page_id < 9)
                    tabOrderInfo.m_arEXCType[page_id] = ordered_id;                
                else if(page_id < 9 + 50)
                {
                    offsetSum = 9;
                    tabOrderInfo.m_arGENMAP[page_id - offsetSum] = ordered_id;
                }
                else if(page_id < 9 + 50 + 20)
                {
                    offsetSum = 9 + 50;
                    tabOrderInfo.m_arGENTable[page_id - offsetSum] = ordered_id;
                }
                else if(page_id < 9 + 50 + 20 + 10)
                {
                    offsetSum = 9 + 50 + 20;
                    tabOrderInfo.m_arGENSing[page_id - offsetSum] = ordered_id;
                }
                else if(page_id < 9 + 50 + 20 + 10 + 20)
                {
                    offsetSum = 9 + 50 + 20 + 10;
                    tabOrderInfo.m_arGENRadio[page_id - offsetSum] = ordered_id;
                }
                else if(page_id < 9 + 50 + 20 + 10 + 20 + 20)
                {
                    offsetSum = 9 + 50 + 20 + 10 + 20;
                    tabOrderInfo.m_arGENTableEx[page_id - offsetSum] = ordered_id;
                }
                else
                {
                    // Every id from 129 on is taken as the extended single-item category.
                    offsetSum = 9 + 50 + 20 + 10 + 20 + 20;
                    tabOrderInfo.m_arGENSingEx[page_id - offsetSum] = ordered_id;
                }
            }
        }

        /// <summary>
        /// 登録変更を相殺
        /// 未登録のデータは破棄
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {

            // 該当項目が入力時のみメッセージを表示、キャンセル押下で抜ける
            if(m_bModified && !CommonFunc.GetViewMode())
            {
                // The question is skipped in view mode, where nothing can be saved; the default
                // button is No.
                if(MessageBox.Show(Language.GetString(StringID.STR_MSG_SAVE_CANCEL_WARN),
                               Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    return;
                }
            }

            // The flag is cleared before Close, so the FormClosing it raises does not ask a second
            // time.
            SetModifiedFlg(false);
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Any change to the name or comment, including the fill during load, marks the set
        /// modified.
        /// </summary>
        private void txtDataName_TextChanged(object sender, EventArgs e)
        {
            SetModifiedFlg(true);
        }

        private void txtComment_TextChanged(object sender, EventArgs e)
        {
            SetModifiedFlg(true);
        }

        /// <summary>
        /// メインフォームコントロールの文言をセットする
        /// </summary>
        private void Init_Control_String()
        {
            // Captions come from Language; the machine labels, the date and the name and comment
            // boxes are copied from m_editData.
            Information info = m_editData.m_Info;

            if(CommonFunc.GetViewMode())
            {
                // View mode adds a read-only marker and CommonFunc's view number to the title.
                this.Text = Application.ProductName +
                    Language.GetString(StringID.STR_FORM_READ_ONLY_MODE) + "---" + CommonFunc.GetViewNum() + CommonFunc.GetVerInfo();
            }
            else
            {
                this.Text = Application.ProductName + CommonFunc.GetVerInfo();
            }
            this.lblMdlYearTitle.Text = Language.GetString(StringID.STR_FORM_COMMON_MAC_YEAR);
            this.lblMacNameTitle.Text = Language.GetString(StringID.STR_FORM_COMMON_MAC_NAME);
            this.lblUnitTitle.Text = Language.GetString(StringID.STR_FORM_COMMON_MAC_UNIT);
            this.lblDataNameTitle.Text = Language.GetString(StringID.STR_FORM_COMMON_DATA_NAME);
            this.lblDataDateTitle.Text = Language.GetString(StringID.STR_FORM_COMMON_DATA_DATE);
            this.lblComment.Text = Language.GetString(StringID.STR_FORM_COMMON_DATA_MEMO);

            this.btnSubmit.Text = Language.GetString(StringID.STR_FORM_EDITMAIN_SUBMIT);
            this.btnCancel.Text = Language.GetString(StringID.STR_FORM_EDITMAIN_CANCEL);

            this.grpDataInfo.Text = Language.GetString(StringID.STR_FORM_COMMON_DATAMG_INFO);

            this.chkStage.Text = Language.GetString(StringID.STR_FORM_EDITMAIN_2STAGE);
            this.btnCsvExport.Text = Language.GetString(StringID.STR_FORM_EDITMAIN_CSV_EXPORT);

            this.chkShowCompareRes.Text = Language.GetString(StringID.STR_FORM_EDITMAIN_SHOW_DATACOMPARE);
            this.btnDataCompare.Text = Language.GetString(StringID.STR_FORM_EDITMAIN_DO_DATACOMPARE);
            this.chkAllTab.Text = Language.GetString(StringID.STR_FORM_EDITMAIN_ALLTAB);

            this.lblDataName.Text = Language.GetString(StringID.STR_FORM_COMMON_DATA_NAME);
            this.grpDataComp.Text = Language.GetString(StringID.STR_FORM_EDITMAIN_DO_DATACOMPARE);

            // Only the year of the model date is shown.
            lblMdlYear.Text = info.m_Mac.m_dtModelYear.Year.ToString();       // モデル名
            lblMacName.Text = info.m_Mac.m_strMacName;   // マシン名
            lblUnit.Text = info.m_Mac.m_strUnitName;    // 機種
            txtComment.Text = m_editData.m_User.m_Com.Comment;
            lblDataDate.Text = m_editData.m_User.m_Com.m_dtDataDate.ToString();
            lblWaringMsg.Text = Language.GetString(StringID.STR_COMPARE_WARNING_MSG);

            // Filled last; like the comment, this raises TextChanged and sets m_bModified, which
            // Load clears afterwards.
            txtDataName.Text = m_editData.m_User.m_Com.DataName;
        }

        /// <summary>
        /// Builds m_TabDic for the edited set, then docks its forms into tabControl.
        /// </summary>
        private void Init_TabPage_Data()
        {
            Get_TabPage_Data(m_editData, false, m_TabDic);
            Set_TabPage_Data();
        }
        /// <summary>
        /// Rebuilds the compare control while hidden: collects the compared set's tabs by page id,
        /// docks them in tabControl's order, enables and ticks the show box, then selects the page
        /// matching tabControl's selection before showing it.
        /// </summary>
        private void Init_TabPage_Data_ForCompare()
        {
            tabCtrlCompare.Hide();
            Get_TabPage_Data(m_CompData, true, m_TabCompDic);
            Set_TabPage_Data_ForComapre();                   

            if(!chkShowCompareRes.Checked)
            {
                // Setting Checked in code does not raise Click, so chkShowCompareRes_OnClick does
                // not run here.
                this.chkShowCompareRes.Checked = true;
                this.chkShowCompareRes.Enabled = true;
            }

            SyncSelectedTab(tabControl, tabCtrlCompare);
            tabCtrlCompare.Show();
        }

        /// <summary>
        /// Creates one page and embedded form per visible tab of editData and adds it to tabDic. A
        /// tab is skipped when its order value is 0 or 255, when its fixed type is switched off in
        /// the machine's setting types, or, for map and table categories, when it is inserted into
        /// another tab. Keys are order values for the edited set and page ids for a comparison; Add
        /// throws if two tabs share a key.
        /// </summary>
        private void Get_TabPage_Data(FST_Data editData, bool bIsCompare, SortedDictionary<int, Tuple<Form_Interface, TabPage, TemplateType, int, List<int>>> tabDic)
        {
            Tuple<Form_Interface, TabPage, TemplateType, int, List<int>> tab = null;
            // Per-type switch of the machine; 0 hides the fixed tab with the same index.
            byte[] mode = editData.m_Info.m_Mac.m_arSettingType;
            Information info = editData.m_Info;
            TabInitInfo tabInfo = editData.m_TabOrder;
            string title = "";
            int key = 0;
            TabInsertInfo tabInsertInfo = editData.tabInsertInfo;
            List<int> InsertOrderID = new List<int>();

            for(int i = 0; i < tabInfo.m_arEXCType.Length; i++)
            {
                if(tabInfo.m_arEXCType[i] == 0 || tabInfo.m_arEXCType[i] == 255 || mode[i] == 0)
                    continue;

                // Each fixed type has its own form class and title, and its page id is i itself.
                switch(i)
                {
                    case 0:
                        var EXC1Page = new TabPage();
                        EXC1Page.Tag = i;
                        EXC1Page.Text = Language.JudgeStr(info.m_Tp1.m_strTabName_J, info.m_Tp1.m_strTabName_E, StringID.STR_FORM_1_TP_TITLE);
                        tab = Tuple.Create((Form_Interface)new Form1_FiMap(), EXC1Page, TemplateType.EXCType, i, InsertOrderID);
                        if(!bIsCompare)
                        {
                            // The order value becomes the key, so the sorted dictionary yields
                            // display order.
                            key = tabInfo.m_arEXCType[i];
                            // Remembered for WarningCheck; the compare branch leaves it unchanged.
                            this.m_EXC1Page = EXC1Page;
                        }
                        else
                        {
                            // Compare keys use the page id so Set_TabPage_Data_ForComapre can look
                            // them up by the edited page's Tag.
                            key = (int)EXC1Page.Tag;
                        }
                        tabDic.Add(key, tab);
                        break;                    
                    case 1:
                        var EXC2Page = new TabPage();
                        EXC2Page.Tag = i;
                        EXC2Page.Text = Language.JudgeStr(info.m_Tp2.m_strTabName_J, info.m_Tp2.m_strTabName_E, StringID.STR_FORM_2_TP_TITLE);
                        tab = Tuple.Create((Form_Interface)new Form2_IgMap(), EXC2Page, TemplateType.EXCType, i, InsertOrderID);
                        if(!bIsCompare)
                        {
                            key = tabInfo.m_arEXCType[i];
                            this.m_EXC2Page = EXC2Page;
                        }
                        else
                        {
                            key = (int)EXC2Page.Tag;
                        }
                        tabDic.Add(key, tab);
                        break;
                    case 2:
                        var EXC3Page = new TabPage();
                        EXC3Page.Tag = i;
                        EXC3Page.Text = Language.JudgeStr(info.m_Tp3.m_strTabName_J, info.m_Tp3.m_strTabName_E, StringID.STR_FORM_3_TP_TITLE);
                        tab = Tuple.Create((Form_Interface)new Form3_2InjRatio(), EXC3Page, TemplateType.EXCType, i, InsertOrderID);
                        if(!bIsCompare)
                        {
                            key = tabInfo.m_arEXCType[i];
                            this.m_EXC3Page = EXC3Page;
                        }
                        else
                        {
                            key = (int)EXC3Page.Tag;
                        }
                        tabDic.Add(key, tab);
                        break;
                    case 3:
                        var EXC4Page = new TabPage();
                        EXC4Page.Tag = i;
                        EXC4Page.Text = Language.JudgeStr(info.m_Tp4.m_strTabName_J, info.m_Tp4.m_strTabName_E, StringID.STR_FORM_4_TP_TITLE);
                        tab = Tuple.Create((Form_Interface)new Form4_SftInd(), EXC4Page, TemplateType.EXCType, i, InsertOrderID);
                        if(!bIsCompare)
                        {
                            key = tabInfo.m_arEXCType[i];
                        }
                        else
                        {
                            key = (int)EXC4Page.Tag;
                        }
                        tabDic.Add(key, tab);
                        break;
                    case 4:
                        var EXC5Page = new TabPage();
                        EXC5Page.Tag = i;
                        EXC5Page.Text = Language.JudgeStr(info.m_Tp5.m_strTabName_J, info.m_Tp5.m_strTabName_E, StringID.STR_FORM_5_TP_TITLE);
                        tab = Tuple.Create((Form_Interface)new Form5_PitLmt(), EXC5Page, TemplateType.EXCType, i, InsertOrderID);
                        if(!bIsCompare)
                        {
                            key = tabInfo.m_arEXCType[i];
                        }
                        else
                        {
                            key = (int)EXC5Page.Tag;
                        }
                        tabDic.Add(key, tab);
                        break;
                    case 5:
                        var EXC6Page = new TabPage();
                        EXC6Page.Tag = i;
                        EXC6Page.Text = Language.JudgeStr(info.m_Tp6.m_strTabName_J, info.m_Tp6.m_strTabName_E, StringID.STR_FORM_6_TP_TITLE);
                        tab = Tuple.Create((Form_Interface)new Form6_QsSel(), EXC6Page, TemplateType.EXCType, i, InsertOrderID);
                        if(!bIsCompare)
                        {
                            key = tabInfo.m_arEXCType[i];
                        }
                        else
                        {
                            key = (int)EXC6Page.Tag;
                        }
                        tabDic.Add(key, tab);
                        break;
                    case 6:
                        var EXC7Page = new TabPage();
                        EXC7Page.Tag = i;
                        EXC7Page.Text = Language.JudgeStr(info.m_Tp7.m_strTabName_J, info.m_Tp7.m_strTabName_E, StringID.STR_FORM_7_TP_TITLE);
                        tab = Tuple.Create((Form_Interface)new Form7_IdleNe(), EXC7Page, TemplateType.EXCType, i, InsertOrderID);
                        if(!bIsCompare)
                        {
                            key = tabInfo.m_arEXCType[i];
                        }
                        else
                        {
                            key = (int)EXC7Page.Tag;
                        }
                        tabDic.Add(key, tab);
                        break;
                    case 7:
                        var EXC8Page = new TabPage();
                        EXC8Page.Tag = i;
                        EXC8Page.Text = Language.JudgeStr(info.m_Tp8.m_strTabName_J, info.m_Tp8.m_strTabName_E, StringID.STR_FORM_8_TP_TITLE);
                        tab = Tuple.Create((Form_Interface)new Form8_EngBrakeFeel(), EXC8Page, TemplateType.EXCType, i, InsertOrderID);
                        if(!bIsCompare)
                        {
                            key = tabInfo.m_arEXCType[i];
                        }
                        else
                        {
                            key = (int)EXC8Page.Tag;
                        }
                        tabDic.Add(key, tab);
                        break;
                    case 8:
                        var EXC9Page = new TabPage();
                        EXC9Page.Tag = i;
                        EXC9Page.Text = Language.JudgeStr(info.m_Tp9.m_strTabName_J, info.m_Tp9.m_strTabName_E, StringID.STR_FORM_9_TP_TITLE);
                        tab = Tuple.Create((Form_Interface)new Form9_StartMode(), EXC9Page, TemplateType.EXCType, i, InsertOrderID);
                        if(!bIsCompare)
                        {
                            key = tabInfo.m_arEXCType[i];
                        }
                        else
                        {
                            key = (int)EXC9Page.Tag;
                        }
                        tabDic.Add(key, tab);
                        break;
                }
            }

            // The loop stops at the array length or the machine's map count (m_arExtraSetting[0]),
            // whichever is smaller; the later categories use entries 1 to 5 the same way.
            for(int i = 0; i < tabInfo.m_arGENMAP.Length && i < info.m_Mac.m_arExtraSetting[0]; i++)
            {
                if(tabInfo.m_arGENMAP[i] == 0 || tabInfo.m_arGENMAP[i] == 255)
                    continue;

                // A value other than 0 or 255 means this map is shown inside another map's tab, so
                // it gets no tab of its own.
                if(tabInsertInfo.istGENMAP[i] != 0 && tabInsertInfo.istGENMAP[i] != 255)
                    continue;

                var Com1TabPage = new TabPage();
                Com1TabPage.Tag = 9 + i; // コモンのオフセット 9〜: ～8:エキのオフセット
                title = Language.JudgeStr(info.m_ComTp1[i].m_strTabName_J, info.m_ComTp1[i].m_strTabName_E, "----");
                Com1TabPage.Text = title;
                Form_Interface Com1Form = new Form10_CommonMap();
                // A new list per host, so no two hosts share an insert list.
                InsertOrderID = new List<int>();
                // Collects the maps inserted into this one, whose entries hold host index + 1.
                // Example: istGENMAP[3] == 1 puts 3 into the list of map 0, and map 3 itself was
                // skipped above.
                for(int j = 0; j < tabInsertInfo.istGENMAP.Length; j++)
                {
                    if(tabInsertInfo.istGENMAP[j] != 0 && tabInsertInfo.istGENMAP[j] != 255)
                    {
                        if(tabInsertInfo.istGENMAP[j] == i + 1)
                        {
                            InsertOrderID.Add(j);
                        }
                    }
                }

                tab = Tuple.Create((Form_Interface)Com1Form, Com1TabPage, TemplateType.GENMap, i, InsertOrderID);
                if(!bIsCompare)
                {
                    key = tabInfo.m_arGENMAP[i];
                }
                else
                {
                    key = (int)Com1TabPage.Tag;
                }
                tabDic.Add(key, tab);
            }

            // Tables follow the same insert rule as maps, with page ids starting at 9 + 50 = 59.
            for(int i = 0; i < tabInfo.m_arGENTable.Length && i < info.m_Mac.m_arExtraSetting[1]; i++)
            {
                if(tabInfo.m_arGENTable[i] == 0 || tabInfo.m_arGENTable[i] == 255)
                    continue;

                if(tabInsertInfo.istGENTable[i] != 0 && tabInsertInfo.istGENTable[i] != 255)
                    continue;

                var Com2TabPage = new TabPage();
                Com2TabPage.Tag = 9 + 50 + i;
                title = Language.JudgeStr(info.m_ComTp2[i].m_strTabName_J, info.m_ComTp2[i].m_strTabName_E, "----");
                Com2TabPage.Text = title;
                Form_Interface Com2Form = new Form11_CommonTbl();
                InsertOrderID = new List<int>();
                for(int j = 0; j < tabInsertInfo.istGENTable.Length; j++)
                {
                    if(tabInsertInfo.istGENTable[j] != 0 && tabInsertInfo.istGENTable[j] != 255)
                    {
                        if(tabInsertInfo.istGENTable[j] == i + 1)
                        {
                            InsertOrderID.Add(j);
                        }
                    }
                }

                tab = Tuple.Create((Form_Interface)Com2Form, Com2TabPage, TemplateType.GENTable, i, InsertOrderID);
                if(!bIsCompare)
                {
                    key = tabInfo.m_arGENTable[i];
                }
                else
                {
                    key = (int)Com2TabPage.Tag;
                }
                tabDic.Add(key, tab);
            }

            // Single items have no insert handling; their page ids start at 79.
            for(int i = 0; i < tabInfo.m_arGENSing.Length && i < info.m_Mac.m_arExtraSetting[2]; i++)
            {
                if(tabInfo.m_arGENSing[i] == 0 || tabInfo.m_arGENSing[i] == 255)
                    continue;

                var Com3TabPage = new TabPage();
                Com3TabPage.Tag = 9 + 50 + 20 + i;
                title = Language.JudgeStr(info.m_ComTp3[i].m_strTabName_J, info.m_ComTp3[i].m_strTabName_E, "----");
                Com3TabPage.Text = title;
                tab = Tuple.Create((Form_Interface)new Form12_CommonItem(), Com3TabPage, TemplateType.GENSing, i, InsertOrderID);
                if(!bIsCompare)
                {
                    key = tabInfo.m_arGENSing[i];
                }
                else
                {
                    key = (int)Com3TabPage.Tag;
                }
                tabDic.Add(key, tab);
            }

            // Selection tabs, with page ids starting at 89.
            for(int i = 0; i < tabInfo.m_arGENRadio.Length && i < info.m_Mac.m_arExtraSetting[3]; i++)
            {
                if(tabInfo.m_arGENRadio[i] == 0 || tabInfo.m_arGENRadio[i] == 255)
                    continue;

                var Com4TabPage = new TabPage();
                Com4TabPage.Tag = 9 + 50 + 20 + 10 + i;
                title = Language.JudgeStr(info.m_ComTp4[i].m_strTabName_J, info.m_ComTp4[i].m_strTabName_E, "----");
                Com4TabPage.Text = title;
                tab = Tuple.Create((Form_Interface)new Form13_CommonSel(), Com4TabPage, TemplateType.GENRadio, i, InsertOrderID);
                if(!bIsCompare)
                {
                    key = tabInfo.m_arGENRadio[i];
                }
                else
                {
                    key = (int)Com4TabPage.Tag;
                }
                tabDic.Add(key, tab);
            }

            // Extended tables follow the map insert rule, with page ids starting at 109.
            for(int i = 0; i < tabInfo.m_arGENTableEx.Length && i < info.m_Mac.m_arExtraSetting[4]; i++)
            {
                if(tabInfo.m_arGENTableEx[i] == 0 || tabInfo.m_arGENTableEx[i] == 255)
                    continue;

                if(tabInsertInfo.istGENTableEx[i] != 0 && tabInsertInfo.istGENTableEx[i] != 255)
                    continue;

                var Com5TabPage = new TabPage();
                Com5TabPage.Tag = 9 + 50 + 20 + 10 + 20 + i;
                title = Language.JudgeStr(info.m_ComTp2_2[i].m_strTabName_J, info.m_ComTp2_2[i].m_strTabName_E, "----");
                Com5TabPage.Text = title;
                Form_Interface Com5Form = new Form14_CommonTbl();
                InsertOrderID = new List<int>();
                for(int j = 0; j < tabInsertInfo.istGENTableEx.Length; j++)
                {
                    if(tabInsertInfo.istGENTableEx[j] != 0 && tabInsertInfo.istGENTableEx[j] != 255)
                    {
                        if(tabInsertInfo.istGENTableEx[j] == i + 1)
                        {
                            InsertOrderID.Add(j);
                        }
                    }
                }

                tab = Tuple.Create((Form_Interface)Com5Form, Com5TabPage, TemplateType.GENTableEx, i, InsertOrderID);
                if(!bIsCompare)
                {
                    key = tabInfo.m_arGENTableEx[i];
                }
                else
                {
                    key = (int)Com5TabPage.Tag;
                }
                tabDic.Add(key, tab);
            }

            // Extended single items, with page ids starting at 129.
            for(int i = 0; i < tabInfo.m_arGENSingEx.Length && i < info.m_Mac.m_arExtraSetting[5]; i++)
            {
                if(tabInfo.m_arGENSingEx[i] == 0 || tabInfo.m_arGENSingEx[i] == 255)
                    continue;

                var Com6TabPage = new TabPage();
                Com6TabPage.Tag = 9 + 50 + 20 + 10 + 20 + 20 + i;
                title = Language.JudgeStr(info.m_ComTp3_2[i].m_strTabName_J, info.m_ComTp3_2[i].m_strTabName_E, "----");
                Com6TabPage.Text = title;
                tab = Tuple.Create((Form_Interface)new Form15_CommonItem(), Com6TabPage, TemplateType.GENSingEx, i, InsertOrderID);
                if(!bIsCompare)
                {
                    key = tabInfo.m_arGENSingEx[i];
                }
                else
                {
                    key = (int)Com6TabPage.Tag;
                }
                tabDic.Add(key, tab);
            }
        }

        /// <summary>
        /// Returns true when every visible tab has the same m_TabLocation value and false as soon
        /// as one differs. Visibility uses the same tests as Get_TabPage_Data, except that inserted
        /// tables are not skipped. Example: locations 2, 2, 2 give true; 1, 2 give false. With no
        /// visible tab nothing is compared and the result is true.
        /// </summary>
        private bool CheckTabLocationIsTheSame()
        {
            TabInitInfo tabLocInfo = m_editData.m_TabLocation;
            TabInitInfo tabOrderInfo = m_editData.m_TabOrder;

            // Here bIsTheSame only records that the first visible value has been taken as the
            // reference.
            bool bIsTheSame = false;
            byte compareOffset = 0;

            for(int i = 0; i < tabLocInfo.m_arEXCType.Length; i++)
            {
                if(tabOrderInfo.m_arEXCType[i] == 0 || tabOrderInfo.m_arEXCType[i] == 255 || m_editData.m_Info.m_Mac.m_arSettingType[i] == 0)
                    continue;

                if(!bIsTheSame)
                {
                    compareOffset = tabLocInfo.m_arEXCType[i];
                    bIsTheSame = true;
                }
                else
                {
                    if(compareOffset != tabLocInfo.m_arEXCType[i])
                    {
                        return false;
                    }
                }
            }

            for(int i = 0; i < tabLocInfo.m_arGENMAP.Length && i < m_editData.m_Info.m_Mac.m_arExtraSetting[0]; i++)
            {
                if(tabOrderInfo.m_arGENMAP[i] == 0 || tabOrderInfo.m_arGENMAP[i] == 255)
                    continue;

                if(!bIsTheSame)
                {
                    compareOffset = tabLocInfo.m_arGENMAP[i];
                    bIsTheSame = true;
                }
                else
                {
                    if(compareOffset != tabLocInfo.m_arGENMAP[i])
                    {
                        return false;
                    }
                }                
            }

            for(int i = 0; i < tabLocInfo.m_arGENTable.Length && i < m_editData.m_Info.m_Mac.m_arExtraSetting[1]; i++)
            {
                if(tabOrderInfo.m_arGENTable[i] == 0 || tabOrderInfo.m_arGENTable[i] == 255)
                    continue;

                if(!bIsTheSame)
                {
                    compareOffset = tabLocInfo.m_arGENTable[i];
                    bIsTheSame = true;
                }
                else
                {
                    if(compareOffset != tabLocInfo.m_arGENTable[i])
                    {
                        return false;
                    }
                }
            }

            for(int i = 0; i < tabLocInfo.m_arGENSing.Length && i < m_editData.m_Info.m_Mac.m_arExtraSetting[2]; i++)
            {
                if(tabOrderInfo.m_arGENSing[i] == 0 || tabOrderInfo.m_arGENSing[i] == 255)
                    continue;

                if(!bIsTheSame)
                {
                    compareOffset = tabLocInfo.m_arGENSing[i];
                    bIsTheSame = true;
                }
                else
                {
                    if(compareOffset != tabLocInfo.m_arGENSing[i])
                    {
                        return false;
                    }
                }
            }

            for(int i = 0; i < tabLocInfo.m_arGENRadio.Length && i < m_editData.m_Info.m_Mac.m_arExtraSetting[3]; i++)
            {
                if(tabOrderInfo.m_arGENRadio[i] == 0 || tabOrderInfo.m_arGENRadio[i] == 255)
                    continue;

                if(!bIsTheSame)
                {
                    compareOffset = tabLocInfo.m_arGENRadio[i];
                    bIsTheSame = true;
                }
                else
                {
                    if(compareOffset != tabLocInfo.m_arGENRadio[i])
                    {
                        return false;
                    }
                }
            }

            for(int i = 0; i < tabLocInfo.m_arGENTableEx.Length && i < m_editData.m_Info.m_Mac.m_arExtraSetting[4]; i++)
            {
                if(tabOrderInfo.m_arGENTableEx[i] == 0 || tabOrderInfo.m_arGENTableEx[i] == 255)
                    continue;

                if(!bIsTheSame)
                {
                    compareOffset = tabLocInfo.m_arGENTableEx[i];
                    bIsTheSame = true;
                }
                else
                {
                    if(compareOffset != tabLocInfo.m_arGENTableEx[i])
                    {
                        return false;
                    }
                }
            }

            for(int i = 0; i < tabLocInfo.m_arGENSingEx.Length && i < m_editData.m_Info.m_Mac.m_arExtraSetting[5]; i++)
            {
                if(tabOrderInfo.m_arGENSingEx[i] == 0 || tabOrderInfo.m_arGENSingEx[i] == 255)
                    continue;

                if(!bIsTheSame)
                {
                    compareOffset = tabLocInfo.m_arGENSingEx[i];
                    bIsTheSame = true;
                }
                else
                {
                    if(compareOffset != tabLocInfo.m_arGENSingEx[i])
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Docks every form of m_TabDic into tabControl in ascending key order, which is display
        /// order, passes the category index and insert list to the common forms, and notes the
        /// pages bound for the second stage. A page goes to m_Stage2ndList when locations differ
        /// and its location is not 1.
        /// </summary>
        private void Set_TabPage_Data()
        {
            foreach(var key in m_TabDic.Keys)
            {
                Tuple<Form_Interface, TabPage, TemplateType, int, List<int>> item = null;
                if(m_TabDic.TryGetValue(key, out item))
                {
                    bool bResult = false;

                    switch(item.Item3)
                    {
                        case TemplateType.EXCType:
                            // Location 1 keeps the tab in the first control; any other value sends
                            // it to the second stage.
                            if(!m_bIsTheSame && m_editData.m_TabLocation.m_arEXCType[item.Item4] != 1)
                            {
                                bResult = true;
                            }
                            break;
                        case TemplateType.GENMap:
                            ((Form10_CommonMap)(item.Item1)).Order_ID = item.Item4;
                            ((Form10_CommonMap)(item.Item1)).InsertOrderID = item.Item5;
                            // Registered for WarningCheck.
                            m_Com1Pages.Add(item.Item2);
                            if(!m_bIsTheSame && m_editData.m_TabLocation.m_arGENMAP[item.Item4] != 1)
                            {
                                bResult = true;
                            }
                            break;
                        case TemplateType.GENTable:
                            ((Form11_CommonTbl)(item.Item1)).Order_ID = item.Item4;
                            ((Form11_CommonTbl)(item.Item1)).InsertOrderID = item.Item5;
                            m_Com2Pages.Add(item.Item2);
                            if(!m_bIsTheSame && m_editData.m_TabLocation.m_arGENTable[item.Item4] != 1)
                            {
                                bResult = true;
                            }
                            break;
                        case TemplateType.GENSing:
                            ((Form12_CommonItem)(item.Item1)).Order_ID = item.Item4;
                            if(!m_bIsTheSame && m_editData.m_TabLocation.m_arGENSing[item.Item4] != 1)
                            {
                                bResult = true;
                            }
                            break;
                        case TemplateType.GENRadio:
                            ((Form13_CommonSel)(item.Item1)).Order_ID = item.Item4;
                            if(!m_bIsTheSame && m_editData.m_TabLocation.m_arGENRadio[item.Item4] != 1)
                            {
                                bResult = true;
                            }
                            break;
                        case TemplateType.GENTableEx:
                            ((Form14_CommonTbl)(item.Item1)).Order_ID = item.Item4;
                            ((Form14_CommonTbl)(item.Item1)).InsertOrderID = item.Item5;
                            m_Com2_2Pages.Add(item.Item2);
                            if(!m_bIsTheSame && m_editData.m_TabLocation.m_arGENTableEx[item.Item4] != 1)
                            {
                                bResult = true;
                            }
                            break;
                        case TemplateType.GENSingEx:
                            ((Form15_CommonItem)(item.Item1)).Order_ID = item.Item4;
                            if(!m_bIsTheSame && m_editData.m_TabLocation.m_arGENSingEx[item.Item4] != 1)
                            {
                                bResult = true;
                            }
                            break;
                        default:
                            break;
                    }
                    // All pages start in tabControl; chkStage later moves the second-stage ones.
                    tabControl.TabPages.Add(item.Item2);
                    if(bResult)
                    {
                        m_Stage2ndList.Add(item.Item2);
                    }
                    // The form becomes a child of the page and shares the same m_editData object
                    // as this form.
                    item.Item1.TopLevel = false;
                    item.Item1.Parent = item.Item2;
                    item.Item1.Edit_Data = m_editData;
                    // As .NET does for a form on a page: the page's window is made before the form's,
                    // which Mono otherwise makes top-level, and the form is not centred on the screen.
                    IntPtr hPage = item.Item2.Handle;
                    ((Form)item.Item1).StartPosition = FormStartPosition.Manual;
                    item.Item1.Show();
                    // Centred inside the page once it has been shown.
                    CommonFunc.CenterToContainer(item.Item1.Handle, item.Item2.Size);
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any checked page's form reports a warning. Only the first two
        /// fixed types and the map, table and extended-table pages are asked; each page's first
        /// control is the form docked by Set_TabPage_Data.
        /// </summary>
        private bool WarningCheck()
        {
            if(m_EXC1Page != null)
            {
                if(((Form1_FiMap)m_EXC1Page.Controls[0]).WarningCheck())
                    return true;
            }

            if(m_EXC2Page != null)
            {
                if(((Form2_IgMap)m_EXC2Page.Controls[0]).WarningCheck())
                    return true;
            }

            foreach(TabPage pg in m_Com1Pages)
            {
                if(((Form10_CommonMap)pg.Controls[0]).WarningCheck())
                    return true;
            }

            foreach(TabPage pg in m_Com2Pages)
            {
                if(((Form11_CommonTbl)pg.Controls[0]).WarningCheck())
                    return true;
            }

            foreach(TabPage pg in m_Com2_2Pages)
            {
                if(((Form14_CommonTbl)pg.Controls[0]).WarningCheck())
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Ticked: the second-stage pages move from tabControl to tabControl2, the compare control
        /// follows the new order and the order is saved. Unticked: the list is first re-sorted into
        /// tabControl2's order so a rearrangement made there is kept, then the pages return to the
        /// end of tabControl.
        /// </summary>
        private void chkStage_CheckedChanged(object sender, EventArgs e)
        {
            if(chkStage.Checked)
            {
                foreach(TabPage pg in m_Stage2ndList)
                {
                    pg.Hide();
                    tabControl2.TabPages.Add(pg);
                }
                // Returns at once until a comparison has been made.
                UpdateCompareTabOrder();
                // In view mode SaveTabOrder returns without writing.
                SaveTabOrder();
            }
            else
            {
                // Keys are display positions and values page ids, so walking the keys gives
                // tabControl2's left-to-right order.
                SortedDictionary<int, int> TabOrder = tabControl2.GetTabOrder();
                var keys = TabOrder.Keys;

                List<TabPage> m_TmpStage2ndList = new List<TabPage>();
                foreach(int index in keys)
                {
                    int page_id = TabOrder[index];
                    foreach(TabPage pg in m_Stage2ndList)
                    {
                        if(page_id == (int)pg.Tag)
                        {
                            m_TmpStage2ndList.Add(pg);
                            break;
                        }
                    }
                }
                m_Stage2ndList = m_TmpStage2ndList;
                tabControl2.Hide();
                foreach(TabPage pg in m_Stage2ndList)
                {
                    pg.Hide();
                    tabControl.TabPages.Add(pg);
                }
            }

            // Moving pages changes tabControl's row count, so its height is recomputed.
            if(this.chkAllTab.Checked)
            {
                int Offset = (tabControl.RowCount - 1) * TAB_HEAD_HEIGHT;
                tabControl.Height = this.TabCtrlHeight + Offset;
            }

            // Skipped when the box was disabled first, as ShowHidechkStage does before unticking
            // it; layout is then left to the compare code.
            if(chkStage.Enabled)
                DesignInit(tabControl2, chkStage.Checked);
        }

        /// <summary>
        /// Reorders tabCtrlCompare so its pages follow tabControl and then tabControl2 by page id.
        /// Example: tabControl shows ids 9, 0 and tabControl2 shows 59, so the compare pages end up
        /// in the order 9, 0, 59. The second search starts at offsetSum so pages already placed for
        /// tabControl are not matched again.
        /// </summary>
        private void UpdateCompareTabOrder()
        {
            // Enabled only by Init_TabPage_Data_ForCompare, that is once a comparison exists.
            if(!this.chkShowCompareRes.Enabled)
                return;

            for(int i = 0; i < tabControl.TabPages.Count; i++)
            {
                int targetIndex = -1;
                int pg_id = (int)tabControl.TabPages[i].Tag;
                for(int j = 0; j < tabCtrlCompare.TabPages.Count; j++)
                {
                    if(pg_id == (int)tabCtrlCompare.TabPages[j].Tag)
                    {
                        targetIndex = j;
                        break;
                    }
                }
                tabCtrlCompare.MoveTabPage(targetIndex, i);
            }

            int offsetSum = tabControl.TabPages.Count;

            for(int i = 0; i < tabControl2.TabPages.Count; i++)
            {
                int targetIndex = -1;
                int pg_id = (int)tabControl2.TabPages[i].Tag;
                for(int j = offsetSum; j < tabCtrlCompare.TabPages.Count; j++)
                {
                    if(pg_id == (int)tabCtrlCompare.TabPages[j].Tag)
                    {
                        targetIndex = j;
                        break;
                    }
                }
                tabCtrlCompare.MoveTabPage(targetIndex, i + offsetSum);
            }
        }

        /// <summary>
        /// Any tab change closes open pop-up input forms first, then mirrors the selection into the
        /// compare control when both controls are shown.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            CloseAllScrollForm();

            if(!tabControl.Visible) return;
            if(!tabCtrlCompare.Visible) return;           
            SyncSelectedTab(tabControl, tabCtrlCompare);
        }

        /// <summary>
        /// Mirror direction for selections made on the compare control.
        /// </summary>
        private void tabCtrlCompare_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(!tabControl.Visible) return;
            if(!tabCtrlCompare.Visible) return;
            SyncSelectedTab(tabCtrlCompare, tabControl);
        }

        /// <summary>
        /// Selects in destTc the page whose Tag equals srcTc's selected Tag, keeping the form's
        /// scroll position and updating the warning panel. Selecting raises destTc's
        /// SelectedIndexChanged, which calls back here with the roles swapped; the equal-Tag test
        /// then returns at once, ending the exchange.
        /// </summary>
        private bool SyncSelectedTab(TabCtrol srcTc, TabCtrol destTc)
        {
            // False when either control has no selection, for instance when it has no pages.
            if(srcTc.SelectedTab == null) return false;
            if(destTc.SelectedTab == null) return false;

            if(srcTc.SelectedTab.Tag.ToString() == destTc.SelectedTab.Tag.ToString()) return true;

            // The scroll state is taken before the selection changes and restored after it.
            SaveCurScrollStatus(srcTc, destTc);

            for(int i = 0; i < destTc.TabPages.Count; i++)
            {
                if(destTc.TabPages[i].Tag.ToString() == srcTc.SelectedTab.Tag.ToString())
                {
                    destTc.SelectedIndex = i;
                    break;
                }
            }

            SetScrollStatus();

            SetCommentLabelDesign();

            return true;
        }

        /// <summary>
        /// Records the control that started the change and the form's vertical scroll, and sets the
        /// related control's m_ScrollValueUpdate flag; SetScrollStatus uses the recorded values
        /// afterwards.
        /// </summary>
        public void SaveCurScrollStatus(TabCtrol curTab, TabCtrol relateTab)
        {
            relateTab.m_ScrollValueUpdate = true;
            m_CurActiveTab = curTab;
            if(this.AutoScroll)
                m_CurVScrollValue = this.VerticalScroll.Value;
        }

        /// <summary>
        /// Gives the focus back to the recorded control and, when the form scrolls, restores the
        /// saved vertical position; AutoScrollPosition is set with positive values.
        /// </summary>
        public void SetScrollStatus()
        {
            m_CurActiveTab.Focus();
            if(this.AutoScroll)
                this.AutoScrollPosition = new Point(this.HorizontalScroll.Value, m_CurVScrollValue);
        }

        /// <summary>
        /// Lists tabs in the order shown, numbered from 1: tabControl first, then tabControl2 only
        /// while the second stage is displayed. Each entry carries page id, category index, title
        /// and insert list, found in m_TabDic by page id.
        /// </summary>
        private void btnCsvExport_Click(object sender, EventArgs e)
        {
            int nListId = 1;
            var csv = new Csv_Control();
            var TabDic = new SortedDictionary<int, Tuple<int, int, string, List<int>>>();
            for(int i = 0; i < tabControl.TabPages.Count; i++)
            {
                int pg_id = (int)tabControl.TabPages[i].Tag;
                foreach(KeyValuePair<int, Tuple<Form_Interface, TabPage, TemplateType, int, List<int>>> pair in m_TabDic)
                {
                    if((int)pair.Value.Item2.Tag == pg_id)
                    {
                        TabDic[nListId++] = Tuple.Create((int)pair.Value.Item2.Tag, pair.Value.Item4, pair.Value.Item2.Text, pair.Value.Item5);
                        break;
                    }
                }
            }

            // While unticked, the second-stage pages are back in tabControl and already listed.
            if(chkStage.Checked)
            {
                for(int i = 0; i < tabControl2.TabPages.Count; i++)
                {
                    int pg_id = (int)tabControl2.TabPages[i].Tag;
                    foreach(KeyValuePair<int, Tuple<Form_Interface, TabPage, TemplateType, int, List<int>>> pair in m_TabDic)
                    {
                        if((int)pair.Value.Item2.Tag == pg_id)
                        {
                            TabDic[nListId++] = Tuple.Create((int)pair.Value.Item2.Tag, pair.Value.Item4, pair.Value.Item2.Text, pair.Value.Item5);
                            break;
                        }
                    }
                }
            }
            csv.Export(m_editData, TabDic);
        }

        /// <summary>
        /// Consumes one key combination always, and the arrow keys while OK, Cancel or tabControl
        /// has focus, so arrows neither move between those buttons nor switch tabs; other controls
        /// receive arrows as usual.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // This exact combination is consumed whichever control has focus.
            if(keyData == (Keys.LButton | Keys.Back | Keys.Shift))
                return true;

            // 上下キーカーソル移動を無効にする
            switch(keyData & Keys.KeyCode)
            {
                // Masking with KeyCode drops modifiers, so an arrow pressed with Shift or Ctrl is
                // caught too.
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    if(btnSubmit.Focused || btnCancel.Focused || tabControl.Focused)
                    {
                        return true;
                    }
                    else
                    {
                        break;
                    }
                default:
                    break;
            }


            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Wheel messages with Ctrl held are dropped before the form or its controls handle them;
        /// the wheel without Ctrl and every other message go to the base handler.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // WM_MOUSEWHEEL、Ctrlキー押下中のホイール操作を無効にする
            if(m.Msg == 522)
            {
                if((Control.ModifierKeys & Keys.Control) == Keys.Control)
                    return;

                base.WndProc(ref m);
                return;
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Public so code outside this form can mark the set changed or unchanged; see m_bModified.
        /// </summary>
        public void SetModifiedFlg(bool flg)
        {
            m_bModified = flg;
        }

        public void FouceFirstControl()
        {
            txtDataName.Focus();
        }

        /// <summary>
        /// Asks, while the second stage is shown, whether to give it up, then shows the selection
        /// dialog; only OK rebuilds the compare control. The second stage is turned off before the
        /// compare tabs are built, because Set_TabPage_Data_ForComapre follows only tabControl's
        /// pages.
        /// </summary>
        private void btnDataCompare_Click(object sender, EventArgs e)
        {
            Form_CompareForm frm = new Form_CompareForm();
            frm.m_macNow = m_DataManage.m_macNow;
            frm.m_CompareBaseData = m_editData;
            if(chkStage.Checked && MessageBox.Show(Language.GetString(StringID.STR_FORM_EDITMAIN_STOP_STAGE2_1),
                                 Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                return;
            if(frm.ShowDialog() == DialogResult.OK)
            {
                // Cleared because Add throws on keys left from a previous comparison.
                m_TabCompDic.Clear();

                ShowHidechkStage(true);

                m_CompData = frm.m_CompareSelData;
                txtCompareDataName.Text = frm.m_CompareDataName;

                // Diff data from the dialog, keyed by page id; the insert list starts empty and
                // SetTabDiffInfoForCompare fills it.
                this.tabCtrlCompare.m_DiffList = frm.m_lstDiffId;
                this.tabCtrlCompare.m_DiffHdList = frm.m_lstDiffHdId;
                this.tabCtrlCompare.m_InsertDiffList = new Dictionary<int, List<int>>();

                this.AutoScroll = false;

                Init_TabPage_Data_ForCompare();
                DesignInit(this.tabCtrlCompare, chkShowCompareRes.Checked);

                // Links the edited and compare controls both ways; tabControl2 is linked to the
                // compare control as well.
                tabControl.m_RelatedTabCtrl = this.tabCtrlCompare;
                tabCtrlCompare.m_RelatedTabCtrl = this.tabControl;

                tabControl2.m_RelatedTabCtrl = this.tabCtrlCompare;
                tabControl2.m_CompAnd2ndTab = true;
            }
        }

        /// <summary>
        /// Click fires after the box has toggled, so Checked is already the new state. Turning
        /// compare display on while the second stage is shown needs confirmation; on No the box is
        /// reverted and nothing else changes.
        /// </summary>
        private void chkShowCompareRes_OnClick(object sender, EventArgs e)
        {
            if(chkShowCompareRes.Checked && chkStage.Checked &&
                MessageBox.Show(Language.GetString(StringID.STR_FORM_EDITMAIN_STOP_STAGE2_2),
                                 Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
                    == DialogResult.No)
            {
                ((CheckBox)sender).Checked = false;
                return;
            }
            ShowHidechkStage(chkShowCompareRes.Checked);
            ShowHidetabCtrlCompare();
        }

        /// <summary>
        /// Compare display and second stage exclude each other. Showing: the box is disabled before
        /// being unticked, so chkStage_CheckedChanged moves the pages back without running its own
        /// layout. Hiding: the box is re-enabled only when locations differ and stays unticked.
        /// </summary>
        private void ShowHidechkStage(bool bShowCompare)
        {
            if(bShowCompare)
            {
                chkStage.Enabled = false;
                chkStage.Checked = false;
                if(tabControl2.Visible)
                    tabControl2.Hide();
            }
            else
            {
                if(!m_bIsTheSame)
                    chkStage.Enabled = true;
            }
        }

        /// <summary>
        /// The selection is synced before layout so the warning panel reflects the right page.
        /// </summary>
        private void ShowHidetabCtrlCompare()
        {
            SyncSelectedTab(tabControl, tabCtrlCompare);
            DesignInit(tabCtrlCompare, chkShowCompareRes.Checked);
        }

        /// <summary>
        /// Fills tabCtrlCompare in tabControl's page order with the compared set's forms, skipping
        /// pages the compared set lacks. Each form gets the compared set, the compare flag and its
        /// diff flags before it is shown.
        /// </summary>
        private void Set_TabPage_Data_ForComapre()
        {
            // When multiline, the display area height is read before the pages are cleared and is
            // used instead of the page height to centre each form.
            int tabCtrlTabAreaHeight = 0;
            if(this.tabCtrlCompare.Multiline)
            {
                tabCtrlTabAreaHeight = this.tabCtrlCompare.DisplayRectangle.Height;
            }

            tabCtrlCompare.TabPages.Clear();
            // The hidden control's window is made first, so the pages' windows are made inside it
            // at their real size, as .NET does.
            IntPtr hTabCtrl = tabCtrlCompare.Handle;

            for(int i = 0; i < tabControl.TabPages.Count; i++)
            {
                int key = (int)tabControl.TabPages[i].Tag;
                Tuple<Form_Interface, TabPage, TemplateType, int, List<int>> item = null;
                // Looked up by page id, matching the keys Get_TabPage_Data used for the
                // comparison.
                if(!m_TabCompDic.TryGetValue(key, out item)) continue;

                switch(item.Item3)
                {
                    case TemplateType.GENMap:
                        ((Form10_CommonMap)(item.Item1)).Order_ID = item.Item4;
                        ((Form10_CommonMap)(item.Item1)).InsertOrderID = item.Item5;
                        break;
                    case TemplateType.GENTable:
                        ((Form11_CommonTbl)(item.Item1)).Order_ID = item.Item4;
                        ((Form11_CommonTbl)(item.Item1)).InsertOrderID = item.Item5;
                        break;
                    case TemplateType.GENSing:
                        ((Form12_CommonItem)(item.Item1)).Order_ID = item.Item4;
                        break;
                    case TemplateType.GENRadio:
                        ((Form13_CommonSel)(item.Item1)).Order_ID = item.Item4;
                        break;
                    case TemplateType.GENTableEx:
                        ((Form14_CommonTbl)(item.Item1)).Order_ID = item.Item4;
                        ((Form14_CommonTbl)(item.Item1)).InsertOrderID = item.Item5;
                        break;
                    case TemplateType.GENSingEx:
                        ((Form15_CommonItem)(item.Item1)).Order_ID = item.Item4;
                        break;
                    default:
                        break;
                }

                tabCtrlCompare.TabPages.Add(item.Item2);
                item.Item1.TopLevel = false;
                item.Item1.Parent = item.Item2;
                item.Item1.Edit_Data = m_CompData;
                item.Item1.bForCompare = true;
                // Diff flags are set before the form is shown.
                SetTabDiffInfoForCompare(item);
                // As in Set_TabPage_Data: the page's window before the form's, not centred on the screen.
                IntPtr hPage = item.Item2.Handle;
                ((Form)item.Item1).StartPosition = FormStartPosition.Manual;

                item.Item1.Show();

                if(this.tabCtrlCompare.Multiline)
                {
                    Size targetSize = new Size(item.Item2.Size.Width, tabCtrlTabAreaHeight);
                    CommonFunc.CenterToContainer(item.Item1.Handle, targetSize);
                }
                else
                {
                    CommonFunc.CenterToContainer(item.Item1.Handle, item.Item2.Size);
                }
            }
        }

        /// <summary>
        /// Gives a compare form its per-item diff flags (six trues when its page has no entry) and
        /// its header flag, looked up by page id. For maps and tables the list is cut to the item
        /// count and the flags of each inserted table are appended after the host's own. Returns
        /// whether any entry was found.
        /// </summary>
        private bool SetTabDiffInfoForCompare(Tuple<Form_Interface, TabPage, TemplateType, int, List<int>> frm)
        {
            bool bIsDiff = false;
            frm.Item1.bDiffList = new List<bool> { true, true, true, true, true, true };

            int offset = 0;
            // Page id of this tab, category start plus index. Example: a table with index 2 gives
            // 59 + 2 = 61.
            int compareOffset = frm.Item4;
            int itemLen = 0;
            bool bIsGen = false;
            switch(frm.Item3)
            {
                case TemplateType.GENMap:
                    offset = 9;
                    compareOffset += offset;
                    bIsGen = true;
                    // Item count of the map, taken from the set this form shows.
                    itemLen = frm.Item1.Edit_Data.m_Info.m_ComTp1[frm.Item4].m_Map.m_nNum;
                    break;
                case TemplateType.GENTable:
                    offset = 59;
                    compareOffset += offset;
                    bIsGen = true;
                    itemLen = frm.Item1.Edit_Data.m_Info.m_ComTp2[frm.Item4].m_Tbl.m_nNum;
                    break;
                case TemplateType.GENSing:
                    offset = 79;
                    compareOffset += offset;
                    break;
                case TemplateType.GENRadio:
                    offset = 89;
                    compareOffset += offset;
                    break;
                case TemplateType.GENTableEx:
                    offset = 109;
                    compareOffset += offset;
                    bIsGen = true;
                    itemLen = frm.Item1.Edit_Data.m_Info.m_ComTp2_2[frm.Item4].m_Tbl.m_nNum;
                    break;
                case TemplateType.GENSingEx:
                    offset = 129;
                    compareOffset += offset;
                    break;
                case TemplateType.EXCType:
                    break;
                default:
                    return false;
            }

            if(tabCtrlCompare.m_DiffList.ContainsKey(compareOffset))
            {
                frm.Item1.bDiffList = tabCtrlCompare.m_DiffList[compareOffset];
                if(bIsGen)
                {
                    // Cuts the list to this table's own item count.
                    frm.Item1.bDiffList.RemoveRange(itemLen, frm.Item1.bDiffList.Count - itemLen);
                }
                bIsDiff = true;
            }
            if(tabCtrlCompare.m_DiffHdList.ContainsKey(compareOffset))
            {
                frm.Item1.IsHeaderDiff = true;
                bIsDiff = true;
            }
            // Fixed types, single-item categories and tables with nothing inserted are finished
            // here.
            if(frm.Item5.Count == 0 || !bIsGen)
            {
                return bIsDiff;
            }                    
            while(frm.Item1.bDiffList.Count < itemLen) frm.Item1.bDiffList.Add(true);
            // The list now has exactly itemLen entries, padded with true when shorter, so the
            // appended flags start right after the host's items.
            frm.Item1.bDiffList.RemoveRange(itemLen, frm.Item1.bDiffList.Count - itemLen);                    
            // Example: host table id 61 with 4 items and inserted table index 5 (id 64) with 3
            // items gives 7 flags, the last 3 taken from entry 64 when it exists, otherwise all
            // true.
            foreach(int order_id in frm.Item5)
            {
                int beforeOffset = order_id + offset;
                int beforeItemLen = 0;
                switch(frm.Item3)
                {
                    case TemplateType.GENMap:
                        beforeItemLen = frm.Item1.Edit_Data.m_Info.m_ComTp1[order_id].m_Map.m_nNum;
                        break;
                    case TemplateType.GENTable:
                        beforeItemLen = frm.Item1.Edit_Data.m_Info.m_ComTp2[order_id].m_Tbl.m_nNum;
                        break;
                    case TemplateType.GENTableEx:
                        beforeItemLen = frm.Item1.Edit_Data.m_Info.m_ComTp2_2[order_id].m_Tbl.m_nNum;
                        break;
                    default:
                        break;
                }

                if(tabCtrlCompare.m_DiffList.ContainsKey(beforeOffset))
                {
                    for(int j = 0; j < beforeItemLen; j++)
                    {
                        frm.Item1.bDiffList.Add(tabCtrlCompare.m_DiffList[beforeOffset][j]);
                    }

                    // Records which inserted ids belong to this host id.
                    if(tabCtrlCompare.m_InsertDiffList == null)
                    {
                        tabCtrlCompare.m_InsertDiffList = new Dictionary<int, List<int>>();
                    }

                    if(!tabCtrlCompare.m_InsertDiffList.Keys.Contains(compareOffset))
                    {
                        tabCtrlCompare.m_InsertDiffList.Add(compareOffset, new List<int> { beforeOffset });
                    }
                    else
                    {
                        tabCtrlCompare.m_InsertDiffList[compareOffset].Add(beforeOffset);
                    }
                    bIsDiff = true;
                }
                else
                {   // 基本データに存在しない場合は無条件でTRUEをセットする
                    for(int j = 0; j < beforeItemLen; j++)
                    {
                        frm.Item1.bDiffList.Add(true);
                    }
                }

                if(tabCtrlCompare.m_DiffHdList.ContainsKey(beforeOffset))
                {
                    // An empty header entry is added for the host so ShowCommentLabel shows the
                    // warning when the host tab is selected.
                    if(!tabCtrlCompare.m_DiffHdList.ContainsKey(compareOffset))
                    {
                        tabCtrlCompare.m_DiffHdList.Add(compareOffset, new List<bool>());
                    }

                    frm.Item1.IsHeaderDiff = true;
                    bIsDiff = true;
                }
            }

            return bIsDiff;
        }

        /// <summary>
        /// Switches tabControl between one row and all rows and grows it by TAB_HEAD_HEIGHT per
        /// extra row, then moves the lower control (compare first, otherwise second stage) below it
        /// with its own height recomputed; unticking restores the recorded Y and height.
        /// </summary>
        public void chkAllTab_CheckedChanged(object sender, EventArgs e)
        {
            this.AutoScroll = false;
            if(this.chkAllTab.Checked)
            {
                SetTabControlMultiline(tabControl, true);
                int Offset = (tabControl.RowCount - 1) * TAB_HEAD_HEIGHT;
                tabControl.Height = this.TabCtrlHeight + Offset;
                if(this.chkShowCompareRes.Checked)
                {
                    // The lower control's Y uses tabControl's extra rows, read before Offset is
                    // reused for its own rows.
                    tabCtrlCompare.Location = new Point(tabCtrlCompare.Location.X, this.TabCtrlY + Offset);
                    SetTabControlMultiline(tabCtrlCompare, true);
                    Offset = (tabCtrlCompare.RowCount - 1) * TAB_HEAD_HEIGHT;
                    tabCtrlCompare.Height = this.TabCtrlHeight + Offset;
                }
                else if(this.chkStage.Checked)
                {
                    tabControl2.Location = new Point(tabControl2.Location.X, this.TabCtrlY + Offset);
                    SetTabControlMultiline(tabControl2, true);
                    Offset = (tabControl2.RowCount - 1) * TAB_HEAD_HEIGHT;
                    tabControl2.Height = this.TabCtrlHeight + Offset;
                }
            }
            else
            {
                SetTabControlMultiline(tabControl, false);
                tabControl.Height = this.TabCtrlHeight;
                if(this.chkShowCompareRes.Checked)
                {
                    tabCtrlCompare.Location = new Point(tabCtrlCompare.Location.X, this.TabCtrlY);
                    SetTabControlMultiline(tabCtrlCompare, false);
                    tabCtrlCompare.Height = this.TabCtrlHeight;
                }
                else if(this.chkStage.Checked)
                {
                    tabControl2.Location = new Point(tabControl2.Location.X, this.TabCtrlY);
                    SetTabControlMultiline(tabControl2, false);
                    tabControl2.Height = this.TabCtrlHeight;
                }
            }
            SetCommentLabelDesign();
            SetEitMainFormSize();
        }

        /// <summary>
        /// Writes the displayed tab order into m_editData.m_TabOrder and the database; does nothing
        /// in view mode.
        /// </summary>
        public void SaveTabOrder()
        {
            if(CommonFunc.GetViewMode())
                return;

            UpdateTabOrder();

            DbControl.SetTabOrderToDb(m_editData);
        }

        /// <summary>
        /// Show at the end makes the control visible even if it was hidden before.
        /// </summary>
        private void SetTabControlMultiline(TabCtrol tab, bool flag)
        {
            tab.Hide();
            tab.Multiline = flag;
            tab.Show();
        }

        /// <summary>
        /// Width follows tabControl's right edge; height follows the lowest shown tab control, plus
        /// room for the warning panel when a lower control is shown. If either exceeds the screen's
        /// working area the form is clamped to it and scrolls. Example: tabControl alone at Y 147
        /// with height 396 has bottom 543, giving a height of 543 + 39 = 582.
        /// </summary>
        private void SetEitMainFormSize()
        {           
            Rectangle workingRectangle = Screen.GetWorkingArea(this);
            int formHeight = 0;
            int formWidth = tabControl.Right + WIDTH_OFFSET;
            if(this.chkShowCompareRes.Checked)
            {
                formHeight = tabCtrlCompare.Bottom + HEIGHT_OFFSET + WARNING_MSG_HEIGHT;
            }
            else if(this.chkStage.Checked)
            {
                formHeight = tabControl2.Bottom + HEIGHT_OFFSET + WARNING_MSG_HEIGHT;
            }
            else
            {
                formHeight = tabControl.Bottom + HEIGHT_OFFSET;
            }
            // Example: a required height of 1010 on a working area 900 high, with the width
            // fitting, gives size (formWidth, 900) and turns scrolling on.
            if(formHeight > workingRectangle.Height ||
                formWidth > workingRectangle.Width)
            {
                this.AutoScroll = true;
                if(formHeight > workingRectangle.Height &&
                    formWidth > workingRectangle.Width)
                {
                    this.Size = new Size(workingRectangle.Width, workingRectangle.Height);
                }
                else if(formHeight > workingRectangle.Height)
                {
                    this.Size = new Size(formWidth, workingRectangle.Height);
                }
                else
                {
                    this.Size = new Size(workingRectangle.Width, formHeight);
                }
            }
            else
            {
                this.AutoScroll = false;
                this.Size = new Size(formWidth, formHeight);
            }
        }

        /// <summary>
        /// Returning to this form closes any pop-up input form left open; errors are ignored.
        /// </summary>
        private void Form_EditMain_Activated(object sender, EventArgs e)
        {
            try
            {
                CloseAllScrollForm();
            }
            catch(Exception) { }
        }

        /// <summary>
        /// Disposes the pop-up forms if any is still open without a result, then, unless
        /// IsOverReOpenArea is set, replaces ScrollForm with an empty struct. Exceptions are
        /// swallowed and the result is true in every case.
        /// </summary>
        private bool CloseAllScrollForm()
        {
            try
            {
                // Disposal happens only while some form is still open; closed forms keep their
                // references until the struct is replaced below.
                if(!ScrollForm.IsClosedNomally) ScrollForm.HasScroll = false;
                if(!ScrollForm.IsOverReOpenArea) ScrollForm = new ScrollForms();
            }
            catch(Exception) { }
            return true;
        }
    }
}
