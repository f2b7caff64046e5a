/*
 * Stores named float and int values in two Hashtables as encrypted strings. Set formats the value
 * in invariant culture, then encrypts it with Rijndael under a fixed key and IV and encodes it as
 * base64. Get reverses those steps and returns 0 for a name that was never set. Add reads the
 * stored value, adds to it and writes the sum back through Set.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Globalization;

[System.Serializable]
public class SecurityScript : MonoBehaviour
{
		
	public Hashtable hashFloats;
	public Hashtable hashInts;
	
	public SecurityScript() : base()
	{
		// The tables are created in the constructor, so each instance starts with empty tables.
		hashFloats = new Hashtable();
		hashInts = new Hashtable();
	}
	
	private static string k1 = "IV-PLACEHOLDER-1";
	private static string k2 = "KEY-PLACEHOLDER-0123456789ABCDEF";//32chars
		
	public new float AddToFloat( string name, float value )
	{
		// The Hashtable indexer gives null for an unknown name, so the first Add simply stores the
		// value. For example, after SetFloat 2.5, AddToFloat 1 stores and returns 3.5.
		if( hashFloats[name] == null ) return SetFloat( name, value );
		else
		{
			string s = Decrypt((string)hashFloats[name] );
			float temp = float.Parse( s, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
			return SetFloat( name, temp + value );
		}
	}
	
	public new float SetFloat( string name, float value )
	{
		hashFloats[name] = Encrypt(value.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
		return value;
	}
	
	public new float GetFloat( string name )
	{
		string s = (string)hashFloats[name];
		return ( string.IsNullOrEmpty(s) ) ? 0 : float.Parse(Decrypt(s), System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
	}
	
	public new int AddToInt( string name, int value )
	{
		if( hashInts[name] == null ) return SetInt(name, value);
		else
		{
			string s = Decrypt((string)hashInts[name]);
			int temp = int.Parse( s, System.Globalization.CultureInfo.InvariantCulture.NumberFormat );
			return SetInt( name, temp + value );
		}
	}
	
	public new int SetInt( string name, int value )
	{
		hashInts[name] = Encrypt(value.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
		return value;
	}
	
	public new int GetInt( string name )
	{
		string s = (string)hashInts[name];
		return ( string.IsNullOrEmpty(s) ) ? 0 : int.Parse(Decrypt(s), System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
	}
	
	public static string Encrypt(string data)
	{
		if (string.IsNullOrEmpty(data))
			return string.Empty;
		
		Rijndael rijndael = Rijndael.Create();
		rijndael.Padding = PaddingMode.PKCS7;
		
		// With Rijndael's default 128-bit block, the IV must encode to 16 bytes, and the 32-byte
		// key selects a 256-bit key.
		rijndael.IV = Encoding.ASCII.GetBytes(k1);
		rijndael.Key = Encoding.ASCII.GetBytes(k2);
		
		// The text is encoded as UTF-16, so "1.5" becomes 6 bytes. PKCS7 pads that to one 16-byte
		// block, which turns into 24 base64 characters.
		byte[] strBytes = Encoding.Unicode.GetBytes(data);
		
		MemoryStream memoryStream = new MemoryStream();
		
		CryptoStream cryptoStream = new CryptoStream(memoryStream, rijndael.CreateEncryptor(), CryptoStreamMode.Write);
		cryptoStream.Write(strBytes, 0, strBytes.Length);
		cryptoStream.FlushFinalBlock();
		cryptoStream.Close();
		
		byte[] encryptedBytes = memoryStream.ToArray();
		memoryStream.Close();
		
		return Convert.ToBase64String(encryptedBytes);
	}
	
	public static string Decrypt(string data)
	{
		if (string.IsNullOrEmpty(data))
			return string.Empty;
		
		// Input that is not base64 makes this throw, and a wrong key or bad padding makes
		// FlushFinalBlock throw below.
		byte[] encryptedBytes = Convert.FromBase64String(data);
		
		if (encryptedBytes.Length < 8)
			throw new ArgumentException("Invalid input data");
		
		Rijndael rijndael = Rijndael.Create();
		rijndael.Padding = PaddingMode.PKCS7;
		
		rijndael.IV = Encoding.ASCII.GetBytes(k1);
		rijndael.Key = Encoding.ASCII.GetBytes(k2);
		
		MemoryStream memoryStream = new MemoryStream();
		
		CryptoStream cryptoStream = new CryptoStream(memoryStream, rijndael.CreateDecryptor(), CryptoStreamMode.Write);
		cryptoStream.Write(encryptedBytes, 0, encryptedBytes.Length);
		cryptoStream.FlushFinalBlock();
		cryptoStream.Close();
		
		byte[] strBytes = memoryStream.ToArray();
		memoryStream.Close();
		
		return Encoding.Unicode.GetString(strBytes);
	}

	
	public new void Main()
	{
	}
}
