/*
 * A dialog that lets the user reorder the entries of m_TabInfoDic, split into a first-stage list
 * and a second-stage list, and then writes the new order numbers back into that dictionary. The
 * caller must set m_TabInfoDic before the form loads. On Load, GetTabStageInfo sorts the entries
 * into the two backing lists, and the two list boxes are filled from those lists. Each move button
 * reorders a backing list through ChangeTabListOrder and rebuilds its box. OK renumbers the
 * dictionary entries, and Cancel closes without touching the dictionary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace TorsaRo
{
    public class Form_TabOrder : Form
    {
        /// <summary>
        /// Stage-one entries as (display text, key into m_TabInfoDic), in display order.
        /// lstStage1st mirrors this list index for index, so a list-box index is also an index
        /// here.
        /// </summary>
        private readonly List<Tuple<string, int>> m_TabStage1stList = new List<Tuple<string, int>>();

        private readonly List<Tuple<string, int>> m_TabStage2ndList = new List<Tuple<string, int>>();

        /// <summary>
        /// Per key, Item1 is the display text and Item2 is the order position, where 0 leaves the
        /// entry out of both lists. Item3 equal to 1 selects stage one, and Item4 is copied through
        /// unchanged. If this is null when Load runs, GetTabStageInfo throws.
        /// </summary>
        public SortedDictionary<int, Tuple<string, byte, byte, byte>> m_TabInfoDic;

        private IContainer components;

        private GroupBox grpStage;

        private ListBox lstStage2nd;

        private Label labStage2nd;

        private ListBox lstStage1st;

        private Label labStage1st;

        private Button btnDownEx2;

        private Button btnDown2;

        private Button btnUp2;

        private Button btnUpEx2;

        private Button btnDownEx;

        private Button btnDown;

        private Button btnUp;

        private Button btnUpEx;

        private Button btnOk;

        private Button btnCancel;

        public Form_TabOrder()
        {
            InitializeComponent();
        }

        /// <summary>
        /// In view mode the title also carries the read-only marker and the view number. All
        /// captions come from Language, replacing the design-time text.
        /// </summary>
        private void Init_Control_String()
        {
            if (CommonFunc.GetViewMode())
            {
                Text =
                    Application.ProductName + Language.GetString(StringID.STR_FORM_READ_ONLY_MODE) + "---" +
                    CommonFunc.GetViewNum() + CommonFunc.GetVerInfo();
            }
            else
            {
                Text = Application.ProductName + CommonFunc.GetVerInfo();
            }

            grpStage.Text = Language.GetString(StringID.STR_TAB_ORDER_TWO_STAGE);
            labStage1st.Text = Language.GetString(StringID.STR_TAB_ORDER_FIRSTSTAGE);
            labStage2nd.Text = Language.GetString(StringID.STR_TAB_ORDER_SECONDSTAGE);
            btnUpEx.Text = Language.GetString(StringID.STR_TAB_ORDER_MOVETOP);
            btnUp.Text = Language.GetString(StringID.STR_TAB_ORDER_MOVEUP);
            btnDown.Text = Language.GetString(StringID.STR_TAB_ORDER_MOVEDOWN);
            btnDownEx.Text = Language.GetString(StringID.STR_TAB_ORDER_MOVEBOTTOM);
            btnUpEx2.Text = Language.GetString(StringID.STR_TAB_ORDER_MOVETOP);
            btnUp2.Text = Language.GetString(StringID.STR_TAB_ORDER_MOVEUP);
            btnDown2.Text = Language.GetString(StringID.STR_TAB_ORDER_MOVEDOWN);
            btnDownEx2.Text = Language.GetString(StringID.STR_TAB_ORDER_MOVEBOTTOM);
            btnOk.Text = Language.GetString(StringID.STR_TAB_ORDER_OK);
            btnCancel.Text = Language.GetString(StringID.STR_TAB_ORDER_CANCEL);
        }

        /// <summary>
        /// The lists must be filled before SelectedIndex is set. A stage with no entries has its
        /// four move buttons disabled, because every move reads that box's SelectedIndex.
        /// </summary>
        private void Form_TabOrderChange_Load(object sender, EventArgs e)
        {
            Init_Control_String();
            GetTabStageInfo();
            TabStage1stListInit();
            TabStage2ndListInit();
            if (lstStage1st.Items.Count > 0)
            {
                lstStage1st.SelectedIndex = 0;
            }
            else
            {
                btnUpEx.Enabled = false;
                btnUp.Enabled = false;
                btnDown.Enabled = false;
                btnDownEx.Enabled = false;
            }

            if (lstStage2nd.Items.Count > 0)
            {
                lstStage2nd.SelectedIndex = 0;
                // Returning here keeps the second-stage buttons enabled.
                return;
            }

            btnUpEx2.Enabled = false;
            btnUp2.Enabled = false;
            btnDown2.Enabled = false;
            btnDownEx2.Enabled = false;
        }

        /// <summary>
        /// Clearing the box resets its selection, so ChangeTabListOrder reselects afterwards.
        /// </summary>
        private void TabStage1stListInit()
        {
            lstStage1st.Items.Clear();
            for (var i = 0; i < m_TabStage1stList.Count; i++)
            {
                lstStage1st.Items.Add(m_TabStage1stList[i].Item1);
            }
        }

        private void TabStage2ndListInit()
        {
            lstStage2nd.Items.Clear();
            for (var i = 0; i < m_TabStage2ndList.Count; i++)
            {
                lstStage2nd.Items.Add(m_TabStage2ndList[i].Item1);
            }
        }

        private void Cancelbutton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Example: key 10 (Item2=2, Item3=1), key 11 (Item2=1, Item3=1), key 12 (Item2=3, Item3=2)
        /// and key 13 (Item2=0) give stage one [11, 10] and stage two [12], and key 13 is skipped.
        /// Any Item3 other than 1 goes to stage two. Two entries of one stage with the same Item2
        /// make Add throw ArgumentException.
        /// </summary>
        private void GetTabStageInfo()
        {
            var sortedDictionary = new SortedDictionary<byte, Tuple<string, int>>();
            var sortedDictionary2 = new SortedDictionary<byte, Tuple<string, int>>();
            foreach (var current in m_TabInfoDic.Keys)
            {
                Tuple<string, byte, byte, byte> item = null;
                if (m_TabInfoDic.TryGetValue(current, out item) && item.Item2 != 0)
                {
                    var value = new Tuple<string, int>(item.Item1, current);
                    if (item.Item3 == 1)
                    {
                        sortedDictionary.Add(item.Item2, value);
                    }
                    else
                    {
                        sortedDictionary2.Add(item.Item2, value);
                    }
                }
            }

            // SortedDictionary enumerates its keys in ascending order, so each list ends up sorted
            // by Item2. The lists are appended to, not cleared, so this runs once per load.
            foreach (var current2 in sortedDictionary.Keys)
            {
                Tuple<string, int> item2 = null;
                if (sortedDictionary.TryGetValue(current2, out item2))
                {
                    m_TabStage1stList.Add(item2);
                }
            }

            foreach (var current3 in sortedDictionary2.Keys)
            {
                Tuple<string, int> item3 = null;
                if (sortedDictionary2.TryGetValue(current3, out item3))
                {
                    m_TabStage2ndList.Add(item3);
                }
            }
        }

        /// <summary>
        /// Moves the item at srcIndex to tarIndex. srcIndex must be a valid index, and a target
        /// outside the list is ignored, which is how Up at the top (-1) and Down at the bottom
        /// (Count) do nothing. Example: with [A, B, C], src 2 and tar 0, removing C gives [A, B],
        /// and inserting at 0 gives [C, A, B].
        /// </summary>
        private void ChangeTabListOrder(int srcIndex, int tarIndex, bool bIsTab2nd = false)
        {
            List<Tuple<string, int>> list = null;
            ListBox listBox = null;
            if (bIsTab2nd)
            {
                list = m_TabStage2ndList;
                listBox = lstStage2nd;
            }
            else
            {
                list = m_TabStage1stList;
                listBox = lstStage1st;
            }

            if (tarIndex < 0 || tarIndex >= list.Count)
            {
                return;
            }

            var item = list[srcIndex];
            list.RemoveAt(srcIndex);
            list.Insert(tarIndex, item);
            if (bIsTab2nd)
            {
                TabStage2ndListInit();
            }
            else
            {
                TabStage1stListInit();
            }

            // Keeps the moved item selected, so repeated clicks keep moving the same entry.
            listBox.SelectedIndex = tarIndex;
        }

        private void btnUpEx_Click(object sender, EventArgs e)
        {
            ChangeTabListOrder(lstStage1st.SelectedIndex, 0);
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            ChangeTabListOrder(lstStage1st.SelectedIndex, lstStage1st.SelectedIndex - 1);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            ChangeTabListOrder(lstStage1st.SelectedIndex, lstStage1st.SelectedIndex + 1);
        }

        private void btnDownEx_Click(object sender, EventArgs e)
        {
            // Items.Count - 1 equals the last index of the backing list, since the box mirrors it.
            ChangeTabListOrder(lstStage1st.SelectedIndex, lstStage1st.Items.Count - 1);
        }

        private void btnUpEx2_Click(object sender, EventArgs e)
        {
            // The second-stage handlers mirror the first-stage ones and pass true, so they act on
            // m_TabStage2ndList and lstStage2nd.
            ChangeTabListOrder(lstStage2nd.SelectedIndex, 0, true);
        }

        private void btnUp2_Click(object sender, EventArgs e)
        {
            ChangeTabListOrder(lstStage2nd.SelectedIndex, lstStage2nd.SelectedIndex - 1, true);
        }

        private void btnDown2_Click(object sender, EventArgs e)
        {
            ChangeTabListOrder(lstStage2nd.SelectedIndex, lstStage2nd.SelectedIndex + 1, true);
        }

        private void btnDownEx2_Click(object sender, EventArgs e)
        {
            ChangeTabListOrder(lstStage2nd.SelectedIndex, lstStage2nd.Items.Count - 1, true);
        }

        /// <summary>
        /// Positions are renumbered from 1 in the on-screen order. A new tuple is built because
        /// Tuple items are read-only, and Item1, Item3 and Item4 are kept.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            for (var i = 0; i < m_TabStage1stList.Count; i++)
            {
                var item = m_TabStage1stList[i].Item2;
                Tuple<string, byte, byte, byte> item2 = null;
                if (m_TabInfoDic.TryGetValue(item, out item2))
                {
                    m_TabInfoDic[item] =
                        new Tuple<string, byte, byte, byte>(item2.Item1, (byte)(i + 1), item2.Item3, item2.Item4);
                }
            }

            // Second-stage numbers continue after the first stage. For example, with 2 first-stage
            // and 3 second-stage entries, the numbers are 1 and 2, then 3, 4 and 5. The byte cast
            // wraps any total above 255.
            for (var j = 0; j < m_TabStage2ndList.Count; j++)
            {
                var item3 = m_TabStage2ndList[j].Item2;
                Tuple<string, byte, byte, byte> item4 = null;
                if (m_TabInfoDic.TryGetValue(item3, out item4))
                {
                    m_TabInfoDic[item3] = new Tuple<string, byte, byte, byte>(item4.Item1,
                        (byte)(j + 1 + m_TabStage1stList.Count), item4.Item3, item4.Item4);
                }
            }

            // No DialogResult is set, so the new order exists only in m_TabInfoDic.
            Close();
        }

        /// <summary>
        /// Frees the designer components container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout with the stage-one list and buttons at the top and stage two below. This
        /// method also wires every Click handler and the Load handler, so renaming a handler method
        /// means updating its line here.
        /// </summary>
        private void InitializeComponent()
        {
            var resourceManager = new System.ComponentModel.ComponentResourceManager(typeof(Form_TabOrder));
            grpStage = new System.Windows.Forms.GroupBox();
            btnDownEx2 = new System.Windows.Forms.Button();
            btnDown2 = new System.Windows.Forms.Button();
            btnUp2 = new System.Windows.Forms.Button();
            btnUpEx2 = new System.Windows.Forms.Button();
            btnDownEx = new System.Windows.Forms.Button();
            btnDown = new System.Windows.Forms.Button();
            btnUp = new System.Windows.Forms.Button();
            btnUpEx = new System.Windows.Forms.Button();
            lstStage2nd = new System.Windows.Forms.ListBox();
            labStage2nd = new System.Windows.Forms.Label();
            lstStage1st = new System.Windows.Forms.ListBox();
            labStage1st = new System.Windows.Forms.Label();
            btnOk = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            grpStage.SuspendLayout();
            SuspendLayout();

            //
            // grpStage
            //
            grpStage.Controls.Add(btnDownEx2);
            grpStage.Controls.Add(btnDown2);
            grpStage.Controls.Add(btnUp2);
            grpStage.Controls.Add(btnUpEx2);
            grpStage.Controls.Add(btnDownEx);
            grpStage.Controls.Add(btnDown);
            grpStage.Controls.Add(btnUp);
            grpStage.Controls.Add(btnUpEx);
            grpStage.Controls.Add(lstStage2nd);
            grpStage.Controls.Add(labStage2nd);
            grpStage.Controls.Add(lstStage1st);
            grpStage.Controls.Add(labStage1st);
            grpStage.Location = new System.Drawing.Point(27, 16);
            grpStage.Name = "grpStage";
            grpStage.Size = new System.Drawing.Size(419, 604);
            grpStage.TabIndex = 0;
            grpStage.TabStop = false;
            grpStage.Text = "２段表示";
            //
            // btnDownEx2
            //
            btnDownEx2.Location = new System.Drawing.Point(296, 466);
            btnDownEx2.Name = "btnDownEx2";
            btnDownEx2.Size = new System.Drawing.Size(87, 38);
            btnDownEx2.TabIndex = 12;
            btnDownEx2.Text = "最も下へ";
            btnDownEx2.UseVisualStyleBackColor = true;
            btnDownEx2.Click += new System.EventHandler(btnDownEx2_Click);
            //
            // btnDown2
            //
            btnDown2.Location = new System.Drawing.Point(296, 422);
            btnDown2.Name = "btnDown2";
            btnDown2.Size = new System.Drawing.Size(87, 38);
            btnDown2.TabIndex = 11;
            btnDown2.Text = "下へ";
            btnDown2.UseVisualStyleBackColor = true;
            btnDown2.Click += new System.EventHandler(btnDown2_Click);
            //
            // btnUp2
            //
            btnUp2.Location = new System.Drawing.Point(296, 378);
            btnUp2.Name = "btnUp2";
            btnUp2.Size = new System.Drawing.Size(87, 38);
            btnUp2.TabIndex = 10;
            btnUp2.Text = "上へ";
            btnUp2.UseVisualStyleBackColor = true;
            btnUp2.Click += new System.EventHandler(btnUp2_Click);
            //
            // btnUpEx2
            //
            btnUpEx2.Location = new System.Drawing.Point(296, 334);
            btnUpEx2.Name = "btnUpEx2";
            btnUpEx2.Size = new System.Drawing.Size(87, 38);
            btnUpEx2.TabIndex = 9;
            btnUpEx2.Text = "最も上へ";
            btnUpEx2.UseVisualStyleBackColor = true;
            btnUpEx2.Click += new System.EventHandler(btnUpEx2_Click);
            //
            // btnDownEx
            //
            btnDownEx.Location = new System.Drawing.Point(296, 176);
            btnDownEx.Name = "btnDownEx";
            btnDownEx.Size = new System.Drawing.Size(87, 38);
            btnDownEx.TabIndex = 6;
            btnDownEx.Text = "最も下へ";
            btnDownEx.UseVisualStyleBackColor = true;
            btnDownEx.Click += new System.EventHandler(btnDownEx_Click);
            //
            // btnDown
            //
            btnDown.Location = new System.Drawing.Point(296, 132);
            btnDown.Name = "btnDown";
            btnDown.Size = new System.Drawing.Size(87, 38);
            btnDown.TabIndex = 5;
            btnDown.Text = "下へ";
            btnDown.UseVisualStyleBackColor = true;
            btnDown.Click += new System.EventHandler(btnDown_Click);
            //
            // btnUp
            //
            btnUp.Location = new System.Drawing.Point(296, 88);
            btnUp.Name = "btnUp";
            btnUp.Size = new System.Drawing.Size(87, 38);
            btnUp.TabIndex = 4;
            btnUp.Text = "上へ";
            btnUp.UseVisualStyleBackColor = true;
            btnUp.Click += new System.EventHandler(btnUp_Click);
            //
            // btnUpEx
            //
            btnUpEx.Location = new System.Drawing.Point(296, 44);
            btnUpEx.Name = "btnUpEx";
            btnUpEx.Size = new System.Drawing.Size(87, 38);
            btnUpEx.TabIndex = 3;
            btnUpEx.Text = "最も上へ";
            btnUpEx.UseVisualStyleBackColor = true;
            btnUpEx.Click += new System.EventHandler(btnUpEx_Click);
            //
            // lstStage2nd
            //
            lstStage2nd.FormattingEnabled = true;
            lstStage2nd.ItemHeight = 12;
            lstStage2nd.Location = new System.Drawing.Point(21, 334);
            lstStage2nd.Name = "lstStage2nd";
            lstStage2nd.Size = new System.Drawing.Size(257, 256);
            lstStage2nd.TabIndex = 8;
            //
            // labStage2nd
            //
            labStage2nd.AutoSize = true;
            labStage2nd.Location = new System.Drawing.Point(19, 314);
            labStage2nd.Name = "labStage2nd";
            labStage2nd.Size = new System.Drawing.Size(61, 12);
            labStage2nd.TabIndex = 7;
            labStage2nd.Text = "２段目表示";
            //
            // lstStage1st
            //
            lstStage1st.FormattingEnabled = true;
            lstStage1st.ItemHeight = 12;
            lstStage1st.Location = new System.Drawing.Point(21, 44);
            lstStage1st.Name = "lstStage1st";
            lstStage1st.Size = new System.Drawing.Size(257, 256);
            lstStage1st.TabIndex = 2;
            //
            // labStage1st
            //
            labStage1st.AutoSize = true;
            labStage1st.Location = new System.Drawing.Point(19, 24);
            labStage1st.Name = "labStage1st";
            labStage1st.Size = new System.Drawing.Size(61, 12);
            labStage1st.TabIndex = 1;
            labStage1st.Text = "１段目表示";
            //
            // btnOk
            //
            btnOk.Location = new System.Drawing.Point(188, 639);
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(117, 35);
            btnOk.TabIndex = 12;
            btnOk.Text = "OK";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += new System.EventHandler(btnOk_Click);
            //
            // btnCancel
            //
            btnCancel.Location = new System.Drawing.Point(329, 639);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(117, 35);
            btnCancel.TabIndex = 13;
            btnCancel.Text = "キャンセル";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(Cancelbutton_Click);
            //
            // Form_TabOrder
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            ClientSize = new System.Drawing.Size(477, 688);
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Controls.Add(grpStage);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = ((System.Drawing.Icon)(resourceManager.GetObject("$this.Icon")));
            MaximizeBox = false;
            Name = "Form_TabOrder";
            ShowInTaskbar = false;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "ZALLALOR DATA SETTING TOOL";
            Load += new System.EventHandler(Form_TabOrderChange_Load);
            grpStage.ResumeLayout(false);
            grpStage.PerformLayout();
            ResumeLayout(false);
        }
    }
}
