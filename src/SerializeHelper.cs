/*
 * Saves objects as XML files and loads them back, plain or encrypted. Save and SaveToCache join
 * the sandbox root or cache path with the file name. Load and LoadFromCache build the path the
 * same way and return false with a default instance when the file is missing. The secure path
 * serializes into memory, encrypts the bytes with ChiperBit and writes them as one binary file,
 * and loading reverses this. Serialization, encryption and decryption errors come back as false
 * rather than as exceptions.
 */
using UnityEngine;

using System.IO;

using System.Security.Cryptography;
using System.Xml.Serialization;

using Eclair.Security;

/// <summary>
/// シリアライズ/デシリアライズを行ったファイルの保存
/// </summary>
public class SerializeHelper
{
	public enum ePathType
	{
		/// <summary>
		/// 永続領域
		/// </summary>
		Persistent,

		/// <summary>
		/// キャッシュ領域
		/// </summary>
		Cache,
	}

	/// <summary>
	/// ファイル保存を行います。
	/// ※保存先はPersistentDataPath
	/// </summary>
	/// <param name="instance"></param>
	/// <param name="fileName"></param>
	/// <returns></returns>
	public static bool Save<T>( T instance, string fileName, bool isSecure = true )
	{
		// Only Save lets the caller pick plain XML; the loaders always decrypt, so a file saved
		// with isSecure false is read through SecureLoad.
		string filePath = FileManager.GetSandboxRootPath() + fileName;

		if ( isSecure )
		{
			return SecureSave<T>( instance, filePath );
		} else {
			return NormalSave<T>( instance, filePath );
		}
	}

	/// <summary>
	/// キャッシュ領域に保存
	/// </summary>
	/// <param name="instance"></param>
	/// <param name="fileName"></param>
	/// <typeparam name="T"></typeparam>
	/// <returns></returns>
	public static bool SaveToCache< T >( T instance, string fileName )
	{
		bool isSecure = true;
		string filePath = FileManager.GetCachePath() + fileName;

		if( isSecure )
		{
			return SecureSave( instance, filePath );
		}
		else
		{
			return NormalSave( instance, filePath );
		}
	}

	/// <summary>
	/// Protect Preferences ファイル(DataModelBase継承クラス) 読み込み
	/// </summary>
	/// <param name="instance">Instance.</param>
	public static bool Load<T>( out T instance, string fileName, string filePath = null)
	{
		bool isSecure = true;
		if( filePath == null)
		{
			filePath = FileManager.GetSandboxRootPath () + fileName;
		}
		else
		{
			// A given filePath is a prefix joined directly to fileName, so "dir/" plus "a.xml"
			// gives "dir/a.xml"; without a trailing separator the two names run together.
			filePath = filePath + fileName;
		}

		// Set before the existence check so the out value is default(T) whenever false is
		// returned.
		instance = default(T);

		bool isExists = File.Exists( filePath );
		if( !isExists )
		{
			return false;
		}

		if( isSecure )
		{
			return SecureLoad( out instance, filePath );
		}
		else
		{
			return NormalLoad( out instance, filePath );
		} 
	}

	/// <summary>
	/// キャッシュ領域から読み込み
	/// </summary>
	/// <returns>The from cache.</returns>
	/// <param name="instance">Instance.</param>
	/// <param name="fileName">ファイル名</param>
	/// <typeparam name="T">バインドするクラス</typeparam>
	public static bool LoadFromCache< T >( out T instance, string fileName )
	{
		bool isSecure = true;
		string filePath = FileManager.GetCachePath() + fileName;

		instance = default( T );

		bool isExists = File.Exists( filePath );
		if( !isExists )
		{
			return false;
		}

		if( isSecure )
		{
			return SecureLoad( out instance, filePath );
		}
		else
		{
			return NormalLoad( out instance, filePath );
		} 
	}

#region private method
	static bool NormalSave<T>( T instance, string filePath )
	{
		try
		{
			XmlSerializer serializer = new XmlSerializer( typeof( T ) );
			
			// FileMode.Create replaces any existing file before anything is written.
			FileStream fs	   = new FileStream( filePath , FileMode.Create );
			if ( fs == null )
			{
				return false;
			}
			
			using ( StreamWriter sw = new StreamWriter( fs, GameDefines.Encode ) )
			{
				serializer.Serialize( sw, instance );
				
				sw.Dispose();
				fs.Dispose();
			}
		}
		catch ( System.IO.IOException  )
		{
			// Both catches turn every failure into false, so the caller can't tell IO errors from
			// serialization errors.
			return false;
		}
		catch ( System.Exception )
		{
			return false;
		}
		
		return true;
	}
	
	static bool NormalLoad<T>( out T instace, string filePath )
	{
		bool result = true;
		instace = default( T );

		try
		{
			XmlSerializer serializer = new XmlSerializer( typeof( T ) );

			FileStream fs			= new FileStream( filePath , FileMode.Open );
			StreamReader sr			= new StreamReader( fs );

			using( sr )
			{
				//-- ファイルが無い
				if ( fs == null )
				{
					return false;
				}

				instace = (T)serializer.Deserialize( sr );

				sr.Dispose();
				fs.Dispose();
			}
		}
		catch ( System.Exception )
		{
			result = false;
		}

		return result;
	}

	static bool SecureSave< T >( T data, string fileName )
	{
		bool result = true;

		XmlSerializer serializer = new XmlSerializer( typeof( T ) );
		// Serialized into memory first so the whole XML can be encrypted as one block before the
		// file is touched.
		MemoryStream memStream = new MemoryStream();

		//-- xml化しきれないと、挙動がおかしくなるため、ここ内側でusingする
		using( StreamWriter sw = new StreamWriter( memStream, GameDefines.Encode ) )
		{
			//-- シリアライズ
			try
			{
				serializer.Serialize( sw, data );
			}
			catch( System.IO.IOException )
			{
				return false;
			}
			catch ( System.Exception )
			{
				return false;
			}

			//-- バイナリ変換と同時に 暗号化化
			byte[] convertedData = memStream.ToArray();
			try
			{
				// An encryption failure returns false before the file is opened, so an existing
				// save survives it.
				convertedData = ChiperBit.Encrypt( convertedData );
			}
			catch( System.Exception )
			{
				return false;
			}

			//-- バイナリーファイル保存
			using( FileStream fs = new FileStream( fileName, FileMode.Create ) )
			{
				using( BinaryWriter bw = new BinaryWriter( fs, GameDefines.Encode ) )
				{
					try
					{
						bw.Write( convertedData );
						bw.Flush();
					}
					catch( System.Exception )
					{
						result = false;
					}
				}
			} // using FileStream
			
			memStream.Dispose();

		} // using StreamWriter

		return result;
	}

	static bool SecureLoad< T >( out T data , string fileName )
	{
		bool result = true;
		data = default( T );
		
		try
		{
			//-- ファイルからストリームを取り出し
			using( FileStream fs = new FileStream( fileName, FileMode.Open ) )
			{
				using( BinaryReader br = new BinaryReader( fs ) )
				{
					//-- 仮取得 byte
					byte[] convertedData = new byte[fs.Length];
					br.Read( convertedData, 0, (int)fs.Length );

					//-- xmlバインド可能な状態に変換
					try
					{
						// A decryption failure returns false with data still default(T).
						convertedData = ChiperBit.Decrypt( convertedData );
					}
					catch( System.Exception )
					{
						return false;
					}

					//-- xmlにバインド
					XmlSerializer serializer = new XmlSerializer( typeof( T ) );
					using( MemoryStream memStream = new MemoryStream( convertedData ) )
					{
						using( StreamReader sr = new StreamReader( memStream, GameDefines.Encode ) )
						{
							try
							{
								// Deserializes with GameDefines.Encode, the encoding SecureSave
								// wrote with; a failure here leaves data at its default and result
								// false.
								data = (T)serializer.Deserialize( sr );
							}
							catch ( System.Exception )
							{
								result = false;
							}
						}

						serializer = null;
					}
				} //-- using BinaryReader
			} //-- using FileStream
		}
		catch ( System.IO.IOException )
		{
			// Opening and reading errors, such as the file vanishing after the caller's existence
			// check, also return false.
			result = false;
		}
		catch ( System.Exception )
		{
			result = false;
		}

		return result;
	}
#endregion
}
