/*
 * Binds a keyed HMAC-SHA512 to the ICpHash base, whose ComputeHash and transform methods then use
 * it with this key.
 */
using System.Security.Cryptography;

namespace SELLEVIK.Chopin.Core
{
    /// <summary>
    /// HMAC-SHA512クラス.
    /// </summary>
    internal class CpHmacSha512 : ICpHash
    {
        /// <summary>
        /// コンストラクタ.
        /// </summary>
        internal CpHmacSha512(byte[] key)
        {
            hash_ = new HMACSHA512(key);
        }
    }
}
