/*
 * Holds one NpAesConvert created in the constructor and passes every encrypt and decrypt call
 * straight to it; the instance property returns that same object, so the two share state.
 */
using UnityEngine;
using SELLEVIK.Chopin;
using SELLEVIK.Chopin.Core;


namespace Neptune.Common
{
	public class NpAes
	{
		private  NpAesConvert  aes;
			public NpAes ()
		{
			this.aes = new NpAesConvert();
		}

			public NpAesConvert instance
		{
			get
			{
				return this.aes;
			}
		}

			public byte[] Encrypt(string text)
			{
				return this.aes.Encrypt (text);
			}
			public string EncryptString(string text)
			{
				return this.aes.EncryptString (text);
			}


		public string Decrypt (byte[] data)
		{
			return this.aes.Decrypt (data);
		}
		public string DecryptString (string data)
		{
			return this.aes.DecryptString (data);
		}
	}
}
