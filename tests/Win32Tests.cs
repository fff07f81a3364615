using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CustomControl;
using Xunit;
using static TorsaRo.Tests.TestEnv;

namespace TorsaRo.Tests
{
	/// <summary>
	/// Jobs that go through Windows calls (stubs/win32 under Mono): the input popups hand their
	/// value to their owner by SendMessage (the area popup is in EditTests), and the editor's tab
	/// control forwards Ctrl+C / Ctrl+V to the form on its page. Each runs in the edit window over the sample machine's data set.
	/// </summary>
	public class Win32Tests
	{
		[Fact]
		public void CtrlCThenCtrlVOnTheMapTabCopiesACellRange()
		{
			using (new Answers())
			InEditor(0, (main, edit) =>
			{
				DataGridMapCustom dgv = Field<DataGridMapCustom>(Page<Form1_FiMap>(edit), "DgvMapData");
				sbyte[] map = edit.Edit_Data.m_User.m_Tp1.m_arMap1Data;
				int[] from = { dgv.CellToIndex(1, 1), dgv.CellToIndex(2, 1), dgv.CellToIndex(1, 2), dgv.CellToIndex(2, 2) };
				for (int i = 0; i < 4; i++)
				{
					map[from[i]] = (sbyte)(5 + i);
					dgv.SetMapGridData(1 + i % 2, 1 + i / 2);
				}
				// The key press goes to the tab control, its release (WM_KEYUP) to the grid.
				dgv.SetSelection(1, 1, 2, 2);
				Key(edit, dgv, Keys.C);
				Click(dgv, Cell(dgv, 4, 4), MouseButtons.Left);
				Key(edit, dgv, Keys.V);
				Click(dgv, Cell(dgv, 7, 7), MouseButtons.Left);

				Assert.Equal(new sbyte[] { 5, 6, 7, 8 }, from.Select(i => map[i]));
				Assert.Equal(new sbyte[] { 5, 6, 7, 8 }, new[] { map[dgv.CellToIndex(4, 4)], map[dgv.CellToIndex(5, 4)], map[dgv.CellToIndex(4, 5)], map[dgv.CellToIndex(5, 5)] });
			});
		}

		[Fact]
		public void ValueChosenInTheItemPopupArrivesInTheItem()
		{
			using (new Answers())
			InEditor(0, (main, edit) =>
			{
				Form12_CommonItem items = Page<Form12_CommonItem>(edit);
				// A right click on the value box brings up the program's menu. Mono's own text box
				// menu, should it come up instead, runs a loop of its own; it is closed.
				TextBox box = Field<TextBox[]>(items, "m_txtItem")[0];
				using (Timer guard = new Timer { Interval = 200 })
				{
					guard.Tick += (s, e) =>
					{
						object own = Field<object>(box, "context_menu");
						own?.GetType().GetMethod("Hide", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(own, null);
					};
					guard.Start();
					Click(box, new Point(5, 5), MouseButtons.Right);
				}
				Assert.True(box.ContextMenuStrip.Visible);
				box.ContextMenuStrip.Items[0].PerformClick();
				Form_LimitInput popup = Application.OpenForms.OfType<Form_LimitInput>().Single(f => f.Visible);
				TrackBar slider = Field<TrackBar>(popup, "tbLimitH");
				slider.Value = slider.Maximum;
				Field<Button>(popup, "btnEnter").PerformClick();

				Assert.Equal((byte)slider.Maximum, edit.Edit_Data.m_User.m_ComTp3[Field<int>(items, "m_nOrderId")].m_arItemData[0]);
			});
		}
	}
}
