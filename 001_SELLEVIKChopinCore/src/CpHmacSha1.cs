/*
 * Binds a keyed HMAC-SHA1 to the ICpHash base, whose ComputeHash and transform methods then use it
 * with this key.
 */
using System.Security.Cryptography;

namespace SELLEVIK.Chopin.Core
{
    /// <summary>
    /// HMAC-SHA1クラス.
    /// </summary>
    internal class CpHmacSha1 : ICpHash
    {
        /// <summary>
        /// コンストラクタ.
        /// </summary>
        internal CpHmacSha1(byte[] key)
        {
            hash_ = new HMACSHA1(key);
        }
    }
}
