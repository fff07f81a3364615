using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace TorsaRo.Tests
{
	public class DatabaseTests
	{
		[Fact]
		public void FirstStartRebuildsTheDatabaseFromTheTemplate()
		{
			DbControl.Close();
			File.Delete(Application.StartupPath + "/Data/FstDb.sdf");
			Assert.False(DbControl.DBCheck());
			bool firstRun = false;
			Assert.True(DbControl.DBTmpCheck(ref firstRun));
			Assert.True(DbControl.DBInit(Application.StartupPath));
			Assert.True(DbControl.DBCheck());
		}
	}
}
