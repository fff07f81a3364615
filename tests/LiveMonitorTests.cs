/*
 * Writes a signal definition file into the sample machine's profile folder and has the main window
 * load it under a comma decimal separator. It then feeds raw frames to the static decoder and
 * checks the text of each channel. The decoded channels stay in CommonFunc.monInfoDict after the
 * window closes and the folder is deleted.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;
using static TorsaRo.Tests.TestEnv;

namespace TorsaRo.Tests
{
	public class LiveMonitorTests
	{
		[Fact]
		public void MachinesSignalFileIsReadAndAFrameDecodedIntoItsChannels()
		{
			Form_DataManage form = MainWindow(out FST_Data mac);
			string folder = Application.StartupPath + "/Profiles/" + mac.m_Info.m_Mac.m_dtModelYear.Year + "-" + mac.m_Info.m_Mac.m_strMacName.Trim();
			Directory.CreateDirectory(folder);
			// An extended (29-bit) message, a comment over two lines, value labels, a signed
			// 12-bit signal and two big-endian signals in one frame.
			File.WriteAllLines(folder + "/default.dbc", new[] {
				"BO_ 2566844926 Extended: 8 ECU",
				" SG_ Other : 0|8@1+ (1,0) [0|255] \"\" Tool",
				"BO_ 256 Engine: 8 ECU",
				" SG_ Gear : 0|8@1+ (1,0) [0|6] \"\" Tool",
				" SG_ Temp : 8|12@1- (0.5,0) [-40|150] \"C\" Tool",
				" SG_ Speed : 0|16@0+ (0.1,0) [0|250] \"km/h\" Tool",
				" SG_ Ne : 16|16@0+ (1,0) [0|20000] \"rpm\" Tool",
				"CM_ SG_ 256 Temp \"Coolant",
				"temperature\";",
				"VAL_ 256 Gear 0 \"N\" 1 \"1st\" ;" });
			try
			{
				// Under German culture the factors 0.5 and 0.1 still have to parse as decimals
				// with a point.
				InGermanCulture(() => Assert.True((bool)Call(form, "UpdateLiveMonitorInfo")));
			}
			finally
			{
				form.Close();
				Directory.Delete(Application.StartupPath + "/Profiles", true);
			}

			Assert.True(CommonFunc.SetMonChData(256, new byte[] { 0x01, 0xEC, 0x0F, 0x00, 0x0B, 0xB8, 0x03, 0xE8 }));
			// For Temp, bytes 1 and 2 give 0x0FEC; its low 12 bits are 0xFEC, which is -20 signed,
			// and -20 × 0.5 = -10.
			Assert.Equal(new[] { "1st", "-10C", "100km/h", "3000rpm" },
				CommonFunc.monInfoDict[256].ConvertAll(ch => ch.GetPhyData));
			// In the file the extended id 2566844926 carries bit 31 as its extended flag; without
			// that bit it is 419361278, which is 0x18FEF1FE.
			Assert.True(CommonFunc.SetMonChData(0x18FEF1FE, new byte[] { 42, 0, 0, 0, 0, 0, 0, 0 }));
			Assert.Equal("42", CommonFunc.monInfoDict[0x18FEF1FE][0].GetPhyData);
		}
	}
}
