using System.Security.Cryptography;

namespace SELLEVIK.Chopin.Core
{
    /// <summary>
    /// SHA512クラス.
    /// </summary>
    internal class CpSha512 : ICpHash
    {
        /// <summary>
        /// コンストラクタ.
        /// </summary>
        internal CpSha512()
        {
            // SHA-512 digests are always 64 bytes, or 128 hex characters.
            hash_ = SHA512.Create();
        }
    }
}
