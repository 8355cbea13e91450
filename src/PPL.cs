using System;
using UnityEngine;
using Boo.Lang.Runtime;
[Serializable]
public class PPL : UnityEngine.MonoBehaviour
{
	public static PPL instance;

	public PPL()
	{
	}

	private static string k1 = "IV-PLACEHOLDER16";

	private static string k2 = "KEY-PLACEHOLDER-32-CHARACTERS-XX";

	public virtual void Awake()
	{
		if (instance != null)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		else
		{
			instance = this;
			transform.parent = null;
			UnityEngine.Object.DontDestroyOnLoad(gameObject);
		}
	}

	public virtual void DoIt(string d1, string d2)
	{
		k1 = d1;
		k2 = d2;
	}

	public static string DoString(string data)
	{
		string result;
		if (string.IsNullOrEmpty(data))
		{
			result = string.Empty;
		}
		else
		{
			System.Security.Cryptography.Rijndael rijndael = System.Security.Cryptography.Rijndael.Create();
			rijndael.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
			rijndael.IV = System.Text.Encoding.ASCII.GetBytes(k1);
			rijndael.Key = System.Text.Encoding.ASCII.GetBytes(k2);
			byte[] bytes = System.Text.Encoding.Unicode.GetBytes(data);
			System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
			System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, rijndael.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
			cryptoStream.Write(bytes, 0, bytes.Length);
			cryptoStream.FlushFinalBlock();
			cryptoStream.Close();
			byte[] value = memoryStream.ToArray();
			memoryStream.Close();
			result = Convert.ToBase64String(value);
		}
		return result;
	}

	public static string UndoString(string data)
	{
		string result;
		if (string.IsNullOrEmpty(data))
		{
			result = string.Empty;
		}
		else
		{
			byte[] array = Convert.FromBase64String(data);
			if (array.Length < 8)
			{
				throw new ArgumentException("Invalid input data");
			}
			System.Security.Cryptography.Rijndael rijndael = System.Security.Cryptography.Rijndael.Create();
			rijndael.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
			rijndael.IV = System.Text.Encoding.ASCII.GetBytes(k1);
			rijndael.Key = System.Text.Encoding.ASCII.GetBytes(k2);
			System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
			System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, rijndael.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
			cryptoStream.Write(array, 0, array.Length);
			cryptoStream.FlushFinalBlock();
			cryptoStream.Close();
			byte[] value = memoryStream.ToArray();
			memoryStream.Close();
			result = System.Text.Encoding.Unicode.GetString(value);
		}
		return result;
	}

	public virtual void Main()
	{
	}
}
