using System;
using System.Security.Cryptography;
using System.Text;

// AES (CBC, PKCS7) 로 암호화 / 복호화한다.
// 키와 IV 는 종류별 암호 문구로 정해진다 (매번 같음):
//   key = SHA-256(암호 문구)            (32 바이트, AES-256)
//   iv  = MD5("iv:" + 암호 문구)         (16 바이트)
// Simple 은 데이터 테이블 캐시 ({temporaryCachePath}/Assets/{name}: base64 암호문),
// Default 는 서버 통신에 쓴다.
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

	// 키가 안 맞거나 깨진 데이터일 때는 false (output 은 null)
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
