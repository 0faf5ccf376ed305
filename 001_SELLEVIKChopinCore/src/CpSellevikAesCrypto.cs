/*
 * Encrypts and decrypts bytes and UTF-8 text with AES in CBC mode with PKCS7 padding, taking key
 * and IV from Rfc2898DeriveBytes over a password and salt, either passed in or the class
 * constants. The constructor sets crypt_ once, and each Encrypt or Decrypt call builds a fresh
 * transform from it, so calls keep no state between them. The text methods convert with UTF-8 and
 * delegate to the byte methods. Unlike CpAesCrypto, the deriver is reset between key and IV.
 */
using System.Security.Cryptography;
using System.Text;

namespace SELLEVIK.Chopin.Core
{
    /// <summary>
    /// CROOZインスタンス保存用AES暗号クラス.
    /// </summary>
    internal sealed class CpSellevikAesCrypto : ICpCrypto
    {
        //	定数定義
        private static readonly string kSeedText1 = @"PLACEHOLDER_PASSWORD";
        private static readonly string kSeedText2 = @"PLACEHOLDER_SALT";
        /// <summary>
        /// PBKDF2 iteration count for the parameterless constructor; changing it changes the
        /// derived key and IV, so data encrypted before would no longer decrypt.
        /// </summary>
        private static readonly int kIteration = 4000;
        /// <summary>
        /// Any value above 128 selects a 256-bit key in the initializer, so this gives AES-256.
        /// </summary>
        private static readonly int kKeyLength = 256;


        //	メンバ変数
        private SymmetricAlgorithm crypt_;


        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="password">パスワード.</param>
        /// <param name="salt">ソルト.</param>
        /// <param name="iteration">暗号イテレーション.</param>
        /// <param name="key_length">鍵の長さ.</param>
        internal CpSellevikAesCrypto(string password, string salt, int iteration, int key_length)
        {
            InitAesManaged(password, salt, iteration, key_length);
        }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        internal CpSellevikAesCrypto()
        {
            InitAesManaged();
        }

        /// <summary>
        /// データ暗号化.
        /// </summary>
        /// <returns>暗号化したデータ.</returns>
        /// <param name="data">暗号化するデータ.</param>
        internal override byte[] Encrypt(byte[] data)
        {
            // PKCS7 always adds padding, so the output is the input rounded up to the next 16-byte
            // block: 20 bytes become 32, and 16 bytes also become 32.
            return crypt_.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
        }

        /// <summary>
        /// データ暗号化.
        /// </summary>
        /// <returns>暗号化したデータ.</returns>
        /// <param name="data">暗号化するデータ.</param>
        /// <param name="offset">indexで指定したデータ配列のオフセットから暗号化を開始する.</param>
        /// <param name="count">暗号化に使用するデータ配列の長さ.</param>
        internal override byte[] Encrypt(byte[] data, int offset, int count)
        {
            return crypt_.CreateEncryptor().TransformFinalBlock(data, offset, count);
        }

        /// <summary>
        /// データ復号化.
        /// </summary>
        /// <returns>暗号から復号されたデータ.</returns>
        /// <param name="data">暗号化されたデータ.</param>
        internal override byte[] Decrypt(byte[] data)
        {
            // Throws CryptographicException when the length is not a multiple of 16 or the padding
            // is invalid, as happens with a different key.
            return crypt_.CreateDecryptor().TransformFinalBlock(data, 0, data.Length);
        }

        /// <summary>
        /// データ復号化.
        /// </summary>
        /// <returns>暗号から復号されたデータ.</returns>
        /// <param name="data">暗号化されたデータ.</param>
        /// <param name="offset">indexで指定したデータ配列のオフセットから暗号化を開始する.</param>
        /// <param name="count">暗号化に使用するデータ配列の長さ.</param>
        internal override byte[] Decrypt(byte[] data, int offset, int count)
        {
            return crypt_.CreateDecryptor().TransformFinalBlock(data, offset, count);
        }

        /// <summary>
        /// テキストの暗号化.
        /// </summary>
        /// <returns>暗号化されたテキスト.</returns>
        /// <param name="text">暗号するテキスト.</param>
        internal override byte[] EncryptText(string text)
        {
            // Empty text still encrypts, to one 16-byte block of padding.
            return Encrypt(Encoding.UTF8.GetBytes(text));
        }

        /// <summary>
        /// テキストの復号化.
        /// </summary>
        /// <returns>復号化されたテキスト.</returns>
        /// <param name="data">暗号化されたデータ.</param>
        internal override string DecryptText(byte[] data)
        {
            return Encoding.UTF8.GetString(Decrypt(data));
        }

        /// <summary>
        /// テキストの復号化.
        /// </summary>
        /// <returns>復号化されたテキスト.</returns>
        /// <param name="data">暗号化されたデータ.</param>
        /// <param name="offset">indexで指定したデータ配列のオフセットから暗号化を開始する.</param>
        /// <param name="count">暗号化に使用するデータ配列の長さ.</param>
        internal override string DecryptText(byte[] data, int offset, int count)
        {
            return Encoding.UTF8.GetString(Decrypt(data, offset, count));
        }

        /// <summary>
        /// プライベート：初期化.
        /// </summary>
        private void InitAesManaged()
        {
            InitAesManaged(kSeedText1, kSeedText2, kIteration, kKeyLength);
        }

        /// <summary>
        /// プライベート：初期化.
        /// </summary>
        /// <param name="password">パスワード.</param>
        /// <param name="salt">ソルト.</param>
        /// <param name="iteration">暗号イテレーション.</param>
        /// <param name="key_length">鍵の長さ.</param>
        private void InitAesManaged(string password, string salt, int iteration, int key_length)
        {
            //	AES初期化
            crypt_ = new AesManaged();
            crypt_.Mode = CipherMode.CBC;
            crypt_.Padding = PaddingMode.PKCS7;
            // Only 128 or 256 can result: 192 becomes 256 and 64 becomes 128.
            crypt_.KeySize = (key_length > 128) ? 256 : 128;
            crypt_.BlockSize = 128;

            // KeyとIVを生成
            CpInternalDerive derive = new CpInternalDerive(password, Encoding.UTF8.GetBytes(salt), iteration);
            // KeySize/8 gives 32 bytes for a 256-bit key and 16 bytes for a 128-bit one.
            crypt_.Key = derive.GetData(crypt_.KeySize/8);
            // Reset restarts the derived byte stream, so the next GetData returns the same leading
            // bytes and the IV equals the key's first 16 bytes; data stored with this class
            // decrypts only if this same sequence is kept.
            derive.Reset();
            crypt_.IV = derive.GetData(crypt_.BlockSize/8);
        }
    }
}
