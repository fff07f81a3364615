using System;
using System.Linq;

namespace TorsaRo
{
    /// <summary>
    /// Counterpart of ConversionData for hardware version support,
    /// used by data setting and data chart update methods
    /// </summary>
    public class ConversionDataEx
    {
        public byte m_nDataType;
        public float m_fLsb;
        public short m_nOffset;
        public byte m_nDecimalPlaces;
        public ushort m_nUpperLimit;
        public ushort m_nLowerLimit;
        public string m_strUnit = "";

        /// <summary>
        /// Data conversion from unsigned non physical to as is signed physical integer values
        /// </summary>
        /// <param name="hex"></param>
        /// <returns></returns>
        public int Hex2Int(ushort hex)
        {
            //UNSIGNED 
            if (m_nDataType == 0)
            {
                // Any nonzero m_nDataType is treated as signed, both here and in every other
                // conversion in this class.
                return (int)hex;
            }


            //FORCE CONVERT TO SIGNED (16 bits)
            return (Int16)hex;
        }        

        /// <summary>
        /// Data conversion from uint16 to double
        /// </summary>
        /// <param name="hex"></param>
        /// <returns></returns>
        public double Hex2Phy(ushort hex)
        {
            int pVal;
            int pLimMax;
            int pLimMin;

            //UNSIGNED 
            if (m_nDataType == 0)
            {
                pVal = (UInt16)hex;
                pLimMax = (UInt16)m_nUpperLimit;
                pLimMin = (UInt16)m_nLowerLimit;
            }else{
                // A signed type reads the same 16 bits as two's complement, so 0xFFFF becomes -1
                // and the stored limits are reinterpreted the same way.
                pVal = (Int16)hex;
                pLimMax = (Int16)m_nUpperLimit;
                pLimMin = (Int16)m_nLowerLimit;
            }

            // Clamping happens on the raw value before the offset is added, so the physical result
            // can lie outside the raw limit range by offset times LSB.
            if (pVal > pLimMax)
            {
                pVal = pLimMax;
            }

            if (pVal < pLimMin)
            {
                pVal = pLimMin;
            }

            // With an LSB of 0.5 and an offset of -100, a raw 300 gives (300 - 100) * 0.5 = 100.0.
            pVal = (int)(pVal + m_nOffset);
            return m_fLsb * (int)pVal;
        }

        /// <summary>
        /// Data conversion from double to int
        /// </summary>
        /// <param name="phy"></param>
        /// <returns></returns>
        public ushort Phy2Hex(double phy)
        {
            // Divides by the LSB before removing the offset, the reverse of Hex2Phy. With an LSB
            // of 0.1 and an offset of 10, 25.0 becomes 250 and then 240. An LSB of zero makes the
            // quotient infinite or NaN, so the int cast gives no usable value.
            int val = (int)Math.Round(phy / m_fLsb);
            val = val - m_nOffset;

            int pLimMax;
            int pLimMin;

            //UNSIGNED 
            if (m_nDataType == 0)
            {
                pLimMax = (UInt16)m_nUpperLimit;
                pLimMin = (UInt16)m_nLowerLimit;
            }else{
                pLimMax = (Int16)m_nUpperLimit;
                pLimMin = (Int16)m_nLowerLimit;
            }

            if (val > pLimMax)
            {
                val = pLimMax;
            }

            if (val < pLimMin)
            {
                val = pLimMin;
            }

            // Limits are compared as signed values for a signed type, so a clamped -5 is returned
            // as the ushort bit pattern 0xFFFB.
            return (ushort)val;
        }        

        /// <summary>
        /// Data conversion from double to int depending on the data setting type
        /// </summary>
        /// <param name="phy"></param>
        /// <param name="dataSettingType"></param>
        /// <returns></returns>
        public int Phy2HexEx(double phy, int dataSettingType)
        {
            CommonFunc.DataType datatype;

            //UNSIGNED 
            if (m_nDataType == 0)
            {
                datatype = CommonFunc.DataType.UInt16;
            }else{
                datatype = CommonFunc.DataType.Int16;
            }

            int val = 0;
            switch (dataSettingType)
            {
                case (int)CommonFunc.DataSettingType.DataSettingTable:
                    val = CommonFunc.Phy2HexEx(phy, //physical values
                                                        m_nUpperLimit,
                                                        m_nLowerLimit,
                                                        datatype, 
                                                        m_nOffset, 
                                                        m_fLsb);
                    break;

                //table x axis
                case (int)CommonFunc.DataSettingType.DataSettingEngineLoadX:
                    // Engine load X axis values use the full signed 16-bit range and zero offset,
                    // not this item's limits and offset. The type still follows m_nDataType.
                    val = CommonFunc.Phy2HexEx(phy, //physical values
                                                        32767, -32768, //SIGNED LIMITS FROM ENGINELOAD PHISICAL IS SIGNED
                                                        datatype, //Type of var used to store data
                                                        0, // always use 0 because offset used for engine load physical value
                                                        m_fLsb);
                    break;

                // Any other setting type returns 0 without converting.
                default:
                    break;
            }

            return val;
        }

        /// <summary>
        /// Data conversion from signed int to string
        /// </summary>
        /// <param name="hex">data type signed</param>
        /// <param name="upperlimit"></param>
        /// <param name="lowerlimit"></param>
        /// <returns></returns>
        public string Hex2PhyStrEX(int hex, int upperlimit, int lowerlimit)
        {
            // Always treats hex as signed 16-bit, whatever m_nDataType says. The caller supplies
            // the limits instead of the stored ones.
            return Phy2Str(
                        CommonFunc.Hex2PhyStrEX(hex, //SIGNED - 
                            upperlimit, 
                            lowerlimit, 
                            CommonFunc.DataType.Int16, //SIGNED - Type of var used to store data
                            m_nOffset, 
                            m_fLsb));
        }

        /// <summary>
        /// Data conversion from double to string
        /// </summary>
        /// <param name="phy"></param>
        /// <returns></returns>
        public string Phy2Str(double phy)
        {
            string f;
            switch (m_nDecimalPlaces)
            {
                // The format strings give about five characters for each decimal setting, because
                // output is cut to five characters below. 1 with ".0000" shows 0.5 as ".5000",
                // with no leading zero.
                case 0: f = "####0";
                    break;
                case 1: f = ".0000";
                    break;
                case 2: f = "0.000";
                    break;
                case 3: f = "#0.00";
                    break;
                case 4: f = "##0.0";
                    break;
                default: f = "####0";
                    break;
            }

            string s = phy.ToString(f);
            // Truncation, not rounding: 123456 with 0 places becomes "12345". A negative value
            // gets one extra character for its minus sign.
            int max = 5;
            if (phy < 0)
            {
                max = 6;	//マイナス分を考慮
            }
            if (s.Length > max)
            {
                s = s.Substring(0, max);
            }

            return s;
        }

        /// <summary>
        /// Data conversion from uint16 to string
        /// </summary>
        /// <param name="hex"></param>
        /// <returns></returns>
        public string Hex2PhyStr(ushort hex)
        {
            double phy = Hex2Phy(hex);
            return Phy2Str(phy);
        }

        /// <summary>
        /// Limits are passed through the same clamping conversion, so the physical limit includes
        /// the offset and LSB.
        /// </summary>
        public int GetLoLimitInt() { return Hex2Int(m_nLowerLimit); }
        public double GetLoLimitPhy() { return Hex2Phy(m_nLowerLimit); }
        public int GetUpLimitInt() { return Hex2Int(m_nUpperLimit); }
        public double GetUpLimitPhy() { return Hex2Phy(m_nUpperLimit); }
        public string GetLsbStr() { return Phy2Str(m_fLsb); }
        
    } 

    /// <summary>
    /// The warning and count fields are single bytes, used with the 8-bit ConversionData base.
    /// </summary>
    public class ConversionMapData : ConversionData
    {
        public byte m_nNum;
        public byte m_nLowerWarning1;
        public byte m_nUpperWarning1;
        public byte m_nLowerWarning2;
        public byte m_nUpperWarning2;
        public byte m_nLowerWarning3;
        public byte m_nUpperWarning3;
        public byte m_nLowerWarning4;
        public byte m_nUpperWarning4;
    }
    public class ConversionGridData : ConversionData
    {
        public byte m_nNum;
        public byte m_nWarningChg;
        public byte m_nDataFix;
        public sbyte FromInfo { get; set; }

        public string m_strLabel = "";
        public int GetWarningChg() { return Hex2Int(m_nWarningChg); }        
    }
    //using for engine load axis
    public class ConversionGridDataEx : ConversionDataEx
    {
        public byte m_nNum;
        public UInt16 m_nWarningChg;
        public byte m_nDataFix;
        public string m_strLabel = "";
        public int GetWarningChg() { return Hex2Int(m_nWarningChg); }
    }

}
