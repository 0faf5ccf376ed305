using System.Security.Cryptography;

namespace SELLEVIK.Chopin.Core
{
    /// <summary>
    /// 内部使用キー生成クラス
    /// </summary>
    internal class CpInternalDerive
    {
        private DeriveBytes derive_;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="iteration">暗号イテレーション.</param>
        internal CpInternalDerive(string text, byte[] salt, int iteration)
        {
            // Rfc2898DeriveBytes throws for salts under 8 bytes or a non-positive iteration count.
            derive_ = new Rfc2898DeriveBytes(text, salt, iteration);
        }

        /// <summary>
        /// バイトデータ取得
        /// </summary>
        /// <param name="byte_length">バイト長.</param>
        internal byte[] GetData(int byte_length)
        {
            // Calls continue one stream: 32 then 16 bytes give bytes 0 to 31, then 32 to 47.
            return derive_.GetBytes(byte_length);
        }

        /// <summary>
        /// リセット
        /// </summary>
        internal void Reset()
        {
            derive_.Reset();
        }
    }
}
