using Cake;
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace Cake
{
	/// <summary>
	/// ハッシュコード生成クラス
	/// </summary>
	public class HashGenerator
	{
		/// <summary>
		/// CRC16のハッシュ文字列を生成
		/// </summary>
		/// <param name="fullPath"> フルパス</param>
		/// <returns>CRCのハッシュ値の16進数</returns>
		public static string GenerateCRC16Hash( string fullPath )
		{
			//-- CRC計算
			using( var crc16 = new CRC() )
			{
				// Opened read-only and shared, so a file another process has open can still be read.
				using( var file = System.IO.File.Open( fullPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite ) )
				{
					crc16.ComputeHash( file );
				}

				var hash = crc16.CRC16Sum;
				// Hex without padding: a sum of 0x0A12 gives "A12", not "0A12", so compare values
				// rather than fixed-width strings.
				return hash.ToString( "X" );
			}
		}

		/// <summary>
		/// CRC32のハッシュ文字列を生成
		/// </summary>
		/// <param name="fullPath"> フルパス</param>
		/// <returns>CRCのハッシュ値の16進数</returns>
		public static string GenerateCRC32Hash( string fullPath )
		{
			//-- CRC計算
			using( var crc32 = new CRC() )
			{
				using( var file = System.IO.File.Open( fullPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite ) )
				{
					crc32.ComputeHash( file );
				}

				var hash = crc32.CRC32Sum;
				return hash.ToString( "X" );
			}
		}

		/// <summary>
		/// MD5のハッシュ文字列を生成
		/// </summary>
		/// <param name="fullPath"> path to file </param>
		public static string GenerateMD5HashFromFile( string fullPath )
		{
			// Output is 32 uppercase hex characters without separators, the same format as
			// GenerateMD5Hash.
			using( MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider() )
			{
				return GenerateHash( fullPath, md5 );
			}
		}


		/// <summary>
		/// MD5のハッシュ値(16進数)を生成
		/// </summary>
		/// <param name="src">元データ</param>
		public static string GenerateMD5Hash( string src )
		{
			// Hashes the UTF-8 bytes of src; a null src throws.
			string result = string.Empty;
			using( var md5Crypto = new MD5CryptoServiceProvider() )
			{
				//sourceをバイト型配列に変換
				byte[] srcByte = System.Text.Encoding.UTF8.GetBytes( src );

				//ハッシュ値を計算
				byte[] hashByte = md5Crypto.ComputeHash( srcByte );
				// BitConverter gives "AB-CD-..."; removing the dashes leaves plain uppercase hex.
				result = BitConverter.ToString( hashByte ).ToUpper().Replace( "-", string.Empty );
			}
			return result;
		}


		/// <summary>
		/// SHA1のハッシュ文字列を生成
		/// </summary>
		/// <param name="src">元データ</param>
		public static string GenerateSHA1Hash( string src )
		{
			string result = string.Empty;
			using( var sha1Crypto = new SHA1CryptoServiceProvider() )
			{
				//sourceをバイト型配列に変換
				byte[] srcByte = System.Text.Encoding.UTF8.GetBytes( src );
				//ハッシュ値を計算
				byte[] hashByte = sha1Crypto.ComputeHash( srcByte );

				result = BitConverter.ToString( hashByte ).ToUpper().Replace( "-", string.Empty );
			}
			return result;
		}



		/// <summary>
		/// SHA1のハッシュ文字列を生成
		/// </summary>
		/// <param name="fullPath"> フルパス</param>
		public static string GenerateSHA1HashFromFile( string fullPath )
		{
			// Output is 40 uppercase hex characters.
			using( var sha1 = new SHA1CryptoServiceProvider() )
			{
				return GenerateHash( fullPath, sha1 );
			}
		}
	
		#region private
		/// <summary>
		/// ファイルのハッシュコードを取得する
		/// </summary>
		/// <param name="fullPath"></param>
		/// <param name="hash"></param>
		/// <returns></returns>
		private static string GenerateHash( string fullPath, HashAlgorithm hash )
		{
			// The stream is read to its end and disposed here; the caller disposes the hash
			// algorithm.
			using ( FileStream stream = File.Open( fullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite ) )
			{
				return BitConverter.ToString( hash.ComputeHash( stream ) ).ToUpper().Replace( "-", string.Empty );
			}
		}
		#endregion
	}
}
