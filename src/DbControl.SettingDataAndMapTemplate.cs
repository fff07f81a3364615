/*
 * Reads, deletes, renumbers and inserts rows of the SettingData and MapTemplateInfo tables in a
 * SQL Server Compact database, and adds array helpers that move blob columns into fixed-size
 * buffers. Every query method reuses the class-level static command and adapter. Each sets
 * CommandText and usually clears Parameters first, so each call replaces the previous call's query
 * state. Select methods fill a caller-supplied SettingData or Information object in place. Which
 * template sections they read is gated by info.m_Mac.m_arSettingType, and the number of
 * map-template rows by info.m_Mac.m_arExtraSetting[0]. Most failures come back as false, but the
 * adapter.Fill calls are not wrapped in try/catch, so their exceptions propagate.
 */
using System;
using System.Linq;

using System.Data.SqlServerCe;
using System.Data;
using System.Globalization;

namespace TorsaRo
{
	public partial class DbControl
	{
        /// <summary>
		/// SettingDataの取得
		/// </summary>
		/// <param name="sData">設定データ</param>
		/// <returns>True or False</returns>
        private static bool SelectSettingData(SettingData sData, Information info)
        {
			// strWhere ends up holding one of two filters. Data_ID -1 and Set_ID 255 mean
			// "unknown" for those keys.
			string strWhere = "";
			DataSet ds;

			byte[] arSettingType;
			byte byNumOfNe;
			byte byNumOfTh;
			byte byNumOfNediv;

			// Each of the first nine entries gates one template section below, index 0 for TP1
			// through index 8 for TP9. A nonzero entry means that section's columns are read.
			arSettingType = info.m_Mac.m_arSettingType;
			byNumOfNe = info.m_Com.m_nNeNum;
			byNumOfTh = info.m_Com.m_nThNum;
			byNumOfNediv = info.m_Tp8.m_nNeDivNum;

			bool bFlg = false;
			// Data_ID takes precedence: when it is set, Mac_ID and Set_ID are not used for
			// filtering even if given. When no usable key exists, the method returns false without
			// touching the database.
			if (sData.m_Com.m_nDataId != -1)
			{
			    bFlg = true;
			    strWhere = "WHERE Data_ID = @Data_ID ";
			}
			else if(sData.m_Com.m_nMacId != -1 && sData.m_Com.m_nSetId != 255)
			{
				bFlg = true;
				strWhere = "WHERE Mac_ID = @Mac_ID  AND Set_ID = @Set_ID ";
			}
			if (bFlg == false) return false;

			string sql = "SELECT * FROM SettingData " + strWhere;
			command.CommandText = sql;
			command.Parameters.Clear();
			// All three parameters are bound whichever filter was chosen.
			command.Parameters.AddWithValue("@Data_ID", sData.m_Com.m_nDataId);
			command.Parameters.AddWithValue("@Mac_ID", sData.m_Com.m_nMacId);
			command.Parameters.AddWithValue("@Set_ID", sData.m_Com.m_nSetId);
			ds = new DataSet();
			adapter.Fill(ds);
			// Only the first row is read, so if the Mac_ID/Set_ID filter matched several rows, the
			// rest are ignored.
			if (ds.Tables[0].Rows.Count == 0)

			{
				return false;
			}

            DataRow dr = ds.Tables[0].Rows[0];

			CommonData comData = sData.m_Com;
			// Only the keys that were unknown are written back. After a Data_ID lookup, for
			// example, the caller's object also receives its Mac_ID and Set_ID.
			if (comData.m_nDataId == -1) comData.m_nDataId = (int)dr["Data_ID"];
			if (comData.m_nMacId == -1) comData.m_nMacId = (int)dr["Mac_ID"];
			if (comData.m_nSetId == 255) comData.m_nSetId = (byte)dr["Set_ID"];
			// Direct casts are used, so a NULL column value surfaces as an InvalidCastException,
			// not as a false return.
			comData.DataName = (string)dr["Data_Name"];
			comData.m_dtDataDate = (System.DateTime)dr["Data_Date"];
			comData.Comment = (string)dr["Comment"];

			// CopyArray copies only the shorter of the two lengths. A shorter blob leaves the tail
			// of the target buffer unchanged, and a longer one is truncated.
			CopyArray((byte[])dr["Ne_Grid_Data"], comData.m_arNeGridData);
			CopyArray((byte[])dr["Th_Grid_Data"], comData.m_arThGridData);

			if (arSettingType[0] != 0)
			{
				Template1Data tp1 = sData.m_Tp1;
				CopyArray((byte[])dr["TP1_Map1_Data"], tp1.m_arMap1Data);
				CopyArray((byte[])dr["TP1_Map2_Data"], tp1.m_arMap2Data);

			}
			if (arSettingType[1] != 0)
			{
				Template2Data tp2 = sData.m_Tp2;
				CopyArray((byte[])dr["TP2_Map1_Data"], tp2.m_arMap1Data);
				CopyArray((byte[])dr["TP2_Map2_Data"], tp2.m_arMap2Data);
				CopyArray((byte[])dr["TP2_Map3_Data"], tp2.m_arMap3Data);
				CopyArray((byte[])dr["TP2_Map4_Data"], tp2.m_arMap4Data);
			}
			if (arSettingType[2] != 0)
			{
				Template3Data tp3 = sData.m_Tp3;
				CopyArray((byte[])dr["TP3_Table_Data"], tp3.m_arTableData);
			}
			if (arSettingType[3] != 0)
			{
				sData.m_Tp4.m_nItemData = (byte)dr["TP4_Item_Data"];
			}
			if (arSettingType[4] != 0)
			{
				sData.m_Tp5.m_nItemData = (byte)dr["TP5_Item_Data"];
			}
			if (arSettingType[5] != 0)
			{
				sData.m_Tp6.m_nSelData = (byte)dr["TP6_Sel_Data"];
			}
			if (arSettingType[6] != 0)
			{
				sData.m_Tp7.m_nItemData = (byte)dr["TP7_Item_Data"];
			}
			if (arSettingType[7] != 0)
			{
				Template8Data tp8 = sData.m_Tp8;
				CopyArray((byte[])dr["TP8_Table_Data"], tp8.m_arTableData);
			}
			if (arSettingType[8] != 0)
			{
				Template9Data tp9 = sData.m_Tp9;

				// Each TP9 value is a single tinyint column copied directly.
				tp9.m_nSTM_LowerNe = (byte)dr["TP9_STM_Lower_Ne"];
				tp9.m_nSTM_UpperNe = (byte)dr["TP9_STM_Upper_Ne"];
				tp9.m_nSTM_Time = (byte)dr["TP9_STM_Time"];
				tp9.m_nSTM_UpperGear = (byte)dr["TP9_STM_Upper_Gear"];
				tp9.m_nSTM_LowerGear = (byte)dr["TP9_STM_Lower_Gear"];
			}

			return true;
        }
		/// <summary>
		/// SettingDataの削除
		/// </summary>
		/// <param name="nDataId">設定データID</param>
		/// <returns>True or False</returns>
		private static bool DeleteSettingData(int nDataId)
		{
			// Returns false both when no row matched and when execution threw, so the caller
			// cannot tell the two apart.
			string sql = "DELETE FROM SettingData WHERE Data_ID = @Data_ID ";
			command.CommandText = sql;
			command.Parameters.Clear();
			command.Parameters.AddWithValue("@Data_ID", nDataId.ToString());
			try
			{
				int count = command.ExecuteNonQuery();
				if(count == 0) return false;
			}
			catch(Exception e)
			{
				return false;
			}
			
			return true;
		}
		/// <summary>
		/// 指定Mac_IDのSettingDataの全削除
		/// </summary>
		/// <param name="nMacId">Mac_ID</param>
		/// <returns>True or False</returns>
		private static bool DeleteAllSettingData(int nMacId)
		{
			// Unlike DeleteSettingData, deleting zero rows still counts as success; only an
			// exception yields false.
			string sql = "DELETE FROM SettingData WHERE Mac_ID = @Mac_ID ";
			command.CommandText = sql;
			command.Parameters.Clear();
			command.Parameters.AddWithValue("@Mac_ID", nMacId);
			try
			{
				int count = command.ExecuteNonQuery();
			}
			catch (Exception e)
			{
				return false;
			}

			return true;
		}
		/// <summary>
		/// SettingDataの取得
		/// </summary>
		/// <param name="nMacId">Mac_ID</param>
		/// <returns>Data_IDリスト</returns>
		private static int[] GetAllSettingDataID(int nMacId)
		{
			// Returns null rather than an empty array when the machine has no rows, so callers
			// must check for null.
			string sql = "SELECT Data_ID FROM SettingData WHERE Mac_ID = @Mac_ID ";
			command.CommandText = sql;
			command.Parameters.Clear();
			command.Parameters.AddWithValue("@Mac_ID", nMacId);
			DataSet ds = new DataSet();
			adapter.Fill(ds);
			if (ds.Tables[0].Rows.Count == 0)
			{
				return null;
			}
			
			// The array length equals the row count, for example three rows give three ids. Order
			// is whatever the query returns, since there is no ORDER BY.
			int[] nRes = new int[ds.Tables[0].Rows.Count];
			for (int i = 0; i < nRes.Length; i++)
			{
				DataRow dr = ds.Tables[0].Rows[i];
				nRes[i] = (int)dr["Data_ID"];
			}
			return nRes;
		}
		/// <summary>
		/// 指定Set_IDより後のSettingDataのSet_IDを詰める
		/// </summary>
		/// <param name="nMacId">Mac_ID</param>
		/// <param name="nSetId">Set_ID</param>
		/// <returns>True</returns>
		private static bool ShiftSettingData(int nMacId, byte nSetId)
		{
			// Closes the gap left by a removed set. With Set_IDs 0,1,2,3 for a machine and nSetId
			// 1, rows 2 and 3 become 1 and 2, and rows 0 and 1 are untouched. Exceptions are
			// swallowed, so the result is always true.
			string sql = "UPDATE SettingData SET Set_ID = Set_ID - 1 WHERE Mac_ID = @Mac_ID  AND Set_ID > @Set_ID ";
			command.CommandText = sql;
			command.Parameters.Clear();
			command.Parameters.AddWithValue("@Mac_ID", nMacId);
			command.Parameters.AddWithValue("@Set_ID", nSetId);
			try
			{
				int count = command.ExecuteNonQuery();
			}
			catch (Exception e)
			{
			}
			
			return true;
		}

		private static int GetAutoIdentity()
		{
			// @@IDENTITY gives the last identity value generated on the connection, so this
			// belongs right after an INSERT. The value arrives as a decimal and is narrowed to
			// int. Parameters are not cleared here.
			string sql = "SELECT @@IDENTITY;";
			command.CommandText = sql;
			DataSet ds = new DataSet();
			adapter.Fill(ds);
			if (ds.Tables[0].Rows.Count > 0)
			{
				return Convert.ToInt32((decimal)ds.Tables[0].Rows[0][0]);
			}
			else return -1;
		}

        private static bool SetHistory()
        {
            // There is no WHERE clause, so every ToolInfo row gets History = 1.
            string sql = "UPDATE ToolInfo SET History = 1";
            command.CommandText = sql;
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        private static int GetHistory()
        {
            // -1 means ToolInfo has no rows; otherwise only the first row's History is returned.
            int his = -1;
            string sql = "SELECT History FROM ToolInfo;";
            command.CommandText = sql;
            DataSet ds = new DataSet();
            adapter.Fill(ds);
            if (ds.Tables[0].Rows.Count > 0)
            {
                his = (int)ds.Tables[0].Rows[0]["History"];
            }
            return his;
        }

		
		/// <summary>
		/// Returns a new array of the first nNum elements. For length 10 and nNum 4, a fresh
		/// 4-element array comes back. If the source is shorter, for length 3 and nNum 4, the same
		/// source array is returned rather than a copy, so the result may be shared.
		/// </summary>
		private static byte[] SliceArray(byte[] srcArray, byte nNum)
		{
			if (srcArray.Length < nNum)
			{
				return srcArray;
			}
			byte[] dest = new byte[nNum];
			Array.Copy(srcArray, dest, nNum);
			return dest;
		}

		private static ushort[] SliceArray(ushort[] srcArray, byte nNum)
		{
			// Only this overload accepts null; the byte and sbyte overloads would throw
			// NullReferenceException on srcArray.Length.
			if (srcArray == null) return null;
			if (srcArray.Length < nNum)
			{
				return srcArray;
			}
			ushort[] dest = new ushort[nNum];
			Array.Copy(srcArray, dest, nNum);
			return dest;
		}

		private static sbyte[] SliceArray(sbyte[] srcArray, byte nNum)
		{
			if (srcArray.Length < nNum)
			{
				return srcArray;
			}
			sbyte[] dest = new sbyte[nNum];
			Array.Copy(srcArray, dest, nNum);
			return dest;
		}

		/// <summary>
		/// Copies min(source, target) elements, reinterpreting each byte as signed. In the default
		/// unchecked context, 200 becomes -56.
		/// </summary>
		private static void CopyArray(byte[] srcArray, sbyte[] dscArray)
		{
			int nFor = 0;
			
			if (srcArray.Length < dscArray.Length)
			{
				nFor = srcArray.Length;
			}
			else
			{
				nFor = dscArray.Length;
			}

			for (int i = 0; i < nFor; i++)
				dscArray[i] = (sbyte)srcArray[i];
		}
		/// <summary>
		/// byte配列のコピー
		/// </summary>
		/// <param name="srcArray"></param>
		/// <param name="dscArray"></param>
		private static void CopyArray(byte[] srcArray, byte[] dscArray)
		{
			// Same min-length rule as the sbyte overload, using Array.Copy because no element
			// conversion is needed.
			int nFor = 0;

			if (srcArray.Length < dscArray.Length)
			{
				nFor = srcArray.Length;
			}
			else
			{
				nFor = dscArray.Length;
			}

			Array.Copy(srcArray, dscArray, nFor);
		}

		/// <summary>
		/// byte配列をushort配列にコピー
		/// </summary>
		/// <param name="srcArray"></param>
		/// <param name="dscArray"></param>
		private static bool CopyArray(byte[] srcArray, ushort[] dscArray)
		{
			// Null on either side returns false instead of throwing.
			if (srcArray == null || dscArray == null) return false;
			int nFor = 0;

			// Two source bytes make one ushort. With 5 source bytes and a 4-element target, 5 < 8
			// gives nFor = 2, and the odd trailing byte is ignored. A source of 8 or more bytes
			// fills all 4 elements.
			if (srcArray.Length < dscArray.Length * 2)
			{
				nFor = srcArray.Length / 2;
			}
			else
			{
				nFor = dscArray.Length;
			}

			int i = 0, j = 0;
			while (i < nFor)
			{
				// Little-endian: the byte at j is the low half and j+1 the high half, so bytes
				// 0x34,0x12 become 0x1234.
				dscArray[i] = (ushort)((srcArray[j+1] << 8) | srcArray[j]);
				i++;
				j = j + 2; 
			}
			return true;
		}

		/// <summary>
		/// Doubles each apostrophe for embedding in a SQL string literal, e.g. O'Neil becomes
		/// O''Neil.
		/// </summary>
		private static string ConvStr(string src)
		{
			return src.Replace("'", "''");
		}

		private static bool InsertMapTpInformation(Information info)
		{
			// m_arExtraSetting[0] is the number of map-template entries to store. Zero means
			// nothing to do and counts as success.
			if (info.m_Mac.m_arExtraSetting[0] == 0)
				return true;
			int nMacId = info.m_Mac.m_nMacId;
			if (nMacId == -1)
			{
				return false;
			}

			// Counts outside 0..50 are rejected before any schema change or insert.
			if (info.m_Mac.m_arExtraSetting[0] < 0 || info.m_Mac.m_arExtraSetting[0] > 50)
				return false;

            // Runs before the loop so the FromInfo column named in the INSERT is handled first.
            // The alter step runs only when AddColumnToTable returns true.
            if (AddColumnToTable("MapTemplateInfo", "FromInfo", "binary(1) NULL"))
            {
                AlterColumnTypeToTable("MapTemplateInfo", "FromInfo", "binary(1) NULL");
            }

			for (short i = 0; i < info.m_Mac.m_arExtraSetting[0]; i++)
			{
				CommonTemplate1Info mapInfo = info.m_ComTp1[i];

				// Order_ID is 1-based: m_ComTp1[0] is stored as 1. SelectMapTpInformation sorts by
				// Order_ID to restore the array order.
				short nCurr = (short)(i + 1);

				string strInsert = "INSERT MapTemplateInfo(Mac_ID,Order_ID,Map_Num ,Map_DataType,Map_Lsb,Map_DecimalPlaces,Map_Unit,X_Label,X_DataType,X_Lsb,X_DecimalPlaces,X_Unit,X_Num,X_Lower_Limit,X_Upper_Limit,Y_Label,Y_DataType,Y_Lsb,Y_DecimalPlaces,Y_Unit,Y_Num,Y_Lower_Limit,Y_Upper_Limit,Map_Warning_Chg_X,Map_Warning_Chg_Y,Map_Lower_Limit,Map_Upper_Limit,Map_Lower_Warning1,Map_Upper_Warning1,Map_Lower_Warning2,Map_Upper_Warning2,Map_Lower_Warning3,Map_Upper_Warning3,Map_Lower_Warning4,Map_Upper_Warning4,Tab_Name_J,Tab_Name_E,Map1_Name_J,Map1_Name_E,Map2_Name_J,Map2_Name_E,Map3_Name_J,Map3_Name_E,Map4_Name_J,Map4_Name_E,Map_Offset,X_Offset,Y_Offset,XY_Data_Fix, FromInfo";
				string strValue = "VALUES(@Mac_ID, @Order_ID,@Map_Num, @Map_DataType, @Map_Lsb, @Map_DecimalPlaces, @Map_Unit, @X_Label, @X_DataType, @X_Lsb, @X_DecimalPlaces, @X_Unit, @X_Num, @X_Lower_Limit, @X_Upper_Limit, @Y_Label, @Y_DataType, @Y_Lsb, @Y_DecimalPlaces, @Y_Unit, @Y_Num, @Y_Lower_Limit, @Y_Upper_Limit, @Map_Warning_Chg_X, @Map_Warning_Chg_Y, @Map_Lower_Limit, @Map_Upper_Limit, @Map_Lower_Warning1, @Map_Upper_Warning1, @Map_Lower_Warning2, @Map_Upper_Warning2, @Map_Lower_Warning3, @Map_Upper_Warning3, @Map_Lower_Warning4, @Map_Upper_Warning4, @Tab_Name_J, @Tab_Name_E, @Map1_Name_J, @Map1_Name_E, @Map2_Name_J, @Map2_Name_E, @Map3_Name_J, @Map3_Name_E, @Map4_Name_J, @Map4_Name_E, @Map_Offset, @X_Offset, @Y_Offset, @XY_Data_Fix, @FromInfo";

				// Closes the column list and the VALUES list to form one complete statement.
				strInsert += ") "; strValue += ");";

				command.Parameters.Clear();
				command.Parameters.AddWithValue("@Mac_ID", nMacId);
				command.Parameters.AddWithValue("@Order_ID", nCurr);

				command.Parameters.AddWithValue("@Map_Num", mapInfo.m_Map.m_nNum);
				command.Parameters.AddWithValue("@Map_DataType", mapInfo.m_Map.m_nDataType);
				// Lsb floats are sent as invariant-culture strings so the decimal separator is
				// always '.', e.g. 0.5 gives "0.5" even under a locale that writes "0,5".
				command.Parameters.AddWithValue("@Map_Lsb", mapInfo.m_Map.m_fLsb.ToString(CultureInfo.InvariantCulture));
				command.Parameters.AddWithValue("@Map_DecimalPlaces", mapInfo.m_Map.m_nDecimalPlaces);
				command.Parameters.AddWithValue("@Map_Unit", mapInfo.m_Map.m_strUnit);

				command.Parameters.AddWithValue("@X_Label", mapInfo.m_X.m_strLabel);
				command.Parameters.AddWithValue("@X_DataType", mapInfo.m_X.m_nDataType);
				command.Parameters.AddWithValue("@X_Lsb", mapInfo.m_X.m_fLsb.ToString(CultureInfo.InvariantCulture));
				command.Parameters.AddWithValue("@X_DecimalPlaces", mapInfo.m_X.m_nDecimalPlaces);
				command.Parameters.AddWithValue("@X_Unit", mapInfo.m_X.m_strUnit);
				command.Parameters.AddWithValue("@X_Num", mapInfo.m_X.m_nNum);
				command.Parameters.AddWithValue("@X_Lower_Limit", mapInfo.m_X.m_nLowerLimit);
				command.Parameters.AddWithValue("@X_Upper_Limit", mapInfo.m_X.m_nUpperLimit);

				command.Parameters.AddWithValue("@Y_Label", mapInfo.m_Y.m_strLabel);
				command.Parameters.AddWithValue("@Y_DataType", mapInfo.m_Y.m_nDataType);
				command.Parameters.AddWithValue("@Y_Lsb", mapInfo.m_Y.m_fLsb.ToString(CultureInfo.InvariantCulture));
				command.Parameters.AddWithValue("@Y_DecimalPlaces", mapInfo.m_Y.m_nDecimalPlaces);
				command.Parameters.AddWithValue("@Y_Unit", mapInfo.m_Y.m_strUnit);
				command.Parameters.AddWithValue("@Y_Num", mapInfo.m_Y.m_nNum);
				command.Parameters.AddWithValue("@Y_Lower_Limit", mapInfo.m_Y.m_nLowerLimit);
				command.Parameters.AddWithValue("@Y_Upper_Limit", mapInfo.m_Y.m_nUpperLimit);
				command.Parameters.AddWithValue("@Map_Warning_Chg_X", mapInfo.m_X.m_nWarningChg);
				command.Parameters.AddWithValue("@Map_Warning_Chg_Y", mapInfo.m_Y.m_nWarningChg);
				command.Parameters.AddWithValue("@Map_Lower_Limit", mapInfo.m_Map.m_nLowerLimit);
				command.Parameters.AddWithValue("@Map_Upper_Limit", mapInfo.m_Map.m_nUpperLimit);
				command.Parameters.AddWithValue("@Map_Lower_Warning1", mapInfo.m_Map.m_nLowerWarning1);
				command.Parameters.AddWithValue("@Map_Upper_Warning1", mapInfo.m_Map.m_nUpperWarning1);
				command.Parameters.AddWithValue("@Map_Lower_Warning2", mapInfo.m_Map.m_nLowerWarning2);
				command.Parameters.AddWithValue("@Map_Upper_Warning2", mapInfo.m_Map.m_nUpperWarning2);
				command.Parameters.AddWithValue("@Map_Lower_Warning3", mapInfo.m_Map.m_nLowerWarning3);
				command.Parameters.AddWithValue("@Map_Upper_Warning3", mapInfo.m_Map.m_nUpperWarning3);
				command.Parameters.AddWithValue("@Map_Lower_Warning4", mapInfo.m_Map.m_nLowerWarning4);
				command.Parameters.AddWithValue("@Map_Upper_Warning4", mapInfo.m_Map.m_nUpperWarning4);
				command.Parameters.AddWithValue("@Tab_Name_J", mapInfo.m_strTabName_J);
				command.Parameters.AddWithValue("@Tab_Name_E", mapInfo.m_strTabName_E);
				command.Parameters.AddWithValue("@Map1_Name_J", mapInfo.m_strMap1Name_J);
				command.Parameters.AddWithValue("@Map1_Name_E", mapInfo.m_strMap1Name_E);
				command.Parameters.AddWithValue("@Map2_Name_J", mapInfo.m_strMap2Name_J);
				command.Parameters.AddWithValue("@Map2_Name_E", mapInfo.m_strMap2Name_E);
				command.Parameters.AddWithValue("@Map3_Name_J", mapInfo.m_strMap3Name_J);
				command.Parameters.AddWithValue("@Map3_Name_E", mapInfo.m_strMap3Name_E);
				command.Parameters.AddWithValue("@Map4_Name_J", mapInfo.m_strMap4Name_J);
				command.Parameters.AddWithValue("@Map4_Name_E", mapInfo.m_strMap4Name_E);
				command.Parameters.AddWithValue("@Map_Offset", mapInfo.m_Map.m_nOffset);
				command.Parameters.AddWithValue("@X_Offset", mapInfo.m_X.m_nOffset);
				command.Parameters.AddWithValue("@Y_Offset", mapInfo.m_Y.m_nOffset);
				// Only the X axis DataFix is stored; on read, the one column fills both X and Y.
				command.Parameters.AddWithValue("@XY_Data_Fix", mapInfo.m_X.m_nDataFix);
				// FromInfo is bound as 1-byte binary holding m_Y.FromInfo.
				command.Parameters.Add("@FromInfo", SqlDbType.Binary, 1);
				command.Parameters["@FromInfo"].Value = new sbyte[] { mapInfo.m_Y.FromInfo };

				command.CommandText = strInsert + strValue;
				try
				{
					// A failure returns false at once. Rows inserted in earlier iterations stay,
					// because no transaction is used here.
					command.ExecuteNonQuery();
				}
				catch (Exception e)
				{
					return false;
				}
			}

			return true;
		}

		private static bool SelectMapTpInformation(Information Info)
		{
			// Same zero-count shortcut as the insert: nothing to read counts as success.
			if (Info.m_Mac.m_arExtraSetting[0] == 0)
				return true;

			string sql = "SELECT * FROM MapTemplateInfo WHERE Mac_ID = @Mac_ID  ORDER BY Order_ID";
			command.CommandText = sql;
			command.Parameters.Clear();
			command.Parameters.AddWithValue("@Mac_ID", Info.m_Mac.m_nMacId);
			DataSet ds = new DataSet();
			adapter.Fill(ds);
			// Fails, before any field is assigned, when there are no rows or the row count differs
			// from the expected count. For example, expecting 3 and finding 2 returns false.
			if (ds.Tables[0].Rows.Count == 0)
			{
				return false;
			}
			if (Info.m_Mac.m_arExtraSetting[0] < 0 || Info.m_Mac.m_arExtraSetting[0] > 50)
				return false;
			if (Info.m_Mac.m_arExtraSetting[0] != ds.Tables[0].Rows.Count)
				return false;

			for (short i = 0; i < Info.m_Mac.m_arExtraSetting[0]; i++)
			{
				// Row i maps to m_ComTp1[i]; this relies on the ORDER BY Order_ID above.
				DataRow dr = ds.Tables[0].Rows[i];

				CommonTemplate1Info cmTp1 = Info.m_ComTp1[i];
				cmTp1.m_Map.m_nNum = (byte)dr["Map_Num"];
				cmTp1.m_Map.m_nDataType = (byte)dr["Map_DataType"];
				// The Lsb column comes back as a double and is narrowed to float.
				cmTp1.m_Map.m_fLsb = (float)(double)dr["Map_Lsb"];
				cmTp1.m_Map.m_nOffset = (short)dr["Map_Offset"];
				cmTp1.m_Map.m_nDecimalPlaces = (byte)dr["Map_DecimalPlaces"];
				cmTp1.m_Map.m_strUnit = (string)dr["Map_Unit"];

				cmTp1.m_X.m_strLabel = (string)dr["X_Label"];
				cmTp1.m_X.m_nDataType = (byte)dr["X_DataType"];
				cmTp1.m_X.m_fLsb = (float)(double)dr["X_Lsb"];
				cmTp1.m_X.m_nOffset = (short)dr["X_Offset"];
				cmTp1.m_X.m_nDecimalPlaces = (byte)dr["X_DecimalPlaces"];
				cmTp1.m_X.m_strUnit = (string)dr["X_Unit"];
				cmTp1.m_X.m_nNum = (byte)dr["X_Num"];
				cmTp1.m_X.m_nLowerLimit = (byte)dr["X_Lower_Limit"];
				cmTp1.m_X.m_nUpperLimit = (byte)dr["X_Upper_Limit"];

				cmTp1.m_Y.m_strLabel = (string)dr["Y_Label"];
				cmTp1.m_Y.m_nDataType = (byte)dr["Y_DataType"];
				cmTp1.m_Y.m_fLsb = (float)(double)dr["Y_Lsb"];
				cmTp1.m_Y.m_nOffset = (short)dr["Y_Offset"];
				cmTp1.m_Y.m_nDecimalPlaces = (byte)dr["Y_DecimalPlaces"];
				cmTp1.m_Y.m_strUnit = (string)dr["Y_Unit"];
				cmTp1.m_Y.m_nNum = (byte)dr["Y_Num"];
				cmTp1.m_Y.m_nLowerLimit = (byte)dr["Y_Lower_Limit"];
				cmTp1.m_Y.m_nUpperLimit = (byte)dr["Y_Upper_Limit"];
				cmTp1.m_X.m_nWarningChg = (byte)dr["Map_Warning_Chg_X"];
				cmTp1.m_Y.m_nWarningChg = (byte)dr["Map_Warning_Chg_Y"];
				cmTp1.m_Map.m_nLowerLimit = (byte)dr["Map_Lower_Limit"];
				cmTp1.m_Map.m_nUpperLimit = (byte)dr["Map_Upper_Limit"];
				cmTp1.m_Map.m_nLowerWarning1 = (byte)dr["Map_Lower_Warning1"];
				cmTp1.m_Map.m_nUpperWarning1 = (byte)dr["Map_Upper_Warning1"];
				cmTp1.m_Map.m_nLowerWarning2 = (byte)dr["Map_Lower_Warning2"];
				cmTp1.m_Map.m_nUpperWarning2 = (byte)dr["Map_Upper_Warning2"];
				cmTp1.m_Map.m_nLowerWarning3 = (byte)dr["Map_Lower_Warning3"];
				cmTp1.m_Map.m_nUpperWarning3 = (byte)dr["Map_Upper_Warning3"];
				cmTp1.m_Map.m_nLowerWarning4 = (byte)dr["Map_Lower_Warning4"];
				cmTp1.m_Map.m_nUpperWarning4 = (byte)dr["Map_Upper_Warning4"];
				cmTp1.m_strTabName_J = (string)dr["Tab_Name_J"];
				cmTp1.m_strTabName_E = (string)dr["Tab_Name_E"];
				cmTp1.m_strMap1Name_J = (string)dr["Map1_Name_J"];
				cmTp1.m_strMap1Name_E = (string)dr["Map1_Name_E"];
				cmTp1.m_strMap2Name_J = (string)dr["Map2_Name_J"];
				cmTp1.m_strMap2Name_E = (string)dr["Map2_Name_E"];
				cmTp1.m_strMap3Name_J = (string)dr["Map3_Name_J"];
				cmTp1.m_strMap3Name_E = (string)dr["Map3_Name_E"];
				cmTp1.m_strMap4Name_J = (string)dr["Map4_Name_J"];
				cmTp1.m_strMap4Name_E = (string)dr["Map4_Name_E"];
				// One stored column sets DataFix on both axes.
				cmTp1.m_X.m_nDataFix = cmTp1.m_Y.m_nDataFix = (byte)dr["XY_Data_Fix"];

                // When the FromInfo column is absent or NULL, m_Y.FromInfo keeps whatever value it
                // already had.
                if (ds.Tables[0].Columns.Contains("FromInfo")
                     && !DBNull.Value.Equals(dr["FromInfo"]))
				        cmTp1.m_Y.FromInfo = ((sbyte[])dr["FromInfo"])[0];
			} 
			return true;
		}
		/// <summary>
		/// MapTpInformationの削除
		/// </summary>
		/// <param name="nMacId">Mac_ID</param>
		/// <returns>True or False</returns>
		private static bool DeleteMapTpInformation(int nMacId)
		{
			// Deleting zero rows is still success; only an exception gives false.
			string sql = "DELETE FROM MapTemplateInfo WHERE Mac_ID = @Mac_ID ";
			command.CommandText = sql;
			command.Parameters.Clear();
			command.Parameters.AddWithValue("@Mac_ID", nMacId);
			try
			{
				int count = command.ExecuteNonQuery();
			}
			catch (Exception e)
			{
				return false;
			}

			return true;
		}
	}


}
