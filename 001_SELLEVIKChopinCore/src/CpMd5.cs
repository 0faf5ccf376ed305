using System.Security.Cryptography;

namespace SELLEVIK.Chopin.Core
{
    /// <summary>
    /// MD5クラス.
    /// </summary>
    internal class CpMd5 : ICpHash
    {
        /// <summary>
        /// コンストラクタ.
        /// </summary>
        internal CpMd5()
        {
            // MD5 digests are always 16 bytes, or 32 hex characters.
            hash_ = MD5.Create();
        }
    }
}
