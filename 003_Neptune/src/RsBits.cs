/*
 * Packs boolean flags into an array of 64-bit words, addressed by a bit index; capacity counts
 * words, so the default of 1 holds bits 0 to 63.
 */
using System;

/**
  @brief ビット管理クラス
  @note  6bit = 6個 = 数値で 0 ～ 5 まで扱える
*/
public class RsBits
{
    public RsBits(int _capacity = 1)
    {
        this.bits = new UInt64[_capacity];
    }

    public UInt64[] bits { get; private set; }

    public bool this[int _i]
    {
        get
        {
            // Bit 70 maps to word 1 with mask 1 << 6; a word index beyond the array reads as
            // false.
            int idx = _i / 64; // index
            if (idx < 0 || this.bits.Length <= idx)
            {
                return false;
            }
            UInt64 mask = (UInt64)1 << (_i % 64); // 下位から何番目か
            return 0 < (this.bits[idx] & mask);
        }
        set
        {
            int idx = _i / 64;
            if (idx < 0 || this.bits.Length <= idx)
            {
                // Out-of-range writes are dropped and the array never grows.
                return;
            }
            UInt64 mask = (UInt64)1 << (_i % 64);
            this.bits[idx] = value ? (this.bits[idx] | mask) : (this.bits[idx] & ~mask);
        }
    }

    public void Set(int _id, bool _value)
    {
        this[_id] = _value;
    }

    public bool Get(int _id, bool _value)
    {
        return this[_id];
    }

    public void Clear()
    {
        for (int i = 0; i < this.bits.Length; i++)
        {
            this.bits[i] = 0;
        }
    }
}
