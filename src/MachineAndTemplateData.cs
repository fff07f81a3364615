/*
 * Defines the machine description, tab layout tables and data holders that the settings file and
 * comparison code read and fill. MachineInfo and CommonInfo describe a machine and its grid
 * counts. CommonData and Template1Data hold user values in fixed-size arrays and compare only the
 * part that the counts make live. TabInitInfo and TabInsertInfo each set up seven parallel arrays
 * with matching lengths. The CopyFrom methods copy values into the existing arrays rather than
 * replacing them, so each destination keeps its own array instances.
 */
using System;
using System.Collections.Generic;

namespace TorsaRo
{
    /// <summary>
    /// マシン情報構造体
    /// </summary>
    public class MachineInfo
    {
        #region コンストラクタ

        public MachineInfo() { }

        /// <summary>
        /// クラスの内容を丸ごとコピーする
        /// </summary>
        /// <param name="src"></param>
        public void CopyFrom(MachineInfo src)
        {
            // Copies the scalar fields directly and, for arrays, copies element values into this
            // instance's own arrays.
            m_nMacId = src.m_nMacId;
            m_dtModelYear = src.m_dtModelYear;
            m_nUnitCategory = src.m_nUnitCategory;
            m_strUnitName = src.m_strUnitName;
            m_strMacName = src.m_strMacName;
            m_nToolOption = src.m_nToolOption;

            // These copies use the destination length, so each source array must be at least as
            // long. The extra-setting copy below instead uses the shorter of the two lengths and
            // leaves any remaining destination entries unchanged.
            Array.Copy(src.m_arModelCode, this.m_arModelCode, this.m_arModelCode.Length);
            Array.Copy(src.m_arSettingType, this.m_arSettingType, this.m_arSettingType.Length);
            int nCount = m_arExtraSetting.Length;
            if (src.m_arExtraSetting.Length < nCount)
                nCount = src.m_arExtraSetting.Length;
            Array.Copy(src.m_arExtraSetting, this.m_arExtraSetting, nCount);

            Array.Copy(src.m_arUnitId, this.m_arUnitId, this.m_arUnitId.Length);
        }
        #endregion

        #region パブリックメンバ変数
        //機種情報

        public int				m_nMacId			= -1;	//機種ID(Idが作成時には-1、以下同)
		/// <summary>
		/// Four bytes, written and compared as a whole in the settings file header.
		/// </summary>
		public byte[]			m_arModelCode = new byte[4];	//機種コード
		/// <summary>
		/// Only the year takes part in the settings file, stored there as an offset from 2000.
		/// </summary>
		public DateTime			m_dtModelYear = new DateTime( 2000, 1, 1 );	//機種年式
		public byte				m_nUnitCategory;	//ECU区分1:MEV, 2:Valvematic, 3:Diesel, 4:SPM, , ...
		public string			m_strUnitName	= "";	//ユニット名
		public string			m_strMacName	= "";	//対応機種名
		public byte[]			m_arSettingType = new byte[9] ;	//表示ページ 0:非表示 1:表示 - ページ やマップなどの表示物に影響
		/// <summary>
		/// Entry counts of the machine-specific template groups, indexed by ExtraSetType. The
		/// settings file uses them as loop counts when writing and reading.
		/// </summary>
		public byte[]			m_arExtraSetting = new byte[6] ;	//機種共通のテンプレート設定数
		public byte				m_nToolOption;		//ToolOption
		public byte[]			m_arUnitId              = new byte[6] ;	//ユニットID[0]からテンプレート> ブータならば0x06 - 0x30
        //  0x31 -- 0x40 ECM <ZALLALOR -> ユニット>
        //  0x41 -- 0x50 ECU <ユーザー -> ユニット>
        #endregion
    }

    #region テンプレート初期化情報
    /// <summary>
    /// Holds seven byte arrays for the tab layout. The constructor either numbers them
    /// consecutively across all arrays or passes each through CommonFunc.Fill with 1.
    /// </summary>
    [Serializable()]
    public class TabInitInfo
    {
        public byte[] m_arEXCType;
        public byte[] m_arGENMAP;
        public byte[] m_arGENTable;
        public byte[] m_arGENSing;
        public byte[] m_arGENRadio;
        public byte[] m_arGENTableEx;
        public byte[] m_arGENSingEx;

        /// <summary>
        /// In ordered mode, one counter runs through all seven arrays, so their values are 1 to 9,
        /// 10 to 59, 60 to 79, 80 to 89, 90 to 109, 110 to 129 and 130 to 149. Otherwise each array
        /// gets the same length and is passed to CommonFunc.Fill with 1.
        /// </summary>
        public TabInitInfo( bool bIsOrder = false )
        {
            if( bIsOrder == true)
            {
                byte nIndex = 1;
                m_arEXCType     = FormatToIndex( 9, ref nIndex);
                m_arGENMAP      = FormatToIndex(50, ref nIndex);
                m_arGENTable    = FormatToIndex(20, ref nIndex);
                m_arGENSing     = FormatToIndex(10, ref nIndex);
                m_arGENRadio = FormatToIndex(20, ref nIndex);
                m_arGENTableEx  = FormatToIndex(20, ref nIndex);
                m_arGENSingEx = FormatToIndex(20, ref nIndex);
            }
            else
            {
                m_arEXCType     = CommonFunc.Fill( new byte[  9], 1 );
                m_arGENMAP      = CommonFunc.Fill( new byte[ 50], 1 );
                m_arGENTable    = CommonFunc.Fill( new byte[ 20], 1 );
                m_arGENSing     = CommonFunc.Fill( new byte[ 10], 1 );
                m_arGENRadio    = CommonFunc.Fill( new byte[ 20], 1 );
                m_arGENTableEx  = CommonFunc.Fill( new byte[ 20], 1 );
                m_arGENSingEx   = CommonFunc.Fill( new byte[ 20], 1 );
            }
        }

        /// <summary>
        /// Writes startIndex, startIndex + 1, and so on into a new array, and through the ref
        /// parameter leaves startIndex one past the last value, so the next call continues the
        /// sequence. As a byte, the counter would wrap after 255.
        /// </summary>
        private byte[] FormatToIndex(int length, ref byte startIndex)
        {
            byte[] retAry = new byte[length];
            for (int i = 0; i < length; i++)
            {
                retAry[i] = startIndex;
                startIndex++;
            }

            return retAry;
        }
    }

    /// <summary>
    /// Parallel to TabInitInfo, with the same seven array lengths. The constructor passes some
    /// arrays to CommonFunc.Fill with 0xFF and the others with 0.
    /// </summary>
    public class TabInsertInfo
    {
        public byte[] istEXCType;
        public byte[] istGENMAP;
        public byte[] istGENTable;
        public byte[] istGENSing;
        public byte[] istGENRadio;
        public byte[] istGENTableEx;
        public byte[] istGENSingEx;

        public TabInsertInfo()
        {
            istEXCType = CommonFunc.Fill(new byte[9], (byte)0xFF);
            istGENMAP = CommonFunc.Fill(new byte[50], (byte)0);
            istGENTable = CommonFunc.Fill(new byte[20], (byte)0);
            istGENSing = CommonFunc.Fill(new byte[10], (byte)0xFF);
            istGENRadio = CommonFunc.Fill(new byte[20], (byte)0xFF);
            istGENTableEx = CommonFunc.Fill(new byte[20], (byte)0);
            istGENSingEx = CommonFunc.Fill(new byte[20], (byte)0xFF);
        }
    }
    #endregion

    /// <summary>
    /// 機種共通テンプレート構造体
    /// </summary>
    public class CommonInfo
    {
        #region パブリックメンバ変数
        /// <summary>
        /// Number of speed grid points. The settings file writes this many entries of
        /// CommonData.m_arNeGridData and derives map sizes as (NeNum + 2) * (ThNum + 2).
        /// </summary>
        public byte				m_nNeNum;				//回転数グリッド数
		public byte				m_nNeLowerLimit;		//回転数下限
		public byte				m_nNeUpperLimit;		//回転数上限
		/// <summary>
		/// Number of throttle grid points, used the same way for m_arThGridData.
		/// </summary>
		public byte				m_nThNum;				//スロットル開度グリッド数
		public byte				m_nThLowerLimit;		//スロットル開度下限
		public byte				m_nThUpperLimit;		//スロットル開度上限
        #endregion
    }
    /// <summary>
    /// 機種共通テンプレート構造体
    /// </summary>
    public class CommonData
    {
        #region コンストラクタ
        public CommonData() { }
        #endregion

        #region パブリックメンバ変数
        public int				    m_nDataId			= -1;		//初期データID
		public int				    m_nMacId			= -1;		//機種ID(initDataのときはMac_Idが入ってる)
		public byte				    m_nSetId			= 0xFF;	//設定ID
		public string			    DataName			{ get; set; }= "";		//名称
		public DateTime			    m_dtDataDate		= new DateTime( 2000, 1, 1 );	//作成日時
		public string			    Comment			    { get; set; }= "";		//コメント
        public bool                 Checked             { get; set; }
       
        //specific for CommonInfo
        public byte[]			    m_arNeGridData	= new byte[16];	//ユーザー回転数グリッド(符号付Byte配列)
		/// <summary>
		/// Both grids are 16 entries long. A count in CommonInfo above 16 makes the settings file
		/// write fail.
		/// </summary>
		public byte[]			    m_arThGridData	= new byte[16];	//ユーザースロットル開度グリッド(符号付Byte配列)
        
        #endregion

        /// <summary>
        /// Copies the ids, name, date, comment and all 16 entries of both grids; Checked keeps its
        /// current value.
        /// </summary>
        public void CopyFrom(CommonData src)
        {
            m_nDataId = src.m_nDataId;
            m_nMacId = src.m_nMacId;
            m_nSetId = src.m_nSetId;
            DataName = src.DataName;
            m_dtDataDate = src.m_dtDataDate;
            Comment = src.Comment;
             Array.Copy(src.m_arNeGridData, this.m_arNeGridData, this.m_arNeGridData.Length);
             Array.Copy(src.m_arThGridData, this.m_arThGridData, this.m_arThGridData.Length);
        }
        /// <summary>
        /// データ比較
        /// </summary>
        /// <param name="src"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public CommonDiff Compare( CommonData src, Information info )
        {
            // Each flag turns false when CommonFunc.ArrayCompare reports the live part of its grid
            // (the first NeNum or ThNum entries from info.m_Com) as different. The two flags then
            // select one of four results; for example, matching speed grids with differing
            // throttle grids give DiffTh.
            bool    bNe = true, bTh = true;
            
            if( !CommonFunc.ArrayCompare( m_arNeGridData, src.m_arNeGridData, info.m_Com.m_nNeNum ) )
            {
                bNe = false;
            }
            if( !CommonFunc.ArrayCompare( m_arThGridData, src.m_arThGridData, info.m_Com.m_nThNum ) )
            {
                bTh = false;
            }

            if( bNe)
            {
                if( bTh )
                {
                    return CommonDiff.Same;
                }
                return CommonDiff.DiffTh;
            }
            
            if( bTh )
            {
                return CommonDiff.DiffNe;
            }
            return CommonDiff.DiffNeTh;
        }

    }

    /// <summary>
    /// 通信形テンプレート構造体
    /// </summary>
    public class Template1Info
    {
        #region パブリックメンバ変数

        public byte				m_nMapNum;				//マップ数(1 or 2)
		public sbyte			m_nLowerLimit;				//値下限
		public sbyte			m_nUpperLimit;				//値上限
		public byte				m_nWarningChgNe;		//回転数上限で警告表示を変更
		public sbyte			m_nLowerWarning1;	//値警告下限(範囲外ならこっち)
		public sbyte			m_nUpperWarning1;	//値警告上限(範囲外ならこっち)
		public sbyte			m_nLowerWarning2;	//値警告下限(回転数上限より大きいならこっち)
		public sbyte			m_nUpperWarning2;	//値警告上限(回転数上限より大きいならこっち)
		public string			m_strTabName_J	= "";	//タブ名
		public string			m_strTabName_E	= "";	//タブ名
		public string			m_strMap1Name_J	= "";	//マップ名
		public string			m_strMap1Name_E	= "";	//マップ名
		public string			m_strMap2Name_J	= "";	//マップ名
		public string			m_strMap2Name_E	= "";	//マップ名
        
        #endregion
    }

    /// <summary>
    /// 通信形テンプレート構造体
    /// </summary>
    public class Template1Data
    {
        #region パブリックメンバ変数
        /// <summary>
        /// Holds 255 entries, the most a byte-sized map count can reach. Only the first (NeNum + 2)
        /// * (ThNum + 2) entries are compared or saved.
        /// </summary>
        public sbyte[]		m_arMap1Data	= new sbyte[255];	//マップ1データ
		public sbyte[]		m_arMap2Data	= new sbyte[255];	//マップ2データ
		#endregion

        #region メソッド

        /// <summary>
		/// テンプレート1データをコピー
		/// </summary>
		/// <param name="src">コピー元機種別テンプレート1データ</param>
		public void	CopyFrom( Template1Data src )
        {
            Array.Copy(src.m_arMap1Data, this.m_arMap1Data, this.m_arMap1Data.Length);
            Array.Copy(src.m_arMap2Data, this.m_arMap2Data, this.m_arMap2Data.Length);
        }
        /// <summary>
        /// データ比較
        /// </summary>
        /// <param name="src"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool Compare( Template1Data src, Information info )
        {
            // This is the live map size; for example, 8 speed points and 6 throttle points give 10
            // * 8 = 80 entries. Map 2 is compared only when the template has more than one map, so
            // a single-map template ignores any difference there.
            int n = (info.m_Com.m_nNeNum + 2) * (info.m_Com.m_nThNum + 2);
            if ( !CommonFunc.ArrayCompare( m_arMap1Data, src.m_arMap1Data, n ) || 
                 ( info.m_Tp1.m_nMapNum > 1 && !CommonFunc.ArrayCompare( m_arMap2Data, src.m_arMap2Data, n ) ) )
            {
                return false;
            };
            return true;

        }
        /// <summary>
        /// 差分ダイアログ用?
        /// </summary>
        /// <param name="src"></param>
        /// <param name="info"></param>
        /// <param name="lstDiff"></param>
        /// <returns></returns>
        public bool DataCompare( Template1Data src, Information info, List<bool> lstDiff )
        {
            // Appends two flags to lstDiff, map 1 then map 2, where map 2 counts as equal when the
            // template has only one map. The return value is false if either flag is false.
            int n = (info.m_Com.m_nNeNum + 2) * (info.m_Com.m_nThNum + 2);
            bool b = CommonFunc.ArrayCompare(m_arMap1Data, src.m_arMap1Data, n);   
            lstDiff.Add(b);

            bool b2 = true;
            if ( info.m_Tp1.m_nMapNum > 1 && !CommonFunc.ArrayCompare(m_arMap2Data, src.m_arMap2Data, n))
            {
                b2 = false;
            }
            lstDiff.Add(b2);
            if (!b || !b2)
            {
                return false;
            };
            return true;
        }

        #endregion
    }


    /// <summary>
    /// 機能別テンプレート構造体(MAPセット数32以下)
    /// </summary>
    public class Template2Info
    {
        #region コンストラクタ
        /// <summary>
        /// Limits and warnings start inverted for all nine entries of each array: lower values at
        /// the sbyte maximum 127 and upper values at the minimum -128.
        /// </summary>
        public Template2Info()
        {
            for( int i = 0 ; i < LIMIT_COUNT ; i++ )
            {
                m_nLowerLimit[i] = 127;
                m_nUpperLimit[i] = -128;
            }
            for( int i = 0 ; i < WARNING_COUNT ; i++ )
            {
                m_nLowerWarning[i] = 127;
                m_nUpperWarning[i] = -128;
            }
        }
        #endregion

        #region メンバ変数定数
        /// <summary>
        /// Length of both the lower and upper limit arrays.
        /// </summary>
        public const byte LIMIT_COUNT = 9;                  // マップ更新限界数
        public const byte WARNING_COUNT = 9;                // 警告メッセージの数
        #endregion
        #region パブリックメンバ変数
        public byte				m_nMapNum;				//マップ数(1 or 2)
		public byte				m_nLimitChgNe1;		//回転数上限で値上下限値1(LimitChgNe1以下)
		public byte				m_nLimitChgNe2;		//回転数上限で値上下限値2(LimitChgNe2以下)
		public byte				m_nLimitChgTh1;		//スロットル開度上限で値上下限値1(LimitChgTh1以下)
		public byte				m_nLimitChgTh2;		//スロットル開度上限で値上下限値2(LimitChgTh2以下)
		public sbyte[]			m_nLowerLimit	= new sbyte[LIMIT_COUNT];	//値下限(0 < LimitChgNe1,LimitChgNe2 <= 0xFF)
		public sbyte[]			m_nUpperLimit	= new sbyte[LIMIT_COUNT];	//値上限
		public byte				m_nWarningChgNe1;		//回転数上限で警告表示を変更
		public byte				m_nWarningChgNe2;	 	//警告表示を変更しない(全範囲で同じ)場合0xFF
		public byte				m_nWarningChgTh1;		//2009-07-07	スロットル開度上限で警告表示を変更
		public byte				m_nWarningChgTh2;		//2009-07-07	警告表示を変更しない(全範囲で同じ)場合0xFF
		public sbyte[]			m_nLowerWarning	= new sbyte[WARNING_COUNT];	//値警告下限
		public sbyte[]			m_nUpperWarning	= new sbyte[WARNING_COUNT];	//値警告上限
		public string			m_strTabName_J	= "";	//タブ名
		public string			m_strTabName_E	= "";	//タブ名
		public string			m_strMap1Name_J	= "";	//マップ名
		public string			m_strMap1Name_E	= "";	//マップ名
		public string			m_strMap2Name_J	= "";	//マップ名
		public string			m_strMap2Name_E	= "";	//マップ名
		public string			m_strMap3Name_J	= "";	//マップ名
		public string			m_strMap3Name_E	= "";	//マップ名
		public string			m_strMap4Name_J	= "";	//マップ名
		public string			m_strMap4Name_E	= "";	//マップ名
        #endregion
    }
}
