/*
 * Names each MessagePack format by its first byte. For the fixed formats, the enum value has the
 * low bits cleared, because those bits carry the value or the length: a FixStr of 5 bytes starts
 * with 0xA0 | 5 = 0xA5.
 */
namespace SELLEVIK.Chopin.Core
{
    /// <summary>
    /// MessagePackのフォーマット. 値は先頭バイト (固定長フォーマットは下位ビットを除いた値).
    /// </summary>
    internal enum PackFormat : byte
    {
        /// <summary>
        /// Positive fixint covers 0x00 to 0x7F, and the byte is the value itself.
        /// </summary>
        PositiveFixInt  = 0x00,
        FixMap          = 0x80,
        FixArray        = 0x90,
        FixStr          = 0xA0,
        Nil             = 0xC0,
        NeverUsed       = 0xC1,
        False           = 0xC2,
        True            = 0xC3,
        Bin8            = 0xC4,
        Bin16           = 0xC5,
        Bin32           = 0xC6,
        Ext8            = 0xC7,
        Ext16           = 0xC8,
        Ext32           = 0xC9,
        Float32         = 0xCA,
        Float64         = 0xCB,
        Uint8           = 0xCC,
        Uint16          = 0xCD,
        Uint32          = 0xCE,
        Uint64          = 0xCF,
        Int8            = 0xD0,
        Int16           = 0xD1,
        Int32           = 0xD2,
        Int64           = 0xD3,
        FixExt1         = 0xD4,
        FixExt2         = 0xD5,
        FixExt4         = 0xD6,
        FixExt8         = 0xD7,
        FixExt16        = 0xD8,
        Str8            = 0xD9,
        Str16           = 0xDA,
        Str32           = 0xDB,
        Array16         = 0xDC,
        Array32         = 0xDD,
        Map16           = 0xDE,
        Map32           = 0xDF,
        /// <summary>
        /// Negative fixint covers 0xE0 to 0xFF, the values -32 to -1, so 0xFF is -1.
        /// </summary>
        NegativeFixInt  = 0xE0,
    }
}
