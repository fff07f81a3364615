/*
 * Holds one named section of dynamic strings. VerInfo names the section, StrIdList records each id
 * in file order, and the private dictionary maps each id to its array of text pieces.
 */
using System.Collections.Generic;
//////////////////////////// プロトコル決定で追加(Start)

namespace TorsaRo
{
    public class DStringInfo
    {
        public string VerInfo = "";

        public List<int> StrIdList = new List<int>();

        private Dictionary<int, string[]> StrDictionary = new Dictionary<int, string[]>();

        /// <summary>
        /// 文字情報を取得
        /// </summary>
        /// <param name="strId"></param>
        /// <returns></returns>
        public string[] GetStringInfo(int strId)
        {
            // An unknown id returns null rather than throwing, so callers must check the result
            // before indexing into it.
            if (StrDictionary.ContainsKey(strId))
                return StrDictionary[strId];
            else
                return null;
        }

        /// <summary>
        /// Dictionaryに項目を追加
        /// </summary>
        /// <param name="strId"></param>
        /// <param name="strList"></param>
        /// <returns></returns>
        public bool AddStringInfo(int strId, string[] strList)
        {
            // The first array added for an id is kept. A later one is refused with false instead
            // of replacing it.
            if (StrDictionary.ContainsKey(strId))
                return false;

            StrDictionary.Add(strId, strList);

            return true;
        }
    }
}
//////////////////////////// プロトコル決定で追加(End)
