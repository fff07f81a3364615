/*
 * Builds a live-monitoring window from layout data passed in through SetMonitorLayout: one tab per
 * name, one group box per group on each tab, and that group's MonBox controls stacked vertically
 * inside it. SetMonitorLayout must run before the form loads, because Load reads all three stored
 * lists. On Load the owning data-manage form's timer and thread are stopped and the monitor thread
 * is started; FormClosed reverses that switch. Groups are placed either by saved column indexes
 * or, when no tab has any, by a reflow of the selected tab that reruns on resize and on tab
 * change. A 100 ms timer then refreshes every MonBox.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Win32.Api;
using CustomControl;

namespace TorsaRo
{
    public partial class Form_LiveMonitor : Form
    {
        /// <summary>
        /// Owning form whose timer and thread are paused while this window is open; if it is null,
        /// Load closes the form at once.
        /// </summary>
        private Form_DataManage _dataManage;
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so OnTimer can update controls
        /// directly.
        /// </summary>
        private Timer _chDataUpdate = new Timer();
        /// <summary>
        /// Pixel spacing used for layout: a default group column n starts at x = 14 + n*250, and
        /// the k-th MonBox in a group sits at y = 20 + k*100.
        /// </summary>
        private const int GROUPBOX_PADDING_ALL = 14;
        private const int GROUPBOX_WIDTH = 250;
        private const int MONBOX_PADDING_TOP = 20;
        private const int MONBOX_PADDING_ALL = 10;
        private const int MONBOX_HEIGHT = 100;
        private const int MONBOX_WIDTH = 240;
        /// <summary>
        /// The three layout lists are parallel and indexed by tab. InitTabControl reads index i of
        /// each for tab i, so the group and location lists need at least as many entries as there
        /// are names.
        /// </summary>
        private List<string> _tabPageNames;
        private List<Dictionary<string, Dictionary<string, MonBox>>> _tabPageGroupInfo;
        /// <summary>
        /// Per tab, maps a group name to the column index where that group is placed.
        /// </summary>
        private List<Dictionary<string, int>> _groupsLocation;
        /// <summary>
        /// Every MonBox added on any tab, in creation order; OnTimer refreshes exactly these boxes.
        /// </summary>
        private List<MonBox> _monBoxes = new List<MonBox>();
        /// <summary>
        /// Becomes true in Load when any tab has a non-empty location map. From then on the
        /// automatic reflow is skipped for the whole form, including on resize and tab change.
        /// </summary>
        private bool _hasLocationInfoInCgf = false;

        public Form_LiveMonitor(Form_DataManage mainForm)
        {
            InitializeComponent();
            _dataManage = mainForm;
        }

        /// <summary>
        /// 設置窗口的Tablayout、GroupBox、MonBox信息
        /// </summary>
        public bool SetMonitorLayout(List<string> tabPageNames,List<Dictionary<string,Dictionary<string,MonBox>>> tabPageGroupInfo, List<Dictionary<string,int>> groupsLocation)
        {
            // Keeps the caller's list objects rather than copies, and always returns true.
            _tabPageNames = tabPageNames;
            _tabPageGroupInfo = tabPageGroupInfo;
            _groupsLocation = groupsLocation;

            return true;
        }
        
        private void Form_LiveMonitor_Load(object sender, EventArgs e)
        {
            // Without the data-manage form the monitor cannot switch threads, so the form closes
            // before building anything.
            if(this._dataManage == null)
            {
                this.Close();
                return;
            }
            // Order matters here: the data-manage timer and thread stop before the monitor thread
            // starts. FormClosed restarts them in the opposite order.
            _dataManage.StopTimerAndThread();
            _dataManage.comFunc.StartMonThread();
            // IntiMonBox only appends, so the list is emptied before the tabs are rebuilt.
            _monBoxes.Clear();

            //窗口標題
            this.Text = Language.GetString(StringID.STR_MONITOR_FORM_TITLE);

            //Monitor窗口Tab頁面初始化
            InitTabControl();

            // 判斷cfg有無控件位置資訊
            foreach (Dictionary<string,int> groupLocation in _groupsLocation)
            {
                // A single non-empty map on any tab switches the whole form to saved positions.
                if(groupLocation.Count > 0)
                {
                    _hasLocationInfoInCgf = true;
                    break;
                }
            }
            //判斷如果沒有控制項座標資訊，才調整顯示
            if(!_hasLocationInfoInCgf)
            {
                // Only the currently selected tab is reflowed here; the other tabs are reflowed
                // when they become selected.
                AdjustMonLocation();
            }

            //啟動定時器，檢物測MonBox更新
            _chDataUpdate.Tick += new EventHandler(OnTimer);
            // 100 ms gives about ten refreshes per second.
            _chDataUpdate.Interval = 100;
            _chDataUpdate.Start();
        }

        private void Form_LiveMonitor_FormClosed(object sender, FormClosedEventArgs e)
        {
            if(_dataManage != null)
            {
                 // Hands monitoring back to the data-manage form's own timer and thread.
                 _dataManage.comFunc.StopMonThread();
                _dataManage.StartTimerAndThread();
            }
            
            _chDataUpdate.Stop();
        }

        /// <summary>
        /// 更新讀取資訊
        /// </summary>
        public void OnTimer(object sender, EventArgs e)
        {
            // Each box pulls and shows its own current channel data; the form is then invalidated
            // so it repaints.
            foreach (MonBox box in _monBoxes)
            {
                box.UpdateMonBox();
            }

            this.Invalidate();
        }

        /// <summary>
        /// 初始化Monitor窗口的tabControl
        /// </summary>
        private bool InitTabControl()
        {
            // With no tab names nothing is built, and the designer page keeps its default name and
            // text.
            if(_tabPageNames == null || _tabPageNames.Count == 0)
            {
                return false;
            }

            for(int i = 0;i < _tabPageNames.Count; i++)
            {
                TabPage curTabPage = null;
                // The first tab reuses the designer page, which is already inside the tab control.
                // Each later tab is created and appended, so the tab order follows the order of
                // the name list.
                if(i == 0)
                {
                    tabPage_fstPage.Name = _tabPageNames[i];
                    tabPage_fstPage.Text = _tabPageNames[i];
                    curTabPage = tabPage_fstPage;
                    InitGroupBox(ref curTabPage, _tabPageGroupInfo[i], _groupsLocation[i]);
                }
                else
                {
                    curTabPage = this.CreatTabPage(i, _tabPageNames[i]);
                    this.InitGroupBox(ref curTabPage, _tabPageGroupInfo[i],_groupsLocation[i]);
                    this.tabCtrl_pages.Controls.Add(curTabPage);
                } 
            }

            return true;
        }

        /// <summary>
        /// Copies the designer page's location, size, font and padding, so created tabs look and
        /// scroll like the first one.
        /// </summary>
        private TabPage CreatTabPage(int tabIndex, string tabName)
        {
            TabPage result = new TabPage()
            {
                Name = tabName,
                Text = tabName,
                TabIndex = tabIndex,
                BackColor = SystemColors.Control,
                Location = this.tabPage_fstPage.Location,
                Font = this.tabPage_fstPage.Font,
                Size = this.tabPage_fstPage.Size,
                Padding = this.tabPage_fstPage.Padding,
                AutoScroll = true
            };

            return result;
        }

        /// <summary>
        /// 初始化 GroupBox
        /// </summary>
        private bool InitGroupBox(ref TabPage owner, Dictionary<string, Dictionary<string, MonBox>> groupInfos,Dictionary<string,int> groupsLocation)
        {
            // A null or empty group map leaves the tab empty.
            if(groupInfos == null || groupInfos.Count == 0)
            {
                return false;
            }

            // Counts groups in dictionary enumeration order. By default group n sits at x = 14 +
            // n*250, y = 14; for example the third group is placed at x = 514.
            int offsetX = 0;
            // Maps a column index to the bottom y of the last group placed in that column. It is
            // shared with SetGroupBoxLocation across all groups on this tab.
            Dictionary<int, int> colEndPoint_Y = new Dictionary<int, int>();

            foreach(string groupName in groupInfos.Keys)
            {
                //創建GroupBoxCustom並初始化
                GroupBoxCustom monBoxGroup = new GroupBoxCustom();
                monBoxGroup.Name = groupName;
                monBoxGroup.Text = groupName;
                monBoxGroup.BackColor = SystemColors.Control;
                monBoxGroup.AutoSize = true;
                monBoxGroup.TabIndex = 0;
                monBoxGroup.TabStop = false;
                monBoxGroup.Margin = new Padding(MONBOX_PADDING_ALL);
                // The boxes are added before the group is positioned, so the auto-sized group's
                // PreferredSize already includes them when SetGroupBoxLocation stacks groups.
                this.IntiMonBox(ref monBoxGroup, groupInfos[groupName]);

                //如果CGF有保存座標信息，則優先設置GroupBox座標
                if(groupInfos.Count == groupsLocation.Count && groupsLocation.ContainsKey(groupName))
                {
                    this.SetGroupBoxLocation(monBoxGroup, groupsLocation, ref colEndPoint_Y);
                }
                else
                {
                    monBoxGroup.Location = new Point(GROUPBOX_PADDING_ALL + offsetX * GROUPBOX_WIDTH, GROUPBOX_PADDING_ALL);
                }
                
                owner.Controls.Add(monBoxGroup);

                // Advances for every group, including those placed by saved column, so the default
                // x depends only on a group's position in the enumeration.
                offsetX++;
            }

            return true;
        }

        /// <summary>
        /// 設置GroupBox座標资讯
        /// </summary>
        /// <param name="groupbox"></param>
        /// <param name="groupsLocation"></param>
        /// <param name="colsEndPointY"></param>
        private bool SetGroupBoxLocation(GroupBoxCustom groupbox, Dictionary<string, int> groupsLocation, ref Dictionary<int,int> colsEndPointY)
        {
            // Groups sharing a saved column stack downward with a 14-pixel gap. In column 1, a
            // first group of height 120 goes to (264, 14) and records an end of 134; a next group
            // of height 80 goes to (264, 148), and the end becomes 228.
            int offsetY = 0;
            int endY = 0;
            if(!colsEndPointY.ContainsKey(groupsLocation[groupbox.Name]))
            {
                groupbox.Location = new Point(GROUPBOX_PADDING_ALL + groupsLocation[groupbox.Name] * GROUPBOX_WIDTH, GROUPBOX_PADDING_ALL);
                endY = GROUPBOX_PADDING_ALL + groupbox.PreferredSize.Height;
                colsEndPointY.Add(groupsLocation[groupbox.Name], endY);
                return true;
            }
            
            int col = groupsLocation[groupbox.Name];
            offsetY = colsEndPointY[col];
            groupbox.Location = new Point(GROUPBOX_PADDING_ALL + groupsLocation[groupbox.Name] * GROUPBOX_WIDTH, GROUPBOX_PADDING_ALL + offsetY);
            offsetY += GROUPBOX_PADDING_ALL + groupbox.PreferredSize.Height;
            colsEndPointY[groupsLocation[groupbox.Name]] = offsetY;
            return true;
        }

        /// <summary>
        /// 初始化MonBox
        /// </summary>
        private bool IntiMonBox(ref GroupBoxCustom owner, Dictionary<string, MonBox> monBoxInfos)
        {
            if(monBoxInfos == null || monBoxInfos.Count == 0)
            {
                return false;
            }

            // Flattens every channel list in CommonFunc.monInfoDict into one list, so a channel
            // name can be matched across all of them.
            List<MonCh> monitorChAll = new List<MonCh>();

            foreach (List<MonCh> chInfos in CommonFunc.monInfoDict.Values)
            {
                monitorChAll.AddRange(chInfos);
            }

            int offYCnt = 0;
            foreach(string chName in monBoxInfos.Keys)
            {
                // Find returns the first channel whose name matches exactly, so a name that
                // appears in several lists binds to the earliest one.
                MonCh curMonCh = monitorChAll.Find(ch => { return ch.ChName.Equals(chName); });
                if(curMonCh == null)
                {
                    // An unmatched name still gets a box, bound to a new default MonCh.
                    curMonCh = new MonCh();
                }

                monBoxInfos[chName].CurMonCh = curMonCh;
                // Boxes stack in key order at x = 10; for example the third box is placed at y =
                // 20 + 2*100 = 220.
                monBoxInfos[chName].Location = new Point(MONBOX_PADDING_ALL, MONBOX_PADDING_TOP + offYCnt * MONBOX_HEIGHT); 
                owner.Controls.Add(monBoxInfos[chName]);
                // Registering the box here is what makes OnTimer refresh it.
                _monBoxes.Add(monBoxInfos[chName]);
                offYCnt++;
            }

            return true;
        }

        /// <summary>
        /// 調整MonBox顯示,放在橫列最大寬度後換行
        /// </summary>
        private bool AdjustMonLocation()
        {
            // Reflows only the selected tab. Inside each group, boxes run down a column and wrap
            // to a new column when they would pass the tab's client height; groups are then laid
            // side by side. The first box and the first group are never moved and everything else
            // is placed relative to them, so repeated calls for the same height produce the same
            // layout.
            Rectangle curTabClientArea = new Rectangle();
            Rectangle curGroupDispArea = new Rectangle();
            Point curGroupLocation = new Point(0, 0);
            Point oldBoxLocation = new Point(0, 0);
            Point curBoxLocation = new Point(0, 0);
            int locationX = 0;
            int locationY = 0;

            for (int i = 0; i < tabCtrl_pages.Controls.Count; i++)
            {
                if (this.tabCtrl_pages.Controls[i] is TabPage && i == this.tabCtrl_pages.SelectedIndex)
                {
                    TabPage curTab = (TabPage)this.tabCtrl_pages.Controls[i];
                    //記錄當前tabPage的顯示區域
                    curTabClientArea = curTab.ClientRectangle;
                    for (int j = 0; j < curTab.Controls.Count; j++)
                    {
                        if (curTab.Controls[j] is GroupBox)
                        {
                            GroupBoxCustom curGroupBox = (GroupBoxCustom)curTab.Controls[j];
                            for (int k = 0; k < curGroupBox.Controls.Count; k++)
                            {
                                if (curGroupBox.Controls[k] is MonBox)
                                {
                                    MonBox curBox = (MonBox)curGroupBox.Controls[k];
                                    // The child at index 0 sets the top y that each wrapped column
                                    // returns to.
                                    if(k == 0)
                                    {
                                        //記錄起點Y座標
                                        oldBoxLocation = curBox.Location;
                                        curBoxLocation = curBox.Location;
                                    }
                                    else
                                    {
                                        locationX = curBoxLocation.X;
                                        locationY = curBoxLocation.Y + MONBOX_HEIGHT;
                                        //如果超出groupBox高度，換行顯示
                                        if (locationY + MONBOX_HEIGHT + MONBOX_PADDING_TOP + GROUPBOX_PADDING_ALL > curTabClientArea.Height)
                                        {
                                            locationX = curBoxLocation.X + MONBOX_WIDTH;
                                            locationY = oldBoxLocation.Y;
                                        }
                                        curBox.Location = new Point(locationX, locationY);
                                        curBox.Margin = new Padding(MONBOX_PADDING_ALL, MONBOX_PADDING_ALL, MONBOX_PADDING_ALL, 0);
                                        curBoxLocation = curBox.Location;
                                    }
                                }                               
                            }
                            // Resets the size and keeps AutoSize on, so the group is sized to its
                            // rearranged boxes instead of keeping its old extent.
                            curGroupBox.Size = new Size(0, 0);
                            curGroupBox.AutoSize = true;
                            if (j == 0)
                            {
                                curGroupDispArea = curGroupBox.DisplayRectangle;
                                curGroupLocation = curGroupBox.Location;
                               
                            }
                            else
                            {
                                // Each later group starts 14 pixels past the previous group's
                                // display width at the same y. A first group at x = 14 with width
                                // 480 puts the next one at x = 508.
                                locationX = curGroupLocation.X + curGroupDispArea.Width + GROUPBOX_PADDING_ALL;
                                locationY = curGroupLocation.Y;
                                curGroupBox.Location = new Point(locationX, locationY);
                                curGroupBox.Margin = new Padding(GROUPBOX_PADDING_ALL);
                                curGroupDispArea = curGroupBox.DisplayRectangle;
                                curGroupLocation = curGroupBox.Location;
                            }
                        }
                    }
                    curTab.Invalidate();
                }
            }
            return true;
        }

        private void Form_LiveMonitor_Resize(object sender, EventArgs e)
        {
            // When positions are not saved, the columns are rebuilt for the new client height on
            // every resize.
            if(!_hasLocationInfoInCgf)
            {
                AdjustMonLocation();
            }
            
        }

        private void tabCtrl_pages_SelectedIndexChanged(object sender, EventArgs e)
        {
            // AdjustMonLocation handles only the selected tab, so a newly shown tab is reflowed
            // here.
            if(!_hasLocationInfoInCgf)
            {
                AdjustMonLocation();
            }
        }
    }
}
