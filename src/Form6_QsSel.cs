/*
 * Edits the selection byte m_User.m_Tp6.m_nSelData with two radio buttons: 0xFF shows option 2,
 * and any other stored value shows option 1. Load sets the captions and the checked button and
 * then sets m_bInitFinished. From then on, selecting option 1 writes 0x00 and selecting option 2
 * writes 0xFF. In compare mode both buttons are disabled, and the button matching the base value
 * is coloured when the user and base bytes differ. Every write looks up the parent Form_EditMain
 * to set its modified flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TorsaRo
{
    public partial class Form6_QsSel : Form, Form_Interface
    {
        /// <summary>
        /// Set once Load has placed the initial selection, so CheckedChanged events fired while
        /// loading write nothing. Init clears it before rerunning Load.
        /// </summary>
        bool m_bInitFinished = false;

        /// <summary>
        /// Replaced from outside through Edit_Data; Load substitutes a fresh FST_Data if it is
        /// null.
        /// </summary>
        private FST_Data m_editData = new FST_Data();

        public FST_Data Edit_Data
        {
            get { return m_editData; }
            set { m_editData = value; }
        }
        public bool bForCompare { get; set; }
        public List<bool> bDiffList { get; set; }
        public bool IsHeaderDiff { get; set; } = false;
        public string Tab1Text => null;
        public string Tab2Text => null;
        public string Tab3Text => null;
        public string Tab4Text => null;
        public string Tab5Text => null;
        public string Tab6Text => null;
        /// <summary>
        /// Reports the captions and which button is checked, not the stored byte itself.
        /// </summary>
        public object DataView
        {
            get
            {
                var form6data = new InputData
                {
                    GrpTitle = grpTitle.Text,
                    Option1Flg = rdOpt1.Checked,
                    Option1Label = rdOpt1.Text,
                    Option2Flg = rdOpt2.Checked,
                    Option2Label = rdOpt2.Text
                };
                return form6data;
            }
        }

        public Form6_QsSel()
        {
            InitializeComponent();
        }

        private void Form6_QsSel_Load(object sender, EventArgs e)
        {
            //FILE Loadで失敗した場合の対処
            if (m_editData == null)
            {
                m_editData = new FST_Data();
            }

            Init_Control_String();
            // A stored 0x10 checks option 1 but is left unchanged, because the flag is still false
            // while the handlers run; only a later user selection rewrites it to 0x00 or 0xFF.
            if (m_editData.m_User.m_Tp6.m_nSelData == 255)
            {
                rdOpt2.Checked = true;
            }
            else
            {
                rdOpt1.Checked = true;
            }
            m_bInitFinished = true;

            //比較tabの場合、変更不可とする
            if (bForCompare)
            {
                rdOpt1.Enabled = false;
                rdOpt2.Enabled = false;
                // bDiffList is only tested for null; whether to colour depends on comparing the
                // user byte with the base byte. With user 0x00 and base 0xFF, option 2, the base
                // choice, turns yellow.
                if (bDiffList != null)
                {
                    if (m_editData.m_User.m_Tp6.m_nSelData != m_editData.m_Base.m_Tp6.m_nSelData)
                    {//異なる場合の色付け
                        if (m_editData.m_Base.m_Tp6.m_nSelData == 255)
                        {
                            rdOpt2.BackColor = Color.Yellow;
                        }
                        else
                        {
                            rdOpt1.BackColor = Color.Yellow;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// CheckedChanged fires on both buttons when the selection moves, so the Checked test lets
        /// only the newly selected button write its value.
        /// </summary>
        private void rdOpt1_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bInitFinished == true && rdOpt1.Checked == true)
            {
                m_editData.m_User.m_Tp6.m_nSelData = 0x00;
                SettingDataChanged();
            }
        }

        private void rdOpt2_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bInitFinished == true && rdOpt2.Checked == true)
            {
                m_editData.m_User.m_Tp6.m_nSelData = 0xff;
                SettingDataChanged();
            }
        }

        private void Init_Control_String()
        {
            Template6Info item = m_editData.m_Info.m_Tp6;
            //章の名称
            this.grpTitle.Text = Language.JudgeStr(item.m_strSelName_J, item.m_strSelName_E, StringID.STR_FORM_6_SEL_NAME);
            //ラジオボタン
            this.rdOpt1.Text = Language.JudgeStr(item.m_strSelOpt1_J, item.m_strSelOpt1_E, StringID.STR_FORM_6_OPT1_NAME);
            this.rdOpt2.Text = Language.JudgeStr(item.m_strSelOpt2_J, item.m_strSelOpt2_E, StringID.STR_FORM_6_OPT2_NAME);
        }
        /// <summary>
        /// Looks up the parent editor on each change and does nothing if none is found.
        /// </summary>
        private void SettingDataChanged()
        {
            Control ctrl;
            ctrl = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isEditMain);
            if (ctrl != null)
            {
                (ctrl as Form_EditMain).SetModifiedFlg(true);
            }
        }
        #region Scroll
        /// <summary>
        /// When shown, the TabCtrol found among the parent controls refreshes its scroll state and
        /// has its Tag cleared; without such a parent nothing happens.
        /// </summary>
        private void Form6_QsSel_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                Control ctrl;
                ctrl = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isTabCtrol);
                if (ctrl == null)
                {
                    return;
                }
                (ctrl as TabCtrol).SetScrollStatus();
                ctrl.Tag = null;
            }
        }
        /// <summary>
        /// Tab on either radio button is consumed and sends focus to the editor's first control,
        /// and it is still consumed when no editor is found.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Tab)
            {
                if (rdOpt1.Focused || rdOpt2.Focused)
                {
                    Control ctrl;
                    ctrl = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isEditMain);
                    if (ctrl != null)
                    {
                        (ctrl as Form_EditMain).FouceFirstControl();
                    }
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        public class InputData
        {
            public string GrpTitle;
            public string Option1Label;
            public string Option2Label;
            public bool Option1Flg;
            public bool Option2Flg;
        }

        #region //Form InterFace
        /// <summary>
        /// Clearing the flag first keeps the selection changes made by the rerun Load from being
        /// written back as user edits.
        /// </summary>
        public void Init()
        {
            m_bInitFinished = false;
            Form6_QsSel_Load(null, null);
        }
        public void SetTbData(int num)
        {
        }
        #endregion
    }
}
