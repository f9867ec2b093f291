using System;
using System.Security.Cryptography;
using System.Text;

namespace Jalvivio.Security
{
	/// <summary>
	/// The save-data and resource cipher: AES with the game's own key, Base64 text. The same text
	/// always gives the same cipher text, so encrypted values can be looked up. Returns null where
	/// a text cannot be encrypted or decrypted.
	/// </summary>
	public class AnoCrypt
	{
		private static readonly byte[] key = SHA256.HashData(Encoding.UTF8.GetBytes("CodenamePanda save data key"));
		private static readonly byte[] iv = MD5.HashData(Encoding.UTF8.GetBytes("CodenamePanda save data iv"));

		public string Encrypt(string text)
		{
			if (text == null) return null;
			using (Aes aes = Aes.Create())
			{
				aes.Key = key;
				return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(text), iv));
			}
		}

		public string Decrypt(string text)
		{
			try
			{
				using (Aes aes = Aes.Create())
				{
					aes.Key = key;
					return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(text.Trim()), iv));
				}
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
