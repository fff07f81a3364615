/*
 * Saves and loads user settings as one binary file through BinaryWriter and BinaryReader, and Read
 * consumes fields in exactly the order Write emits them. The layout starts with an identifier
 * string and a machine header (model code, year offset, unit category, two names). It continues
 * with the common grids, the fixed templates, and the machine-specific template groups, whose
 * entry counts come from m_Info rather than from the file, and ends with the data name and
 * comment. Read checks the header against m_Info before touching user data and reports through
 * ReadError which stage failed. Both methods work on the instance fields m_Info and m_User.
 */
using System;
using System.IO;

namespace TorsaRo
{
	/// <summary>
	/// FST データクラス
	/// </summary>
	[Serializable()]
    public class FST_Data
    {
        #region メンバ変数定数
		/// <summary>
		/// Written first as a length-prefixed string. Read rejects any file whose first string
		/// differs, returning SchemaErr.
		/// </summary>
		private const string IdentifyStr			= "TorsaRo_UserData";
		#endregion

        #region 実行時に利用するメンバ
		/// <summary>
		/// Supplies the model code, grid counts, template sizes and per-group entry counts that fix
		/// the file layout. Read overwrites some of its header fields when the file's header
		/// differs.
		/// </summary>
		public Information		m_Info		= new Information();	//機種別通信情報
		public SettingData		m_Base		= new SettingData();	//初期データ
		/// <summary>
		/// Holds the user values that Write saves and Read fills in place.
		/// </summary>
		public SettingData		m_User		= new SettingData();	//ユーザー選択データ
		/// <summary>
		/// Constructed in ordered mode, so its arrays hold consecutive numbers rather than the fill
		/// value used by the other two TabInitInfo fields.
		/// </summary>
		public TabInitInfo		m_TabOrder	= new TabInitInfo(true);		//タブグループの初期表示
		public TabInitInfo		m_TabLocation = new TabInitInfo(false);	//タブグループ内のテンプレートの
		public TabInitInfo      m_TabExport = new TabInitInfo(false);	//タブグループ内のテンプレートの表示順
        public TabInsertInfo    tabInsertInfo = new TabInsertInfo();    //タブグループ内にテンプレートを再表示、非表示
        #endregion
       
		#region ファイル読み込み/書き込みメソッド

		/// <summary>
		/// FST ファイルを書き出し
		/// </summary>
		/// <param name="strFName">ファイル名</param>
		/// <returns></returns>
		public bool Write( string strFName )
		{
            try
            {
                FileStream		  fs = new FileStream( strFName, FileMode.Create );
			    BinaryWriter	  bw = new BinaryWriter( fs );

                // Reused as the per-block element count. Because it is a byte, any count above 255
                // wraps when cast.
                byte nSize = 0;

			    //ファイルの識別子を書き込み
			    bw.Write( IdentifyStr );

		        //機種コードを記述(4バイト)
			    bw.Write( m_Info.m_Mac.m_arModelCode );
			    // Only the year is stored, as a one-byte offset from 2000. For example, 2012 is
			    // written as 12, and Read adds 2000 back.
			    bw.Write( (byte)(m_Info.m_Mac.m_dtModelYear.Year - 2000) );
			    bw.Write( m_Info.m_Mac.m_nUnitCategory );
			    bw.Write( m_Info.m_Mac.m_strMacName );
			    bw.Write( m_Info.m_Mac.m_strUnitName );

                CommonInfo comInfo = m_Info.m_Com;
                CommonData comData = m_User.m_Com;

                // Each grid is stored as its count byte followed by that many entries. The count
                // must not exceed the 16-entry arrays of CommonData; otherwise this Write call
                // throws and the method returns false.
                bw.Write( comInfo.m_nNeNum );			//回転数グリッド数
                bw.Write( comData.m_arNeGridData, 0, comInfo.m_nNeNum );
                bw.Write( comInfo.m_nThNum );			//スロットル開度グリッド数
                bw.Write( comData.m_arThGridData, 0, comInfo.m_nThNum );

                //テンプレート1
			    nSize = (byte)((comInfo.m_nNeNum + 2) * (comInfo.m_nThNum + 2));
			    // The map block size is (NeNum + 2) * (ThNum + 2). For example, 10 speed points
			    // and 8 throttle points give 12 * 10 = 120 entries per map. The product must stay
			    // within 255 to survive the byte cast.
			    bw.Write( nSize );

                // Signed map values pass through SignArrayToUnsign before writing, and Read
                // applies UnsignArrayToSign to get them back.
                bw.Write( CommonFunc.SignArrayToUnsign(m_User.m_Tp1.m_arMap1Data), 0 , nSize );
                bw.Write( CommonFunc.SignArrayToUnsign(m_User.m_Tp1.m_arMap2Data), 0 , nSize );

                //テンプレート2
			    nSize = (byte)((comInfo.m_nNeNum + 2) * (comInfo.m_nThNum + 2));
			    // Template 2 uses the same block size as template 1 but stores four maps under one
			    // size byte.
			    bw.Write( nSize );

			    bw.Write( CommonFunc.SignArrayToUnsign(m_User.m_Tp2.m_arMap1Data), 0 , nSize );
			    bw.Write( CommonFunc.SignArrayToUnsign(m_User.m_Tp2.m_arMap2Data), 0 , nSize );
			    bw.Write( CommonFunc.SignArrayToUnsign(m_User.m_Tp2.m_arMap3Data), 0 , nSize );
			    bw.Write( CommonFunc.SignArrayToUnsign(m_User.m_Tp2.m_arMap4Data), 0 , nSize );

                //テンプレート3
                nSize = (byte)(comInfo.m_nNeNum + 2);
			    // Template 3 holds a single row of NeNum + 2 entries.
			    bw.Write( nSize );
			    bw.Write( CommonFunc.SignArrayToUnsign(m_User.m_Tp3.m_arTableData), 0 , comInfo.m_nNeNum + 2 );

			    //テンプレート4
			    bw.Write( m_User.m_Tp4.m_nItemData );

                //テンプレート5
			    bw.Write( m_User.m_Tp5.m_nItemData );

			    //テンプレート6
			    bw.Write( m_User.m_Tp6.m_nSelData );

                //テンプレート7
                bw.Write(m_User.m_Tp7.m_nItemData);

                //テンプレート8
			    nSize = m_Info.m_Tp8.m_nNeDivNum ;
			    // Template 8 takes its length from m_Info.m_Tp8 instead of from the common grids.
			    bw.Write( nSize );
			    bw.Write( CommonFunc.SignArrayToUnsign(m_User.m_Tp8.m_arTableData), 0 , nSize );

			    //テンプレート9
			    bw.Write( m_User.m_Tp9.m_nSTM_LowerNe );
			    bw.Write( m_User.m_Tp9.m_nSTM_UpperNe );
			    bw.Write( m_User.m_Tp9.m_nSTM_Time );
			    bw.Write( m_User.m_Tp9.m_nSTM_UpperGear );
			    bw.Write( m_User.m_Tp9.m_nSTM_LowerGear );

                //機種別テンプレート1
                byte nCount = (byte)m_Info.m_Mac.m_arExtraSetting[(int)ExtraSetType.Tp1];
                // For the machine-specific groups, the entry count comes from m_arExtraSetting and
                // is not written to the file. Read therefore lines up only when m_Info holds the
                // same counts it held at write time.
                for(int i = 0; i < nCount; i++)
                {
                    CommonTemplate1Info tmpInfo = m_Info.m_ComTp1[i];
                    CommonTemplate1Data tmpData = m_User.m_ComTp1[i];
                    bw.Write( tmpInfo.m_X.m_nNum);
			        bw.Write( tmpData.m_arXGridData, 0, tmpInfo.m_X.m_nNum);
			        bw.Write( tmpInfo.m_Y.m_nNum);
			        bw.Write( tmpData.m_arYGridData, 0, tmpInfo.m_Y.m_nNum);

			        // Uses the same (X + 2) * (Y + 2) sizing as template 1, but with this entry's
			        // own axis counts. These maps are written without the sign conversion applied
			        // to the fixed templates.
			        nSize = (byte)((tmpInfo.m_X.m_nNum + 2) * (tmpInfo.m_Y.m_nNum + 2));
			        bw.Write( nSize );

			        bw.Write( tmpData.m_arMap1Data, 0, nSize );
			        bw.Write( tmpData.m_arMap2Data, 0, nSize );
			        bw.Write( tmpData.m_arMap3Data, 0, nSize );
			        bw.Write( tmpData.m_arMap4Data, 0, nSize );
                }

                //機種別テンプレート2
                nCount = (byte)m_Info.m_Mac.m_arExtraSetting[(int)ExtraSetType.Tp2];
                for(int i = 0; i < nCount; i++)
                {
                    CommonTemplate2Info tmpInfo = m_Info.m_ComTp2[i];
                    CommonTemplate2Data tmpData = m_User.m_ComTp2[i];
            	    bw.Write( tmpInfo.m_X.m_nNum );
			        bw.Write( tmpData.m_arXGridData, 0, tmpInfo.m_X.m_nNum );

			        // Each entry has four one-dimensional tables of X + 2 entries.
			        nSize = (byte)(tmpInfo.m_X.m_nNum + 2);
			        bw.Write( nSize );

			        bw.Write( tmpData.m_arTbl1Data, 0, tmpInfo.m_X.m_nNum + 2 );
			        bw.Write( tmpData.m_arTbl2Data, 0, tmpInfo.m_X.m_nNum + 2 );
			        bw.Write( tmpData.m_arTbl3Data, 0, tmpInfo.m_X.m_nNum + 2 );
			        bw.Write( tmpData.m_arTbl4Data, 0, tmpInfo.m_X.m_nNum + 2 );

                }

                //機種別テンプレート3
                nCount = (byte)m_Info.m_Mac.m_arExtraSetting[(int)ExtraSetType.Tp3];
                for(int i = 0; i < nCount; i++)
                {
                    CommonTemplate3Info tmpInfo = m_Info.m_ComTp3[i];
                    CommonTemplate3Data tmpData = m_User.m_ComTp3[i];

                    bw.Write( tmpInfo.m_nItemNum );
			        bw.Write( tmpData.m_arItemData, 0, tmpInfo.m_nItemNum );
                }

                //機種別テンプレート4
                nCount = (byte)m_Info.m_Mac.m_arExtraSetting[(int)ExtraSetType.Tp4];
                for(int i = 0; i < nCount; i++)
                {
                    // Each entry contributes one selection byte.
                    bw.Write( m_User.m_ComTp4[i].m_nSelData );
                }

                //機種別テンプレート2_2ADD空燃比タイプ
                nCount = (byte)m_Info.m_Mac.m_arExtraSetting[(int)ExtraSetType.Tp2_2];
                for(int i = 0; i < nCount; i++)
                {
                    CommonTemplate2_2Info tmpInfo = m_Info.m_ComTp2_2[i];
                    CommonTemplate2_2Data tmpData = m_User.m_ComTp2_2[i];
                    bw.Write(tmpInfo.m_X.m_nNum);
                    // These grid and table values are written one element at a time. Read takes
                    // two bytes per element for this group, so each element must serialize to
                    // exactly two bytes.
                    for(int j = 0; j < tmpInfo.m_X.m_nNum; j++)
                        bw.Write(tmpData.m_arXGridData[j]);

                    // The stored table length is X + 2, and each of the eight table loops below
                    // writes that many values.
                    nSize = (byte)(tmpInfo.m_X.m_nNum + 2);
                    bw.Write(nSize);

                    for(int j = 0; j < tmpInfo.m_X.m_nNum + 2;j++)
                        bw.Write(tmpData.m_arTbl1Data[j]);

                    for (int j = 0; j < tmpInfo.m_X.m_nNum + 2; j++)
                        bw.Write(tmpData.m_arTbl2Data[j]);

                    for (int j = 0; j < tmpInfo.m_X.m_nNum + 2; j++)
                        bw.Write(tmpData.m_arTbl3Data[j]);

                    for (int j = 0; j < tmpInfo.m_X.m_nNum + 2; j++)
                        bw.Write(tmpData.m_arTbl4Data[j]);

                    for (int j = 0; j < tmpInfo.m_X.m_nNum + 2; j++)
                        bw.Write(tmpData.m_arTbl5Data[j]);

                    for (int j = 0; j < tmpInfo.m_X.m_nNum + 2; j++)
                        bw.Write(tmpData.m_arTbl6Data[j]);

                    for (int j = 0; j < tmpInfo.m_X.m_nNum + 2; j++)
                        bw.Write(tmpData.m_arTbl7Data[j]);

                    for (int j = 0; j < tmpInfo.m_X.m_nNum + 2; j++)
                        bw.Write(tmpData.m_arTbl8Data[j]);
                }

                //機種別テンプレート3.2
                nCount = (byte)m_Info.m_Mac.m_arExtraSetting[(int)ExtraSetType.Tp3_2];
                for (int i = 0; i < nCount; i++)
                {
                    CommonTemplate3_2Info tmpInfo = m_Info.m_ComTp3_2[i];
                    CommonTemplate3_2Data tmpData = m_User.m_ComTp3_2[i];

                    // Writes the item count, then the items themselves; Read reads them back as
                    // UInt16 values.
                    bw.Write(tmpInfo.m_nItemNum);
                    for (int j = 0; j < tmpInfo.m_nItemNum; j++)
                        bw.Write(tmpData.m_arItemData[j]);
                }

                //保存
                bw.Write(m_User.m_Com.DataName);		
                bw.Write(m_User.m_Com.Comment);

                bw.Close();
                fs.Close();
            }
            catch( Exception ) 
			{
                // Any exception above lands here and returns false, including an index error from
                // a count larger than its array.
                return false;
            }
            
		    return true;
		}


		/// <summary>
		/// FST ファイルを読み込み
		/// </summary>
		/// <param name="strFName">ファイル名</param>
		/// <returns>0=正常　非0=エラー</returns>
		public ReadError Read( string strFName )
		{
			// A missing file and a file that fails to open both give FileIOErr before anything is
			// read.
			if(! File.Exists( strFName ) )
			{
				return ReadError.FileIOErr;
			}

			FileStream	  fs;
			BinaryReader	br;
			try 
			{
				fs = new  FileStream( strFName, FileMode.Open, FileAccess.Read );
				br = new BinaryReader( fs );
			}
			catch( Exception ) 
			{
				return ReadError.FileIOErr;
			}

			//2012-06-14-s 参照系が一つのネストなので、後着優先されないようにする
			ReadError retVal	= ReadError.SchemaErr;
        
			// retVal is the error reported if an exception escapes this block: SchemaErr while the
			// header is parsed, and FileFormatErr once the header has matched.
			try 
			{
				int      nSize=0;
				byte[]	arCode;
				bool	blkFlg = false;
			
				//識別子読み込み
				if( !IdentifyStr.Equals( br.ReadString() ) )
				{
					br.Close();
					fs.Close();
					return ReadError.SchemaErr;
				}
				
				//機種コードを読み込み(4バイトで読み込み)
				arCode = br.ReadBytes( 4 );
				// Every byte that was read is compared. A difference only sets blkFlg, so the year
				// and category are still read and updated before the method returns.
				for( int i = 0 ; i < arCode.Length ; i++ )
				{
					if( arCode[i] != m_Info.m_Mac.m_arModelCode[i] )
					{
						blkFlg = true;
					}
				}
				//機種年式
				nSize = br.ReadByte();
				// When the file's year or unit category differs from m_Info, the file's value
				// replaces it and blkFlg is set.
				if( m_Info.m_Mac.m_dtModelYear.Year != (2000 + nSize) )
				{
					m_Info.m_Mac.m_dtModelYear = new DateTime( 2000 + nSize, 1, 1 );
					blkFlg = true;
				}

				nSize = br.ReadByte();
				if( m_Info.m_Mac.m_nUnitCategory != nSize )
				{
					m_Info.m_Mac.m_nUnitCategory  = (byte)nSize;
					blkFlg = true;
				}
				// On any header mismatch, the file's machine and unit names are also copied into
				// m_Info.m_Mac. After IdentifyErr, m_Info.m_Mac therefore describes the file's
				// year, category and names, while m_arModelCode keeps its current value.
				if( blkFlg )
				{
					m_Info.m_Mac.m_strMacName = br.ReadString();
					m_Info.m_Mac.m_strUnitName = br.ReadString();

					br.Close();
					fs.Close();
					return ReadError.IdentifyErr;
				}
				
				// The header matched, so the two names are read and discarded to reach the user
				// data.
				br.ReadString();
				br.ReadString();

                // From here on, any exception is reported as FileFormatErr. Examples are an
                // EndOfStreamException from reading past the end, or an Array.Copy that receives
                // fewer bytes than nSize because ReadBytes hit the end.
                retVal				= ReadError.FileFormatErr;

				// Grid counts come from the file, not from m_Info. Array.Copy throws if a count
				// exceeds the 16-entry destination.
				nSize = br.ReadByte();
				arCode = br.ReadBytes( nSize );
				Array.Copy( arCode, m_User.m_Com.m_arNeGridData, nSize );

				nSize = br.ReadByte();
				arCode = br.ReadBytes( nSize );
				Array.Copy( arCode, m_User.m_Com.m_arThGridData, nSize );
                
                #region Template1

                // One size byte serves all maps of the template, mirroring Write.
                nSize = br.ReadByte();

                arCode = br.ReadBytes(nSize);
                Array.Copy(CommonFunc.UnsignArrayToSign(arCode), m_User.m_Tp1.m_arMap1Data, nSize);

                arCode = br.ReadBytes(nSize);
                Array.Copy(CommonFunc.UnsignArrayToSign(arCode), m_User.m_Tp1.m_arMap2Data, nSize);

                #endregion

                #region Template2

                nSize = br.ReadByte();

                arCode = br.ReadBytes(nSize);
                Array.Copy(CommonFunc.UnsignArrayToSign(arCode), m_User.m_Tp2.m_arMap1Data, nSize);

                arCode = br.ReadBytes(nSize);
                Array.Copy(CommonFunc.UnsignArrayToSign(arCode), m_User.m_Tp2.m_arMap2Data, nSize);

                arCode = br.ReadBytes(nSize);
                Array.Copy(CommonFunc.UnsignArrayToSign(arCode), m_User.m_Tp2.m_arMap3Data, nSize);

                arCode = br.ReadBytes(nSize);
                Array.Copy(CommonFunc.UnsignArrayToSign(arCode), m_User.m_Tp2.m_arMap4Data, nSize);

                #endregion

                #region Template3

                nSize = br.ReadByte();

                arCode = br.ReadBytes(nSize);
                Array.Copy(CommonFunc.UnsignArrayToSign(arCode), m_User.m_Tp3.m_arTableData, nSize);

                #endregion

                #region Template4 

                // Templates 4 to 7 are read as one byte each, so the matching Write calls must
                // emit exactly one byte per field.
                m_User.m_Tp4.m_nItemData = br.ReadByte();

                #endregion

                #region Template5 

                m_User.m_Tp5.m_nItemData = br.ReadByte();

                #endregion

                #region Template6

                m_User.m_Tp6.m_nSelData = br.ReadByte();
                #endregion

                #region Template7

                m_User.m_Tp7.m_nItemData = br.ReadByte();
                #endregion

                #region Template8
                nSize = br.ReadByte();

                arCode = br.ReadBytes(nSize);
                Array.Copy(CommonFunc.UnsignArrayToSign(arCode), m_User.m_Tp8.m_arTableData, nSize);

                #endregion

                #region Template9

                // Reads five single bytes in the same order Write uses.
                m_User.m_Tp9.m_nSTM_LowerNe = br.ReadByte();
                m_User.m_Tp9.m_nSTM_UpperNe = br.ReadByte();
                m_User.m_Tp9.m_nSTM_Time = br.ReadByte();
                m_User.m_Tp9.m_nSTM_UpperGear = br.ReadByte();
                m_User.m_Tp9.m_nSTM_LowerGear = br.ReadByte();
                #endregion
                #region MaxTemplate1

                //数
                byte nMaxCount = (byte)m_Info.m_Mac.m_arExtraSetting[(int)ExtraSetType.Tp1];

                // The entry count comes from m_Info, while each axis and map size inside an entry
                // comes from the file.
                for (int i = 0; i < nMaxCount; i++)
                {
                    CommonTemplate1Data tmpData = m_User.m_ComTp1[i];

                    nSize = br.ReadByte();			//回転数グリッド数(Byte)

                    arCode = br.ReadBytes(nSize);		//ユーザー回転数グリッド(Byte配列)
                    Array.Copy(arCode, tmpData.m_arXGridData, nSize);

                    nSize = br.ReadByte();			//スロットル開度グリッド回転数(Byte)

                    arCode = br.ReadBytes(nSize);		//ユーザースロットル開度グリッド回転数(Byte配列)
                    Array.Copy(arCode, tmpData.m_arYGridData, nSize);

                    nSize = br.ReadByte();			//データ勝利数

                    arCode = br.ReadBytes(nSize);		//ユーザーデータ(符号付Byte配列)
                    Array.Copy(arCode, tmpData.m_arMap1Data, nSize);

                    arCode = br.ReadBytes(nSize);		//ユーザーデータ2(符号付Byte配列)
                    Array.Copy(arCode, tmpData.m_arMap2Data, nSize);

                    arCode = br.ReadBytes(nSize);		//ユーザーデータ3(符号付Byte配列)
                    Array.Copy(arCode, tmpData.m_arMap3Data, nSize);

                    arCode = br.ReadBytes(nSize);		//ユーザーデータ4(符号付Byte配列)
                    Array.Copy(arCode, tmpData.m_arMap4Data, nSize);
                }

                #endregion
                #region MaxTemplate2

                //数
                nMaxCount = (byte)m_Info.m_Mac.m_arExtraSetting[(int)ExtraSetType.Tp2];

                for (int i = 0; i < nMaxCount; i++)
                {
                    CommonTemplate2Info tmpInfo = m_Info.m_ComTp2[i];
                    CommonTemplate2Data tmpData = m_User.m_ComTp2[i];

                    nSize = br.ReadByte();			  //回転数グリッド数(Byte)

                    arCode = br.ReadBytes(nSize);		//ユーザー回転数グリッド(Byte配列)
                    Array.Copy(arCode, tmpData.m_arXGridData, nSize);

                    nSize = br.ReadByte();			  //ユーザー応答配列数(Byte)

                    arCode = br.ReadBytes(nSize);		//ユーザー応答配列1(符号付Byte配列)
                    Array.Copy(arCode, tmpData.m_arTbl1Data, nSize);

                    arCode = br.ReadBytes(nSize);		//ユーザー応答配列2(符号付Byte配列)
                    Array.Copy(arCode, tmpData.m_arTbl2Data, nSize);

                    arCode = br.ReadBytes(nSize);		//ユーザー応答配列3(符号付Byte配列)
                    Array.Copy(arCode, tmpData.m_arTbl3Data, nSize);

                    arCode = br.ReadBytes(nSize);		//ユーザー応答配列4(符号付Byte配列)
                    Array.Copy(arCode, tmpData.m_arTbl4Data, nSize);
                }

                #endregion
                #region MaxTemplate3

                //数
                nMaxCount = (byte)m_Info.m_Mac.m_arExtraSetting[(int)ExtraSetType.Tp3];

                for (int i = 0; i < nMaxCount; i++)
                {
                    CommonTemplate3Data tmpData = m_User.m_ComTp3[i];

                    nSize = br.ReadByte();			//回転数グリッド数(Byte)

                    arCode = br.ReadBytes(nSize);		//ユーザー回転数グリッド(Byte配列)
                    Array.Copy(arCode, tmpData.m_arItemData, nSize);
                }

                #endregion
                #region MaxTemplate4

                //数
                nMaxCount = (byte)m_Info.m_Mac.m_arExtraSetting[(int)ExtraSetType.Tp4];

                for (int i = 0; i < nMaxCount; i++)
                {
                    m_User.m_ComTp4[i].m_nSelData = br.ReadByte();
                }

                #endregion
                #region MaxTemplate2_2
                //X Grid
                //Tbl1
                //Tbl2
                //Tbl3
                //Tbl4
                //Tbl5
                //Tbl6
                //Tbl7
                //Tbl8
                nMaxCount = (byte)m_Info.m_Mac.m_arExtraSetting[(int)ExtraSetType.Tp2_2];
                for (int i = 0; i < nMaxCount; i++)
                {
                    CommonTemplate2_2Data tmpData = m_User.m_ComTp2_2[i];
                    nSize = br.ReadByte();			//回転数グリッド数(Byte)

                    // Two bytes are read per element here, matching what Write emits for this
                    // group. CopyArray receives this byte buffer together with the element count
                    // nSize.
                    arCode = br.ReadBytes(nSize * 2);		//ユーザー回転数グリッド(Byte配列)
                    CommunicationCommFunc.CopyArray(arCode, 0, tmpData.m_arXGridData, 0, nSize);

                    //table
                    nSize = br.ReadByte();			//ユーザー応答配列数(Byte)

                    arCode = br.ReadBytes(nSize * 2);		//ユーザー応答配列1(符号付UInt16配列)
                    CommunicationCommFunc.CopyArray(arCode, 0, tmpData.m_arTbl1Data, 0, nSize);

                    arCode = br.ReadBytes(nSize * 2);		//ユーザー応答配列2(符号付UInt16配列)
                    CommunicationCommFunc.CopyArray(arCode, 0, tmpData.m_arTbl2Data, 0, nSize);

                    arCode = br.ReadBytes(nSize * 2);		//ユーザー応答配列3(符号付UInt16配列)
                    CommunicationCommFunc.CopyArray(arCode, 0, tmpData.m_arTbl3Data, 0, nSize);

                    arCode = br.ReadBytes(nSize * 2);		//ユーザー応答配列4(符号付UInt16配列)
                    CommunicationCommFunc.CopyArray(arCode, 0, tmpData.m_arTbl4Data, 0, nSize);

                    arCode = br.ReadBytes(nSize * 2);		//ユーザー応答配列5(符号付UInt16配列)
                    CommunicationCommFunc.CopyArray(arCode, 0, tmpData.m_arTbl5Data, 0, nSize);

                    arCode = br.ReadBytes(nSize * 2);		//ユーザー応答配列6(符号付UInt16配列)
                    CommunicationCommFunc.CopyArray(arCode, 0, tmpData.m_arTbl6Data, 0, nSize);

                    arCode = br.ReadBytes(nSize * 2);		//ユーザー応答配列7(符号付UInt16配列)
                    CommunicationCommFunc.CopyArray(arCode, 0, tmpData.m_arTbl7Data, 0, nSize);

                    arCode = br.ReadBytes(nSize * 2);		//ユーザー応答配列8(符号付UInt16配列)
                    CommunicationCommFunc.CopyArray(arCode, 0, tmpData.m_arTbl8Data, 0, nSize);
                }
                #endregion
                
                #region MaxTemplate3_2
                //Tbl
                nMaxCount = (byte)m_Info.m_Mac.m_arExtraSetting[(int)ExtraSetType.Tp3_2];

                for (int i = 0; i < nMaxCount; i++)
                {
                    // This group checks both bounds: it stops at the end of m_ComTp3_2 and at the
                    // end of each m_arItemData, reading items one UInt16 at a time.
                    if (i >= m_User.m_ComTp3_2.Length)
                    {
                        break;
                    }
                    CommonTemplate3_2Data tmpData = m_User.m_ComTp3_2[i];
                    nSize = br.ReadByte();			//回転数グリッド数(Byte)
                    for (int j = 0; j < nSize; j++)
                    {
                        if (j >= tmpData.m_arItemData.Length)
                            break;
                        tmpData.m_arItemData[j] = br.ReadUInt16();
                    }
                }
                #endregion

                //文章読込み
                m_User.m_Com.DataName = br.ReadString();	//機種共通データ
                m_User.m_Com.Comment = br.ReadString();		//機種共通データ

                br.Close();
                fs.Close();
			}
			catch( Exception ) 
			{
				// Both streams are closed on the failure path too, before the stage-dependent
				// error is returned.
				br.Close();
				fs.Close();
				return retVal;
			}

			// NoErr is reached only after the closing name and comment strings have been read.
			return ReadError.NoErr;
		}

		#endregion
	}
}
