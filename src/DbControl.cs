/*
 * Wraps one static SQL Server Compact connection, command and data adapter, and uses them to read
 * and write machine definitions, per-machine setting data, tool settings and string resources.
 * Callers open the main file with Open or the .tmp file with DBTmpOpen, run queries, then call
 * Close. Each query method overwrites the shared command's text (and usually its parameters), and
 * reads fill a new DataSet through the adapter, so calls must not overlap. Composite operations
 * such as InsertMachine, DeleteMachine and UpdateUserData chain many table-level helpers with
 * short-circuit ||, stopping and logging at the first failure. DBInit replaces the main database
 * file with a copy of the .tmp file.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;

namespace TorsaRo
{
	///// <summary>
	///// データベース接続クラス
	///// </summary>
	public partial class DbControl
	{
		#pragma warning disable 1591
		// データベースファイルのパス
		private const string DB_FILE = @"\Data\FstDb.sdf";
        // データベースファイルの一時ファイルのパス
        private const string DB_FILE_TMP = @"\Data\FstDb.tmp";

		// 接続文字列
		private const string strConnectString = "Data Source=|DataDirectory|%s;";
        // データベースファイルの基準バージョン
        private const string BASE_VER = "VER130";

        // ユーザー設定の最大数
        public const byte MAX_USER_SET_ID = 30;

		// データベース接続
		private static SqlCeConnection conn ;
		// データベースコマド
		private static SqlCeCommand command ;
		// データベースアドオン
		private static SqlCeDataAdapter adapter ;
		// オープンフラグ
		private static bool bOpened = false ;

		// タブ順情報テーブル名
		private const string DB_TABORDER = "TabOrderInfo";
		// 表示可否情報テーブル名
		private const string DB_TABINSERT = "TabInsertInfo";
		#pragma warning restore 1591

		/// <summary>
		/// オープン状態プロパティ
		/// </summary>
		public static bool Opened
		{
			get
			{
				// Reflects only the last Open or Close call: true after a successful open or when
				// the connection reports it is already open, false after a failed open or a
				// successful close.
				return bOpened ;
			}
		}
		///// <summary>
		///// データベースチェック
		///// </summary>
		///// <returns>データベースファイルが存在しているかどうか</returns>	
		public static bool DBCheck()
		{
			// Stays false unless the main database opened; the history write below depends on it.
			bool bRet = false;

			// Opens the main database file; on a SqlCeException, Open logs the error and leaves
			// bOpened false.
			Open();
			if ( bOpened ) 
			{
				// 言語設定を取得する
				int nLang = GetLanguageSetting();
				// A stored value of -1 switches to the operating system language; any other value
				// is passed straight to Language.Init.
				if ( nLang == -1 )
				{
					// エントリーが見つからない場合
					nLang = Language.GetOsLanguage();
				}

				// 言語に合わせて文字列テーブルを更新する（メッセージが正しく表示されるため）
				Language.Init( nLang );

				bRet = true;
			}
			// The main file is closed before the .tmp file is opened, because both use the single
			// shared connection field.
			Close();

			// うまくいった場合は、履歴も残しておく
			if ( bRet )
			{
				// History goes into the .tmp database file, not the main one, and only after the
				// main file proved readable.
				DBTmpOpen();
				if ( bOpened )
				{
					SetHistory();
				}
				Close();
			}
			return bRet;
		}

		///// <summary>
		///// 履歴チェック
		///// </summary>
		///// <param name="bIsFirstRun"> 初めて起動したかどうかへの参照 </param>
		///// <returns> 一時ファイルを開けた場合は true </returns>	
		public static bool DBTmpCheck( ref bool bIsFirstRun )
		{
			bool bRet = false;

			// 一時ファイルを開く
			DBTmpOpen();

			// 一時ファイルが開けた場合
			if ( bOpened )
			{
				// 言語に合わせて文字列テーブルを更新する（メッセージが正しく表示されるため）
				Language.Init( Language.GetOsLanguage() );

				bRet = true;

				// 履歴の数が 0 なら初めて起動した
				if ( GetHistory() == 0 )
				{
					// bIsFirstRun is only ever set to true here; when history exists or the file
					// cannot be opened, the caller's value is left unchanged.
					bIsFirstRun = true;
				}
			}

			// Closed on both paths so the shared connection is free for the next Open.
			Close();
			return bRet;
		}

		///// <summary>
		///// データベースファイル作成クラス
		///// </summary>
		///// <param name="strAppPath"> データベースファイルを作るディレクトリのパス </param>
		///// <returns>データベースファイル作成が成功したかどうか</returns>
		public static bool DBInit(string strAppPath )
		{
			// Paths are built by plain concatenation; DB_FILE starts with a backslash, so an
			// application directory D gives D\Data\FstDb.sdf.
			string strDbFile	= strAppPath + DB_FILE;
			string strDbTmpFile	= strAppPath + DB_FILE_TMP;

			// 基のファイルを削除しコピー
			try
			{
				// File.Delete does not fail when the file is absent, so a first run goes straight
				// to the copy; File.Copy without overwrite would throw if the main file still
				// existed, which is why deletion comes first.
				File.Delete( strDbFile );
				File.Copy( strDbTmpFile, strDbFile );
				return true;
			}
			catch
			{
				// Any exception, such as a locked main file or a missing .tmp file, is logged and
				// reported as false; the main file may already be deleted at that point.
				CommonFunc.ErrorLogging( "Cannot Create DB File:" + strDbFile );
				return false;
			}
		}

		///// <summary>
		///// 指定データベースファイルをオープン
		///// </summary>
		///// <param name="strDbFile"> 指定データベースファイル </param>
		public static void Open( string strDbFile )
		{
			try
			{
				// The %s placeholder is replaced with the relative path, giving for example Data
				// Source=|DataDirectory|\Data\FstDb.sdf; so the file is resolved under the
				// application's data directory.
				conn = new SqlCeConnection( strConnectString.Replace("%s", strDbFile) );
				conn.Open();

				// A fresh command and adapter are bound to the new connection on every successful
				// open; every query method reuses these two objects.
				command = new SqlCeCommand();
				command.Connection = conn;
				command.CommandType = CommandType.Text;

				// The adapter uses the shared command as its select command, so whatever
				// CommandText holds at Fill time decides what each read returns.
				adapter = new SqlCeDataAdapter( command );

				bOpened = true;
			}
			catch ( InvalidOperationException )
			{
				// 既に開いている場合
				bOpened = true;
			}
			catch ( SqlCeException )
			{
				// Only SqlCeException is treated as an open failure; exception types other than
				// this and InvalidOperationException propagate to the caller.
				CommonFunc.ErrorLogging("Cannot Open DB File:" + strDbFile );
				bOpened = false;
			}
		}

		/// <summary>
		/// データベースファイルをオープン
		/// </summary>
		public static void Open()
		{
			Open( DB_FILE );
		}
		
		/// <summary>
		/// 一時ファイルのデータベースファイルをオープン
		/// </summary>
		public static void DBTmpOpen()
		{
			Open( DB_FILE_TMP );
		}
		
		/// <summary>
		/// データベースクローズ
		/// </summary>
		public static void Close()
		{
			try 
			{
				// If conn is null because Open never ran, or Close throws, the exception is
				// swallowed and bOpened keeps its previous value.
				conn.Close();
				bOpened = false;
			}
			catch (Exception) 
			{
			}
		}

		/// <summary>
		/// 【ツール設定画面】の「機種リスト」取得
		/// </summary>
		/// <param name="macList">機種リストへの参照</param>
		/// <returns>失敗した場合はfalse</returns>
		public static bool GetMachineList( List<MachineInfo> macList )
		{
			// 一覧取得
			string Query = "SELECT " +
				"Mac_ID, Model_Code, Model_Year, Mac_Category, Mac_Name," +
				" Setting_Type, Tool_Option, Unit_Name, Extra_Setting, Unit_Id" +
				" FROM MachineInfo ORDER BY Mac_ID";

			command.CommandText = Query;
			DataSet ds = new DataSet();
			// Fill puts the result set into ds.Tables[0]; every later access reads that first
			// table.
			adapter.Fill( ds );
			// データが存在しない場合
			if( ds.Tables[0].Rows.Count == 0 )
			{
				// An empty MachineInfo table counts as failure and macList is left untouched;
				// otherwise rows are appended without clearing macList first.
				return false;
			}
			// MachineInfoクラスに格納
			foreach ( DataRow row in ds.Tables[0].Rows )
			{
				MachineInfo info = new MachineInfo();
				info.m_nMacId        = ( int )row[  "Mac_ID" ];
				// Byte-array columns are cloned so each MachineInfo owns its own arrays instead of
				// sharing the buffers held by the DataRow.
				info.m_arModelCode   = ( byte[] )( ( byte[] )row[  "Model_Code" ] ).Clone();
				info.m_dtModelYear   = ( DateTime )row["Model_Year"];
				// Each cast assumes the column's stored type exactly, for example Mac_Category and
				// Tool_Option as byte; a DBNull or differently typed value makes the cast throw
				// InvalidCastException.
				info.m_nUnitCategory = ( byte )row[ "Mac_Category" ];
				info.m_strMacName    = ( string )row[ "Mac_Name" ];
				info.m_strUnitName   = ( string )row[ "Unit_Name" ];
				info.m_arSettingType = ( byte[] )( ( byte[] )row[ "Setting_Type" ] ).Clone();
				info.m_arExtraSetting = ( byte[] )( ( byte[] )row[ "Extra_Setting" ] ).Clone();
				info.m_nToolOption   = ( byte )row[ "Tool_Option" ];
				info.m_arUnitId      = ( byte[] )( ( byte[] )row[ "Unit_Id" ] ).Clone();

				macList.Add( info );
			}

			return true;
		}

		/// <summary>
		/// 機種情報取得クラス
		/// pFST01.mdb → MachineInfo取得
		/// </summary>
		/// <param name="nMacId">機種ID(pFST01.mdbレコード[ No ]）</param>
		/// <param name="macInfo">【システム設定画面, ツール設定画面】で機種情報を取得し格納するインスタンス</param>
		/// <returns>失敗した場合はfalse</returns>
		public static bool GetMachineInfo( int nMacId, MachineInfo macInfo )
		{
			// 一覧取得
			string strQuery = "SELECT " +
				"Mac_ID, Model_Code, Model_Year, Mac_Category, Mac_Name, Setting_Type, " +
				"Tool_Option, Unit_Name, Extra_Setting, Unit_Id " +
				"FROM MachineInfo WHERE Mac_ID = @Mac_ID ";

			command.CommandText = strQuery;
			// Parameters are cleared first because the shared command may still carry parameters
			// from the previous query.
			command.Parameters.Clear();
			command.Parameters.AddWithValue( "@Mac_ID", nMacId );

			DataSet ds = new DataSet();
			adapter.Fill( ds );

			// データが存在する場合
			if( ds.Tables[0].Rows.Count > 0 )
			{
				// Only the first row is copied into macInfo; any further rows are ignored.
				DataRow row = ds.Tables[ 0 ].Rows[ 0 ];

				// MachineInfoクラスに格納
				macInfo.m_nMacId         = ( int )row[ "Mac_ID"];
				macInfo.m_arModelCode    = ( byte[] )( ( byte[] )row[ "Model_Code"] ).Clone();
				macInfo.m_dtModelYear    = ( DateTime )row[ "Model_Year" ];
				macInfo.m_nUnitCategory  = ( byte )row[ "Mac_Category" ];
				macInfo.m_strMacName     = (string)row[ "Mac_Name" ];
				macInfo.m_strUnitName    = (string)row[ "Unit_Name" ];
				macInfo.m_arSettingType  = ( byte[] )( ( byte[] )row[ "Setting_Type" ] ).Clone();
				macInfo.m_arExtraSetting = ( byte[] )( ( byte[] )row[ "Extra_Setting" ] ).Clone();
				macInfo.m_nToolOption    = (byte)row[ "Tool_Option" ];
				macInfo.m_arUnitId       = ( byte[] )( ( byte[] )row[ "Unit_Id" ] ).Clone();

				return true;
			}
			else
			{
				// On a miss the log records the requested ID and macInfo keeps whatever values it
				// already had.
				CommonFunc.ErrorLogging( "Cannot Get MachineInfo With Id = " + nMacId.ToString() );
				return false;
			}
		}

		/// <summary>
		/// 機種情報取得クラス
		/// pFST01.mdb → MachineInfo, CommonData取得
		/// </summary>
		/// <param name="nMacId">機種ID(pFST01.mdbレコード[ No ]）</param>
		/// <param name="macInfo">【システム設定画面, ツール設定画面】で機種情報を取得し格納するインスタンス</param>
		/// <param name="dataList">【システム設定画面】で機種情報を取得し格納するインスタンスListへの参照</param>
		/// <returns>失敗した場合はfalse</returns>
		public static bool GetMachineInfo( int nMacId, MachineInfo macInfo, List<CommonData> dataList )
		{
			// 機種情報取得
			if( !GetMachineInfo( nMacId, macInfo ) )
			{
				// Machine data is read first; if that fails, the setting list is not queried and
				// dataList stays unchanged.
				return false;
			}
			// 設定データ取得
			if( !GetCmnDataList( nMacId, dataList ) )
			{
				// Both lookups must succeed; a machine with no SettingData rows makes this
				// overload return false even though macInfo is already filled.
				return false;
			}

			return true;
		}

		/// <summary>
		/// 型式コードから機種ID取得
		/// </summary>
		/// <param name="arModelCode">型式コード</param>
		/// <returns>成功した場合は機種IDを返す（失敗した場合は-1が返る）</returns>
		public static int ModelCodeToMacId( byte[] arModelCode )
		{
			// 型式コード→機種ID
			string strQuery = "SELECT Mac_ID FROM MachineInfo WHERE Model_Code = @Code;";

			command.CommandText = strQuery;
			command.Parameters.Clear();
			// Model_Code is bound as a VarBinary of size 4, so the array is compared as a 4-byte
			// binary value.
			command.Parameters.Add( "@Code", SqlDbType.VarBinary, 4 );
			command.Parameters[ "@Code" ].Value = arModelCode;

			DataSet ds = new DataSet();
			adapter.Fill( ds );
			// データが存在する場合
			if( ds.Tables[0].Rows.Count > 0 )
			{
				// Returns the first matching Mac_ID; -1 is the not-found value, the same value
				// SelectMachine treats as no machine selected.
				return ( int )ds.Tables[ 0 ].Rows[ 0 ][ "Mac_ID" ];
			}

			return -1;
		}

		// チェック用
		public static bool CheckMacExist( byte[] arModelCode, DateTime dtModelYear, byte nMacCategory )
		{
			// A machine counts as existing only when model code, model year and category all
			// match.
			string strQuery = "SELECT Mac_ID FROM MachineInfo WHERE Model_Code = @Code " +
						  "AND Model_Year = @Date AND Mac_Category = @MacCategory; ";
			command.CommandText = strQuery;
			command.Parameters.Clear();
			command.Parameters.Add( "@Code", SqlDbType.VarBinary, 4 );
			command.Parameters[ "@Code" ].Value = arModelCode;
			command.Parameters.Add( "@Date", SqlDbType.DateTime );
			command.Parameters[ "@Date" ].Value = dtModelYear;
			// AddWithValue infers the parameter type from the byte argument.
			command.Parameters.AddWithValue( "@MacCategory" , nMacCategory );
			
			DataSet ds = new DataSet();
			adapter.Fill( ds );
			// データが存在する場合
			if( ds.Tables[0].Rows.Count > 0 )
			{
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// 機種情報を新規作成クラス
		/// </summary>
		/// <param name="newMac">新機種情報インスタンス</param>
		/// <returns>DBへの挿入に失敗した場合はfalse</returns>
		public static bool InsertMachine( FST_Data newMac )
		{
            // Remembers whether the caller already held the connection open; this decides below
            // whether the stored previous data ID is updated.
            bool bWasOpened = bOpened;
            if ( !bWasOpened )
			    Open();

			// Machine-definition tables are written in this order; || stops at the first helper
			// returning false, so later tables are not written and this method performs no
			// rollback of earlier ones.
			if( !InsertInformation( newMac.m_Info ) ||
				!InsertMapTpInformation( newMac.m_Info ) ||
				!InsertTblTpInformation( newMac.m_Info ) ||
				!InsertTblTpInformation2_2( newMac.m_Info ) ||
				!InsertItmTpInformation( newMac.m_Info ) ||
				!InsertItmTpInformation3_2( newMac.m_Info ) ||
				!InsertSubItmTpInformation( newMac.m_Info ) ||
				!InsertSubItmTpInformation3_2( newMac.m_Info ) ||
				!InsertSelTpInformation( newMac.m_Info ) ||
				!InsertTabOrderInfo( newMac ) ||
				!InsertTabInsertInfo( newMac ) ||
				!InsertTabLocationInfo( newMac ) ||
				!InsertTabExportInfo( newMac ) )
			{
				CommonFunc.ErrorLogging( "Cannot Insert MachineInfo" );
				return false;
			}
			
			// 初期データ設定
			newMac.m_Base.m_Com.m_nSetId = ( byte ) 0;  // ベースデータ固定
			// The base record is tied to the machine ID held in m_Info after the inserts above,
			// with Set_ID 0 marking base data.
			newMac.m_Base.m_Com.m_nMacId = newMac.m_Info.m_Mac.m_nMacId;
			
			// 基本設定データ作成
			if(
				!InsertSettingData( newMac.m_Base, newMac.m_Info ) ||
				!InsertMapTemplateData( newMac.m_Base, newMac.m_Info ) ||
				!InsertTblTemplateData( newMac.m_Base, newMac.m_Info ) ||
				!InsertTblTemplateData2_2( newMac.m_Base, newMac.m_Info ) ||
				!InsertItemTemplateData( newMac.m_Base, newMac.m_Info ) ||
				!InsertItemTemplateData3_2( newMac.m_Base, newMac.m_Info ) ||
				!InsertSelTemplateData( newMac.m_Base, newMac.m_Info )
			)
			{
				CommonFunc.ErrorLogging( "Cannot Insert SettingData" );
				return false;
			}

			// 呼び出し時に未オープンだった場合、要求IDを更新する
			if ( !bWasOpened )
			{
				// Stores the base data's m_nDataId in ToolInfo only when this call opened the
				// connection itself; a caller that already had it open keeps its stored ID.
				SetPrevDataId( newMac.m_Base.m_Com.m_nDataId );
			}
			
			return true;
		}
		
		/// <summary>
		/// 指定機種を削除クラス
		/// </summary>
		/// <param name="nMacId">抹消機種のID</param>
		/// <returns>DBからの削除に失敗した場合はfalse</returns>
		public static bool DeleteMachine( int nMacId )
		{
			// 設定データを先に削除しないと、たとえ機種情報が消えても、「機種固定例外テーブル【機種単位】」のFK制約にぶつかり削除できなくなる
			int[] nDataIds = GetAllSettingDataID( nMacId );

			// 機種情報関連削除
			if(	!DeleteAllSettingData( nMacId ) ||
				!DeleteInformation( nMacId ) ||
				!DeleteMapTpInformation( nMacId ) ||
				!DeleteTblTpInformation( nMacId ) ||
				!DeleteTblTpInformation2_2( nMacId ) ||
				!DeleteSubItmTpInformation( nMacId ) ||
				!DeleteSubItmTpInformation3_2( nMacId ) ||
				!DeleteItmTpInformation( nMacId ) ||
				!DeleteItmTpInformation3_2( nMacId ) ||
				!DeleteSelTpInformation( nMacId ) ||
				!DeleteTabOrderInfo( nMacId ) ||
				!DeleteTabLocationInfo( nMacId ) ||
				!DeleteTabExportInfo( nMacId ) ||
				!DeleteToolCommonInfo( nMacId )
			)
			{
				// A failure here stops the deletion, so the remaining tables and all template data
				// for this machine stay in place.
				CommonFunc.ErrorLogging( "Cannot Delete MachineInfo With Id = " + nMacId.ToString() );
				return false;
			}
			
			// 設定データ削除
			if ( nDataIds != null )
			{
				// When GetAllSettingDataID returned null nothing is looped; otherwise each
				// collected data ID has its template rows removed, and the first failing ID ends
				// both the loop and the method.
				for( int i = 0; i < nDataIds.Length; i++ )
				{
					int nDataId = nDataIds[ i ];
					if(
						!DeleteMapTemplateData( nDataId ) ||
						!DeleteTblTemplateData( nDataId ) ||
						!DeleteTblTemplateData2_2( nDataId ) ||
						!DeleteItemTemplateData( nDataId ) ||
						!DeleteItemTemplateData3_2( nDataId ) ||
						!DeleteSelTemplateData( nDataId )
					)
					{
						CommonFunc.ErrorLogging( "Cannot Delete SettingData With Id = " + nDataId.ToString() );
						return false;
					}
				}
			}
			
			return true;
		}

		/// <summary>
		/// 指定機種を取得クラス
		/// </summary>
		/// <param name="selMac">TFST_Data</param>
		/// <returns>DBからの取得に失敗した場合はfalse</returns>
		public static bool SelectMachine( FST_Data selMac )
		{
			// 格納されている機種IDが-1なら選択失敗
			if ( selMac.m_Info.m_Mac.m_nMacId == -1 )
			{
				// -1 in m_nMacId means no machine is selected; nothing is read and nothing is
				// logged.
				return false;
			}

			// 機種情報取得
			if(	!SelectInformation( selMac.m_Info ) ||
				!SelectMapTpInformation( selMac.m_Info ) ||
				!SelectTblTpInformation( selMac.m_Info ) ||
				!SelectTblTpInformation2_2( selMac.m_Info ) ||
				!SelectItmTpInformation( selMac.m_Info ) ||
				!SelectItmTpInformation3_2( selMac.m_Info ) ||
				!SelectSelTpInformation( selMac.m_Info )
			)
			{
				CommonFunc.ErrorLogging( "Cannot Selete MachineInfo With Id = " + selMac.m_Info.m_Mac.m_nMacId.ToString() );
				return false;
			}
			// 基本設定データ取得
			selMac.m_Base.m_Com.m_nSetId = ( byte ) 0;  // ベースデータ固定
			// The base data is looked up by machine ID with Set_ID fixed at 0.
			selMac.m_Base.m_Com.m_nMacId = selMac.m_Info.m_Mac.m_nMacId;
			
			if( !SelectSettingData( selMac.m_Base, selMac.m_Info ) ||
				!SelectMapTemplateData( selMac.m_Base, selMac.m_Info ) || 
				!SelectTblTemplateData( selMac.m_Base, selMac.m_Info ) ||
				!SelectTblTemplatData2_2( selMac.m_Base, selMac.m_Info ) ||
				!SelectItemTemplateData( selMac.m_Base, selMac.m_Info ) ||
				!SelectItemTemplateData3_2( selMac.m_Base, selMac.m_Info ) ||
				!SelectSelTemplateData( selMac.m_Base, selMac.m_Info ) )
			{
				CommonFunc.ErrorLogging( "Cannot Selete Base SettingData With MacId = " + selMac.m_Info.m_Mac.m_nMacId.ToString() );
				return false;
			}
			// タブ順情報取得
			SelectTabOrderInfo( selMac );
			// タブ配置情報取得
			SelectTabLocationInfo( selMac );
			// 表示可否情報取得
			SelectTabInsertInfo( selMac );
			// 出力可否情報取得
			SelectTabExportInfo( selMac );
			// The four tab-info reads above have their return values ignored, so a machine without
			// tab rows still loads successfully.
			return true;
		}
		
		/// <summary>
		/// 指定機種の設定データリスト取得クラス
		/// </summary>
		/// <param name="nMacId">検索機種ID</param>
		/// <param name="dataList">設定データリストへの参照</param>
		/// <returns>失敗した場合はfalse</returns>
		public static bool GetCmnDataList( int nMacId, List<CommonData> dataList )
		{
			// データのリストを要求
			string strQuery = "SELECT " +
				"Data_ID, Mac_ID, Set_ID, Data_Name, Data_Date, Comment " +
				"FROM SettingData WHERE Mac_ID = @Mac_ID ORDER BY Set_ID";

			command.CommandText = strQuery;
			command.Parameters.Clear();
			command.Parameters.AddWithValue( "@Mac_ID", nMacId );

			DataSet ds = new DataSet();
			adapter.Fill( ds );

			// Zero rows is logged and returned as false, leaving dataList unchanged.
			if( ds.Tables[0].Rows.Count == 0 )
			{
				CommonFunc.ErrorLogging( "Cannot Selete SettingData List With MacId = " + nMacId.ToString() );
				return false;
			}
			
			// CommonDataに保存
			foreach ( DataRow row in ds.Tables[0].Rows )
			{
				// Rows arrive ordered by Set_ID and are appended in that order, so base data with
				// Set_ID 0 comes first; dataList is not cleared beforehand.
				CommonData settingData = new CommonData();
				
				settingData.m_nDataId         = ( int )    row[ "Data_ID" ];
				settingData.m_nMacId          = ( int )    row[ "Mac_ID" ];
				settingData.m_nSetId          = ( byte )   row[ "Set_ID" ];
				settingData.DataName          = ( string ) row[ "Data_Name" ];
				settingData.m_dtDataDate      = ( DateTime ) row[ "Data_Date" ];
				settingData.Comment               = ( string ) row[ "Comment" ];

				dataList.Add( settingData );
			}

			return true;
		}
		
		/// <summary>
		/// ユーザ設定情報更新クラス（新規作成を含む）
		/// </summary>
		/// <param name="nowMac">現在の機種情報</param>
		/// <returns>更新に失敗した場合はfalse</returns>
		public static bool UpdateUserData( FST_Data nowMac )
		{
			// 未オープンの場合、ここでオープン
			bool bWasOpened = bOpened;
			if ( !bWasOpened ) Open();

			// Set_ID 0 is the base data, which this method never writes; it returns false for it.
			if ( nowMac.m_User.m_Com.m_nSetId == ( byte ) 0 )
			{
				return false;
			}
			
			// The user record is tied to the current machine before either the insert or the
			// update path runs.
			nowMac.m_User.m_Com.m_nMacId = nowMac.m_Info.m_Mac.m_nMacId;
			
			// 初期データかどうか
			if ( nowMac.m_User.m_Com.m_nDataId == -1 )
			{
				// A data ID of -1 marks a setting not yet saved, which is inserted as a new row
				// set; a machine ID of -1 or Set_ID 255 skips the insert and falls through to the
				// final false.
				if ( nowMac.m_User.m_Com.m_nMacId != -1 && nowMac.m_User.m_Com.m_nSetId != 255 ) // *Set_ID：255は作成済みの設定数が31固定のため
				{
					// 新規ユーザー設定データの作成
					if(
						!InsertSettingData( nowMac.m_User, nowMac.m_Info ) ||
						!InsertMapTemplateData( nowMac.m_User, nowMac.m_Info ) ||
						!InsertTblTemplateData( nowMac.m_User, nowMac.m_Info ) ||
						!InsertTblTemplateData2_2( nowMac.m_User, nowMac.m_Info ) ||
						!InsertItemTemplateData( nowMac.m_User, nowMac.m_Info ) ||
						!InsertItemTemplateData3_2( nowMac.m_User, nowMac.m_Info ) ||
						!InsertSelTemplateData( nowMac.m_User, nowMac.m_Info )
					)
					{
						CommonFunc.ErrorLogging( "Cannot Insert SettingData" );
						return false;
					}
					// 呼び出し時に未オープンだった場合、要求IDを更新する
					if ( !bWasOpened )
					{
						// As in InsertMachine, the stored previous ID is updated only when this
						// call opened the connection.
						SetPrevDataId( nowMac.m_User.m_Com.m_nDataId );
					}
					return true;
				}
			}
			else
			{
				// 設定データの更新
				if(
					!UpdateSettingData( nowMac.m_User, nowMac.m_Info ) ||
					!UpdateMapTemplateData( nowMac.m_User, nowMac.m_Info ) ||
					!UpdateTblTemplateData( nowMac.m_User, nowMac.m_Info ) ||
					!UpdateTblTemplateData2_2( nowMac.m_User, nowMac.m_Info ) ||
					!UpdateItemTemplateData( nowMac.m_User, nowMac.m_Info ) ||
					!UpdateItemTemplateData3_2( nowMac.m_User, nowMac.m_Info ) ||
					!UpdateSelTemplateData( nowMac.m_User, nowMac.m_Info ) )
				{
					CommonFunc.ErrorLogging( "Cannot Update SettingData With Id = " + nowMac.m_User.m_Com.m_nDataId.ToString() );
					return false;
				}
				// 呼び出し時に未オープンだった場合、要求IDを更新する
				if ( !bWasOpened )
				{
					SetPrevDataId( nowMac.m_User.m_Com.m_nDataId );
				}
				return true;
			}
			// Reached only for an unsaved setting whose machine ID is -1 or whose Set_ID is 255.
			return false;
		}
		
		/// <summary>
		/// ユーザ設定情報削除クラス
		/// </summary>
		/// <param name="nDataId">消去する設定データID</param>
		/// <returns>削除に失敗した場合はfalse</returns>
		public static bool DeleteUserData( int nDataId )
		{
			// 機種IDを取得する
			int nMacId = 0;
			byte nSetId = 0;
			// When Data_ID is not found, GetMacSetId sets Set_ID to 255, so the check below
			// rejects unknown IDs as well as the Set_ID 0 base data.
			GetMacSetId( nDataId, ref nMacId, ref nSetId );
			if ( nSetId == 0 || nSetId == 255 ) // *Set_ID：255は作成済みの設定数が31固定のため　
			{
				// Nothing is deleted in either rejected case.
				return false;
			}

			// 設定データ削除
			if( !DeleteSettingData( nDataId ) ||
				!ShiftSettingData( nMacId, nSetId ) )
			{
				// If either the SettingData delete or ShiftSettingData fails, the template rows
				// are not touched.
				CommonFunc.ErrorLogging( "Cannot Delete SettingData With Id = " + nDataId.ToString() );
				return false;
			}
			// テンプレートデータの削除
			if( !DeleteMapTemplateData( nDataId ) ||
				!DeleteTblTemplateData( nDataId ) ||
				!DeleteTblTemplateData2_2( nDataId ) ||
				!DeleteItemTemplateData( nDataId ) ||
				!DeleteItemTemplateData3_2( nDataId ) ||
				!DeleteSelTemplateData( nDataId ) )
			{
				CommonFunc.ErrorLogging( "Cannot Delete SettingData With Id = " + nDataId.ToString() );
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// ユーザ設定情報を取得クラス
		/// </summary>
		/// <param name="nowMac">現在の機種情報</param>
		/// <returns>取得に失敗した場合はfalse</returns>
		public static bool SelectUserData( FST_Data nowMac )
		{
			// Unlike UpdateUserData, this method neither opens the connection nor checks Set_ID;
			// m_User.m_Com must already identify the data to read.
			nowMac.m_User.m_Com.m_nMacId = nowMac.m_Info.m_Mac.m_nMacId;
			
			// 設定データ取得
			if(
				!SelectSettingData( nowMac.m_User, nowMac.m_Info ) ||
				!SelectMapTemplateData( nowMac.m_User, nowMac.m_Info ) ||
				!SelectTblTemplateData( nowMac.m_User, nowMac.m_Info ) ||
				!SelectTblTemplatData2_2( nowMac.m_User, nowMac.m_Info ) ||
				!SelectItemTemplateData( nowMac.m_User, nowMac.m_Info ) ||
				!SelectItemTemplateData3_2( nowMac.m_User, nowMac.m_Info ) ||
				!SelectSelTemplateData( nowMac.m_User, nowMac.m_Info )
				)
			{
				CommonFunc.ErrorLogging( "Cannot Select SettingData With Id = " + nowMac.m_User.m_Com.m_nDataId.ToString() );
				return false;
			}

			return true;
		}
		
		/// <summary>
		/// 指定機種での次に保存するSET_IDを取得
		/// </summary>
		/// <param name="nMacId">検索機種ID</param>
		/// <returns>次に保存するSET_IDを返す</returns>
		public static byte GetNextSetId( int nMacId )
		{
			// MAX returns one row per query, so the next Set_ID is the largest existing one plus
			// one; with Set_IDs 0, 1 and 2 stored, 3 is returned.
			string strQuery = "SELECT MAX(Set_ID) FROM SettingData WHERE Mac_ID = @Mac_ID ";

			command.CommandText = strQuery;
			command.Parameters.Clear();
			command.Parameters.AddWithValue( "@Mac_ID", nMacId );

			DataSet ds = new DataSet();
			adapter.Fill( ds );
			
			// データが存在する場合
			if( ds.Tables[0].Rows.Count > 0 )
			{
				// The value is cast to byte before adding one and the sum is cast back, since byte
				// plus int yields int.
				return ( byte ) ( ( byte ) ds.Tables[ 0 ].Rows[ 0 ][ 0 ] + 1 );
			}

			return 255;		// ＤＢが壊れている場合
		}
		
		/// <summary>
		/// 指定設定データ名の存在チェック
		/// </summary>
		/// <param name="nMacId">検索機種ID</param>
		/// <param name="strDataName">検索設定データ名</param>
		/// <param name="nDataId">設定データID</param>
		/// <param name="nSetId">該当設定データのSET_Id</param>
		/// <returns>該当データが存在する場合はtrue</returns>
		public static bool CheckDataName( int nMacId, string strDataName, ref int nDataId, ref byte nSetId )
		{
			// Set_IDが0（つまり、初期設定データ）は除外。変更不可なので、重複しないため。
			string strQuery = "SELECT Data_ID, Set_ID FROM SettingData WHERE Set_ID > 0 AND Mac_ID = @Mac_ID " +
				" AND Data_Name = @DataName ";

			command.CommandText = strQuery;
			command.Parameters.Clear();
			command.Parameters.AddWithValue( "@Mac_ID", nMacId );
			command.Parameters.AddWithValue( "@DataName", strDataName );

			DataSet ds = new DataSet();
			adapter.Fill( ds );			
			// データが存在する場合
			if( ds.Tables[0].Rows.Count > 0 )
			{
				// Only the first matching row fills nDataId and nSetId; when nothing matches, both
				// refs keep the caller's values.
				nDataId = ( int ) ds.Tables[ 0 ].Rows[ 0 ][ "Data_ID" ];
				nSetId = ( byte ) ds.Tables[ 0 ].Rows[ 0 ][ "Set_ID" ];

				return true;
			}

			return false;		// 該当データが存在しない場合
		}
		
		/// <summary>
		/// 指定機種に登録されている基本データ名を取得
		/// </summary>
		/// <param name="nMacId">検索機種ID</param>
		/// <returns>取得した基本データ名を返す</returns>
		public static string GetBaseDataName( int nMacId )
		{
			// Set_ID 0 selects the machine's base data row; an empty string is returned when that
			// row does not exist.
			string strQuery = "SELECT Data_Name FROM SettingData WHERE Set_ID = 0 AND Mac_ID = @Mac_ID ";

			command.CommandText = strQuery;
			command.Parameters.Clear();
			command.Parameters.AddWithValue( "@Mac_ID", nMacId );

			DataSet ds = new DataSet();
			adapter.Fill( ds );
			
			// データが存在する場合
			if( ds.Tables[0].Rows.Count > 0 )
			{
				return ( string ) ds.Tables[ 0 ].Rows[ 0 ][ "Data_Name" ];
			}
			else
			{
				return "";
			}
		}
		
		/// <summary>
		/// 指定設定データID での機種・設定IDを取得
		/// </summary>
		/// <param name="nDataId">検索設定データID</param>
		/// <param name="nMacId">該当設定データの機種ID（参照渡し）</param>
		/// <param name="nSetId">該当設定データの設定ID（参照渡し）</param>
		public static void GetMacSetId( int nDataId, ref int nMacId, ref byte nSetId )
		{
			string strQuery = "SELECT Mac_ID, Set_ID FROM SettingData WHERE Data_ID = @Data_ID ";

			command.CommandText = strQuery;
			command.Parameters.Clear();
			command.Parameters.AddWithValue( "@Data_ID", nDataId );

			DataSet ds = new DataSet();
			adapter.Fill( ds );
			
			// データが存在する場合
			if( ds.Tables[0].Rows.Count > 0 )
			{
				DataRow row = ds.Tables[ 0 ].Rows[ 0 ];

				nMacId = ( int ) row[ "Mac_ID" ];
				nSetId = ( byte ) row[ "Set_ID" ];
			}
			else
			{
				// Not found yields machine ID -1 and Set_ID 255, which DeleteUserData treats as a
				// reason to refuse.
				nMacId = -1;
				nSetId = 255;
			}
		}
		
		/// <summary>
		/// 要求データID取得クラス
		/// </summary>
		/// <returns>設定データIDを返す</returns>
		public static int GetPrevDataId()
		{
			// Only the first ToolInfo row is read for its Data_ID, and -1 is returned when the
			// table is empty.
			string strQuery = "SELECT Data_ID FROM ToolInfo;";

			command.CommandText = strQuery;

			DataSet ds = new DataSet();
			adapter.Fill( ds );
			
			// データが存在しない場合
			if( ds.Tables[0].Rows.Count == 0 )
			{
				return -1;
			}

			return ( int ) ds.Tables[ 0 ].Rows[ 0 ][ "Data_ID" ];
		}
		
		/// <summary>
		/// 要求データID登録クラス
		/// </summary>
		/// <param name="nDataId">設定データID</param>
		/// <returns>成功した場合はtrue</returns>
		public static bool SetPrevDataId( int nDataId )
		{
			// The UPDATE has no WHERE clause, so Data_ID is written into every ToolInfo row.
			string Query = "UPDATE ToolInfo SET Data_ID = @Data_ID ";

			// 要求データID書き込み
			command.CommandText = Query;
			command.Parameters.Clear();
			command.Parameters.AddWithValue( "@Data_ID", nDataId );
			try
			{
				// Any execution error is turned into false; nothing is logged.
				command.ExecuteNonQuery();
			}
			catch( Exception )
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// 文字列リソース取得クラス
		/// </summary>
		/// <param name="htString">文字列リソース</param>
		/// <param name="nLang">言語</param>
		public static void GetStringTable( Hashtable htString, int nLang )
		{
			string Query;
			// Language.ENGLISH selects the Str_E column; any other value selects Str_J. Both are
			// aliased to Str so the loop reads a single column name.
			if ( nLang == ( int )Language.ENGLISH )
			{
				Query = "SELECT Str_ID, Str_E AS Str FROM StringTbl";
			}
			else
			{
				Query = "SELECT Str_ID, Str_J AS Str FROM StringTbl";
			}

			command.CommandText = Query;

			DataSet ds = new DataSet();
			adapter.Fill( ds );
			
			int nStrId = 0;
			string strStr = "";
			
			foreach ( DataRow row in ds.Tables[ 0 ].Rows )
			{
				nStrId = ( int ) row[ "Str_ID" ];
				strStr = ( string ) row[ "Str" ];
				
				// 格納文字列<CR><LF>置換
				strStr = strStr.Replace( @"\r\n",System.Environment.NewLine );
				
				// Hashtable.Add throws ArgumentException on a key already present, so htString
				// must not already hold these Str_ID values and Str_ID must be unique in
				// StringTbl.
				htString.Add( nStrId, strStr );
			}
		}
		
		/// <summary>
		/// 言語設定取得クラス
		/// </summary>
		/// <returns>言語指定を返す</returns>
		public static int GetLanguageSetting()
		{
			string strQuery = "SELECT Language FROM ToolInfo;";

			command.CommandText = strQuery;

			DataSet ds = new DataSet();
			adapter.Fill( ds );

			// データが存在しない場合
			if( ds.Tables[0].Rows.Count == 0 )
			{
				// Returns 0 when ToolInfo has no row.
				return 0;
			}
			
			return ( int ) ds.Tables[ 0 ].Rows[ 0 ][ "Language" ];
		}

		/// <summary>
		/// 言語設定登録クラス
		/// </summary>
		/// <param name="nLang">言語</param>
		/// <returns>成功したらtrue</returns>
		public static bool SetLanguageSetting( int nLang )
		{
			// As with the other ToolInfo updates, every row receives the new value, and failures
			// return false without logging.
			string strQuery = "UPDATE ToolInfo SET Language = @Lang ";

			// 言語設定書き込み
			command.CommandText = strQuery;
			command.Parameters.Clear();
			command.Parameters.AddWithValue( "@Lang" , nLang );
			try
			{
				command.ExecuteNonQuery();
			}
			catch( Exception )
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// ファイルインポート・エクスポート 保存パスを取得
		/// </summary>
		/// <returns>保存パスを返す</returns>
		public static string GetFilePath()
		{
			string strQuery = "SELECT File_Folder FROM ToolInfo;";

			command.CommandText = strQuery;

			DataSet ds = new DataSet();
			adapter.Fill( ds );

			// パスがDBに存在しているはずだが、一応チェックはかける
			string strPath = "";
			// An empty string is returned if ToolInfo has no row.
			if( ds.Tables[ 0 ].Rows.Count > 0 )
			{
				strPath = ( string )ds.Tables[ 0 ].Rows[ 0 ][ "File_Folder"  ];
			}
			return strPath;
		}
		
		/// <summary>
		/// ファイルインポート・エクスポート 保存パスを登録
		/// </summary>
		/// <param name="strPath">パス (string)</param>
		/// <returns>成功したらtrue</returns>
		public static bool SetFilePath( string strPath )
		{
			// Same pattern as SetLanguageSetting: an UPDATE of every ToolInfo row, with errors
			// mapped to false.
			string strQuery = "UPDATE ToolInfo SET File_Folder = @StrPath ";

			// 保存パス書き込み
			command.CommandText = strQuery;
			command.Parameters.Clear();
			command.Parameters.AddWithValue( "@StrPath" , strPath );
			try
			{
				command.ExecuteNonQuery();
			}
			catch( Exception )
			{
				return false;
			}
			return true;
		}

		// ★タブ順情報 (TabOrderInfo) 格納テーブルインサート
		public static bool InsertTabOrderInfo( FST_Data newMac )
		{
			// Table creation, column changes and the insert all run inside one try, so any
			// exception becomes false.
			try
			{
				int nMacId = newMac.m_Info.m_Mac.m_nMacId;
				// ti supplies the binary arrays written into the new row below.
				TabInitInfo ti = newMac.m_TabOrder;

				// テーブルが存在しなかったら作る
				if ( !CheckDbFromExist( DB_TABORDER ) )
				{
					// 新規作成
					string createSql = String.Format("CREATE TABLE {0}(Mac_ID int NOT NULL, EXCType binary({1}), GENMAP binary({2}), GENTable binary({3}), GENSing binary({4}), GENRadio binary({5}),GENTableEx binary({6}),GENSingEx binary({7}) )",
						DB_TABORDER,
						9,
						50,
						20,
						10,
						20,
						20,
						20 );
					// The table is created with sizes of 9, 50, 20, 10, 20, 20 and 20 bytes for
					// EXCType through GENSingEx; the parameter sizes below use the same values.
					command.CommandText = createSql;
					command.ExecuteNonQuery();
				}
				else
				{
					// 既に存在で、カラムが足りなかったら追加する
					if ( AddColumnToTable( DB_TABORDER, "GENMAP", String.Format("binary({0})", 50) ) )
					{
						// TabMark拡張分を入れるためテーブルのカラムタイプを増やす
						AlterColumnTypeToTable( DB_TABORDER, "GENMAP", String.Format("binary({0})", 50) );
					}
					// Each call here handles one column that may be missing from an existing
					// table; AlterColumnTypeToTable runs only when AddColumnToTable returns true.
					// EXCType, GENTable and GENSing go through neither call.
					if ( AddColumnToTable( DB_TABORDER, "GENRadio", String.Format("binary({0})", 20) ) )
					{
						AlterColumnTypeToTable( DB_TABORDER, "GENRadio", String.Format("binary({0})", 20) );
					}
					if ( AddColumnToTable( DB_TABORDER, "GENTableEx", String.Format("binary({0})", 20) ) )
					{
						AlterColumnTypeToTable( DB_TABORDER, "GENTableEx", String.Format("binary({0})", 20) );
					}
					if ( AddColumnToTable( DB_TABORDER, "GENSingEx", String.Format("binary({0})", 20) ) )
					{
						AlterColumnTypeToTable( DB_TABORDER, "GENSingEx", String.Format("binary({0})", 20) );
					}
				}

				string Query1 = "INSERT TabOrderInfo(Mac_ID, EXCType, GENMAP, GENTable, GENSing, GENRadio, GENTableEx, GENSingEx) ";
				string Query2 = "VALUES(@macID, @excType, @genMap, @genTable, @genSing, @genRadio, @genTableEx, @genSingEx)";

				// Parameters are cleared before adding so names left from the previous command
				// cannot clash; each is bound as fixed-length Binary with its column's size.
				command.Parameters.Clear();
				command.Parameters.Add( "@macID" , SqlDbType.Int, 4 );
				command.Parameters[ "@macID" ].Value = nMacId;
				command.Parameters.Add( "@excType" , SqlDbType.Binary, 9 );
				command.Parameters[ "@excType" ].Value = ti.m_arEXCType;
				command.Parameters.Add( "@genMap" , SqlDbType.Binary, 50 );
				command.Parameters[ "@genMap" ].Value = ti.m_arGENMAP;
				command.Parameters.Add( "@genTable" , SqlDbType.Binary, 20 );
				command.Parameters[ "@genTable" ].Value = ti.m_arGENTable;
				command.Parameters.Add( "@genSing" , SqlDbType.Binary, 10 );
				command.Parameters[ "@genSing" ].Value = ti.m_arGENSing;
				command.Parameters.Add( "@genRadio" , SqlDbType.Binary, 20 );
				command.Parameters[ "@genRadio" ].Value = ti.m_arGENRadio;
				command.Parameters.Add( "@genTableEx" , SqlDbType.Binary, 20 );
				command.Parameters[ "@genTableEx" ].Value = ti.m_arGENTableEx;
				command.Parameters.Add( "@genSingEx" , SqlDbType.Binary, 20 );
				command.Parameters[ "@genSingEx" ].Value = ti.m_arGENSingEx;
				// CommandText is set only now because the CREATE TABLE above reused the same
				// shared command.
				command.CommandText = Query1 + Query2;
				command.ExecuteNonQuery();
			}
			catch ( Exception )
			{
				return false;
			}
			return true;
		}

	}

}
