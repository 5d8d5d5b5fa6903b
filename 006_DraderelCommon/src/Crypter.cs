/*
 * Turns strings into lowercase hexadecimal AES-CBC ciphertext and back, using the static key and
 * IV with PKCS7 padding. Encrypt writes the UTF-8 bytes through a CryptoStream and hex-encodes the
 * result with Encode. Decrypt first hex-decodes with Decode and returns input that is not hex
 * unchanged, as plain text; otherwise it decrypts the bytes and reads them back as UTF-8.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Draderel.Utils;

namespace Draderel.Common
{
	public static class Crypter
	{
		// Achtung: nicht länger als 16 zeichen, dann schneidet der Encryptor was ab
		private static string key = "YOUR_AES_KEY_16B";
		// Achtung: nicht länger als 16 zeichen, dann schneidet der Encryptor was ab
		private static string iv = "YOUR_AES_IV_16BY";

		public static string Encrypt(string text)
		{
			if (text.IsNullOrEmpty())
				return text;

			string result;
			SymmetricAlgorithm aes = null;
			ICryptoTransform encryptor = null;
			MemoryStream ms = null;
			CryptoStream cs = null;
			try
			{
				// Key and block size follow the string lengths in bits: a 16-character ASCII key
				// and IV give 128-bit sizes, which is the AES block size.
				aes = new RijndaelManaged
										{
											KeySize = (key.Length * 8),
											BlockSize = (iv.Length * 8),
											Key = ASCIIEncoding.ASCII.GetBytes(key),
											IV = ASCIIEncoding.ASCII.GetBytes(iv),
											Mode = CipherMode.CBC,
											Padding = PaddingMode.PKCS7
										};
				encryptor = aes.CreateEncryptor(aes.Key, aes.IV);
				ms = new MemoryStream();
				cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write);
				var tmp = Encoding.UTF8.GetBytes(text);
				cs.Write(tmp, 0, tmp.Length);
				cs.Flush();
				// FlushFinalBlock writes the last padded block; without it the trailing bytes
				// would be missing from the buffer that ms.ToArray copies.
				cs.FlushFinalBlock();
				result = Encode(ms.ToArray());
			}
			finally
			{
				cs?.Dispose();
				ms?.Dispose();
				encryptor?.Dispose();
				aes?.Clear();
			}
			return result;
		}
		public static string Decrypt(string text)
		{
			if (text.IsNullOrEmpty())
				return text;

			string result;
			byte[] tmp;
			try
			{
				// Decode throws ArgumentException for any pair that is not hex, and that makes the
				// input count as text that is already readable.
				tmp = Decode(text);
			}
			catch (ArgumentException)
			{                   // Das Passwort ist schon im "richtigen" Format
				return text;
			}

			SymmetricAlgorithm aes = null;
			ICryptoTransform decryptor = null;
			MemoryStream ms = null;
			CryptoStream cs = null;
			StreamReader sr = null;
			try
			{
				aes = new RijndaelManaged
										{
											KeySize = (key.Length * 8),
											BlockSize = (iv.Length * 8),
											Key = ASCIIEncoding.ASCII.GetBytes(key),
											IV = ASCIIEncoding.ASCII.GetBytes(iv),
											Mode = CipherMode.CBC,
											Padding = PaddingMode.PKCS7
										};
				decryptor = aes.CreateDecryptor(aes.Key, aes.IV);
				ms = new MemoryStream(tmp);
				cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read);
				sr = new StreamReader(cs, Encoding.UTF8);
				result = sr.ReadToEnd();
			}
			finally
			{
				sr?.Dispose();
				cs?.Dispose();
				ms?.Dispose();
				decryptor?.Dispose();
				aes?.Clear();
			}
			return result;
		}

		private static string Encode(byte[] data)
		{
      var res = new StringWriter();
			// Each byte becomes two lowercase hex digits, e.g. bytes 0x0A and 0xFF give "0aff", so
			// the output is twice as long as the byte count.
			for (var i = 0; i < data.Length; i++)
				res.Write("{0:x2}", data[i]);
			return res.ToString();
		}
		private static byte[] Decode(string data)
		{
			// An odd final character is dropped by the integer division, e.g. "0af" decodes to the
			// single byte 0x0A.
			var len = data.Length / 2;
			var res = new byte[len];
			try
			{
				for (var i = 0; i < len; i++)
				{
					var x = i * 2;
					res[i] = byte.Parse(data.Substring(x, 2), System.Globalization.NumberStyles.HexNumber);
				}
				return res;
			}
			catch
			{
				throw new ArgumentException();
			}
		}
	}
}
