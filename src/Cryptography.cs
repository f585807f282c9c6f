using System;
using System.Text;
using System.Security.Cryptography;

namespace RALNEZO
{
	/// <summary>
	/// AES-256 (CBC, PKCS7) over UTF-8 text; the cipher text travels as Base64. Used for the
	/// settings file that BinaryProperty downloads in asset-bundle mode and for the store licence
	/// key kept in memory.
	/// </summary>
	public static class Cryptography
	{
		// 32 bytes of key and 16 bytes of IV, read as ASCII.
		public const string AES256Key	= "Rz7qLm2VxT9bWc4NfH8sKd3PgY6jEa1U";
		public const string AES256IV	= "u5Nc8TqX2mLw7RbZ";

		public static string AESEncrypt256( string plain )
		{
			using( Aes aes = CreateAes() )
			using( ICryptoTransform enc = aes.CreateEncryptor() )
			{
				byte[] src = Encoding.UTF8.GetBytes( plain );
				byte[] dst = enc.TransformFinalBlock( src, 0, src.Length );
				return Convert.ToBase64String( dst );
			}
		}

		public static string AESDecrypt256( string cipher )
		{
			using( Aes aes = CreateAes() )
			using( ICryptoTransform dec = aes.CreateDecryptor() )
			{
				byte[] src = Convert.FromBase64String( cipher.Trim() );
				byte[] dst = dec.TransformFinalBlock( src, 0, src.Length );
				return Encoding.UTF8.GetString( dst );
			}
		}

		static Aes CreateAes()
		{
			Aes aes		= Aes.Create();
			aes.KeySize	= 256;
			aes.Mode	= CipherMode.CBC;
			aes.Padding	= PaddingMode.PKCS7;
			aes.Key		= Encoding.ASCII.GetBytes( AES256Key );
			aes.IV		= Encoding.ASCII.GetBytes( AES256IV );
			return aes;
		}
	}
}
