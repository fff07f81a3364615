using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static TorsaRo.Tests.TestEnv;

namespace TorsaRo.Tests
{
	/// <summary>
	/// The ECU over CAN: the stand-in adapter with the stand-in ECU behind it, whose machine is
	/// stubs/Kvaser.CanLib/ecu.txt. Message boxes are answered OK and kept; the data name dialog
	/// is answered by m_NameDialog (cancelled unless a test says otherwise).
	/// </summary>
	public class CanTests : IDisposable
	{
		private readonly List<string> m_Messages = new List<string>();
		private readonly Timer m_Timer = new Timer { Interval = 50 };
		private Action<Form_InputDataName> m_NameDialog = f => f.DialogResult = DialogResult.Cancel;

		public CanTests()
		{
			CommonFunc.ecuCommLine = CommonFunc.EcuCommType.CAN;
			Type box = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic);
			m_Timer.Tick += (s, e) =>
			{
				List<Form> forms = new List<Form>();
				foreach (Form f in Application.OpenForms)
				{
					forms.Add(f);
				}
				foreach (Form f in forms)
				{
					if (!f.Visible || f.DialogResult != DialogResult.None)
					{
						continue;
					}
					if (box.IsInstanceOfType(f))
					{
						m_Messages.Add((string)box.GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
						f.DialogResult = DialogResult.OK;
					}
					else if (f is Form_InputDataName)
					{
						m_NameDialog((Form_InputDataName)f);
					}
				}
			};
			m_Timer.Start();
		}

		public void Dispose()
		{
			m_Timer.Dispose();
			CommonFunc.ecuCommLine = CommonFunc.EcuCommType.NONE;
		}

		[Fact]
		public void MachineIsRegisteredFromTheEcu()
		{
			TestEnv.FreshDatabase();
			// On an empty database the main window asks for a machine; it is added from the ECU.
			// Added a second time, the machine is refused as already registered.
			TestEnv.OnDialog<Form_SelectMac>(f =>
			{
				Call(f, "btnAdd_Click", null, EventArgs.Empty);
				Call(f, "btnAdd_Click", null, EventArgs.Empty);
				Assert.Contains("This model is already registered.", m_Messages);
				Call(f, "btnDecision_Click", null, EventArgs.Empty);
				f.Close();
			});
			using (Form_DataManage form = new Form_DataManage())
			{
				form.Show();
				Application.DoEvents();
				Assert.Equal("TEST-MC 250", form.m_macNow.m_strMacName);
				form.Close();
			}

			DbControl.Open();
			List<MachineInfo> list = new List<MachineInfo>();
			Assert.True(DbControl.GetMachineList(list));
			FST_Data mac = new FST_Data();
			mac.m_Info.m_Mac.m_nMacId = Assert.Single(list).m_nMacId;
			Assert.True(DbControl.SelectMachine(mac));
			Assert.Equal(new byte[] { 0x4D, 0x43, 0x01, 0x00 }, mac.m_Info.m_Mac.m_arModelCode);
			Assert.Equal(2024, mac.m_Info.m_Mac.m_dtModelYear.Year);
			Assert.Equal("Map  1", mac.m_Info.m_Tp1.m_strMap1Name_E);
			Assert.Equal("Item 1", mac.m_Info.m_Tp4.m_strItemName_E);
		}

		[Fact]
		public void DataSetWrittenToTheEcuIsReadBackIntoANewDataSet()
		{
			FST_Data mac = EcuMachine(false);
			int nMacId = mac.m_Info.m_Mac.m_nMacId;
			// A data set unlike the machine's base data and the data in the ECU.
			mac.m_User.CopyFrom(mac.m_Base);
			mac.m_User.m_Com.m_nDataId = -1;
			mac.m_User.m_Com.m_nSetId = DbControl.GetNextSetId(nMacId);
			mac.m_User.m_Com.DataName = "Sent";
			mac.m_User.m_Com.m_arNeGridData[1] = 0x35;
			mac.m_User.m_Tp1.m_arMap1Data[7] = -9;
			mac.m_User.m_Tp4.m_nItemData = 3;
			Assert.True(DbControl.UpdateUserData(mac));
			OnMainWindow(mac.m_User.m_Com.m_nDataId, "btnTranSt_Click");

			// The sent set leaves the database, so that the read is not taken for it.
			Assert.True(DbControl.DeleteUserData(mac.m_User.m_Com.m_nDataId));
			m_NameDialog = f =>
			{
				Field<TextBox>(f, "txtDataName").Text = "Read";
				Call(f, "btnOK_Click", null, EventArgs.Empty);
			};
			OnMainWindow(mac.m_Base.m_Com.m_nDataId, "btnRecvSt_Click");

			List<CommonData> sets = new List<CommonData>();
			Assert.True(DbControl.GetCmnDataList(nMacId, sets));
			CommonData read = sets.Find(d => d.DataName == "Read");
			Assert.NotNull(read);
			FST_Data back = new FST_Data();
			back.m_Info = mac.m_Info;
			back.m_User.m_Com.CopyFrom(read);
			Assert.True(DbControl.SelectUserData(back));
			Assert.True(back.m_User.Compare(mac.m_User, mac.m_Info));
		}

		[Fact]
		public void ReadIsRefusedWhenTheEcuHoldsAnotherModel()
		{
			FST_Data mac = EcuMachine(true);
			OnMainWindow(mac.m_Base.m_Com.m_nDataId, "btnRecvSt_Click");
			OnMainWindow(mac.m_Base.m_Com.m_nDataId, "btnTranSt_Click");

			// The messages name the ECU's machine, read with its own name length and unit category.
			Assert.Contains(Language.GetString(StringID.STR_MSG_COMM_MACAUTHENT_ERR).Replace("%s", "2024 --- TEST-MC 250 --- "), m_Messages);
			Assert.Contains(Language.GetString(StringID.STR_MSG_COMM_MACAUTHENT_ERR2).Replace("%s", "2024 --- TEST-MC 250 --- "), m_Messages);
			List<CommonData> sets = new List<CommonData>();
			Assert.True(DbControl.GetCmnDataList(mac.m_Info.m_Mac.m_nMacId, sets));
			Assert.Single(sets);
		}

		/// <summary>
		/// A fresh database holding the machine read from the ECU, its model code changed if asked.
		/// </summary>
		private static FST_Data EcuMachine(bool bOtherModel)
		{
			TestEnv.FreshDatabase();
			List<FST_Data> list = new List<FST_Data>();
			Assert.True(new CommunicationUDSonCanFunc(false).GetMachineInfo(list));
			FST_Data mac = Assert.Single(list);
			if (bOtherModel)
			{
				mac.m_Info.m_Mac.m_arModelCode[3] ^= 1;
				mac.m_Info.m_Mac.m_strMacName += "X";
				mac.m_Info.m_Mac.m_nUnitCategory = 1;
				mac.m_Info.m_Mac.m_strUnitName = "MAIN UNIT";
			}
			Assert.True(DbControl.InsertMachine(mac));
			return mac;
		}

		/// <summary>
		/// Opens the main window on data set nDataId, presses one of its buttons and closes it.
		/// </summary>
		private static void OnMainWindow(int nDataId, string strButtonClick)
		{
			Assert.True(DbControl.SetPrevDataId(nDataId));
			using (Form_DataManage form = new Form_DataManage())
			{
				form.Show();
				Application.DoEvents();
				Call(form, strButtonClick, null, EventArgs.Empty);
				form.Close();
			}
			DbControl.Open();
		}
	}
}
