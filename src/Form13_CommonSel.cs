/*
 * Shows up to five radio-button options for one entry of m_ComTp4, chosen by Order_ID, and writes
 * the chosen index back into the user settings of the shared FST_Data. Load, and Init which reruns
 * it, fill the button array, set visibility and labels, and restore the saved choice, and only
 * then raise m_bInitFinished. Until that flag is set, the CheckedChanged handlers ignore changes
 * made by code. A user click stores the index and marks the parent edit form as modified. In
 * compare mode the buttons are disabled and the base choice is highlighted when it differs.
 */
using C1.Win.C1Chart3D;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TorsaRo
{
    public partial class Form13_CommonSel : Form,Form_Interface
    {
        private int m_nOrderId;
        /// <summary>
        /// Kept false while the controls are being set up, so that checking the saved option does
        /// not count as a user edit.
        /// </summary>
        private bool m_bInitFinished = false;
        /// <summary>
        /// Snapshot returned by DataView: one label and one checked flag per option, kept in
        /// matching order.
        /// </summary>
        public class InputData
        {
            public string[] labels;
            public bool[] flgs;

            public InputData()
            {
            }
        }

        private FST_Data m_editData = new FST_Data();
        /// <summary>
        /// Filled by Init_Control_Array so that index 0..4 matches rdOpt1..rdOpt5 and the stored
        /// m_nSelData value.
        /// </summary>
        private RadioButton[] m_rdSel = new RadioButton[5];

        public FST_Data Edit_Data
        {
            get { return m_editData; }
            set { m_editData = value; }
        }

        public bool bForCompare { get; set; }
        public List<bool> bDiffList { get; set; }
        public bool IsHeaderDiff { get; set; }
        
        /// <summary>
        /// Must be set before Load or Init, since every access to m_ComTp4 uses this index.
        /// </summary>
        public int Order_ID
        {
            set { m_nOrderId = value; }
        }

        public string Tab1Text
        {
            get { return null; }
        }

        public string Tab2Text
        {
            get { return null; }
        }

        public string Tab3Text
        {
            get { return null; }
        }

        public string Tab4Text
        {
            get { return null; }
        }

        public string Tab5Text
        {
            get { return null; }
        }

        public string Tab6Text
        {
            get { return null; }
        }

        /// <summary>
        /// Reads m_rdSel, so it relies on Load having filled the array first.
        /// </summary>
        public object DataView
        {
            get {
                var ret = new InputData();
                var listS = new List<string>();
                var listF = new List<bool>();
                foreach (var item in m_rdSel) {
                    listS.Add(item.Text);
                    listF.Add(item.Checked);
                }
                ret.labels = listS.ToArray();
                ret.flgs = listF.ToArray();

                // Trims the lists to the option count, but never below 2 and never above 5. For
                // example, m_nSelNum 3 gives three entries, 0 gives two, and 7 returns all five
                // unchanged.
                int max = m_editData.m_Info.m_ComTp4[m_nOrderId].m_nSelNum;
                if (max < 2) {
                    max = 2;
                }
                if (max > ret.labels.Length) {
                    return ret;
                }
                Array.Resize(ref ret.labels, max);
                Array.Resize(ref ret.flgs, max);
                return ret; 
            }
        }

        public Form13_CommonSel()
        {
            InitializeComponent();
        }
        private void Form13_CommonSel_Load(object sender, EventArgs e)
        {
            // Replaces a null Edit_Data with an empty FST_Data before any field is read.
            if (m_editData == null) {
                m_editData = new FST_Data();
            }
            Init_Control_Array();
            Init_Control_String();
            byte nSetData = m_editData.m_User.m_ComTp4[m_nOrderId].m_nSelData;
            // Only a stored index below both 5 and m_nSelNum is applied. Otherwise the designer
            // default, rdOpt1 checked, stays in place.
            if (nSetData < 5 && nSetData < (m_editData.m_Info.m_ComTp4[m_nOrderId].m_nSelNum)) {
                m_rdSel[nSetData].Checked = true;
            }
            if (bForCompare) {
                for (int i = 0; i < m_rdSel.Length; i++) {
                    m_rdSel[i].Enabled = false;
                }
                // Compares the base setting with the user setting. If they differ, the base option
                // turns yellow, and a base index out of range highlights the first button instead.
                byte tmp = m_editData.m_Base.m_ComTp4[m_nOrderId].m_nSelData;
                if (tmp != nSetData) {
                    if (tmp < 5 && tmp < (m_editData.m_Info.m_ComTp4[m_nOrderId].m_nSelNum)) {
                        m_rdSel[tmp].BackColor = Color.Yellow;
                    } else {
                        m_rdSel[0].BackColor = Color.Yellow;
                    }
                }
            }

            m_bInitFinished = true;
        }

        private void rdOpt1_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged also fires on the button that is being unchecked, so only the newly
            // checked one writes its index, 0 here.
            if (m_bInitFinished && rdOpt1.Checked) {
                m_editData.m_User.m_ComTp4[m_nOrderId].m_nSelData = 0;
                SettingDataChanged();
            }
        }

        private void rdOpt2_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bInitFinished && rdOpt2.Checked) {
                m_editData.m_User.m_ComTp4[m_nOrderId].m_nSelData = 1;
                SettingDataChanged();
            }
        }

        private void rdOpt3_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bInitFinished && rdOpt3.Checked) {
                m_editData.m_User.m_ComTp4[m_nOrderId].m_nSelData = 2;
                SettingDataChanged();
            }
        }

        private void rdOpt4_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bInitFinished && rdOpt4.Checked) {
                m_editData.m_User.m_ComTp4[m_nOrderId].m_nSelData = 3;
                SettingDataChanged();
            }
        }

        private void rdOpt5_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bInitFinished && rdOpt5.Checked) {
                m_editData.m_User.m_ComTp4[m_nOrderId].m_nSelData = 4;
                SettingDataChanged();
            }
        }
        /// <summary>
        /// RadioButtomの配列にコピーして、Visible状態をセットする
        /// </summary>
        private void Init_Control_Array()
        {
            m_rdSel[0] = rdOpt1;
            m_rdSel[1] = rdOpt2;
            m_rdSel[2] = rdOpt3;
            m_rdSel[3] = rdOpt4;
            m_rdSel[4] = rdOpt5;

            // At least two buttons are always shown. For example, m_nSelNum 0 or 1 still makes
            // rdOpt1 and rdOpt2 visible.
            int visCnt = m_editData.m_Info.m_ComTp4[m_nOrderId].m_nSelNum;
            if (visCnt < 2) {
                visCnt = 2;
            }
            for (int i = 0; i < 5; i++) {
                m_rdSel[i].Visible = (i < visCnt);
            }
        }
        /// <summary>
        /// 選択肢の文字列をコントロールに埋め込む
        /// </summary>
        private void Init_Control_String()
        {
            var dat = m_editData.m_Info.m_ComTp4[m_nOrderId];
            string[] strNameJ = new string[] { 
                dat.m_strOpt1Name_J,
                dat.m_strOpt2Name_J,
                dat.m_strOpt3Name_J,
                dat.m_strOpt4Name_J,
                dat.m_strOpt5Name_J
            };
            string[] strNameE = new string[] { 
                dat.m_strOpt1Name_E,
                dat.m_strOpt2Name_E,
                dat.m_strOpt3Name_E,
                dat.m_strOpt4Name_E,
                dat.m_strOpt5Name_E,
            };

            // Labels are set only for indexes below m_nSelNum, so a button shown only because of
            // the minimum of two keeps the text it already had.
            for (int i = 0; i < 5 && i < dat.m_nSelNum; i++) {
                m_rdSel[i].Text = Language.JudgeStr(strNameJ[i], strNameE[i], "----");
            }
        }

        // Edit中にUser設定を調整されたときの対応
        private void SettingDataChanged()
        {
            // Does nothing when the form is not hosted under an edit main form.
            var parent = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isEditMain);
            if (parent != null) {
                (parent as Form_EditMain).SetModifiedFlg(true);
            }
        }

        private void Form13_CommonSel_VisibleChanged(object sender, EventArgs e)
        {
            // Each time the form is shown after setup, it asks the enclosing tab control to
            // refresh its scroll state and clears that control's Tag.
            if (this.Visible && m_bInitFinished) {
                var parent = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isTabCtrol);
                if (parent == null) {
                    return;
                }
                (parent as TabCtrol).SetScrollStatus();
                parent.Tag = null;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Tab pressed on any option button sends focus to the edit form's first control. The
            // key is consumed even when no edit form is found.
            if (keyData == Keys.Tab) {
                for (int i = 0; i < m_rdSel.Length; i++) {
                    if (m_rdSel[i] != null && m_rdSel[i].Focused) {
                        var parent = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isEditMain);
                        if (parent != null) {
                            (parent as Form_EditMain).FouceFirstControl();
                        }
                        return true;
                    }
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        // Form_Interface実装

        public void Init()
        {
            // Clearing the flag before rerunning Load keeps the restored selection from being
            // written back or marking the data as modified.
            m_bInitFinished = false;
            Form13_CommonSel_Load(null, null);
        }

        public void SetTbData(int num)
        {
        }
    }
}
