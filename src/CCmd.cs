/*
 * Holds the constant tables used to frame and address messages: two header bytes, byte-sized TI
 * indices, FC function codes and 16-bit DID identifiers. TI and DID repeat the same nested group
 * names, and each TI member has a DID member at the same path, such as TI.Temp2.Map1 and
 * DID.Temp2.Map1, so the two are paired only by name. TI groups are laid out as 16-wide blocks
 * counted from a private offset, while DID values are written out one by one. Everything is a
 * compile-time constant, so there is no shared state and no call order.
 */
using System.Windows.Forms;

namespace TorsaRo
{
    public class CCmd
    {
        /// <summary>
        /// H and L are the ASCII codes of 'M' (0x4D) and 'K' (0x4B), cast so that they are byte
        /// constants and fit a byte buffer without further conversion.
        /// </summary>
        public class Header
        {
            public const byte H = (byte)'M';
            public const byte L = (byte)'K';
        }

        /// <summary>
        /// Top-level entries use values from 0 to 15, and each nested group owns a 16-value block
        /// starting at its offset (Temp1 at 16, Temp2 at 32, and so on up to ExTp3_2 at 242).
        /// Because every field is a const byte, an offset plus step above 255 is a compile error
        /// rather than a silent wrap.
        /// </summary>
        public class TI
        {
            public const byte MachineInf = 0;
            public const byte MachineName = 1;
            public const byte ToolInf = 2;

            #region TempCommon

            /// <summary>
            /// An offset of 0 puts this group inside the top-level range, so DataInf, Data1 and
            /// Data2 come out as 3, 4 and 5, between ToolInf (2) and ExtraToolInf (6). Moving the
            /// offset or adding a member here can give a value that equals a top-level entry.
            /// </summary>
            public class TempCmn
            {
                private const byte TempCommonOffset = 0;
                public const byte DataInf = TempCommonOffset + 3;
                public const byte Data1 = TempCommonOffset + 4;
                public const byte Data2 = TempCommonOffset + 5;
            }
            #endregion

            public const byte ExtraToolInf = 6;

            public const byte TabOrder = 9;
            public const byte RadioInsert = 11;    //radio insert 순서
            public const byte Unit = 10;

            /// <summary>
            /// WriteCtl, E2PState and EngState take 13 to 15, the last values before Temp1's block
            /// begins at 16.
            /// </summary>
            public const byte WriteCtl = 13;      //writechecked
            public const byte E2PState = 14;      //e2p state
            public const byte EngState = 15;      //engineer cs erase flag

            #region Temp1

            /// <summary>
            /// Block from 16 to 31: MngInf is 16 + 0 = 16 and Map2 is 16 + 4 = 20. Every group from
            /// here down starts with MngInf at step 0, then its name entries, then its map, table
            /// or data entries.
            /// </summary>
            public class Temp1
            {
                private const byte Temp1Offset = 16;
                public const byte MngInf = Temp1Offset + 0;
                public const byte TabName = Temp1Offset + 1;
                public const byte MapName = Temp1Offset + 2;
                public const byte Map1 = Temp1Offset + 3;
                public const byte Map2 = Temp1Offset + 4;
            }

            #endregion

            #region Temp2

            /// <summary>
            /// Map3 is 32 + 6 = 38, and Map4 at 39 is the highest value this group uses in its 32
            /// to 47 block.
            /// </summary>
            public class Temp2
            {
                private const byte Temp2Offset = 32;
                public const byte MngInf = Temp2Offset + 0;
                public const byte TabName = Temp2Offset + 1;
                public const byte MapName1 = Temp2Offset + 2;
                public const byte MapName2 = Temp2Offset + 3;
                public const byte Map1 = Temp2Offset + 4;
                public const byte Map2 = Temp2Offset + 5;
                public const byte Map3 = Temp2Offset + 6;
                public const byte Map4 = Temp2Offset + 7;
            }

            #endregion

            #region Temp3
            public class Temp3
            {
                private const byte Temp3Offset = 48;
                public const byte MngInf = Temp3Offset + 0;
                public const byte TabName = Temp3Offset + 1;
                public const byte Tab = Temp3Offset + 2;
            }
            #endregion


            #region Temp4
            /// <summary>
            /// Temp4, Temp5 and Temp7 share the same three-member layout at offsets 64, 80 and 112,
            /// so Data is 66, 82 and 114 respectively.
            /// </summary>
            public class Temp4
            {
                private const byte Temp4Offset = 64;
                public const byte MngInf = Temp4Offset + 0;
                public const byte DataName = Temp4Offset + 1;
                public const byte Data = Temp4Offset + 2;
            }
            #endregion

            #region Temp5
            public class Temp5
            {
                private const byte Temp5Offset = 80;
                public const byte MngInf = Temp5Offset + 0;
                public const byte DataName = Temp5Offset + 1;
                public const byte Data = Temp5Offset + 2;
            }
            #endregion


            #region Temp6
            /// <summary>
            /// This group has the Temp4 layout with OptName inserted at step 2, which pushes Data
            /// to 96 + 3 = 99.
            /// </summary>
            public class Temp6
            {
                private const byte Temp6Offset = 96;
                public const byte MngInf = Temp6Offset + 0;
                public const byte DataName = Temp6Offset + 1;
                public const byte OptName = Temp6Offset + 2;
                public const byte Data = Temp6Offset + 3;
            }
            #endregion
            #region Temp7
            public class Temp7
            {
                private const byte Temp7Offset = 112;
                public const byte MngInf = Temp7Offset + 0;
                public const byte DataName = Temp7Offset + 1;
                public const byte Data = Temp7Offset + 2;
            }
            #endregion
            #region Temp8
            /// <summary>
            /// TabInf sits between IdxName and Tab, so Tab is 128 + 4 = 132.
            /// </summary>
            public class Temp8
            {
                private const byte Temp8Offset = 128;
                public const byte MngInf = Temp8Offset + 0;
                public const byte TabName = Temp8Offset + 1;
                public const byte IdxName = Temp8Offset + 2;
                public const byte TabInf = Temp8Offset + 3;
                public const byte Tab = Temp8Offset + 4;
            }
            #endregion
            #region Temp9
            /// <summary>
            /// Two item names come before Data, which lands at 144 + 4 = 148.
            /// </summary>
            public class Temp9
            {
                private const byte Temp9Offset = 144;
                public const byte MngInf = Temp9Offset + 0;
                public const byte DataName = Temp9Offset + 1;
                public const byte ItemName1 = Temp9Offset + 2;
                public const byte ItemName2 = Temp9Offset + 3;
                public const byte Data = Temp9Offset + 4;
            }
            #endregion

            #region ExtraTemp1

            /// <summary>
            /// The extra groups keep the 16-wide spacing from 160. MapCom comes before the four
            /// maps, which puts Map1 at 165 and Map4 at 168.
            /// </summary>
            public class ExTp1
            {
                private const byte ExtraTemp1Offset = 160;
                public const byte MngInf = ExtraTemp1Offset + 0;
                public const byte TabName = ExtraTemp1Offset + 1;
                public const byte MapName1 = ExtraTemp1Offset + 2;
                public const byte MapName2 = ExtraTemp1Offset + 3;
                public const byte MapCom = ExtraTemp1Offset + 4;
                public const byte Map1 = ExtraTemp1Offset + 5;
                public const byte Map2 = ExtraTemp1Offset + 6;
                public const byte Map3 = ExtraTemp1Offset + 7;
                public const byte Map4 = ExtraTemp1Offset + 8;
            }

            #endregion

            #region ExtraTemp2

            /// <summary>
            /// TblCom and TblCom2 come before the tables, so Tbl1 is 182 and Tbl4 is 176 + 9 = 185.
            /// </summary>
            public class ExTp2
            {
                private const byte ExtraTemp2Offset = 176;
                public const byte MngInf = ExtraTemp2Offset + 0;
                public const byte TblName1 = ExtraTemp2Offset + 1;
                public const byte TblName2 = ExtraTemp2Offset + 2;
                public const byte TblName3 = ExtraTemp2Offset + 3;
                public const byte TblCom = ExtraTemp2Offset + 4;
                public const byte TblCom2 = ExtraTemp2Offset + 5;
                public const byte Tbl1 = ExtraTemp2Offset + 6;
                public const byte Tbl2 = ExtraTemp2Offset + 7;
                public const byte Tbl3 = ExtraTemp2Offset + 8;
                public const byte Tbl4 = ExtraTemp2Offset + 9;
            }

            #endregion

            #region ExtraTemp3

            /// <summary>
            /// Six item names fill steps 1 to 6, so Data is 192 + 7 = 199.
            /// </summary>
            public class ExTp3
            {
                private const byte ExtraTemp3Offset = 192;
                public const byte MngInf = ExtraTemp3Offset + 0;
                public const byte ItemName1 = ExtraTemp3Offset + 1;
                public const byte ItemName2 = ExtraTemp3Offset + 2;
                public const byte ItemName3 = ExtraTemp3Offset + 3;
                public const byte ItemName4 = ExtraTemp3Offset + 4;
                public const byte ItemName5 = ExtraTemp3Offset + 5;
                public const byte ItemName6 = ExtraTemp3Offset + 6;
                public const byte Data = ExtraTemp3Offset + 7;
            }


            #endregion

            #region ExtraTemp4

            /// <summary>
            /// Three selection names come before Data at 208 + 4 = 212.
            /// </summary>
            public class ExTp4
            {
                private const byte ExtraTemp4Offset = 208;
                public const byte MngInf = ExtraTemp4Offset + 0;
                public const byte SelName1 = ExtraTemp4Offset + 1;
                public const byte SelName2 = ExtraTemp4Offset + 2;
                public const byte SelName3 = ExtraTemp4Offset + 3;
                public const byte Data = ExtraTemp4Offset + 4;
            }


            #endregion
            #region ExtraTemp2Ra

            /// <summary>
            /// This group needs 18 values, 224 to 241, which is more than one 16-wide block. It
            /// therefore runs two values past 240, where the next block would otherwise begin.
            /// </summary>
            public class ExTp2_2
            {
                private const byte ExtraTemp2_2Offset = 224;
                public const byte MngInf = ExtraTemp2_2Offset + 0;
                public const byte TblName1 = ExtraTemp2_2Offset + 1;
                public const byte TblName2 = ExtraTemp2_2Offset + 2;
                public const byte TblName3 = ExtraTemp2_2Offset + 3;
                public const byte TblName4 = ExtraTemp2_2Offset + 4;
                public const byte TblName5 = ExtraTemp2_2Offset + 5;
                public const byte TblName6 = ExtraTemp2_2Offset + 6;
                public const byte TblCom = ExtraTemp2_2Offset + 7;
                public const byte TblCom2 = ExtraTemp2_2Offset + 8;
                public const byte TblCom3 = ExtraTemp2_2Offset + 9;
                public const byte Tbl1 = ExtraTemp2_2Offset + 10;
                public const byte Tbl2 = ExtraTemp2_2Offset + 11;
                public const byte Tbl3 = ExtraTemp2_2Offset + 12;
                public const byte Tbl4 = ExtraTemp2_2Offset + 13;
                public const byte Tbl5 = ExtraTemp2_2Offset + 14;
                public const byte Tbl6 = ExtraTemp2_2Offset + 15;
                public const byte Tbl7 = ExtraTemp2_2Offset + 16;
                public const byte Tbl8 = ExtraTemp2_2Offset + 17;
            }
            #endregion

            #region ExtraTemp3Ra

            /// <summary>
            /// Starts at 242 rather than 240 because ExTp2_2 already uses 240 and 241. Data lands
            /// on 242 + 7 = 249, which leaves only 250 to 255 before the byte limit.
            /// </summary>
            public class ExTp3_2
            {
                private const byte ExtraTemp3_2Offset = 242;
                public const byte MngInf = ExtraTemp3_2Offset + 0;
                public const byte ItemName1 = ExtraTemp3_2Offset + 1;
                public const byte ItemName2 = ExtraTemp3_2Offset + 2;
                public const byte ItemName3 = ExtraTemp3_2Offset + 3;
                public const byte ItemName4 = ExtraTemp3_2Offset + 4;
                public const byte ItemName5 = ExtraTemp3_2Offset + 5;
                public const byte ItemName6 = ExtraTemp3_2Offset + 6;
                public const byte Data = ExtraTemp3_2Offset + 7;
            }
            #endregion

        }

        /// <summary>
        /// Codes 0 to 2 fit in the low three bits. GetFunctionCode keeps those bits free by
        /// shifting the template set left by 3 before adding the code: with set 2, E2PWrite gives
        /// (2 &lt;&lt; 3) + 2 = 18.
        /// </summary>
        public class FC
        {
            public const byte ROMRead = 0x00;
            public const byte E2PRead = 0x01;
            public const byte E2PWrite = 0x02;
        }

        /// <summary>
        /// These identifiers are 16-bit and cannot be computed from the TI index. For example,
        /// TI.WriteCtl is 13 but DID.WriteCtl is 0x509, and TI.Unit is 10 while DID.Unit is 0x800.
        /// A change in one table has to be matched by hand in the other.
        /// </summary>
        public class DID
        {
            public const ushort MachineInf = 0x500;
            public const ushort MachineName = 0x501;
            public const ushort ToolInf = 0x502;
            public const ushort ExtraToolInf = 0x506;

            public const ushort TabOrder = 0x50A;
            public const ushort RadioInsert = 0x50B;
            public const ushort Unit = 0x800;

            public const ushort E2PState = 0x507;
            public const ushort EngState = 0x508;
            public const ushort WriteCtl = 0x509;

            /// <summary>
            /// Data1RW and Data2RW (0x700, 0x701) are identifiers separate from Data1 and Data2
            /// (0x504, 0x505). Across the groups, RW forms are declared only for some data, map,
            /// table and combined entries, never for name or MngInf entries.
            /// </summary>
            public class TempCmn
            {
                public const ushort DataInf = 0x503;
                public const ushort Data1 = 0x504;
                public const ushort Data2 = 0x505;

                public const ushort Data1RW = 0x700;
                public const ushort Data2RW = 0x701;
            }
            /// <summary>
            /// In this group DID minus 0x500 happens to equal the TI index: MngInf is 0x510 against
            /// 16 (0x10), and Map2 is 0x514 against 20 (0x14). That equality does not hold from
            /// Temp2 onward.
            /// </summary>
            public class Temp1
            {
                public const ushort MngInf = 0x510;
                public const ushort TabName = 0x511;
                public const ushort MapName = 0x512;
                public const ushort Map1 = 0x513;
                public const ushort Map2 = 0x514;
                public const ushort Map1RW = 0x710;
                public const ushort Map2RW = 0x711;
            }
            /// <summary>
            /// From Temp1 through Temp9 the plain identifiers run back to back, from 0x510 to
            /// 0x536, and the RW identifiers do the same from 0x710 to 0x71C. Temp1 ends at 0x514
            /// and Temp2 starts at 0x515, so adding a member to one group would reuse the first
            /// value of the next.
            /// </summary>
            public class Temp2
            {
                public const ushort MngInf = 0x515;
                public const ushort TabName = 0x516;
                public const ushort MapName1 = 0x517;
                public const ushort MapName2 = 0x518;
                public const ushort Map1 = 0x519;
                public const ushort Map2 = 0x51A;
                public const ushort Map3 = 0x51B;
                public const ushort Map4 = 0x51C;

                public const ushort Map1RW = 0x712;
                public const ushort Map2RW = 0x713;
                public const ushort Map3RW = 0x714;
                public const ushort Map4RW = 0x715;
            }

            public class Temp3
            {
                public const ushort MngInf = 0x51D;
                public const ushort TabName = 0x51E;
                public const ushort Tab = 0x51F;

                public const ushort TabRW = 0x716;
            }
            public class Temp4
            {
                public const ushort MngInf = 0x520;
                public const ushort DataName = 0x521;
                public const ushort Data = 0x522;

                public const ushort DataRW = 0x717;
            }
            public class Temp5
            {
                public const ushort MngInf = 0x523;
                public const ushort DataName = 0x524;
                public const ushort Data = 0x525;

                public const ushort DataRW = 0x718;
            }
            public class Temp6
            {
                public const ushort MngInf = 0x526;
                public const ushort DataName = 0x527;
                public const ushort OptName = 0x528;
                public const ushort Data = 0x529;

                public const ushort DataRW = 0x719;
            }
            public class Temp7
            {
                public const ushort MngInf = 0x52A;
                public const ushort DataName = 0x52B;
                public const ushort Data = 0x52C;

                public const ushort DataRW = 0x71A;
            }

            public class Temp8
            {
                public const ushort MngInf = 0x52D;
                public const ushort TabName = 0x52E;
                public const ushort IdxName = 0x52F;
                public const ushort TabInf = 0x530;
                public const ushort Tab = 0x531;

                public const ushort TabRW = 0x71B;
            }
            public class Temp9
            {
                public const ushort MngInf = 0x532;
                public const ushort DataName = 0x533;
                public const ushort ItemName1 = 0x534;
                public const ushort ItemName2 = 0x535;
                public const ushort Data = 0x536;

                public const ushort DataRW = 0x71C;
            }

            /// <summary>
            /// SET_CONT11 is declared as a byte with value 11, unlike the ushort identifiers around
            /// it. The two _Set11 identifiers, 0x900 and 0xA68, lie outside this group's 0x540 and
            /// 0x730 runs.
            /// </summary>
            public class ExTp1
            {
                public const ushort MngInf = 0x540;
                public const ushort TabName = 0x541;
                public const ushort MapName1 = 0x542;
                public const ushort MapName2 = 0x543;
                public const ushort MapCom = 0x544;
                public const ushort Map1 = 0x545;
                public const ushort Map2 = 0x546;
                public const ushort Map3 = 0x547;
                public const ushort Map4 = 0x548;

                public const ushort MapComRW = 0x730;
                public const ushort Map1RW = 0x731;
                public const ushort Map2RW = 0x732;
                public const ushort Map3RW = 0x733;
                public const ushort Map4RW = 0x734;

                public const byte SET_CONT11 = 0x0B;
                public const ushort MngInf_Set11 = 0x900;
                public const ushort MapComRW_Set11 = 0xA68;


            }
            public class ExTp2
            {
                public const ushort MngInf = 0x5A0;
                public const ushort TblName1 = 0x5A1;
                public const ushort TblName2 = 0x5A2;
                public const ushort TblName3 = 0x5A3;
                public const ushort TblCom = 0x5A4;
                public const ushort TblCom2 = 0x5A5;
                public const ushort Tbl1 = 0x5A6;
                public const ushort Tbl2 = 0x5A7;
                public const ushort Tbl3 = 0x5A8;
                public const ushort Tbl4 = 0x5A9;

                public const ushort TblComRW = 0x770;
                public const ushort Tbl1RW = 0x771;
                public const ushort Tbl2RW = 0x772;
                public const ushort Tbl3RW = 0x773;
                public const ushort Tbl4RW = 0x774;
            }
            public class ExTp3
            {
                public const ushort MngInf = 0x670;
                public const ushort ItemName1 = 0x671;
                public const ushort ItemName2 = 0x672;
                public const ushort ItemName3 = 0x673;
                public const ushort ItemName4 = 0x674;
                public const ushort ItemName5 = 0x675;
                public const ushort ItemName6 = 0x676;
                public const ushort Data = 0x677;

                public const ushort DataRW = 0x7E0;
            }
            /// <summary>
            /// This group is declared before ExTp4, although its values (0xC98 to 0xC9F, and DataRW
            /// 0xE1E) are higher than ExTp4's. Declaration order has no effect on constant values.
            /// </summary>
            public class ExTp3_2
            {
                public const ushort MngInf = 0xC98;
                public const ushort ItemName1 = 0xC99;
                public const ushort ItemName2 = 0xC9A;
                public const ushort ItemName3 = 0xC9B;
                public const ushort ItemName4 = 0xC9C;
                public const ushort ItemName5 = 0xC9D;
                public const ushort ItemName6 = 0xC9E;
                public const ushort Data = 0xC9F;
                public const ushort DataRW = 0xE1E;
            }
            /// <summary>
            /// This group follows the ExTp1 pattern: a byte SET_CONT11 of 11 alongside MngInf_Set11
            /// and DataRW_Set11 identifiers in the 0xD00 and 0xE00 ranges.
            /// </summary>
            public class ExTp4
            {
                public const ushort MngInf = 0x6C0;
                public const ushort SelName1 = 0x6C1;
                public const ushort SelName2 = 0x6C2;
                public const ushort SelName3 = 0x6C3;
                public const ushort Data = 0x6C4;

                public const ushort DataRW = 0x7F0;

                public const byte SET_CONT11 = 0x0B;
                public const ushort MngInf_Set11 = 0xD38;
                public const ushort DataRW_Set11 = 0xE32;
            }

            /// <summary>
            /// RW identifiers exist here for TblCom and for Tbl1 to Tbl8 (0xD6A to 0xD72), but none
            /// are declared for TblCom2 or TblCom3.
            /// </summary>
            public class ExTp2_2
            {
                public const ushort MngInf = 0xB30;
                public const ushort TblName1 = 0xB31;
                public const ushort TblName2 = 0xB32;
                public const ushort TblName3 = 0xB33;
                public const ushort TblName4 = 0xB34;
                public const ushort TblName5 = 0xB35;
                public const ushort TblName6 = 0xB36;
                public const ushort TblCom = 0xB37;
                public const ushort TblCom2 = 0xB38;
                public const ushort TblCom3 = 0xB39;
                public const ushort Tbl1 = 0xB3A;
                public const ushort Tbl2 = 0xB3B;
                public const ushort Tbl3 = 0xB3C;
                public const ushort Tbl4 = 0xB3D;
                public const ushort Tbl5 = 0xB3E;
                public const ushort Tbl6 = 0xB3F;
                public const ushort Tbl7 = 0xB40;
                public const ushort Tbl8 = 0xB41;

                public const ushort TblComRW = 0xD6A;
                public const ushort Tbl1RW = 0xD6B;
                public const ushort Tbl2RW = 0xD6C;
                public const ushort Tbl3RW = 0xD6D;
                public const ushort Tbl4RW = 0xD6E;
                public const ushort Tbl5RW = 0xD6F;
                public const ushort Tbl6RW = 0xD70;
                public const ushort Tbl7RW = 0xD71;
                public const ushort Tbl8RW = 0xD72;


            }
        }
    }
}
