/*
 * Decodes one monitored signal from an 8-byte frame into a physical reading. SetHexData pulls
 * BitLength bits starting at BitStart into HexData. HexToPhy then scales that raw value by Factor
 * and OffSet into PhyData. GetPhyData and CheckLimit read PhyData, so the calls must come in that
 * order to see a fresh value. GetPhyData prefers a text label from DispInfoDict keyed by the raw
 * value, and shows an offline marker while Offline is set, which it is by default.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorsaRo
{
    public class MonCh
    {
        private const string OFFLINE = "OFFLINE";

        public enum BYTE_ORDER
        {
            BIG_ENDIANS,
            LITTLE_ENDIANS
        };

        public enum DATA_TYPE
        {
            BYTE,
            SBYTE,
            UINT16,
            INT16
        }

        public string ChName { get; set; } = "";
        public string Comment { get; set; } = "";
        public string Unit { get; set; } = "";
        public uint HexData { get; private set; }
        public double Factor { get; set; } = 1;
        public double OffSet { get; set; }
        private double PhyData { get; set; }
        /// <summary>
        /// The checks run in order: the offline marker first, then a label looked up by the raw
        /// HexData, and otherwise the scaled value. Unit is appended in the last two cases only.
        /// </summary>
        public string GetPhyData
        {
            get
            {
                if(this.Offline == true)
                {
                    return OFFLINE;
                }

                if (DispInfoDict !=null && DispInfoDict.ContainsKey(HexData))
                {
                    return DispInfoDict[HexData] + Unit;
                }
                else
                {
                    return PhyData.ToString() + Unit;
                }
            }
        }
        public int BitStart { get; set; }
        public int BitLength { get; set; }
        public bool Sign { get; set; } = false;
        /// <summary>
        /// Starts true, so GetPhyData returns the offline marker until a caller clears this flag.
        /// </summary>
        public bool Offline { get; set; } = true;
        public double Min { get; set; } = 0;
        public double Max { get; set; } = 0;
        public BYTE_ORDER ByteOrder { get; set; } = BYTE_ORDER.LITTLE_ENDIANS;
        /// <summary>
        /// Keys are raw HexData values, not scaled readings.
        /// </summary>
        public Dictionary<uint, string> DispInfoDict { get; set; } = new Dictionary<uint, string>();

        public MonCh()
        {
        }

        /// <summary>
        /// Returns false and leaves HexData unchanged when the frame is null, shorter than 8 bytes,
        /// or the field would run past bit 64. Frames longer than 8 bytes are accepted.
        /// </summary>
        public bool SetHexData(byte[] recvData)
        {
            int byteOffset;
            int bitOffset;
            uint recvCNT = 0;

            if (recvData == null)
            {
                return false;
            }
            else if (recvData.Length < 8)
            {
                return false;
            }
            if (this.BitStart+this.BitLength > 64)
            {
                return false;
            }

            if (this.ByteOrder == BYTE_ORDER.BIG_ENDIANS)
            {
                // Reversing works on a copy, so the caller's array keeps its order for other
                // channels. After the reversal, BitStart counts from the last byte of the frame,
                // while bit order inside each byte stays the same.
                recvData = (byte[])recvData.Clone();
                Array.Reverse(recvData);
            }
            
            byteOffset = this.BitStart / 8;
            bitOffset = this.BitStart % 8;
            recvCNT = 0;

            int byteOffsetCnt = bitOffset;
            int bitOffsetCnt = 0;

            // Bits are read low bit first, and each one is placed at result bit i. Once the
            // position inside a byte reaches 8, the walk moves to bit 0 of the next byte. For
            // BitStart 12 and BitLength 6, bits 4 to 7 of byte 1 become result bits 0 to 3, and
            // bits 0 to 1 of byte 2 become bits 4 to 5.
            for (int i = 0; i < this.BitLength; i++)
            {
                if((byteOffsetCnt + bitOffsetCnt) == 8)
                {
                    byteOffsetCnt = 0;
                    bitOffsetCnt = 0;
                    byteOffset++;
                }
                var temp = (uint)((recvData[byteOffset] >> (byteOffsetCnt + bitOffsetCnt)) & 0x01);

                temp <<= i;
                recvCNT += temp;
                bitOffsetCnt++;
            }

            this.HexData = recvCNT;

            return true;
        }

        /// <summary>
        /// Rounds BitLength up to whole bytes and widens 3 to 4, so the result matches one of the
        /// cast widths used by HexToPhy. For example, 12 bits gives 2, 20 bits gives 4, and 0 bits
        /// gives 0, which falls to the default case.
        /// </summary>
        private int GetDataLength()
        {
            int ret = this.BitLength / 8;

            if((this.BitLength % 8 ) > 0)
            {
                ret++;
            }

            if(ret >= 3)
            {
                ret = 4;
            }

            return ret;
        }

        public bool HexToPhy()
        {
            int length = GetDataLength();

            if (Sign == true)
            {
                uint raw = this.HexData;
                // Sign-extends from the field's top bit so that the later narrowing cast sees a
                // negative number. With BitLength 12 and raw 0xFFF, raw becomes 0xFFFFFFFF and the
                // 2-byte case yields -1.
                if (this.BitLength > 0 && this.BitLength < 32 && ((raw >> (this.BitLength - 1)) & 1u) == 1u)
                {
                    raw |= ~((1u << this.BitLength) - 1u);
                }
                switch (length)
                {
                    case 1:
                        var temp8 = (sbyte)raw;
                        this.PhyData = (this.Factor * temp8 + this.OffSet);
                        break;
                    case 2:
                        var temp16 = (Int16)raw;
                        this.PhyData = (this.Factor * temp16 + this.OffSet);
                        break;
                    case 4:
                        var temp32 = (Int32)raw;
                        this.PhyData = (this.Factor * temp32 + this.OffSet);
                        break;
                    default:
                        this.PhyData = 0;
                        break;
                }
            }
            else
            {
                switch (length)
                {
                    case 1:
                        var temp8 = (byte)this.HexData;
                        this.PhyData = (this.Factor * temp8 + this.OffSet);
                        break;
                    case 2:
                        var temp16 = (UInt16)HexData;
                        this.PhyData = (this.Factor * temp16 + this.OffSet);
                        break;
                    case 4:
                        this.PhyData = (this.Factor * this.HexData + this.OffSet);
                        break;
                    default:
                        this.PhyData = 0;
                        break;
                }
            }

            // Always returns true; a length other than 1, 2 or 4 sets PhyData to 0 instead of
            // failing.
            return true;
        }

        /// <summary>
        /// Reports true when PhyData lies outside the inclusive Min to Max range. With both bounds
        /// left at their default of 0, any nonzero reading counts as out of range.
        /// </summary>
        public bool CheckLimit()
        {
            if (this.PhyData > this.Max || this.PhyData < this.Min)
            {
                return true;
            }
            return false;
        }
    }
}
