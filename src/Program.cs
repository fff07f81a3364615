/*
 * Main runs a chain of startup gates and then opens the main data-management form. The gates are
 * an OS support check, a build-dependent usage-period check, database presence and initialization,
 * loading display strings into the database, a screen DPI warning, and a running-instance and
 * view-state check through CommonFunc. Any gate that fails, or that the user declines, returns
 * from Main before Application.Run, so no form is ever shown. After the form closes, other
 * processes are killed unless the session was switched into view mode. A private routine builds
 * one fully populated FST_Data, stores it and several user data sets through DbControl, reads
 * lists back and prints conversion results to the console.
 */
using System;
using System.Collections.Generic;

namespace TorsaRo
{
	static class Program
	{
		/// <summary>
		/// Index passed to GetDeviceCaps to get the screen's horizontal pixels per logical inch;
		/// Main compares the result with 96, the Windows value at 100% scaling.
		/// </summary>
		private const int LOGPIXELSX = 88;

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main()
		{
			// The first gate uses a literal English message rather than Language.GetString, and
			// returning here ends the process before any other check runs.
			if (!CommonFunc.OSCheck(Environment.OSVersion))
			{
				System.Windows.Forms.MessageBox.Show(
					"This application does not support" + Environment.NewLine +
					"the Windows OS version of your PC." , 
					System.Windows.Forms.Application.ProductName ,
					System.Windows.Forms.MessageBoxButtons.OK ,
					System.Windows.Forms.MessageBoxIcon.Stop) ;
				return ;
			}

			// No message loop is running yet, so the return below is what actually stops startup;
			// Application.Run is never reached.
			if (!CheckDate())
			{
				System.Windows.Forms.Application.Exit();
				return;
			}

			// When the database check fails, DBTmpCheck decides the path. If that call itself
			// fails, Main returns. If it reports isExist as false, the user is asked first, with
			// No as the default button. If isExist is true, initialization runs without a prompt.
			if (!DbControl.DBCheck())
			{
				// Filled by DBTmpCheck through ref; only its value after that call matters.
				bool isExist = false;
				if (DbControl.DBTmpCheck(ref isExist))
				{
					if (!isExist && System.Windows.Forms.MessageBox.Show(Language.GetString(StringID.STR_MSG_PROC_DATABASE_WARN),
						System.Windows.Forms.Application.ProductName,
						System.Windows.Forms.MessageBoxButtons.YesNo, 
						System.Windows.Forms.MessageBoxIcon.Question,
						System.Windows.Forms.MessageBoxDefaultButton.Button2) != System.Windows.Forms.DialogResult.Yes)
					{
						return;
					}
					// The short-circuit means DBCheck is repeated only when DBInit in the startup
					// folder returned true, so a new database must both initialize and pass the
					// check before startup goes on.
					if (!DbControl.DBInit(System.Windows.Forms.Application.StartupPath) || !DbControl.DBCheck())
					{
						return;
					}
				}
				else
				{
					return;
				}
			}

			//表示文字列データの読み込みと格納
			if (!DbControl.DStringInfoToDataBase())
			{
				// If the localized warning text itself contains the "Unknown ID:" marker, the
				// string lookup did not resolve, so a literal English question is used instead.
				// For example, a returned text of "Unknown ID:123" becomes the fallback prompt.
				string message = Language.GetString(StringID.STR_MSG_PROC_DATABASE_UPDATE_WARN);
				if (message.IndexOf("Unknown ID:") >= 0)
				{
					message = "Failed to update database.\r\nDo you want to continue?";
				}
				// No default button is given, so Yes is the default. Answering Yes continues
				// startup even though the string update failed; only No aborts.
				if(System.Windows.Forms.MessageBox.Show(message,
					System.Windows.Forms.Application.ProductName, 
					System.Windows.Forms.MessageBoxButtons.YesNo,
					System.Windows.Forms.MessageBoxIcon.Stop) 
					== System.Windows.Forms.DialogResult.No)
				{
					return;
				}
			}

			//Windows DPI 設定確認
			if (Win32.Api.NativeMethods.GetDeviceCaps(Win32.Api.NativeMethods.GetDC(IntPtr.Zero), LOGPIXELSX) != 96)
			{
				// Reached when the screen DC reports a logical DPI other than 96, for example 120
				// at 125% scaling. The warning is informational only, and startup continues after
				// it.
				string message;
				// Windows XP gets its own warning text; every other supported version shares the
				// second text.
				if (CommonFunc.IsWindowsXP(Environment.OSVersion))
				{
					message = Language.GetString(StringID.STR_MSG_PROC_WINXP_DPI_WARN);
				}
				else
				{
					message = Language.GetString(StringID.STR_MSG_PROC_WIN7_DPI_WARN);
				}
				System.Windows.Forms.MessageBox.Show(message,
					System.Windows.Forms.Application.ProductName, 
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Warning);
			}

			bool[] views = null;
			// GetViewState returns a count and fills views through ref. views[0] is read only when
			// the count is at least 1, so with a count of 0 the array is never indexed. Counts of
			// 5 or more stop startup outright.
			int viewCount = CommonFunc.GetViewState( ref views ) ;
			if (viewCount >= 5)
			{
				// The localized text carries a %s placeholder, which is replaced with the product
				// name before display.
				System.Windows.Forms.MessageBox.Show(
					Language.GetString ( StringID.STR_MSG_PROC_RUN_MAX_ERR ).Replace ( "%s" ,System.Windows.Forms.Application.ProductName ) ,
					System.Windows.Forms.Application.ProductName , 
					System.Windows.Forms.MessageBoxButtons.OK ,
					System.Windows.Forms.MessageBoxIcon.Stop) ;
				return ;
			}
			else if (viewCount >= 1 && views[0])
			{
				string message = Language.GetString( StringID.STR_MSG_PROC_READ_ONLY_WARN ) ;
				// The product name is concatenated directly in front of the localized text. The
				// default button is No, and any answer other than Yes ends startup.
				if (System.Windows.Forms.MessageBox.Show(System.Windows.Forms.Application.ProductName + message,
					System.Windows.Forms.Application.ProductName , 
					System.Windows.Forms.MessageBoxButtons.YesNo,
					System.Windows.Forms.MessageBoxIcon.Question,
					System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
				{
					// After switching to view mode, views is cleared and read again so the scan
					// below works on the state seen after SetViewMode.
					CommonFunc.SetViewMode(true);
					views = null;
					viewCount = CommonFunc.GetViewState(ref views);
					// The scan starts at index 1 and passes the first false slot to SetViewNum.
					// For views {true, true, false, false}, SetViewNum(2) is called. If no slot is
					// false, SetViewNum is not called at all.
					for (int index = 1; index < views.Length; index++)
					{
						if (views[index] == false)
						{
							CommonFunc.SetViewNum(index);
							break;
						}
					}
				}
				else
				{
					return;
				}
			}

			// Both visual-style settings must be applied before the first form is created, so they
			// come right before Run. Run blocks until Form_DataManage closes.
			System.Windows.Forms.Application.EnableVisualStyles();
			System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
			System.Windows.Forms.Application.Run(new Form_DataManage());		//メイン画面起動

			// 起動時のみ、他の起動されているプロセスをKillする
			if (!CommonFunc.GetViewMode())
			{
				// Runs only after the main form has closed. A session that accepted view mode
				// above has GetViewMode true and skips it.
				CommonFunc.KillOtherProcess();
			}
		}

		private static bool CheckDate()
		{
			bool ret = true;
			if (System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.MinorRevision == 0)
			{
				return true;
			}
			DateTime now = DateTime.Now;
			DateTime stamp = System.IO.File.GetLastWriteTime(System.Windows.Forms.Application.ExecutablePath);
			DateTime limit = new DateTime(2025, 4, 30, 23, 59, 59);
			if (now >= stamp && now <= limit)
			{
				System.Windows.Forms.MessageBox.Show(string.Format("{0}まで仕様確認版使用できます。", limit.ToString("yyyy/MM/dd")), "ZALLALOR DataSettingTool仕様確認版", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
				ret = true;
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("仕様確認版使用期間を過ぎたので終了します。", "ZALLALOR DataSettingTool仕様確認版", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				ret = false;
			}
			return ret;
		}

		/// <summary>
		/// Opens the database, builds one FST_Data in which every info and base section is filled,
		/// and inserts it. It then reads the record back into a new object and writes 29 user data
		/// sets derived from its base data. It queries the machine and common-data lists twice,
		/// closes the database, and prints a few ConversionData results to the console.
		/// </summary>
		private static void test()
		{
			DbControl.Open();
			// If the open did not succeed, the routine stops with a message box before touching
			// any data.
			if ( !DbControl.Opened )
			{
				System.Windows.Forms.MessageBox.Show ( "Db Error" );
				return ;
			}
			//車種データの作成
			int i, c ;
			// A 16-byte model code in which only the first four bytes are set, to 0x30..0x33 (the
			// ASCII digits 0 to 3); the remaining twelve stay zero.
			byte[] cd = new byte[16] ;
			for(i = 0 ; i < 4 ; i++){
				cd[i] = (byte)(0x30 + i) ;
			}
			// All nine setting-type bytes are set to 0x01.
			byte[] st = new byte[9] ;
			for(i = 0 ; i < 9 ; i++){
				st[i] = 0x01 ;
			}

			DateTime ym = new DateTime(2011, 3, 21) ;
			//車種情報登録

			FST_Data data = new FST_Data() ;

			// Clone gives the record its own arrays. The local cd array is used again later,
			// unchanged, for the ModelCodeToMacId lookup.
			data.m_Info.m_Mac.m_arModelCode    = ( byte[] )cd.Clone () ;		// モデルコード
			data.m_Info.m_Mac.m_arSettingType  = ( byte[] )st.Clone () ;		// 設定タイプ
			data.m_Info.m_Mac.m_dtModelYear    = ym ;	// 機種年式
			data.m_Info.m_Mac.m_nUnitCategory  = 1;	// ユニット区分
			data.m_Info.m_Mac.m_nToolOption    = 0;	// ツールオプション
			data.m_Info.m_Mac.m_strMacName     = "NX7A" ;	// 車種名
			data.m_Info.m_Mac.m_strUnitName    = "PGM-FI/IG";	// ユニット名
			data.m_Info.m_Com.m_nNeNum         = 12;	// 基本回転数テーブル設定数
			data.m_Info.m_Com.m_nNeLowerLimit  = 0;		// 基本回転数設定下限値
			data.m_Info.m_Com.m_nNeUpperLimit  = 250;	// 基本回転数設定上限値
			data.m_Info.m_Com.m_nThNum         = 8;		// 基本TPSテーブル設定数
			data.m_Info.m_Com.m_nThLowerLimit  = 0;		// 基本TPS設定下限値
			data.m_Info.m_Com.m_nThUpperLimit  = 100;	// 基本TPS設定上限値
			data.m_Info.m_Tp1.m_nMapNum        = 2;	// マップ数
			data.m_Info.m_Tp1.m_nLowerLimit    = -10;		// 設定値下限値
			data.m_Info.m_Tp1.m_nUpperLimit    = 20;		// 設定値上限値
			data.m_Info.m_Tp1.m_nWarningChgNe  = 100;		// 警告表示回転数
			data.m_Info.m_Tp1.m_nLowerWarning1 = -15;		// 回転数<100設定値下限値
			data.m_Info.m_Tp1.m_nUpperWarning1 = 25;		// 回転数<100設定値上限値
			data.m_Info.m_Tp1.m_nLowerWarning2 = -8;		// 回転数>=100設定値下限値
			data.m_Info.m_Tp1.m_nUpperWarning2 = 18;		// 回転数>=100設定値上限値
			data.m_Info.m_Tp1.m_strTabName_J   = "タブ1";	// Tab1表示名
			data.m_Info.m_Tp1.m_strTabName_E   = "Tab 1";	// Tab1表示名
			data.m_Info.m_Tp1.m_strMap1Name_E  = "Fi MAP 1";	// FI-MAP1表示名
			data.m_Info.m_Tp1.m_strMap1Name_J  = "FIマップ1";	// FI-MAP1表示名
			data.m_Info.m_Tp1.m_strMap2Name_E  = "Fi MAP 2";// FI-MAP2表示名
			data.m_Info.m_Tp1.m_strMap2Name_J  = "FIマップ2";// FI-MAP2表示名
			data.m_Info.m_Tp2.m_nMapNum        = 4;		// マップ数[max4]
			data.m_Info.m_Tp2.m_nLowerLimit[0] = -30;		// IGMAPN設定値下限値[8ビット設定のみ有効]
			data.m_Info.m_Tp2.m_nUpperLimit[0] = 0;		// IGMAPN設定値上限値[8ビット設定のみ有効]
			data.m_Info.m_Tp2.m_nWarningChgNe1 = 100;		// 警告表示回転数1
			data.m_Info.m_Tp2.m_nLowerWarning[0]   = -20;		// 回転数<100設定値下限値[8ビット設定のみ有効]
			data.m_Info.m_Tp2.m_nUpperWarning[0]   = -2;		// 回転数<100設定値上限値[8ビット設定のみ有効]
			data.m_Info.m_Tp2.m_nLowerWarning[1]   = -17;		// 回転数>=100設定値下限値[8ビット設定のみ有効]
			data.m_Info.m_Tp2.m_nUpperWarning[1]   = -8;		// 回転数>=100設定値上限値[8ビット設定のみ有効]
			data.m_Info.m_Tp2.m_strTabName_J   = "タブ2";	// Tab2表示名
			data.m_Info.m_Tp2.m_strTabName_E   = "Tab 2";	// Tab2表示名
			data.m_Info.m_Tp2.m_strMap1Name_E  = "Ig MAP 1";	// IG-MAP1表示名
			data.m_Info.m_Tp2.m_strMap1Name_J  = "IGマップ1";	// IG-MAP1表示名
			data.m_Info.m_Tp2.m_strMap2Name_E  = "Ig MAP 2";	// IG-MAP2表示名
			data.m_Info.m_Tp2.m_strMap2Name_J  = "IGマップ2";	// IG-MAP2表示名
			data.m_Info.m_Tp2.m_strMap3Name_E  = "Ig MAP 3";	// IG-MAP3表示名
			data.m_Info.m_Tp2.m_strMap3Name_J  = "IGマップ3";	// IG-MAP3表示名
			data.m_Info.m_Tp2.m_strMap4Name_E  = "Ig MAP 4";	// IG-MAP4表示名
			data.m_Info.m_Tp2.m_strMap4Name_J  = "IGマップ4";	// IG-MAP4表示名
			data.m_Info.m_Tp3.m_nLowerLimit    = 20;	// 入力値下限値
			data.m_Info.m_Tp3.m_nUpperLimit    = 50;	// 入力値上限値
			data.m_Info.m_Tp3.m_strTabName_J   = "タブ3";	// Tab3表示名
			data.m_Info.m_Tp3.m_strTabName_E   = "Tab 3";	// Tab3表示名
			data.m_Info.m_Tp4.m_nLowerLimit    = 20;	// 入力値下限値(>=0)
			data.m_Info.m_Tp4.m_nUpperLimit    = 140;	// 入力値上限値(</br><=88h)
			data.m_Info.m_Tp4.m_strTabName_J   = "タブ4";	// Tab4表示名
			data.m_Info.m_Tp4.m_strTabName_E   = "Tab 4";	// Tab4表示名
			data.m_Info.m_Tp4.m_strItemName_E  = "SFTIND";	// 項目名
			data.m_Info.m_Tp4.m_strItemName_J  = "シフトインジケーター";	// 項目名
			data.m_Info.m_Tp5.m_nLowerLimit    = 33;	// 入力値下限値(</br><=88h)
			data.m_Info.m_Tp5.m_nUpperLimit    = 190;	// 入力値上限値(</br><=88h)
			data.m_Info.m_Tp5.m_strTabName_J   = "タブ5";	// Tab5表示名
			data.m_Info.m_Tp5.m_strTabName_E   = "Tab 5";	// Tab5表示名
			data.m_Info.m_Tp5.m_strItemName_E  = "PITLMT";	// 項目名
			data.m_Info.m_Tp5.m_strItemName_J  = "ピットロードリミッター";	// 項目名
			data.m_Info.m_Tp6.m_strTabName_J   = "タブ6";	// Tab6表示名
			data.m_Info.m_Tp6.m_strTabName_E   = "Tab 6";	// Tab6表示名
			data.m_Info.m_Tp6.m_strSelName_E   = "QSSEL" ;	// 選択項目表示名
			data.m_Info.m_Tp6.m_strSelName_J   = "クイックシフター切替" ;	// 選択項目表示名
			data.m_Info.m_Tp6.m_strSelOpt1_E   = "Hand" ;	// 選択肢表示名1
			data.m_Info.m_Tp6.m_strSelOpt1_J   = "ﾊﾝﾄﾞｼﾌﾀｰ" ;	// 選択肢表示名1
			data.m_Info.m_Tp6.m_strSelOpt2_E   = "Foot" ;	// 選択肢表示名2
			data.m_Info.m_Tp6.m_strSelOpt2_J   = "ﾌｯﾄｼﾌﾀｰ" ;	// 選択肢表示名2
			data.m_Info.m_Tp7.m_nPointNum      = 10;	// 設定数
			data.m_Info.m_Tp7.m_nLowerLimit    = 44;		// 値範囲最低値
			data.m_Info.m_Tp7.m_strTabName_J   = "タブ7";	// Tab7表示名
			data.m_Info.m_Tp7.m_strTabName_E   = "Tab 7";	// Tab7表示名
			data.m_Info.m_Tp7.m_strItemName_E  = "IDLENE";	// 項目名
			data.m_Info.m_Tp7.m_strItemName_J  = "アイドル回転数";	// 項目名
			data.m_Info.m_Tp8.m_nNeDivNum      = 4;	// 回転数分割数
			// With m_nNeDivNum at 4, i runs 0..3 and gives division values 80, 130, 180 and 230,
			// upper values 15, 20, 25 and 30, and lower values -15, -20, -25 and -30.
			// Convert.ToByte throws OverflowException above 255, so a count of 5 would fail on 80
			// + 4*50 = 280.
			for (i = 0; i < data.m_Info.m_Tp8.m_nNeDivNum; i++)
			{
				data.m_Info.m_Tp8.m_arNeDivData[i] = System.Convert.ToByte (80 + i * 50); // 回転数分割値[255:固定]
				data.m_Info.m_Tp8.m_arUpperLimit[i] = (sbyte)(15 + i*5); // 減速度[-128;固定]
				data.m_Info.m_Tp8.m_arLowerLimit[i] = (sbyte)(-15 - i*5); // 減速度[-128;固定]
			}
			data.m_Info.m_Tp8.m_nNeMin         = 3;		// 回転数最小値
			data.m_Info.m_Tp8.m_nNeMax         = 200;	// 回転数最大値
			data.m_Info.m_Tp8.m_nSettingLimit  = 20;		// 設定値上下限値(Table+/-Idx+/-この値が数値の範囲)
			data.m_Info.m_Tp8.m_strTabName_J   = "タブ8";	// Tab8表示名
			data.m_Info.m_Tp8.m_strTabName_E   = "Tab 8";	// Tab8表示名
			data.m_Info.m_Tp8.m_strTableName_E = "ENG BRAKE FEEL";	// テーブル名表示名
			data.m_Info.m_Tp8.m_strTableName_J = "TH全閉減速調整";	// テーブル名表示名
			data.m_Info.m_Tp8.m_strIdx1Name_J  = "インディクス1";	// インディクス1名
			data.m_Info.m_Tp8.m_strIdx1Name_E  = "Index 1";// インディクス1名
			data.m_Info.m_Tp8.m_strIdx2Name_J  = "インディクス2";	// インディクス2名
			data.m_Info.m_Tp8.m_strIdx2Name_E  = "Index 2";// インディクス2名
			data.m_Info.m_Tp9.m_nNeLowerLimit  = 40;	// 回転数下限値
			data.m_Info.m_Tp9.m_nNeUpperLimit  = 80;	// 回転数上限値
			data.m_Info.m_Tp9.m_nTimeLowerLimit= 5;		// クラッチ切り時間下限値
			data.m_Info.m_Tp9.m_nTimeUpperLimit= 15;	// クラッチ切り時間上限値
			data.m_Info.m_Tp9.m_nGearLowerLimit= 90;	// ギヤ比下限値
			data.m_Info.m_Tp9.m_nGearUpperLimit= 99;	// ギヤ比上限値
			data.m_Info.m_Tp9.m_strTabName_J   = "タブ9";	// Tab9表示名
			data.m_Info.m_Tp9.m_strTabName_E   = "Tab 9";	// Tab9表示名
			data.m_Info.m_Tp9.m_strItemName1_E  = "Item 1" ;	// 項目1の表示名称
			data.m_Info.m_Tp9.m_strItemName1_J  = "アイテム1" ;	// 項目1の表示名称
			data.m_Info.m_Tp9.m_strItemName2_E  = "Item 2" ;	// 項目2の表示名称
			data.m_Info.m_Tp9.m_strItemName2_J  = "アイテム2" ;	// 項目2の表示名称
			data.m_Info.m_Tp9.m_strItemName3_E  = "Item 3" ;	// 項目3の表示名称
			data.m_Info.m_Tp9.m_strItemName3_J  = "アイテム3" ;	// 項目3の表示名称
			data.m_Info.m_Tp9.m_strItemName4_E  = "Item 4" ;	// 項目4の表示名称
			data.m_Info.m_Tp9.m_strItemName4_J  = "アイテム4" ;	// 項目4の表示名称
			data.m_Info.m_Tp9.m_strItemName5_E  = "Item 5" ;	// 項目5の表示名称
			data.m_Info.m_Tp9.m_strItemName5_J  = "アイテム5" ;	// 項目5の表示名称
			data.m_Base.m_Com.m_dtDataDate     = System.DateTime.Now;	// 作成日付
			data.m_Base.m_Com.DataName     = "BaseData";							// データ名称
			data.m_Base.m_Com.Comment      = "Comment";								// コメント
			// With m_nNeNum at 12, the speed grid becomes 20, 40, ..., 240 and the Tp3 table 0,
			// -2, ..., -22. A count of 13 would make Convert.ToByte throw on 260.
			for (i = 0; i < data.m_Info.m_Com.m_nNeNum; i++)
			{
				data.m_Base.m_Com.m_arNeGridData[i] = System.Convert.ToByte (i*20+20);	// 回転数テーブルN
				data.m_Base.m_Tp3.m_arTableData [i] = (sbyte)(i*-2);	// 学習補正値テーブルN
			}
			// C# evaluates the element index before the right-hand side. With i at 12 after the
			// loop, this line writes -26 to element 12 and leaves i at 13. The next line then
			// writes -28 to element 13 and leaves i at 14.
			data.m_Base.m_Tp3.m_arTableData [i] = (sbyte)(++i *-2);	// 学習補正値テーブルN
			data.m_Base.m_Tp3.m_arTableData [i] = (sbyte)(++i *-2);	// 学習補正値テーブルN
			// With m_nThNum at 8, the throttle grid becomes 10, 20, ..., 80.
			for (i = 0; i < data.m_Info.m_Com.m_nThNum; i++)
			{
				data.m_Base.m_Com.m_arThGridData[i] = System.Convert.ToByte (i*10+10);	// TH値テーブルN
			}
			// All 255 entries of each of the six base maps get one constant value per map.
			for (i = 0; i < 255; i++)
			{
				data.m_Base.m_Tp1.m_arMap1Data[i] = 0;			// FIマップ1データ[255]
				data.m_Base.m_Tp1.m_arMap2Data[i] = -2;		// FIマップ2データ[255]
				data.m_Base.m_Tp2.m_arMap1Data[i] = -3;		// IGマップ1データ[255]
				data.m_Base.m_Tp2.m_arMap2Data[i] = -4;		// IGマップ2データ[255]
				data.m_Base.m_Tp2.m_arMap3Data[i] = -5;		// IGマップ3データ[255]
				data.m_Base.m_Tp2.m_arMap4Data[i] = -6;		// IGマップ4データ[255]
			}
			// The four Tp8 table entries become -10, -5, 0 and 5.
			for(i = 0 ; i < 4 ; i++){
				data.m_Base.m_Tp8.m_arTableData[i] = (sbyte)(-10+i*5);	// Tableデータ[NeDiv*4]
			}
			data.m_Base.m_Tp4.m_nItemData      = 4;		// 入力値
			data.m_Base.m_Tp5.m_nItemData      = 5;		// 入力値
			data.m_Base.m_Tp6.m_nSelData       = 6;		// 設定値
			data.m_Base.m_Tp7.m_nItemData      = 8;		// 入力値
			data.m_Base.m_Tp9.m_nSTM_LowerNe   = 55;	// Ne下限
			data.m_Base.m_Tp9.m_nSTM_UpperNe   = 66;	// Ne上限
			data.m_Base.m_Tp9.m_nSTM_Time      = 10;	// クラッチ切り時間
			data.m_Base.m_Tp9.m_nSTM_UpperGear = 95;	// ギヤ比上限
			data.m_Base.m_Tp9.m_nSTM_LowerGear = 90;	// ギヤ比下限
			// 汎用テンプレート個数情報
			data.m_Info.m_Mac.m_arExtraSetting[ 0 ] = 1;
			// All six counts are 1, so every common-template loop below runs once with i = 0. Each
			// count bounds the index into the matching m_ComTp* info and base arrays.
			data.m_Info.m_Mac.m_arExtraSetting[ 1 ] = 1;
			data.m_Info.m_Mac.m_arExtraSetting[ 2 ] = 1;
			data.m_Info.m_Mac.m_arExtraSetting[ 3 ] = 1;
			data.m_Info.m_Mac.m_arExtraSetting[ 4 ] = 1;
			data.m_Info.m_Mac.m_arExtraSetting[ 5 ] = 1;
			// 汎用テンプレート1
			for ( i = 0 ; i < data.m_Info.m_Mac.m_arExtraSetting[ 0 ] ; i++ )
			{
				CommonTemplate1Info info = data.m_Info.m_ComTp1[i] ;
				// 表示名称
				info.m_strTabName_J		= String.Format( "汎用テンプレート1-{0}" , i + 1 ) ;
				info.m_strTabName_E		= String.Format( "CommonTemplate1-{0}" , i + 1 ) ;
				info.m_strMap1Name_J	= String.Format( "汎用マップ{0}-1" , i + 1 ) ;
				info.m_strMap1Name_E	= String.Format( "ExtraMap{0}-1" , i + 1 ) ;
				info.m_strMap2Name_J	= String.Format( "汎用マップ{0}-2" , i + 1 ) ;
				info.m_strMap2Name_E	= String.Format( "ExtraMap{0}-2" , i + 1 ) ;
				info.m_strMap3Name_J	= String.Format( "汎用マップ{0}-3" , i + 1 ) ;
				info.m_strMap3Name_E	= String.Format( "ExtraMap{0}-3" , i + 1 ) ;
				info.m_strMap4Name_J	= String.Format( "汎用マップ{0}-4" , i + 1 ) ;
				info.m_strMap4Name_E	= String.Format( "ExtraMap{0}-4" , i + 1 ) ;
				// マップ情報
				info.m_Map.m_nNum				= 4 ;
				info.m_Map.m_nLowerWarning1		= 192 ;
				info.m_Map.m_nUpperWarning1		= 16 ;
				info.m_Map.m_nLowerWarning2		= 208 ;
				info.m_Map.m_nUpperWarning2		= 32 ;
				info.m_Map.m_nLowerWarning3		= 224 ;
				info.m_Map.m_nUpperWarning3		= 48 ;
				info.m_Map.m_nLowerWarning4		= 240 ;
				info.m_Map.m_nUpperWarning4		= 64 ;
				info.m_Map.m_nDataType			= 1;
				info.m_Map.m_fLsb				= 1f ;
				info.m_Map.m_nOffset			= 0;
				info.m_Map.m_nDecimalPlaces		= 4 ;
				info.m_Map.m_strUnit			= "UNIT";
				info.m_Map.m_nLowerLimit		= 156 ;
				info.m_Map.m_nUpperLimit		= 100 ;
				// X軸情報
				info.m_X.m_nDataType	= 1;
				info.m_X.m_fLsb			= 0.1f ;
				info.m_X.m_nOffset		= 1000;
				info.m_X.m_nDecimalPlaces= 2 ;
				info.m_X.m_strUnit		= "C";
				info.m_X.m_nLowerLimit	= 128 ;
				info.m_X.m_nUpperLimit	= 127 ;
				info.m_X.m_strLabel		= "X_LABEL";
				info.m_X.m_nNum			= 15 ;
				info.m_X.m_nWarningChg	= 100 ;
				// Y軸情報
				info.m_Y.m_nDataType	= 0;
				info.m_Y.m_fLsb			= 0.1f ;
				info.m_Y.m_nOffset		= 1000;
				info.m_Y.m_nDecimalPlaces= 2 ;
				info.m_Y.m_strUnit		= "r/m";
				info.m_Y.m_nLowerLimit	= 0 ;
				info.m_Y.m_nUpperLimit	= 200 ;
				info.m_Y.m_strLabel		= "Y_LABEL";
				info.m_Y.m_nNum			= 9 ;
				info.m_Y.m_nWarningChg	= 50 ;
			}
			// 汎用テンプレート1
			for ( i = 0 ; i < data.m_Info.m_Mac.m_arExtraSetting[ 0 ] ; i++ )
			{
				CommonTemplate1Info info = data.m_Info.m_ComTp1[i] ;
				CommonTemplate1Data base_data = data.m_Base.m_ComTp1[i] ;
				int space ;
				// X軸グリッド値
				space = info.m_X.GetUpLimitInt() - info.m_X.GetLoLimitInt() ;
				for ( c = 0 ; c < info.m_X.m_nNum ; c++ )
				{
					base_data.m_arXGridData[ c ] = ( byte )( ( c + 1 ) * ( space / ( info.m_X.m_nNum + 1 ) ) + info.m_X.GetLoLimitInt() ) ;
				}
				// Y軸グリッド値
				space = info.m_Y.GetUpLimitInt() - info.m_Y.GetLoLimitInt() ;
				for ( c = 0 ; c < info.m_Y.m_nNum ; c++ )
				{
					base_data.m_arYGridData[ c ] = ( byte )( ( c + 1 ) * ( space / ( info.m_Y.m_nNum + 1 ) ) + info.m_Y.GetLoLimitInt() ) ;
				}
				// マップ値
				int defMapValue = ( info.m_Map.GetUpLimitInt() + info.m_Map.GetLoLimitInt() ) / 2 ;
				for ( c = 0 ; c < 255 ; c++ )
				{
					base_data.m_arMap1Data[c] = ( byte )defMapValue ;
					base_data.m_arMap2Data[c] = ( byte )( defMapValue + 1 ) ;
					base_data.m_arMap3Data[c] = ( byte )( defMapValue + 2 ) ;
					base_data.m_arMap4Data[c] = ( byte )( defMapValue + 3 ) ;
				}
			}
			// 汎用テンプレート2
			for ( i = 0 ; i < data.m_Info.m_Mac.m_arExtraSetting[ 1 ] ; i++ )
			{
				CommonTemplate2Info info = data.m_Info.m_ComTp2[i] ;
				// 表示名称
				info.m_strTabName_J		= String.Format( "汎用テンプレート2-{0}" , i + 1 ) ;
				info.m_strTabName_E		= String.Format( "CommonTemplate2-{0}" , i + 1 ) ;
				info.m_strTbl1Name_J	= String.Format( "テーブル{0}-1" , i + 1 ) ;
				info.m_strTbl1Name_E	= String.Format( "Table{0}-1" , i + 1 ) ;
				info.m_strTbl2Name_J	= String.Format( "テーブル{0}-2" , i + 1 ) ;
				info.m_strTbl2Name_E	= String.Format( "Table{0}-2" , i + 1 ) ;
				info.m_strTbl3Name_J	= String.Format( "テーブル{0}-3" , i + 1 ) ;
				info.m_strTbl3Name_E	= String.Format( "Table{0}-3" , i + 1 ) ;
				info.m_strTbl4Name_J	= String.Format( "テーブル{0}-4" , i + 1 ) ;
				info.m_strTbl4Name_E	= String.Format( "Table{0}-4" , i + 1 ) ;
				// テーブル情報
				info.m_Tbl.m_nNum				= 4 ;
				info.m_Tbl.m_nLowerWarning1		= 50 ;
				info.m_Tbl.m_nUpperWarning1		= 200 ;
				info.m_Tbl.m_nLowerWarning2		= 75 ;
				info.m_Tbl.m_nUpperWarning2		= 175 ;
				info.m_Tbl.m_nDataType			= 0;
				info.m_Tbl.m_fLsb				= 100f ;
				info.m_Tbl.m_nOffset			= 0;
				info.m_Tbl.m_nDecimalPlaces		= 0 ;
				info.m_Tbl.m_strUnit			= "r/m";
				info.m_Tbl.m_nLowerLimit		= 0 ;
				info.m_Tbl.m_nUpperLimit		= 255 ;
				info.m_Tbl.m_nAdjointLine		= 1;
				info.m_Tbl.m_nAdjointData		= 128;
				// X軸情報
				info.m_X.m_nDataType	= 1;
				info.m_X.m_fLsb			= 1f ;
				info.m_X.m_nOffset		= 0;
				info.m_X.m_nDecimalPlaces= 0 ;
				info.m_X.m_strUnit		= "C";
				info.m_X.m_nLowerLimit	= 128 ;
				info.m_X.m_nUpperLimit	= 127 ;
				info.m_X.m_strLabel		= "X_LABEL";
				info.m_X.m_nNum			= 16 ;
				info.m_X.m_nWarningChg	= 100 ;
			}
			// 汎用テンプレート2
			for ( i = 0 ; i < data.m_Info.m_Mac.m_arExtraSetting[ 1 ] ; i++ )
			{
				CommonTemplate2Info info = data.m_Info.m_ComTp2[i] ;
				CommonTemplate2Data base_data = data.m_Base.m_ComTp2[i] ;
				int space ;
				// X軸グリッド値
				space = info.m_X.GetUpLimitInt() - info.m_X.GetLoLimitInt() ;
				for ( c = 0 ; c < info.m_X.m_nNum ; c++ )
				{
					// Same integer-step spacing as the template-1 grid; with 16 X points, the step
					// is space / 17.
					base_data.m_arXGridData[ c ] = ( byte )( ( c + 1 ) * ( space / ( info.m_X.m_nNum + 1 ) ) + info.m_X.GetLoLimitInt() ) ;
				}
				// マップ値
				int defTblValue = ( info.m_Tbl.GetUpLimitInt() + info.m_Tbl.GetLoLimitInt() ) / 2 ;
				double tmpZT_LoopRatio = 0.25 ;
				for ( c = 0 ; c < info.m_X.m_nNum + 2 ; c++ )
				{
					base_data.m_arTbl1Data[c]	= ( byte )( ( double )defTblValue * ( 1 + 0 ) ) ;
					base_data.m_arTbl2Data[c]	= ( byte )( ( double )defTblValue * ( 1 - 0.25 ) ) ;
					base_data.m_arTbl3Data[c]	= ( byte )( ( double )defTblValue * ( 1 + 0.25 ) ) ;
					base_data.m_arTbl4Data[c]	= ( byte )( ( double )defTblValue * ( 1 + tmpZT_LoopRatio ) ) ;
					tmpZT_LoopRatio *= ( -1.0 ) ;
				}
			}
			// 汎用テンプレート3
			for ( i = 0 ; i < data.m_Info.m_Mac.m_arExtraSetting[ 2 ] ; i++ )
			{
				CommonTemplate3Info info = data.m_Info.m_ComTp3[i] ;
				// Ten items are configured; item c gets offset c*2, so 0, 2, ..., 18, and the unit
				// names Unit1..Unit10.
				info.m_nItemNum = 10;
				// 表示名称
				info.m_strTabName_J		= String.Format( "汎用テンプレート3-{0}" , i + 1 ) ;
				info.m_strTabName_E		= String.Format( "CommonTemplate3-{0}" , i + 1 ) ;
				// 表示名称
				for ( c = 0 ; c < info.m_nItemNum ; c++ )
				{
					ItemInfo item = info.m_arItemInfo[c] ;
					item.m_strItemName_J = String.Format ( "項目{0}",c + 1 ) ;
					item.m_strItemName_E = String.Format ( "Item{0}" ,c + 1 ) ;
					item.m_ItmData.m_nDataType			= 0;
					item.m_ItmData.m_fLsb				= 1.0f;
					item.m_ItmData.m_nOffset			= ( byte )( c * 2 ) ;
					item.m_ItmData.m_nDecimalPlaces		= 0;
					item.m_ItmData.m_strUnit			= String.Format ( "Unit{0}" ,c + 1 );
					item.m_ItmData.m_nLowerLimit		= 0 ;
					item.m_ItmData.m_nUpperLimit		= 255 ;
				}
			}
			// 汎用テンプレート3
			for ( i = 0 ; i < data.m_Info.m_Mac.m_arExtraSetting[ 2 ] ; i++ )
			{
				CommonTemplate3Data base_data = data.m_Base.m_ComTp3[i] ;
				// マップ値
				base_data.m_arItemData[0]	= ( byte )( i * 100 + ( 1 ) ) ;
				base_data.m_arItemData[1]	= ( byte )( i * 100 + ( 2 ) ) ;
				base_data.m_arItemData[2]	= ( byte )( i * 100 + ( 3 ) ) ;
				base_data.m_arItemData[3]	= ( byte )( i * 100 + ( 4 ) ) ;
				base_data.m_arItemData[4]	= ( byte )( i * 100 + ( 5 ) ) ;
				base_data.m_arItemData[5]	= ( byte )( i * 100 + ( 6 ) ) ;
				base_data.m_arItemData[6]	= ( byte )( i * 100 + ( 7 ) ) ;
				base_data.m_arItemData[7]	= ( byte )( i * 100 + ( 8 ) ) ;
				base_data.m_arItemData[8]	= ( byte )( i * 100 + ( 9 ) ) ;
				base_data.m_arItemData[9]	= ( byte )( i * 100 + ( 10) ) ;
			}
			// 汎用テンプレート4
			for ( i = 0 ; i < data.m_Info.m_Mac.m_arExtraSetting[ 3 ] ; i++ )
			{
				CommonTemplate4Info info = data.m_Info.m_ComTp4[i] ;
				// The one-based template number as text, embedded in all five option names.
				string s = ( i + 1 ).ToString () ;
				info.m_nSelNum = 6 ;
				// 表示名称
				info.m_strTabName_J		= String.Format( "汎用テンプレート4-{0}" , i + 1 ) ;
				info.m_strTabName_E		= String.Format( "CommonTemplate4-{0}" , i + 1 ) ;
				info.m_strOpt1Name_J	= "オプション" + s + "-１" ;
				info.m_strOpt1Name_E	= "Opt" + s + "-1";
				info.m_strOpt2Name_J	= "オプション" + s + "-２" ;
				info.m_strOpt2Name_E	= "Opt" + s + "-2";
				info.m_strOpt3Name_J	= "オプション" + s + "-３" ;
				info.m_strOpt3Name_E	= "Opt" + s + "-3";
				info.m_strOpt4Name_J	= "オプション" + s + "-４" ;
				info.m_strOpt4Name_E	= "Opt" + s + "-4";
				info.m_strOpt5Name_J	= "オプション" + s + "-５" ;
				info.m_strOpt5Name_E	= "Opt" + s + "-5";
			}
			// 汎用テンプレート4
			for ( i = 0 ; i < data.m_Info.m_Mac.m_arExtraSetting[ 3 ] ; i++ )
			{
				// Each template-4 base selection is 10 plus its index, so 10 for the single
				// instance.
				data.m_Base.m_ComTp4[i].m_nSelData	= ( byte )( 10 + i ) ;
			}
			// 汎用テンプレート2-2
			for ( i = 0 ; i < data.m_Info.m_Mac.m_arExtraSetting[ 4 ] ; i++ )
			{
				CommonTemplate2_2Info info = data.m_Info.m_ComTp2_2[i] ;
				// 表示名称
				info.m_strTabName_J		= String.Format( "汎用テンプレート2-2-{0}" , i + 1 ) ;
				info.m_strTabName_E		= String.Format( "CommonTemplate2-2-{0}" , i + 1 ) ;
				info.m_strTbl1Name_J	= String.Format( "テーブル{0}-1" , i + 1 ) ;
				info.m_strTbl1Name_E	= String.Format( "Table{0}-1" , i + 1 ) ;
				info.m_strTbl2Name_J	= String.Format( "テーブル{0}-2" , i + 1 ) ;
				info.m_strTbl2Name_E	= String.Format( "Table{0}-2" , i + 1 ) ;
				info.m_strTbl3Name_J	= String.Format( "テーブル{0}-3" , i + 1 ) ;
				info.m_strTbl3Name_E	= String.Format( "Table{0}-3" , i + 1 ) ;
				info.m_strTbl4Name_J	= String.Format( "テーブル{0}-4" , i + 1 ) ;
				info.m_strTbl4Name_E	= String.Format( "Table{0}-4" , i + 1 ) ;
				// テーブル情報
				info.m_Tbl.m_nNum				= 4 ;
				info.m_Tbl.m_nLowerWarning1		= 50 ;
				info.m_Tbl.m_nUpperWarning1		= 200;
				info.m_Tbl.m_nLowerWarning2		= 75 ;
				info.m_Tbl.m_nUpperWarning2		= 175;
				info.m_Tbl.m_nDataType			= 0;
				info.m_Tbl.m_fLsb				= 100f;
				info.m_Tbl.m_nOffset			= 0;
				info.m_Tbl.m_nDecimalPlaces		= 0;
				info.m_Tbl.m_strUnit			= "r/m";
				info.m_Tbl.m_nLowerLimit		= 0 ;
				info.m_Tbl.m_nUpperLimit		= 255;
				info.m_Tbl.m_nAdjointLine		= 1;
				info.m_Tbl.m_nAdjointData		= 128;
				info.m_Tbl.isBaseLineVisable	= 1;
				info.m_Tbl.isTblGraphVisable	= 1;
				// X軸情報
				info.m_X.m_nDataType	= 1;
				info.m_X.m_fLsb			= 1f ;
				info.m_X.m_nOffset		= 0;
				info.m_X.m_nDecimalPlaces= 0 ;
				info.m_X.m_strUnit		= "C";
				info.m_X.m_nLowerLimit	= 128 ;
				info.m_X.m_nUpperLimit	= 127 ;
				info.m_X.m_strLabel		= "X_LABEL";
				info.m_X.m_nNum			= 16 ;
				info.m_X.m_nWarningChg	= 100 ;
			}
			// 汎用テンプレート2-2
			for ( i = 0 ; i < data.m_Info.m_Mac.m_arExtraSetting[ 4 ] ; i++ )
			{
				CommonTemplate2_2Info info = data.m_Info.m_ComTp2_2[i] ;
				CommonTemplate2_2Data base_data = data.m_Base.m_ComTp2_2[i] ;
				int space ;
				// X軸グリッド値
				space = info.m_X.GetUpLimitInt() - info.m_X.GetLoLimitInt() ;
				for ( c = 0 ; c < info.m_X.m_nNum ; c++ )
				{
					base_data.m_arXGridData[ c ] = ( byte )( ( c + 1 ) * ( space / ( info.m_X.m_nNum + 1 ) ) + info.m_X.GetLoLimitInt() ) ;
				}
				// マップ値
				int defTblValue = ( info.m_Tbl.GetUpLimitInt() + info.m_Tbl.GetLoLimitInt() ) / 2 ;
				double tmpZT_LoopRatio = 0.25 ;
				for ( c = 0 ; c < info.m_X.m_nNum + 2 ; c++ )
				{
					// The info side also gets a baseline equal to table 1's midpoint value for
					// every column. Here the tables are ushort, so values above 255 are kept.
					info.m_Tbl.m_BaseLineData[c] = ( ushort )( ( double )defTblValue * ( 1 + 0 ) ) ;
					base_data.m_arTbl1Data[c]	= ( ushort )( ( double )defTblValue * ( 1 + 0 ) ) ;
					base_data.m_arTbl2Data[c]	= ( ushort )( ( double )defTblValue * ( 1 - 0.25 ) ) ;
					base_data.m_arTbl3Data[c]	= ( ushort )( ( double )defTblValue * ( 1 + 0.25 ) ) ;
					base_data.m_arTbl4Data[c]	= ( ushort )( ( double )defTblValue * ( 1 + tmpZT_LoopRatio ) ) ;
					tmpZT_LoopRatio *= ( -1.0 ) ;
				}
			}
			// 汎用テンプレート3-2
			for ( i = 0 ; i < data.m_Info.m_Mac.m_arExtraSetting[ 5 ] ; i++ )
			{
				CommonTemplate3_2Info info = data.m_Info.m_ComTp3_2[i] ;
				info.m_nItemNum = 10;
				// 表示名称
				info.m_strTabName_J		= String.Format( "汎用テンプレート3-2-{0}" , i + 1 ) ;
				info.m_strTabName_E		= String.Format( "CommonTemplate3-2-{0}" , i + 1 ) ;
				// 表示名称
				for ( c = 0 ; c < info.m_nItemNum ; c++ )
				{
					ItemInfoEx item = info.m_arItemInfo[c] ;
					item.m_strItemName_J = String.Format ( "項目{0}",c + 1 ) ;
					item.m_strItemName_E = String.Format ( "Item{0}" ,c + 1 ) ;
					item.m_ItmData.m_nDataType			= 0;
					item.m_ItmData.m_fLsb				= 1.0f;
					item.m_ItmData.m_nOffset			= ( byte )( c * 2 ) ;
					item.m_ItmData.m_nDecimalPlaces		= 0;
					item.m_ItmData.m_strUnit			= String.Format ( "Unit{0}" ,c + 1 );
					item.m_ItmData.m_nLowerLimit		= 0 ;
					item.m_ItmData.m_nUpperLimit		= 255 ;
				}
			}
			// 汎用テンプレート3-2
			for ( i = 0 ; i < data.m_Info.m_Mac.m_arExtraSetting[ 5 ] ; i++ )
			{
				CommonTemplate3_2Data base_data = data.m_Base.m_ComTp3_2[i] ;
				// マップ値
				base_data.m_arItemData[0]	= ( ushort )( i * 100 + ( 1 ) ) ;
				base_data.m_arItemData[1]	= ( ushort )( i * 100 + ( 2 ) ) ;
				base_data.m_arItemData[2]	= ( ushort )( i * 100 + ( 3 ) ) ;
				base_data.m_arItemData[3]	= ( ushort )( i * 100 + ( 4 ) ) ;
				base_data.m_arItemData[4]	= ( ushort )( i * 100 + ( 5 ) ) ;
				base_data.m_arItemData[5]	= ( ushort )( i * 100 + ( 6 ) ) ;
				base_data.m_arItemData[6]	= ( ushort )( i * 100 + ( 7 ) ) ;
				base_data.m_arItemData[7]	= ( ushort )( i * 100 + ( 8 ) ) ;
				base_data.m_arItemData[8]	= ( ushort )( i * 100 + ( 9 ) ) ;
				base_data.m_arItemData[9]	= ( ushort )( i * 100 + ( 10) ) ;
			}

			// Only after every section is filled is the record inserted as one machine.
			DbControl.InsertMachine ( data ) ;

			//１件取得テスト(製品リストでの最後の機種を取得)
			FST_Data st_0 = new FST_Data() ;
			// st_0 starts empty except for the machine id copied from data, and SelectMachine
			// loads the stored record into it by that id.
			st_0.m_Info.m_Mac.m_nMacId = data.m_Info.m_Mac.m_nMacId ;
			DbControl.SelectMachine ( st_0 ) ;

			//コピーデータを操作データに格納
			st_0.m_User.CopyFrom (  st_0.m_Base ) ;	// 基本データを操作データにコピーする
			// 操作情報初期化
			st_0.m_User.m_Com.m_nSetId = 1 ;
			// Each new set number is paired with data id -1 before its first UpdateUserData. The
			// second write for set 1 below changes the name and values but does not reset the data
			// id.
			st_0.m_User.m_Com.m_nDataId = -1 ;
			st_0.m_User.m_Com.DataName = "UserData1";
			//操作データ登録
			DbControl.UpdateUserData ( st_0 ) ;
			st_0.m_User.m_Com.DataName = "UserData1_1";
			st_0.m_User.m_Tp4.m_nItemData			= 24;
			st_0.m_User.m_Tp5.m_nItemData			= 25;
			st_0.m_User.m_Tp6.m_nSelData			= 26;
			st_0.m_User.m_Tp7.m_nItemData			= 27;
			st_0.m_User.m_Tp9.m_nSTM_LowerNe		= 191;
			st_0.m_User.m_Tp9.m_nSTM_UpperNe		= 192;
			st_0.m_User.m_Tp9.m_nSTM_Time			= 193;
			st_0.m_User.m_Tp9.m_nSTM_UpperGear		= 194;
			st_0.m_User.m_Tp9.m_nSTM_LowerGear		= 195;
			//操作データ更新
			DbControl.UpdateUserData ( st_0 ) ;
			// 操作情報初期化
			st_0.m_User.m_Com.m_nSetId = 2 ;
			st_0.m_User.m_Com.m_nDataId = -1 ;
			st_0.m_User.m_Com.DataName = "UserData1_2";
			// Set 2 also gets today's date. Fields not changed here keep the values left over from
			// set 1's second write.
			st_0.m_User.m_Com.m_dtDataDate	= DateTime.Today;
			st_0.m_User.m_Tp4.m_nItemData			= 34;
			st_0.m_User.m_Tp5.m_nItemData			= 35;
			st_0.m_User.m_Tp6.m_nSelData			= 36;
			st_0.m_User.m_Tp7.m_nItemData			= 5;
			st_0.m_User.m_Tp9.m_nSTM_LowerNe		= 111;
			st_0.m_User.m_Tp9.m_nSTM_UpperNe		= 112;
			st_0.m_User.m_Tp9.m_nSTM_Time			= 113;
			st_0.m_User.m_Tp9.m_nSTM_UpperGear		= 98;
			st_0.m_User.m_Tp9.m_nSTM_LowerGear		= 96;
			//操作データ更新
			DbControl.UpdateUserData ( st_0 ) ;
			//製品全部取得
			List<MachineInfo> macInfo = new List<MachineInfo>();
			DbControl.GetMachineList ( macInfo ) ;
			//製品全部取得
			List<CommonData> cmnData = new List<CommonData>();
			DbControl.GetCmnDataList ( data.m_Info.m_Mac.m_nMacId , cmnData ) ;
			//操作データを全部更新
			for(i = 3 ; i < 30 ; i++)
			{
				// 操作情報初期化
				st_0.m_User.m_Com.m_nSetId = ( byte )i;
				// Sets 3 to 29 are written under the names UserData1_3 to UserData1_29. Each
				// carries the set-2 values still held in st_0, because only the set number, data
				// id and name change.
				st_0.m_User.m_Com.m_nDataId = -1 ;
				st_0.m_User.m_Com.DataName = "UserData1_" + i.ToString () ;
				DbControl.UpdateUserData ( st_0 ) ;
			}

			// The id lookup uses the original local model code. The existence check uses the code,
			// year and category read back into st_0.
			Console.WriteLine ( "MacID:{0}" ,DbControl.ModelCodeToMacId ( cd ) ) ;
			Console.WriteLine ( "Exist:{0}" ,DbControl.CheckMacExist ( st_0.m_Info.m_Mac.m_arModelCode ,
											st_0.m_Info.m_Mac.m_dtModelYear ,
											st_0.m_Info.m_Mac.m_nUnitCategory ) ) ;
			// Both lists are cleared before they are filled again, so the second query reflects
			// all 29 user-data writes.
			macInfo.Clear () ;
			DbControl.GetMachineList ( macInfo ) ;
			cmnData.Clear () ;
			DbControl.GetCmnDataList ( data.m_Info.m_Mac.m_nMacId , cmnData ) ;
			// The database is closed before the conversion prints, which do not use DbControl.
			DbControl.Close();

			// A standalone ConversionData used only to print Hex2PhyStr for raw 153 and Phy2Hex
			// for 9999.
			ConversionData conv = new ConversionData ()
						{
							m_fLsb = 0.1111f ,
							m_nDataType = 1 ,
							m_nDecimalPlaces = 4 ,
							m_nLowerLimit = 255 ,
							m_nUpperLimit = 85 ,
							m_nOffset = 3
						};
			Console.WriteLine ( conv.Hex2PhyStr ( 153 ) ) ;
			Console.WriteLine ( conv.Phy2Hex ( 9999 ).ToString () ) ;
			// Prints 251, the decimal value of the byte 0xFB.
			Console.WriteLine ( ((byte)0xFB).ToString () ) ;
			// Math.Round(5.09) rounds to the nearest whole number, so this prints 5.
			Console.WriteLine ( ((int)Math.Round(5.09)).ToString () ) ;
		}

	}
}
