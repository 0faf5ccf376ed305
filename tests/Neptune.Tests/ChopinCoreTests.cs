/*
 * Checks the Chopin core library's primitives against fixed expected outputs: hash and keyed-hash
 * digests of standard test inputs, AES round trips, and the packer's byte layout. Pack writes
 * through a MemoryStream, which the Packed helper wraps. The tests compare the resulting bytes
 * header by header and then read them back with Unpack. One test changes the packer's static mode,
 * so it brackets the change with PushSetting and PopSetting.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SELLEVIK.Chopin.Core;
using Xunit;

namespace Neptune.Tests
{
    public class ChopinCoreTests
    {
        /// <summary>
        /// Lower-case hex with two digits per byte, so results compare directly to the literals
        /// below; for example { 0x90, 0x01 } becomes "9001".
        /// </summary>
        static string Hex(byte[] b) { return Convert.ToHexString(b).ToLowerInvariant(); }

        [Fact]
        public void HashesGiveTheKnownDigestsOfAbc()
        {
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Hex(new CpMd5().ComputeHash("abc")));
            Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", Hex(new CpSha1().ComputeHash("abc")));
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", Hex(new CpSha256().ComputeHash("abc")));
            // Only the first 16 of the 64 digest bytes are checked, through StartsWith.
            Assert.StartsWith("ddaf35a193617abacc417349ae204131", Hex(new CpSha512().ComputeHash("abc")));
        }

        [Fact]
        public void HmacsGiveTheRfcValuesForJefe()
        {
            var key = Encoding.ASCII.GetBytes("Jefe");
            const string data = "what do ya want for nothing?";
            Assert.Equal("750c783e6ab0b503eaa86e310a5db738", Hex(new CpHmacMd5(key).ComputeHash(data)));
            Assert.Equal("effcdf6ae5eb2fa2d27416d5f184df9c259a7c79", Hex(new CpHmacSha1(key).ComputeHash(data)));
            Assert.Equal("5bdcc146bf60754e6a042426089575c75a003f089d2739839dec58b964ec3843", Hex(new CpHmacSha256(key).ComputeHash(data)));
            // As with the plain hash, only the leading 32 bytes of the HMAC-SHA-512 result are
            // compared.
            Assert.StartsWith("164b7a7bfcf819e2e395fbe73b56e0a387bd64222e831fd610270cd7ea250554", Hex(new CpHmacSha512(key).ComputeHash(data)));
        }

        [Fact]
        public void AesEncryptsAndDecryptsBack()
        {
            var aes = new CpAesCrypto();
            var sealed_ = aes.EncryptText("セーブデータ save data");
            // The sealed bytes must differ from the plain UTF-8 text, so EncryptText changed the
            // mixed Japanese and ASCII input rather than passing it through.
            Assert.NotEqual(Encoding.UTF8.GetBytes("セーブデータ save data"), sealed_);
            Assert.Equal("セーブデータ save data", aes.DecryptText(sealed_));

            var sellevik = new CpSellevikAesCrypto("password", "saltsalt", 1000, 128);
            var bytes = new byte[] { 1, 2, 3, 4, 5, 250 };
            // The byte 250 checks that values above 127 survive the round trip.
            Assert.Equal(bytes, sellevik.Decrypt(sellevik.Encrypt(bytes)));
        }

        /// <summary>
        /// The fields are declared in a different order from their attribute indexes, so the packed
        /// layout shows which order the packer follows.
        /// </summary>
        public class Saved
        {
            [CpSerializeField(1, "n")] public string Name;
            [CpSerializeField(0, "lv")] public int Level;
            [CpSerializeField(2)] public List<int> Items;
        }

        [Fact]
        public void MsgPackPacksAndUnpacksAnObjectByItsAttributes()
        {
            var stream = new System.IO.MemoryStream();
            CpInazumaMsgPack.Pack(new Saved { Name = "hero", Level = 42, Items = new List<int> { 1, 300 } }, stream);
            var packed = stream.ToArray();
            // A map of three fields, in attribute order: "lv" first.
            Assert.Equal(0x83, packed[0]);
            // 0xA2 is a fixstr header for length 2 (0xA0 | 2), followed by the key's two bytes;
            // the range 1..4 takes bytes 1 to 3.
            Assert.Equal(new byte[] { 0xA2, (byte)'l', (byte)'v' }, packed[1..4]);

            var back = (Saved)CpInazumaMsgPack.Unpack(packed, typeof(Saved));
            Assert.Equal("hero", back.Name);
            Assert.Equal(42, back.Level);
            // The value 300 does not fit a one-byte positive fixint, so this also checks a wider
            // integer form on the way back.
            Assert.Equal(new List<int> { 1, 300 }, back.Items);
        }
    

        static byte[] Packed(object data)
        {
            var stream = new System.IO.MemoryStream();
            CpInazumaMsgPack.Pack(data, stream);
            return stream.ToArray();
        }

        /// <summary>
        /// Each row sits at a header-size edge: 31 is the largest fixstr (0xA0 + 31 = 0xBF), 32
        /// needs a one-byte length, and 256 no longer fits in one byte.
        /// </summary>
        [Theory]
        [InlineData(31, 0xBF, 1)]    // up to 31 bytes: FixStr, the length in the tag
        [InlineData(32, 0xD9, 2)]    // then Str8 with a one-byte length
        [InlineData(256, 0xDA, 3)]   // then Str16
        public void StringsTakeTheSmallestHeaderThatHoldsTheirLength(int length, int tag, int header)
        {
            var text = new string('a', length);
            var packed = Packed(text);
            Assert.Equal(tag, packed[0]);
            Assert.Equal(header + length, packed.Length);
            Assert.Equal(text, CpInazumaMsgPack.Unpack<string>(packed));
        }

        /// <summary>
        /// -32 is the lowest negative fixint (0xE0); -33 falls outside that range and is expected
        /// as a full 32-bit big-endian int, 0xFFFFFFDF.
        /// </summary>
        [Theory]
        [InlineData(-32, new byte[] { 0xE0 })]              // negative fixint
        [InlineData(-33, new byte[] { 0xD2, 0xFF, 0xFF, 0xFF, 0xDF })]
        public void IntsPackBigEndianAndReadBack(int value, byte[] expected)
        {
            Assert.Equal(expected, Packed(value));
            Assert.Equal(value, CpInazumaMsgPack.Unpack<int>(expected));
        }

        [Fact]
        public void OlderModeWritesEveryHeaderWith32Bits()
        {
            CpInazumaMsgPack.PushSetting();
            CpInazumaMsgPack.PackMode = CpCustomDataPackMode.Older;
            var packed = Packed(new List<int> { 7 });
            CpInazumaMsgPack.PopSetting();
            // In Older mode the one-item list gets an array32 header (0xDD and a 4-byte count),
            // and 7 gets an int32 header (0xD2) instead of the one-byte forms.
            Assert.Equal(new byte[] { 0xDD, 0, 0, 0, 1, 0xD2, 0, 0, 0, 7 }, packed);
            Assert.Equal(CpCustomDataPackMode.Map, CpInazumaMsgPack.PackMode);
        }

        [Fact]
        public void AFieldNameTheTypeLacksIsSkippedAndALengthPastTheEndIsRefused()
        {
            var map = new Dictionary<string, object> { { "old", "gone" }, { "lv", 3 } };
            // The map's key "old" names no field of Saved; Unpack skips its value and still sets
            // Level from "lv".
            Assert.Equal(3, ((Saved)CpInazumaMsgPack.Unpack(Packed(map), typeof(Saved))).Level);
            // 0xD9 announces a 200-byte Str8, but only one byte follows, so Unpack throws
            // IOException instead of reading past the end.
            Assert.Throws<System.IO.IOException>(() => CpInazumaMsgPack.Unpack<string>(new byte[] { 0xD9, 200, (byte)'a' }));
        }
}
}
