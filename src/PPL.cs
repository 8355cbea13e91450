/*
 * Keeps a single persistent instance and provides static helpers that turn a string into Base64
 * Rijndael ciphertext and back. Both directions share the static iv and key strings, so a string
 * decrypts only with the same pair that encrypted it. SetIvAndKey changes that pair for all later
 * calls in the process.
 */
using System;
[Serializable]
public class PPL : UnityEngine.MonoBehaviour
{
	public static PPL instance;

	public PPL()
	{
	}

	/// <summary>
	/// IV and key are used as their ASCII bytes, so string length sets byte length. The IV must
	/// match the 16 byte default block, and the key must be a length Rijndael accepts.
	/// </summary>
	private static string iv = "IV-PLACEHOLDER16";

	private static string key = "KEY-PLACEHOLDER-32-CHARACTERS-XX";

	public virtual void Awake()
	{
		// Any later copy destroys its own GameObject and the first one is kept. Unparenting is
		// needed because DontDestroyOnLoad applies only to root objects.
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

	public virtual void SetIvAndKey(string newIv, string newKey)
	{
		iv = newIv;
		key = newKey;
	}

	public static string Encrypt(string data)
	{
		string result;
		// Null or empty input gives an empty string. Otherwise the text is encoded as UTF-16 (two
		// bytes per character), encrypted with PKCS7 padding in the default CBC mode, and Base64
		// encoded. For example, 3 characters give 6 bytes, padded to one 16 byte block, which
		// becomes 24 Base64 characters.
		if (string.IsNullOrEmpty(data))
		{
			result = string.Empty;
		}
		else
		{
			System.Security.Cryptography.Rijndael rijndael = System.Security.Cryptography.Rijndael.Create();
			rijndael.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
			rijndael.IV = System.Text.Encoding.ASCII.GetBytes(iv);
			rijndael.Key = System.Text.Encoding.ASCII.GetBytes(key);
			byte[] plainBytes = System.Text.Encoding.Unicode.GetBytes(data);
			System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
			System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, rijndael.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
			cryptoStream.Write(plainBytes, 0, plainBytes.Length);
			cryptoStream.FlushFinalBlock();
			cryptoStream.Close();
			byte[] cipherBytes = memoryStream.ToArray();
			memoryStream.Close();
			result = Convert.ToBase64String(cipherBytes);
		}
		return result;
	}

	public static string Decrypt(string data)
	{
		string result;
		if (string.IsNullOrEmpty(data))
		{
			result = string.Empty;
		}
		else
		{
			// Invalid Base64 throws FormatException here. Fewer than 8 decoded bytes is rejected
			// before decrypting, and a wrong key or IV can make FlushFinalBlock throw on bad
			// padding.
			byte[] cipherBytes = Convert.FromBase64String(data);
			if (cipherBytes.Length < 8)
			{
				throw new ArgumentException("Invalid input data");
			}
			System.Security.Cryptography.Rijndael rijndael = System.Security.Cryptography.Rijndael.Create();
			rijndael.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
			rijndael.IV = System.Text.Encoding.ASCII.GetBytes(iv);
			rijndael.Key = System.Text.Encoding.ASCII.GetBytes(key);
			System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
			System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, rijndael.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
			cryptoStream.Write(cipherBytes, 0, cipherBytes.Length);
			cryptoStream.FlushFinalBlock();
			cryptoStream.Close();
			byte[] plainBytes = memoryStream.ToArray();
			memoryStream.Close();
			// Decoded as UTF-16 to match Encrypt.
			result = System.Text.Encoding.Unicode.GetString(plainBytes);
		}
		return result;
	}

	public virtual void Main()
	{
	}
}
