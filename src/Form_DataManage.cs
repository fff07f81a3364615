/*
 * Main window of the ECU data manager. It shows the selected machine and lists that machine's
 * stored data sets from DbControl in cbDataList, kept in step with m_comList, and runs editing,
 * file import and export, and transmit and receive of those sets. Load opens the database and
 * picks the UI language, Shown restores the last used set or asks for a machine, and FormClosed
 * saves the selection and settings, closes the database and stops background work. A 500 ms UI
 * timer and a background thread track whether a K-line or a CAN line is attached, through the
 * shared CommonFunc.ecuCommLine. Both are stopped around every ECU transfer and the edit dialog,
 * then restarted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace TorsaRo
{
    public class Form_DataManage : Form
    {
        /// <summary>
        /// File extension without the dot, used by the import and export dialogs and to build
        /// export paths of the form folder\name.Fsd.
        /// </summary>
        private const String FileExtName = "Fsd";

        /// <summary>
        /// Runs on the UI thread; each tick calls MainComTimerProc, which re-evaluates
        /// CommonFunc.ecuCommLine from the connection flags that the background check thread keeps
        /// refreshing.
        /// </summary>
        private System.Windows.Forms.Timer m_MainComTimer;

        //Live-monitor
        private Form_LiveMonitor _liveMonitorForm = null;

        private System.ComponentModel.IContainer components;
        private MenuStrip menuMain;
        private ToolStripMenuItem menuLang;
        private ToolStripMenuItem menuLang_Jap;
        private ToolStripMenuItem menuLang_Eng;
        private RadioButton rdEditData;
        private RadioButton rdCommEcu;
        private Button btnEditSt;
        private Button btnDataIm;
        private Button btnDataEx;
        private GroupBox grpSelData;
        private TextBox txtComment;
        private ComboBox cbDataList;
        private Label lblDataNameTitle;
        private Label lblComment;
        private Label lblDataDateTitle;
        private Button btnMacChg;
        private Label lblMdlYearTitle;
        private Label lblMacNameTitle;
        private Button btnTranSt;
        private Button btnRecvSt;
        private   Label lblMdlYear;
        private   Label lblMacName;
        private   Label lblDataDate;
        private   ProgressBar pbProcess;
        private   ToolStripMenuItem menuFile;
        private   ToolStripMenuItem menuFile_SelComLine;
        private   Label lblPortName;
        private   Label lblUnitTitle;
        private   Label lblUnit;
        private   ToolStripMenuItem menuFile_Exit;
        private   ToolStripMenuItem editOptionsToolStripMenuItem;
        private ToolStripMenuItem menuFile_ExportMac;
        private Button btn_LiveMonitor;

        /// <summary>
        /// Folder used by multi-data export. It starts as the Documents folder, is replaced from
        /// saved settings on Load, and takes whatever folder the export selection dialog returns,
        /// even when that dialog is cancelled.
        /// </summary>
        public string ExportFolder { get; set; }
        /// <summary>
        /// Start folder for the machine package export; menuFile_ExportMac_Click stores the folder
        /// reported after each export attempt.
        /// </summary>
        public string ModelFileExportFolder { get; set; }
        /// <summary>
        /// Loaded from and saved with the settings object; this form only carries the value.
        /// </summary>
        public string ModelFileImportFolder { get; set; }

        /// <summary>
        /// Currently selected machine. An m_nMacId of -1 is the no-machine case: the data list
        /// stays empty and the live monitor button is disabled. DoMachineSelect replaces the whole
        /// object rather than editing it.
        /// </summary>
        public MachineInfo m_macNow = new MachineInfo();
        /// <summary>
        /// Header records of the current machine's data sets. Entry i is shown as combo item i, and
        /// entry 0 is handled as the machine's default set: exports rename it, editing it is
        /// restricted, and multi-export deletion skips it.
        /// </summary>
        List<CommonData> m_comList = new List<CommonData>();

        /// <summary>
        /// Polled by the check thread for port presence; SwitchConnectLine reads its KLineConnect
        /// flag and the line selection dialog receives it.
        /// </summary>
        private CommunicationFunc m_Kline = new CommunicationFunc();
        /// <summary>
        /// Polled by the check thread for CAN devices; SwitchConnectLine reads its CanDeviceConnect
        /// flag and the line selection dialog receives it.
        /// </summary>
        private UDSonCan m_UDSonCan = new UDSonCan();
        /// <summary>
        /// Reads the machine's default DBC file in UpdateLiveMonitorInfo; the result is judged
        /// through CommonFunc.monInfoDict, which LiveMonitor_Click tests for emptiness.
        /// </summary>
        private DbcFileControl _dbcCtrl = new DbcFileControl();

        public CommunicationUDSonCanFunc comFunc = new CommunicationUDSonCanFunc(true);
        /// <summary>
        /// Null while no check thread runs; StopConnectionCheckThread treats null as already
        /// stopped and sets it back to null after stopping.
        /// </summary>
        private Thread connectionCheckThread { get; set; }
        
        //ローカライズ対応
        private void Init_Control_String()
        {

            // In view mode the title also carries the read-only marker and the view number ahead
            // of the version text.
            if (CommonFunc.GetViewMode())
            {
                this.Text = Application.ProductName + Language.GetString(StringID.STR_FORM_READ_ONLY_MODE) + "---" + CommonFunc.GetViewNum().ToString() + CommonFunc.GetVerInfo();
            }
            else
            {
                this.Text = Application.ProductName + CommonFunc.GetVerInfo();
            }
            // Every caption is looked up through Language, so this must run after Language.Init
            // has chosen the table; UpdateStringTable keeps that order.
            menuFile.Text = Language.GetString(StringID.STR_MENU_MAIN_FILE);
            menuFile_SelComLine.Text = Language.GetString(StringID.STR_MENU_MAIN_FUNCTION);
            menuFile_Exit.Text = Language.GetString(StringID.STR_MENU_MAIN_FILE_EXIT);

           menuFile_ExportMac.Text = Language.GetString(StringID.STR_MENU_MAIN_MAC_EXPORT);

            menuLang.Text = Language.GetString(StringID.STR_MENU_MAIN_LANGUAGE);
            menuLang_Eng.Text = Language.GetString(StringID.STR_MENU_MAIN_LANGUAGE_E);
            menuLang_Jap.Text = Language.GetString(StringID.STR_MENU_MAIN_LANGUAGE_J);

            lblMdlYearTitle.Text = Language.GetString(StringID.STR_FORM_COMMON_MAC_YEAR);
            lblMacNameTitle.Text = Language.GetString(StringID.STR_FORM_COMMON_MAC_NAME);
            lblUnitTitle.Text = Language.GetString(StringID.STR_FORM_COMMON_MAC_UNIT);
            btnMacChg.Text = Language.GetString(StringID.STR_FORM_DATAMANAGE_MAC_CHANGE);

            grpSelData.Text = Language.GetString(StringID.STR_FORM_COMMON_DATAMG_INFO);
            lblDataNameTitle.Text = Language.GetString(StringID.STR_FORM_COMMON_DATA_NAME);
            lblDataDateTitle.Text = Language.GetString(StringID.STR_FORM_COMMON_DATA_DATE);
            lblComment.Text = Language.GetString(StringID.STR_FORM_COMMON_DATA_MEMO);

            rdEditData.Text = Language.GetString(StringID.STR_FORM_DATAMANAGE_EDIT_DATA);
            rdCommEcu.Text = Language.GetString(StringID.STR_FORM_DATAMANAGE_COMM_ECU);
            btnEditSt.Text = Language.GetString(StringID.STR_FORM_DATAMANAGE_EDIT_START);
            btnDataIm.Text = Language.GetString(StringID.STR_FORM_DATAMANAGE_DATA_IMPORT);
            btnDataEx.Text = Language.GetString(StringID.STR_FORM_DATAMANAGE_DATA_EXPORT);
            btnTranSt.Text = Language.GetString(StringID.STR_FORM_DATAMANAGE_TRAN_START);
            btnRecvSt.Text = Language.GetString(StringID.STR_FORM_DATAMANAGE_RECV_START);

            // Each language switch resets the port label to the unconnected text; during K-line
            // transfers UpdateLabelPortName overwrites it with the port name.
            lblPortName.Text = Language.GetString(StringID.STR_FORM_DATAMANAGE_PORT_UNCONN);
            editOptionsToolStripMenuItem.Text = Language.GetString(StringID.STR_MENU_MAIN_EDIT_OPTIONS);
            btn_LiveMonitor.Text = Language.GetString(StringID.STR_FORM_DATAMANAGE_LIVE_MONITOR);
        }

        public Form_DataManage()
        {
            // Controls must exist before the timer and thread start, because later handlers touch
            // them.
            InitializeComponent();

            // 接続確認
             m_MainComTimer = new System.Windows.Forms.Timer();
            // The timer is created and enabled here, so connection checking runs from construction
            // onward, before Load opens the database.
            m_MainComTimer.Tick += new EventHandler(this.MainComTimerProc);
            m_MainComTimer.Interval = 500;
            m_MainComTimer.Enabled = true;

            // Calls Start on the already enabled timer and launches the background check thread;
            // FormClosed makes the matching stop call.
            StartTimerAndThread();

            // Fallback folders for a first run; Form_DataManage_Load overwrites them only when the
            // saved settings load successfully.
            ExportFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            ModelFileExportFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            ModelFileImportFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        /// <summary>
        /// Form Load handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_DataManage_Load(object sender, System.EventArgs e)
        {
            //多言語対応
            DbControl.Open();
            // -1 means no language stored yet; the OS language is then used and written back, so
            // later starts skip this branch.
            Int32 nLangId = DbControl.GetLanguageSetting();
            if (nLangId == -1)
            {
                nLangId = Language.GetOsLanguage();
                DbControl.SetLanguageSetting(nLangId);
            }
            // Id 1 selects Japanese and any other id English. The check marks set here are what
            // UpdateStringTable reads to choose the string table.
            if (nLangId == 1)
            {
                this.menuLang_Eng.Checked = false;
                this.menuLang_Jap.Checked = true;
            }
            else
            {
                this.menuLang_Eng.Checked = true;
                this.menuLang_Jap.Checked = false;
            }

            // Must follow the check mark update, because UpdateStringTable decides the language
            // from menuLang_Jap.Checked.
            UpdateStringTable();

            ZALLALORSetting hSetting = new ZALLALORSetting(this);

            // Saved folders replace the constructor defaults only when Load reports success;
            // otherwise the Documents folder stays.
            if (hSetting.Load())
            {
                ExportFolder = hSetting.ExportFolder;
                ModelFileExportFolder = hSetting.ModelExportFolder;
                ModelFileImportFolder = hSetting.ModelImportFolder;
            }
            // The port label is hidden from the start, whatever text it holds.
            lblPortName.Visible = false;
        }

        /// <summary>
        /// Form Shown handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_DataManage_Shown(object sender, EventArgs e)
        {
            // Restores the set used when the program last closed, following the chain stored data
            // id, then machine id, then machine info and data list. A -1 at any step falls through
            // to the no-data branch.
            Int32 nDataId = DbControl.GetPrevDataId();

            Int32 nMacId;
            // Start values that stay as the no-result markers when GetMacSetId does not find the
            // data id.
            Byte byMacSetId = 0xFF;
            bool bRet = false;
            nMacId = -1;
            if (nDataId != -1)
            {
                DbControl.GetMacSetId(nDataId, ref nMacId, ref byMacSetId);
                if (nMacId != -1)
                {
                    if (DbControl.GetMachineInfo(nMacId, m_macNow, m_comList))
                    {
                        bRet = true;
                    }
                }
            }

            if (bRet)
            {
                // The labels are filled from the restored machine before the list, so the header
                // matches the sets shown.
                lblMdlYear.Text = m_macNow.m_dtModelYear.Year.ToString();
                lblMacName.Text = m_macNow.m_strMacName;
                lblUnit.Text = m_macNow.m_strUnitName;

                // UpdateDataList selects item 0; the loop then moves the selection to the entry
                // whose data id matches the remembered one. If that set no longer exists, item 0
                // stays selected.
                UpdateDataList(m_comList);
                for (int i = 0; i < m_comList.Count; i++)
                {
                    if (m_comList[i].m_nDataId == nDataId)
                    {
                        cbDataList.SelectedIndex = i;
                    }
                }
                // Button states depend on the list count and view mode, so they are set only after
                // the list is filled.
                UpdateBtnEnable();
            }
            else
            {
                // In view mode nothing can be selected or created, so having no restorable data
                // closes the form after the error message.
                if (CommonFunc.GetViewMode())
                {
                    MessageBox.Show(Language.GetString(StringID.STR_MSG_PROC_NO_DATA_ERR), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Close();
                }
                else
                {
                    // Running the tick handler once here sets ecuCommLine from the current
                    // connection flags before the machine dialog opens, instead of waiting for the
                    // first timer tick.
                    MainComTimerProc(null, null); // DBにCM3が登録された前に接続したら、m_macNow.nMacId == -1なのでSelectMacForm云を処理はこちらにするため.
                    DoMachineSelect();
                }
            }

            //Live-monitor信息設定
            UpdateLiveMonitorInfo();
        }

        /// <summary>
        /// Form FormClosed handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_DataManage_FormClosed(object sender, FormClosedEventArgs e)
        {
            // With an empty list the index is -1, so the range check skips storing a previous data
            // id.
            Int32 nIndex = cbDataList.SelectedIndex;
            if (nIndex >= 0 && nIndex < m_comList.Count)
            {
                DbControl.SetPrevDataId(m_comList[nIndex].m_nDataId);
            }

            // The selection and the settings are written before DbControl.Close, while the
            // database is still open.
            ZALLALORSetting hSetting = new ZALLALORSetting(this);
            hSetting.Save();

            DbControl.Close();

            //スレッド終了
            StopTimerAndThread();
          }

        private void btnMacChg_Click(object sender, EventArgs e)
        {
            // The machine cannot change while the live monitor is open; LiveMonitorIsShowing(true)
            // shows the warning itself.
            if (LiveMonitorIsShowing(true)) return;
            //機種変更ボタンクリック
            Int32 defId = m_macNow.m_nMacId;
            // DoMachineSelect may replace m_macNow, so the old id is taken first.
            DoMachineSelect();
            // The DBC information is reloaded only when the machine id changed. A cancelled dialog
            // that resets m_macNow also counts whenever the new object's id differs from the old
            // one.
            if (defId != m_macNow.m_nMacId)
            {
                //更新Live-monitor信息
                UpdateLiveMonitorInfo();
            }
        }
               
        private void btnEditSt_Click(object sender, EventArgs e)
        {
            // The editor is created before the checks, since CanEditDataName may need setting on
            // it.
            Form_EditMain frm = new Form_EditMain();
            FST_Data editData = new FST_Data();
            Int32 nUserIndex = cbDataList.SelectedIndex;
            // Fails for no selection (-1) or when the database lookup fails; nothing opens then.
            if (!GetSelectedData(editData, nUserIndex))
            {
                return;   
            }

            //コピー元のIDがデフォルトでないか確認
            if (CommonFunc.GetViewMode() == false)
            {
                // Set id 0 marks the default data set, which is what this check looks for.
                var cmpId = editData.m_User.m_Com.m_nSetId;
                // 31 entries are the default plus 30 user sets, the same cap that import and
                // UpdateBtnEnable apply. At the cap, editing the default is refused, and a user
                // set opens after an overwrite warning with its name locked through
                // CanEditDataName.
                if (m_comList.Count >= 31)
                {
                    if (cmpId == 0)
                    {
                        MessageBox.Show(Language.GetString(StringID.STR_MSG_EDIT_DEFAULT_DATA_ERR), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    else
                    {
                        MessageBox.Show(Language.GetString(StringID.STR_MSG_OPEN_OVERWRITE_WARN).Replace("%s", m_comList[nUserIndex].DataName), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        frm.CanEditDataName = false;
                    }
                }
                else
                {
                    // Below the cap, the default set may be edited after a warning only.
                    if (cmpId == 0)
                    {
                        MessageBox.Show(Language.GetString(StringID.STR_MSG_EDIT_DEFAULT_DATA_WARN), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }

            // m_Base gets a copy of the loaded user data before editing starts. The editor
            // receives this form through m_DataManage, and this form's public DataManageUpdate
            // saves edited data.
            editData.m_Base.CopyFrom(editData.m_User);
            frm.Edit_Data = editData;
            frm.m_DataManage = this;

            // The main form is hidden and connection checking is stopped while the modal editor
            // runs; both come back after ShowDialog returns.
            this.Visible = false;
            // 編集へ
            StopTimerAndThread();
            frm.ShowDialog();
            this.Visible = true;
            StartTimerAndThread();
        }

        /// <summary>
        /// Timer and Thread Stop
        /// </summary>
        public bool StopTimerAndThread()
        {
            //時間監視スレッド終了
            StopTimer();

            //ポート監視スレッド終了
            StopConnectionCheckThread();
            // Returns true in every case; by then the check thread has ended, because the stop
            // waits for it.
            return true;
        }

        /// <summary>
        /// Timer and Thread Start
        /// </summary>
        public bool StartTimerAndThread()
        {
            //時間監視開始
            StartTimer();

            //ポート監視スレッド開始
            StartConnectionCheckThread();
            // Each call creates a new check thread and overwrites connectionCheckThread, so
            // callers pair it with a preceding StopTimerAndThread.
            return true;
        }

        private void btnDataIm_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            String szFolder = "";
            String szFileName = "";
            String txt;

            //前回のパスがなかったら、自分の文書フォルダ
            GetFolderFileName(ref szFolder, ref szFileName);

            // The dialog opens in the folder of the last imported or exported file, or in
            // StartupPath\UserData when no path is stored or its folder no longer exists.
            dlg.Multiselect = false;
            dlg.InitialDirectory = szFolder;
            dlg.DefaultExt = FileExtName;       //デフォルト拡張子
            dlg.Filter = "Fi Setting Data(*.Fsd)|*.Fsd";         //フィルタ

            txt = Language.GetString(StringID.STR_FORM_DATAMANAGE_DATA_IMPORT);
            dlg.Title  = Application.ProductName + " " + txt;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                FST_Data impData = new FST_Data();
                //cbDataList.Items.Count = 0の場合の対応のつもり
                //UpdateBtnEnable()で一時的に基本データを登録すれば解消する。
                //とりあえず、NGプログラムNGベースラインの対応のために作成。
                if (!GetSelectedData(impData, 0))
                {
                    return;
                }
                // Read loads the file into impData, which was first filled with the machine and
                // the default set at index 0. On IdentifyErr the message shows the year, name and
                // unit held in impData.m_Info.
                var retErr = impData.Read(dlg.FileName);

                if (retErr == ReadError.NoErr)
                {
                    // Duplicate check: when any stored set compares equal to the imported data,
                    // that set is selected and the import ends without touching the database.
                    FST_Data sQL_Data = new FST_Data();

                    // ①読み込んだユーザーデータの比較内容が、他のユーザーデータと同じでをチェック
                    for (Int32 i = 0; i < cbDataList.Items.Count; i++)
                    {
                        GetSelectedData(sQL_Data, i);
                        if (sQL_Data.m_User.Compare(impData.m_User, impData.m_Info) == true)
                        {
                            txt = Language.GetString(StringID.STR_MSG_IMPT_COMPARED_INFO);
                            txt = txt.Replace("%s", sQL_Data.m_User.m_Com.DataName);
                            MessageBox.Show(txt, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            cbDataList.SelectedIndex = i;
                            return;
                        }
                    }

                    // ②読み込んだユーザーデータの機種名カテゴリーが、他のユーザーと同じかどうかをチェックし、
                    //   同じなら、カテゴリーのセットIDと同じにする
                    Int32 nMacId;
                    Int32 nDataId;
                    Byte bySetId;
                    String szDataName;
                    Boolean bIsOverwrite;

                    // The target machine id is taken from the file's machine information, not from
                    // m_macNow.
                    nMacId = impData.m_Info.m_Mac.m_nMacId;
                    nDataId = -1;
                    bySetId = 0xFF;
                    szDataName = impData.m_User.m_Com.DataName;
                    // Returns whether the name already exists for that machine; the existing set's
                    // data id and set id come back through the ref arguments for an overwrite to
                    // reuse.
                    bIsOverwrite = DbControl.CheckDataName(nMacId, szDataName, ref nDataId, ref bySetId);

                    if (bIsOverwrite == true)
                    {
                        String strMessage = Language.GetString(StringID.STR_MSG_SAVE_OVERWRITE_WARN);
                        strMessage = strMessage.Replace("%s", szDataName);
                        // The default button is No. Answering No opens the name dialog on impData.
                        // Cancel aborts; otherwise the ids are re-read from impData, and a data id
                        // of -1 turns the overwrite into a new set.
                        if (MessageBox.Show(strMessage, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                        {
                            //キャンセル時はユーザーデータ名入力フォームを出す
                            Form_InputDataName frm = new Form_InputDataName()
                            {
                                MachineData = impData,
                                InputTargetMessage = Language.GetString(StringID.STR_FORM_INPUTNAME_MESSAGE_2)
                            };
                            frm.ShowDialog();
                            if (frm.DialogResult == DialogResult.Cancel)
                            {
                                return; //キャンセルがクリックされた時は中止する
                            }
                            nDataId = impData.m_User.m_Com.m_nDataId;
                            bySetId = impData.m_User.m_Com.m_nSetId;
                            if (nDataId == -1)
                            {
                                bIsOverwrite = false;
                            }
                        }
                    }
                    else
                    {
                        // A new set takes the next set id; 0xFF or any value above 30 means all 30
                        // user slots are in use, and the import stops.
                        bySetId = DbControl.GetNextSetId(nMacId);
                        if (bySetId == 0xFF || bySetId > 30)
                        {
                            MessageBox.Show("ユーザー・データが既に３０個登録しました。それ以上の追加はできません。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                    // The ids, machine and timestamp are stamped before saving, so an overwrite
                    // keeps the existing set's ids while a new set carries the data id left at -1.
                    impData.m_User.m_Com.m_nSetId = bySetId;
                    impData.m_User.m_Com.m_nMacId = nMacId;
                    impData.m_User.m_Com.m_nDataId = nDataId;
                    impData.m_User.m_Com.m_dtDataDate = System.DateTime.Now;

                    //DB登録
                    if (DbControl.UpdateUserData(impData) == true)
                    {
                        // For an overwrite, the list entry with the same data name is updated in
                        // place, then the combo is rebuilt and that entry reselected.
                        if (bIsOverwrite == true)
                        {
                            Int32 nIdx = 0;
                            for (; nIdx < m_comList.Count; nIdx++)
                            {
                                if (m_comList[nIdx].DataName == impData.m_User.m_Com.DataName)
                                {
                                    break;
                                }
                            }
                            // 上書き処理
                            m_comList[nIdx].CopyFrom(impData.m_User.m_Com);
                            UpdateDataList(m_comList);
                            cbDataList.SelectedIndex = nIdx;
                        }
                        else
                        {
                            // 新規作成
                            m_comList.Add(impData.m_User.m_Com);
                            // A new set is appended, so it becomes the last combo item; buttons
                            // are refreshed because the count may have reached the 31-entry cap.
                            UpdateDataList(m_comList);
                            cbDataList.SelectedIndex = cbDataList.Items.Count - 1;
                            UpdateBtnEnable();
                        }

                        // Storing the file path makes the next import dialog open in this folder.
                        DbControl.SetFilePath(dlg.FileName);
                        szFileName = Path.GetFileName(dlg.FileName);
                        txt = Language.GetString(StringID.STR_MSG_IMPT_FINISH_INFO);
                        txt = txt.Replace("%s1", szFileName);
                        txt = txt.Replace("%s2", impData.m_User.m_Com.DataName);
                        MessageBox.Show(txt, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                    }
                    else
                    {
                        //dB登録失敗
                        txt = Language.GetString(StringID.STR_MSG_IMPT_DATABASE_ERR);
                        MessageBox.Show(txt, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }
                else
                {
                    // Each listed read error gets its own message; a ReadError value not handled
                    // by a case shows nothing.
                    szFileName = Path.GetFileName(dlg.FileName);
                    switch (retErr)
                    {
                        case ReadError.FileIOErr:
                            txt = Language.GetString(StringID.STR_MSG_IMPT_FILEIO_ERR);
                            txt = txt.Replace("%s", szFileName);
                            MessageBox.Show(txt, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                        case ReadError.IdentifyErr:
                            // The placeholders %s1 to %s4 receive the file name, model year,
                            // machine name and unit in that order.
                            txt = Language.GetString(StringID.STR_MSG_IMPT_IDENTIFY_ERR);
                            txt = txt.Replace("%s1", szFileName);
                            txt = txt.Replace("%s2", impData.m_Info.m_Mac.m_dtModelYear.Year.ToString());
                            txt = txt.Replace("%s3", impData.m_Info.m_Mac.m_strMacName);
                            txt = txt.Replace("%s4", impData.m_Info.m_Mac.m_strUnitName);
                            MessageBox.Show(txt, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                        case ReadError.SchemaErr:
                            txt = Language.GetString(StringID.STR_MSG_IMPT_SCHEMA_ERR);
                            txt = txt.Replace("%s", szFileName);
                            MessageBox.Show(txt, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                        case ReadError.FileFormatErr:
                            txt = Language.GetString(StringID.STR_MSG_IMPT_FILEFORMAT_ERR);
                            txt = txt.Replace("%s", szFileName);
                            MessageBox.Show(txt, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Export the Default Set Data.
        /// </summary>
        /// <returns></returns>
        private Boolean DefaultDataExport()
        {
            String strMessage = "";
            SaveFileDialog dlg = new SaveFileDialog();
            // The suggested name is the localized default-data name plus the extension, so the
            // file name and the exported data name match.
            String strDefaultFileName = string.Format("{0}.{1}", Language.GetString(StringID.STR_FORM_DATAMANAGE_COM_DATA_NAME), FileExtName);
            dlg.InitialDirectory = ExportFolder;
            dlg.FileName = strDefaultFileName;
            dlg.DefaultExt = FileExtName;       //デフォルト拡張子
            dlg.Filter = "Fi Setting Data(*.Fsd)|*.Fsd";        //フィルタ
            strMessage = Language.GetString(StringID.STR_FORM_DATAMANAGE_DATA_EXPORT);
            dlg.Title = Application.ProductName + " " + strMessage;
            // Cancel returns false before any database access.
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                //キャンセルが押された時の処理
                return false;
            }

            // Filled from index 0, the machine's default set, after the dialog closes.
            FST_Data expData = new FST_Data();
            // A name other than the suggested one still gets written, after a warning that the
            // name was changed.
            if (strDefaultFileName.Length > 0 && strDefaultFileName != Path.GetFileName(dlg.FileName))
            {
                strMessage = Language.GetString(StringID.STR_MSG_EXPT_NAME_CHANGED);
                MessageBox.Show(strMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            //この機種の基本データを取得
            if (!GetSelectedData(expData, 0))
            {
                // Index 0 missing, or the machine or set lookup failing, ends the export with a
                // database error.
                CommonFunc.ErrorLogging("DB access Error.");
                
                strMessage = Language.GetString(StringID.STR_MSG_EXPT_DB_ACCESS_ERR);
                MessageBox.Show(strMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // The name and comment are replaced with the localized default labels in the written
            // file only; the database record is not updated here.
            expData.m_User.m_Com.DataName = Language.GetString(StringID.STR_FORM_DATAMANAGE_COM_DATA_NAME);
            expData.m_User.m_Com.Comment = Language.GetString(StringID.STR_FORM_DATAMANAGE_COM_COMMENT);
            if (expData.Write(dlg.FileName) == true)
            {
                // Remembering the written path makes the next import dialog open in this folder.
                DbControl.SetFilePath(dlg.FileName);
                strMessage = Language.GetString(StringID.STR_MSG_EXPT_FINISH_INFO);
                strMessage = strMessage.Replace("%s", Path.GetFileName(dlg.FileName));
                MessageBox.Show(strMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                CommonFunc.ErrorLogging("Write File Error.");
               
                strMessage = Language.GetString(StringID.STR_MSG_EXPT_DB_ACCESS_ERR);
                MessageBox.Show(strMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Export Multiple Set Data.
        /// </summary>
        /// <returns></returns>
        private Boolean MultiDataExport()
        {
            String strMessage = "";
            String strDefaultFileName = "";
            Boolean bRet = false;
            // Original names that contained characters not allowed in file names, collected for
            // the warning after the loop.
            List<String> lstNotExportCharFileName = new List<String>();
            Boolean bExportFileNameChanged = false;

            // Counts checked rows; the dialog's rows line up with m_comList by index, and row 0 is
            // the default set.
            Int32 nSelectCount = 0;
            List<String> lstExportErrFileName = new List<String>();

            // The dialog gets the list and the current export folder; the folder it reports is
            // stored before the result is checked.
            Form_SelExportData frmSelExpDt = new Form_SelExportData(m_comList, ExportFolder);
            frmSelExpDt.ShowDialog();

            ExportFolder = frmSelExpDt.ExportFolder;

            if (frmSelExpDt.DialogResult != DialogResult.OK)
            {
                return false;
            }

            // Each checked row is exported on its own; failures are collected and the loop
            // continues.
            for (int i = 0; i < frmSelExpDt.dgvExportData.Rows.Count; i++)
            {
                if ((Boolean)frmSelExpDt.dgvExportData.Rows[i].Cells["ColCheckBox"].Value == true)
                {
                    nSelectCount++;
                    FST_Data expData = new FST_Data();

                    if (GetSelectedData(expData, i) == false)
                    {
                        lstExportErrFileName.Add(m_comList[i].DataName);
                    }
                    else
                    {
                        // Row 0 is the default set; its name and comment become the localized
                        // labels, as in DefaultDataExport.
                        if (i == 0)
                        {
                            expData.m_User.m_Com.DataName = Language.GetString(StringID.STR_FORM_DATAMANAGE_COM_DATA_NAME);
                            expData.m_User.m_Com.Comment = Language.GetString(StringID.STR_FORM_DATAMANAGE_COM_COMMENT);
                        }

                        //ファイル出力
                        //出力先フォルダはダイアログで指定する。
                        strDefaultFileName = m_comList[i].DataName;
                        if (i == 0)
                        {
                            strDefaultFileName = Language.GetString(StringID.STR_FORM_DATAMANAGE_COM_DATA_NAME);
                        }

                        String strExpName = strDefaultFileName;
                        // Returns true when characters were replaced; the cleaned name becomes the
                        // file name and both name warnings are raised later.
                        if (CommonFunc.ReplaceIlleagalChar(ref strExpName) == true)
                        {
                            lstNotExportCharFileName.Add(strDefaultFileName);
                            strDefaultFileName = strExpName;
                            bExportFileNameChanged = true;
                            bRet = true;
                        }

                        String strFilePath = string.Format("{0}\\{1}.{2}", ExportFolder, strDefaultFileName, FileExtName);
                        // Existing files are never overwritten: with Data.Fsd and Data (1).Fsd
                        // present, count goes from 1 to 2 and the set is written as Data (2).Fsd.
                        if (File.Exists(strFilePath) == true)
                        {
                            int count = 1;
                            while (File.Exists(string.Format("{0}\\{1} ({2}).{3}", ExportFolder, strDefaultFileName, count, FileExtName)) == true)
                            {
                                count++;
                            }
                            //上記のforを入れれば、以下のような形で出力できる
                            //Settei.Fsd⇒Settei (1).Fsd⇒Settei (2).Fsd⇒Settei (3).Fsd...
                            strFilePath = string.Format("{0}\\{1} ({2}).{3}", ExportFolder, strDefaultFileName, count, FileExtName);
                            bExportFileNameChanged = true;
                        }

                        // Write failures are recorded by data name, which the delete step later
                        // matches against.
                        if (expData.Write(strFilePath) == true)
                        {
                            DbControl.SetFilePath(strFilePath);
                        }
                        else
                        {
                            lstExportErrFileName.Add(m_comList[i].DataName);
                        }
                    }
                }
            }

            // Shown once after the loop, however many names were changed.
            if (bRet == true && lstNotExportCharFileName.Count > 0)
            {
                MessageBox.Show(Language.GetString(StringID.STR_MSG_EXPT_DATA_CONTAINS_ILLEGAL_CHAR), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            if (bExportFileNameChanged == true)
            {
                MessageBox.Show(Language.GetString(StringID.STR_MSG_EXPT_NAME_CHANGED), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // The success message appears only when something was selected and nothing failed; a
            // single failure shows the error message instead.
            if (lstExportErrFileName.Count < 1 && nSelectCount > 0)
            {
                strMessage = Language.GetString(StringID.STR_MSG_EXPT_FINISH_INFO);
                MessageBox.Show(strMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (lstExportErrFileName.Count >= 1)
            {
                strMessage = Language.GetString(StringID.STR_MSG_EXPT_DB_ACCESS_ERR);
                MessageBox.Show(strMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                CommonFunc.ErrorLogging("Write File Error.");
            }

            //Export successful media decentralized files deleted confirmation
            if (nSelectCount == 1 && lstExportErrFileName.Count == 0 && (Boolean)frmSelExpDt.dgvExportData.Rows[0].Cells["ColCheckBox"].Value == true)
            {
                // Reached when the only exported row was the default set; it is never deleted, so
                // no delete prompt follows.
                return true;
            }

            // Deletion is offered when at least one selected set was exported; the default answer
            // is No.
            if (nSelectCount > 0 && lstExportErrFileName.Count < nSelectCount)
            {
                if (MessageBox.Show(Language.GetString(StringID.STR_MSG_EXPT_DEL_QUESTION), Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    int num = 0;
                    // Runs from the last row down to row 1, so RemoveAt on row i does not shift
                    // rows still to visit, and row 0, the default, is never deleted.
                    for (int i = frmSelExpDt.dgvExportData.Rows.Count - 1; i > 0; i--)
                    {
                        // Rows whose export failed, matched by data name, are kept.
                        if ((Boolean)frmSelExpDt.dgvExportData.Rows[i].Cells["ColCheckBox"].Value == true && !lstExportErrFileName.Contains(m_comList[i].DataName))
                        {
                            FST_Data expData = new FST_Data();
                            GetSelectedData(expData, i);
                            // The set's data id is fetched again from the database before deleting
                            // it.
                            DbControl.DeleteUserData(expData.m_User.m_Com.m_nDataId);
                            m_comList.RemoveAt(i);
                            cbDataList.Items.RemoveAt(i);
                            // When rows follow the removed one, each later entry's m_nSetId drops
                            // by one: removing set 2 from sets 1 to 4 turns 3 and 4 into 2 and 3.
                            // Only the in-memory list changes here.
                            if (cbDataList.Items.Count > i)
                            {
                                cbDataList.SelectedIndex = i;
                                //res the Set ID of the data after the deleted data.
                                for (var j = i; j < cbDataList.Items.Count; j++)
                                {
                                    m_comList[j].m_nSetId--;
                                }
                            }
                            else
                            {
                                // When the last row was removed, the row before it is selected.
                                cbDataList.SelectedIndex = i - 1;
                            }
                            num++;
                        }
                    }
                    if (num > 0)
                    {
                        MessageBox.Show(Language.GetString(StringID.STR_MSG_EXPT_DEL_FINISH_INFO), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Buttons are refreshed because the count may have fallen below the
                        // 31-entry cap.
                        UpdateBtnEnable();
                    }
                }
            }
            return true;
        }

        private void btnDataEx_Click(object sender, EventArgs e)
        {
            try
            {
                // With only the default set listed, the single-file save dialog is used; otherwise
                // the selection dialog. Exceptions from either path are only logged.
                if (cbDataList.Items.Count == 1 && m_comList.Count == 1)
                {
                    DefaultDataExport();
                }
                else
                {
                    MultiDataExport();
                }
            }
            catch
            {
                CommonFunc.ErrorLogging("Export Error.");
            }
            return;
        }

        private void btnTranSt_Click(object sender, EventArgs e)
        {
            // Transfers are blocked while the live monitor is open; the helper shows the warning.
            if (LiveMonitorIsShowing(true)) return;
            // Stops connection checking and locks the mode and transfer controls; both exits below
            // call CommEventEnd to undo that.
            CommEventBegin();
            var nUserIndex = cbDataList.SelectedIndex;
            FST_Data commData = new FST_Data();
            if (GetSelectedData(commData, nUserIndex) == false)
            {
                CommEventEnd();
                return;
            }
            // K_LINE and AUTO_K_LINE use CommunicationFunc with the port label callback. Every
            // other value, NONE included, uses CommunicationUDSonCanFunc without a label callback.
            // Both report progress through UpdateProcessBar.
            var result = CommonFunc.ecuCommLine == CommonFunc.EcuCommType.K_LINE || CommonFunc.ecuCommLine == CommonFunc.EcuCommType.AUTO_K_LINE ?
                new CommunicationFunc()
                {
                    m_UpdatePbFunc = this.UpdateProcessBar,
                    m_UpdateLblFunc = this.UpdateLabelPortName
                }.WriteUserData(commData) :
                new CommunicationUDSonCanFunc(false)
                {
                    m_UpdatePbFunc = this.UpdateProcessBar,
                    m_UpdateLblFunc = null
                }.WriteUserData(commData);

            CommEventEnd();
        }

        private void btnRecvSt_Click(object sender, EventArgs e)
        {
            if (LiveMonitorIsShowing(true)) return;
            CommEventBegin();

            FST_Data recvData = new FST_Data();

            // Reception starts from the current machine's information, completed by SelectMachine;
            // if that fails nothing is read.
            recvData.m_Info.m_Mac.CopyFrom(m_macNow);
            if (DbControl.SelectMachine(recvData) == false)
            {
                CommEventEnd();
                return;
            }

            // RecvDataAfterTask, handed over as m_ReadCompleteTask, holds the duplicate check and
            // the name dialog for the received data.
            var comResult = false;
            if (CommonFunc.ecuCommLine == CommonFunc.EcuCommType.K_LINE || CommonFunc.ecuCommLine == CommonFunc.EcuCommType.AUTO_K_LINE)
            {
                comResult = new CommunicationFunc()
                {
                    m_UpdatePbFunc = this.UpdateProcessBar,
                    m_UpdateLblFunc = this.UpdateLabelPortName,
                    m_ReadCompleteTask = this.RecvDataAfterTask //非同期通信対応
                }.ReadUserData(recvData);
            }
            else
            {
                comResult = new CommunicationUDSonCanFunc(false)
                {
                    m_UpdatePbFunc = this.UpdateProcessBar,
                    m_UpdateLblFunc = null,
                    m_ReadCompleteTask = this.RecvDataAfterTask //非同期通信対応
                }.ReadUserData(recvData);

            }

            if (comResult == true)
            {
                Boolean bUpdateExist;

                bUpdateExist = false;
                // A data id other than -1 marks the save as an overwrite of an existing set, which
                // is found below by name; -1 appends a new set.
                if (recvData.m_User.m_Com.m_nDataId != -1)
                {
                    bUpdateExist = true;
                }
                // The timestamp is the moment of saving, not of reading from the ECU.
                recvData.m_User.m_Com.m_dtDataDate = System.DateTime.Now;
                if (DbControl.UpdateUserData(recvData) == true)
                {
                    if (bUpdateExist == true)
                    {
                        Int32 nIdx = 0;
                        for (; nIdx < m_comList.Count; nIdx++)
                        {
                            if (m_comList[nIdx].DataName == recvData.m_User.m_Com.DataName)
                            {
                                break;
                            }
                        }
                        // 上書き処理
                        m_comList[nIdx].CopyFrom(recvData.m_User.m_Com);
                        UpdateDataList(m_comList);
                        cbDataList.SelectedIndex = nIdx;
                    }
                    else
                    {
                        // 新規作成
                        m_comList.Add(recvData.m_User.m_Com);
                        UpdateDataList(m_comList);
                        cbDataList.SelectedIndex = cbDataList.Items.Count - 1;

                        UpdateBtnEnable();
                    }
                }
            }

            CommEventEnd();
        }

        // 編集できないデータを表示するコントロールが多いため、変更可能なコントロールを作るはできないので
        // データ編集と通信ECU を入れ替えただけ対応
        private void rdEditData_CheckedChanged(object sender, EventArgs e)
        {
            // Each edit button shares its position with a communication button, so switching modes
            // swaps visibility instead of moving controls.
            btnEditSt.Visible = true;
            btnDataIm.Visible = true;
            btnDataEx.Visible = true;
            btnTranSt.Visible = false;
            btnRecvSt.Visible = false;
        }

        /// <summary>
        /// In view mode rdCommEcu is disabled, so this group cannot be reached there.
        /// </summary>
        private void rdCommEcu_CheckedChanged(object sender, EventArgs e)
        {
            btnEditSt.Visible = false;
            btnDataIm.Visible = false;
            btnDataEx.Visible = false;
            btnTranSt.Visible = true;
            btnRecvSt.Visible = true;
        }

        private void cbDataList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shows the date and comment of the chosen set; -1 after the list is cleared leaves
            // the previous text.
            Int32 nIndex = cbDataList.SelectedIndex;
            if (nIndex >= 0 && nIndex < m_comList.Count)
            {
                lblDataDate.Text = m_comList[nIndex].m_dtDataDate.ToString();
                txtComment.Text = m_comList[nIndex].Comment;
            }
        }

        //多言語対応
        private void menuLang_Jap_Click(object sender, EventArgs e)
        {
            this.menuLang_Eng.Checked = false;
            this.menuLang_Jap.Checked = true;
            // Stores 1 for Japanese; the English handler stores 0, and Load maps these ids back to
            // the check marks.
            DbControl.SetLanguageSetting(1);
            UpdateStringTable();
        }

        private void menuLang_Eng_Click(object sender, EventArgs e)
        {
            this.menuLang_Eng.Checked = true;
            this.menuLang_Jap.Checked = false;
            DbControl.SetLanguageSetting(0);
            UpdateStringTable();
        }

        /// <summary>
        /// データリスト更新
        /// </summary>
        private void UpdateDataList()
        {
            // Reloads from the database for the current machine; with no machine (-1) the list
            // stays empty, which disables the data buttons.
            m_comList.Clear();
            if (m_macNow.m_nMacId != -1)
            {
                DbControl.GetCmnDataList(m_macNow.m_nMacId, m_comList);
            }

            UpdateDataList(m_comList);
            UpdateBtnEnable();

        }

        private void UpdateDataList(List<CommonData> comList)
        {
            // Items are rebuilt from m_comList, so item i names entry i. Selecting item 0 also
            // fills the date and comment through SelectedIndexChanged.
            cbDataList.BeginUpdate();
            cbDataList.Items.Clear();
            foreach (CommonData vc in m_comList)
            {
                cbDataList.Items.Add(vc.DataName);
            }
            if (m_comList.Count > 0)
            {
                cbDataList.SelectedIndex = 0;
            }
            cbDataList.EndUpdate();
        }

        /// <summary>
        /// データ書き込みボタン使用可否更新
        /// </summary>
        private void UpdateBtnEnable()
        {
            // In view mode, import, export and ECU communication stay disabled; only editing
            // depends on whether any set exists.
            if (CommonFunc.GetViewMode())
            {
                rdCommEcu.Enabled = false;
                btnDataIm.Enabled = false;
                btnDataEx.Enabled = false;
                if (m_comList.Count > 0)
                {
                    btnEditSt.Enabled = true;
                    editOptionsToolStripMenuItem.Enabled = true;
                }
                else
                {
                    btnEditSt.Enabled = false;
                    editOptionsToolStripMenuItem.Enabled = false;
                }

            }
            else
            {
                // Outside view mode, export, transmit, edit and package export need at least one
                // set.
                if (m_comList.Count > 0)
                {
                    // データがあれば、
                    btnEditSt.Enabled = true;
                    btnDataEx.Enabled = true;
                    btnTranSt.Enabled = true;
                    editOptionsToolStripMenuItem.Enabled = true;
                    menuFile_ExportMac.Enabled = true;
                }
                else
                {
                    //なければ
                    btnEditSt.Enabled = false;
                    // An empty list disables every data button and returns before the cap check.
                    btnDataIm.Enabled = false;
                    btnDataEx.Enabled = false;
                    btnTranSt.Enabled = false;
                    btnRecvSt.Enabled = false;
                    editOptionsToolStripMenuItem.Enabled = false;
                    menuFile_ExportMac.Enabled = false;
                    return ;
                }

                // 31 entries are the cap of the default plus 30 user sets, so import and receive,
                // which add sets, are disabled there: 30 entries keep them enabled, 31 disable
                // them.
                if (m_comList.Count >= 31)
                {
                    btnDataIm.Enabled = false;
                    btnRecvSt.Enabled = false;
                }
                else
                {
                    btnDataIm.Enabled = true;
                    btnRecvSt.Enabled = true;
                }
            }
        }

        /// <summary>
        /// 機種選択
        /// </summary>
        private void DoMachineSelect()
        {
            // The previous id lets the labels and list refresh only when the machine actually
            // changes.
            Int32 prevId = this.m_macNow.m_nMacId;
            Form_SelectMac frmSel = new Form_SelectMac();
            frmSel.m_UpdateLblFunc = null;
            frmSel.ShowInTaskbar = false;
            // The dialog starts from the current machine and receives this form as m_MainForm.
            frmSel.SeletedMac = this.m_macNow;
            frmSel.m_MainForm = this;

            // DialogResult.No clears the machine to a fresh MachineInfo and empties the labels and
            // list; any other result takes SeletedMac from the dialog.
            if (frmSel.ShowDialog() == DialogResult.No)
            {
                this.m_macNow = new MachineInfo();
                this.lblMdlYear.Text = String.Empty;
                this.lblMacName.Text = String.Empty;
                this.lblUnit.Text = String.Empty;
                this.lblDataDate.Text = String.Empty;
                this.txtComment.Text = String.Empty;
                UpdateDataList();
            }
            else
            {
                this.m_macNow = frmSel.SeletedMac;
                if (prevId != this.m_macNow.m_nMacId)
                {
                    this.lblMdlYear.Text = this.m_macNow.m_dtModelYear.Year.ToString();
                    this.lblMacName.Text = this.m_macNow.m_strMacName;
                    this.lblUnit.Text = this.m_macNow.m_strUnitName;
                    this.UpdateDataList();
                }
            }
        }

        private void UpdateStringTable()
        {
            // The Japanese check mark picks table 1, else table 0; captions are reapplied
            // afterward.
            if (menuLang_Jap.Checked)
            {
                Language.Init(1);
            }
            else
            {
                Language.Init(0);
            }
            Init_Control_String();
        }


        /// <summary>
        /// COM通信関連の共通処理(開始)
        /// </summary>
        private void CommEventBegin()
        {
            //時間監視スレッド終了
            StopTimerAndThread();

            // The wait cursor and disabled controls keep the user from starting a second transfer
            // while this one runs on the UI thread.
            this.Cursor = Cursors.WaitCursor;
            rdCommEcu.Enabled = false;
            rdEditData.Enabled = false;
            btnTranSt.Enabled = false;
            btnRecvSt.Enabled = false;
        }

        /// <summary>
        /// COM通信関連の共通処理(終了)
        /// </summary>
        private void CommEventEnd()
        {
            //時間監視スレッド開始
            StartTimerAndThread();

            // Re-enables both transfer buttons without checking the data count, hides the progress
            // bar and restarts connection checking.
            rdCommEcu.Enabled = true;
            rdEditData.Enabled = true;
            btnTranSt.Enabled = true;
            btnRecvSt.Enabled = true;
            pbProcess.Visible = false;
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// プログレスバー更新
        /// </summary>
        /// <param name="nTotal"></param>
        /// <param name="nCurrent"></param>
        private void UpdateProcessBar(Int32 nTotal, Int32 nCurrent)
        {
            // Maximum is set before Value, since Value must lie within it; for example (200, 50)
            // fills a quarter of the bar.
            pbProcess.Visible = true;
            pbProcess.Maximum = nTotal;
            pbProcess.Value = nCurrent;
            // DoEvents lets the bar repaint while the transfer blocks the UI thread; it also
            // processes other queued input.
            Application.DoEvents();
        }

        /// <summary>
        /// フォルダ名ファイル名取得
        /// </summary>
        /// <param name="strFld"></param>
        /// <param name="strFName"></param>
        private void GetFolderFileName(ref String strFld, ref String strFName)
        {
            //前回のパスがなかったら、アプリのUserDataフォルダ
            String strPath = DbControl.GetFilePath();
            // Falls back when no path is stored (empty string) or when the stored file's folder no
            // longer exists.
            if (strPath.Length == 0 || Directory.Exists(Path.GetDirectoryName(strPath)) == false)
            {
                strFld = Application.StartupPath + @"\UserData";
                strFName = "";
                return;
            }
            strFld = Path.GetDirectoryName(strPath);
            strFName = Path.GetFileName(strPath);
        }

        /// <summary>
        /// 選択したデータを受け取れます。
        /// </summary>
        /// <param name="data"></param>
        /// <param name="nIdx"></param>
        /// <returns></returns>
        private Boolean GetSelectedData(FST_Data data, Int32 nIdx)
        {
            //機種情報読み出し
            data.m_Info.m_Mac.CopyFrom(m_macNow);
            // Fills data in three steps: machine info from m_macNow completed by SelectMachine,
            // the header of entry nIdx, then the set's contents through SelectUserData. The first
            // failing step returns false and leaves data partly filled.
            if (DbControl.SelectMachine(data) == false)
            {
                return false;
            }

            // 初期コンボボックスが選択不能文字列になっている可能性の有無のチェック
            if (nIdx < 0 || nIdx >= m_comList.Count)
            {
                // An index out of range, such as -1 with nothing selected, fails here after the
                // machine part is already filled.
                return false;
            }

            data.m_User.m_Com.CopyFrom(m_comList[nIdx]);
            //部品・電子系統取得
            if (DbControl.SelectUserData(data) == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Form上のCOM番号更新
        /// </summary>
        /// <param name="portName"></param>
        private void UpdateLabelPortName(Int32 portName)
        {
            // Zero or negative port numbers show the unconnected text; 3 shows COM3.
            if (portName<=0)
            {
                lblPortName.Text = Language.GetString(StringID.STR_FORM_DATAMANAGE_PORT_UNCONN);
            }else
            {
                lblPortName.Text = "COM" + portName.ToString();
            }
            // Forces the label to repaint while the transfer holds the UI thread.
            Application.DoEvents();
        }

        /// <summary>
        /// 受信データ重複チェック＆ユーザーデータ名入力フォームの表示
        /// </summary>
        /// <param name="recvData"></param>
        private Boolean RecvDataAfterTask(FST_Data recvData)
        {
            // Same duplicate check as import: a stored set equal to the received data is selected
            // and false is returned.
            FST_Data sQL_Data = new FST_Data();
            for (Int32 i = 0; i < cbDataList.Items.Count; i++)
            {
                GetSelectedData(sQL_Data, i);
                if (sQL_Data.m_User.Compare(recvData.m_User, recvData.m_Info) == true)
                {
                    var strMessage = Language.GetString(StringID.STR_MSG_COMM_COMPARED_INFO);
                    strMessage = strMessage.Replace("%s", sQL_Data.m_User.m_Com.DataName);
                    MessageBox.Show(strMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    cbDataList.SelectedIndex = i;
                    return false;
                }
            }

            //ユーザーデータ名入力フォームを出す
            Form_InputDataName frm = new Form_InputDataName()
            {
                MachineData = recvData
            };
            // The name dialog works on recvData itself; only Cancel makes this return false.
            frm.ShowDialog();

            if (frm.DialogResult == DialogResult.Cancel)
            {
                return false; //キャンセルがクリックされた時は中止する
            }
            return true;
        }

        /// <summary>
        /// 読込通信経路を切り替え機能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuFile_SelComLine_Click(object sender, EventArgs e)
        {
            if (LiveMonitorIsShowing(true)) return;
            // The dialog gets the current line type as an int and both connection objects that the
            // check thread polls.
            Form_SelComLine form_selComLine = new Form_SelComLine((int)CommonFunc.ecuCommLine, m_Kline, m_UDSonCan);
            form_selComLine.ShowDialog();
        }

        #region 接続確認

        private void StartTimer()
        {
            m_MainComTimer.Start();
        }

        private void StopTimer()
        {
            m_MainComTimer.Stop();
        }

        /* 接続確認 */
        private void MainComTimerProc(object sender, EventArgs e)
        {
            // The timer is paused while SwitchConnectLine runs and restarted afterward, including
            // when Shown calls this handler directly.
            StopTimer();
            SwitchConnectLine();
            StartTimer();
        }

        /// <summary>
        /// 通信線確認のスレッドを開始する
        /// </summary>
        /// <returns></returns>
        private bool StartConnectionCheckThread()
        {
            // A background thread does not keep the process alive at exit, even when it is still
            // running.
            connectionCheckThread = new Thread(new ThreadStart(this.ThreadMain));
            connectionCheckThread.IsBackground = true;
            connectionCheckThread.Name = "ConnectionCheckThread";
            connectionCheckThread.Start();
            return true;
        }

        /// <summary>
        /// COMかCANが接続されているかを確認する通信線確認の本関数
        /// </summary>
        private void ThreadMain()
        {
            while (true)
            {
                // Runs until aborted; each pass refreshes port and CAN device presence, which
                // SwitchConnectLine reads from the UI thread.
                m_Kline.CheckPort();
                m_UDSonCan.GetDeviceChannel();
                // Where the adapter query answers at once (Mono's WMI throws straight away), the
                // loop would spin, and the abort would mostly land inside a throw, which Mono does
                // not survive; a pause between checks keeps it in Sleep.
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// COMとCANの接続を確認するスレッドを停止する
        /// </summary> 
        /// <returns></returns>
        private bool StopConnectionCheckThread()
        {
            if (connectionCheckThread == null)
            {
                // スレッド起動していないので終了
                return true;
            }
            // Abort, then poll every 100 ms until the thread reports Aborted or Stopped (Mono never
            // reports Aborted). Callers stop this thread before a transfer or the edit form, so this
            // wait ensures no CheckPort or GetDeviceChannel call is still running when they go on.
            connectionCheckThread.Abort();
            // ThreadState is a flag set, and a background thread also carries Background, so the
            // test masks for Aborted or Stopped instead of comparing for equality.
            while ((connectionCheckThread.ThreadState & (ThreadState.Aborted | ThreadState.Stopped)) == 0)
            {
                Thread.Sleep(100);
            }
            // Clearing the field makes a second stop return at once.
            connectionCheckThread = null;
            return true;
        }

        private bool SwitchConnectLine()
        {
            bool comConnect = m_Kline.KLineConnect;
            bool canConnect = m_UDSonCan.CanDeviceConnect;

            // From NONE, K-line alone gives AUTO_K_LINE, and any CAN device gives AUTO_CAN, with
            // or without K-line; nothing connected stays NONE.
            if (CommonFunc.ecuCommLine == CommonFunc.EcuCommType.NONE)
            {
                if (comConnect == true && canConnect == false)
                {
                    CommonFunc.ecuCommLine = CommonFunc.EcuCommType.AUTO_K_LINE;
                }
                else if (canConnect == true)
                {
                    CommonFunc.ecuCommLine = CommonFunc.EcuCommType.AUTO_CAN;
                }
                return true;
            }

            // set from mannual
            if (CommonFunc.ecuCommLine == CommonFunc.EcuCommType.K_LINE || CommonFunc.ecuCommLine == CommonFunc.EcuCommType.CAN)
            {
                // Manually chosen K_LINE or CAN are not changed by polling.
                return true;
            }

            // Automatic modes switch only when exactly one line is present and it differs from the
            // current one; both present keeps the current choice, and neither resets to NONE.
            // AUTO_CAN with only K-line present becomes AUTO_K_LINE.
            if (comConnect == true && canConnect == false)
            {
                if (CommonFunc.ecuCommLine == CommonFunc.EcuCommType.AUTO_CAN)
                {
                    CommonFunc.ecuCommLine = CommonFunc.EcuCommType.AUTO_K_LINE;
                }
            }
            else if (comConnect == false && canConnect == true)
            {
                if (CommonFunc.ecuCommLine == CommonFunc.EcuCommType.AUTO_K_LINE)
                {
                    CommonFunc.ecuCommLine = CommonFunc.EcuCommType.AUTO_CAN;
                }
            }
            else if (comConnect == false && canConnect == false)
            {
                CommonFunc.ecuCommLine = CommonFunc.EcuCommType.NONE;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// 終了ボタンクリック処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuFile_Exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// キーボード入力時の処理
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // This key combination is consumed without any action.
            if (keyData == (Keys.LButton | Keys.Back | Keys.Shift))
            {
                return true;        //Nothing to do
            }

            // Arrow keys toggle between the two mode buttons when either has focus, moving to
            // rdCommEcu only if it is enabled. Elsewhere arrows are consumed unless the data combo
            // has focus, so they only change its selection.
            Keys key = keyData & Keys.KeyCode;
            switch (key)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    if (rdEditData.Focused && rdCommEcu.Enabled)
                    {
                        rdCommEcu.Focus();
                        rdCommEcu.Checked = true;
                        return true;
                    }
                    if (rdCommEcu.Focused)
                    {
                        rdEditData.Focus();
                        rdEditData.Checked = true;
                        return true;
                    }
                    if (!cbDataList.Focused)
                    {
                        return true;
                    }
                    break;

                default:
                    return base.ProcessCmdKey(ref msg, keyData);
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void editOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FST_Data editData = new FST_Data();

            int index = this.cbDataList.SelectedIndex;
            // Needs a valid selection and a successful database lookup; otherwise no options
            // editor opens.
            if (!GetSelectedData(editData, index))
            {
                return;
            }

            // 編集へ
            Form formEditMenu = new Form_EditOptions
            {
                Edit_Data = editData
            };
            formEditMenu.ShowDialog();
        }

        /// <summary>
        /// Saves an edited set with a fresh timestamp. A new set gets a copy of its header appended
        /// and selected; otherwise the entry with the same data name is updated in place. If the
        /// database update fails, the list stays unchanged and no message appears.
        /// </summary>
        public void DataManageUpdate(FST_Data editData, Boolean bIsNewSetId)
        {
            editData.m_User.m_Com.m_dtDataDate = System.DateTime.Now;

            if (DbControl.UpdateUserData(editData) == true)
            {
                if (bIsNewSetId == true)
                {
                    CommonData commData = new CommonData();
                    // A separate copy goes into the list, so later changes to editData leave the
                    // list entry as saved.
                    commData.CopyFrom(editData.m_User.m_Com);
                    m_comList.Add(commData);

                    UpdateDataList(m_comList);
                    this.cbDataList.SelectedIndex = cbDataList.Items.Count - 1;
                    UpdateBtnEnable();
                }
                else
                {
                    for (int i = 0; i < m_comList.Count; i++)
                    {
                        if (m_comList[i].DataName == editData.m_User.m_Com.DataName)
                        {
                            m_comList[i].CopyFrom(editData.m_User.m_Com);
                            this.lblDataDate.Text = editData.m_User.m_Com.m_dtDataDate.ToString();
                            this.txtComment.Text = editData.m_User.m_Com.Comment;
                            this.cbDataList.SelectedIndex = i;
                            break;
                        }
                    }
                }
                // Uses string.Format, so the localized text takes {0} for the data name, unlike
                // the %s replacements used elsewhere.
                MessageBox.Show(string.Format(Language.GetString(StringID.STR_MSG_SAVE_DATA_OK), editData.m_User.m_Com.DataName),
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void menuFile_ExportMac_Click(object sender, EventArgs e)
        {
            try
            {
                // The package is built for m_macNow; the folder reported afterward replaces
                // ModelFileExportFolder even when creation returns false. Any exception shows the
                // generic error.
                MacZipControl mc = new MacZipControl(new FST_Data(), ModelFileExportFolder);

                if (mc.CreateZALLALORModelPackage(m_macNow))
                {
                    MessageBox.Show(Language.GetString(StringID.STR_MSG_MAC_EXPORT_SUCCESS_INFO), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                ModelFileExportFolder = mc.FileExportFolder;
            }
            catch
            {
                MessageBox.Show(Language.GetString(StringID.STR_FORM_UNEXPECTED_ERR_MSG), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Click to open Live-Monitor Form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LiveMonitor_Click(object sender, EventArgs e)
        {
            // The live monitor needs a CAN line, chosen by hand or automatically.
            if (CommonFunc.ecuCommLine != CommonFunc.EcuCommType.CAN &&
                CommonFunc.ecuCommLine != CommonFunc.EcuCommType.AUTO_CAN)
            {
                MessageBox.Show(Language.GetString(StringID.STR_FORM_DATAMANAGE_CAN_COMMUNICATION_WARNING), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Only one monitor window exists at a time: an open one is restored from minimized,
            // moved back on screen if it lies outside every screen, and focused.
            if (LiveMonitorIsShowing())
            {
                //Live-monitor Formを最前画面で表示する
                if (_liveMonitorForm.WindowState == FormWindowState.Minimized) { _liveMonitorForm.WindowState = FormWindowState.Normal; }
                ResetLocation(_liveMonitorForm);// 画面内に移動する
                _liveMonitorForm.Focus();   //強制的に最前画面に
                return;
            }

            //check dbc file
            if (CommonFunc.monInfoDict.Count == 0)
            {
                // monInfoDict is filled by UpdateLiveMonitorInfo from the machine's DBC file;
                // empty means none was read.
                MessageBox.Show(Language.GetString(StringID.STR_FORM_DATAMANAGE_DBC_FILE_WARNING), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            //check layout file
            MonitorLayoutSetting _layoutSetting = new MonitorLayoutSetting();
            // A missing or unreadable layout for this machine stops here, before the baud rate is
            // set or a window is created.
            if (!_layoutSetting.LoadLayout(m_macNow))
            {
                MessageBox.Show(Language.GetString(StringID.STR_FORM_DATAMANAGE_LAYOUT_FILE_WARNING), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            //LiveMonitor用のポート速度設定
            _layoutSetting.SetMonitorBaudRate();
            //LiveMonitor Form表示
            _liveMonitorForm = new Form_LiveMonitor(this);

            //get monitor layout info
            _liveMonitorForm.SetMonitorLayout(_layoutSetting._tabPageNames,
                                                _layoutSetting._tabPageGroupInfo,
                                                _layoutSetting._groupsLocation);

            // Shown modeless, so LiveMonitorIsShowing blocks machine change, transfers and line
            // selection until the window is closed and disposed.
            _liveMonitorForm.Show();
        }

        public bool LiveMonitorIsShowing(Boolean bIsShowMsg = false)
        {
            // A closed monitor counts as not showing once it is disposed, so the field does not
            // need clearing.
            if (_liveMonitorForm != null && !_liveMonitorForm.IsDisposed)
            {
                if (bIsShowMsg)
                {
                    MessageBox.Show(Language.GetString(StringID.STR_FORM_DATAMANAGE_LIVE_MONITOR_WARNING), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// read the dbc file of the current machine.
        /// </summary>
        private bool UpdateLiveMonitorInfo()
        {
            // Returns false for no machine, a missing DBC file or a failed read; in the last two
            // cases the button stays enabled and LiveMonitor_Click reports the empty data.
            bool ret = false;
            if (m_macNow.m_nMacId == -1)
            {
                //機種未選択
                btn_LiveMonitor.Enabled = false;
                return ret;
            }
            btn_LiveMonitor.Enabled = true;
            // Cleared first, so a machine without a DBC file does not keep the previous machine's
            // entries.
            CommonFunc.monInfoDict.Clear();

            //default
            string fileName = string.Format("{0}.{1}", "default", "DBC".ToLower());
            string folder = Application.StartupPath + "\\Profiles\\{0}\\{1}";
            string subFolder = m_macNow.m_dtModelYear.Year.ToString() + "-" + m_macNow.m_strMacName.Trim();
            // Model year 2020 and machine name " Alpha " give
            // StartupPath\Profiles\2020-Alpha\default.dbc; only leading and trailing spaces are
            // trimmed.
            var path = string.Format(folder, subFolder, fileName);

            if (!File.Exists(path))
            {
                return ret;
            }
            ret = _dbcCtrl.ReadDbcFile(path);
            if (!ret)
            {
                // A failed read also clears any entries added before the failure.
                CommonFunc.monInfoDict.Clear();
            }
            return ret;
        }

        /// <summary>
        ///  ウインドウが画面内に見える状態かどうかを確認する
        /// </summary>
        /// <param name="checkFrm"></param>
        /// <returns></returns>
        public bool IsFormVisible(Form checkFrm)
        {
            // Null, disposed and MDI child forms are reported visible, so ResetLocation leaves
            // them alone.
            if (checkFrm == null || checkFrm.IsDisposed) { return true; }
            if (checkFrm.IsMdiChild) { return true; }
            Rectangle frmBounds = checkFrm.Bounds;
            // Minimized and maximized windows are judged by RestoreBounds, their normal-state
            // rectangle.
            if (checkFrm.WindowState == FormWindowState.Minimized || checkFrm.WindowState == FormWindowState.Maximized)
            {
                frmBounds = checkFrm.RestoreBounds;
            }
            foreach (var screen in Screen.AllScreens)
            {
                var borderLeft = screen.WorkingArea.X;
                var borderRight = screen.WorkingArea.X + screen.WorkingArea.Width;
                var borderTop = screen.WorkingArea.Y;
                var borderBottom = screen.WorkingArea.Y + screen.WorkingArea.Height;
                // True when the rectangle touches or overlaps any working area. A form at Left
                // -300 and 320 wide has Right 20, which is at least 0 on a screen starting at X 0,
                // so it counts as visible.
                if (frmBounds.Right >= borderLeft
                    && frmBounds.Left <= borderRight
                    && frmBounds.Bottom >= borderTop
                    && frmBounds.Top <= borderBottom)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Set Form to Current Screen's Center Location.
        /// </summary>
        /// <param name="setFrm"></param>
        /// <returns></returns>
        public bool SetCenterToScreen(Form setFrm)
        {
            if (setFrm == null || setFrm.IsDisposed) { return false; }
            if (setFrm.IsMdiChild) { return false; }
            // Centers on the screen under the mouse pointer, which may differ from the form's
            // current screen.
            var nowScreen = Screen.FromPoint(Cursor.Position).WorkingArea;
            Point location = new Point();
            var width = setFrm.Width;
            var height = setFrm.Height;
            // Minimized and maximized forms are sized by RestoreBounds, as in IsFormVisible.
            if (setFrm.WindowState == FormWindowState.Minimized || setFrm.WindowState == FormWindowState.Maximized)
            {
                width = setFrm.RestoreBounds.Width;
                height = setFrm.RestoreBounds.Height;
            }
            // 複数画面で、画面内に収める
            location.X = Math.Max(nowScreen.X, nowScreen.X + (nowScreen.Width - width) / 2);
            // Math.Max keeps the top-left corner inside the working area when the form is larger:
            // height 900 in an 800-high area at Y 0 gives -50, clamped to 0.
            location.Y = Math.Max(nowScreen.Y, nowScreen.Y + (nowScreen.Height - height) / 2);
            setFrm.Location = location;
            return true;
        }

        /// <summary>
        /// ウインドウが画面外にある場合は、ウインドウが見える状態にをすることする．
        /// </summary>
        /// <param name="form"></param>
        /// <returns></returns>
        public bool ResetLocation(Form form)
        {
            if (form == null || form.IsDisposed) { return false; }
            // Returns false and leaves the form in place when it is at least partly on some
            // screen; returns true after centering it.
            if (IsFormVisible(form)) { return false; }

            SetCenterToScreen(form);    //画面の中央に出力させる. 
            return true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here; base.Dispose then disposes the form
            // and its child controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code

        /// <summary>
        ///	Required method for Designer support - do not modify
        ///	the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_DataManage));
            this.menuMain = new System.Windows.Forms.MenuStrip();
            this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFile_SelComLine = new System.Windows.Forms.ToolStripMenuItem();
            this.editOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFile_ExportMac = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFile_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuLang = new System.Windows.Forms.ToolStripMenuItem();
            this.menuLang_Jap = new System.Windows.Forms.ToolStripMenuItem();
            this.menuLang_Eng = new System.Windows.Forms.ToolStripMenuItem();
            this.rdEditData = new System.Windows.Forms.RadioButton();
            this.rdCommEcu = new System.Windows.Forms.RadioButton();
            this.btnEditSt = new System.Windows.Forms.Button();
            this.btnDataIm = new System.Windows.Forms.Button();
            this.btnDataEx = new System.Windows.Forms.Button();
            this.grpSelData = new System.Windows.Forms.GroupBox();
            this.lblDataDate = new System.Windows.Forms.Label();
            this.cbDataList = new System.Windows.Forms.ComboBox();
            this.lblDataDateTitle = new System.Windows.Forms.Label();
            this.lblDataNameTitle = new System.Windows.Forms.Label();
            this.lblComment = new System.Windows.Forms.Label();
            this.txtComment = new System.Windows.Forms.TextBox();
            this.btnMacChg = new System.Windows.Forms.Button();
            this.lblMdlYearTitle = new System.Windows.Forms.Label();
            this.lblMacNameTitle = new System.Windows.Forms.Label();
            this.btnTranSt = new System.Windows.Forms.Button();
            this.btnRecvSt = new System.Windows.Forms.Button();
            this.lblMdlYear = new System.Windows.Forms.Label();
            this.lblMacName = new System.Windows.Forms.Label();
            this.pbProcess = new System.Windows.Forms.ProgressBar();
            this.lblPortName = new System.Windows.Forms.Label();
            this.lblUnitTitle = new System.Windows.Forms.Label();
            this.lblUnit = new System.Windows.Forms.Label();
            this.btn_LiveMonitor = new System.Windows.Forms.Button();
            this.menuMain.SuspendLayout();
            this.grpSelData.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuMain
            // 
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFile,
            this.menuLang});
            this.menuMain.Location = new System.Drawing.Point(0, 0);
            this.menuMain.Name = "menuMain";
            this.menuMain.Size = new System.Drawing.Size(553, 24);
            this.menuMain.TabIndex = 0;
            this.menuMain.Text = "menuStrip1";
            // 
            // menuFile
            // 
            this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFile_SelComLine,
            this.editOptionsToolStripMenuItem,
            this.menuFile_ExportMac,
            this.menuFile_Exit});
            this.menuFile.Name = "menuFile";
            this.menuFile.Size = new System.Drawing.Size(65, 20);
            this.menuFile.Text = "&Function";
            // 
            // menuFile_SelComLine
            // 
            this.menuFile_SelComLine.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.menuFile_SelComLine.Name = "menuFile_SelComLine";
            this.menuFile_SelComLine.Size = new System.Drawing.Size(232, 22);
            this.menuFile_SelComLine.Text = "Select Communication Line(&S)";
            this.menuFile_SelComLine.Click += new System.EventHandler(this.menuFile_SelComLine_Click);
            // 
            // editOptionsToolStripMenuItem
            // 
            this.editOptionsToolStripMenuItem.Enabled = false;
            this.editOptionsToolStripMenuItem.Name = "editOptionsToolStripMenuItem";
            this.editOptionsToolStripMenuItem.Size = new System.Drawing.Size(232, 22);
            this.editOptionsToolStripMenuItem.Text = "Edit Options";
            this.editOptionsToolStripMenuItem.Click += new System.EventHandler(this.editOptionsToolStripMenuItem_Click);
            // 
            // menuFile_ExportMac
            // 
            this.menuFile_ExportMac.Enabled = false;
            this.menuFile_ExportMac.Name = "menuFile_ExportMac";
            this.menuFile_ExportMac.Size = new System.Drawing.Size(232, 22);
            this.menuFile_ExportMac.Text = "アクティブ車種情報エクスポート(&E)";
            this.menuFile_ExportMac.Click += new System.EventHandler(this.menuFile_ExportMac_Click);
            // 
            // menuFile_Exit
            // 
            this.menuFile_Exit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.menuFile_Exit.Name = "menuFile_Exit";
            this.menuFile_Exit.Size = new System.Drawing.Size(232, 22);
            this.menuFile_Exit.Text = "E&xit";
            this.menuFile_Exit.Click += new System.EventHandler(this.menuFile_Exit_Click);
            // 
            // menuLang
            // 
            this.menuLang.Checked = true;
            this.menuLang.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menuLang.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuLang_Jap,
            this.menuLang_Eng});
            this.menuLang.Name = "menuLang";
            this.menuLang.Size = new System.Drawing.Size(71, 20);
            this.menuLang.Text = "&Language";
            // 
            // menuLang_Jap
            // 
            this.menuLang_Jap.Name = "menuLang_Jap";
            this.menuLang_Jap.Size = new System.Drawing.Size(121, 22);
            this.menuLang_Jap.Text = "&Japanese";
            this.menuLang_Jap.Click += new System.EventHandler(this.menuLang_Jap_Click);
            // 
            // menuLang_Eng
            // 
            this.menuLang_Eng.Checked = true;
            this.menuLang_Eng.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menuLang_Eng.Name = "menuLang_Eng";
            this.menuLang_Eng.Size = new System.Drawing.Size(121, 22);
            this.menuLang_Eng.Text = "&English";
            this.menuLang_Eng.Click += new System.EventHandler(this.menuLang_Eng_Click);
            // 
            // rdEditData
            // 
            this.rdEditData.AutoSize = true;
            this.rdEditData.Checked = true;
            this.rdEditData.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdEditData.Location = new System.Drawing.Point(22, 357);
            this.rdEditData.Name = "rdEditData";
            this.rdEditData.Size = new System.Drawing.Size(71, 16);
            this.rdEditData.TabIndex = 3;
            this.rdEditData.TabStop = true;
            this.rdEditData.Text = "Edit Data";
            this.rdEditData.UseVisualStyleBackColor = true;
            this.rdEditData.CheckedChanged += new System.EventHandler(this.rdEditData_CheckedChanged);
            // 
            // rdCommEcu
            // 
            this.rdCommEcu.AutoSize = true;
            this.rdCommEcu.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdCommEcu.Location = new System.Drawing.Point(22, 380);
            this.rdCommEcu.Name = "rdCommEcu";
            this.rdCommEcu.Size = new System.Drawing.Size(128, 16);
            this.rdCommEcu.TabIndex = 4;
            this.rdCommEcu.Text = "Communication ECU";
            this.rdCommEcu.UseVisualStyleBackColor = true;
            this.rdCommEcu.CheckedChanged += new System.EventHandler(this.rdCommEcu_CheckedChanged);
            // 
            // btnEditSt
            // 
            this.btnEditSt.Enabled = false;
            this.btnEditSt.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnEditSt.Location = new System.Drawing.Point(209, 359);
            this.btnEditSt.Name = "btnEditSt";
            this.btnEditSt.Size = new System.Drawing.Size(104, 38);
            this.btnEditSt.TabIndex = 5;
            this.btnEditSt.Text = "Edit Start";
            this.btnEditSt.UseVisualStyleBackColor = true;
            this.btnEditSt.Click += new System.EventHandler(this.btnEditSt_Click);
            // 
            // btnDataIm
            // 
            this.btnDataIm.Enabled = false;
            this.btnDataIm.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnDataIm.Location = new System.Drawing.Point(325, 359);
            this.btnDataIm.Name = "btnDataIm";
            this.btnDataIm.Size = new System.Drawing.Size(104, 38);
            this.btnDataIm.TabIndex = 6;
            this.btnDataIm.Text = "Data Import";
            this.btnDataIm.UseVisualStyleBackColor = true;
            this.btnDataIm.Click += new System.EventHandler(this.btnDataIm_Click);
            // 
            // btnDataEx
            // 
            this.btnDataEx.Enabled = false;
            this.btnDataEx.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnDataEx.Location = new System.Drawing.Point(437, 359);
            this.btnDataEx.Name = "btnDataEx";
            this.btnDataEx.Size = new System.Drawing.Size(104, 38);
            this.btnDataEx.TabIndex = 7;
            this.btnDataEx.Text = "Data Export";
            this.btnDataEx.UseVisualStyleBackColor = true;
            this.btnDataEx.Click += new System.EventHandler(this.btnDataEx_Click);
            // 
            // grpSelData
            // 
            this.grpSelData.Controls.Add(this.lblDataDate);
            this.grpSelData.Controls.Add(this.cbDataList);
            this.grpSelData.Controls.Add(this.lblDataDateTitle);
            this.grpSelData.Controls.Add(this.lblDataNameTitle);
            this.grpSelData.Controls.Add(this.lblComment);
            this.grpSelData.Controls.Add(this.txtComment);
            this.grpSelData.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.grpSelData.Location = new System.Drawing.Point(22, 131);
            this.grpSelData.Name = "grpSelData";
            this.grpSelData.Size = new System.Drawing.Size(519, 213);
            this.grpSelData.TabIndex = 3;
            this.grpSelData.TabStop = false;
            this.grpSelData.Text = "Select Data";
            // 
            // lblDataDate
            // 
            this.lblDataDate.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lblDataDate.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDataDate.Location = new System.Drawing.Point(246, 36);
            this.lblDataDate.Name = "lblDataDate";
            this.lblDataDate.Size = new System.Drawing.Size(209, 21);
            this.lblDataDate.TabIndex = 11;
            this.lblDataDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbDataList
            // 
            this.cbDataList.DropDownHeight = 108;
            this.cbDataList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDataList.FormattingEnabled = true;
            this.cbDataList.IntegralHeight = false;
            this.cbDataList.ItemHeight = 12;
            this.cbDataList.Location = new System.Drawing.Point(13, 35);
            this.cbDataList.Name = "cbDataList";
            this.cbDataList.Size = new System.Drawing.Size(189, 20);
            this.cbDataList.TabIndex = 2;
            this.cbDataList.SelectedIndexChanged += new System.EventHandler(this.cbDataList_SelectedIndexChanged);
            // 
            // lblDataDateTitle
            // 
            this.lblDataDateTitle.AutoSize = true;
            this.lblDataDateTitle.Location = new System.Drawing.Point(244, 16);
            this.lblDataDateTitle.Name = "lblDataDateTitle";
            this.lblDataDateTitle.Size = new System.Drawing.Size(57, 12);
            this.lblDataDateTitle.TabIndex = 1;
            this.lblDataDateTitle.Text = "Data Date";
            // 
            // lblDataNameTitle
            // 
            this.lblDataNameTitle.AutoSize = true;
            this.lblDataNameTitle.Location = new System.Drawing.Point(11, 16);
            this.lblDataNameTitle.Name = "lblDataNameTitle";
            this.lblDataNameTitle.Size = new System.Drawing.Size(62, 12);
            this.lblDataNameTitle.TabIndex = 1;
            this.lblDataNameTitle.Text = "Data Name";
            // 
            // lblComment
            // 
            this.lblComment.AutoSize = true;
            this.lblComment.Location = new System.Drawing.Point(11, 70);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new System.Drawing.Size(62, 12);
            this.lblComment.TabIndex = 1;
            this.lblComment.Text = "Commment";
            // 
            // txtComment
            // 
            this.txtComment.Location = new System.Drawing.Point(13, 86);
            this.txtComment.Multiline = true;
            this.txtComment.Name = "txtComment";
            this.txtComment.ReadOnly = true;
            this.txtComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtComment.Size = new System.Drawing.Size(471, 114);
            this.txtComment.TabIndex = 0;
            this.txtComment.TabStop = false;
            // 
            // btnMacChg
            // 
            this.btnMacChg.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnMacChg.Location = new System.Drawing.Point(241, 46);
            this.btnMacChg.Name = "btnMacChg";
            this.btnMacChg.Size = new System.Drawing.Size(104, 24);
            this.btnMacChg.TabIndex = 1;
            this.btnMacChg.Text = "Machine Change";
            this.btnMacChg.UseVisualStyleBackColor = true;
            this.btnMacChg.Click += new System.EventHandler(this.btnMacChg_Click);
            // 
            // lblMdlYearTitle
            // 
            this.lblMdlYearTitle.AutoSize = true;
            this.lblMdlYearTitle.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMdlYearTitle.Location = new System.Drawing.Point(20, 30);
            this.lblMdlYearTitle.Name = "lblMdlYearTitle";
            this.lblMdlYearTitle.Size = new System.Drawing.Size(62, 12);
            this.lblMdlYearTitle.TabIndex = 1;
            this.lblMdlYearTitle.Text = "Model Year";
            // 
            // lblMacNameTitle
            // 
            this.lblMacNameTitle.AutoSize = true;
            this.lblMacNameTitle.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMacNameTitle.Location = new System.Drawing.Point(20, 81);
            this.lblMacNameTitle.Name = "lblMacNameTitle";
            this.lblMacNameTitle.Size = new System.Drawing.Size(115, 12);
            this.lblMacNameTitle.TabIndex = 1;
            this.lblMacNameTitle.Text = "Management Machine";
            // 
            // btnTranSt
            // 
            this.btnTranSt.Enabled = false;
            this.btnTranSt.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnTranSt.Location = new System.Drawing.Point(209, 359);
            this.btnTranSt.Name = "btnTranSt";
            this.btnTranSt.Size = new System.Drawing.Size(104, 38);
            this.btnTranSt.TabIndex = 5;
            this.btnTranSt.Text = "Transmission\r\nStart";
            this.btnTranSt.UseVisualStyleBackColor = true;
            this.btnTranSt.Visible = false;
            this.btnTranSt.Click += new System.EventHandler(this.btnTranSt_Click);
            // 
            // btnRecvSt
            // 
            this.btnRecvSt.Enabled = false;
            this.btnRecvSt.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnRecvSt.Location = new System.Drawing.Point(325, 359);
            this.btnRecvSt.Name = "btnRecvSt";
            this.btnRecvSt.Size = new System.Drawing.Size(104, 38);
            this.btnRecvSt.TabIndex = 6;
            this.btnRecvSt.Text = "Reception\r\nStart";
            this.btnRecvSt.UseVisualStyleBackColor = true;
            this.btnRecvSt.Visible = false;
            this.btnRecvSt.Click += new System.EventHandler(this.btnRecvSt_Click);
            // 
            // lblMdlYear
            // 
            this.lblMdlYear.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lblMdlYear.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblMdlYear.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMdlYear.Location = new System.Drawing.Point(22, 46);
            this.lblMdlYear.Name = "lblMdlYear";
            this.lblMdlYear.Size = new System.Drawing.Size(147, 25);
            this.lblMdlYear.TabIndex = 15;
            this.lblMdlYear.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMacName
            // 
            this.lblMacName.AutoEllipsis = true;
            this.lblMacName.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lblMacName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblMacName.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMacName.Location = new System.Drawing.Point(22, 97);
            this.lblMacName.Name = "lblMacName";
            this.lblMacName.Size = new System.Drawing.Size(264, 25);
            this.lblMacName.TabIndex = 16;
            this.lblMacName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbProcess
            // 
            this.pbProcess.Location = new System.Drawing.Point(22, 402);
            this.pbProcess.Name = "pbProcess";
            this.pbProcess.Size = new System.Drawing.Size(519, 23);
            this.pbProcess.TabIndex = 17;
            this.pbProcess.Visible = false;
            // 
            // lblPortName
            // 
            this.lblPortName.BackColor = System.Drawing.SystemColors.Control;
            this.lblPortName.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblPortName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblPortName.Location = new System.Drawing.Point(403, 24);
            this.lblPortName.Name = "lblPortName";
            this.lblPortName.Size = new System.Drawing.Size(147, 22);
            this.lblPortName.TabIndex = 18;
            this.lblPortName.Text = "Disconnect";
            this.lblPortName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblUnitTitle
            // 
            this.lblUnitTitle.AutoSize = true;
            this.lblUnitTitle.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblUnitTitle.Location = new System.Drawing.Point(323, 81);
            this.lblUnitTitle.Name = "lblUnitTitle";
            this.lblUnitTitle.Size = new System.Drawing.Size(26, 12);
            this.lblUnitTitle.TabIndex = 19;
            this.lblUnitTitle.Text = "Unit";
            // 
            // lblUnit
            // 
            this.lblUnit.AutoEllipsis = true;
            this.lblUnit.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lblUnit.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblUnit.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblUnit.Location = new System.Drawing.Point(325, 97);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(203, 25);
            this.lblUnit.TabIndex = 20;
            this.lblUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btn_LiveMonitor
            // 
            this.btn_LiveMonitor.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btn_LiveMonitor.Location = new System.Drawing.Point(373, 46);
            this.btn_LiveMonitor.Name = "btn_LiveMonitor";
            this.btn_LiveMonitor.Size = new System.Drawing.Size(104, 24);
            this.btn_LiveMonitor.TabIndex = 2;
            this.btn_LiveMonitor.Text = "Live Monitor";
            this.btn_LiveMonitor.UseVisualStyleBackColor = true;
            this.btn_LiveMonitor.Visible = false;
            this.btn_LiveMonitor.Click += new System.EventHandler(this.LiveMonitor_Click);
            // 
            // Form_DataManage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(553, 430);
            this.Controls.Add(this.btn_LiveMonitor);
            this.Controls.Add(this.lblUnit);
            this.Controls.Add(this.lblUnitTitle);
            this.Controls.Add(this.lblPortName);
            this.Controls.Add(this.pbProcess);
            this.Controls.Add(this.lblMacName);
            this.Controls.Add(this.lblMdlYear);
            this.Controls.Add(this.grpSelData);
            this.Controls.Add(this.lblMacNameTitle);
            this.Controls.Add(this.lblMdlYearTitle);
            this.Controls.Add(this.btnDataEx);
            this.Controls.Add(this.btnMacChg);
            this.Controls.Add(this.rdCommEcu);
            this.Controls.Add(this.rdEditData);
            this.Controls.Add(this.menuMain);
            this.Controls.Add(this.btnEditSt);
            this.Controls.Add(this.btnTranSt);
            this.Controls.Add(this.btnDataIm);
            this.Controls.Add(this.btnRecvSt);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuMain;
            this.MaximizeBox = false;
            this.Name = "Form_DataManage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Ecu Data Manager";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_DataManage_FormClosed);
            this.Load += new System.EventHandler(this.Form_DataManage_Load);
            this.Shown += new System.EventHandler(this.Form_DataManage_Shown);
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.grpSelData.ResumeLayout(false);
            this.grpSelData.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
