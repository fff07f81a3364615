/*
 * Drives export and import through the main window and the editor. A data set goes to an .Fsd file
 * and back, shown tabs go to CSV, and a machine goes into a model package that is read back after
 * its database entry and profile folder are removed. Since ShowDialog, message boxes and file
 * dialogs block the caller, Answer.Dialogs must be armed before the click that opens them. Each
 * answer is one queued step, taken in the order the dialogs appear. Message box texts collect in
 * the list seen, so an index tells which box said what.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static TorsaRo.Tests.TestEnv;

namespace TorsaRo.Tests
{
	public class FileTests
	{
		[Fact]
		public void DataSetIsExportedToAFileAndImportedBackUnderANewName()
		{
			Form_DataManage form = TestEnv.MainWindow(out FST_Data mac);
			string folder = NewFolder();
			form.ExportFolder = folder;
			string name = null;
			List<string> seen = new List<string>();
			Answer.Dialogs(
				f =>
				{
					// Row 2 of the export list is checked; its second cell holds the set's name,
					// which the file is named after.
					DataGridViewRow row = ((Form_SelExportData)f).dgvExportData.Rows[2];
					row.Cells["ColCheckBox"].Value = true;
					name = (string)row.Cells[1].Value;
					Answer.Click(f, "btnOK");
				},
				Answer.Box(DialogResult.OK, seen),
				Answer.Box(DialogResult.No, seen));
			Answer.Click(form, "btnDataEx");

			string file = folder + "/" + name + ".Fsd";
			FST_Data read = new FST_Data();
			read.m_Info.m_Mac.m_nMacId = mac.m_Info.m_Mac.m_nMacId;
			Assert.True(DbControl.SelectMachine(read));
			// Read needs the machine's info first, which SelectMachine put into read.
			Assert.Equal(ReadError.NoErr, read.Read(file));
			Assert.Equal(name, read.m_User.m_Com.DataName);
			Assert.Equal(34, read.m_User.m_Tp4.m_nItemData);

			// Contents equal to a listed data set are not imported again; that set is selected.
			ComboBox sets = Field<ComboBox>(form, "cbDataList");
			sets.SelectedIndex = 0;
			// The import's message box lands at seen[2], after the two boxes kept during the
			// export.
			Answer.Dialogs(Answer.File(file), Answer.Box(DialogResult.OK, seen));
			Answer.Click(form, "btnDataIm");
			Assert.Contains(name, seen[2]);
			// Index 0 moves to 2, the exported set, and the list keeps its 30 sets since nothing
			// was added.
			Assert.Equal(2, sets.SelectedIndex);
			Assert.Equal(30, sets.Items.Count);

			// A file that is no setting data file is refused as such.
			File.WriteAllText(folder + "/notes.txt", "plain text");
			Answer.Dialogs(Answer.File(folder + "/notes.txt"), Answer.Box(DialogResult.OK, seen));
			Answer.Click(form, "btnDataIm");
			// Box puts the form's type name in front of the text, hence the prefix.
			Assert.Equal("MessageBoxForm: \"notes.txt\" is not a setting data file.", seen[3]);

			// The same name with other contents asks to overwrite; No leads to a new name.
			read.m_User.m_Tp4.m_nItemData = 99;
			Assert.True(read.Write(file));
			// Four dialogs in order: the file, the overwrite question answered No (seen[4]), the
			// name dialog given "Imported", then a closing box.
			Answer.Dialogs(
				Answer.File(file),
				Answer.Box(DialogResult.No, seen),
				f => { Field<TextBox>(f, "txtDataName").Text = "Imported"; Answer.Click(f, "btnOK"); },
				Answer.Box(DialogResult.OK, seen));
			Answer.Click(form, "btnDataIm");

			int dataId = -1;
			byte setId = 0;
			Assert.True(DbControl.CheckDataName(mac.m_Info.m_Mac.m_nMacId, "Imported", ref dataId, ref setId));
			read.m_User.m_Com.m_nDataId = dataId;
			Assert.True(DbControl.SelectUserData(read));
			Assert.Equal(99, read.m_User.m_Tp4.m_nItemData);
			Assert.Equal("Imported", sets.Text);
			Assert.Equal(31, sets.Items.Count);
			Assert.Contains(name, seen[4]);
			form.Close();
			Directory.Delete(folder, true);
		}

		[Fact]
		public void ShownTabsMarkedForExportAreWrittenToCsv()
		{
			FST_Data mac = TestEnv.SampleMachine();
			List<CommonData> list = new List<CommonData>();
			DbControl.GetCmnDataList(mac.m_Info.m_Mac.m_nMacId, list);
			mac.m_User.m_Com.CopyFrom(list[2]);
			Assert.True(DbControl.SelectUserData(mac));
			// Export flag 4 cleared drops Tab 5 from the CSV while Tab 6 stays.
			mac.m_TabExport.m_arEXCType[4] = 0;
			Form_EditMain edit = new Form_EditMain { Edit_Data = mac };
			edit.Show();
			Application.DoEvents();

			string folder = NewFolder();
			List<string> seen = new List<string>();
			Answer.Dialogs(Answer.File(folder + "/tabs.csv"), Answer.Box(DialogResult.OK, seen));
			Answer.Click(edit, "btnCsvExport");
			edit.Close();

			List<string> lines = new List<string>(File.ReadAllLines(folder + "/tabs.csv"));
			Assert.Equal("Model,2011--NX7A--PGM-FI/IG", lines[0]);
			Assert.Equal("Data Name,UserData1_2", lines[1]);
			int tab4 = lines.IndexOf("Tab,Tab 4");
			Assert.Equal(new[] { ",SFTIND", ",3400,(r/min)" }, lines.GetRange(tab4 + 1, 2));
			Assert.DoesNotContain("Tab,Tab 5", lines);
			Assert.Contains("Tab,Tab 6", lines);
			// A common map's unit labels hold line breaks; each stays on its CSV row.
			int map = lines.IndexOf(",ExtraMap1-1");
			Assert.StartsWith(",,1.0 UNIT,0.100 C,X1,", lines[map + 2]);
			Assert.Single(seen);
			Directory.Delete(folder, true);
		}

		[Fact]
		public void MachineIsExportedAsAModelPackageThatReadsBack()
		{
			Form_DataManage form = TestEnv.MainWindow(out FST_Data mac);
			string profiles = Application.StartupPath + "/Profiles";
			// A profile folder with a DBC file goes into the package. After the folder is deleted,
			// reading the package writes the same text back.
			Directory.CreateDirectory(profiles + "/2011-NX7A");
			File.WriteAllText(profiles + "/2011-NX7A/default.dbc", "BO_ 1 M: 8 ECU");
			string file = NewFolder() + "/NX7A.HMPK";
			form.ModelFileExportFolder = Path.GetDirectoryName(file);
			List<string> seen = new List<string>();
			Answer.Dialogs(Answer.File(file), Answer.Box(DialogResult.OK, seen));
			Answer.Click(form, "menuFile_ExportMac");
			form.Close();
			Assert.Single(seen);

			// The package reads back once the machine and its profile are gone: settings and DBC.
			DbControl.Open();
			Assert.True(DbControl.DeleteMachine(mac.m_Info.m_Mac.m_nMacId));
			Directory.Delete(profiles, true);
			MacZipControl mc = new MacZipControl(Path.GetDirectoryName(file));
			// Reading the package opens a file dialog, answered with the package's path.
			Answer.Dialogs(Answer.File(file));
			Assert.True(mc.OpenZALLALORModelPackage());
			Assert.Equal("NX7A", mc.FstData.m_Info.m_Mac.m_strMacName);
			Assert.Equal(new DateTime(2011, 1, 1), mc.FstData.m_Info.m_Mac.m_dtModelYear);
			Assert.Equal(-2, mc.FstData.m_Base.m_Tp1.m_arMap2Data[0]);
			Assert.Equal("BO_ 1 M: 8 ECU", File.ReadAllText(profiles + "/2011-NX7A/default.dbc"));
			Directory.Delete(profiles, true);
			Directory.Delete(Path.GetDirectoryName(file), true);
		}
	}

	/// <summary>
	/// Answers the modal dialogs that come up next (ShowDialog, message boxes and file dialogs
	/// block the caller), one step each, in order.
	/// </summary>
	internal static class Answer
	{
		/// <summary>
		/// Polls the open forms every 50 ms. The first modal, visible form that was not the last
		/// one handled gets the next step.
		/// </summary>
		public static void Dialogs(params Action<Form>[] steps)
		{
			// done stops a dialog that is still closing from being answered twice.
			Queue<Action<Form>> queue = new Queue<Action<Form>>(steps);
			Form done = null;
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f.Modal && f.Visible && f != done)
					{
						done = f;
						if (queue.Count == 1)
						{
							// The timer is disposed as the last step is taken, so no later dialog
							// is answered.
							timer.Dispose();
						}
						queue.Dequeue()(f);
						// One step per tick; leaving the loop also keeps it off OpenForms while
						// the step closes a form.
						return;
					}
				}
			};
			timer.Start();
		}

		/// <summary>Closes a message box with the given answer and keeps its text.</summary>
		public static Action<Form> Box(DialogResult answer, List<string> seen)
		{
			// The text comes from the message box form's private msgbox_text field.
			return f => { seen.Add(f.GetType().Name + ": " + Field<string>(f, "msgbox_text")); f.DialogResult = answer; };
		}

		/// <summary>Closes an open or save file dialog as if path were chosen.</summary>
		public static Action<Form> File(string path)
		{
			return f =>
			{
				// The private "owner" field holds the FileDialog behind the form; its FileName is
				// set before the form closes with OK.
				FileDialog dlg = Field<FileDialog>(f, "owner");
				dlg.FileName = path;
				// Keeps its closing from counting as Cancel.
				typeof(FileDialog).GetField("disable_form_closed_event", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dlg, true);
				f.DialogResult = DialogResult.OK;
			};
		}

		/// <summary>
		/// The named field may be a tool strip item, such as a menu entry, or a button; both are
		/// pressed by PerformClick.
		/// </summary>
		public static void Click(object form, string name)
		{
			object c = Field<object>(form, name);
			if (c is ToolStripItem)
			{
				((ToolStripItem)c).PerformClick();
			}
			else
			{
				((Button)c).PerformClick();
			}
		}

	}
}
