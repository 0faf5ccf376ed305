/*
 * Binds a keyed HMAC-SHA256 to the ICpHash base, whose ComputeHash and transform methods then use
 * it with this key.
 */
using System.Security.Cryptography;

namespace SELLEVIK.Chopin.Core
{
    /// <summary>
    /// HMAC-SHA256クラス.
    /// </summary>
    internal class CpHmacSha256 : ICpHash
    {
        /// <summary>
        /// コンストラクタ.
        /// </summary>
        internal CpHmacSha256(byte[] key)
        {
            hash_ = new HMACSHA256(key);
        }
    }
}
