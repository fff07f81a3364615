using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CustomControl;
using Xunit;
using static TorsaRo.Tests.TestEnv;

namespace TorsaRo.Tests
{
	public class EditTests
	{
		[Fact]
		public void EditedDataSetIsSavedUnderANewNameNotUnderNoneOrTheBaseName()
		{
			int idx = 0;
			using (Answers answers = new Answers())
			{
				InEditor(1, (main, ed) =>
				{
					// A value typed into a cell of the Fi map.
					DataGridMapCustom map = Field<DataGridMapCustom>(Page<Form1_FiMap>(ed), "DgvMapData");
					map.SetCellValue(3, 3, "7");
					idx = map.CellToIndex(3, 3);
					TextBox name = Field<TextBox>(ed, "txtDataName");
					Button submit = Field<Button>(ed, "btnSubmit");
					foreach (string refused in new[] { "", "BaseData", "Edited" })
					{
						name.Text = refused;
						submit.PerformClick();
					}
					Assert.Equal("Edited", Field<ComboBox>(main, "cbDataList").Text);
				});
				Assert.Equal(new[] { Language.GetString(StringID.STR_MSG_SAVE_NONAME_WARN), Language.GetString(StringID.STR_MSG_SAVE_BASEDATA_WARN),
					string.Format(Language.GetString(StringID.STR_MSG_SAVE_DATA_OK), "Edited") },
					answers.Said.Where(m => m != Language.GetString(StringID.STR_MSG_SAVE_DATACHECK_WARN)));
			}
			DbControl.Open();
			Assert.Equal(7, Saved("Edited").m_User.m_Tp1.m_arMap1Data[idx]);
			Assert.Equal(0, Saved("UserData1_1").m_User.m_Tp1.m_arMap1Data[idx]);
		}

		[Theory]
		[InlineData(typeof(Form1_FiMap), 5)]
		[InlineData(typeof(Form2_IgMap), -20)]
		[InlineData(typeof(Form10_CommonMap), 5)]
		public void MapBlockIsSetOffsetInterpolatedAndACellReverted(Type tabType, int value)
		{
			using (new Answers())
			InEditor(1, (main, ed) =>
			{
				Form tab = Page(ed, tabType);
				DataGridMapCustom map = Field<DataGridMapCustom>(tab, "DgvMapData");
				double before = double.Parse(map.GetCellValue(4, 4));
				// Columns and rows 2 to 6: value everywhere, +4 on the last column, X interpolation,
				// +4 on the last row, Y interpolation, so that each cell is value + (col - 2) + (row - 2).
				// Each menu comes up by a right click on the block, which keeps it.
				map.SetSelection(2, 2, 6, 6);
				AreaInput(tab, map, "menuItem_AreaSet", value);
				map.SetSelection(6, 2, 6, 6);
				AreaInput(tab, map, "menuItem_OffsetSet", 4);
				map.SetSelection(2, 2, 6, 6);
				Menu(tab, map, "menuItem_InterpolationX");
				map.SetSelection(2, 6, 6, 6);
				AreaInput(tab, map, "menuItem_OffsetSet", 4);
				map.SetSelection(2, 2, 6, 6);
				Menu(tab, map, "menuItem_InterpolationY");
				map.SetSelection(4, 4, 4, 4);
				Menu(tab, map, "menuItem_InitialValueSingle");
				for (int col = 2; col <= 6; col++)
				{
					for (int row = 2; row <= 6; row++)
					{
						Assert.Equal(col == 4 && row == 4 ? before : value + col + row - 4, double.Parse(map.GetCellValue(col, row)));
					}
				}

				// An X point moved and kept (as when saved), then reverted: a change to be saved.
				string point = map.GetCellValue(3, 0);
				map.SetCellValue(3, 0, map.GetCellValue(2, 0));
				Assert.NotEqual(point, map.GetCellValue(3, 0));
				ed.SetModifiedFlg(false);
				map.SetSelection(3, 0, 3, 0);
				Menu(tab, map, "menuItem_InitialValueSingle");
				Assert.Equal(point, map.GetCellValue(3, 0));
				Assert.True(Field<bool>(ed, "m_bModified"));
			});
		}

		[Fact]
		public void MapCellsAreCopiedAndPastedThroughTheContextMenu()
		{
			InEditor(1, (main, ed) =>
			{
				Form1_FiMap tab = Page<Form1_FiMap>(ed);
				DataGridMapCustom map = Field<DataGridMapCustom>(tab, "DgvMapData");
				map.SetCellValue(2, 2, "1");
				map.SetCellValue(3, 2, "2");
				map.SetCellValue(2, 3, "3");
				map.SetCellValue(3, 3, "4");
				map.SetSelection(2, 2, 3, 3);
				Menu(tab, map, "copy2");
				// The target is clicked, pasted to from its menu and left: the values stay.
				Click(map, Cell(map, 5, 5), MouseButtons.Left);
				Menu(tab, map, "paste1");
				Click(map, Cell(map, 8, 8), MouseButtons.Left);
				sbyte[] data = ed.Edit_Data.m_User.m_Tp1.m_arMap1Data;
				Assert.Equal(new sbyte[] { 1, 2, 3, 4 }, new[] { data[map.CellToIndex(5, 5)], data[map.CellToIndex(6, 5)], data[map.CellToIndex(5, 6)], data[map.CellToIndex(6, 6)] });

				// A row shorter than the first leaves the cells it lacks.
				Clipboard.SetText("5\t6\r\n7\r\n");
				Click(map, Cell(map, 5, 5), MouseButtons.Left);
				Menu(tab, map, "paste1");
				Assert.Equal(new sbyte[] { 5, 6, 7, 4 }, new[] { data[map.CellToIndex(5, 5)], data[map.CellToIndex(6, 5)], data[map.CellToIndex(5, 6)], data[map.CellToIndex(6, 6)] });
			});
		}

		[Fact]
		public void EditedDataIsComparedWithItsSavedSetAndTheChangedCellMarked()
		{
			using (Answers answers = new Answers())
			{
				InEditor(1, (main, ed) =>
				{
					Field<DataGridMapCustom>(Page<Form1_FiMap>(ed), "DgvMapData").SetCellValue(3, 3, "7");
					TestEnv.OnDialog<Form_CompareForm>(f =>
					{
						Field<ComboBox>(f, "cbDataList").SelectedIndex = 1;
						Field<Button>(f, "btnExecution").PerformClick();
					});
					Field<Button>(ed, "btnDataCompare").PerformClick();
					TabPage page = Field<TabControl>(ed, "tabCtrlCompare").TabPages.Cast<TabPage>().Single(p => (int)p.Tag == 0);
					DataGridMapCustom map = Field<DataGridMapCustom>(page.Controls[0], "DgvMapData");
					Assert.Equal(Color.Yellow, map.Rows[3].Cells[4].Style.BackColor);
					Assert.NotEqual(Color.Yellow, map.Rows[3].Cells[5].Style.BackColor);
					FormsLieInsideTheirPages(Field<TabControl>(ed, "tabCtrlCompare"));
				});
				Assert.Equal(Language.GetString(StringID.STR_FORM_DIFFERENTDATA), answers.Said.Single());
			}
		}

		[Fact]
		public void TabOptionsAndOrderAreSavedAndReadBack()
		{
			FST_Data mac;
			Form_DataManage main = TestEnv.MainWindow(out mac);
			try
			{
				TestEnv.OnDialog<Form_EditOptions>(opt =>
				{
					// Rows follow the tabs: Tab 3 hidden, Tab 9 to the second row, Tab 1 not exported.
					DataGridView rows = Field<DataGridView>(opt, "dgvTab");
					rows[1, 2].Value = false;
					rows[2, 8].Value = true;
					rows[3, 0].Value = false;
					TestEnv.OnDialog<Form_TabOrder>(order =>
					{
						Field<ListBox>(order, "lstStage1st").SelectedIndex = 1;
						Field<Button>(order, "btnUpEx").PerformClick();
						Field<Button>(order, "btnOk").PerformClick();
					});
					Field<Button>(opt, "btnTabOrder").PerformClick();
					Field<Button>(opt, "btnOk").PerformClick();
				});
				Field<ToolStripMenuItem>(main, "editOptionsToolStripMenuItem").PerformClick();
			}
			finally
			{
				main.Close();
			}
			DbControl.Open();
			FST_Data saved = Saved("UserData1_1");
			Assert.Equal(new byte[] { 2, 1, 0, 3, 4, 5, 6, 7, 14 }, saved.m_TabOrder.m_arEXCType);
			Assert.Equal(new byte[] { 1, 1, 1, 1, 1, 1, 1, 1, 2 }, saved.m_TabLocation.m_arEXCType);
			Assert.Equal(new byte[] { 0, 1, 1, 1, 1, 1, 1, 1, 1 }, saved.m_TabExport.m_arEXCType);
		}

		[Fact]
		public void EveryTabFormLiesInsideItsPage()
		{
			InEditor(1, (main, ed) => FormsLieInsideTheirPages(Field<TabControl>(ed, "tabControl")));
		}

		static void FormsLieInsideTheirPages(TabControl tabs)
		{
			// Each form's window is a child of its page, shown or not: no window lies over the editor.
			foreach (TabPage page in tabs.TabPages)
			{
				Assert.Equal(page.PointToScreen(page.Controls[0].Location), page.Controls[0].PointToScreen(Point.Empty));
			}
			// Each control and grid cell of a form lies inside its page when it is shown.
			foreach (TabPage page in tabs.TabPages)
			{
				tabs.SelectedTab = page;
				Application.DoEvents();
				Form form = (Form)page.Controls[0];
				Rectangle inside = page.RectangleToScreen(page.ClientRectangle);
				foreach (Control c in Inner(form).Where(c => c.Visible))
				{
					Assert.True(inside.Contains(c.RectangleToScreen(c.ClientRectangle)), form.Name + "." + c.Name);
					DataGridView grid = c as DataGridView;
					foreach (DataGridViewCell cell in grid == null ? new DataGridViewCell[0] : grid.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>()).Where(x => x.Visible))
					{
						Rectangle r = grid.GetCellDisplayRectangle(cell.ColumnIndex, cell.RowIndex, false);
						Assert.True(!r.IsEmpty && inside.Contains(grid.RectangleToScreen(r)), form.Name + " cell " + cell.ColumnIndex + "," + cell.RowIndex);
					}
				}
			}
		}

		static IEnumerable<Control> Inner(Control parent)
		{
			return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Inner(c)));
		}

		[Fact]
		public void MapShownIn3DPutsItsValuesIntoTheChartGridOnePerCell()
		{
			InEditor(1, (main, ed) =>
			{
				Form1_FiMap fi = Page<Form1_FiMap>(ed);
				Field<DataGridMapCustom>(fi, "DgvMapData").SetCellValue(3, 3, "7");
				sbyte[] data = Field<sbyte[]>(fi, "m_arActiveData");
				C1.Win.C1Chart3D.Chart3DDataSetGrid grid = null;
				TestEnv.OnDialog<Form_3Dgrh>(g =>
				{
					grid = Field<C1.Win.C1Chart3D.C1Chart3D>(g, "grh3D").ChartGroups[0].ChartData.SetIrGrid;
					g.Close();
				});
				Field<Button>(fi, "btn3DGrh").PerformClick();
				int cols = grid.ColumnCount;
				Assert.Equal(data.Take(cols * grid.RowCount).Select(v => (double)v),
					Enumerable.Range(0, cols * grid.RowCount).Select(k => grid[k % cols, k / cols]));
				Assert.Contains((sbyte)7, data);
			});
		}

		[Fact]
		public void EngineBrakeTabIsBuiltWithOneSliderPerPointAndItsAxisArrow()
		{
			InEditor(1, (main, ed) =>
			{
				Form8_EngBrakeFeel page = Page<Form8_EngBrakeFeel>(ed);
				// The sample machine's table is -10, -5, 0, 5; the end sliders repeat their neighbours.
				Assert.Equal(new[] { -10, -10, -5, 0, 5, 5 }, Field<TrackBar[]>(page, "trackBar").Select(t => t.Value));
				Assert.Contains(Field<TorsaRo.Setting.ArrowLine>(page, "alArrow"), page.Controls.Cast<Control>());
			});
		}

		[Fact]
		public void TableXPointTypedIntoItsCellIsTaken()
		{
			// The sample machine's Form14 table leaves no room between its X points.
			using (new Answers())
			InEditor(1, (main, ed) =>
			{
				DataGridTblCustom tbl = Field<DataGridTblCustom>(Page<Form11_CommonTbl>(ed), "dataTbl");
				// A value between its neighbours, typed and left, is taken.
				string typed = ((int)(double.Parse(tbl.GetCellValue(1, 0)) + double.Parse(tbl.GetCellValue(2, 0))) / 2).ToString();
				Click(tbl, Cell(tbl, 1, 0), MouseButtons.Left);
				tbl.BeginEdit(true);
				tbl.EditingControl.Text = typed;
				Click(tbl, Cell(tbl, 5, 1), MouseButtons.Left);
				Assert.Equal(typed, tbl.GetCellValue(1, 0));
			});
		}

		[Theory]
		[InlineData(typeof(Form11_CommonTbl))]
		[InlineData(typeof(Form14_CommonTbl))]
		public void TableBlockIsSetCopiedAndPastedThroughTheContextMenu(Type tabType)
		{
			using (new Answers())
			InEditor(1, (main, ed) =>
			{
				Form tab = Page(ed, tabType);
				DataGridTblCustom tbl = Field<DataGridTblCustom>(tab, "dataTbl");
				// Each menu comes up by a right click on the block, which keeps it.
				tbl.SetSelection(6, 1, 8, 1);
				AreaInput(tab, tbl, "menuItem_AreaSet", int.MinValue);
				string low = tbl.GetCellValue(6, 1);
				Assert.Equal(new[] { low, low }, new[] { tbl.GetCellValue(7, 1), tbl.GetCellValue(8, 1) });
				// Cells 5 and 6 are copied by Ctrl+C, pasted to 1 and 2 from the menu and to 3 and 4
				// by Ctrl+V (the keys' release goes to the grid); all stay after the target is left.
				string[] copied = { tbl.GetCellValue(5, 1), low };
				tbl.SetSelection(5, 1, 6, 1);
				Key(ed, tbl, Keys.C);
				Click(tbl, Cell(tbl, 1, 1), MouseButtons.Left);
				Menu(tab, tbl, "paste1");
				Click(tbl, Cell(tbl, 3, 1), MouseButtons.Left);
				Key(ed, tbl, Keys.V);
				Assert.False(tbl.IsCurrentCellInEditMode);
				Click(tbl, Cell(tbl, 7, 1), MouseButtons.Left);
				Assert.Equal(copied.Concat(copied), Enumerable.Range(1, 4).Select(c => tbl.GetCellValue(c, 1)));
			});
		}

		/// <summary>
		/// Right-clicks the last cell of the grid's selection and chooses the menu item.
		/// </summary>
		static void Menu(Form tab, DataGridView grid, string menuItem)
		{
			DataGridViewCell last = grid.SelectedCells.Cast<DataGridViewCell>().OrderBy(c => c.RowIndex).ThenBy(c => c.ColumnIndex).Last();
			Click(grid, Cell(grid, last.ColumnIndex - 1, last.RowIndex), MouseButtons.Right);
			Field<ToolStripMenuItem>(tab, menuItem).PerformClick();
		}

		/// <summary>
		/// Opens the area input of the tab from its context menu item and enters value there (the
		/// input keeps it within its range).
		/// </summary>
		static void AreaInput(Form tab, DataGridView grid, string menuItem, int value)
		{
			Menu(tab, grid, menuItem);
			Form_ScrollInputArea input = Application.OpenForms.OfType<Form_ScrollInputArea>().Single();
			input.Current_Value = value;
			Field<Button>(input, "btnEnter").PerformClick();
		}

		/// <summary>
		/// The data set of that name on the sample machine, read from the database.
		/// </summary>
		static FST_Data Saved(string name)
		{
			List<MachineInfo> macs = new List<MachineInfo>();
			Assert.True(DbControl.GetMachineList(macs));
			FST_Data data = new FST_Data();
			data.m_Info.m_Mac.m_nMacId = macs[0].m_nMacId;
			Assert.True(DbControl.SelectMachine(data));
			List<CommonData> list = new List<CommonData>();
			Assert.True(DbControl.GetCmnDataList(macs[0].m_nMacId, list));
			data.m_User.m_Com.CopyFrom(list.Single(d => d.DataName == name));
			Assert.True(DbControl.SelectUserData(data));
			return data;
		}

	}
}
