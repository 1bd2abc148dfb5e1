/*
 * Encrypts text with DES and returns Base64, and Decrypt reverses it given the same key string.
 * Both methods pad the key with 12345678 and keep its first 8 characters, so abc yields abc12345
 * and only the first 8 characters of a longer key count. Both use the same fixed IV, which lets
 * one method read what the other wrote.
 */
using System;
using System.IO;
using System.Text;	
using System.Security.Cryptography;

namespace DigitalDBA.Utility
{
	/// <summary>
	/// Summary description for Encryption64.
	/// </summary>
	public class Encryption64
	{		
		#region Static Methods

		public static string Decrypt(string stringToDecrypt, string sEncryptionKey)
		{
			sEncryptionKey = sEncryptionKey + "12345678";

			byte [] key= {};			
			byte [] IV = {10,20,30,40,50,60,70,80};							
			byte [] inputByteArray = new Byte[stringToDecrypt.Length];
			
			try
			{
				// DES needs exactly 8 key bytes, so a key whose first 8 characters include
				// non-ASCII ones encodes to more bytes and the provider rejects it.
				key = UTF8Encoding.UTF8.GetBytes(sEncryptionKey.Substring(0,8));
				DESCryptoServiceProvider des = new DESCryptoServiceProvider();
				// The input must be valid Base64 or FormatException is thrown.
				inputByteArray = Convert.FromBase64String(stringToDecrypt);
				MemoryStream ms= new MemoryStream();
				CryptoStream cs = new CryptoStream(ms,des.CreateDecryptor(key,IV),CryptoStreamMode.Write);
				cs.Write(inputByteArray,0,inputByteArray.Length);
				cs.FlushFinalBlock();

				Encoding encoding = Encoding.UTF8;
				return encoding.GetString(ms.ToArray());
			}			
			catch(Exception e)
			{
				throw e;
			}						
		}


		public static string Encrypt(string stringToEncrypt, string sEncryptionKey)
		{
			sEncryptionKey = sEncryptionKey + "12345678"; 

			byte [] key= {};
			byte [] IV = {10,20,30,40,50,60,70,80};
								
			try
			{
				key = UTF8Encoding.UTF8.GetBytes(sEncryptionKey.Substring(0,8));
				DESCryptoServiceProvider des = new DESCryptoServiceProvider();				
				byte [] inputByteArray = Encoding.UTF8.GetBytes(stringToEncrypt);
				
				MemoryStream ms = new MemoryStream();
				CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(key,IV), CryptoStreamMode.Write);
				cs.Write(inputByteArray, 0, inputByteArray.Length);
				cs.FlushFinalBlock();
				return Convert.ToBase64String(ms.ToArray());
			}			
			catch(Exception e)
			{
				throw e;
			}			
		}

		#endregion		
	}
}
