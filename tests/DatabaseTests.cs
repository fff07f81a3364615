/*
 * Tests the database layer through DbControl's static calls. They cover rebuilding the database
 * file from its template once it is gone, and a machine's insert, lookup by model code and delete.
 * They also cover a data set's save, lookup by name, overwrite and delete, and the stored language
 * choosing which text Language returns. The tests share DbControl's connection and the files under
 * the startup folder, which TestEnv's FreshDatabase and SampleMachine set up.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TorsaRo.Tests
{
	public class DatabaseTests
	{
		[Fact]
		public void FirstStartRebuildsTheDatabaseFromTheTemplate()
		{
			// The connection is closed first, so the database file is no longer in use when it is
			// deleted.
			DbControl.Close();
			File.Delete(Application.StartupPath + "/Data/FstDb.sdf");
			Assert.False(DbControl.DBCheck());
			bool firstRun = false;
			// Only the template check's success is asserted; the firstRun value it fills in is not
			// checked before DBInit rebuilds the file.
			Assert.True(DbControl.DBTmpCheck(ref firstRun));
			Assert.True(DbControl.DBInit(Application.StartupPath));
			Assert.True(DbControl.DBCheck());
		}

		[Fact]
		public void MachineIsInsertedListedReadBackAndDeleted()
		{
			// Stored where the decimal separator is a comma, read back anywhere.
			FST_Data mac = null;
			// Only the machine's building runs in the German culture; the asserts below run in the
			// test's own culture.
			TestEnv.InGermanCulture(() => mac = TestEnv.SampleMachine());
			Assert.Equal(0.1f, mac.m_Info.m_ComTp1[0].m_X.m_fLsb);
			Assert.Equal("Ig MAP 4", mac.m_Info.m_Tp2.m_strMap4Name_E);
			Assert.Equal(-2, mac.m_Base.m_Tp1.m_arMap2Data[0]);
			Assert.Equal(-15, mac.m_Info.m_Tp8.m_arLowerLimit[0]);
			// The stored model code maps back to the id the machine was inserted under.
			Assert.Equal(mac.m_Info.m_Mac.m_nMacId, DbControl.ModelCodeToMacId(mac.m_Info.m_Mac.m_arModelCode));

			Assert.True(DbControl.DeleteMachine(mac.m_Info.m_Mac.m_nMacId));
			List<MachineInfo> list = new List<MachineInfo>();
			DbControl.GetMachineList(list);
			Assert.Empty(list);
		}

		[Fact]
		public void DataSetIsSavedListedOverwrittenAndDeleted()
		{
			FST_Data mac = TestEnv.SampleMachine();
			int macId = mac.m_Info.m_Mac.m_nMacId;
			List<CommonData> list = new List<CommonData>();
			DbControl.GetCmnDataList(macId, list);
			DbControl.DeleteUserData(list.Last().m_nDataId);

			mac.m_User.CopyFrom(mac.m_Base);
			// With a data id of -1, UpdateUserData adds a new set. Once the real id is set further
			// down, the same call overwrites that set.
			mac.m_User.m_Com.m_nDataId = -1;
			mac.m_User.m_Com.m_nSetId = DbControl.GetNextSetId(macId);
			mac.m_User.m_Com.DataName = "Mine";
			mac.m_User.m_Tp1.m_arMap1Data[3] = -7;
			Assert.True(DbControl.UpdateUserData(mac));

			int dataId = -1;
			byte setId = 0;
			// The name is asked as "MINE" but saved as "Mine", so the lookup ignores case; it
			// fills in the id and set id of the match.
			Assert.True(DbControl.CheckDataName(macId, "MINE", ref dataId, ref setId));
			list.Clear();
			DbControl.GetCmnDataList(macId, list);
			Assert.Contains(list, d => d.m_nDataId == dataId && d.DataName == "Mine");

			mac.m_User.m_Com.m_nDataId = dataId;
			mac.m_User.m_Tp1.m_arMap1Data[3] = 9;
			Assert.True(DbControl.UpdateUserData(mac));
			FST_Data read = new FST_Data();
			read.m_Info.m_Mac.m_nMacId = macId;
			// The new FST_Data gets the machine first; the set with that id is then loaded into
			// it.
			Assert.True(DbControl.SelectMachine(read));
			read.m_User.m_Com.m_nDataId = dataId;
			Assert.True(DbControl.SelectUserData(read));
			Assert.Equal(9, read.m_User.m_Tp1.m_arMap1Data[3]);

			Assert.True(DbControl.DeleteUserData(dataId));
			Assert.False(DbControl.CheckDataName(macId, "Mine", ref dataId, ref setId));
		}

		[Fact]
		public void LanguageSettingChoosesTheTextColumn()
		{
			TestEnv.FreshDatabase();
			// The stored language is read back and used. The "Unknown ID" check shows the English
			// lookup found its text, and the inequality shows the Japanese column was used.
			Assert.True(DbControl.SetLanguageSetting(Language.JAPANESE));
			Language.Init(DbControl.GetLanguageSetting());
			string japanese = Language.GetString(StringID.STR_FORM_SELECTMAC_MAC_SELECT);
			Language.Init(Language.ENGLISH);
			string english = Language.GetString(StringID.STR_FORM_SELECTMAC_MAC_SELECT);
			Assert.DoesNotContain("Unknown ID", english);
			Assert.NotEqual(english, japanese);
		}
	}
}
