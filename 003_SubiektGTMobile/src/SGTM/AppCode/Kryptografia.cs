using System;
using System.Text;
using System.Security.Cryptography;

namespace SGTM.AppCode
{
	/// <summary>
	/// Skróty haseł wysyłane do serwera przy logowaniu
	/// </summary>
	public class Kryptografia
	{
		/// <summary>
		/// Skrót SHA1
		/// </summary>
		public class AlgSHA1
		{
			/// <summary>
			/// Zwraca skrót SHA1 napisu (UTF-8) jako liczbę szesnastkową, małymi literami
			/// </summary>
			public static string EncryptAndGetString(string tekst)
			{
				using (SHA1 sha1 = SHA1.Create())
					return NaHex(sha1.ComputeHash(Encoding.UTF8.GetBytes(tekst)));
			}
		}

		/// <summary>
		/// Skrót MD5
		/// </summary>
		public class AlgMD5
		{
			/// <summary>
			/// Zwraca skrót MD5 napisu (UTF-8) jako liczbę szesnastkową, małymi literami
			/// </summary>
			public static string EncryptAndGetString(string tekst)
			{
				using (MD5 md5 = MD5.Create())
					return NaHex(md5.ComputeHash(Encoding.UTF8.GetBytes(tekst)));
			}
		}

		static string NaHex(byte[] skrot)
		{
			StringBuilder sb = new StringBuilder(skrot.Length * 2);
			foreach (byte b in skrot)
				sb.Append(b.ToString("x2"));
			return sb.ToString();
		}
	}
}
