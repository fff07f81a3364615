/*
 * Imports and exports machine model packages for the Profiles folder under the application
 * directory. On import the user picks a file and its first two bytes decide the reader. A bare
 * JSON file is deserialized directly. A zip has a revision text entry that lists the JSON, DBC and
 * CFG entries to load. The JSON fills _fstData, and the profile files are extracted to a folder
 * named from the model year and machine name. On export, machine info is copied into _fstData and
 * passed to the database. The JSON, the profile copies and a revision file are staged in a
 * temporary folder, which is zipped and then removed. _macName, built by adjustMacName from
 * _fstData, names both the profile folder and the suggested export file, so _fstData must be set
 * before any path is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Compression;
using System.Runtime.Serialization.Json;
using System.IO;
using System.Windows.Forms;

namespace TorsaRo
{
    public class MacZipControl
    {
        /*Private Constant*/
        public const String ZALLALOR_DATA_REV                = "0";
        private const String HMPK                       = "HMPK";
        private const String HMPK_FILTER                = "ZALLALOR Model Package (*.HMPK)|*.HMPK";

        /// <summary>
        /// Suffix used to find the revision entry on import; export names that entry
        /// Rev.&lt;revision&gt;.txt, e.g. Rev.0.txt, and import requires the part after Rev. to
        /// equal ZALLALOR_DATA_REV.
        /// </summary>
        private const String REV                        = "TXT";
        private const String JSON                       = "JSON";
        public  const String DBC                        = "DBC";
        public  const String CFG                        = "CFG";

        /// <summary>
        /// {0} is a base name and {1} an extension, e.g. default and dbc give default.dbc.
        /// </summary>
        public  const String FILENAME_FOMART            = "{0}.{1}";
        private const String FIELNAME_REV_HEADER        = "Rev.";
        public  const String FILE_NAME_DEF              = "default";
        
        private const String PATH_HRCPROFILES           = "\\Profiles\\";
        /// <summary>
        /// Appended to Application.StartupPath; {0} is the year-name folder and {1} a file or
        /// subfolder, e.g. \Profiles\2020-ABC\default.cfg.
        /// </summary>
        public  const String PATH_HRCPROFILES_SUB       = PATH_HRCPROFILES + "{0}\\{1}";
        /// <summary>
        /// The trailing backslash lets file names be appended directly to _tmpFolderPath.
        /// </summary>
        private const String TMP_FOLDER                 = "ZipTmp\\";
        /*Public Value*/
        private FST_Data _fstData                       = null;
        public FST_Data FstData
        {
            get { return _fstData; }
        }

        /// <summary>
        /// Starts at the user's Personal folder and is replaced by the folder of each file chosen
        /// in the save dialog; FileImportFolder works the same way for the open dialog.
        /// </summary>
        public String FileExportFolder                   { get; private set; } = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        public String FileImportFolder                   { get; private set; } = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        
        /*Private Value*/
        private String _macName                         = String.Empty;
        /// <summary>
        /// Profile folder of the current machine; cleared before each revision line on import and
        /// set again by extraction or by export staging.
        /// </summary>
        private String _targetFolderPath                = String.Empty;
        private String _tmpFolderPath                   = String.Empty;
        /*Enum*/
        private enum FileExtension
        {
            NONE = 0,
            /// <summary>
            /// These values are matched against the number that GetRealFileExName builds from the
            /// first two bytes, not against the bytes read as one hex word.
            /// </summary>
            ZIP = 0x1f8b,
            JSON = 0x302e,
        };

        /*--------                                   ---------*/
        /*------------             Public          -----------*/
        /*--------                                   ---------*/
        public MacZipControl(FST_Data data, String exportPath)
        {
            _fstData = data;
            // A path that does not exist is ignored, keeping the Personal folder default.
            if (Directory.Exists(exportPath))
            {
                FileExportFolder = exportPath;
            }
        }

        public MacZipControl(String importPath)
        {
            // Import starts with no settings; a successful import fills _fstData, which the caller
            // reads back through FstData.
            _fstData = null;
            if(Directory.Exists(importPath))
            {
                FileImportFolder = importPath;
            }
        }
        /*--------                                   ---------*/
        /*------------         Public  For Import  ------------*/
        /*--------                                   ---------*/
        public bool OpenZALLALORModelPackage() {
            // Returns false on cancel, on an unrecognised type, or when the chosen reader fails; a
            // cancelled dialog leaves FileImportFolder unchanged.
            bool result = true;
            String initPath = FileImportFolder;
            String filePath = String.Empty;
            FileExtension exType = FileExtension.NONE;

            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = HMPK_FILTER;
                ofd.DefaultExt = HMPK;
                ofd.Multiselect = false;
                ofd.Title = Language.GetString(StringID.STR_FORM_SELECTMAC_IMPORT_TITLE);
                ofd.FilterIndex = 1;
                ofd.RestoreDirectory = true;
                ofd.InitialDirectory = initPath;
                if (ofd.ShowDialog() == DialogResult.Cancel)
                {
                    return false;
                }
                filePath = ofd.FileName;
                // Remembered so the next import dialog opens in the same folder.
                FileImportFolder = Path.GetDirectoryName(filePath);
            }

            // The type comes from the file content, not the extension, so a .HMPK that holds plain
            // JSON is also accepted.
            if (!GetRealFileExName(filePath, ref exType))
            {
                MessageBox.Show(Language.GetString(StringID.STR_MSG_MAC_IMPORT_TYPE_ERR),
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            
            switch (exType)
            {
                case FileExtension.NONE:
                    return false;
                case FileExtension.JSON:
                    // A bare JSON file carries only the machine settings; no DBC or CFG profiles
                    // are extracted.
                    result = ReadMacSettingFile(filePath);
                    break;
                case FileExtension.ZIP:
                    result = ReadZALLALORModelPackage(filePath);
                    break;
                default:
                    return false;
            }

            return result;
        }

        /// <summary>
        /// Reads two bytes, joins their decimal strings and parses the result, e.g. bytes 10 and 20
        /// give "1020" and so 1020; sets type and returns true only for a ZIP or JSON match,
        /// otherwise sets NONE and returns false.
        /// </summary>
        private bool GetRealFileExName(String path, ref FileExtension type) {
            String FileExNameHex = String.Empty;
            using (FileStream streamFile = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                BinaryReader binaryReader = new BinaryReader(streamFile);
                FileExNameHex  = binaryReader.ReadByte().ToString();
                FileExNameHex += binaryReader.ReadByte().ToString();
            }

            switch (Int32.Parse(FileExNameHex))
            {
                case (Int32)FileExtension.ZIP:
                    type = FileExtension.ZIP;
                    break;
                case (Int32)FileExtension.JSON:
                    type = FileExtension.JSON;
                    break;
                default:
                    type = FileExtension.NONE;
                    return false;
            }
            return true;
        }


        /*--------                                   ---------*/
        /*------------       Private For Import    ------------*/
        /*--------                                   ---------*/
        private bool ReadZALLALORModelPackage(String filePath) {
            bool ret = true;
            String revNum = String.Empty;
            using (ZipArchive zip = ZipFile.OpenRead(filePath))
            {
                // Takes the first entry whose full name ends in TXT, matched case-insensitively.
                ZipArchiveEntry revInfo = zip.Entries.FirstOrDefault(x => x.FullName.EndsWith(REV, StringComparison.OrdinalIgnoreCase));
                // Single pass; every early exit leaves through return.
                do
                {
                    if (revInfo == null)
                    {
                        MessageBox.Show(Language.GetString(StringID.STR_MSG_MAC_IMPORT_NO_REV_ERR), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    // Rev.0.txt becomes Rev.0 without its extension, then 0 once the Rev. prefix
                    // is removed.
                    revNum = Path.GetFileNameWithoutExtension(revInfo.FullName).Replace(FIELNAME_REV_HEADER, String.Empty);
                    if (revNum != ZALLALOR_DATA_REV)
                    {
                        MessageBox.Show(Language.GetString(StringID.STR_MSG_MAC_IMPORT_REV_MISMATCH_ERR)
                            , Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    using (StreamReader fileReader = new StreamReader(revInfo.Open()))
                    {
                        // Each line names one content type, and the order matters: DBC and CFG
                        // extraction need _fstData, which only the JSON line sets, and export
                        // writes JSON first.
                        while (fileReader.Peek() >= 0) {       //EOF Check
                            // Cleared on every line; ExtractPackageFile rebuilds _macName from
                            // _fstData.
                            _targetFolderPath = String.Empty;
                            _macName = String.Empty;

                            // Trimmed and uppercased, so "json" or " Dbc " still match; unknown
                            // lines fall to the default case and are skipped.
                            String currentExt = fileReader.ReadLine().Trim().ToUpper();
                            switch (currentExt)
                            {
                                case JSON:
                                    // Any entry ending in JSON is used, whatever its base name.
                                    ZipArchiveEntry jsonInfo = zip.Entries.FirstOrDefault(x => x.FullName.EndsWith(JSON, StringComparison.OrdinalIgnoreCase));
                                    if (jsonInfo == null) {
                                        MessageBox.Show(Language.GetString(StringID.STR_MSG_MAC_IMPORT_NO_JSON_ERR)
                                            , Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return false;
                                    }

                                    // A deserialization failure, or a machine already in the
                                    // database, aborts the whole import.
                                    if (!DeserializationMacSetting(jsonInfo.Open()))
                                    {
                                        return false;
                                    }
                                    break;
                                case DBC:
                                    ZipArchiveEntry dbcInfo = zip.Entries.FirstOrDefault(x => x.FullName.EndsWith(DBC, StringComparison.OrdinalIgnoreCase));
                                    // A missing entry or missing settings only marks the profile
                                    // step as failed; reading continues with the next line.
                                    if (_fstData == null || dbcInfo == null) {
                                        ret = false;
                                        break;
                                    }
                                    ret = ExtractPackageFile(dbcInfo, DBC);
                                    break;
                                case CFG:
                                    ZipArchiveEntry cfgInfo = zip.Entries.FirstOrDefault(x => x.FullName.EndsWith(CFG, StringComparison.OrdinalIgnoreCase));
                                    if (_fstData == null || cfgInfo == null) {
                                        ret = false; break;
                                    }
                                    ret = ExtractPackageFile(cfgInfo, CFG);
                                    break;
                                default:
                                    break;
                            }
                        }
                        // Profile problems produce a warning, but the method still returns true
                        // below.
                        if (!ret) {
                            MessageBox.Show(Language.GetString(StringID.STR_MSG_MAC_IMPORT_PROFILE_INFO),
                                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                } while (false);
            }
            return true;
        }

        /// <summary>
        /// The target is always default.&lt;type&gt; in the machine's profile folder, e.g.
        /// \Profiles\2020-ABC\default.dbc, and any existing file there is overwritten; any
        /// exception returns false.
        /// </summary>
        private bool ExtractPackageFile(ZipArchiveEntry zipInfo, String fileType) {
            if (_fstData == null || zipInfo == null) return false;
            adjustMacName();
            try{
                String fileName = String.Format(FILENAME_FOMART, FILE_NAME_DEF, fileType.ToLower());
                String fullPath = String.Format(Application.StartupPath + PATH_HRCPROFILES_SUB, _macName, fileName);

                _targetFolderPath = Path.GetDirectoryName(fullPath);
                if (!Directory.Exists(_targetFolderPath)) {
                    Directory.CreateDirectory(_targetFolderPath);
                }
                zipInfo.ExtractToFile(fullPath, overwrite: true);
            }
            catch {
                return false;
            }
            return true;
        }

        private bool ReadMacSettingFile(String filePath)
        {
            bool result = true;
            using (FileStream fileTxt = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
                result = DeserializationMacSetting(fileTxt);
            }
            return result;
        }

        /// <summary>
        /// Replaces _fstData with the stream's contents and keeps only the year of the model year,
        /// so any date in 2020 becomes 1 January 2020. On a parse failure, or when DbControl
        /// reports the machine already exists, it shows a message, clears _fstData and returns
        /// false.
        /// </summary>
        private bool DeserializationMacSetting(Stream stream) {
            try
            {
                DataContractJsonSerializer dcjSerializer = new DataContractJsonSerializer(typeof(FST_Data));
                _fstData = (FST_Data)dcjSerializer.ReadObject(stream);
                int year = _fstData.m_Info.m_Mac.m_dtModelYear.Year;
                _fstData.m_Info.m_Mac.m_dtModelYear = new DateTime(year, 1, 1);
            }
            catch
            {
                _fstData = null;
                MessageBox.Show(Language.GetString(StringID.STR_MSG_MAC_IMPORT_DESERIALIZE_ERR),
                                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (DbControl.CheckMacExist(_fstData.m_Info.m_Mac.m_arModelCode, 
                                        _fstData.m_Info.m_Mac.m_dtModelYear, 
                                        _fstData.m_Info.m_Mac.m_nUnitCategory))
            {
                MessageBox.Show(Language.GetString(StringID.STR_MSG_MAC_IMPORT_EXISTING_INFO), Application.ProductName, 
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                _fstData = null;
                return false;
            }
            return true;
        }

        /*--------                                   ---------*/
        /*------------             Public  For Export ------------*/
        /*--------                                   ---------*/
        public bool CreateZALLALORModelPackage(MachineInfo macInfo)
        {
            // macInfo is copied into the held settings before DbControl.SelectMachine is called
            // with them; with no settings the export stops with the database error message.
            if (_fstData != null)
            {
                _fstData.m_Info.m_Mac.CopyFrom(macInfo);
            }
            if (_fstData == null || !DbControl.SelectMachine(_fstData))
            {
                MessageBox.Show(Language.GetString(StringID.STR_MSG_MAC_DB_ACCESS_ERR), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Sets _macName, which becomes the suggested file name and the profile folder used for
            // staging.
            adjustMacName();
            
            String initPath = FileExportFolder;
            String filePath = String.Empty;

            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Filter = HMPK_FILTER;
                sfd.DefaultExt = HMPK;
                sfd.FileName = _macName;
                sfd.Title = Language.GetString(StringID.STR_FORM_DATAMANAGE_MAC_EXPORT);
                sfd.FilterIndex = 1;
                sfd.RestoreDirectory = true;
                sfd.InitialDirectory = initPath;
                if (sfd.ShowDialog() == DialogResult.Cancel)
                {
                    return false;
                }
                filePath = sfd.FileName;
                FileExportFolder = Path.GetDirectoryName(filePath);
            }

            if (PrepareZipTmpFolder())
            {
                // ZipFile.CreateFromDirectory fails when the destination file already exists, so
                // an existing file at the chosen path is deleted first.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                // The archive entries are the files inside the staging folder, not the folder
                // itself.
                ZipFile.CreateFromDirectory(_tmpFolderPath, filePath);
            }
            else {
                MessageBox.Show(Language.GetString(StringID.STR_MSG_MAC_EXPORT_FAILED_ERR), Application.ProductName, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Removes the staging folder only after the archive has been written.
            Directory.Delete(_tmpFolderPath, true);
            CommonFunc.DeleteEmptyFolder(Application.StartupPath + PATH_HRCPROFILES);
            return true;
        }

        /// <summary>
        /// Stages a fresh ZipTmp folder inside the machine's profile folder, e.g.
        /// \Profiles\2020-ABC\ZipTmp\. It records in contents each type it staged, so the revision
        /// file lists exactly those types. Any exception returns false.
        /// </summary>
        private bool PrepareZipTmpFolder()
        {
            List<String> contents = new List<string>();
            _tmpFolderPath = String.Format(Application.StartupPath + PATH_HRCPROFILES_SUB, _macName, TMP_FOLDER);
            try
            {
                if (Directory.Exists(_tmpFolderPath))
                {
                    // Recreated empty so that files left from an earlier export do not end up in
                    // the archive.
                    Directory.Delete(_tmpFolderPath, true);
                }
                Directory.CreateDirectory(_tmpFolderPath);

                //Create and Copy JSON Text
                String jsonFileName = String.Format(FILENAME_FOMART, _macName, JSON.ToLower());
                // The JSON file is named after the machine, e.g. 2020-ABC.json; import finds it by
                // suffix only.
                String jsonFullPath = _tmpFolderPath + jsonFileName;
                if (!SerializationMacSetting(jsonFullPath))
                {
                    return false;
                }
                contents.Add(JSON);

                //Copy DBC and CFG
                _targetFolderPath = String.Format(Application.StartupPath + PATH_HRCPROFILES_SUB, _macName, String.Empty);
                // The empty second argument leaves the profile folder path itself, ending in a
                // backslash.
                DirectoryInfo sourceDirInfo = new DirectoryInfo(_targetFolderPath);

                //Copy DBC
                String dbcFileName = String.Format(FILENAME_FOMART, FILE_NAME_DEF.ToUpper(), DBC);
                // Names are compared in uppercase, so default.dbc and DEFAULT.DBC both match; the
                // copy keeps the file's own name.
                IEnumerable<FileInfo> findFiles = sourceDirInfo.GetFiles().Where(x => x.Name.ToUpper() == dbcFileName);
                // An absent profile file is simply not packaged and not listed.
                if (findFiles.Count() == 1)
                {
                    File.Copy(findFiles.ToList()[0].FullName, _tmpFolderPath + findFiles.ToList()[0].Name, overwrite:true);
                    contents.Add(DBC);
                }

                //Copy CFG
                String cfgFileName = String.Format(FILENAME_FOMART, FILE_NAME_DEF.ToUpper(), CFG);
                findFiles = sourceDirInfo.GetFiles().Where(x => x.Name.ToUpper() == cfgFileName);
                if (findFiles.Count() == 1)
                {
                    File.Copy(findFiles.ToList()[0].FullName, _tmpFolderPath + findFiles.ToList()[0].Name, overwrite:true);
                    contents.Add(CFG);
                }

                //Create Rev.txt
                String fileName = String.Format(FIELNAME_REV_HEADER + "{0}.{1}", ZALLALOR_DATA_REV, REV.ToLower());
                // Types are written one per line, e.g. JSON then DBC then CFG, which is what the
                // import loop reads.
                using (FileStream fileTxt = new FileStream(_tmpFolderPath + fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite)) {
                    using (StreamWriter streamWriter = new StreamWriter(fileTxt)) {
                        foreach (String txt in contents) {
                            streamWriter.WriteLine(txt);
                        }
                    }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes _fstData as JSON with the model year moved one day later, then moves it back;
        /// e.g. 1 January 2020 is written as 2 January 2020, and import keeps only the year.
        /// </summary>
        private bool SerializationMacSetting(String fullPath)
        {
            try
            {
                _fstData.m_Info.m_Mac.m_dtModelYear = _fstData.m_Info.m_Mac.m_dtModelYear.AddDays(1);
                // OpenOrCreate does not truncate; the file is new here because the staging folder
                // was just recreated.
                using (FileStream fileJson = new FileStream(fullPath, FileMode.OpenOrCreate))
                {
                    DataContractJsonSerializer js = new DataContractJsonSerializer(typeof(FST_Data));
                    js.WriteObject(fileJson, _fstData);
                }
                _fstData.m_Info.m_Mac.m_dtModelYear = _fstData.m_Info.m_Mac.m_dtModelYear.AddDays(-1);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /*--------                                   ---------*/
        /*------------             Util           ------------*/
        /*--------                                   ---------*/
        private bool adjustMacName()
        {
            // Without settings, _macName keeps its previous value and false is returned.
            if (_fstData == null)
            {
                return false;
            }

            // Model year 2020 and name " ABC " give 2020-ABC, which CommonFunc.ReplaceIlleagalChar
            // can then rewrite in place through ref.
            _macName = _fstData.m_Info.m_Mac.m_dtModelYear.Year.ToString() + "-" + _fstData.m_Info.m_Mac.m_strMacName.Trim();
            CommonFunc.ReplaceIlleagalChar(ref _macName);

            return true;
        }

    }
}
