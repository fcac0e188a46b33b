/*
 * Encrypts text into a Base64 file and decrypts Base64 text back, using Rijndael with ECB mode and
 * PKCS7 padding. The key string is turned into bytes as ASCII, so encrypt and decrypt must share
 * it, and its length must be a valid key size such as 16, 24 or 32 bytes.
 */
using System.Security.Cryptography;
using System.IO;
using System.Text;

public class FileEncrypt
{
	public static string GenerateKey()
	{
		RijndaelManaged tRijndaelManaged = new RijndaelManaged();
		tRijndaelManaged.GenerateKey();
		tRijndaelManaged.GenerateIV();
		return System.Text.Encoding.ASCII.GetString(tRijndaelManaged.Key);
	}

	/// <summary>
	/// Encrypts the UTF-8 bytes of the text in one call, and the Base64 result overwrites any file
	/// at savePath.
	/// </summary>
	public static void EncryptFile(string text, string savePath, string key)
	{
		byte[] arrJsonBuffer = Encoding.UTF8.GetBytes(text);
		
		RijndaelManaged tRijndaelManaged = new RijndaelManaged();
		tRijndaelManaged.Key = Encoding.ASCII.GetBytes(key);
		tRijndaelManaged.Mode = CipherMode.ECB;
		tRijndaelManaged.Padding = PaddingMode.PKCS7;
		
		ICryptoTransform iCryptoTransform = tRijndaelManaged.CreateEncryptor();
		byte[] arrEncrypt = iCryptoTransform.TransformFinalBlock(arrJsonBuffer, 0, arrJsonBuffer.Length);
		
		string encryption = System.Convert.ToBase64String(arrEncrypt, 0, arrEncrypt.Length);
		File.WriteAllText(savePath, encryption);
	}
	
	/// <summary>
	/// Takes the Base64 content itself rather than a path. A wrong key or damaged data throws
	/// CryptographicException from the final block.
	/// </summary>
	public static string DecryptFile(string text, string key)
	{
		RijndaelManaged tRijndaelManaged = new RijndaelManaged();
		tRijndaelManaged.Key = System.Text.Encoding.ASCII.GetBytes(key);
		tRijndaelManaged.Mode = CipherMode.ECB;
		tRijndaelManaged.Padding = PaddingMode.PKCS7;
		
		ICryptoTransform iCryptoTransform = tRijndaelManaged.CreateDecryptor();
		
		byte[] arrEncryptText = System.Convert.FromBase64String(text);	
		byte[] arrDecryption = null;
		try
		{
			arrDecryption = iCryptoTransform.TransformFinalBlock(arrEncryptText, 0, arrEncryptText.Length);
		}
		catch(CryptographicException e)
		{
			throw e;
		}

		string decryption = Encoding.UTF8.GetString(arrDecryption);
		return decryption;
	}
}
