/*
 * A flat-button TabControl that lets the user reorder pages by dragging one tab onto another. It
 * also switches tabs with Ctrl plus the mouse wheel or Ctrl+Left/Right, and forwards Ctrl+C and
 * Ctrl+V as window messages to a handle kept in Tag. A drag starts in OnMouseDown and finishes in
 * OnMouseUp, which moves the page, repeats the move on m_RelatedTabCtrl, and has m_EditMain save
 * the scroll state and tab order. After SetCompareProp the tabs are owner-drawn, and a tab is
 * painted yellow when its page's Tag number is a key in one of the diff dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using Win32.Api;

namespace TorsaRo
{
    public class TabCtrol : TabControl
    {
        /// <summary>
        /// Tab under the pointer at mouse down. A null value means the press was not on a tab, so
        /// the next mouse up moves nothing.
        /// </summary>
        private TabPage m_SrcTabPage;
        private TabPage m_TargetTabPage;
        public TabCtrol m_RelatedTabCtrl;
        public Form_EditMain m_EditMain;
        /// <summary>
        /// One-shot flag: SetScrollStatus asks m_EditMain to refresh scrolling only when it is set,
        /// then clears it.
        /// </summary>
        public bool m_ScrollValueUpdate;
        /// <summary>
        /// When set, m_RelatedTabCtrl is treated as having its extra pages at the front, and
        /// MoveRelatedTabPage shifts indices by the difference in page counts.
        /// </summary>
        public bool m_CompAnd2ndTab;

        /// <summary>
        /// Keyed by a page's Tag number. The drawing code here tests only whether a key is present,
        /// never the list contents.
        /// </summary>
        public Dictionary<int, List<bool>> m_DiffList = new Dictionary<int, List<bool>>();
        public Dictionary<int, List<bool>> m_DiffHdList = new Dictionary<int, List<bool>>();
        public Dictionary<int, List<int>> m_InsertDiffList = new Dictionary<int, List<int>>();

        public TabCtrol()
        {
            // Double Buffer
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            Appearance = TabAppearance.FlatButtons;

            // Wheel input goes through ChangeTab, so it changes tabs only while Ctrl is held.
            MouseWheel += new MouseEventHandler(TabCtrol_MouseWheel);
        }

        private void TabCtrol_MouseWheel(object sender, MouseEventArgs e)
        {
            ChangeTab(e.Delta);
        }

        /// 
        /// To move back and forth between tabs
        /// 
        /// MouseEvent Delta
        /// 
        public bool ChangeTab(int delta)
        {
            // if not Ctrl Key, out of here
            if ((Control.ModifierKeys & Keys.Control) != Keys.Control)
            {
                return false;
            }

            // A positive delta steps back one tab and a negative delta steps forward one. Both
            // return true even at the first or last tab, so the caller treats the input as
            // handled. A zero delta returns false.
            if (delta > 0)
            {
                if (SelectedIndex != 0)
                {
                    SelectedIndex--;
                }
                return true;
            }

            if (delta < 0)
            {
                if (SelectedIndex < TabCount - 1)
                {
                    SelectedIndex++;
                }
                return true;
            }

            return false;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            m_SrcTabPage = GetTabPageByTab(new Point(e.X, e.Y));
            if (m_SrcTabPage != null)
            {
                Cursor = Cursors.Hand;
            }
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            m_TargetTabPage = GetTabPageByTab(new Point(e.X, e.Y));
            if (m_TargetTabPage != null && m_SrcTabPage != null)
            {
                // A press and release on the same tab reaches MoveTabPage but returns early there,
                // so a plain click never reorders pages.
                MoveTabPage(m_SrcTabPage, m_TargetTabPage);
            }
            Cursor = Cursors.Default;
        }

        private TabPage GetTabPageByTab(Point point)
        {
            for (int i = 0; i < TabPages.Count; i++)
            {
                if (GetTabRect(i).Contains(point))
                {
                    return TabPages[i];
                }
            }
            return null;
        }

        private void MoveTabPage(TabPage source, TabPage target)
        {
            if (source == target)
            {
                return;
            }

            // Get Tab Index
            int srcIndex = -1;
            int tarIndex = -1;
            for (int i = 0; i < TabPages.Count; i++)
            {
                if (TabPages[i] == source)
                {
                    srcIndex = i;
                }
                if (TabPages[i] == target)
                {
                    tarIndex = i;
                }
            }

            int nOldRowCount;
            int nNewRowCount;

            // Scroll state is saved before the pages change and restored through SetScrollStatus
            // afterwards.
            m_EditMain.SaveCurScrollStatus(this, this);

            MoveRelatedTabPage(srcIndex, tarIndex);

            // RowCount is the number of rows of tab headers. If the move changes it, the editor is
            // notified as if the all-tab check box had changed.
            nOldRowCount = RowCount;

            Hide();
            // Move to the designated TabPage
            TabPages.Remove(source);
            TabPages.Insert(tarIndex, source);
            SelectedTab = source;
            Show();

            nNewRowCount = RowCount;
            if (nOldRowCount != nNewRowCount)
            {
                if (m_EditMain != null)
                    m_EditMain.chkAllTab_CheckedChanged(null, null);
            }

            SetScrollStatus();
            m_EditMain.SaveTabOrder();

            Refresh();
        }

        private void MoveRelatedTabPage(int srcIndex, int tarIndex)
        {
            if (m_RelatedTabCtrl == null)
            {
                return;
            }

            if (srcIndex < 0 || tarIndex < 0)
            {
                return;
            }

            if (srcIndex == tarIndex)
            {
                return;
            }

            // Worked case: if the related control has 5 pages and this one has 3, both indices are
            // shifted up by 2 before use.
            int nSubtractCnt = 0;
            if (m_CompAnd2ndTab)
            {
                nSubtractCnt = m_RelatedTabCtrl.TabPages.Count - TabPages.Count;
                srcIndex = srcIndex + nSubtractCnt;
                tarIndex = tarIndex + nSubtractCnt;
            }

            bool bVisible = m_RelatedTabCtrl.Visible;
            TabPage relSource = m_RelatedTabCtrl.TabPages[srcIndex];

            m_RelatedTabCtrl.Hide();
            m_RelatedTabCtrl.TabPages.Remove(relSource);
            m_RelatedTabCtrl.TabPages.Insert(tarIndex, relSource);
            m_RelatedTabCtrl.SelectedTab = relSource;
            // The related control is hidden unconditionally during the move, and shown again only
            // if it was visible before.
            if (bVisible)
            {
                m_RelatedTabCtrl.Show();
            }
        }

        /// <summary>
        /// Plain reorder by index: it does not move the related control, save scroll state or save
        /// tab order. Upper bounds are left to TabPages.
        /// </summary>
        public void MoveTabPage(int srcIndex, int tarIndex)
        {
            if (srcIndex < 0 || tarIndex < 0)
            {
                return;
            }

            if (srcIndex == tarIndex)
            {
                return;
            }
            TabPage source = TabPages[srcIndex];
            TabPages.Remove(source);
            TabPages.Insert(tarIndex, source);
        }

        /// 
        /// Return Previous Sort Info.
        /// 
        /// Current Index,Previous Index
        /// 
        public SortedDictionary<int, int> GetTabOrder()
        {
            SortedDictionary<int, int> tabInfo = new SortedDictionary<int, int>();
            for (int i = 0; i < TabPages.Count; i++)
            {
                // Keys are 1-based positions and values are the page Tag numbers. Every page's Tag
                // must hold a boxed int, or the cast throws.
                tabInfo.Add(i + 1, (int)TabPages[i].Tag);
            }

            return tabInfo;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.C | Keys.Control))
            {
                // With no handle in Tag the key returns false without being passed to the base
                // class. Otherwise a message with code 0x501 (copy) or 0x502 (paste) is sent to
                // that handle.
                if (Tag == null)
                {
                    return false;
                }

                NativeMethods.SendMessage((IntPtr)Tag, 0x501, 0, 0);
                return true;
            }

            if (keyData == (Keys.V | Keys.Control))
            {
                if (Tag == null)
                {
                    return false;
                }
                NativeMethods.SendMessage((IntPtr)Tag, 0x502, 0, 0);
                return true;
            }
            // Same stepping as ChangeTab, but Ctrl is already part of keyData, so there is no
            // modifier check.
            if (keyData == (Keys.Control | Keys.Left))
            {
                if (SelectedIndex != 0)
                {
                    SelectedIndex--;
                }
                return true;
            }
            if (keyData == (Keys.Control | Keys.Right))
            {
                if (SelectedIndex < TabCount - 1)
                {
                    SelectedIndex++;
                }
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        public void SetCompareProp()
        {
            DrawMode = TabDrawMode.OwnerDrawFixed;

            this.DrawItem += new DrawItemEventHandler(tabControl_DrawItem);
        }

        void tabControl_DrawItem(object sender, DrawItemEventArgs e)
        {
            TabControl tabControlDraw = sender as TabControl;

            Brush brush = new SolidBrush(SystemColors.Control); //Default Background

            // Precedence: cell or insert differences, then header differences, both painted
            // yellow. Next the selected tab, in the window color, and otherwise the control color.
            int tabNum = (int)tabControlDraw.TabPages[e.Index].Tag;
            Rectangle Tab = tabControlDraw.GetTabRect(e.Index);

            //Conditions must be
            if ((m_DiffList != null && m_DiffList.ContainsKey(tabNum))
                || (m_InsertDiffList != null && m_InsertDiffList.ContainsKey(tabNum)))
            {
                brush = new SolidBrush(Color.Yellow);
            }
            else if (m_DiffHdList != null && m_DiffHdList.ContainsKey(tabNum))
            {
                brush = new SolidBrush(Color.Yellow);
            }
            else if (e.Index == tabControlDraw.SelectedIndex)
            {
                brush = new SolidBrush(SystemColors.Window);
            }
            string tabName = TabPages[e.Index].Text;

            StringFormat StrFormat = new StringFormat();
            StrFormat.Alignment = StringAlignment.Center; //Horizontal alignment
            StrFormat.LineAlignment = StringAlignment.Center; //Vertical layout

            e.Graphics.FillRectangle(brush, Tab);
            //Display Text subject
            e.Graphics.DrawString(tabName, e.Font, Brushes.Black, Tab, StrFormat);
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == Win32.Struct.TBM.TBM_TABPAGECHANGE)
            {
                // LParam is treated as a wheel delta, so this message also changes the tab only
                // while Ctrl is held.
                ChangeTab((int)m.LParam);
                return;
            }
            base.WndProc(ref m);
        }


        public void SetScrollStatus()
        {
            if (m_ScrollValueUpdate)
            {
                m_ScrollValueUpdate = false;
                m_EditMain.SetScrollStatus();
            }
        }
    }
}
