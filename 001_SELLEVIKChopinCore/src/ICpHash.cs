using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SELLEVIK.Chopin.Core
{
    /// <summary>
    /// ハッシュの抽象基底.
    /// </summary>
    internal abstract class ICpHash
    {
        /// <summary>
        /// Each subclass constructor sets this; the methods below use it with no null check.
        /// </summary>
        protected HashAlgorithm hash_;


        /// <summary>
        /// ハッシュ化
        /// </summary>
        /// <returns>ハッシュ化したデータ.</returns>
        /// <param name="bin">ハッシュ化するデータ.</param>
        internal virtual byte[] ComputeHash(byte[] bin)
        {
            return hash_.ComputeHash(bin);
        }

        /// <summary>
        /// ハッシュ化
        /// </summary>
        /// <returns>ハッシュ化したデータ.</returns>
        /// <param name="text">ハッシュ化するテキスト.</param>
        internal virtual byte[] ComputeHash(string text)
        {
            return hash_.ComputeHash(Encoding.UTF8.GetBytes(text));
        }

        /// <summary>
        /// ハッシュ化
        /// </summary>
        /// <returns>ハッシュ化したデータ.</returns>
        /// <param name="stream">データストリーム.</param>
        internal virtual byte[] ComputeHash(Stream stream)
        {
            return hash_.ComputeHash(stream);
        }

        /// <summary>
        /// ファイルハッシュ化
        /// </summary>
        /// <returns>ハッシュ化したデータ.</returns>
        /// <param name="path">ファイルパス.</param>
        internal virtual byte[] ComputeFileHash(string path)
        {
            // FileShare.Read allows other readers but blocks writers while the file is hashed.
            FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            byte[] bin = ComputeHash(stream);
            stream.Close();
            return bin;
        }

        /// <summary>
        /// 1ブロックを変形して buffer に書き込む.
        /// </summary>
        /// <param name="buf">入出力を共有するデータ配列.</param>
        internal virtual void TransformBlock(byte[] buf)
        {
            // Input and output are the same array, so buf stays unchanged; only the running digest
            // state advances.
            hash_.TransformBlock(buf, 0, buf.Length, buf, 0);
        }

        /// <summary>
        /// 最後のブロックを処理する.
        /// </summary>
        /// <returns>処理した最後のブロック.</returns>
        /// <param name="buf">入出力を共有するデータ配列.</param>
        internal virtual byte[] TransformFinal(byte[] buf)
        {
            // This returns a copy of buf, not the digest; the digest is left in hash_.Hash.
            return hash_.TransformFinalBlock(buf, 0, buf.Length);
        }

    }
}
