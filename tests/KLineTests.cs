using System;
using System.Linq;
using Xunit;
using static TorsaRo.Tests.TestEnv;

namespace TorsaRo.Tests
{
	/// <summary>
	/// The K-line framing that runs without a serial adapter (no serial port exists here).
	/// </summary>
	public class KLineTests
	{
		[Fact]
		public void SentFrameCarriesLengthAndChecksumAndItsEchoIsCompared()
		{
			CommunicationFunc kline = new CommunicationFunc();
			// The port is not open, so the send fails once the frame is built.
			Assert.False((bool)Call(kline, "SerialTransmission", (byte)6, (byte)10, (byte)26));
			CommunicationBuf sent = Field<CommunicationBuf>(kline, "m_TransmissionBuf");
			Assert.Equal(new byte[] { 77, 75, 6, 10, 26, 62, 0 }, sent.All.Take(7));

			CommunicationBuf echo = Field<CommunicationBuf>(kline, "m_FeedbackBuf");
			Array.Copy(sent.All, echo.All, 6);
			Assert.True((bool)Call(kline, "CompareFeedback", 6));
			echo.All[4] = 27;
			Assert.False((bool)Call(kline, "CompareFeedback", 6));
			Assert.Equal(1, Field<short>(kline, "m_ErrCntA"));
		}

		[Fact]
		public void ReplyFrameIsSplitByItsLengthAndCheckedBySum()
		{
			CommunicationBuf reply = new CommunicationBuf();
			new byte[] { 77, 75, 7, 10, 0x1A, 0xA1, 156 }.CopyTo(reply.All, 0);
			Assert.True(reply.AnalyzeData());
			Assert.Equal(new byte[] { 7, 10, 0x1A, 0xA1, 0 }, new[] { reply.MsgLen, reply.TempId, reply.FuncCode, reply.FuncData[0], reply.FuncData[1] });
			Assert.Equal(reply.ChkSum, reply.CalcSum());
			Assert.True(CommunicationCommFunc.FunctionCodeReverseCheck(reply.FuncCode, reply.FuncData[0]));

			reply.All[5] = 0xA2;
			Assert.True(reply.AnalyzeData());
			Assert.NotEqual(reply.ChkSum, reply.CalcSum());
			Assert.False(CommunicationCommFunc.FunctionCodeReverseCheck(reply.FuncCode, reply.FuncData[0]));

			// Below six bytes there is no room for the header and the sum.
			reply.All[2] = 5;
			Assert.False(reply.AnalyzeData());
		}
	}
}
