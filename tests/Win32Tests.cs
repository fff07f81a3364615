using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using CustomControl;
using Xunit;

namespace TorsaRo.Tests
{
	/// <summary>
	/// Jobs that go through Windows calls (stubs/win32 under Mono): the input popups hand their
	/// value to their owner by SendMessage, and the editor's tab control forwards Ctrl+C / Ctrl+V
	/// to the form on its page. Each runs in the edit window over the sample machine's data set.
	/// </summary>
	public class Win32Tests
	{
		[Fact]
		public void CtrlCThenCtrlVOnTheMapTabCopiesACellRange()
		{
			InEditor(edit =>
			{
				TabCtrol tab = Get<TabCtrol>(edit, "tabControl");
				DataGridMapCustom dgv = Get<DataGridMapCustom>(Page<Form1_FiMap>(edit), "DgvMapData");
				sbyte[] map = edit.Edit_Data.m_User.m_Tp1.m_arMap1Data;
				int[] from = { dgv.CellToIndex(1, 1), dgv.CellToIndex(2, 1), dgv.CellToIndex(1, 2), dgv.CellToIndex(2, 2) };
				for (int i = 0; i < 4; i++)
				{
					map[from[i]] = (sbyte)(5 + i);
					dgv.SetMapGridData(1 + i % 2, 1 + i / 2);
				}
				dgv.SetSelection(1, 1, 2, 2);
				Call(tab, "ProcessCmdKey", new Message(), Keys.Control | Keys.C);
				dgv.SetActiveCell(4, 4);
				dgv.SetSelection(4, 4, 4, 4);
				Call(tab, "ProcessCmdKey", new Message(), Keys.Control | Keys.V);

				Assert.Equal(new sbyte[] { 5, 6, 7, 8 }, new[] { map[dgv.CellToIndex(4, 4)], map[dgv.CellToIndex(5, 4)], map[dgv.CellToIndex(4, 5)], map[dgv.CellToIndex(5, 5)] });
			});
		}

		[Fact]
		public void ValueChosenInTheItemPopupArrivesInTheItem()
		{
			InEditor(edit =>
			{
				Form12_CommonItem items = Page<Form12_CommonItem>(edit);
				Get<TextBox[]>(items, "m_txtItem")[0].ContextMenuStrip.Items[0].PerformClick();
				Form_LimitInput popup = Open<Form_LimitInput>();
				TrackBar slider = Get<TrackBar>(popup, "tbLimitH");
				slider.Value = slider.Maximum;
				Get<Button>(popup, "btnEnter").PerformClick();

				Assert.Equal((byte)slider.Maximum, edit.Edit_Data.m_User.m_ComTp3[Get<int>(items, "m_nOrderId")].m_arItemData[0]);
			});
		}

		[Fact]
		public void ValueSetOnABlockThroughTheAreaPopupFillsTheBlock()
		{
			InEditor(edit =>
			{
				Form1_FiMap fi = Page<Form1_FiMap>(edit);
				DataGridMapCustom dgv = Get<DataGridMapCustom>(fi, "DgvMapData");
				dgv.SetActiveCell(2, 3);
				dgv.SetSelection(2, 3, 3, 4);
				Call(fi, "menuItem_AreaSet_Click", null, EventArgs.Empty);
				Form_ScrollInputArea popup = Open<Form_ScrollInputArea>();
				popup.Current_Value = 9;
				Get<Button>(popup, "btnEnter").PerformClick();

				sbyte[] map = edit.Edit_Data.m_User.m_Tp1.m_arMap1Data;
				Assert.Equal(new sbyte[] { 9, 9, 9, 9 }, new[] { map[dgv.CellToIndex(2, 3)], map[dgv.CellToIndex(3, 3)], map[dgv.CellToIndex(2, 4)], map[dgv.CellToIndex(3, 4)] });
				Assert.Equal(0, map[dgv.CellToIndex(4, 4)]);
			});
		}

		/// <summary>
		/// Opens the edit window from the main window as its Edit button does, runs test in it,
		/// then closes it; message boxes on the way are answered Yes (OK).
		/// </summary>
		private static void InEditor(Action<Form_EditMain> test)
		{
			Type box = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic);
			Exception failure = null;
			FST_Data mac;
			using (Form_DataManage main = TestEnv.MainWindow(out mac))
			using (Timer boxes = new Timer { Interval = 50 })
			{
				boxes.Tick += (s, e) =>
				{
					foreach (Form f in Application.OpenForms)
					{
						if (box.IsInstanceOfType(f) && f.Visible && f.DialogResult == DialogResult.None)
						{
							f.DialogResult = DialogResult.Yes;
							return;
						}
					}
				};
				boxes.Start();
				TestEnv.OnDialog<Form_EditMain>(edit =>
				{
					try
					{
						test(edit);
					}
					catch (Exception ex)
					{
						failure = ex;
					}
					edit.Close();
				});
				Call(main, "btnEditSt_Click", null, EventArgs.Empty);
				main.Close();
			}
			if (failure != null)
			{
				ExceptionDispatchInfo.Capture(failure).Throw();
			}
		}

		private static T Page<T>(Form_EditMain edit) where T : Control
		{
			TabCtrol tab = Get<TabCtrol>(edit, "tabControl");
			foreach (TabPage page in tab.TabPages)
			{
				if (page.Controls[0] is T)
				{
					tab.SelectedTab = page;
					Application.DoEvents();
					return (T)page.Controls[0];
				}
			}
			throw new InvalidOperationException(typeof(T).Name);
		}

		private static T Open<T>() where T : Form
		{
			foreach (Form f in Application.OpenForms)
			{
				if (f is T && f.Visible)
				{
					return (T)f;
				}
			}
			throw new InvalidOperationException(typeof(T).Name);
		}

		private static T Get<T>(object o, string field)
		{
			return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		private static object Call(object o, string method, params object[] args)
		{
			return o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
		}
	}
}
