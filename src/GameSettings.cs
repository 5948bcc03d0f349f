/*
 * Keeps one shared settings instance and stores it in the sandbox root as text, one value per
 * line: format version, message speed, then the wait-mode flag. Load reads the lines back in that
 * order and calls Update when the stored version differs from CurrentVersion.
 */
using UnityEngine;
using System.IO;

public class GameSettings
{
    public enum eGameMessageSpeed
    {
        Slow,       // 遅い
        Normal,     // 標準
        High        // 高速
    }

    /// <summary>
    /// Stored as the int value of eGameMessageSpeed, so Normal is saved as 1.
    /// </summary>
    public int MessageSpeed = (int)eGameMessageSpeed.Normal;

    public int Version = 2;

    public const string FileName = "game_settings.bin";

    private const int CurrentVersion = 2;

    private static GameSettings instance = null;

    static GameSettings() {
        if (instance == null)
        {
            instance = new GameSettings();
        }
    }

    public static GameSettings Instance
    {
        get
        {
            return instance;
        }
    }

    public static void Save()
    {
        using (StreamWriter writer = new StreamWriter(FileManager.GetSandboxRootPath() + FileName, false, GameDefines.Encode))
        {
            // Save writes CurrentVersion rather than the loaded Version, so a file saved after
            // Load always has the current three-line layout.
            writer.WriteLine(CurrentVersion);
            writer.WriteLine(instance.MessageSpeed);
            // ver2
            writer.WriteLine(instance.IsWaitMode);
        }
    }

    public bool IsWaitMode = false;

    public static void Load()
    {
        // 参照した時にすでに存在しているならOKとして、新規に生成しない
        if (instance == null)
        {
            instance = new GameSettings();
        }

        if (FileManager.Exists(FileName))
        {
            // バージョンを参照
            using (StreamReader reader = new StreamReader(FileManager.GetSandboxRootPath() + FileName, GameDefines.Encode))
            {
                instance.Version = int.Parse(reader.ReadLine());
                instance.MessageSpeed = int.Parse(reader.ReadLine());
                // A version-1 file has only two lines, so IsWaitMode keeps its default of false. A
                // missing or non-numeric line makes int.Parse throw.
                if (1 < instance.Version)
                    instance.IsWaitMode = bool.Parse(reader.ReadLine());
            }

            // バージョンが異なる場合、バージョンアップを行う
            if (instance.Version != CurrentVersion)
            {
                // 更新
                Update();
            }
        }
    }

    static void Update()
    {
    }

    public override string ToString()
    {
        return "Version:" + instance.Version + "\nSpeed:" + instance.MessageSpeed;
    }
}
