/*
 * Loads DStringInfo.dat from the executable's folder, read as UTF-8, into DStringInfoList, with
 * one DStringInfo per bracketed section. Each [name] line opens a new section whose name goes into
 * VerInfo. Each id=text line after it is added to that section, with the text split on ;? into an
 * array. Lines that are blank or start with ; are skipped, and so are lines with no = or with an
 * id that is not an integer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;

//////////////////////////// プロトコル決定で追加(Start)
namespace TorsaRo
{
    /// <summary>
    /// 動的文字列制御クラス
    /// </summary>
    public class DStringInfoCtrl
    {
        /// <summary>
        /// 文字列設定ファイル名
        /// </summary>
        private const string StrFileName = "DStringInfo.dat"; 

        /// <summary>
        /// 文字列設定ファイルの読み込み
        /// </summary>
        /// <returns></returns>
        public bool ReadStrInfoFile()
        {   
            string buff = "";

            string filePath = Path.Combine(Application.StartupPath, StrFileName);

            // A missing file, an empty file or any exception while reading returns false.
            // Otherwise the result is true, even if no section was found.
            if (!File.Exists(filePath))
                return false;

            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (StreamReader sr = new StreamReader(fs, Encoding.UTF8))
                {
                    if (sr.EndOfStream)
                    {
                        sr.Close();
                        fs.Close();
                        return false;
                    }

                    DStringInfo dStringInfo = null;
                    while (!sr.EndOfStream)
                    {
                        buff = sr.ReadLine().TrimStart();

                        if (buff.Length == 0 || buff[0] == ';')
                            continue;

                        if (buff[0] == '[')
                        {
                            // Every bracket in the line is removed, not only the outer pair, and
                            // the rest is trimmed, so [ ABC ] becomes ABC.
                            buff = buff.Replace("[", "");
                            buff = buff.Replace("]", "");
                            dStringInfo = new DStringInfo();
                            dStringInfo.VerInfo = buff.Trim();
                            // Sections are never merged, so a repeated section name adds a second
                            // entry to the list.
                            DStringInfoList.Add(dStringInfo);
                        }
                        else
                        {
                            int nIndex = buff.IndexOf("=");
                            if (nIndex == -1)
                                continue;

                            string wrdId = buff.Substring(0, nIndex).Trim();
                            buff = buff.Substring(nIndex + 1).Trim();

                            int wrdKey = 0;

                            if (!int.TryParse(wrdId, out wrdKey))
                                continue;

                            // Key lines must come after a section header; before one, dStringInfo
                            // is null, the exception is caught and false is returned. The id is
                            // listed before AddStringInfo runs, so a duplicate id appears twice in
                            // StrIdList while the dictionary keeps its first text.
                            dStringInfo.StrIdList.Add(wrdKey);

                            string[] texts = new string[] { ";?" };

                            // Empty parts are kept, so 100=Start;?Stop gives {Start, Stop} and
                            // 100= gives one empty string.
                            string[] stringList = buff.Split(texts, StringSplitOptions.None);

                            dStringInfo.AddStringInfo(wrdKey, stringList);
                        }
                    }

                    sr.Close();
                    fs.Close();
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// ReadStrInfoFile appends to this list and never clears it, so a second call adds the
        /// sections again.
        /// </summary>
        public List<DStringInfo> DStringInfoList = new List<DStringInfo>();
    }
}
//////////////////////////// プロトコル決定で追加(End)
