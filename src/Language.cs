using System;
using System.Globalization;
using System.Collections;


namespace TorsaRo
{
    	/// <summary>	 
	    /// XClass Language Class	 
        /// 言語管理クラス    	 
	    /// </summary>
	    public class Language
	    {
		    /// <summary>
		    /// English
		    /// </summary>
		    public const int ENGLISH = 0;
		    /// <summary>
		    /// Japanese
		    /// </summary>
		    public const int JAPANESE = 1;
		    /// <summary>
		    /// Invalid
		    /// </summary>
		    public const int INVALID = -1;
		
		    /// <summary>
		    /// Select language
		    /// </summary>
		    private static int m_nSetting=0;

		    /// <summary>
		    /// Maps an int string ID to its display text for the current language; it is refilled
		    /// by Init.
		    /// </summary>
		    private static Hashtable m_htString = new Hashtable(); //表示文字列
		
		    /// <summary>
		    /// Public property LangSetting
		    /// </summary>
		    public static int LangSetting
		    {
			    get { return m_nSetting; }
		    }

		    /// <summary>
		    /// Initialize
		    /// </summary>
		    /// <param name="nLang">Specify the language</param>
		    /// <returns></returns>
		    public static bool Init(int nLang)
		    {
			    m_nSetting = nLang;
			    // Clearing first means a language switch leaves no stale strings behind for IDs
			    // the new table lacks.
			    m_htString.Clear();
			    DbControl.GetStringTable(m_htString, nLang);
			    return true;
		    }

		    /// <summary>
		    /// Get the character string of the specified character string ID.
		    /// </summary>
		    /// <param name="StrId"></param>
		    /// <returns></returns>
		    public static string GetString(StringID StrId)
		    {
			    int Id = (int)StrId;
			    if (m_htString.ContainsKey(Id))
			    {
				    // Lookups use the int value of the enum because the table is keyed by int, not
				    // by StringID.
				    return m_htString[Id].ToString();
			    }
			    else
			    {
                    // Missing IDs produce visible placeholder text instead of an exception, so
                    // untranslated IDs show up on screen.
                    return "Unknown ID:" + Id.ToString();
			    }
		    }
        
        public static bool LanguageCheck()
        {
          bool ans = false;

          // This uses the UI culture, while GetOsLanguage uses the regional culture, so the two
          // methods can disagree on the same machine.
          string lang  = CultureInfo.CurrentUICulture.ToString();
	      // A culture name shorter than two characters, such as the invariant culture's "", makes
	      // Substring throw.
	      if (lang.Substring(0,2).Equals("ja")) 
	       	ans = true;   
	      else if (lang.Substring(0,2).Equals("en")) 
	       	ans = true;   
          
          return ans;
        }

        public static int GetOsLanguage()
        {
            string lang = CultureInfo.CurrentCulture.ToString();//System.Globalization.CultureInfo
            // Any culture other than Japanese falls back to English.
            if (lang.Substring(0, 2).Equals("ja"))
                return JAPANESE;
            else
                return ENGLISH;
        }

        //////////////////////////// プロトコル決定で追加(Start)
        /// <summary>
        /// 文字列をチェック
        /// </summary>
        /// <param name="str_J"></param>
        /// <param name="str_E"></param>
        /// <param name="sidDefault"></param>
        /// <returns></returns>
        public static string JudgeStr(string str_J, string str_E, StringID sidDefault)
        {
            // The default string is resolved before the check, even when it ends up unused.
            return JudgeStr(str_J, str_E, GetString(sidDefault));
        }

        /// <summary>
        /// 文字列をチェック
        /// </summary>
        /// <param name="str_J"></param>
        /// <param name="str_E"></param>
        /// <param name="str_Default"></param>
        /// <returns></returns>
        public static string JudgeStr(string str_J, string str_E, string str_Default)
        {
            // An empty string in the current language falls back to the default; it never falls
            // back to the other language. A null argument throws here.
            if (m_nSetting == Language.JAPANESE && str_J.Length != 0)
                return str_J;
            else if (m_nSetting == Language.ENGLISH && str_E.Length != 0)
                return str_E;
            else
                return str_Default;
        }
        //////////////////////////// プロトコル決定で追加(End)
    }
}
