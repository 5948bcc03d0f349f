/*
 * Serializable record of one mission entry: an ID, a name and an IsClient flag. Each is exposed
 * through a plain get/set property over its own private field, with no checks on the values.
 */
using System;

/// <summary>
/// ミッションマスター
/// Mission一覧のマスタ
/// </summary>
[Serializable]
public class MissionMaster
{
    private int id;
    public int ID
    {
        get
        {
            return this.id;
        }

        set
        {
            this.id = value;
        }
    }

    private string name;
    public string Name
    {
        get
        {
            return this.name;
        }

        set
        {
            this.name = value;
        }
    }

    /// <summary>
    /// 1ならミッションリストからクリアを送る
    /// 0ならチュートリアル関連で押下によってクリアしたことになる
    /// </summary>
    private int isClient;
    public int IsClient
    {
        get
        {
            return this.isClient;
        }

        set
        {
            this.isClient = value;
        }
    }
}
