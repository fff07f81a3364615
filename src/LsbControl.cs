/*
 * Static converters between raw values and physical values: the _Ne pair scales by 100, the other
 * pairs map one to one, and each reverse conversion adds a half step before a truncating cast.
 */
namespace TorsaRo
{
    public class LsbControl
    {
        public static double Hex2Phy_Ne(byte hex)
        {
            return hex * 100;
        }

        public static byte Phy2Hex_Ne(double phy)
        {
            // Adding 50 before dividing rounds to the nearest hundred: 1249 gives 12, 1250 gives
            // 13.
            return (byte)((phy + 50) / 100);
        }

        public static double Hex2Phy_Th(byte hex)
        {
            return hex;
        }

        public static byte Phy2Hex_Th(double phy)
        {
            float f = 0.5f;
            return (byte)((phy + f) / 1);
        }
        public static double Hex2Phy_Map(sbyte hex)
        {
            return hex;
        }

        public static sbyte Phy2Hex_Map(double phy)
        {
            // The cast truncates toward zero, so adding the half away from zero rounds: 2.5 gives
            // 3, -2.5 gives -3, 2.4 gives 2.
            float f = phy > 0 ? 0.5f : -0.5f;
            return (sbyte)((phy + f) / 1);
        }
        public static int Phy2Hex_Txt(double phy)
        {
            float f = phy > 0 ? 0.5f : -0.5f;
            return (int)((phy + f) / 1);
        }
        public static double Hex2Phy_2Inj(sbyte hex)
        {
            return hex;
        }

        public static sbyte Phy2Hex_2Inj(double phy)
        {
            float f = phy > 0 ? 0.5f : -0.5f;
            return (sbyte)((phy + f) / 1);
        }
        public static double Hex2Phy_Sec(byte hex)
        {
            return hex;
        }

        public static byte Phy2Hex_Sec(double phy)
        {
            float f = 0.5f;
            return (byte)((phy + f) / 1);
        }
    }
}
