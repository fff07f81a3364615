/*
 * Drives dialogs end to end: scroll input on a map cell, choosing and deleting machines, exporting
 * a machine package and adding it back, and exporting the chosen data sets. Because ShowDialog
 * blocks the test, the answers are queued beforehand on 50 ms timers that find the window by its
 * class name. The timers fire inside the dialog's own message loop. Each test starts from a fresh
 * database holding the sample machine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CustomControl;
using Xunit;
using static TorsaRo.Tests.TestEnv;

namespace TorsaRo.Tests
{
	public class UiDialogTests
	{
		static T Find<T>(Control parent, string name) where T : Control
		{
			// The search goes through all descendants. If no control has that name, indexing [0]
			// throws.
			return (T)parent.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Runs action on the next visible window whose class is named typeName (Mono's message
		/// boxes and file dialogs, which are not public types).
		/// </summary>
		static void OnWindow(string typeName, Action<Form> action)
		{
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && x.GetType().Name == typeName);
				if (f == null)
					return;
				// The timer is disposed before the action runs, so the action runs once even if it
				// opens another modal loop.
				timer.Dispose();
				action(f);
			};
			timer.Start();
		}

		/// <summary>
		/// Answers every message box with the button named answer, or OK where it has none.
		/// </summary>
		static Timer AnswerMessages(string answer)
		{
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				// The list is copied first because clicking a button closes the box, which changes
				// OpenForms while it is being walked.
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible && x.GetType().Name == "MessageBoxForm").ToList())
				{
					Button[] buttons = f.Controls.OfType<Button>().ToArray();
					(buttons.FirstOrDefault(b => b.Text == answer) ?? buttons.First(b => b.Text == "OK")).PerformClick();
				}
			};
			timer.Start();
			return timer;
		}

		/// <summary>
		/// Types path into the next file dialog and confirms it.
		/// </summary>
		static void OnFileDialog(string path)
		{
			OnWindow("DialogForm", f =>
			{
				// The editable combo box is the file name field; the other combo boxes are
				// drop-down lists.
				f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = path;
				f.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
			});
		}

		[Fact]
		public void MapCellIsSetThroughTheScrollInput()
		{
			FST_Data mac = TestEnv.SampleMachine();
			// The user set starts as a copy of the base set, so that the edited cell holds a known
			// value.
			mac.m_User.CopyFrom(mac.m_Base);
			Form_EditMain host = new Form_EditMain { Edit_Data = mac };
			host.Show();
			Form1_FiMap fi = Find<Form1_FiMap>(host, "Form1_FiMap");
			DataGridMapCustom grid = Find<DataGridMapCustom>(fi, "DgvMapData");
			grid.SetSelection(3, 3, 3, 3);
			// The grid cell (3,3) maps to one index in the flat map array; both the slider and the
			// result are checked through that index.
			int idx = grid.CellToIndex(3, 3);
			((ToolStripMenuItem)typeof(Form1_FiMap).GetField("menuItem_SclInput", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fi)).PerformClick();

			Form_ScrollInputMap input = Application.OpenForms.OfType<Form_ScrollInputMap>().Single();
			TrackBar slider = Find<TrackBar>(input, "tbValue");
			// The popup opens with its slider at the cell's current value.
			Assert.Equal(mac.m_User.m_Tp1.m_arMap1Data[idx], slider.Value);
			// Minimum + 1 is a value other than the slider's start; confirming with Enter writes
			// it back into the user map.
			slider.Value = slider.Minimum + 1;
			Find<Button>(input, "btnEnter").PerformClick();
			Assert.Equal(slider.Minimum + 1, mac.m_User.m_Tp1.m_arMap1Data[idx]);
			host.Dispose();
		}

		[Fact]
		public void MachineChosenInTheListBecomesTheMainWindowsMachine()
		{
			FST_Data mac;
			Form_DataManage main = TestEnv.MainWindow(out mac);
			mac.m_Info.m_Mac.m_strMacName = "Other";
			mac.m_Info.m_Mac.m_dtModelYear = new DateTime(2031, 1, 1);
			// The same FST_Data, renamed and with another model year, is inserted as a second
			// machine. The assertion further down expects mac to carry the new machine's id
			// afterwards.
			Assert.True(DbControl.InsertMachine(mac));

			TestEnv.OnDialog<Form_SelectMac>(dlg =>
			{
				// The second list entry is expected to be the inserted machine.
				Find<ListView>(dlg, "lvMacList").Items[1].Selected = true;
				Find<Button>(dlg, "btnDecision").PerformClick();
			});
			Find<Button>(main, "btnMacChg").PerformClick();
			Assert.Equal(mac.m_Info.m_Mac.m_nMacId, main.m_macNow.m_nMacId);
			Assert.Equal("Other", Find<Label>(main, "lblMacName").Text);
			main.Close();
		}

		[Fact]
		public void MachineIsDeletedAfterTheQuestion()
		{
			FST_Data mac = TestEnv.SampleMachine();
			Form_SelectMac dlg = new Form_SelectMac { SeletedMac = mac.m_Info.m_Mac };
			dlg.Show();
			ListView list = Find<ListView>(dlg, "lvMacList");
			list.Items[0].Selected = true;
			// The deletion question is answered Yes; disposing the timer stops the answers after
			// the click.
			using (AnswerMessages("Yes"))
			{
				Find<Button>(dlg, "btnDelete").PerformClick();
			}
			Assert.Empty(list.Items);
			// With no machine left, GetMachineList reports false.
			Assert.False(DbControl.GetMachineList(new List<MachineInfo>()));
			// The machine passed in is gone, so closing the dialog leaves no machine chosen.
			dlg.Close();
			Assert.Equal(DialogResult.No, dlg.DialogResult);
		}

		[Fact]
		public void ExportedModelPackageIsAddedBackWithItsData()
		{
			FST_Data mac;
			Form_DataManage main = TestEnv.MainWindow(out mac);
			// The package goes into a fresh temporary folder, and that folder is later expected as
			// the main window's model import folder.
			string package = Path.Combine(NewFolder(), "model.HMPK");
			using (AnswerMessages("OK"))
			{
				OnFileDialog(package);
				((ToolStripMenuItem)Find<MenuStrip>(main, "menuMain").Items["menuFile"]).DropDownItems["menuFile_ExportMac"].PerformClick();
				Assert.True(File.Exists(package));
				// Deleting the machine makes the re-added package the only machine in the
				// database.
				Assert.True(DbControl.DeleteMachine(mac.m_Info.m_Mac.m_nMacId));

				// m_MainForm links the dialog to the main window, whose ModelFileImportFolder is
				// checked after the file is added.
				Form_SelectMac dlg = new Form_SelectMac { m_MainForm = main, SeletedMac = new MachineInfo() };
				dlg.Show();
				OnFileDialog(package);
				Find<Button>(dlg, "btnAddByFile").PerformClick();
				Assert.Single(Find<ListView>(dlg, "lvMacList").Items);
			}
			List<MachineInfo> list = new List<MachineInfo>();
			Assert.True(DbControl.GetMachineList(list));
			FST_Data back = new FST_Data();
			back.m_Info.m_Mac.m_nMacId = list.Single().m_nMacId;
			Assert.True(DbControl.SelectMachine(back));
			Assert.Equal(mac.m_Info.m_Mac.m_strMacName, back.m_Info.m_Mac.m_strMacName);
			// The base map data must come back unchanged, not just the machine's name.
			Assert.Equal(mac.m_Base.m_Tp1.m_arMap2Data, back.m_Base.m_Tp1.m_arMap2Data);
			Assert.Equal(Path.GetDirectoryName(package), main.ModelFileImportFolder);
			main.Close();
		}

		[Fact]
		public void ChosenDataSetsAreExportedAndTheOthersAreNot()
		{
			FST_Data mac;
			Form_DataManage main = TestEnv.MainWindow(out mac);
			// Exports go to a fresh folder, so that the file of the unchecked set can be proven
			// absent.
			main.ExportFolder = NewFolder();
			List<CommonData> data = new List<CommonData>();
			DbControl.GetCmnDataList(mac.m_Info.m_Mac.m_nMacId, data);

			TestEnv.OnDialog<Form_SelExportData>(dlg =>
			{
				// Only rows 1 and 2 are checked; row 3 stays unchecked.
				dlg.dgvExportData.Rows[1].Cells["ColCheckBox"].Value = true;
				dlg.dgvExportData.Rows[2].Cells["ColCheckBox"].Value = true;
				Find<Button>(dlg, "btnOK").PerformClick();
			});
			// Questions are answered No, and boxes that have only OK get OK.
			using (AnswerMessages("No"))
			{
				Find<Button>(main, "btnDataEx").PerformClick();
			}
			for (int i = 1; i <= 2; i++)
			{
				FST_Data read = new FST_Data();
				read.m_Info.m_Mac.m_nMacId = mac.m_Info.m_Mac.m_nMacId;
				Assert.True(DbControl.SelectMachine(read));
				// Each exported file is named after its data set, with the .Fsd extension, and
				// must read back without error under the same machine.
				Assert.Equal(ReadError.NoErr, read.Read(Path.Combine(main.ExportFolder, data[i].DataName + ".Fsd")));
				Assert.Equal(data[i].DataName, read.m_User.m_Com.DataName);
			}
			Assert.False(File.Exists(Path.Combine(main.ExportFolder, data[3].DataName + ".Fsd")));
			main.Close();
		}
	}
}
