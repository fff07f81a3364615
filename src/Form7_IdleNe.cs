/*
 * Edits the idle speed byte m_User.m_Tp7.m_nItemData through a drop-down list. The byte is stored
 * as an offset from the lower limit byte in m_Info.m_Tp7. Load sets the caption, fills the list
 * with one entry per raw byte from the lower limit onward and selects the entry matching the
 * stored offset; compare mode disables the list. Picking an entry writes its index as the new byte
 * and sets the modified flag on the parent Form_EditMain.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TorsaRo
{
    public partial class Form7_IdleNe : Form, Form_Interface
    {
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
        public object DataView
        {
            get
            {
                var form7Data = new InputData
                {
                    GrpTitle = grpTitle.Text,
                    TextData = cbIdleNe.Text,
                    TextLabel = lblLsb.Text
                };
                return form7Data;
            }
        }

        public Form7_IdleNe()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Also run by Init with null arguments, so it must not depend on sender or e.
        /// </summary>
        private void Form7_IdleNe_Load(object sender, EventArgs e)
        {
            //FILE Loadで失敗した場合の対処
            if (m_editData == null)
            {
                m_editData = new FST_Data();
            }

            Init_Control_String();
            UpdateCbData();

            //比較tabの場合、変更不可とする
            if (bForCompare)
            {
                cbIdleNe.Enabled = false;
            }

        }
        /// <summary>
        /// The list index is stored directly, because entry i stands for raw byte lowerLimit + i.
        /// This also fires when UpdateCbData selects the stored entry, and the equality test keeps
        /// that from flagging a change.
        /// </summary>
        private void cbIdleNe_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selidx = cbIdleNe.SelectedIndex;
            if (m_editData.m_User.m_Tp7.m_nItemData != selidx)
            {
                m_editData.m_User.m_Tp7.m_nItemData = (Byte)selidx;
                SettingDataChanged();
            }
        }

        private void Init_Control_String()
        {
            Template7Info item = m_editData.m_Info.m_Tp7;
            //章の名称
            this.grpTitle.Text = Language.JudgeStr(item.m_strItemName_J, item.m_strItemName_E, StringID.STR_FORM_7_ITEM_NAME);
        }

        /// <summary>
        /// Adds m_nPointNum + 1 entries, because the loop bound is inclusive: with a lower limit of
        /// 10 and a count of 4 it adds bytes 10 to 14. Each entry shows Hex2Phy_Ne(byte) * 2. A
        /// stored offset of 2 maps to byte 12, and the first item whose text starts with that
        /// value's string is selected. If nothing matches, the selection is left as it was.
        /// </summary>
        private void UpdateCbData()
        {
            Byte bymin = m_editData.m_Info.m_Tp7.m_nLowerLimit;
            Byte bycount = m_editData.m_Info.m_Tp7.m_nPointNum;

            for (int i = bymin; i <= (bymin + bycount); i++)
            {//ValueMin~Max
                cbIdleNe.Items.Add(LsbControl.Hex2Phy_Ne((Byte)i) * 2);
            }

            Byte selval = (Byte)(bymin + m_editData.m_User.m_Tp7.m_nItemData);
            int searchidx = cbIdleNe.FindString((LsbControl.Hex2Phy_Ne(selval) * 2).ToString());
            if (searchidx != -1)
            {
                cbIdleNe.SelectedIndex = searchidx;
            }
        }

        /// <summary>
        /// Finds the parent editor at each change and does nothing when there is none.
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
        /// When shown, the parent TabCtrol refreshes its scroll state and has its Tag cleared;
        /// without one the handler returns.
        /// </summary>
        private void Form7_IdleNe_VisibleChanged(object sender, EventArgs e)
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
        /// Tab on the list is consumed and moves focus to the editor's first control, even when no
        /// editor is found.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Tab && cbIdleNe.Focused)
            {
                Control ctrl;
                ctrl = CommonFunc.FindParentCtrl(this, CommonFunc.ParentCtrlType.isEditMain);
                if (ctrl != null)
                {
                    (ctrl as Form_EditMain).FouceFirstControl();
                }
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        public class InputData
        {
            public string GrpTitle;
            public string TextLabel;
            public string TextData;
        }
        #region //Form InterFace
        /// <summary>
        /// Reruns the Load handler to refresh the caption, the list and compare-mode state from the
        /// current Edit_Data.
        /// </summary>
        public void Init()
        {
            Form7_IdleNe_Load(null, null);
        }
        public void SetTbData(int num)
        {
        }
        #endregion
    }
}
