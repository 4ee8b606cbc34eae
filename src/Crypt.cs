/*
 * Encrypts bytes or UTF-8 text with Rijndael under a password and reverses it. The string
 * overloads wrap the byte forms in Base64. Both directions derive the same 16-byte key from the
 * password with no salt and use a 16-byte IV of zeros, so a matching password round-trips.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace BrideFen
{
	internal class Crypt
	{
		public static byte[] Encrypt(byte[] data, string password)
		{
			SymmetricAlgorithm algo = Rijndael.Create();
			ICryptoTransform transform = algo.CreateEncryptor(new PasswordDeriveBytes(password, null).GetBytes(16), new byte[16]);			
			MemoryStream ms = new MemoryStream();
			CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write);
			cs.Write(data, 0, data.Length);
			// FlushFinalBlock writes the padded last block into ms; without it ToArray would miss
			// the final ciphertext bytes.
			cs.FlushFinalBlock();
			return ms.ToArray();
		}
		
		public static string Encrypt(string data, string password)
		{
			return Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(data), password));
		}

		public static byte[] Decrypt(byte[] data, string password)
		{
			BinaryReader r = new BinaryReader(InternalDecrypt(data, password));
			// Ciphertext is never shorter than its plaintext, so this count is an upper bound and
			// ReadBytes stops where the decrypted stream ends.
			return r.ReadBytes(data.Length);
		}
		
		public static string Decrypt(string data, string password)
		{
			CryptoStream s = InternalDecrypt(Convert.FromBase64String(data), password);
			StreamReader sr = new StreamReader(s);
			return sr.ReadToEnd();
		}
		
		private static CryptoStream InternalDecrypt(byte[] data, string password)
		{
			SymmetricAlgorithm a = Rijndael.Create();
			ICryptoTransform t = a.CreateDecryptor(new PasswordDeriveBytes(password, null).GetBytes(16), new byte[16]);
			MemoryStream m = new MemoryStream(data);
			// Nothing is decrypted yet; blocks are decrypted as the caller reads.
			return new CryptoStream (m, t, CryptoStreamMode.Read);
		}
	}
}
