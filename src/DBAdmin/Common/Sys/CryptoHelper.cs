/*
 * Encrypts and decrypts strings with DES; the two methods undo each other only when they are given
 * the same key. EncryptData writes the UTF-16 bytes of the text through a CryptoStream into a
 * MemoryStream and returns the ciphertext as Base64. DecryptData decodes the Base64, runs the
 * bytes through a decryptor in the same way and reads the result back as UTF-16.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Quest.DBAdmin.Common.Sys
{
	public class CryptoHelper
	{
		public static string EncryptData(string strKey, string strData)
		{
			string strRet;

			DESCryptoServiceProvider objDES = new DESCryptoServiceProvider();
			// DES needs an 8-byte key and IV, and the ASCII bytes of strKey are used for both, so
			// strKey must be 8 ASCII characters or these setters throw.
			objDES.Key = System.Text.Encoding.ASCII.GetBytes(strKey);
			objDES.IV = System.Text.Encoding.ASCII.GetBytes(strKey);
			ICryptoTransform objICrypto = objDES.CreateEncryptor();

			MemoryStream objMS = new MemoryStream();
			CryptoStream objCS = new CryptoStream(objMS, objICrypto, CryptoStreamMode.Write);

			byte[] bytePasswords = System.Text.Encoding.Unicode.GetBytes(strData);
			try
			{
				objCS.Write(bytePasswords, 0, bytePasswords.Length);
			}
			catch( Exception ex )
			{
				// Write failures are rethrown as a plain Exception that carries only the original
				// message.
				throw new Exception(ex.Message);
			}
			// Must run before objMS is read, since it writes the final padded block. Example: 4
			// characters give 8 bytes, the default PKCS7 padding adds a full block, and the 16
			// ciphertext bytes become 24 Base64 characters.
			objCS.FlushFinalBlock();
			if (objMS.Length == 0)
			{
				strRet = "";
			}
			else
			{
				byte[] byteEncryptedPasswords = objMS.ToArray();
				strRet = System.Convert.ToBase64String(byteEncryptedPasswords, 0, byteEncryptedPasswords.Length); 
			}
			try
			{
				objCS.Close();
			}
			catch( Exception ex )
			{
				throw new Exception(ex.Message);
			}
			return strRet;
		}

		public static string DecryptData(string strKey, string strData)
		{
			string strRet;

			DESCryptoServiceProvider objDES = new DESCryptoServiceProvider();
			objDES.Key = System.Text.Encoding.ASCII.GetBytes(strKey);
			objDES.IV = System.Text.Encoding.ASCII.GetBytes(strKey);
			ICryptoTransform objICrypto = objDES.CreateDecryptor();

			MemoryStream objMS = new MemoryStream();
			CryptoStream objCS = new CryptoStream(objMS, objICrypto, CryptoStreamMode.Write);
			char[] chrPasswords = strData.ToCharArray();
			// Invalid Base64 throws FormatException here, outside any try.
			byte[] bytePasswords = System.Convert.FromBase64CharArray(chrPasswords, 0, chrPasswords.Length);
			
			try
			{
				objCS.Write(bytePasswords, 0, bytePasswords.Length);
			}
			catch( Exception ex )
			{
				throw new Exception(ex.Message);
			}
			// A wrong key or damaged data usually surfaces here as an unwrapped
			// CryptographicException from the padding check.
			objCS.FlushFinalBlock();

			System.Text.UnicodeEncoding unicodeEncoding = new System.Text.UnicodeEncoding();
			// Uses UTF-16 to match Encoding.Unicode in EncryptData.
			strRet = unicodeEncoding.GetString(objMS.ToArray());
			try
			{
				objCS.Close();
			}
			catch( Exception ex )
			{
				throw new Exception(ex.Message);
			}
			return strRet;
		}
	}
}
