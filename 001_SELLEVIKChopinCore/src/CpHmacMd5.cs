/*
 * Binds a keyed HMAC-MD5 to the ICpHash base, whose ComputeHash and transform methods then use it
 * with this key.
 */
using System.Security.Cryptography;

namespace SELLEVIK.Chopin.Core
{
    /// <summary>
    /// HMAC-MD5クラス.
    /// </summary>
    internal class CpHmacMd5 : ICpHash
    {
        /// <summary>
        /// コンストラクタ.
        /// </summary>
        internal CpHmacMd5(byte[] key)
        {
            hash_ = new HMACMD5(key);
        }
    }
}
