namespace SELLEVIK.Chopin.Core
{
    /// <summary>
    /// 暗号化インターフェイス.
    /// </summary>
    internal abstract class ICpCrypto
    {
        /// <summary>
        /// データ暗号化.
        /// </summary>
        /// <returns>暗号化したデータ.</returns>
        /// <param name="data">暗号化するデータ.</param>
        internal abstract byte[] Encrypt(byte[] data);

        /// <summary>
        /// データ暗号化.
        /// </summary>
        /// <returns>暗号化したデータ.</returns>
        /// <param name="data">暗号化するデータ.</param>
        /// <param name="offset">indexで指定したデータ配列のオフセットから暗号化を開始する.</param>
        /// <param name="count">暗号化に使用するデータ配列の長さ.</param>
        internal abstract byte[] Encrypt(byte[] data, int offset, int count);

        /// <summary>
        /// データ復号化.
        /// </summary>
        /// <returns>復号化したデータ.</returns>
        /// <param name="data">暗号化されたデータ.</param>
        internal abstract byte[] Decrypt(byte[] data);

        /// <summary>
        /// データ復号化.
        /// </summary>
        /// <returns>復号化したデータ.</returns>
        /// <param name="data">暗号化されたデータ.</param>
        /// <param name="offset">indexで指定したデータ配列のオフセットから復号化を開始する.</param>
        /// <param name="count">復号化に使用するデータ配列の長さ.</param>
        internal abstract byte[] Decrypt(byte[] data, int offset, int count);

        /// <summary>
        /// テキストの暗号化.
        /// </summary>
        /// <returns>暗号化されたテキスト.</returns>
        /// <param name="text">暗号するテキスト.</param>
        internal abstract byte[] EncryptText(string text);

        /// <summary>
        /// テキストの復号化.
        /// </summary>
        /// <returns>復号化されたテキスト.</returns>
        internal abstract string DecryptText(byte[] data);

        /// <summary>
        /// テキストの復号化.
        /// </summary>
        /// <returns>復号化されたテキスト.</returns>
        /// <param name="data">暗号化されたデータ.</param>
        /// <param name="offset">indexで指定したデータ配列のオフセットから暗号化を開始する.</param>
        /// <param name="count">暗号化に使用するデータ配列の長さ.</param>
        internal abstract string DecryptText(byte[] data, int offset, int count);
    }
}
