using System;
using SELLEVIK.Chopin.Core;

namespace Neptune.Common
{
	/// <summary>
	/// AES 暗号化. Hands on to SELLEVIK's CpAesCrypto with its own key; the string forms are
	/// Base64.
	/// </summary>
	public class NpAesConvert
	{
		private CpAesCrypto crypto = new CpAesCrypto();

		public byte[] Encrypt(string text)
		{
			return crypto.EncryptText(text);
		}

		public byte[] Encrypt(byte[] data)
		{
			return crypto.Encrypt(data);
		}

		public string EncryptString(string text)
		{
			return Convert.ToBase64String(Encrypt(text));
		}

		public string Decrypt(byte[] data)
		{
			return crypto.DecryptText(data);
		}

		public byte[] DecryptBytes(byte[] data)
		{
			return crypto.Decrypt(data);
		}

		public string DecryptString(string data)
		{
			return Decrypt(Convert.FromBase64String(data));
		}
	}
}
