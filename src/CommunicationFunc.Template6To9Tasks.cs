/*
 * Decodes received function data for templates 6 to 9 and for the extended template-1 set into the
 * m_Info, m_Base and m_User areas of an FST_Data, and encodes user values into the transmission
 * buffer. For most templates, a ManageInf task first reads header bytes. It stores numeric limits
 * directly and stores each text field's length as a string of that many spaces. The Enable checks
 * and the name/tab tasks then read those placeholder lengths back to decide whether there is text
 * and how to split a later reception into strings, so the ManageInf task must run before them. Get
 * tasks fill m_Base, Read tasks fill m_User, and Write Init methods copy m_User into
 * m_TransmissionBuf at the same offsets the Get/Read tasks use.
 */
using System.Resources;
using System.Timers;

namespace TorsaRo
{
    public partial class CommunicationFunc : CommunicationCommFunc
	{
		/// <summary>
		/// Reads the eight length bytes at indices 0 to 7 and keeps each as a string of that many
		/// spaces, so only its Length matters until the name tasks overwrite it. For example,
		/// FuncData[0] = 5 makes m_strTabName_J five spaces, and GetTp6DataNameTask later passes 5
		/// to ConvertToString for the Japanese tab name.
		/// </summary>
		private void GetTp6ManageInfTask(FST_Data data)
		{
			data.m_Info.m_Tp6.m_strTabName_J = new string(' ', m_ReceptionBuf.FuncData[0]);
			data.m_Info.m_Tp6.m_strTabName_E = new string(' ', m_ReceptionBuf.FuncData[1]);
			data.m_Info.m_Tp6.m_strSelName_J = new string(' ', m_ReceptionBuf.FuncData[2]);
			data.m_Info.m_Tp6.m_strSelName_E = new string(' ', m_ReceptionBuf.FuncData[3]);
			data.m_Info.m_Tp6.m_strSelOpt1_J = new string(' ', m_ReceptionBuf.FuncData[4]);
			data.m_Info.m_Tp6.m_strSelOpt1_E = new string(' ', m_ReceptionBuf.FuncData[5]);
			data.m_Info.m_Tp6.m_strSelOpt2_J = new string(' ', m_ReceptionBuf.FuncData[6]);
			data.m_Info.m_Tp6.m_strSelOpt2_E = new string(' ', m_ReceptionBuf.FuncData[7]);
		}

		/// <summary>
		/// Returns true when any of the four tab/selection name placeholders has a nonzero length.
		/// Each length comes from a byte, so the sum is never negative. For example, lengths 0, 0,
		/// 4, 0 sum to 4 and give true, while all zeros give false.
		/// </summary>
		private bool GetTp6DataNameEnable(FST_Data data)
		{
			int lenTabNameJ = data.m_Info.m_Tp6.m_strTabName_J.Length;
			int lenTabNameE = data.m_Info.m_Tp6.m_strTabName_E.Length;
			int lenNameJ    = data.m_Info.m_Tp6.m_strSelName_J.Length;
			int lenNameE    = data.m_Info.m_Tp6.m_strSelName_E.Length;
			if ((lenTabNameJ + lenTabNameE + lenNameJ + lenNameE) > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Depends on the placeholder lengths set by GetTp6ManageInfTask, and replaces each
		/// placeholder with the decoded string.
		/// </summary>
		private void GetTp6DataNameTask(FST_Data data)
		{
			int   lenTabNameJ	= data.m_Info.m_Tp6.m_strTabName_J.Length;
			int   lenTabNameE	= data.m_Info.m_Tp6.m_strTabName_E.Length;
			int   lenNameJ		= data.m_Info.m_Tp6.m_strSelName_J.Length;
			int   lenNameE		= data.m_Info.m_Tp6.m_strSelName_E.Length;

			string strData;		
			// idx is passed by ref to every ConvertToString call, so the four fields share one
			// running position instead of each starting at 0. The call order must therefore match
			// the field order in FuncData, or every later field shifts.
			int    idx = 0;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenTabNameJ, ref idx);	// タブ名(日本語)
			data.m_Info.m_Tp6.m_strTabName_J = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenTabNameE, ref idx);	// タブ名(英語)
			data.m_Info.m_Tp6.m_strTabName_E = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenNameJ, ref idx);		// 選択肢名(日本語)
			data.m_Info.m_Tp6.m_strSelName_J = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenNameE, ref idx);		// 選択肢名(英語)
			data.m_Info.m_Tp6.m_strSelName_E = strData;
		}

		/// <summary>
		/// Covers the four option-button placeholders only. The tab and selection names are checked
		/// separately by GetTp6DataNameEnable, so each group can be skipped on its own.
		/// </summary>
		private bool GetTp6OptionBtnEnable(FST_Data data)
		{
			int lenOpt1J = data.m_Info.m_Tp6.m_strSelOpt1_J.Length;
			int lenOpt1E = data.m_Info.m_Tp6.m_strSelOpt1_E.Length;
			int lenOpt2J = data.m_Info.m_Tp6.m_strSelOpt2_J.Length;
			int lenOpt2E = data.m_Info.m_Tp6.m_strSelOpt2_E.Length;
			if ((lenOpt1J + lenOpt1E + lenOpt2J + lenOpt2E) > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Decodes the option-button strings from their own reception, using the lengths from
		/// GetTp6ManageInfTask.
		/// </summary>
		private void GetTp6OptionBtnTask(FST_Data data)
		{
			int   lenOpt1J	= data.m_Info.m_Tp6.m_strSelOpt1_J.Length;
			int   lenOpt1E	= data.m_Info.m_Tp6.m_strSelOpt1_E.Length;
			int   lenOpt2J	= data.m_Info.m_Tp6.m_strSelOpt2_J.Length;
			int   lenOpt2E	= data.m_Info.m_Tp6.m_strSelOpt2_E.Length;

			string strData;		
			// Starts at 0 again because these four strings are read from a different reception
			// than the tab and selection names.
			int    idx = 0;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenOpt1J, ref idx);		// オプション1ボタン(日本語)
			data.m_Info.m_Tp6.m_strSelOpt1_J = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenOpt1E, ref idx);		// オプション1ボタン(英語)
			data.m_Info.m_Tp6.m_strSelOpt1_E = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenOpt2J, ref idx);		// オプション2ボタン(日本語)
			data.m_Info.m_Tp6.m_strSelOpt2_J = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenOpt2E, ref idx);		// オプション2ボタン(英語)
			data.m_Info.m_Tp6.m_strSelOpt2_E = strData;
		}

		/// <summary>
		/// Takes the single selection byte at FuncData[0] as the base value. ReadTp6DataTask reads
		/// the same position into m_User instead.
		/// </summary>
		private void GetTp6DataTask(FST_Data data)
		{
			data.m_Base.m_Tp6.m_nSelData = m_ReceptionBuf.FuncData[0];
		}

		private void ReadTp6DataTask(FST_Data data)
		{
			data.m_User.m_Tp6.m_nSelData = m_ReceptionBuf.FuncData[0];
		}

		/// <summary>
		/// Writes the user selection back to FuncData[0], the same offset it is read from, and
		/// returns true unconditionally.
		/// </summary>
		private bool WriteTp6DataInit(FST_Data data)
		{
			m_TransmissionBuf.FuncData[0] = data.m_User.m_Tp6.m_nSelData;

			return true;
		}

		/// <summary>
		/// Here the layout differs from Tp6. Bytes 0 and 1 are numeric values (lower limit and
		/// point count), so the four length bytes sit at indices 2 to 5.
		/// </summary>
		private void GetTp7ManageInfTask(FST_Data data)
		{
			data.m_Info.m_Tp7.m_nLowerLimit   = m_ReceptionBuf.FuncData[0];
			data.m_Info.m_Tp7.m_nPointNum	  = m_ReceptionBuf.FuncData[1];
			data.m_Info.m_Tp7.m_strTabName_J  = new string(' ', m_ReceptionBuf.FuncData[2]);
			data.m_Info.m_Tp7.m_strTabName_E  = new string(' ', m_ReceptionBuf.FuncData[3]);
			data.m_Info.m_Tp7.m_strItemName_J = new string(' ', m_ReceptionBuf.FuncData[4]);
			data.m_Info.m_Tp7.m_strItemName_E = new string(' ', m_ReceptionBuf.FuncData[5]);
		}

		/// <summary>
		/// Returns true if any of the tab or item name placeholders has a nonzero length. For
		/// example, 0, 0, 0, 2 gives true.
		/// </summary>
		private bool GetTp7DataNameEnable(FST_Data data)
		{
			int lenTabNameJ	 = data.m_Info.m_Tp7.m_strTabName_J.Length;
			int lenTabNameE  = data.m_Info.m_Tp7.m_strTabName_E.Length;
			int lenNameJ	 = data.m_Info.m_Tp7.m_strItemName_J.Length;
			int lenNameE	 = data.m_Info.m_Tp7.m_strItemName_E.Length;
			if ((lenTabNameJ + lenTabNameE + lenNameJ + lenNameE) > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Uses the same shared-idx decoding as the Tp6 name task, with item names in place of
		/// selection names. It needs GetTp7ManageInfTask to have set the lengths first.
		/// </summary>
		private void GetTp7DataNameTask(FST_Data data)
		{
			int   lenTabNameJ	= data.m_Info.m_Tp7.m_strTabName_J.Length;
			int   lenTabNameE	= data.m_Info.m_Tp7.m_strTabName_E.Length;
			int   lenNameJ		= data.m_Info.m_Tp7.m_strItemName_J.Length;
			int   lenNameE		= data.m_Info.m_Tp7.m_strItemName_E.Length;

			string  strData;		
			// Is passed by ref through all four calls, so each name begins where the previous one
			// left off.
			int   idx = 0;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenTabNameJ, ref idx);	// タブ名(日本語)
			data.m_Info.m_Tp7.m_strTabName_J = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenTabNameE, ref idx);	// タブ名(英語)
			data.m_Info.m_Tp7.m_strTabName_E = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenNameJ, ref idx);		// 項目名(日本語)
			data.m_Info.m_Tp7.m_strItemName_J = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenNameE, ref idx);		// 項目名(英語)
			data.m_Info.m_Tp7.m_strItemName_E = strData;
		}

		/// <summary>
		/// Stores one item value from FuncData[0] into m_Base. ReadTp7DataTask fills the m_User
		/// copy from the same byte.
		/// </summary>
		private void GetTp7DataTask(FST_Data data)
		{
			data.m_Base.m_Tp7.m_nItemData = m_ReceptionBuf.FuncData[0];
		}

		private void ReadTp7DataTask(FST_Data data)
		{
			data.m_User.m_Tp7.m_nItemData = m_ReceptionBuf.FuncData[0];
		}

		/// <summary>
		/// Puts the user item value at FuncData[0] to mirror the read layout. It always returns
		/// true.
		/// </summary>
		private bool WriteTp7TabInit(FST_Data data)
		{
			m_TransmissionBuf.FuncData[0] = data.m_User.m_Tp7.m_nItemData;

			return true;
		}

		/// <summary>
		/// Bytes 0 to 3 are numeric and bytes 4 to 11 are eight string lengths. m_nNeDivNum, taken
		/// from byte 0, sets how many entries the Tp8 table methods below read and write.
		/// </summary>
		private void GetTp8ManageInfTask(FST_Data data)
		{
			data.m_Info.m_Tp8.m_nNeDivNum	  = m_ReceptionBuf.FuncData[0];
			data.m_Info.m_Tp8.m_nSettingLimit = m_ReceptionBuf.FuncData[1];
			data.m_Info.m_Tp8.m_nNeMin		  = m_ReceptionBuf.FuncData[2];
			data.m_Info.m_Tp8.m_nNeMax		  = m_ReceptionBuf.FuncData[3];
			data.m_Info.m_Tp8.m_strTabName_J  = new string(' ', m_ReceptionBuf.FuncData[4]);
			data.m_Info.m_Tp8.m_strTabName_E  = new string(' ', m_ReceptionBuf.FuncData[5]);
			data.m_Info.m_Tp8.m_strTableName_J	= new string(' ', m_ReceptionBuf.FuncData[6]);
			data.m_Info.m_Tp8.m_strTableName_E	= new string(' ', m_ReceptionBuf.FuncData[7]);
			data.m_Info.m_Tp8.m_strIdx1Name_J  = new string(' ', m_ReceptionBuf.FuncData[8]);
			data.m_Info.m_Tp8.m_strIdx1Name_E  = new string(' ', m_ReceptionBuf.FuncData[9]);
			data.m_Info.m_Tp8.m_strIdx2Name_J  = new string(' ', m_ReceptionBuf.FuncData[10]);
			data.m_Info.m_Tp8.m_strIdx2Name_E  = new string(' ', m_ReceptionBuf.FuncData[11]);
		}

		/// <summary>
		/// Checks the tab and table name placeholders. The two index titles are checked separately
		/// by GetTp8TabName2Enable.
		/// </summary>
		private bool GetTp8TabName1Enable(FST_Data data)
		{
			int   lenTabNameJ   = data.m_Info.m_Tp8.m_strTabName_J.Length;
			int   lenTabNameE   = data.m_Info.m_Tp8.m_strTabName_E.Length;
			int   lenTableNameJ = data.m_Info.m_Tp8.m_strTableName_J.Length;
			int   lenTableNameE = data.m_Info.m_Tp8.m_strTableName_E.Length;
			if ((lenTabNameJ + lenTabNameE + lenTableNameJ + lenTableNameE) > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Decodes tab and table names in order with one shared idx, using the lengths from
		/// GetTp8ManageInfTask.
		/// </summary>
		private void GetTp8TabName1Task(FST_Data data)
		{
			int   lenTabNameJ   = data.m_Info.m_Tp8.m_strTabName_J.Length;
			int   lenTabNameE   = data.m_Info.m_Tp8.m_strTabName_E.Length;
			int   lenTableNameJ = data.m_Info.m_Tp8.m_strTableName_J.Length;
			int   lenTableNameE = data.m_Info.m_Tp8.m_strTableName_E.Length;

			string strData;		
			int    idx = 0;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenTabNameJ, ref idx);	// タブ名(日本語)
			data.m_Info.m_Tp8.m_strTabName_J = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenTabNameE, ref idx);	// タブ名(英語)
			data.m_Info.m_Tp8.m_strTabName_E = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenTableNameJ, ref idx);	// テーブル名(日本語)
			data.m_Info.m_Tp8.m_strTableName_J = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenTableNameE, ref idx);	// テーブル名(英語)
			data.m_Info.m_Tp8.m_strTableName_E = strData;
		}

		/// <summary>
		/// The locals named lenTitle and lenName actually hold the lengths of the first and second
		/// index names.
		/// </summary>
		private bool GetTp8TabName2Enable(FST_Data data)
		{
			int lenTitleJ = data.m_Info.m_Tp8.m_strIdx1Name_J.Length;
			int lenTitleE = data.m_Info.m_Tp8.m_strIdx1Name_E.Length;
			int lenNameJ  = data.m_Info.m_Tp8.m_strIdx2Name_J.Length;
			int lenNameE  = data.m_Info.m_Tp8.m_strIdx2Name_E.Length;
			if ((lenTitleJ + lenTitleE + lenNameJ + lenNameE) > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Decodes the two index names, Japanese then English, from a separate reception starting
		/// at idx 0.
		/// </summary>
		private void GetTp8TabName2Task(FST_Data data)
		{
			int   lenTitleJ = data.m_Info.m_Tp8.m_strIdx1Name_J.Length;
			int   lenTitleE = data.m_Info.m_Tp8.m_strIdx1Name_E.Length;
			int   lenNameJ  = data.m_Info.m_Tp8.m_strIdx2Name_J.Length;
			int   lenNameE  = data.m_Info.m_Tp8.m_strIdx2Name_E.Length;

			string strData;		
			int    idx = 0;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenTitleJ, ref idx);		// 第1インデックスタイトル(日本語)
			data.m_Info.m_Tp8.m_strIdx1Name_J = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenTitleE, ref idx);		// 第1インデックスタイトル(英語)
			data.m_Info.m_Tp8.m_strIdx1Name_E = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenNameJ, ref idx);		// 第2インデックスタイトル(日本語)
			data.m_Info.m_Tp8.m_strIdx2Name_J = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenNameE, ref idx);		// 第2インデックスタイトル(英語)
			data.m_Info.m_Tp8.m_strIdx2Name_E = strData;
		}

		/// <summary>
		/// The reception holds three consecutive blocks, each m_nNeDivNum entries long: division
		/// data, then lower limits, then upper limits. For example, with m_nNeDivNum = 4, bytes 0
		/// to 3 are division data, 4 to 7 are lower limits and 8 to 11 are upper limits.
		/// </summary>
		private void GetTp8TabManageInfTask(FST_Data data)
		{
			int wkIdx;
			int Idx = 0;

			// Copies the first block and then moves Idx past it, so the loops below start at the
			// lower-limit block.
			CopyArray( m_ReceptionBuf.FuncData, data.m_Info.m_Tp8.m_arNeDivData, data.m_Info.m_Tp8.m_nNeDivNum);
			Idx += data.m_Info.m_Tp8.m_nNeDivNum;

			for (wkIdx = 0; wkIdx < data.m_Info.m_Tp8.m_nNeDivNum; wkIdx++)
			{
				// The cast to sbyte makes each byte signed before ReversalData sees it, so a byte
				// 0xFF is passed as -1 rather than 255.
				data.m_Info.m_Tp8.m_arLowerLimit[wkIdx] = ReversalData((sbyte)m_ReceptionBuf.FuncData[Idx + wkIdx]);
			}
			// Moves Idx past the lower-limit block so the next loop reads the upper limits.
			// Without this step, the upper limits would re-read the lower-limit bytes.
			Idx += data.m_Info.m_Tp8.m_nNeDivNum;

			for (wkIdx = 0; wkIdx < data.m_Info.m_Tp8.m_nNeDivNum; wkIdx++)
			{
				data.m_Info.m_Tp8.m_arUpperLimit[wkIdx] = ReversalData((sbyte)m_ReceptionBuf.FuncData[Idx + wkIdx]);
			}
		}

		/// <summary>
		/// Reads one signed table value per division, starting at byte 0, into m_Base. The target
		/// array must hold at least m_nNeDivNum entries.
		/// </summary>
		private void GetTp8TabTask(FST_Data data)
		{
			for (int idx = 0; idx < data.m_Info.m_Tp8.m_nNeDivNum; idx++)
			{
				data.m_Base.m_Tp8.m_arTableData[idx] = ReversalData((sbyte)m_ReceptionBuf.FuncData[idx]);
			}
		}

		/// <summary>
		/// Uses the same layout as GetTp8TabTask but fills the user table, so base and user tables
		/// can be compared.
		/// </summary>
		private void ReadTp8TabTask(FST_Data data)
		{
			for (int idx = 0; idx < data.m_Info.m_Tp8.m_nNeDivNum; idx++)
			{
				data.m_User.m_Tp8.m_arTableData[idx] = ReversalData((sbyte)m_ReceptionBuf.FuncData[idx]);
			}
		}

		/// <summary>
		/// Mirrors the read. Each user value goes through ReversalData and then an explicit byte
		/// cast, one byte per division at the same index it was read from.
		/// </summary>
		private bool WriteTp8TabInit(FST_Data data)
		{
			for (int idx = 0; idx < data.m_Info.m_Tp8.m_nNeDivNum; idx++)
			{
				m_TransmissionBuf.FuncData[idx] = (byte)ReversalData(data.m_User.m_Tp8.m_arTableData[idx]);
			}
			return true;
		}

		/// <summary>
		/// Bytes 0 to 5 hold three lower/upper limit pairs (Ne, time, gear). Bytes 6 to 17 hold
		/// twelve lengths: tab name plus five item names, each in Japanese and English.
		/// </summary>
		private void GetTp9ManageInfTask(FST_Data data)
		{
			data.m_Info.m_Tp9.m_nNeLowerLimit   = m_ReceptionBuf.FuncData[0];
			data.m_Info.m_Tp9.m_nNeUpperLimit   = m_ReceptionBuf.FuncData[1];
			data.m_Info.m_Tp9.m_nTimeLowerLimit = m_ReceptionBuf.FuncData[2];
			data.m_Info.m_Tp9.m_nTimeUpperLimit = m_ReceptionBuf.FuncData[3];
			data.m_Info.m_Tp9.m_nGearLowerLimit = m_ReceptionBuf.FuncData[4];
			data.m_Info.m_Tp9.m_nGearUpperLimit = m_ReceptionBuf.FuncData[5];
			data.m_Info.m_Tp9.m_strTabName_J	= new string(' ', m_ReceptionBuf.FuncData[6]);
			data.m_Info.m_Tp9.m_strTabName_E	= new string(' ', m_ReceptionBuf.FuncData[7]);
			data.m_Info.m_Tp9.m_strItemName1_J  = new string(' ', m_ReceptionBuf.FuncData[8]);
			data.m_Info.m_Tp9.m_strItemName1_E  = new string(' ', m_ReceptionBuf.FuncData[9]);
			data.m_Info.m_Tp9.m_strItemName2_J  = new string(' ', m_ReceptionBuf.FuncData[10]);
			data.m_Info.m_Tp9.m_strItemName2_E  = new string(' ', m_ReceptionBuf.FuncData[11]);
			data.m_Info.m_Tp9.m_strItemName3_J  = new string(' ', m_ReceptionBuf.FuncData[12]);
			data.m_Info.m_Tp9.m_strItemName3_E  = new string(' ', m_ReceptionBuf.FuncData[13]);
			data.m_Info.m_Tp9.m_strItemName4_J  = new string(' ', m_ReceptionBuf.FuncData[14]);
			data.m_Info.m_Tp9.m_strItemName4_E  = new string(' ', m_ReceptionBuf.FuncData[15]);
			data.m_Info.m_Tp9.m_strItemName5_J  = new string(' ', m_ReceptionBuf.FuncData[16]);
			data.m_Info.m_Tp9.m_strItemName5_E  = new string(' ', m_ReceptionBuf.FuncData[17]);
		}

		/// <summary>
		/// Groups the tab name with item 1, matching the fields GetTp9TabNameTask decodes together.
		/// </summary>
		private bool GetTp9TabNameEnable(FST_Data data)
		{
			int lenTabNameJ = data.m_Info.m_Tp9.m_strTabName_J.Length;
			int lenTabNameE = data.m_Info.m_Tp9.m_strTabName_E.Length;
			int lenName1J   = data.m_Info.m_Tp9.m_strItemName1_J.Length;
			int lenName1E   = data.m_Info.m_Tp9.m_strItemName1_E.Length;
			if ((lenTabNameJ + lenTabNameE + lenName1J + lenName1E) > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Decodes the tab name and item 1 names in order with a shared idx, using the lengths from
		/// GetTp9ManageInfTask.
		/// </summary>
		private void GetTp9TabNameTask(FST_Data data)
		{
			int   lenTabNameJ	= data.m_Info.m_Tp9.m_strTabName_J.Length;
			int   lenTabNameE	= data.m_Info.m_Tp9.m_strTabName_E.Length;
			int   lenName1J		= data.m_Info.m_Tp9.m_strItemName1_J.Length;
			int   lenName1E		= data.m_Info.m_Tp9.m_strItemName1_E.Length;

			string strData;		
			int    idx = 0;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenTabNameJ, ref idx);	// タブ名(日本語)
			data.m_Info.m_Tp9.m_strTabName_J = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenTabNameE, ref idx);	// タブ名(英語)
			data.m_Info.m_Tp9.m_strTabName_E = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenName1J, ref idx);		// NE下限範囲名称(日本語)
			data.m_Info.m_Tp9.m_strItemName1_J = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenName1E, ref idx);		// NE下限範囲名称(英語)
			data.m_Info.m_Tp9.m_strItemName1_E = strData;
		}

		/// <summary>
		/// Checks items 2 and 3, the group decoded by GetTp9IndexName1Task.
		/// </summary>
		private bool GetTp9IndexName1Enable(FST_Data data)
		{
			int lenName2J = data.m_Info.m_Tp9.m_strItemName2_J.Length;
			int lenName2E = data.m_Info.m_Tp9.m_strItemName2_E.Length;
			int lenName3J = data.m_Info.m_Tp9.m_strItemName3_J.Length;
			int lenName3E = data.m_Info.m_Tp9.m_strItemName3_E.Length;
			if ((lenName2J + lenName2E + lenName3J + lenName3E) > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Decodes items 2 and 3 from their own reception, starting at idx 0.
		/// </summary>
		private void GetTp9IndexName1Task(FST_Data data)
		{
			int   lenName2J	= data.m_Info.m_Tp9.m_strItemName2_J.Length;
			int   lenName2E	= data.m_Info.m_Tp9.m_strItemName2_E.Length;
			int   lenName3J	= data.m_Info.m_Tp9.m_strItemName3_J.Length;
			int   lenName3E	= data.m_Info.m_Tp9.m_strItemName3_E.Length;

			string strData;		
			int    idx = 0;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenName2J, ref idx);		// 時間下限範囲名称(日本語)
			data.m_Info.m_Tp9.m_strItemName2_J = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenName2E, ref idx);		// 時間下限範囲名称(英語)
			data.m_Info.m_Tp9.m_strItemName2_E = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenName3J, ref idx);		// 時間上限以上範囲名称(日本語)
			data.m_Info.m_Tp9.m_strItemName3_J = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenName3E, ref idx);		// 時間上限以上範囲名称(英語)
			data.m_Info.m_Tp9.m_strItemName3_E = strData;
		}

		/// <summary>
		/// Checks items 4 and 5, the group decoded by GetTp9IndexName2Task.
		/// </summary>
		private bool GetTp9IndexName2Enable(FST_Data data)
		{
			int lenName4J = data.m_Info.m_Tp9.m_strItemName4_J.Length;
			int lenName4E = data.m_Info.m_Tp9.m_strItemName4_E.Length;
			int lenName5J = data.m_Info.m_Tp9.m_strItemName5_J.Length;
			int lenName5E = data.m_Info.m_Tp9.m_strItemName5_E.Length;
			if ((lenName4J + lenName4E + lenName5J + lenName5E) > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Decodes items 4 and 5 from their own reception, following the same shared-idx order as
		/// the other name tasks.
		/// </summary>
		private void GetTp9IndexName2Task(FST_Data data)
		{
			int   lenName4J	= data.m_Info.m_Tp9.m_strItemName4_J.Length;
			int   lenName4E	= data.m_Info.m_Tp9.m_strItemName4_E.Length;
			int   lenName5J	= data.m_Info.m_Tp9.m_strItemName5_J.Length;
			int   lenName5E	= data.m_Info.m_Tp9.m_strItemName5_E.Length;

			string strData;		
			int    idx = 0;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenName4J, ref idx);		//　ギア下限範囲名称(日本語)
			data.m_Info.m_Tp9.m_strItemName4_J = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenName4E, ref idx);		//　ギア下限範囲名称(英語)
			data.m_Info.m_Tp9.m_strItemName4_E = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenName5J, ref idx);		//　ギア上限以上範囲名称(日本語)
			data.m_Info.m_Tp9.m_strItemName5_J = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenName5E, ref idx);		//　ギア上限以上範囲名称(英語)
			data.m_Info.m_Tp9.m_strItemName5_E = strData;

		}

		/// <summary>
		/// Reads five bytes into m_Base. In this layout, the upper gear is at index 3, before the
		/// lower gear at index 4, which is the reverse of the Ne pair at 0 and 1.
		/// </summary>
		private void GetTp9DataTask(FST_Data data)
		{
			data.m_Base.m_Tp9.m_nSTM_LowerNe	= m_ReceptionBuf.FuncData[0];
			data.m_Base.m_Tp9.m_nSTM_UpperNe	= m_ReceptionBuf.FuncData[1];
			data.m_Base.m_Tp9.m_nSTM_Time		= m_ReceptionBuf.FuncData[2];
			data.m_Base.m_Tp9.m_nSTM_UpperGear	= m_ReceptionBuf.FuncData[3];
			data.m_Base.m_Tp9.m_nSTM_LowerGear	= m_ReceptionBuf.FuncData[4];
		}

		/// <summary>
		/// Uses the same five-byte layout as GetTp9DataTask but fills m_User.
		/// </summary>
		private void ReadTp9DataTask(FST_Data data)
		{
			data.m_User.m_Tp9.m_nSTM_LowerNe	= m_ReceptionBuf.FuncData[0];
			data.m_User.m_Tp9.m_nSTM_UpperNe	= m_ReceptionBuf.FuncData[1];
			data.m_User.m_Tp9.m_nSTM_Time		= m_ReceptionBuf.FuncData[2];
			data.m_User.m_Tp9.m_nSTM_UpperGear	= m_ReceptionBuf.FuncData[3];
			data.m_User.m_Tp9.m_nSTM_LowerGear	= m_ReceptionBuf.FuncData[4];
		}

		/// <summary>
		/// Writes the five user values at the same indices they are read from, including upper gear
		/// at 3 and lower gear at 4. It always returns true.
		/// </summary>
		private bool WriteTp9DataInit(FST_Data data)
		{
			m_TransmissionBuf.FuncData[0] = data.m_User.m_Tp9.m_nSTM_LowerNe;
			m_TransmissionBuf.FuncData[1] = data.m_User.m_Tp9.m_nSTM_UpperNe;
			m_TransmissionBuf.FuncData[2] = data.m_User.m_Tp9.m_nSTM_Time;
			m_TransmissionBuf.FuncData[3] = data.m_User.m_Tp9.m_nSTM_UpperGear;
			m_TransmissionBuf.FuncData[4] = data.m_User.m_Tp9.m_nSTM_LowerGear;

			return true;
		}

		/// <summary>
		/// Selects the template entry with m_TemplateSet - 1, so m_TemplateSet must be at least 1
		/// and no larger than the length of m_ComTp1. The header lays out the map fields, then the
		/// X axis at bytes 11 to 23, the Y axis at bytes 24 to 36, warning values at bytes 37 to
		/// 48, and ten string lengths at bytes 49 to 58.
		/// </summary>
		private void GetExTp1ManageInfTask(FST_Data data)
		{
			CommonTemplate1Info comTp1 = data.m_Info.m_ComTp1[m_TemplateSet - 1];
			comTp1.m_Map.m_nNum                 = m_ReceptionBuf.FuncData[0];
			// A single byte sets the data-fix value of both the X and Y axes.
			comTp1.m_X.m_nDataFix = comTp1.m_Y.m_nDataFix     = m_ReceptionBuf.FuncData[1];
			comTp1.m_Map.m_nDataType             = m_ReceptionBuf.FuncData[2];
			// ConvertToLsb starts at index 3 and the next field is at 7, so the LSB takes bytes 3
			// to 6. The offset is built from the pair at 7 and 8. The X and Y axes repeat this
			// pattern at 13 to 18 and 26 to 31.
			comTp1.m_Map.m_fLsb                 = ConvertToLsb(m_ReceptionBuf.FuncData, 3);
			comTp1.m_Map.m_nOffset              = ConvertToOffset(m_ReceptionBuf.FuncData[7], m_ReceptionBuf.FuncData[8]);
			comTp1.m_Map.m_nDecimalPlaces        = m_ReceptionBuf.FuncData[9];
			comTp1.m_Map.m_strUnit              = new string(' ', m_ReceptionBuf.FuncData[10]);
			comTp1.m_X.m_strLabel               = new string(' ', m_ReceptionBuf.FuncData[11]);
			comTp1.m_X.m_nDataType               = m_ReceptionBuf.FuncData[12];
			comTp1.m_X.m_fLsb                    = ConvertToLsb(m_ReceptionBuf.FuncData, 13);
			comTp1.m_X.m_nOffset                 = ConvertToOffset(m_ReceptionBuf.FuncData[17], m_ReceptionBuf.FuncData[18]);
			comTp1.m_X.m_nDecimalPlaces          = m_ReceptionBuf.FuncData[19];
			comTp1.m_X.m_strUnit                = new string(' ', m_ReceptionBuf.FuncData[20]);
			comTp1.m_X.m_nNum                   = m_ReceptionBuf.FuncData[21];
			comTp1.m_X.m_nLowerLimit             = m_ReceptionBuf.FuncData[22];
			comTp1.m_X.m_nUpperLimit             = m_ReceptionBuf.FuncData[23];
			comTp1.m_Y.m_strLabel               = new string(' ', m_ReceptionBuf.FuncData[24]);
			comTp1.m_Y.m_nDataType               = m_ReceptionBuf.FuncData[25];
			comTp1.m_Y.m_fLsb                    = ConvertToLsb(m_ReceptionBuf.FuncData, 26);
			comTp1.m_Y.m_nOffset                 = ConvertToOffset(m_ReceptionBuf.FuncData[30], m_ReceptionBuf.FuncData[31]);
			comTp1.m_Y.m_nDecimalPlaces          = m_ReceptionBuf.FuncData[32];
			comTp1.m_Y.m_strUnit                = new string(' ', m_ReceptionBuf.FuncData[33]);
			comTp1.m_Y.m_nNum                   = m_ReceptionBuf.FuncData[34];
			comTp1.m_Y.m_nLowerLimit             = m_ReceptionBuf.FuncData[35];
			comTp1.m_Y.m_nUpperLimit             = m_ReceptionBuf.FuncData[36];
			comTp1.m_X.m_nWarningChg             = m_ReceptionBuf.FuncData[37];
			comTp1.m_Y.m_nWarningChg             = m_ReceptionBuf.FuncData[38];
			comTp1.m_Map.m_nLowerLimit           = m_ReceptionBuf.FuncData[39];
			comTp1.m_Map.m_nUpperLimit           = m_ReceptionBuf.FuncData[40];
			comTp1.m_Map.m_nLowerWarning1        = m_ReceptionBuf.FuncData[41];
			comTp1.m_Map.m_nUpperWarning1        = m_ReceptionBuf.FuncData[42];
			comTp1.m_Map.m_nLowerWarning2        = m_ReceptionBuf.FuncData[43];
			comTp1.m_Map.m_nUpperWarning2        = m_ReceptionBuf.FuncData[44];
			comTp1.m_Map.m_nLowerWarning3        = m_ReceptionBuf.FuncData[45];
			comTp1.m_Map.m_nUpperWarning3        = m_ReceptionBuf.FuncData[46];
			comTp1.m_Map.m_nLowerWarning4        = m_ReceptionBuf.FuncData[47];
			comTp1.m_Map.m_nUpperWarning4        = m_ReceptionBuf.FuncData[48];
			comTp1.m_strTabName_J               = new string(' ', m_ReceptionBuf.FuncData[49]);
			comTp1.m_strTabName_E               = new string(' ', m_ReceptionBuf.FuncData[50]);
			comTp1.m_strMap1Name_J              = new string(' ', m_ReceptionBuf.FuncData[51]);
			comTp1.m_strMap1Name_E              = new string(' ', m_ReceptionBuf.FuncData[52]);
			comTp1.m_strMap2Name_J              = new string(' ', m_ReceptionBuf.FuncData[53]);
			comTp1.m_strMap2Name_E              = new string(' ', m_ReceptionBuf.FuncData[54]);
			comTp1.m_strMap3Name_J              = new string(' ', m_ReceptionBuf.FuncData[55]);
			comTp1.m_strMap3Name_E              = new string(' ', m_ReceptionBuf.FuncData[56]);
			comTp1.m_strMap4Name_J              = new string(' ', m_ReceptionBuf.FuncData[57]);
			comTp1.m_strMap4Name_E              = new string(' ', m_ReceptionBuf.FuncData[58]);
		}

		/// <summary>
		/// Decodes seven strings in one pass, in this fixed order: map unit, X label, X unit, Y
		/// label, Y unit, Japanese tab name, English tab name. The lengths come from
		/// GetExTp1ManageInfTask.
		/// </summary>
		private void GetExTp1TabNameTask(FST_Data data)
		{
			CommonTemplate1Info comTp1 = data.m_Info.m_ComTp1[m_TemplateSet - 1];
			int   lenMapUnit    = comTp1.m_Map.m_strUnit.Length;
			int   lenLabelX     = comTp1.m_X.m_strLabel.Length;
			int   lenUnitX      = comTp1.m_X.m_strUnit.Length;
			int   lenLabelY     = comTp1.m_Y.m_strLabel.Length;
			int   lenUnitY      = comTp1.m_Y.m_strUnit.Length;
			int   lenTabNameJ   = comTp1.m_strTabName_J.Length;
			int   lenTabNameE   = comTp1.m_strTabName_E.Length;

			string strData;		
			int    idx = 0;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenMapUnit, ref idx);
			comTp1.m_Map.m_strUnit = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenLabelX, ref idx);
			comTp1.m_X.m_strLabel = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenUnitX, ref idx);
			comTp1.m_X.m_strUnit = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenLabelY, ref idx);
			comTp1.m_Y.m_strLabel = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenUnitY, ref idx);
			comTp1.m_Y.m_strUnit = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenTabNameJ, ref idx);
			comTp1.m_strTabName_J = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenTabNameE, ref idx);
			comTp1.m_strTabName_E = strData;
		}

		/// <summary>
		/// Always reads the map 1 names. The map 2 names are read only when more than one map is
		/// declared. Otherwise they keep their space placeholders and idx does not advance past
		/// them.
		/// </summary>
		private void GetExTp1MapName1Task(FST_Data data)
		{
			CommonTemplate1Info comTp1 = data.m_Info.m_ComTp1[m_TemplateSet - 1];
			int   lenMapName1J   = comTp1.m_strMap1Name_J.Length;
			int   lenMapName1E   = comTp1.m_strMap1Name_E.Length;
			int   lenMapName2J   = comTp1.m_strMap2Name_J.Length;
			int   lenMapName2E   = comTp1.m_strMap2Name_E.Length;

			string strData;		
			int     idx = 0;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenMapName1J, ref idx);
			comTp1.m_strMap1Name_J = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenMapName1E, ref idx);
			comTp1.m_strMap1Name_E = strData;

			// For example, m_nNum = 1 decodes only the two map 1 strings, while m_nNum = 2 decodes
			// all four.
			if (comTp1.m_Map.m_nNum > 1)                    //1マップ1軸/2軸の場合は未使用
			{
				strData = ConvertToString(m_ReceptionBuf.FuncData, lenMapName2J, ref idx);
				comTp1.m_strMap2Name_J = strData;

				strData = ConvertToString(m_ReceptionBuf.FuncData, lenMapName2E, ref idx);
				comTp1.m_strMap2Name_E = strData;
			}
		}

		/// <summary>
		/// Returns false when m_nNum is 2 or less, because maps 3 and 4 exist only from three maps
		/// upward. For example, m_nNum = 3 gives true.
		/// </summary>
		private bool GetExTp1MapName2Enable(FST_Data data)
		{
			if (data.m_Info.m_ComTp1[m_TemplateSet - 1].m_Map.m_nNum <= 2)	//1マップ1軸/2軸の場合は未使用
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Always reads the map 3 names once this frame applies, and adds the map 4 names only for
		/// four or more maps. idx restarts at 0 because this is its own reception.
		/// </summary>
		private void GetExTp1MapName2Task(FST_Data data)
		{
			CommonTemplate1Info comTp1 = data.m_Info.m_ComTp1[m_TemplateSet - 1];
			int   lenMapName3J   = comTp1.m_strMap3Name_J.Length;
			int   lenMapName3E   = comTp1.m_strMap3Name_E.Length;
			int   lenMapName4J   = comTp1.m_strMap4Name_J.Length;
			int   lenMapName4E   = comTp1.m_strMap4Name_E.Length;

			string strData;		
			int    idx = 0;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenMapName3J, ref idx);
			comTp1.m_strMap3Name_J = strData;

			strData = ConvertToString(m_ReceptionBuf.FuncData, lenMapName3E, ref idx);
			comTp1.m_strMap3Name_E = strData;

			// For example, m_nNum = 3 leaves the map 4 names as the space placeholders set by
			// GetExTp1ManageInfTask.
			if (comTp1.m_Map.m_nNum > 3)		//1マップ1軸/2軸/3軸の場合は未使用
			{
				strData = ConvertToString(m_ReceptionBuf.FuncData, lenMapName4J, ref idx);
				comTp1.m_strMap4Name_J = strData;

				strData = ConvertToString(m_ReceptionBuf.FuncData, lenMapName4E, ref idx);
				comTp1.m_strMap4Name_E = strData;
			}
		}

	}
}
