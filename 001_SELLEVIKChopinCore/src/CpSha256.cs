using System.Security.Cryptography;

namespace SELLEVIK.Chopin.Core
{
    /// <summary>
    /// SHA256クラス.
    /// </summary>
    internal class CpSha256 : ICpHash
    {
        /// <summary>
        /// コンストラクタ.
        /// </summary>
        internal CpSha256()
        {
            // SHA-256 digests are always 32 bytes, or 64 hex characters.
            hash_ = SHA256.Create();
        }
    }
}
