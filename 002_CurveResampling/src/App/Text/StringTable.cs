/*
 * Turns numbered byte ranges of one shared UTF-8 buffer into strings on demand and keeps each
 * decoded string for reuse. Each public getter looks in CachedStrings at its own index and calls
 * DecodeAndCache only when that slot is null, passing the same index plus a fixed byte offset and
 * byte length. DecodeAndCache decodes the range from EncodedBytes, stores the result in the slot
 * and returns it, so later calls to that getter return the stored instance without decoding again.
 * Both static arrays must be assigned before the first getter runs, and CachedStrings needs at
 * least 375 slots because the getters use indexes 0 through 374.
 */
using System.Runtime.InteropServices;

namespace App.Text {
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
internal partial class StringTable {
    /// <summary>
    /// Single UTF-8 buffer that holds the bytes of all entries back to back; getters address it by
    /// byte offset and byte count, not by character position. Nothing here writes to it, so
    /// changing its contents after a slot has been filled does not change the string already cached
    /// for that slot. If it is null when a getter finds an empty slot, Encoding.GetString throws
    /// ArgumentNullException.
    /// </summary>
    internal static byte[] EncodedBytes;
    /// <summary>
    /// Cache indexed by entry number, where a null slot means the entry has not been decoded yet.
    /// If the array itself is null, the first getter call throws NullReferenceException, and an
    /// array shorter than 375 makes the higher getters throw IndexOutOfRangeException. A non-null
    /// value already in a slot is returned as it is, without being compared to the bytes.
    /// </summary>
    internal static string[] CachedStrings;
    /// <summary>
    /// Decodes length bytes starting at offset, writes the string into slot id and returns that
    /// same instance, so the caller's ?? expression yields it directly. Encoding.UTF8 replaces
    /// invalid byte sequences with U+FFFD instead of throwing. A negative offset, or a range that
    /// runs past the end of EncodedBytes, throws ArgumentOutOfRangeException before the slot is
    /// written, so the slot stays null and the next call tries again. Nothing ties id to offset, so
    /// each getter must pass the same index it checks. With no locking, two threads that both find
    /// a slot null may each decode it, and the later write is the one kept.
    /// </summary>
    static string DecodeAndCache(int id, int offset, int length) { string s = System.Text.Encoding.UTF8.GetString(EncodedBytes, offset, length); CachedStrings[id] = s; return s; }
    /// <summary>
    /// Bytes 0 through 49 (offset 0, 50 bytes); the resulting string can have fewer than 50
    /// characters when it contains multi-byte UTF-8 sequences, because length counts bytes.
    /// </summary>
    public static string GetString0() => CachedStrings[0] ?? DecodeAndCache(0, 0, 50);
    /// <summary>
    /// Starts at byte 50, exactly where entry 0's 50 bytes end, and covers 30 bytes up to byte 79;
    /// overlapping ranges or gaps would mix in or skip bytes of neighbouring entries.
    /// </summary>
    public static string GetString1() => CachedStrings[1] ?? DecodeAndCache(1, 50, 30);
    /// <summary>
    /// 80 + 8 gives 88, which is where GetString3 begins; if any entry's length changes, the offset
    /// of each entry after it must move by the same amount to keep this chaining.
    /// </summary>
    public static string GetString2() => CachedStrings[2] ?? DecodeAndCache(2, 80, 8);
    public static string GetString3() => CachedStrings[3] ?? DecodeAndCache(3, 88, 7);
    /// <summary>
    /// 95 + 38 = 133, the offset entry 5 starts from, so entries 4 and 5 share no byte.
    /// </summary>
    public static string GetString4() => CachedStrings[4] ?? DecodeAndCache(4, 95, 38);
    public static string GetString5() => CachedStrings[5] ?? DecodeAndCache(5, 133, 36);
    public static string GetString6() => CachedStrings[6] ?? DecodeAndCache(6, 169, 34);
    /// <summary>
    /// 203 + 15 = 218, matching entry 8's offset; the first call pays for the decode and later
    /// calls only read the slot.
    /// </summary>
    public static string GetString7() => CachedStrings[7] ?? DecodeAndCache(7, 203, 15);
    public static string GetString8() => CachedStrings[8] ?? DecodeAndCache(8, 218, 27);
    public static string GetString9() => CachedStrings[9] ?? DecodeAndCache(9, 245, 20);
    /// <summary>
    /// Only 4 bytes, 265 through 268, so it yields at most four characters, and fewer if it
    /// contains multi-byte sequences.
    /// </summary>
    public static string GetString10() => CachedStrings[10] ?? DecodeAndCache(10, 265, 4);
    public static string GetString11() => CachedStrings[11] ?? DecodeAndCache(11, 269, 5);
    public static string GetString12() => CachedStrings[12] ?? DecodeAndCache(12, 274, 3);
    public static string GetString13() => CachedStrings[13] ?? DecodeAndCache(13, 277, 9);
    /// <summary>
    /// One-byte range at 286; a single byte decodes to one ordinary character only when it is below
    /// 0x80, and otherwise to U+FFFD, because a lone lead or continuation byte is not valid UTF-8.
    /// </summary>
    public static string GetString14() => CachedStrings[14] ?? DecodeAndCache(14, 286, 1);
    /// <summary>
    /// 287 + 2 = 289, where entry 16 starts its own two bytes.
    /// </summary>
    public static string GetString15() => CachedStrings[15] ?? DecodeAndCache(15, 287, 2);
    public static string GetString16() => CachedStrings[16] ?? DecodeAndCache(16, 289, 2);
    /// <summary>
    /// Another one-byte entry at 291, followed directly by entry 18 at 292.
    /// </summary>
    public static string GetString17() => CachedStrings[17] ?? DecodeAndCache(17, 291, 1);
    public static string GetString18() => CachedStrings[18] ?? DecodeAndCache(18, 292, 12);
    public static string GetString19() => CachedStrings[19] ?? DecodeAndCache(19, 304, 21);
    /// <summary>
    /// 325 + 16 = 341, where entry 21 starts.
    /// </summary>
    public static string GetString20() => CachedStrings[20] ?? DecodeAndCache(20, 325, 16);
    public static string GetString21() => CachedStrings[21] ?? DecodeAndCache(21, 341, 11);
    public static string GetString22() => CachedStrings[22] ?? DecodeAndCache(22, 352, 25);
    public static string GetString23() => CachedStrings[23] ?? DecodeAndCache(23, 377, 4);
    public static string GetString24() => CachedStrings[24] ?? DecodeAndCache(24, 381, 10);
    public static string GetString25() => CachedStrings[25] ?? DecodeAndCache(25, 391, 14);
    /// <summary>
    /// 405 + 10 = 415, the offset of entry 27.
    /// </summary>
    public static string GetString26() => CachedStrings[26] ?? DecodeAndCache(26, 405, 10);
    public static string GetString27() => CachedStrings[27] ?? DecodeAndCache(27, 415, 16);
    public static string GetString28() => CachedStrings[28] ?? DecodeAndCache(28, 431, 12);
    public static string GetString29() => CachedStrings[29] ?? DecodeAndCache(29, 443, 11);
    public static string GetString30() => CachedStrings[30] ?? DecodeAndCache(30, 454, 5);
    public static string GetString31() => CachedStrings[31] ?? DecodeAndCache(31, 459, 8);
    public static string GetString32() => CachedStrings[32] ?? DecodeAndCache(32, 467, 5);
    public static string GetString33() => CachedStrings[33] ?? DecodeAndCache(33, 472, 13);
    /// <summary>
    /// Zero-length range at 485: GetString returns a string of length zero, which is not null, so
    /// the slot counts as filled and later calls return it without decoding.
    /// </summary>
    public static string GetString34() => CachedStrings[34] ?? DecodeAndCache(34, 485, 0);
    /// <summary>
    /// Shares offset 485 with entry 34 without overlapping it, because entry 34 reads no bytes;
    /// this 15-byte range ends at 499.
    /// </summary>
    public static string GetString35() => CachedStrings[35] ?? DecodeAndCache(35, 485, 15);
    /// <summary>
    /// 122 bytes from 500, ending at 621, so entry 37 starts at 622.
    /// </summary>
    public static string GetString36() => CachedStrings[36] ?? DecodeAndCache(36, 500, 122);
    public static string GetString37() => CachedStrings[37] ?? DecodeAndCache(37, 622, 18);
    public static string GetString38() => CachedStrings[38] ?? DecodeAndCache(38, 640, 59);
    public static string GetString39() => CachedStrings[39] ?? DecodeAndCache(39, 699, 31);
    /// <summary>
    /// 730 + 30 = 760, entry 41's offset.
    /// </summary>
    public static string GetString40() => CachedStrings[40] ?? DecodeAndCache(40, 730, 30);
    public static string GetString41() => CachedStrings[41] ?? DecodeAndCache(41, 760, 63);
    public static string GetString42() => CachedStrings[42] ?? DecodeAndCache(42, 823, 68);
    public static string GetString43() => CachedStrings[43] ?? DecodeAndCache(43, 891, 15);
    public static string GetString44() => CachedStrings[44] ?? DecodeAndCache(44, 906, 88);
    public static string GetString45() => CachedStrings[45] ?? DecodeAndCache(45, 994, 17);
    /// <summary>
    /// 1011 + 145 = 1156, which is entry 47's offset, so the 145-byte range ends just before it.
    /// </summary>
    public static string GetString46() => CachedStrings[46] ?? DecodeAndCache(46, 1011, 145);
    public static string GetString47() => CachedStrings[47] ?? DecodeAndCache(47, 1156, 17);
    public static string GetString48() => CachedStrings[48] ?? DecodeAndCache(48, 1173, 60);
    public static string GetString49() => CachedStrings[49] ?? DecodeAndCache(49, 1233, 14);
    /// <summary>
    /// 96 bytes from 1247 end at 1342, and entry 51 begins at 1343.
    /// </summary>
    public static string GetString50() => CachedStrings[50] ?? DecodeAndCache(50, 1247, 96);
    public static string GetString51() => CachedStrings[51] ?? DecodeAndCache(51, 1343, 36);
    public static string GetString52() => CachedStrings[52] ?? DecodeAndCache(52, 1379, 24);
    public static string GetString53() => CachedStrings[53] ?? DecodeAndCache(53, 1403, 20);
    /// <summary>
    /// One byte at 1423; entry 55 picks up at 1424.
    /// </summary>
    public static string GetString54() => CachedStrings[54] ?? DecodeAndCache(54, 1423, 1);
    public static string GetString55() => CachedStrings[55] ?? DecodeAndCache(55, 1424, 12);
    public static string GetString56() => CachedStrings[56] ?? DecodeAndCache(56, 1436, 42);
    public static string GetString57() => CachedStrings[57] ?? DecodeAndCache(57, 1478, 36);
    public static string GetString58() => CachedStrings[58] ?? DecodeAndCache(58, 1514, 38);
    public static string GetString59() => CachedStrings[59] ?? DecodeAndCache(59, 1552, 16);
    /// <summary>
    /// 1568 + 58 = 1626, where entry 61 begins.
    /// </summary>
    public static string GetString60() => CachedStrings[60] ?? DecodeAndCache(60, 1568, 58);
    public static string GetString61() => CachedStrings[61] ?? DecodeAndCache(61, 1626, 29);
    public static string GetString62() => CachedStrings[62] ?? DecodeAndCache(62, 1655, 5);
    public static string GetString63() => CachedStrings[63] ?? DecodeAndCache(63, 1660, 73);
    public static string GetString64() => CachedStrings[64] ?? DecodeAndCache(64, 1733, 36);
    public static string GetString65() => CachedStrings[65] ?? DecodeAndCache(65, 1769, 23);
    public static string GetString66() => CachedStrings[66] ?? DecodeAndCache(66, 1792, 18);
    public static string GetString67() => CachedStrings[67] ?? DecodeAndCache(67, 1810, 7);
    /// <summary>
    /// Same 32-byte length as entries 70 and 72, but at a separate offset (1817, against 1856 and
    /// 1895) and with its own slot; entries are never shared by equal length or equal content, and
    /// each id decodes and caches on its own.
    /// </summary>
    public static string GetString68() => CachedStrings[68] ?? DecodeAndCache(68, 1817, 32);
    public static string GetString69() => CachedStrings[69] ?? DecodeAndCache(69, 1849, 7);
    /// <summary>
    /// 1856 = 1849 + 7, directly after the 7-byte entry 69.
    /// </summary>
    public static string GetString70() => CachedStrings[70] ?? DecodeAndCache(70, 1856, 32);
    public static string GetString71() => CachedStrings[71] ?? DecodeAndCache(71, 1888, 7);
    public static string GetString72() => CachedStrings[72] ?? DecodeAndCache(72, 1895, 32);
    public static string GetString73() => CachedStrings[73] ?? DecodeAndCache(73, 1927, 18);
    /// <summary>
    /// 62 bytes from 1945, the same size as entry 76 at 2025; the 18-byte entry 75 sits between
    /// them, since 2007 + 18 = 2025.
    /// </summary>
    public static string GetString74() => CachedStrings[74] ?? DecodeAndCache(74, 1945, 62);
    public static string GetString75() => CachedStrings[75] ?? DecodeAndCache(75, 2007, 18);
    public static string GetString76() => CachedStrings[76] ?? DecodeAndCache(76, 2025, 62);
    public static string GetString77() => CachedStrings[77] ?? DecodeAndCache(77, 2087, 18);
    public static string GetString78() => CachedStrings[78] ?? DecodeAndCache(78, 2105, 47);
    public static string GetString79() => CachedStrings[79] ?? DecodeAndCache(79, 2152, 18);
    public static string GetString80() => CachedStrings[80] ?? DecodeAndCache(80, 2170, 29);
    public static string GetString81() => CachedStrings[81] ?? DecodeAndCache(81, 2199, 20);
    public static string GetString82() => CachedStrings[82] ?? DecodeAndCache(82, 2219, 28);
    /// <summary>
    /// One byte at 2247, then entry 84's two bytes at 2248 and 2249, so entry 85 starts at 2250.
    /// </summary>
    public static string GetString83() => CachedStrings[83] ?? DecodeAndCache(83, 2247, 1);
    public static string GetString84() => CachedStrings[84] ?? DecodeAndCache(84, 2248, 2);
    public static string GetString85() => CachedStrings[85] ?? DecodeAndCache(85, 2250, 16);
    public static string GetString86() => CachedStrings[86] ?? DecodeAndCache(86, 2266, 75);
    public static string GetString87() => CachedStrings[87] ?? DecodeAndCache(87, 2341, 36);
    public static string GetString88() => CachedStrings[88] ?? DecodeAndCache(88, 2377, 34);
    public static string GetString89() => CachedStrings[89] ?? DecodeAndCache(89, 2411, 4);
    /// <summary>
    /// 2415 + 11 = 2426, the offset of entry 91.
    /// </summary>
    public static string GetString90() => CachedStrings[90] ?? DecodeAndCache(90, 2415, 11);
    public static string GetString91() => CachedStrings[91] ?? DecodeAndCache(91, 2426, 9);
    public static string GetString92() => CachedStrings[92] ?? DecodeAndCache(92, 2435, 116);
    public static string GetString93() => CachedStrings[93] ?? DecodeAndCache(93, 2551, 10);
    public static string GetString94() => CachedStrings[94] ?? DecodeAndCache(94, 2561, 124);
    public static string GetString95() => CachedStrings[95] ?? DecodeAndCache(95, 2685, 6);
    /// <summary>
    /// 153 bytes from 2691 end at 2843, so entry 97 starts at 2844.
    /// </summary>
    public static string GetString96() => CachedStrings[96] ?? DecodeAndCache(96, 2691, 153);
    public static string GetString97() => CachedStrings[97] ?? DecodeAndCache(97, 2844, 14);
    public static string GetString98() => CachedStrings[98] ?? DecodeAndCache(98, 2858, 73);
    public static string GetString99() => CachedStrings[99] ?? DecodeAndCache(99, 2931, 12);
    /// <summary>
    /// 2943 + 85 = 3028, where entry 101 begins.
    /// </summary>
    public static string GetString100() => CachedStrings[100] ?? DecodeAndCache(100, 2943, 85);
    public static string GetString101() => CachedStrings[101] ?? DecodeAndCache(101, 3028, 20);
    public static string GetString102() => CachedStrings[102] ?? DecodeAndCache(102, 3048, 76);
    public static string GetString103() => CachedStrings[103] ?? DecodeAndCache(103, 3124, 15);
    public static string GetString104() => CachedStrings[104] ?? DecodeAndCache(104, 3139, 123);
    public static string GetString105() => CachedStrings[105] ?? DecodeAndCache(105, 3262, 19);
    public static string GetString106() => CachedStrings[106] ?? DecodeAndCache(106, 3281, 41);
    public static string GetString107() => CachedStrings[107] ?? DecodeAndCache(107, 3322, 21);
    public static string GetString108() => CachedStrings[108] ?? DecodeAndCache(108, 3343, 37);
    public static string GetString109() => CachedStrings[109] ?? DecodeAndCache(109, 3380, 62);
    /// <summary>
    /// 3442 + 30 = 3472, the start of entry 111.
    /// </summary>
    public static string GetString110() => CachedStrings[110] ?? DecodeAndCache(110, 3442, 30);
    public static string GetString111() => CachedStrings[111] ?? DecodeAndCache(111, 3472, 42);
    public static string GetString112() => CachedStrings[112] ?? DecodeAndCache(112, 3514, 24);
    public static string GetString113() => CachedStrings[113] ?? DecodeAndCache(113, 3538, 16);
    public static string GetString114() => CachedStrings[114] ?? DecodeAndCache(114, 3554, 29);
    /// <summary>
    /// Two bytes at 3583 and 3584; entry 116 continues at 3585.
    /// </summary>
    public static string GetString115() => CachedStrings[115] ?? DecodeAndCache(115, 3583, 2);
    public static string GetString116() => CachedStrings[116] ?? DecodeAndCache(116, 3585, 29);
    public static string GetString117() => CachedStrings[117] ?? DecodeAndCache(117, 3614, 39);
    public static string GetString118() => CachedStrings[118] ?? DecodeAndCache(118, 3653, 19);
    public static string GetString119() => CachedStrings[119] ?? DecodeAndCache(119, 3672, 30);
    /// <summary>
    /// 98 bytes from 3702 reach 3799, and entry 121 opens at 3800.
    /// </summary>
    public static string GetString120() => CachedStrings[120] ?? DecodeAndCache(120, 3702, 98);
    public static string GetString121() => CachedStrings[121] ?? DecodeAndCache(121, 3800, 14);
    public static string GetString122() => CachedStrings[122] ?? DecodeAndCache(122, 3814, 21);
    public static string GetString123() => CachedStrings[123] ?? DecodeAndCache(123, 3835, 33);
    public static string GetString124() => CachedStrings[124] ?? DecodeAndCache(124, 3868, 20);
    public static string GetString125() => CachedStrings[125] ?? DecodeAndCache(125, 3888, 26);
    public static string GetString126() => CachedStrings[126] ?? DecodeAndCache(126, 3914, 9);
    /// <summary>
    /// Single byte at 3923, directly before entry 128 at 3924.
    /// </summary>
    public static string GetString127() => CachedStrings[127] ?? DecodeAndCache(127, 3923, 1);
    public static string GetString128() => CachedStrings[128] ?? DecodeAndCache(128, 3924, 13);
    public static string GetString129() => CachedStrings[129] ?? DecodeAndCache(129, 3937, 15);
    /// <summary>
    /// 3952 + 2 = 3954, where the 60-byte entry 131 starts.
    /// </summary>
    public static string GetString130() => CachedStrings[130] ?? DecodeAndCache(130, 3952, 2);
    public static string GetString131() => CachedStrings[131] ?? DecodeAndCache(131, 3954, 60);
    public static string GetString132() => CachedStrings[132] ?? DecodeAndCache(132, 4014, 20);
    /// <summary>
    /// 245 bytes, 4034 through 4278; entry 134 starts at 4279. A long range like this still decodes
    /// only once per slot.
    /// </summary>
    public static string GetString133() => CachedStrings[133] ?? DecodeAndCache(133, 4034, 245);
    public static string GetString134() => CachedStrings[134] ?? DecodeAndCache(134, 4279, 36);
    public static string GetString135() => CachedStrings[135] ?? DecodeAndCache(135, 4315, 38);
    public static string GetString136() => CachedStrings[136] ?? DecodeAndCache(136, 4353, 8);
    public static string GetString137() => CachedStrings[137] ?? DecodeAndCache(137, 4361, 37);
    public static string GetString138() => CachedStrings[138] ?? DecodeAndCache(138, 4398, 3);
    public static string GetString139() => CachedStrings[139] ?? DecodeAndCache(139, 4401, 152);
    public static string GetString140() => CachedStrings[140] ?? DecodeAndCache(140, 4553, 156);
    public static string GetString141() => CachedStrings[141] ?? DecodeAndCache(141, 4709, 13);
    /// <summary>
    /// 4722 + 167 = 4889 for entry 143, and 4889 + 148 = 5037 for entry 144.
    /// </summary>
    public static string GetString142() => CachedStrings[142] ?? DecodeAndCache(142, 4722, 167);
    public static string GetString143() => CachedStrings[143] ?? DecodeAndCache(143, 4889, 148);
    /// <summary>
    /// Same length as entry 142, 167 bytes, yet decoded from 5037 through 5203 into its own slot.
    /// </summary>
    public static string GetString144() => CachedStrings[144] ?? DecodeAndCache(144, 5037, 167);
    public static string GetString145() => CachedStrings[145] ?? DecodeAndCache(145, 5204, 63);
    public static string GetString146() => CachedStrings[146] ?? DecodeAndCache(146, 5267, 53);
    public static string GetString147() => CachedStrings[147] ?? DecodeAndCache(147, 5320, 56);
    public static string GetString148() => CachedStrings[148] ?? DecodeAndCache(148, 5376, 58);
    public static string GetString149() => CachedStrings[149] ?? DecodeAndCache(149, 5434, 28);
    /// <summary>
    /// 5462 + 11 = 5473, entry 151's offset.
    /// </summary>
    public static string GetString150() => CachedStrings[150] ?? DecodeAndCache(150, 5462, 11);
    public static string GetString151() => CachedStrings[151] ?? DecodeAndCache(151, 5473, 46);
    public static string GetString152() => CachedStrings[152] ?? DecodeAndCache(152, 5519, 17);
    public static string GetString153() => CachedStrings[153] ?? DecodeAndCache(153, 5536, 75);
    public static string GetString154() => CachedStrings[154] ?? DecodeAndCache(154, 5611, 98);
    public static string GetString155() => CachedStrings[155] ?? DecodeAndCache(155, 5709, 69);
    public static string GetString156() => CachedStrings[156] ?? DecodeAndCache(156, 5778, 21);
    public static string GetString157() => CachedStrings[157] ?? DecodeAndCache(157, 5799, 45);
    public static string GetString158() => CachedStrings[158] ?? DecodeAndCache(158, 5844, 21);
    public static string GetString159() => CachedStrings[159] ?? DecodeAndCache(159, 5865, 53);
    /// <summary>
    /// 5918 + 37 = 5955, where entry 161 begins.
    /// </summary>
    public static string GetString160() => CachedStrings[160] ?? DecodeAndCache(160, 5918, 37);
    public static string GetString161() => CachedStrings[161] ?? DecodeAndCache(161, 5955, 63);
    public static string GetString162() => CachedStrings[162] ?? DecodeAndCache(162, 6018, 17);
    public static string GetString163() => CachedStrings[163] ?? DecodeAndCache(163, 6035, 57);
    public static string GetString164() => CachedStrings[164] ?? DecodeAndCache(164, 6092, 36);
    public static string GetString165() => CachedStrings[165] ?? DecodeAndCache(165, 6128, 35);
    public static string GetString166() => CachedStrings[166] ?? DecodeAndCache(166, 6163, 11);
    public static string GetString167() => CachedStrings[167] ?? DecodeAndCache(167, 6174, 81);
    public static string GetString168() => CachedStrings[168] ?? DecodeAndCache(168, 6255, 12);
    public static string GetString169() => CachedStrings[169] ?? DecodeAndCache(169, 6267, 54);
    public static string GetString170() => CachedStrings[170] ?? DecodeAndCache(170, 6321, 13);
    /// <summary>
    /// 104 bytes from 6334 end at 6437, and entry 172 starts at 6438.
    /// </summary>
    public static string GetString171() => CachedStrings[171] ?? DecodeAndCache(171, 6334, 104);
    public static string GetString172() => CachedStrings[172] ?? DecodeAndCache(172, 6438, 20);
    public static string GetString173() => CachedStrings[173] ?? DecodeAndCache(173, 6458, 54);
    public static string GetString174() => CachedStrings[174] ?? DecodeAndCache(174, 6512, 27);
    public static string GetString175() => CachedStrings[175] ?? DecodeAndCache(175, 6539, 56);
    public static string GetString176() => CachedStrings[176] ?? DecodeAndCache(176, 6595, 21);
    public static string GetString177() => CachedStrings[177] ?? DecodeAndCache(177, 6616, 53);
    public static string GetString178() => CachedStrings[178] ?? DecodeAndCache(178, 6669, 5);
    public static string GetString179() => CachedStrings[179] ?? DecodeAndCache(179, 6674, 9);
    /// <summary>
    /// 6683 + 46 = 6729, the offset of entry 181.
    /// </summary>
    public static string GetString180() => CachedStrings[180] ?? DecodeAndCache(180, 6683, 46);
    public static string GetString181() => CachedStrings[181] ?? DecodeAndCache(181, 6729, 13);
    public static string GetString182() => CachedStrings[182] ?? DecodeAndCache(182, 6742, 14);
    public static string GetString183() => CachedStrings[183] ?? DecodeAndCache(183, 6756, 7);
    public static string GetString184() => CachedStrings[184] ?? DecodeAndCache(184, 6763, 37);
    public static string GetString185() => CachedStrings[185] ?? DecodeAndCache(185, 6800, 15);
    public static string GetString186() => CachedStrings[186] ?? DecodeAndCache(186, 6815, 13);
    /// <summary>
    /// One-byte entry at 6828, so entry 188 begins at 6829.
    /// </summary>
    public static string GetString187() => CachedStrings[187] ?? DecodeAndCache(187, 6828, 1);
    public static string GetString188() => CachedStrings[188] ?? DecodeAndCache(188, 6829, 27);
    public static string GetString189() => CachedStrings[189] ?? DecodeAndCache(189, 6856, 24);
    public static string GetString190() => CachedStrings[190] ?? DecodeAndCache(190, 6880, 5);
    public static string GetString191() => CachedStrings[191] ?? DecodeAndCache(191, 6885, 14);
    public static string GetString192() => CachedStrings[192] ?? DecodeAndCache(192, 6899, 37);
    public static string GetString193() => CachedStrings[193] ?? DecodeAndCache(193, 6936, 14);
    public static string GetString194() => CachedStrings[194] ?? DecodeAndCache(194, 6950, 5);
    public static string GetString195() => CachedStrings[195] ?? DecodeAndCache(195, 6955, 44);
    public static string GetString196() => CachedStrings[196] ?? DecodeAndCache(196, 6999, 57);
    /// <summary>
    /// Two bytes, 7056 and 7057; entry 198 follows at 7058.
    /// </summary>
    public static string GetString197() => CachedStrings[197] ?? DecodeAndCache(197, 7056, 2);
    public static string GetString198() => CachedStrings[198] ?? DecodeAndCache(198, 7058, 22);
    public static string GetString199() => CachedStrings[199] ?? DecodeAndCache(199, 7080, 29);
    /// <summary>
    /// 7109 + 36 = 7145, where entry 201 starts.
    /// </summary>
    public static string GetString200() => CachedStrings[200] ?? DecodeAndCache(200, 7109, 36);
    public static string GetString201() => CachedStrings[201] ?? DecodeAndCache(201, 7145, 42);
    public static string GetString202() => CachedStrings[202] ?? DecodeAndCache(202, 7187, 13);
    public static string GetString203() => CachedStrings[203] ?? DecodeAndCache(203, 7200, 23);
    public static string GetString204() => CachedStrings[204] ?? DecodeAndCache(204, 7223, 60);
    public static string GetString205() => CachedStrings[205] ?? DecodeAndCache(205, 7283, 21);
    public static string GetString206() => CachedStrings[206] ?? DecodeAndCache(206, 7304, 69);
    public static string GetString207() => CachedStrings[207] ?? DecodeAndCache(207, 7373, 21);
    public static string GetString208() => CachedStrings[208] ?? DecodeAndCache(208, 7394, 37);
    public static string GetString209() => CachedStrings[209] ?? DecodeAndCache(209, 7431, 21);
    /// <summary>
    /// Second of two 21-byte ranges in a row: entry 209 covers 7431 to 7451 and this one 7452 to
    /// 7472.
    /// </summary>
    public static string GetString210() => CachedStrings[210] ?? DecodeAndCache(210, 7452, 21);
    public static string GetString211() => CachedStrings[211] ?? DecodeAndCache(211, 7473, 22);
    public static string GetString212() => CachedStrings[212] ?? DecodeAndCache(212, 7495, 22);
    public static string GetString213() => CachedStrings[213] ?? DecodeAndCache(213, 7517, 69);
    public static string GetString214() => CachedStrings[214] ?? DecodeAndCache(214, 7586, 5);
    public static string GetString215() => CachedStrings[215] ?? DecodeAndCache(215, 7591, 40);
    public static string GetString216() => CachedStrings[216] ?? DecodeAndCache(216, 7631, 32);
    public static string GetString217() => CachedStrings[217] ?? DecodeAndCache(217, 7663, 73);
    public static string GetString218() => CachedStrings[218] ?? DecodeAndCache(218, 7736, 36);
    public static string GetString219() => CachedStrings[219] ?? DecodeAndCache(219, 7772, 41);
    /// <summary>
    /// 7813 + 75 = 7888, entry 221's offset.
    /// </summary>
    public static string GetString220() => CachedStrings[220] ?? DecodeAndCache(220, 7813, 75);
    public static string GetString221() => CachedStrings[221] ?? DecodeAndCache(221, 7888, 26);
    public static string GetString222() => CachedStrings[222] ?? DecodeAndCache(222, 7914, 28);
    public static string GetString223() => CachedStrings[223] ?? DecodeAndCache(223, 7942, 36);
    public static string GetString224() => CachedStrings[224] ?? DecodeAndCache(224, 7978, 41);
    public static string GetString225() => CachedStrings[225] ?? DecodeAndCache(225, 8019, 43);
    public static string GetString226() => CachedStrings[226] ?? DecodeAndCache(226, 8062, 14);
    public static string GetString227() => CachedStrings[227] ?? DecodeAndCache(227, 8076, 51);
    public static string GetString228() => CachedStrings[228] ?? DecodeAndCache(228, 8127, 17);
    public static string GetString229() => CachedStrings[229] ?? DecodeAndCache(229, 8144, 17);
    public static string GetString230() => CachedStrings[230] ?? DecodeAndCache(230, 8161, 50);
    /// <summary>
    /// 8211 + 115 = 8326, where entry 232 begins its 142 bytes, ending at 8467.
    /// </summary>
    public static string GetString231() => CachedStrings[231] ?? DecodeAndCache(231, 8211, 115);
    public static string GetString232() => CachedStrings[232] ?? DecodeAndCache(232, 8326, 142);
    public static string GetString233() => CachedStrings[233] ?? DecodeAndCache(233, 8468, 13);
    public static string GetString234() => CachedStrings[234] ?? DecodeAndCache(234, 8481, 69);
    public static string GetString235() => CachedStrings[235] ?? DecodeAndCache(235, 8550, 17);
    public static string GetString236() => CachedStrings[236] ?? DecodeAndCache(236, 8567, 9);
    public static string GetString237() => CachedStrings[237] ?? DecodeAndCache(237, 8576, 41);
    /// <summary>
    /// First of four consecutive 13-byte ranges at 8617, 8630, 8643 and 8656, each 13 apart, which
    /// reach 8669 where entry 242 starts.
    /// </summary>
    public static string GetString238() => CachedStrings[238] ?? DecodeAndCache(238, 8617, 13);
    public static string GetString239() => CachedStrings[239] ?? DecodeAndCache(239, 8630, 13);
    public static string GetString240() => CachedStrings[240] ?? DecodeAndCache(240, 8643, 13);
    public static string GetString241() => CachedStrings[241] ?? DecodeAndCache(241, 8656, 13);
    public static string GetString242() => CachedStrings[242] ?? DecodeAndCache(242, 8669, 20);
    public static string GetString243() => CachedStrings[243] ?? DecodeAndCache(243, 8689, 98);
    public static string GetString244() => CachedStrings[244] ?? DecodeAndCache(244, 8787, 28);
    /// <summary>
    /// 120 bytes from 8815 through 8934; entry 246 starts at 8935.
    /// </summary>
    public static string GetString245() => CachedStrings[245] ?? DecodeAndCache(245, 8815, 120);
    public static string GetString246() => CachedStrings[246] ?? DecodeAndCache(246, 8935, 35);
    public static string GetString247() => CachedStrings[247] ?? DecodeAndCache(247, 8970, 97);
    public static string GetString248() => CachedStrings[248] ?? DecodeAndCache(248, 9067, 24);
    public static string GetString249() => CachedStrings[249] ?? DecodeAndCache(249, 9091, 56);
    public static string GetString250() => CachedStrings[250] ?? DecodeAndCache(250, 9147, 15);
    public static string GetString251() => CachedStrings[251] ?? DecodeAndCache(251, 9162, 49);
    public static string GetString252() => CachedStrings[252] ?? DecodeAndCache(252, 9211, 20);
    public static string GetString253() => CachedStrings[253] ?? DecodeAndCache(253, 9231, 30);
    public static string GetString254() => CachedStrings[254] ?? DecodeAndCache(254, 9261, 33);
    /// <summary>
    /// 9294 + 68 = 9362, the start of entry 256.
    /// </summary>
    public static string GetString255() => CachedStrings[255] ?? DecodeAndCache(255, 9294, 68);
    public static string GetString256() => CachedStrings[256] ?? DecodeAndCache(256, 9362, 14);
    public static string GetString257() => CachedStrings[257] ?? DecodeAndCache(257, 9376, 24);
    public static string GetString258() => CachedStrings[258] ?? DecodeAndCache(258, 9400, 13);
    public static string GetString259() => CachedStrings[259] ?? DecodeAndCache(259, 9413, 54);
    public static string GetString260() => CachedStrings[260] ?? DecodeAndCache(260, 9467, 17);
    public static string GetString261() => CachedStrings[261] ?? DecodeAndCache(261, 9484, 30);
    public static string GetString262() => CachedStrings[262] ?? DecodeAndCache(262, 9514, 26);
    public static string GetString263() => CachedStrings[263] ?? DecodeAndCache(263, 9540, 30);
    public static string GetString264() => CachedStrings[264] ?? DecodeAndCache(264, 9570, 32);
    public static string GetString265() => CachedStrings[265] ?? DecodeAndCache(265, 9602, 36);
    public static string GetString266() => CachedStrings[266] ?? DecodeAndCache(266, 9638, 27);
    public static string GetString267() => CachedStrings[267] ?? DecodeAndCache(267, 9665, 45);
    public static string GetString268() => CachedStrings[268] ?? DecodeAndCache(268, 9710, 27);
    public static string GetString269() => CachedStrings[269] ?? DecodeAndCache(269, 9737, 33);
    /// <summary>
    /// 9770 + 29 = 9799, where entry 271 begins.
    /// </summary>
    public static string GetString270() => CachedStrings[270] ?? DecodeAndCache(270, 9770, 29);
    public static string GetString271() => CachedStrings[271] ?? DecodeAndCache(271, 9799, 49);
    public static string GetString272() => CachedStrings[272] ?? DecodeAndCache(272, 9848, 16);
    public static string GetString273() => CachedStrings[273] ?? DecodeAndCache(273, 9864, 14);
    public static string GetString274() => CachedStrings[274] ?? DecodeAndCache(274, 9878, 41);
    public static string GetString275() => CachedStrings[275] ?? DecodeAndCache(275, 9919, 19);
    public static string GetString276() => CachedStrings[276] ?? DecodeAndCache(276, 9938, 35);
    public static string GetString277() => CachedStrings[277] ?? DecodeAndCache(277, 9973, 18);
    public static string GetString278() => CachedStrings[278] ?? DecodeAndCache(278, 9991, 34);
    public static string GetString279() => CachedStrings[279] ?? DecodeAndCache(279, 10025, 17);
    public static string GetString280() => CachedStrings[280] ?? DecodeAndCache(280, 10042, 28);
    public static string GetString281() => CachedStrings[281] ?? DecodeAndCache(281, 10070, 18);
    public static string GetString282() => CachedStrings[282] ?? DecodeAndCache(282, 10088, 27);
    public static string GetString283() => CachedStrings[283] ?? DecodeAndCache(283, 10115, 16);
    public static string GetString284() => CachedStrings[284] ?? DecodeAndCache(284, 10131, 23);
    public static string GetString285() => CachedStrings[285] ?? DecodeAndCache(285, 10154, 17);
    public static string GetString286() => CachedStrings[286] ?? DecodeAndCache(286, 10171, 25);
    public static string GetString287() => CachedStrings[287] ?? DecodeAndCache(287, 10196, 22);
    /// <summary>
    /// 10218 + 53 = 10271, entry 289's offset.
    /// </summary>
    public static string GetString288() => CachedStrings[288] ?? DecodeAndCache(288, 10218, 53);
    public static string GetString289() => CachedStrings[289] ?? DecodeAndCache(289, 10271, 24);
    /// <summary>
    /// 10295 + 94 = 10389, so entry 291 follows with no gap.
    /// </summary>
    public static string GetString290() => CachedStrings[290] ?? DecodeAndCache(290, 10295, 94);
    public static string GetString291() => CachedStrings[291] ?? DecodeAndCache(291, 10389, 12);
    public static string GetString292() => CachedStrings[292] ?? DecodeAndCache(292, 10401, 46);
    public static string GetString293() => CachedStrings[293] ?? DecodeAndCache(293, 10447, 66);
    public static string GetString294() => CachedStrings[294] ?? DecodeAndCache(294, 10513, 62);
    public static string GetString295() => CachedStrings[295] ?? DecodeAndCache(295, 10575, 70);
    public static string GetString296() => CachedStrings[296] ?? DecodeAndCache(296, 10645, 59);
    public static string GetString297() => CachedStrings[297] ?? DecodeAndCache(297, 10704, 67);
    /// <summary>
    /// 96 bytes from 10771 end at 10866; the 6-byte entry 299 fills 10867 to 10872.
    /// </summary>
    public static string GetString298() => CachedStrings[298] ?? DecodeAndCache(298, 10771, 96);
    public static string GetString299() => CachedStrings[299] ?? DecodeAndCache(299, 10867, 6);
    public static string GetString300() => CachedStrings[300] ?? DecodeAndCache(300, 10873, 21);
    /// <summary>
    /// Two bytes at 10894 and 10895; entries 302 and 303 follow at 10896 and 10900.
    /// </summary>
    public static string GetString301() => CachedStrings[301] ?? DecodeAndCache(301, 10894, 2);
    public static string GetString302() => CachedStrings[302] ?? DecodeAndCache(302, 10896, 4);
    public static string GetString303() => CachedStrings[303] ?? DecodeAndCache(303, 10900, 7);
    public static string GetString304() => CachedStrings[304] ?? DecodeAndCache(304, 10907, 23);
    /// <summary>
    /// Three bytes, 10930 through 10932; entry 306 starts at 10933.
    /// </summary>
    public static string GetString305() => CachedStrings[305] ?? DecodeAndCache(305, 10930, 3);
    public static string GetString306() => CachedStrings[306] ?? DecodeAndCache(306, 10933, 15);
    public static string GetString307() => CachedStrings[307] ?? DecodeAndCache(307, 10948, 25);
    public static string GetString308() => CachedStrings[308] ?? DecodeAndCache(308, 10973, 29);
    public static string GetString309() => CachedStrings[309] ?? DecodeAndCache(309, 11002, 33);
    public static string GetString310() => CachedStrings[310] ?? DecodeAndCache(310, 11035, 8);
    public static string GetString311() => CachedStrings[311] ?? DecodeAndCache(311, 11043, 9);
    public static string GetString312() => CachedStrings[312] ?? DecodeAndCache(312, 11052, 14);
    public static string GetString313() => CachedStrings[313] ?? DecodeAndCache(313, 11066, 36);
    public static string GetString314() => CachedStrings[314] ?? DecodeAndCache(314, 11102, 9);
    public static string GetString315() => CachedStrings[315] ?? DecodeAndCache(315, 11111, 33);
    public static string GetString316() => CachedStrings[316] ?? DecodeAndCache(316, 11144, 14);
    public static string GetString317() => CachedStrings[317] ?? DecodeAndCache(317, 11158, 13);
    public static string GetString318() => CachedStrings[318] ?? DecodeAndCache(318, 11171, 28);
    public static string GetString319() => CachedStrings[319] ?? DecodeAndCache(319, 11199, 44);
    /// <summary>
    /// 11243 + 14 = 11257, where entry 321 begins.
    /// </summary>
    public static string GetString320() => CachedStrings[320] ?? DecodeAndCache(320, 11243, 14);
    public static string GetString321() => CachedStrings[321] ?? DecodeAndCache(321, 11257, 59);
    public static string GetString322() => CachedStrings[322] ?? DecodeAndCache(322, 11316, 13);
    public static string GetString323() => CachedStrings[323] ?? DecodeAndCache(323, 11329, 22);
    public static string GetString324() => CachedStrings[324] ?? DecodeAndCache(324, 11351, 16);
    public static string GetString325() => CachedStrings[325] ?? DecodeAndCache(325, 11367, 58);
    public static string GetString326() => CachedStrings[326] ?? DecodeAndCache(326, 11425, 58);
    public static string GetString327() => CachedStrings[327] ?? DecodeAndCache(327, 11483, 17);
    public static string GetString328() => CachedStrings[328] ?? DecodeAndCache(328, 11500, 25);
    public static string GetString329() => CachedStrings[329] ?? DecodeAndCache(329, 11525, 8);
    public static string GetString330() => CachedStrings[330] ?? DecodeAndCache(330, 11533, 26);
    public static string GetString331() => CachedStrings[331] ?? DecodeAndCache(331, 11559, 38);
    public static string GetString332() => CachedStrings[332] ?? DecodeAndCache(332, 11597, 36);
    public static string GetString333() => CachedStrings[333] ?? DecodeAndCache(333, 11633, 44);
    public static string GetString334() => CachedStrings[334] ?? DecodeAndCache(334, 11677, 14);
    public static string GetString335() => CachedStrings[335] ?? DecodeAndCache(335, 11691, 17);
    public static string GetString336() => CachedStrings[336] ?? DecodeAndCache(336, 11708, 27);
    public static string GetString337() => CachedStrings[337] ?? DecodeAndCache(337, 11735, 14);
    public static string GetString338() => CachedStrings[338] ?? DecodeAndCache(338, 11749, 46);
    public static string GetString339() => CachedStrings[339] ?? DecodeAndCache(339, 11795, 61);
    public static string GetString340() => CachedStrings[340] ?? DecodeAndCache(340, 11856, 21);
    public static string GetString341() => CachedStrings[341] ?? DecodeAndCache(341, 11877, 13);
    /// <summary>
    /// 78 bytes from 11890 end at 11967, and entry 343 takes 11968.
    /// </summary>
    public static string GetString342() => CachedStrings[342] ?? DecodeAndCache(342, 11890, 78);
    public static string GetString343() => CachedStrings[343] ?? DecodeAndCache(343, 11968, 11);
    public static string GetString344() => CachedStrings[344] ?? DecodeAndCache(344, 11979, 79);
    public static string GetString345() => CachedStrings[345] ?? DecodeAndCache(345, 12058, 10);
    public static string GetString346() => CachedStrings[346] ?? DecodeAndCache(346, 12068, 83);
    public static string GetString347() => CachedStrings[347] ?? DecodeAndCache(347, 12151, 14);
    /// <summary>
    /// 12165 + 90 = 12255, entry 349's offset.
    /// </summary>
    public static string GetString348() => CachedStrings[348] ?? DecodeAndCache(348, 12165, 90);
    public static string GetString349() => CachedStrings[349] ?? DecodeAndCache(349, 12255, 17);
    public static string GetString350() => CachedStrings[350] ?? DecodeAndCache(350, 12272, 64);
    public static string GetString351() => CachedStrings[351] ?? DecodeAndCache(351, 12336, 13);
    public static string GetString352() => CachedStrings[352] ?? DecodeAndCache(352, 12349, 13);
    public static string GetString353() => CachedStrings[353] ?? DecodeAndCache(353, 12362, 33);
    public static string GetString354() => CachedStrings[354] ?? DecodeAndCache(354, 12395, 25);
    public static string GetString355() => CachedStrings[355] ?? DecodeAndCache(355, 12420, 40);
    public static string GetString356() => CachedStrings[356] ?? DecodeAndCache(356, 12460, 81);
    public static string GetString357() => CachedStrings[357] ?? DecodeAndCache(357, 12541, 26);
    /// <summary>
    /// Four bytes at 12567 through 12570; entry 359 starts at 12571.
    /// </summary>
    public static string GetString358() => CachedStrings[358] ?? DecodeAndCache(358, 12567, 4);
    public static string GetString359() => CachedStrings[359] ?? DecodeAndCache(359, 12571, 12);
    public static string GetString360() => CachedStrings[360] ?? DecodeAndCache(360, 12583, 10);
    public static string GetString361() => CachedStrings[361] ?? DecodeAndCache(361, 12593, 19);
    public static string GetString362() => CachedStrings[362] ?? DecodeAndCache(362, 12612, 17);
    public static string GetString363() => CachedStrings[363] ?? DecodeAndCache(363, 12629, 16);
    public static string GetString364() => CachedStrings[364] ?? DecodeAndCache(364, 12645, 13);
    public static string GetString365() => CachedStrings[365] ?? DecodeAndCache(365, 12658, 17);
    /// <summary>
    /// 123 bytes from 12675, ending at 12797.
    /// </summary>
    public static string GetString366() => CachedStrings[366] ?? DecodeAndCache(366, 12675, 123);
    public static string GetString367() => CachedStrings[367] ?? DecodeAndCache(367, 12798, 24);
    public static string GetString368() => CachedStrings[368] ?? DecodeAndCache(368, 12822, 10);
    public static string GetString369() => CachedStrings[369] ?? DecodeAndCache(369, 12832, 59);
    public static string GetString370() => CachedStrings[370] ?? DecodeAndCache(370, 12891, 36);
    public static string GetString371() => CachedStrings[371] ?? DecodeAndCache(371, 12927, 41);
    public static string GetString372() => CachedStrings[372] ?? DecodeAndCache(372, 12968, 12);
    /// <summary>
    /// 12980 + 2 = 12982, entry 374's offset.
    /// </summary>
    public static string GetString373() => CachedStrings[373] ?? DecodeAndCache(373, 12980, 2);
    /// <summary>
    /// Reads bytes 12982 through 13002, so EncodedBytes must hold at least 13003 bytes for this
    /// getter. Its slot, 374, is the highest index used, which sets the minimum CachedStrings
    /// length of 375.
    /// </summary>
    public static string GetString374() => CachedStrings[374] ?? DecodeAndCache(374, 12982, 21);
}

}
