/*
 * Builds the encrypted request parameter. Serialize writes a marker followed by each key=value
 * pair with a length prefix. EncryptString encrypts the UTF-16 bytes with Rijndael, using a key
 * and IV derived from ServiceConfig.sKey, and returns Base64.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public static class TortazoEncrypt
{
	public static string Serialize(Dictionary<string,string> lst)
	{
		StringBuilder sb = new StringBuilder ();
		sb.Append ("beggin");
		foreach(KeyValuePair<string,string> kl in lst)
		{
			string key = kl.Key +"="+kl.Value;
			// The prefix is the digit count of the pair's length, then the length itself. For
			// example, "a=b" (3 chars) becomes "13a=b", and a 12-char pair gets "212".
			string t = key.Count().ToString().Count().ToString() + key.Count().ToString() +key;
			sb.Append(t); //append all dic<string,string> - elements to sb
		}
		// The result always starts with the marker, so it is never empty and is always encrypted.
		return Encrypt (sb.ToString ()); 
	}

	public static string Base64Encode(string plainText) 
	{
		var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
		return System.Convert.ToBase64String(plainTextBytes);
	}

	public static string Base64Decode(string base64EncodedData) 
	{
		var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
		return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
	}

	public static string Encrypt(string sPainText)
	{
		// Empty text comes back as is, without encryption.
		if (sPainText.Length == 0) return sPainText;
		return EncryptString (sPainText, ServiceConfig.sKey);
	}

	private static string EncryptString(string InputText, string Password)
	{
		RijndaelManaged RijndaelCipher = new RijndaelManaged();
		// Encoding.Unicode is UTF-16, so the receiver must decode the plaintext with the same
		// encoding.
		byte[] PlainText = System.Text.Encoding.Unicode.GetBytes(InputText);
		// The salt is the password length as ASCII digits; a 10-character password salts with
		// "10".
		byte[] Salt = System.Text.Encoding.ASCII.GetBytes(Password.Length.ToString());
		PasswordDeriveBytes SecretKey = new PasswordDeriveBytes(Password, Salt);
		// The key and IV are the first and next 16 bytes of one derivation stream, so a decryptor
		// must draw them in that order.
		ICryptoTransform Encryptor = RijndaelCipher.CreateEncryptor(SecretKey.GetBytes(16), SecretKey.GetBytes(16));
		MemoryStream memoryStream = new MemoryStream();
		CryptoStream cryptoStream = new CryptoStream(memoryStream, Encryptor, CryptoStreamMode.Write);
		cryptoStream.Write(PlainText, 0, PlainText.Length);
		cryptoStream.FlushFinalBlock();
		byte[] CipherBytes = memoryStream.ToArray();
		memoryStream.Close();
		cryptoStream.Close();
		string EncryptedData = Convert.ToBase64String(CipherBytes);
		return EncryptedData;
	}
}
