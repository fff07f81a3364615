/*
 * Keeps a few folder paths and a tool-mode flag in a Setting.ini file beside the executable,
 * edited through a small line-buffered INI editor. ZALLALORSetting starts from the folders held by
 * the main form. Load replaces them with values read through IniFileControl, and Save writes them
 * back into the buffer and flushes it to disk. IniFileControl holds the whole file as a list of
 * lines with a parallel list of line kinds. It caches section start and end indexes as sections
 * are looked up and shifts those caches when it inserts keys. Changes reach the file only when
 * FlushBuffer runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;


namespace TorsaRo
{
    /// <summary>
    /// Each public call builds its own IniFileControl, so between calls the only state kept from
    /// the file is the three folder properties.
    /// </summary>
    public class ZALLALORSetting
    {
        /// <summary>
        /// KEY_EXPORT_PATH is used in both the EXPORT and MODEL_FILE sections, so each of those
        /// sections holds its own value under that key.
        /// </summary>
        const string SECTION_MAIN = "Main";
        const string KEY_MAIN_TOOL_MODE = "ToolMode";
        const string SECTION_EXPORT = "EXPORT";
        const string SECTION_MODEL_FILE = "MODEL_FILE";
        const string KEY_EXPORT_PATH = "ExportPath";
        const string KEY_IMPORT_PATH = "ImportPath";

        Form_DataManage _mainForm;
        /// <summary>
        /// The constructor fills these from the main form and Load overwrites them with file
        /// values, so the form's values act as defaults when the file lacks a key.
        /// </summary>
        public string ExportFolder { get; private set; }
        public string ModelExportFolder { get; private set; }
        public string ModelImportFolder { get; private set; }

        private string IniPath { get; }

        /// <summary>
        /// Stored in the file as its integer value under Main/ToolMode, and IsProMode reads 1 (STD)
        /// when that key is absent.
        /// </summary>
        enum ZallalorMode
        {
            PRO=0,
            STD=1
        }

        public ZALLALORSetting(Form_DataManage mainForm)
        {
            _mainForm = mainForm;
            this.ExportFolder = _mainForm.ExportFolder;
            this.ModelExportFolder = _mainForm.ModelFileExportFolder;
            this.ModelImportFolder = _mainForm.ModelFileImportFolder;

            // Application.StartupPath is the executable's folder, so the file location does not
            // depend on the working directory.
            this.IniPath = System.IO.Path.Combine(Application.StartupPath, "Setting.ini");
        }
        /// <summary>
        /// A missing file leaves the form's folders in effect and counts as success. Otherwise the
        /// result is true when the file was read and at least one of the two loaders succeeded.
        /// </summary>
        public bool Load()
        {
            bool ret = false;
            if(LoadSettingFile() == true)
            {
                IniFileControl settingIni = new IniFileControl(IniPath);
                if (!settingIni.IsExist())
                {
                    ret = true;
                }
                else
                {
                    // Open reads every line into the buffer; if it fails, nothing is loaded and
                    // the result stays false.
                    if (settingIni.Open())
                    {
                        // Both loaders run whatever the other's outcome, so an empty export path
                        // does not stop the model paths from loading.
                        if (LoadExportPath(settingIni))
                        {
                            ret = true;
                        }
                        if(LoadModelFilePath(settingIni))
                        {
                            ret = true;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Reads EXPORT/ExportPath with the current ExportFolder as the default. An empty result is
        /// rejected so the folder is never set to an empty string, and an exception leaves the
        /// folder unchanged and returns false.
        /// </summary>
        private bool LoadExportPath(IniFileControl settingIni)
        {
            bool ret = false;
            try
            {
                string value = settingIni.GetValue(SECTION_EXPORT, KEY_EXPORT_PATH, this.ExportFolder);
                if (value.Length == 0)
                    return false;
                this.ExportFolder = value;
                ret = true;
            }
            catch { }
            return ret;
        }
        /// <summary>
        /// Reads both MODEL_FILE paths with the current folders as defaults. Each is adopted only
        /// if that directory exists now, so a path in the file that no longer exists quietly keeps
        /// the form's value. Returns true unless an exception escapes the reads.
        /// </summary>
        private bool LoadModelFilePath(IniFileControl settingIni)
        {
            bool ret = false;
            try
            {
                var exportPath = settingIni.GetValue(SECTION_MODEL_FILE, KEY_EXPORT_PATH, this.ModelExportFolder);
                var importPath = settingIni.GetValue(SECTION_MODEL_FILE, KEY_IMPORT_PATH, this.ModelImportFolder);

                if (Directory.Exists(exportPath))
                    this.ModelExportFolder = exportPath;
                if (Directory.Exists(importPath))
                    this.ModelImportFolder = importPath;
                ret = true;
            }
            catch { }
            return ret;
        }

        /// <summary>
        /// When both buffer writes succeed, the result is the outcome of FlushBuffer, which
        /// rewrites the whole file.
        /// </summary>
        public bool Save()
        {
            bool ret = LoadSettingFile();
            if (ret == false)
                return ret;

            IniFileControl settingIni = new IniFileControl(IniPath);
            // Proceeds either with the file's lines loaded or, when there is no file, with an
            // empty buffer, in which case both sections are appended fresh.
            if (settingIni.Open() || !settingIni.IsExist())
            {
                // && short-circuits, so the model paths are buffered only after the export path,
                // and the file is written only when both helpers return true.
                if(SaveExportPath(settingIni) && SaveModelFilePath(settingIni))
                {
                    ret = settingIni.FlushBuffer();
                }
            }
            return ret;
        }

        /// <summary>
        /// Replaces or adds EXPORT/ExportPath in the buffer only; nothing reaches disk until
        /// FlushBuffer.
        /// </summary>
        private bool SaveExportPath(IniFileControl settingIni)
        {
            bool ret = false;
            try
            {
                settingIni.SetValueToBuf(SECTION_EXPORT, KEY_EXPORT_PATH, this.ExportFolder);
                ret = true;
            }
            catch { }
            return ret;
        }
        /// <summary>
        /// Buffers MODEL_FILE/ExportPath and then MODEL_FILE/ImportPath. The first call may append
        /// the section, and the second then finds it through the start and end caches the first
        /// call updated.
        /// </summary>
        private bool SaveModelFilePath(IniFileControl settingIni)
        {
            bool ret = false;
            try
            {
                settingIni.SetValueToBuf(SECTION_MODEL_FILE, KEY_EXPORT_PATH, this.ModelExportFolder);
                settingIni.SetValueToBuf(SECTION_MODEL_FILE, KEY_IMPORT_PATH, this.ModelImportFolder);
                ret = true;
            }
            catch { }
            return ret;
        }

        /// <summary>
        /// Checks that the settings file can be opened for writing by opening and closing it at
        /// once. File.OpenWrite creates the file when it is absent and does not truncate an
        /// existing one. Any exception, such as a read-only or locked file, yields false, and Load,
        /// Save and IsProMode then stop.
        /// </summary>
        private bool LoadSettingFile()
        {
            try
            {
                using (File.OpenWrite(IniPath)){}
            }
            catch(Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true only when Main/ToolMode parses as the integer 0. A missing file, a failed
        /// read, a missing key (default 1) or a non-integer value such as "PRO" all give false.
        /// </summary>
        public bool IsProMode()
        {
            bool ret = false;
            if (LoadSettingFile() == true)
            {
                IniFileControl settingIni = new IniFileControl(IniPath);
                if (!settingIni.IsExist())
                {
                    ret = false;
                }
                else
                {
                    if(settingIni.Open())
                    {
                        if(settingIni.GetValue(SECTION_MAIN, KEY_MAIN_TOOL_MODE, (int)ZallalorMode.STD) == (int)ZallalorMode.PRO)
                        {
                            ret = true;
                        }
                    }
                }
            }
            return ret;
        }
    }

    /// <summary>
    /// Edits an INI file in memory. m_AllLines holds the raw lines and m_LineTypeMap holds one kind
    /// per line at the same index, so both must grow and shift together.
    /// </summary>
    public class IniFileControl
    {
        /// <summary>
        /// Kind 0 covers blanks, comments and headers not yet looked up. Kind 1 marks a header once
        /// FindStartSection finds it or SetValueToBuf appends it. Kind 2 marks key=value lines as
        /// judged by IsDataLine(string).
        /// </summary>
        public const int LINE_DATA_ETC = 0;
        public const int LINE_SECTION_DEFINE = 1;
        public const int LINE_DATA_LINE = 2;

        string m_IniName = "";

        List<string> m_AllLines = new List<string>();
        /// <summary>
        /// These map a section name to its header index (or -1 when not found) and to its exclusive
        /// end index. Both are filled on the first lookup and reused afterwards without rescanning,
        /// so SetValueToBuf must keep them in step when it adds lines.
        /// </summary>
        System.Collections.Hashtable m_SecStartMap = new System.Collections.Hashtable();
        System.Collections.Hashtable m_SecEndMap = new System.Collections.Hashtable();
        List<int> m_LineTypeMap = new List<int>();
        /// <summary>
        /// Set by Open or by the first value query, which then reads the file once.
        /// </summary>
        bool m_IsOpen;

        public void SetFileName(string FileName)
        {
            m_IniName = FileName;
        }

        public string GetFileName()
        {
            return m_IniName;
        }


        public IniFileControl(string FileName)
        {
            SetFileName(FileName);
            m_IsOpen = false;
        }

        /// <summary>
        /// An empty file name counts as not existing without touching the file system.
        /// </summary>
        public bool IsExist()
        {
            if(m_IniName.Length <= 0)
            {
                return false;
            }

            return File.Exists(m_IniName);
        }

        /// <summary>
        /// Returns the index of the [p_section] header line, or -1, and caches either answer. Only
        /// non-data lines are checked: the trimmed line must start with '[' and its text up to the
        /// first ']' must equal [p_section] exactly, case included. So "[EXPORT] ;note" matches
        /// EXPORT but "[Export]" does not.
        /// </summary>
        public int FindStartSection(string p_section)
        {
            int ret = -1;

            int i;

            int nLine = 0
                , nToken = 0;

            string strBuf_Compare = null, strBuf_Section = null;
            try
            {
                nLine = m_AllLines.Count;
                // An empty name is never scanned or cached, so it reaches the cache lookup, which
                // throws; the error is logged and -1 is returned.
                if (p_section.Length > 0 && !m_SecStartMap.Contains(p_section))
                {
                    strBuf_Compare = string.Format("[{0}]", p_section);

                    for (i = 0; i < nLine; i++)
                    {
                        if (IsDataLine(i))
                        {
                            continue;
                        }
                        strBuf_Section = m_AllLines[i].Trim();
                        if (strBuf_Section.Length <= 0)
                        {
                            continue;
                        }

                        if ('[' != strBuf_Section[0])
                        {
                            continue;
                        }

                        if (-1 == (nToken = strBuf_Section.IndexOf(']')))
                        {
                            continue;
                        }

                        strBuf_Section = strBuf_Section.Substring(0, nToken + 1);
                        if (strBuf_Compare == strBuf_Section)
                        {
                            ret = i;
                            break;
                        }
                    }

                    // A miss is cached as -1 too, so a section appended later by SetValueToBuf
                    // overwrites this entry rather than adding a new one.
                    m_SecStartMap.Add(p_section, ret);
                    if (-1 != ret)
                    {
                        // i equals ret here because the loop broke on the match.
                        m_LineTypeMap[i] = IniFileControl.LINE_SECTION_DEFINE;
                    }
                }
                else
                {
                    ret = (int) m_SecStartMap[p_section];
                }
            }
            catch (Exception Err)
            {
                CommonFunc.ErrorLogging(Err.Message);
            }


            return ret;
        }

        /// <summary>
        /// Returns the index just past the section's last line: the next line whose trimmed text
        /// starts with '[', or the line count when the section is last. With lines "[A]", "x=1",
        /// "", "[B]", start 0 gives 3 and start 3 gives 4. The answer is cached per section name,
        /// so later calls ignore start.
        /// </summary>
        public int FindEndSection(string p_section, int start)
        {
            int end = -1;

            int i, nLine = m_AllLines.Count;

            string strBuf_Section = null;

            end = m_AllLines.Count;

            if (!m_SecEndMap.Contains(p_section))
            {
                for (i = start + 1; i < nLine; i++)
                {
                    strBuf_Section = m_AllLines[i].Trim();
                    if (strBuf_Section.Length <= 0)
                    {
                        continue;
                    }

                    if ('[' == strBuf_Section[0])
                    {
                        end = i;
                        break;
                    }
                }

                m_SecEndMap.Add(p_section, end);
            }
            else
            {
                end = (int) m_SecEndMap[p_section];
            }

            return end;
        }


        /// <summary>
        /// Rereads the whole file into the buffer. The result also marks the control as open, so
        /// value queries skip their own read.
        /// </summary>
        public bool Open()
        {
            m_IsOpen = GetAllLine();
            return m_IsOpen;
        }

        bool IsDataLine(int line)
        {
            // Out-of-range indexes are treated as non-data.
            if (line < 0 || line >= m_LineTypeMap.Count)
            {
                return false;
            }

            if (IniFileControl.LINE_DATA_LINE == m_LineTypeMap[line])
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Appends each data line between the header and the section end to buffer in trimmed
        /// key=value form. Returns false when the file cannot be read or the section is absent; an
        /// empty section still returns true with nothing added.
        /// </summary>
        public bool GetSection(string p_section, List<string> buffer)
        {
            bool res = false;

            int i, end, start;

            string line = null;

            if (!m_IsOpen && true != (m_IsOpen = GetAllLine()))
                return res;

            start = FindStartSection(p_section);
            if (-1 != start)
            {
                end = FindEndSection(p_section, start);

                for (i = start + 1; i < end; i++)
                {
                    if (i < 0 || i >= m_AllLines.Count)
                    {
                        return false;
                    }

                    line = m_AllLines[i];
                    if (IsDataLine(i))
                    {
                        if (TrimDaraLine(ref line))
                        {
                            buffer.Add(line);
                        }
                    }
                }
                res = true;
            }

            return res;
        }

        /// <summary>
        /// Splits at the first '=' and trims both halves, so " a = b=c " becomes "a=b=c". A line
        /// without '=' is left as it is and false is returned.
        /// </summary>
        public bool TrimDaraLine(ref string line)
        {
            bool res = false;

            int equal_pos = line.IndexOf('=');
            string strToken;
            string strVal;

            string[] parse;

            if (-1 != equal_pos)
            {
                strToken = "=";
                parse = line.Split(strToken.ToCharArray(), 2);
                strToken = parse[0].Trim();
                strVal = parse[1].Trim();
                line = string.Format("{0}={1}", strToken, strVal);
                res = true;
            }

            return res;
        }

        /// <summary>
        /// Falls back to p_default_value when the file cannot be read or the section or key is
        /// absent.
        /// </summary>
        public string GetValue(string p_section, string p_key, string p_default_value)
        {
            string value = "";

            if (!_GetValue(p_section, p_key, ref value))
            {
                value = p_default_value;
            }

            return value;
        }


        /// <summary>
        /// The default also applies when the stored text is not a whole number within Int32 range,
        /// for example "3.5".
        /// </summary>
        public int GetValue(string p_section, string p_key, int default_value)
        {
            int value = 0;

            if (!_GetValue(p_section, p_key, ref value))
            {
                value = default_value;
            }

            return value;
        }

        /// <summary>
        /// Numbers are written with ToString under the current culture, the same culture Convert
        /// uses when GetValue reads them back.
        /// </summary>
        public bool SetValueToBuf(string p_section, string p_key, int value)
        {
            return SetValueToBuf(p_section, p_key, value.ToString());
        }
        public bool SetValueToBuf(string p_section, string p_key, double value)
        {
            return SetValueToBuf(p_section, p_key, value.ToString());
        }
        /// <summary>
        /// Sets p_key in p_section in the buffer only. An existing key line is replaced in place, a
        /// missing key is inserted just before the section's end, and a missing section is appended
        /// with its header at the end. Key and value are written untrimmed, and exceptions are
        /// logged and return false.
        /// </summary>
        public bool SetValueToBuf(string p_section, string p_key, string p_value)
        {
            bool isSuccess = false;
            try
            {
                int start, end, key_pos;
                string strTemp;
                string key_valueline;
                int iTemp;

                key_valueline = string.Format("{0}={1}", p_key, p_value);

                start = FindStartSection(p_section);

                // A new section's header and key line are appended together, and two kinds are
                // pushed, so m_LineTypeMap stays as long as m_AllLines.
                if (-1 == start)
                {
                    strTemp = string.Format("[{0}]", p_section);
                    m_AllLines.Add(strTemp);

                    m_AllLines.Add(key_valueline);

                    iTemp = IniFileControl.LINE_SECTION_DEFINE;
                    m_LineTypeMap.Add(iTemp);

                    start = m_AllLines.Count - 1;
                    // The entry may already exist as a -1 cached by the FindStartSection call
                    // above, hence the overwrite-or-add.
                    if (m_SecStartMap.Contains(p_section))
                    {
                        m_SecStartMap[p_section] = start;
                    }
                    else
                    {
                        m_SecStartMap.Add(p_section, start);
                    }

                    iTemp = IniFileControl.LINE_DATA_LINE;
                    m_LineTypeMap.Add(iTemp);

                    // Appending at the tail needs no shifting, because a section that ended at the
                    // old line count now ends exactly where the new header sits.
                    end = m_AllLines.Count;
                    if (m_SecEndMap.Contains(p_section))
                    {
                        m_SecEndMap[p_section] = end;
                    }
                    else
                    {
                        m_SecEndMap.Add(p_section, end);
                    }
                }
                else
                {
                    // Only this section's lines are searched, so a key of the same name in another
                    // section is not touched.
                    end = FindEndSection(p_section, start);

                    key_pos = FindKey(p_key, start, end);

                    if (-1 != key_pos)
                    {
                        // Replacing keeps the line count, so no cached index changes.
                        m_AllLines[key_pos] = key_valueline;
                    }
                    else
                    {
                        System.Collections.IDictionaryEnumerator enum_;

                        // Changes are gathered here and applied after enumeration, because a
                        // Hashtable cannot be modified while it is being enumerated.
                        System.Collections.Hashtable updateTable =
                            new System.Collections.Hashtable();

                        // Inserted at the end index, after any trailing blank or comment lines of
                        // the section and just before the next header.
                        m_AllLines.Insert(end, key_valueline);

                        iTemp = IniFileControl.LINE_DATA_LINE;
                        m_LineTypeMap.Insert(end, iTemp);

                        // Every cached start or end at or after the insertion point moves down one
                        // line. With "[A]" at 0, "a=1" at 1 and "[B]" at 2, inserting into A at 2
                        // moves B's start from 2 to 3, A's end from 2 to 3 and B's end from 3 to
                        // 4. Entries of -1 never shift.
                        enum_ = m_SecStartMap.GetEnumerator();

                        while (enum_.MoveNext())
                        {
                            strTemp = (string) enum_.Key;
                            iTemp = (int) enum_.Value;
                            if (end <= iTemp)
                            {
                                updateTable.Add(strTemp, ++iTemp);
                            }
                        }

                        enum_ = updateTable.GetEnumerator();

                        while (enum_.MoveNext())
                        {
                            m_SecStartMap[(string) enum_.Key] = (int) enum_.Value;
                        }

                        updateTable.Clear();

                        enum_ = m_SecEndMap.GetEnumerator();

                        while (enum_.MoveNext())
                        {
                            strTemp = (string) enum_.Key;
                            iTemp = (int) enum_.Value;
                            if (end <= iTemp)
                            {
                                updateTable.Add(strTemp, ++iTemp);
                            }
                        }

                        enum_ = updateTable.GetEnumerator();

                        while (enum_.MoveNext())
                        {
                            m_SecEndMap[(string) enum_.Key] = (int) enum_.Value;
                        }
                    }
                }

                isSuccess = true;
            }
            catch (Exception Err)
            {
                CommonFunc.ErrorLogging(Err.Message);
            }

            return (isSuccess);
        }

        /// <summary>
        /// Writes every buffered line to a temporary file, then copies it over the INI file, so a
        /// failure while writing leaves the INI file as it was. Returns false on any exception, and
        /// the temporary file is deleted either way.
        /// </summary>
        public bool FlushBuffer()
        {
            bool res = false;

            StreamWriter writeFile;

            string tempFileName = "";

            int i;

            try
            {
                tempFileName = Path.GetTempFileName();

                writeFile = new StreamWriter(tempFileName);

                for (i = 0; i < m_AllLines.Count; i++)
                {
                    writeFile.WriteLine(m_AllLines[i]);
                }

                writeFile.Close();

                File.Copy(tempFileName, m_IniName, true);
                File.Delete(tempFileName);
                res = true;
            }
            catch (Exception)
            {
            }

            // Handles the failure path, where the delete inside try was not reached.
            if (File.Exists(tempFileName))
            {
                File.Delete(tempFileName);
            }

            return res;
        }


        public double GetValue(string p_section, string p_key, double default_value)
        {
            double value = 0;

            if (!_GetValue(p_section, p_key, ref value))
            {
                value = default_value;
            }

            return value;
        }

        /// <summary>
        /// Returns the first data line in [start, end) whose text before the first '=' trims to
        /// p_key exactly, or -1. The comparison is case-sensitive, and an index outside the buffer
        /// stops the search with -1.
        /// </summary>
        int FindKey(string p_key, int start, int end)
        {
            int i;
            int res = -1;

            string line;

            string[] strParse;

            char[] cRecord = {'='};

            for (i = start; i < end; i++)
            {
                if (i < 0 || i >= m_AllLines.Count)
                {
                    return -1;
                }

                line = m_AllLines[i];

                if (IsDataLine(i))
                {
                    strParse = line.Split(cRecord, 2);

                    if (p_key == strParse[0].Trim())
                    {
                        res = i;
                        break;
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Reads the file on first use, finds the section and key, and returns the trimmed text
        /// after the first '=', so "Path = C:\a=b" yields "C:\a=b". On false, buffer is left
        /// untouched.
        /// </summary>
        bool _GetValue(string p_section, string p_key, ref string buffer)
        {
            bool res = false;

            int end, start, key_pos;

            if (!m_IsOpen && true != (m_IsOpen = GetAllLine()))
            {
                return res;
            }

            start = FindStartSection(p_section);
            if (-1 == start)
            {
                return res;
            }

            end = FindEndSection(p_section, start);

            key_pos = FindKey(p_key, start, end);
            if (-1 != key_pos)
            {
                string line = m_AllLines[key_pos];
                char[] cRecord = {'='};
                string[] valueParse = line.Split(cRecord, 2);
                if (valueParse.Length > 1)
                {
                    buffer = valueParse[1].Trim();
                    res = true;
                }
            }

            return res;
        }

        /// <summary>
        /// Parses the string value with Convert.ToInt32. An empty value, a bad format or an
        /// overflow returns false and leaves buffer unchanged.
        /// </summary>
        bool _GetValue(string p_section, string p_key, ref int buffer)
        {
            bool res = false;

            string str_value = "";

            if (_GetValue(p_section, p_key, ref str_value))
            {
                str_value = str_value.Trim();
                if (str_value.Length > 0)
                {
                    try
                    {
                        int num_value = Convert.ToInt32(str_value);

                        buffer = num_value;
                        res = true;
                    }
                    catch
                    {
                    }
                }
            }

            return res;
        }

        bool _GetValue(string p_section, string p_key, ref double buffer)
        {
            bool res = false;

            string str_value = "";

            if (_GetValue(p_section, p_key, ref str_value))
            {
                str_value = str_value.Trim();
                if (str_value.Length > 0)
                {
                    try
                    {
                        double num_value = Convert.ToDouble(str_value);

                        buffer = num_value;
                        res = true;
                    }
                    catch
                    {
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// After leading whitespace, a data line must not start with ';', '[' or '=' and must
        /// contain '=' somewhere. So "  Key = 1" is data, while "; k=v", "[S]", "=v" and "Key" are
        /// not.
        /// </summary>
        bool IsDataLine(string p_string)
        {
            bool res = false;

            if (p_string.Length > 0)
            {
                p_string = p_string.TrimStart();
                if (p_string.Length > 0)
                {
                    if (';' != p_string[0] && '[' != p_string[0])
                    {
                        if ('=' != p_string[0])
                        {
                            if (-1 != p_string.IndexOf('='))
                            {
                                res = true;
                            }
                        }
                    }
                }
            }

            return (res);
        }

        /// <summary>
        /// Loads every line of m_IniName into m_AllLines and adds one kind per line to
        /// m_LineTypeMap, telling only data from everything else; headers are marked later when
        /// looked up. Read errors are logged and return false.
        /// </summary>
        bool GetAllLine()
        {
            bool res = false;

            m_AllLines.Clear();

            try
            {
                StreamReader readFile = new StreamReader(m_IniName);

                int i = 0;

                while (!readFile.EndOfStream)
                {
                    m_AllLines.Add(readFile.ReadLine());
                    if (IsDataLine(m_AllLines[i]))
                    {
                        m_LineTypeMap.Add(IniFileControl.LINE_DATA_LINE);
                    }
                    else
                    {
                        m_LineTypeMap.Add(IniFileControl.LINE_DATA_ETC);
                    }

                    i++;
                }

                res = true;
                readFile.Close();
            }
            catch (Exception Err)
            {
                CommonFunc.ErrorLogging(Err.Message);
            }

            return res;
        }
    }
}
