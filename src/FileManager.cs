/*
 * Resolves per-platform base folders once in the static constructor. Small helpers join those
 * folders with a file name to read, test or delete files. Resource loads copy the data out before
 * unloading the asset. Cache reads and writes pass every byte through ChiperBit, so a file written
 * by SaveToCache must be read back with LoadFromCache. Every folder path ends in "/", so callers
 * append a bare file name.
 */
using UnityEngine;
using System.IO;
using System;
using Eclair.Security;

public class FileManager
{
    private static string cachePath;
    private static string sandBoxPath;

    /// <summary>
    /// Runs once, before first use. On Android the cache and sandbox share persistentDataPath, so
    /// one name refers to the same file through both sets of methods; iOS keeps the cache in
    /// temporaryCachePath.
    /// </summary>
    static FileManager()
    {
        switch(Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                cachePath = Application.temporaryCachePath + "/";
                sandBoxPath = Application.persistentDataPath + "/";
                break;
            case RuntimePlatform.Android:
                {
                    cachePath = Application.persistentDataPath + "/";
                    sandBoxPath = Application.persistentDataPath + "/";
                    break;
                }
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.OSXEditor:
                {
                    // In the editors both folders sit in a Save directory beside Assets and are
                    // created if missing, so the paths are usable straight away.
                    sandBoxPath = Application.dataPath + "/../Save/";
                    if (!System.IO.Directory.Exists(sandBoxPath))
                    {
                        System.IO.Directory.CreateDirectory(sandBoxPath);
                    }

                    cachePath = Application.dataPath + "/../Save/Cache/";
                    if (!System.IO.Directory.Exists(cachePath))
                    {
                        System.IO.Directory.CreateDirectory(cachePath);
                    }
                    break;
                }
            default:
                {
                    cachePath = Application.dataPath + "/";
                    sandBoxPath = Application.dataPath + "/";
                }
                break;
        }
    }

    public static StringReader LoadTextFromResources(string filePath)
    {
        var textAsset = (Resources.Load(filePath, typeof(TextAsset))) as TextAsset;
        // Returns null for a missing asset or for one that is not a TextAsset.
        if (textAsset == null)
        {
            return null;
        }

        StringReader strRead = new StringReader(textAsset.text);

        // The text has already been handed to the reader, so the asset can be unloaded before
        // returning.
        Resources.UnloadAsset(textAsset);

        return strRead;
    }

    public static byte[] LoadFromResources(string filePath)
    {
        var textAsset = (Resources.Load(filePath, typeof(TextAsset))) as TextAsset;
        if (textAsset == null)
        {
            return null;
        }

        // The bytes are cloned before the asset is unloaded, so the caller owns an independent
        // array.
        var readByte = textAsset.bytes.Clone() as byte[];

        Resources.UnloadAsset(textAsset);

        return readByte;
    }

///	<summary>
///	指定したパスの、Sandbox上にあるファイルのバイト配列を返す.
///	</summary>
///	<param name="filePath">Sandboxを基準にしたファイルのパス</param>
///	<returns>読み込んだファイルのバイト配列</returns>
///	<exception cref="System.IO.FileNotFoundException">指定したパスのファイルが存在しない</exception>
    public static byte[] LoadFromFolder(string filePath)
    {
        string path = GetSandboxRootPath() + filePath;

        // Unlike the Resources loaders this throws rather than returning null; the exception
        // message is the full path.
        if (!File.Exists(path))
            throw new FileNotFoundException(path);

        System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Open);
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        // Reads the whole file into memory; the streams are disposed by hand after copying.
        fs.CopyTo(ms);

        byte[] result = ms.ToArray();

        ms.Dispose();
        fs.Dispose();

        return result;
    }

///	<summary>sandbox path.</summary>
///	<returns>サンドボックスのパス</returns>
    public static string GetSandboxRootPath()
    {
        return sandBoxPath;
    }

///	<summary>cache path.</summary>
///	<returns>キャッシュがあるフォルダのパス</returns>
    public static string GetCachePath()
    {
        return cachePath;
    }

///	<summary>streaming path.</summary>
///	<returns>StreamingAssetが格納されているフォルダのパス</returns>
    public static string GetStreamingPath()
    {
        string resultPath = string.Empty;
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                #region iPhone Use Save The StreamingAssets And Cache on sandBox.
                resultPath = "file://" + Application.streamingAssetsPath + "/iOS/";
                #endregion
                break;
            case RuntimePlatform.Android:
                #region Android Use Save The StreamingAssets, Read StreamingAssets on sandBox And Cache on ExternalStorageDirectory.
                resultPath = Application.streamingAssetsPath + "/Android/";
                #endregion
                break;
            case RuntimePlatform.WindowsEditor:
                #region WindowsEditor Use Save The StreamingAssets, Read StreamingAssets on sandBox Folder.
                // The Windows editor reads the Android folder, and the macOS editor reads the iOS
                // folder.
                resultPath = "file://" + Application.streamingAssetsPath + "/Android/";
                #endregion
                break;
            case RuntimePlatform.OSXEditor:
                resultPath = "file://" + Application.streamingAssetsPath + "/iOS/";
                break;
            default:
                // Other platforms fall back to dataPath with no prefix.
                resultPath = Application.dataPath + "/";
                break;
        }

        return resultPath;
    }

///	<summary>sandbox上にファイルが存在するかどうか.</summary>
///	<param name="fileName">ファイル名</param>
///	<returns>file exists.</returns>
    public static bool Exists(string fileName)
    {
        string path = GetSandboxRootPath() + fileName;

        return File.Exists(path);
    }

///	<summary>cache上にファイルが存在するかどうか.</summary>
///	<param name="fileName">ファイル名</param>
///	<returns>file exists.</returns>
    public static bool ExistsCache(string fileName)
    {
        string path = GetCachePath() + fileName;

        return File.Exists(path);
    }

    ///	<summary>
    ///	Sandbox上の指定したファイルを削除する.<br />
    ///	指定したパスのファイルが存在しない場合は、何もしない.
    ///	</summary>
    ///	<param name="fileName">削除するファイル名</param>
    ///	<exception cref="UnauthorizedAccessException">削除対象ファイルの属性が読み取り専用である</exception>
    ///	<exception cref="IOException">指定したファイルにアクセスで きない場合</exception>
    public static void Delete(string fileName)
    {
        string path = GetSandboxRootPath() + fileName;

        if (File.Exists(path))
            File.Delete(path);
    }

    /// <summary>
    /// キャッシュ上のファイルを削除する.
    /// 指定したパスのファイルが存在しない場合は、何もしない
    /// </summary>
    /// <param name="fileName">削除するファイル名</param>
    public static void DeleteCache(string fileName)
    {
        string path = GetCachePath() + fileName;

        if (File.Exists(path))
            File.Delete(path);
    }

    /// <summary>
    /// キャッシュにあるファイルを読み込む.
    /// </summary>
    /// <param name="_fileName">読み込むファイルの名前</param>
    /// <returns>読み込んだファイルのbyte配列</returns>
    public static byte[] LoadFromCache(string _fileName)
    {
        // Returns null when the file is missing; otherwise the stored bytes are decrypted before
        // being returned.
        if (File.Exists(GetCachePath() + _fileName))
        {
            byte[] input = File.ReadAllBytes(GetCachePath() + _fileName);
            return ChiperBit.Decrypt(input);
        }

        return null;
    }


    public static void SaveToCache(string _fileName, byte[] _bytes)
    {
        // The bytes are encrypted before writing, and WriteAllBytes replaces any existing file;
        // any subfolder named in _fileName must already exist.
        _bytes = ChiperBit.Encrypt(_bytes);
        File.WriteAllBytes(GetCachePath() + _fileName, _bytes);
    }
}
