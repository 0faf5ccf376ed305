using System.Security.Cryptography;

namespace SELLEVIK.Chopin.Core
{
    /// <summary>
    /// SHA1クラス.
    /// </summary>
    internal class CpSha1 : ICpHash
    {
        /// <summary>
        /// コンストラクタ.
        /// </summary>
        internal CpSha1()
        {
            // SHA-1 digests are always 20 bytes, or 40 hex characters.
            hash_ = SHA1.Create();
        }
    }
}
