// Stand-in for the ECU on the CAN bus behind the stand-in adapter (Canlib.cs). It takes UDS
// requests on 0x18DA10F1 and answers on 0x18DAF110 in ISO-TP frames (single, first, consecutive,
// flow control, a new one after every BLOCK_SIZE consecutive frames of a request it takes;
// 8 bytes padded 0x55):
//   0x22 ReadDataByIdentifier  -> 62 DID, 5 header bytes (byte 4 = data length), data from memory
//   0x2E WriteDataByIdentifier -> data after the 5 header bytes stored under the DID (security unlocked)
//   0x10 DiagnosticSessionControl 01 default / 03 extended
//   0x27 SecurityAccess odd level: 3-byte seed; even level: key = seed inverted (extended session)
//   0x28 CommunicationControl 03 -> answers, then stays silent until switched on again
//   0x3E TesterPresent (no answer when bit 7 of the sub-function is set)
// Its memory starts from ecu.txt beside the exe and lives as long as the process.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Kvaser.CanLib
{
    internal class Ecu
    {
        public const int BIT_RATE = Canlib.canBITRATE_500K;
        private const int REQUEST_ID = 0x18DA10F1;
        private const int RESPONSE_ID = 0x18DAF110;
        private const int HEADER_LENGTH = 5;
        private const byte BLOCK_SIZE = 2;

        private readonly Action<int, byte[]> m_Send;
        private readonly Dictionary<int, byte[]> m_Memory = new Dictionary<int, byte[]>();
        private readonly Random m_Random = new Random();

        private bool m_bOn;
        private bool m_bExtended;
        private bool m_bUnlocked;
        private int m_SeedLevel;
        private int m_Seed;

        private byte[] m_RxMsg;      // multi-frame request being received
        private int m_RxPos;
        private int m_RxFrames;     // consecutive frames taken since the last flow control
        private byte[] m_TxMsg;      // multi-frame answer waiting for flow control
        private int m_TxPos;
        private int m_TxSn;

        public Ecu(Action<int, byte[]> send)
        {
            m_Send = send;
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ecu.txt");
            foreach (string line in File.ReadAllLines(path))
            {
                // "DID = bytes": hex bytes, or "text" as UTF-16LE; lines starting with # are notes
                string[] part = line.Split(new[] { '=' }, 2);
                if (line.TrimStart().StartsWith("#") || part.Length < 2)
                {
                    continue;
                }
                List<byte> data = new List<byte>();
                foreach (Match m in Regex.Matches(part[1], "\"[^\"]*\"|\\S+"))
                {
                    if (m.Value.StartsWith("\""))
                    {
                        data.AddRange(Encoding.Unicode.GetBytes(m.Value.Trim('"')));
                    }
                    else
                    {
                        data.Add(byte.Parse(m.Value, NumberStyles.HexNumber));
                    }
                }
                m_Memory[int.Parse(part[0].Trim(), NumberStyles.HexNumber)] = data.ToArray();
            }
        }

        public void PowerOn()
        {
            if (!m_bOn)
            {
                m_bOn = true;
                m_bExtended = false;
                m_bUnlocked = false;
                m_RxMsg = null;
                m_TxMsg = null;
            }
        }

        public void Receive(int id, byte[] frame)
        {
            if (!m_bOn || id != REQUEST_ID || frame.Length < 8)
            {
                return;
            }
            switch (frame[0] >> 4)
            {
                case 0:     // single frame
                    m_RxMsg = null;
                    if ((frame[0] & 0x0F) != 0 && (frame[0] & 0x0F) <= 7)
                    {
                        Request(Sub(frame, 1, frame[0] & 0x0F));
                    }
                    break;
                case 1:     // first frame: take it, let the rest come
                    m_RxMsg = new byte[((frame[0] & 0x0F) << 8) | frame[1]];
                    m_RxPos = Copy(frame, 2, m_RxMsg, 0);
                    m_RxFrames = 0;
                    m_Send(RESPONSE_ID, NewFrame(0x30, BLOCK_SIZE, 0x00));
                    break;
                case 2:     // consecutive frame
                    if (m_RxMsg != null)
                    {
                        m_RxPos += Copy(frame, 1, m_RxMsg, m_RxPos);
                        if (m_RxPos == m_RxMsg.Length)
                        {
                            byte[] msg = m_RxMsg;
                            m_RxMsg = null;
                            Request(msg);
                        }
                        else if (++m_RxFrames == BLOCK_SIZE)
                        {
                            m_RxFrames = 0;
                            m_Send(RESPONSE_ID, NewFrame(0x30, BLOCK_SIZE, 0x00));
                        }
                    }
                    break;
                case 3:     // flow control for the answer: send a block (0 = all)
                    for (int n = 0; m_TxMsg != null && (frame[1] == 0 || n < frame[1]); n++)
                    {
                        byte[] cf = NewFrame((byte)(0x20 | (m_TxSn++ & 0x0F)));
                        m_TxPos += Copy(m_TxMsg, m_TxPos, cf, 1);
                        m_Send(RESPONSE_ID, cf);
                        if (m_TxPos == m_TxMsg.Length)
                        {
                            m_TxMsg = null;
                        }
                    }
                    break;
            }
        }

        private void Request(byte[] req)
        {
            byte sid = req[0];
            int did = req.Length >= 3 ? (req[1] << 8) | req[2] : -1;
            if (req.Length < 2)
            {
                Negative(sid, 0x13);
                return;
            }
            byte[] data;
            switch (sid)
            {
                case 0x22:
                    if (req.Length != 3)
                    {
                        Negative(sid, 0x13);
                    }
                    else if (!m_Memory.TryGetValue(did, out data))
                    {
                        Negative(sid, 0x31);
                    }
                    else
                    {
                        byte[] msg = new byte[3 + HEADER_LENGTH + data.Length];
                        Copy(req, 0, msg, 0, 3);
                        msg[0] = 0x62;
                        msg[3 + HEADER_LENGTH - 1] = (byte)data.Length;
                        Copy(data, 0, msg, 3 + HEADER_LENGTH);
                        Respond(msg);
                    }
                    break;
                case 0x2E:
                    if (req.Length < 3 + HEADER_LENGTH)
                    {
                        Negative(sid, 0x13);
                    }
                    else if (!m_bUnlocked)
                    {
                        Negative(sid, 0x33);
                    }
                    else
                    {
                        m_Memory[did] = Sub(req, 3 + HEADER_LENGTH, req.Length - 3 - HEADER_LENGTH);
                        Respond(new byte[] { 0x6E, req[1], req[2] });
                    }
                    break;
                case 0x10:
                    m_bExtended = req[1] == 0x03;
                    m_bUnlocked = false;
                    Respond(new byte[] { 0x50, req[1] });
                    break;
                case 0x27:
                    if (!m_bExtended)
                    {
                        Negative(sid, 0x7F);
                    }
                    else if ((req[1] & 1) == 1)
                    {
                        m_SeedLevel = req[1];
                        m_Seed = m_Random.Next(1, 0x1000000);
                        Respond(new byte[] { 0x67, req[1], (byte)(m_Seed >> 16), (byte)(m_Seed >> 8), (byte)m_Seed });
                    }
                    else if (req[1] == m_SeedLevel + 1 && req.Length == 5 &&
                             ((req[2] << 16) | (req[3] << 8) | req[4]) == (~m_Seed & 0xFFFFFF))
                    {
                        m_bUnlocked = true;
                        Respond(new byte[] { 0x67, req[1] });
                    }
                    else
                    {
                        Negative(sid, 0x35);
                    }
                    break;
                case 0x28:
                    Respond(new byte[] { 0x68, req[1] });
                    if (req[1] == 0x03)
                    {
                        m_bOn = false;
                    }
                    break;
                case 0x3E:
                    if ((req[1] & 0x80) == 0)
                    {
                        Respond(new byte[] { 0x7E, req[1] });
                    }
                    break;
                default:
                    Negative(sid, 0x11);
                    break;
            }
        }

        private void Negative(byte sid, byte nrc)
        {
            Respond(new byte[] { 0x7F, sid, nrc });
        }

        private void Respond(byte[] msg)
        {
            byte[] frame;
            if (msg.Length <= 7)
            {
                frame = NewFrame((byte)msg.Length);
                Copy(msg, 0, frame, 1);
            }
            else
            {
                frame = NewFrame((byte)(0x10 | (msg.Length >> 8)), (byte)msg.Length);
                m_TxMsg = msg;
                m_TxPos = Copy(msg, 0, frame, 2);
                m_TxSn = 1;
            }
            m_Send(RESPONSE_ID, frame);
        }

        private static byte[] NewFrame(params byte[] start)
        {
            byte[] frame = new byte[8];
            for (int i = 0; i < 8; i++)
            {
                frame[i] = i < start.Length ? start[i] : (byte)0x55;
            }
            return frame;
        }

        /// <summary>
        /// Copies what fits of src from srcPos into dst from dstPos; returns the count copied.
        /// </summary>
        private static int Copy(byte[] src, int srcPos, byte[] dst, int dstPos, int max = int.MaxValue)
        {
            int n = Math.Min(max, Math.Min(src.Length - srcPos, dst.Length - dstPos));
            Array.Copy(src, srcPos, dst, dstPos, n);
            return n;
        }

        private static byte[] Sub(byte[] src, int pos, int len)
        {
            byte[] dst = new byte[len];
            Array.Copy(src, pos, dst, 0, len);
            return dst;
        }
    }
}
