/*
 * Sentinels for unset ids: -1 for Mac and Data ids, 0xFF for Set ids.
 */
namespace TorsaRo
{
    public class InvalidData
    {
        public const int Invalid_Mac_Id = -1;
        public const int Invalid_Data_Id = -1;
        public const byte Invalid_Set_Id = 0xFF;        
    }
}
