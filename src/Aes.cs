using System;
using System.Security.Cryptography;
using System.Text;

// AES (CBC, PKCS7) で暗号化 / 復号する。
// 鍵と IV は種類ごとの合言葉から決まる (毎回同じ):
//   key = SHA-256(合言葉)            (32 バイト, AES-256)
//   iv  = MD5("iv:" + 合言葉)         (16 バイト)
// Simple はデータテーブルのキャッシュ ({temporaryCachePath}/Assets/{name}: base64 の暗号文)、
// Default はサーバーとの通信に使う。
public static class Aes
{
	public enum Type
	{
		Simple,
		Default,
	}

	private static string Passphrase(Type type)
	{
		switch (type)
		{
			case Type.Simple:
				return "EarthKeeper.Simple";
			default:
				return "EarthKeeper.Default";
		}
	}

	private static System.Security.Cryptography.Aes Create(Type type)
	{
		string passphrase = Passphrase(type);
		System.Security.Cryptography.Aes aes = System.Security.Cryptography.Aes.Create();
		aes.Mode = CipherMode.CBC;
		aes.Padding = PaddingMode.PKCS7;
		aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(passphrase));
		aes.IV = MD5.HashData(Encoding.UTF8.GetBytes("iv:" + passphrase));
		return aes;
	}

	public static bool Encrypt(byte[] input, Type type, out byte[] output)
	{
		output = null;
		if (input == null)
			return false;
		using (System.Security.Cryptography.Aes aes = Create(type))
		{
			output = aes.EncryptCbc(input, aes.IV, PaddingMode.PKCS7);
		}
		return true;
	}

	// 鍵が合わない・壊れたデータの時は false (output は null)
	public static bool Decrypt(byte[] input, Type type, out byte[] output)
	{
		output = null;
		if (input == null)
			return false;
		try
		{
			using (System.Security.Cryptography.Aes aes = Create(type))
			{
				output = aes.DecryptCbc(input, aes.IV, PaddingMode.PKCS7);
			}
			return true;
		}
		catch (CryptographicException)
		{
			output = null;
			return false;
		}
	}
}
