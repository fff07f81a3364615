/*
 * Decodes a UTF-16 byte array into a string, first swapping byte order when the shared static
 * m_bReverse flag is set.
 */
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace TorsaRo
{
    static class EncodingConvert
    {
        public static bool m_bReverse = false;

        public static string ConvertToString(byte[] code)
        {
            // Swaps each byte pair in place, so the caller's array is changed; a final odd byte
            // stays where it is.
            if (m_bReverse == true)
            {
                int iHarf = code.Length / 2;
                byte temp;

                for (int ii = 0; ii < iHarf; ii++)
                {

                    temp = code[ii * 2];
                    code[ii * 2] = code[ii * 2 + 1];
                    code[ii * 2 + 1] = temp;
                }
            }

            return Encoding.Unicode.GetString(code);
        }
    }
}
