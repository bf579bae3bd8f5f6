// Stand-in for CocoBase.Security.AESCipher: AES (CBC, PKCS7) through System.Security.Cryptography, text in
// Base64. The key and IV strings are taken as UTF-8 bytes: the key zero-padded to 16, 24 or 32 bytes (cut at 32),
// the IV zero-padded or cut to 16 bytes.
using System;
using System.Security.Cryptography;
using System.Text;

namespace CocoBase.Security
{
	public class AESCipher
	{
		readonly byte[] _key;
		readonly byte[] _iv;

		public AESCipher(string key, string iv)
		{
			byte[] k = Encoding.UTF8.GetBytes(key);
			int size = k.Length <= 16 ? 16 : (k.Length <= 24 ? 24 : 32);
			_key = new byte[size];
			Array.Copy(k, _key, Math.Min(k.Length, size));
			byte[] v = Encoding.UTF8.GetBytes(iv);
			_iv = new byte[16];
			Array.Copy(v, _iv, Math.Min(v.Length, 16));
		}

		public string Encrypt(string plain)
		{
			using (Aes aes = Create())
			using (ICryptoTransform t = aes.CreateEncryptor())
			{
				byte[] data = Encoding.UTF8.GetBytes(plain);
				return Convert.ToBase64String(t.TransformFinalBlock(data, 0, data.Length));
			}
		}

		/// <summary>The reverse of Encrypt (what the server side does with the text).</summary>
		public string Decrypt(string encrypted)
		{
			using (Aes aes = Create())
			using (ICryptoTransform t = aes.CreateDecryptor())
			{
				byte[] data = Convert.FromBase64String(encrypted);
				return Encoding.UTF8.GetString(t.TransformFinalBlock(data, 0, data.Length));
			}
		}

		Aes Create()
		{
			Aes aes = Aes.Create();
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;
			aes.Key = _key;
			aes.IV = _iv;
			return aes;
		}
	}
}
