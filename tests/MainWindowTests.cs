/*
 * Drives the main window through its private controls. One test switches the language menu and
 * checks that the button and menu texts change and that the choice is stored in the database. The
 * other test turns on the static view mode, which disables transfer, import and export, and leaves
 * the machine dialog able only to choose a machine.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static TorsaRo.Tests.TestEnv;

namespace TorsaRo.Tests
{
	public class MainWindowTests
	{
		[Fact]
		public void LanguageMenuSwitchesTheTextsAndIsStored()
		{
			Form_DataManage form = TestEnv.MainWindow(out FST_Data mac);
			Button import = Field<Button>(form, "btnDataIm");
			ToolStripMenuItem file = Field<ToolStripMenuItem>(form, "menuFile");
			// English is chosen first, so that the baseline texts do not depend on the language
			// that was stored before.
			Answer.Click(form, "menuLang_Eng");
			string[] english = { import.Text, file.Text };

			Answer.Click(form, "menuLang_Jap");
			Assert.True(Field<ToolStripMenuItem>(form, "menuLang_Jap").Checked);
			Assert.Equal(Language.JAPANESE, DbControl.GetLanguageSetting());
			Assert.NotEqual(english[0], import.Text);
			Assert.NotEqual(english[1], file.Text);
			// A Japanese text must have been found for the import button, rather than one
			// containing "Unknown ID".
			Assert.DoesNotContain("Unknown ID", import.Text);

			Answer.Click(form, "menuLang_Eng");
			Assert.Equal(Language.ENGLISH, DbControl.GetLanguageSetting());
			Assert.Equal(english, new[] { import.Text, file.Text });
			form.Close();
		}

		[Fact]
		public void FurtherCopyInViewModeCannotTransferImportOrExport()
		{
			// View mode is static state, so the finally block turns it off again; otherwise later
			// tests would open read-only.
			CommonFunc.SetViewMode(true);
			try
			{
				Form_DataManage form = TestEnv.MainWindow(out FST_Data mac);
				Assert.Contains(Language.GetString(StringID.STR_FORM_READ_ONLY_MODE), form.Text);
				Assert.False(Field<RadioButton>(form, "rdCommEcu").Enabled);
				Assert.False(Field<Button>(form, "btnDataIm").Enabled);
				Assert.False(Field<Button>(form, "btnDataEx").Enabled);
				Assert.True(Field<Button>(form, "btnEditSt").Enabled);
				// The machine dialog only chooses: nothing is added or deleted.
				bool[] enabled = null;
				// The handler is queued before the click, because ShowDialog blocks until the
				// dialog is closed.
				TestEnv.OnDialog<Form_SelectMac>(f =>
				{
					enabled = new[] { "btnDecision", "btnAdd", "btnAddByFile", "btnDelete" }.Select(b => Field<Button>(f, b).Enabled).ToArray();
					f.Close();
				});
				Answer.Click(form, "btnMacChg");
				// The flags follow the button order: only Decision stays enabled.
				Assert.Equal(new[] { true, false, false, false }, enabled);
				form.Close();
			}
			finally
			{
				CommonFunc.SetViewMode(false);
			}
		}
	}
}
