/*
 * Loads a monitor layout from an INI-style .cfg profile into three public lists indexed by tab
 * page. Those lists hold page names, each page's group-to-channel map of MonBox objects, and each
 * page's group column indexes. LoadLayout must run first: it picks the machine's default.cfg or
 * the shared default one, opens it, and GetLayoutDetail walks the page, group and channel
 * sections. GetLayoutDetail reads every section through GetCfgDetail's numbered-key loop.
 * SetMonitorBaudRate reads the same opened file afterwards to choose the CAN bit rate.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO.Compression;
using System.IO;
using System.Runtime.Serialization.Json;
using CustomControl;

namespace TorsaRo
{
    public class MonitorLayoutSetting
    {
                                                                                    /**********/
                                                                                    /*Constant*/
                                                                                    /**********/
        const string SECTION_BAUDRATE                           = "BaudRate";               // .cfg File Section
        /// <summary>
        /// Sections nest by index: page i's groups are in TabPages\PageName{i} and group j's
        /// channels in TabPages\PageName{i}\GroupName{j}, using positions rather than the stored
        /// names.
        /// </summary>
        const string SECTION_PAGE                               = "TabPages";               // .cfg File Section
        const string SECTION_GROUP                              = "TabPages\\PageName{0}";  // .cfg File Section
        const string SECTION_CHANNEL                            = "TabPages\\PageName{0}\\GroupName{1}";  // .cfg File Section

        const string KEY_BAUDRATE                               = "Rate";                   // .cfg File Key
        const string KEY_PAGE_NAME                              = "PageName{0}";            // .cfg File Key
        const string KEY_GROUP_NAME                             = "GroupName{0}";           // .cfg File Key
        const string KEY_GROUP_LOCATION                         = "ColIndexGroup{0}";       // .cfg File Key
        const string KEY_CHANNEL_NAME                           = "Channel{0}";             // .cfg File Key

        /// <summary>
        /// Only this exact value selects canBITRATE_1M; any other value selects canBITRATE_500K.
        /// </summary>
        const string RATE_1M                                    = "1000000";
        private enum ValueType { PageName, GroupName, ColIndexGroup, Channel };
                                                                                    /***************** End Constant ******************/

        private IniFileControl _layoutSetting                   = null;
        /// <summary>
        /// Pages in file order; _tabPageGroupInfo and _groupsLocation hold the matching entry for
        /// each page at the same index.
        /// </summary>
        public List<string> _tabPageNames                       = new List<string>();
        /// <summary>
        /// Per page, a map from group name to a map from channel name to a new MonBox.
        /// </summary>
        public List<Dictionary<String, Dictionary<string, MonBox>>> _tabPageGroupInfo = new List<Dictionary<String, Dictionary<string, MonBox>>>();
        /// <summary>
        /// Per page, a map from group name to its ColIndexGroup value.
        /// </summary>
        public List<Dictionary<string, int>> _groupsLocation    = new List<Dictionary<string, int>>();

        public MonitorLayoutSetting() { }

        /// <summary>
        /// Creates the reader that SetMonitorBaudRate also uses, so this must be called first.
        /// Returns false when the file is missing, cannot be opened or the detail read fails. It
        /// also returns false on any exception, such as a duplicate group or channel name reaching
        /// Dictionary.Add.
        /// </summary>
        public bool LoadLayout(MachineInfo machineInfo) {
            bool result = false;

            try
            {
                _layoutSetting = new IniFileControl(GetLayoutFilePath(machineInfo));
                if (!_layoutSetting.IsExist())
                {
                    result = false;
                }
                else if (_layoutSetting.Open())
                {
                    result = GetLayoutDetail();
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Prefers the machine's own profile, e.g. \Profiles\2020-ABC\default.cfg, and otherwise
        /// returns \Profiles\default\default.cfg without checking it; LoadLayout then asks the
        /// reader whether that file exists.
        /// </summary>
        private String GetLayoutFilePath(MachineInfo machineInfo) 
        {
            String fileName = String.Format(MacZipControl.FILENAME_FOMART, MacZipControl.FILE_NAME_DEF, MacZipControl.CFG.ToLower());
            String fullPathFormat = Application.StartupPath + MacZipControl.PATH_HRCPROFILES_SUB;
            String targetName = machineInfo.m_dtModelYear.Year.ToString() + "-" + machineInfo.m_strMacName.Trim();
            String fullPath = String.Format(fullPathFormat, targetName, fileName);
            if (!File.Exists(fullPath))
            {
                fullPath = String.Format(fullPathFormat, MacZipControl.FILE_NAME_DEF, fileName);
            }

            return fullPath;
        }

        /// <summary>
        /// Any value other than the trimmed text 1000000 selects 500K; the result is always true.
        /// </summary>
        public bool SetMonitorBaudRate()
        {
            String baudRate = String.Empty;

            baudRate = _layoutSetting.GetValue(SECTION_BAUDRATE, KEY_BAUDRATE, baudRate);
            if (baudRate.Trim().Equals(RATE_1M))
            {
                CommonFunc.canBitRate = Kvaser.CanLib.Canlib.canBITRATE_1M;
            }
            else
            {
                CommonFunc.canBitRate = Kvaser.CanLib.Canlib.canBITRATE_500K;
            }

            return true;
        }

        private bool GetLayoutDetail() {
            // Cleared first so a reload does not append to the previous layout; after an early
            // false return the lists keep what was read so far.
            _tabPageNames.Clear();
            _tabPageGroupInfo.Clear();
            _groupsLocation.Clear();

            if (!GetCfgDetail(SECTION_PAGE, ValueType.PageName, ref _tabPageNames)) { return false; }
        
            for (int i = 0; i < _tabPageNames.Count; i++)
            {
                List<String> groupNameTmp = new List<string>();
                List<String> groupLocationTmp = new List<string>();
                Dictionary<String, Dictionary<string, MonBox>> groupChannels = new Dictionary<String, Dictionary<string, MonBox>>();
                Dictionary<string, int> groupsLocation = new Dictionary<string, int>();

                String GroupSection = String.Format(SECTION_GROUP, i);
                // Group names and column indexes are read as two parallel lists from the same
                // section.
                if (!GetCfgDetail(GroupSection, ValueType.GroupName, ref groupNameTmp)) { return false; }
                if (!GetCfgDetail(GroupSection, ValueType.ColIndexGroup, ref groupLocationTmp)) { return false; }
                
                for (int j = 0; j < groupNameTmp.Count; j++)
                {
                    List<String> channelTmps = new List<string>();
                    Dictionary<string, MonBox> groups = new Dictionary<string, MonBox>();
                    String ChannelSection = String.Format(SECTION_CHANNEL, i, j);
                    // A group whose section has no Channel0 still gets an empty channel map.
                    if (!GetCfgDetail(ChannelSection, ValueType.Channel, ref channelTmps)) { return false; }

                    foreach (string channel in channelTmps)
                    {
                        groups.Add(channel, new MonBox());
                    }

                    groupChannels.Add(groupNameTmp[j], groups);
                }

                for (int k = 0; k < groupNameTmp.Count; k++)
                {
                    int locationValue = -1;
                    // Locations are recorded only when every group has one; otherwise this page's
                    // location map stays empty.
                    if (groupNameTmp.Count == groupLocationTmp.Count)
                    {
                        // TryParse sets 0 on a non-numeric value, so "abc" becomes column 0.
                        int.TryParse(groupLocationTmp[k], out locationValue);
                        groupsLocation.Add(groupNameTmp[k], locationValue);
                    }
                }

                _tabPageGroupInfo.Add(groupChannels);
                _groupsLocation.Add(groupsLocation);
            }

            return true;
        }

        /// <summary>
        /// Appends the values of key0, key1 and so on in order and stops at the first index whose
        /// value is null or empty. A gap therefore ends the list: with Channel0 and Channel2 only
        /// Channel0 is read. Returns false only for an unknown type or when reading throws; values
        /// is appended to, not cleared.
        /// </summary>
        private bool GetCfgDetail(String section, ValueType type, ref List<String> values)
        {
            bool bRet = true;
            String targetKeyName = String.Empty;
            switch (type)
            {
                case ValueType.PageName:
                    targetKeyName = KEY_PAGE_NAME;
                    break;
                case ValueType.GroupName:
                    targetKeyName = KEY_GROUP_NAME;
                    break;
                case ValueType.ColIndexGroup:
                    targetKeyName = KEY_GROUP_LOCATION;
                    break;
                case ValueType.Channel:
                    targetKeyName = KEY_CHANNEL_NAME;
                    break;
                default:
                    return false;
            }
            
            try
            {
                int idx = 0;
                while (true)
                {
                    String keyName = String.Format(targetKeyName, idx);
                    String keyValue = String.Empty;
                    keyValue = _layoutSetting.GetValue(section, keyName, keyValue);
                    if (String.IsNullOrEmpty(keyValue))
                    {
                        break;
                    }

                    values.Add(keyValue);
                    idx++;
                }

            }
            catch 
            {
                bRet = false;
            }

            return bRet;
        }


    }
}
