using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Xunit;

// Windows Forms and the program's one static database connection want one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TorsaRo.Tests
{
	/// <summary>
	/// Starts each test where the program stands after its start-up checks: a database freshly
	/// copied from the template, as the first start makes it.
	/// </summary>
	internal static class TestEnv
	{
		public static void FreshDatabase()
		{
			// Windows left by an earlier test are closed, so that no main window's line check
			// still runs beside this test.
			foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
			{
				form.Close();
			}
			DbControl.Close();
			Assert.True(DbControl.DBInit(Application.StartupPath));
			Assert.True(DbControl.DBCheck());
			DbControl.Open();
		}

		/// <summary>
		/// A fresh database holding the program's own sample machine (Program.test: every template
		/// filled, a base data set and user data sets); returns that machine read back.
		/// </summary>
		public static FST_Data SampleMachine()
		{
			FreshDatabase();
			typeof(DbControl).Assembly.GetType("TorsaRo.Program").GetMethod("test", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
			DbControl.Open();
			List<MachineInfo> list = new List<MachineInfo>();
			Assert.True(DbControl.GetMachineList(list));
			FST_Data mac = new FST_Data();
			mac.m_Info.m_Mac.m_nMacId = list[0].m_nMacId;
			Assert.True(DbControl.SelectMachine(mac));
			return mac;
		}

		/// <summary>
		/// The main window over the sample machine, its data set chosen as when the window was last
		/// closed, so that it opens without asking for a machine.
		/// </summary>
		public static Form_DataManage MainWindow(out FST_Data mac)
		{
			mac = SampleMachine();
			List<CommonData> data = new List<CommonData>();
			Assert.True(DbControl.GetCmnDataList(mac.m_Info.m_Mac.m_nMacId, data));
			Assert.True(DbControl.SetPrevDataId(data[0].m_nDataId));
			Form_DataManage form = new Form_DataManage();
			form.Show();
			Application.DoEvents();
			return form;
		}

		/// <summary>
		/// Runs action once the next modal dialog of type T is up (ShowDialog blocks the caller),
		/// e.g. to press its buttons.
		/// </summary>
		public static void OnDialog<T>(Action<T> action) where T : Form
		{
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f is T && f.Visible)
					{
						timer.Dispose();
						action((T)f);
						return;
					}
				}
			};
			timer.Start();
		}

		public static T Field<T>(object o, string name)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo fi = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
				if (fi != null)
				{
					return (T)fi.GetValue(o);
				}
			}
			throw new MissingFieldException(o.GetType().Name, name);
		}

		/// <summary>
		/// Hands a window message to the control's window procedure, as the host's message loop
		/// hands on real input: a mouse message at point p of its client area, or a key.
		/// </summary>
		public static void Input(Control c, int msg, int wParam, Point p = default(Point))
		{
			Message m = Message.Create(c.Handle, msg, (IntPtr)wParam, (IntPtr)((p.Y << 16) | p.X));
			typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { m });
			Application.DoEvents();
		}

		/// <summary>
		/// A click of the left or right button (WM_xBUTTONDOWN, WM_xBUTTONUP) at point p of c.
		/// </summary>
		public static void Click(Control c, Point p, MouseButtons button)
		{
			bool right = button == MouseButtons.Right;
			Input(c, right ? 0x204 : 0x201, right ? 2 : 1, p);
			Input(c, right ? 0x205 : 0x202, 0, p);
		}

		/// <summary>
		/// The middle of a map or table cell, in the grid's public columns and rows.
		/// </summary>
		public static Point Cell(DataGridView grid, int col, int row)
		{
			Rectangle r = grid.GetCellDisplayRectangle(col + 1, row, false);
			return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
		}

		/// <summary>
		/// Ctrl and key: the press goes to the editor's tab control, the release to the grid.
		/// </summary>
		public static void Key(Form_EditMain ed, DataGridView grid, Keys key)
		{
			Call(Field<TabCtrol>(ed, "tabControl"), "ProcessCmdKey", new Message(), Keys.Control | key);
			Input(grid, 0x101, (int)key);
		}

		/// <summary>
		/// Calls the non-public method of that name that takes as many arguments as given.
		/// </summary>
		public static object Call(object o, string method, params object[] args)
		{
			return o.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
				.First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(o, args);
		}

		/// <summary>
		/// Runs act where the decimal separator is a comma (German), then restores the culture.
		/// </summary>
		public static void InGermanCulture(Action act)
		{
			CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				act();
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		public static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "torsaro-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		/// <summary>
		/// The editor form of type T on its tab page.
		/// </summary>
		public static T Page<T>(Form_EditMain ed) where T : Form
		{
			return (T)Page(ed, typeof(T));
		}

		/// <summary>
		/// The editor form of that type, its tab page chosen.
		/// </summary>
		public static Form Page(Form_EditMain ed, Type type)
		{
			TabControl tabs = Field<TabControl>(ed, "tabControl");
			TabPage page = tabs.TabPages.Cast<TabPage>().Single(p => type.IsInstanceOfType(p.Controls[0]));
			tabs.SelectedTab = page;
			Application.DoEvents();
			return (Form)page.Controls[0];
		}

		/// <summary>
		/// Opens the editor from the main window's edit button on data set dataIndex of the sample
		/// machine, runs act in it, and closes it.
		/// </summary>
		public static void InEditor(int dataIndex, Action<Form_DataManage, Form_EditMain> act)
		{
			FST_Data mac;
			Form_DataManage main = TestEnv.MainWindow(out mac);
			ExceptionDispatchInfo error = null;
			try
			{
				Field<ComboBox>(main, "cbDataList").SelectedIndex = dataIndex;
				TestEnv.OnDialog<Form_EditMain>(ed =>
				{
					try { act(main, ed); }
					catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
					ed.SetModifiedFlg(false);
					ed.Close();
				});
				Field<Button>(main, "btnEditSt").PerformClick();
			}
			finally
			{
				main.Close();
			}
			if (error != null) error.Throw();
		}
	}

	/// <summary>
	/// Answers every message box with Yes or OK while it lives, keeping their texts.
	/// </summary>
	internal sealed class Answers : IDisposable
	{
		public readonly List<string> Said = new List<string>();
		readonly Timer timer = new Timer { Interval = 50 };

		public Answers()
		{
			timer.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f.GetType().Name != "MessageBoxForm" || !f.Visible) continue;
					Said.Add(TestEnv.Field<string>(f, "msgbox_text"));
					f.Controls.OfType<Button>().First(b => b.Text == "Yes" || b.Text == "OK").PerformClick();
					return;
				}
			};
			timer.Start();
		}

		public void Dispose()
		{
			timer.Dispose();
		}
	}
}
