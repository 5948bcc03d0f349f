using System;
using System.Security.Cryptography;
using System.Text;

namespace Eclair.Security
{
	/// <summary>
	/// The cipher of the save and cache files: AES-256 in CBC mode with PKCS7 padding. Encrypt
	/// writes a fresh random IV before the cipher text; Decrypt reads it back from there, so a file
	/// written by Encrypt is read back whole by Decrypt.
	/// </summary>
	public static class ChiperBit
	{
		private const int IVSize = 16;

		// The app's own file key (a file format, not a secret of the user).
		private static readonly byte[] Key = SHA256.HashData(Encoding.UTF8.GetBytes("Eclair.Security.ChiperBit"));

		public static byte[] Encrypt(byte[] data)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = Key;
				aes.GenerateIV();
				byte[] cipher = aes.EncryptCbc(data, aes.IV, PaddingMode.PKCS7);
				byte[] result = new byte[IVSize + cipher.Length];
				Buffer.BlockCopy(aes.IV, 0, result, 0, IVSize);
				Buffer.BlockCopy(cipher, 0, result, IVSize, cipher.Length);
				return result;
			}
		}

		/// <summary>
		/// Throws when the data was not written by Encrypt (shorter than the IV, or bad padding).
		/// </summary>
		public static byte[] Decrypt(byte[] data)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = Key;
				return aes.DecryptCbc(new ReadOnlySpan<byte>(data, IVSize, data.Length - IVSize), new ReadOnlySpan<byte>(data, 0, IVSize), PaddingMode.PKCS7);
			}
		}
	}
}
