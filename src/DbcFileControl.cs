/*
 * Reads a DBC-format CAN database line by line and fills the shared CommonFunc.monInfoDict, keyed
 * by CAN ID, with one MonCh per signal. ReadDbcFile takes each line's first token from GetKeyword
 * and routes BO_, SG_, VAL_ and CM_ lines to their parsers. A BO_ line sets a current ID, and the
 * SG_ lines directly after it are filed under that ID. VAL_ and CM_ lines only update signals
 * already stored, so they must come after the BO_ and SG_ lines they refer to. The constructor
 * clears the shared dictionary, so each new instance starts from an empty table.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Globalization;

namespace TorsaRo
{
    /// <summary>
    /// DBCファイルを操作するクラス
    /// </summary>
    public class DbcFileControl
    {
        ///////////////////////////
        //依存関係のないプロパティ //
        ///////////////////////////

        /// <summary>
        /// DBCファイルのキーワード
        /// </summary>
        private const string BO_ = "BO_";
        private const string SG_ = "SG_";
        private const string VAL_ = "VAL_";
        private const string CM_ = "CM_";
        private const string VERSION = "VERSION";
        private const string NS_ = "NS_";
        private const string BS_ = "BS_";
        private const string BU_ = "BU_";
        private const string BA_ = "BA_";
        /// <summary>
        /// BA_DEF_ and BA_DEF_DEF_ stay distinct because GetKeyword returns the whole first token,
        /// not a prefix.
        /// </summary>
        private const string BA_DEF_ = "BA_DEF_";
        private const string BA_DEF_DEF_ = "BA_DEF_DEF_";
        /// <summary>
        /// スペース
        /// </summary>
        private const char SPACE = ' ';
        /// <summary>
        /// コロン
        /// </summary>
        private const char COLON = ':';
        /// <summary>
        /// ダブルクォーテーション
        /// </summary>
        private const char QUOTATION = '\"';
        /// <summary>
        /// |
        /// </summary>
        private const char OR = '|';
        /// <summary>
        /// @
        /// </summary>
        private const char AT = '@';
        /// <summary>
        /// (
        /// </summary>
        private const char LEFT_PARENTHESES = '(';
        /// <summary>
        /// )
        /// </summary>
        private const char RIGHT_PARENTHESES = ')';
        /// <summary>
        /// [
        /// </summary>
        private const char LEFT_BRACKETS = '[';
        /// <summary>
        /// ]
        /// </summary>
        private const char RIGHT_BRACKETS = ']';
        /// <summary>
        /// カンマ
        /// </summary>
        private const char COMMA = ',';

        /// <summary>
        /// 異常返却
        /// </summary>
        private const int INVALID_CANID = -1;

        public DbcFileControl()
        {
            CommonFunc.monInfoDict.Clear();
        }

        /// <summary>
        /// DBCファイルを読み込み、その情報を種々の変数に格納する。
        /// </summary>
        /// <param name="strPath">ファイルの絶対パス</param>
        /// <returns></returns>
        public bool ReadDbcFile(string strPath)
        {
            // Only an exception, such as a missing file or an I/O error, makes this return false.
            // A line that a parser rejects is dropped and reading continues.
            try
            {
                //ファイルを開く
                using (FileStream fs = new FileStream(strPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (StreamReader sr = new StreamReader(fs, Encoding.UTF8))
                {
                    // The value -1 cannot clash with a real ID, because ParseBO masks off bit 31
                    // and leaves a value from 0 to 0x7FFFFFFF.
                    int id = INVALID_CANID;

                    //末尾行まで、1行読み込む処理を繰り返す。
                    string preKeyword = "";
                    while (!sr.EndOfStream)
                    {
                        string buff = "";
                        // Trimming both ends lets indented SG_ lines match their keyword and turns
                        // whitespace-only lines into blank ones.
                        buff = sr.ReadLine().Trim();

                        //文字が何もなければ、処理を飛ばす
                        if (string.IsNullOrEmpty(buff))
                        {
                            continue;
                        }

                        //前の行のkeywordがSG_かBO_でないならその行に対応するIDは不定で良いので、毎度リセット
                        if ((preKeyword != SG_) && (preKeyword != BO_))
                        {
                            // Blank lines are skipped before this point, so they do not break a
                            // run. The id survives only while the lines go BO_, SG_, SG_ and so
                            // on. Any other keyword in between, such as a CM_ line, makes the next
                            // SG_ line be dropped.
                            id = INVALID_CANID;
                        }
                        //キーワードの取得
                        string keyword = GetKeyword(buff);

                        //今の行のkewordを次の行のために記憶しておく
                        preKeyword = keyword;
                        //メッセージと信号以外であれば処理を飛ばす
                        switch (keyword)
                        {
                            // These keywords are recognised and ignored, the same as the default
                            // case. They still update preKeyword above, so they end a BO_/SG_ run.
                            case VERSION:
                                break;
                            case BA_DEF_:
                                break;
                            case BA_DEF_DEF_:
                                break;
                            //メッセージの場合
                            case BO_:
                                {
                                    // If parsing fails, id is reset, so the SG_ lines that
                                    // follow are skipped.
                                    if (!ParseBO(buff, ref id))
                                    {
                                        // ParseBO leaves id unchanged when it fails. Without this
                                        // reset, the SG_ lines would be filed under the previous
                                        // message's ID.
                                        id = INVALID_CANID;
                                        break;
                                    }
                                    //すでに同じIDのメッセージが存在する場合は読み込まない
                                    if (CommonFunc.monInfoDict.ContainsKey(id))
                                    {
                                        // id keeps the value just parsed, so the SG_ lines under
                                        // this repeated BO_ are appended to the list already
                                        // stored for that ID.
                                        break;
                                    }

                                    //辞書型に登録
                                    CommonFunc.monInfoDict.Add(id, new List<MonCh>());
                                    break;
                                }
                            //信号の場合
                            case SG_:
                                {
                                    if(id == INVALID_CANID)
                                    {
                                        //無効なIDであればスキップする
                                        break;
                                    }
                                    // The return value is ignored, so a malformed signal line is
                                    // dropped and the SG_ lines after it are still read.
                                    ParseSG(buff, id);
                                    break;
                                }
                            case VAL_:
                                //CM_に対応するので、変更しないこと
                                ParseVAL(buff);
                                break;
                            case CM_:
                                ParseCM(buff);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The message is logged, and any entries stored before the failure stay in
                // monInfoDict.
                CommonFunc.ErrorLogging(ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 行頭のキーワードを取得する
        /// </summary>
        /// <param name="buff">取得対象の文字列</param>
        /// <returns>無効であれば""、あればキーワードを取得。</returns>
        private string GetKeyword(string buff)
        {
            if (string.IsNullOrEmpty(buff))
            {
                return "";
            }
            // Splitting with a count of 2 stops at the first space or colon. So BO_ 100 Msg: 8 ECU
            // gives BO_, and BU_: A B gives BU_.
            return buff.Split(new char[] { SPACE , COLON }, 2)[0].Trim();
        }

        /// <summary>
        /// bo_行を解析する
        /// </summary>
        /// <param name="buff">bo_行の文字列</param>
        /// <param name="canId">取得したメッセージのCAN ID</param>
        /// <returns>解析に成功すればtrue</returns>
        private bool ParseBO(string buff, ref int canId)
        {
            // words[1] is the ID field; in BO_ 1024 Engine: 8 ECU it is 1024. A negative or
            // non-numeric ID fails the uint parse.
            string[] words = buff.Split(new char[] { SPACE }, StringSplitOptions.RemoveEmptyEntries);

            //一定数の項目がなければ、エラーとする
            if (words.Length < 2)
            {
                return false;
            }
            //構成IDを取得する
            uint id;
            if(!uint.TryParse(words[1], out id)) 
            {
                return false; 
            }
            // Bit 31 marks an extended (29-bit) ID, which the adapter reports without that bit.
            canId = (int)(id & 0x7FFFFFFF);
            // For example, 2147484672 (0x80000400) becomes 1024 (0x400). canId is written only on
            // success, so a failed parse leaves the caller's value as it was.
            return true; 
        }

        /// <summary>
        /// sg_行を解析する
        /// </summary>
        /// <param name="buff">sg_行の文字列</param>
        /// <param name="canId">信号のCAN ID。その行で取得した信号のfrom。</param>
        /// <returns>解析に成功すればtrue</returns>
        private bool ParseSG(string buff, int canId)
        {
            // Fills a new MonCh and adds it to monInfoDict[canId] only after every field parses.
            // Any failed field returns false and the partly filled object is discarded. The key
            // exists, because id becomes valid only after its BO_ case has added or found the
            // entry.
            MonCh monInfo = new MonCh();

            //項目を解析する
            int unitStart = buff.IndexOf(QUOTATION);
            if (unitStart == -1)
            {
                return false;
            }
            // The unit is the text between the first and last double quote, so in SG_ Speed :
            // 0|16@1+ (0.1,0) [0|6553.5] "km/h" ECU it is km/h. Only the text before the first
            // quote is split into the numeric fields.
            int unitEnd = buff.LastIndexOf(QUOTATION);
            if (unitEnd == -1)
            {
                return false;
            }

            //単位取得
            monInfo.Unit = buff.Substring(unitStart + 1, unitEnd - 1 - unitStart);

            // Splitting on all these delimiters turns the example prefix into SG_, Speed, 0, 16,
            // 1+, 0.1, 0, 0, 6553.5. Name, start bit, length, order and sign, factor, offset, min
            // and max are at indexes 1 to 8.
            char[] seps = new char[] { SPACE, COLON, OR, AT, LEFT_PARENTHESES, RIGHT_PARENTHESES, LEFT_BRACKETS, RIGHT_BRACKETS, COMMA };
            string[] words = buff.Substring(0, unitStart).Split(seps, StringSplitOptions.RemoveEmptyEntries); 

            //一定数の項目がなければ、エラーとする
            if (words.Length < 9)
            {
                return false;
            }
            //信号名
            monInfo.ChName = words[1];
            int bitStart = 0;
            // A token between the name and the colon, such as a multiplexer marker, shifts these
            // indexes. words[2] then does not parse and the signal is skipped.
            if (!int.TryParse(words[2], out bitStart))
            {
                return false;
            }
            monInfo.BitStart = bitStart;
            //開始ビット
            int bitLength = 0;
            if (!int.TryParse(words[3], out bitLength))
            {
                return false;
            }
            //ビット長
            monInfo.BitLength = bitLength;
            //バイト順序 + 符号
            switch (words[4])
            {
                // In DBC notation the digit after @ is 1 for little-endian and 0 for big-endian,
                // and + or - marks the signal as unsigned or signed. Any other token rejects the
                // line.
                case "1+":
                    monInfo.ByteOrder = MonCh.BYTE_ORDER.LITTLE_ENDIANS;
                    monInfo.Sign = false;
                    break;
                case "1-":
                    monInfo.ByteOrder = MonCh.BYTE_ORDER.LITTLE_ENDIANS;
                    monInfo.Sign = true;
                    break;
                case "0+":
                    monInfo.ByteOrder = MonCh.BYTE_ORDER.BIG_ENDIANS;
                    monInfo.Sign = false;
                    break;
                case "0-":
                    monInfo.ByteOrder = MonCh.BYTE_ORDER.BIG_ENDIANS;
                    monInfo.Sign = true;
                    break;
                default:
                    return false;
            }
            double factor = 0;
            // Parsing uses the invariant culture, so "0.1" reads the same on every locale.
            if(!double.TryParse(words[5], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out factor))
            {
                return false;
            }
            //ゲイン
            monInfo.Factor = factor;
            // Factor and offset are stored as read, and min and max are not compared with each
            // other.
            double offset = 0;
            if (!double.TryParse(words[6], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out offset))
            {
                return false;
            }
            //オフセット
            monInfo.OffSet = offset;
            double min = 0;
            if (!double.TryParse(words[7], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out min))
            {
                return false;
            }
            //最小値
            monInfo.Min = min;
            double max = 0;
            if (!double.TryParse(words[8], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out max))
            {
                return false;
            }

            monInfo.Max = max; //最大値

            //辞書型に登録
            CommonFunc.monInfoDict[canId].Add(monInfo);

            return true;
        }

        /// <summary>
        /// val_行を解析する
        /// </summary>
        /// <param name="buff">val_行の文字列</param>
        /// <returns>解析に成功すればtrue</returns>
        private bool ParseVAL(string buff)
        {
            char[] seps = new char[] { ' ' };
            // A count of 4 keeps the whole value table in words[3]. Empty entries are not removed,
            // so the fields before it must be separated by single spaces. For VAL_ 100 Gear 0 "P"
            // 1 "R" ; words[3] is 0 "P" 1 "R" ;.
            string[] words = buff.Split(seps, 4);

            //一定数の項目がなければ、エラーとする
            if (words.Length < 4)
            {
                return false;
            }
            int id = 0;
            // The ID is parsed as written, with no bit-31 masking, so it must equal the key that
            // ParseBO stored.
            if(!int.TryParse(words[1], out id))
            {
                return false;
            }
            //取得したcanid
            string chName = words[2];

            if (!CommonFunc.monInfoDict.ContainsKey(id))
            {
                return false;
            }
            List<MonCh> monInfoList = CommonFunc.monInfoDict[id];

            //解析しているコメントと同じ信号名の信号を取得する
            MonCh monInfo = null;
            // Only the first signal with a matching name in that message is updated. An unknown
            // message or signal drops the line.
            for (int i = 0; i < monInfoList.Count; i++)
            {
                if (monInfoList[i].ChName == chName)
                {
                    monInfo = monInfoList[i];
                    break;
                }
            }
            if (monInfo == null)
            {
                return false;
            }

            //パース実施
            int startIndex = words[3].LastIndexOf(QUOTATION);
            if (startIndex == -1)
            {
                return false;
            }
            string wordStr = words[3].Substring(0, startIndex);

            string[] valInfo = wordStr.Split(new char[] { QUOTATION }, StringSplitOptions.RemoveEmptyEntries);

            // The bound Length - 1 ignores a trailing unpaired piece. If a value fails to parse,
            // the pairs already added stay in DispInfoDict.
            for (int i = 0; i < valInfo.Length - 1; i += 2)
            {
                //偶数番目には対応値が記載されている必要がある
                uint key = 0;
                if (!uint.TryParse(valInfo[i].Trim(),out key))
                {
                    return false;
                }
                //辞書型に登録
                monInfo.DispInfoDict.Add(key, valInfo[i + 1].Trim());
            }


            return true;
        }

        /// <summary>
        /// cm_行を解析する
        /// </summary>
        /// <param name="buff">cm_行の文字列</param>
        /// <returns>解析に成功すればtrue</returns>
        private bool ParseCM(string buff)
        {
            int startCommentIndex = buff.IndexOf(QUOTATION);
            if (startCommentIndex == -1)
            {
                return false;
            }
            int endCommentIndex = buff.LastIndexOf(QUOTATION);
            if (endCommentIndex == startCommentIndex)
            {
                return false;
            }
            string prefixStr = buff.Substring(0, startCommentIndex);
            char[] seps = new char[] { ' ' };
            // Only signal comments are handled. CM_ SG_ 100 Speed "Vehicle speed"; leaves exactly
            // four words before the quote, while message or global comments give a different count
            // and return false.
            string[] words = prefixStr.Split(seps, StringSplitOptions.RemoveEmptyEntries);

            //一定数の項目がなければ、エラーとする
            if (words.Length != 4)
            {
                return false;
            }
            if (words[1] != SG_)
            {
                return false;
            }

            int id = 0;
            if(!int.TryParse(words[2], out id))
            {
                return false;
            }

            string chName = words[3];

            // The first and last quotes bound the comment, so quotes inside it are kept; a line
            // with one quote is skipped above.
            string comment = buff.Substring(startCommentIndex + 1, endCommentIndex - startCommentIndex - 1);  //コメント

            // An unknown ID returns false. An unknown signal name in a known message still returns
            // true and changes nothing.
            if(!CommonFunc.monInfoDict.ContainsKey(id))
            {
                return false;
            }
            List<MonCh> monInfoList = CommonFunc.monInfoDict[id];

            //解析しているコメントと同じ信号名の信号を取得する
            for (int i = 0; i < monInfoList.Count; i++)
            {
                // Only the first signal with that name gets the comment.
                if(monInfoList[i].ChName == chName)
                {
                    monInfoList[i].Comment = comment;
                    break;
                }
            }

            return true;
        }
    }
}
