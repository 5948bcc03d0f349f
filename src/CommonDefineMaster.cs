/*
 * Holds game-wide constants, starting from built-in defaults that stay in effect until
 * ConvertToModel overwrites them. ConvertToModel walks a list of name/value entries, looks up each
 * name in a table of setter delegates, and runs the matching setter. Each setter reads the entry's
 * variable_value. Names that are empty or not in the table are ignored, and when a name repeats,
 * the last entry wins.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ゲーム内定数マスタ
/// </summary>
public class CommonDefineMaster
{
    /// <summary>
    /// Key under which every constant entry carries its value.
    /// </summary>
    private const string VariableValueTag = "variable_value";

    public CommonDefineMaster()
    {
    }

    private int playing_info_interval = 600;
    /// <summary>
    /// ポイント通信インターバル（秒）
    /// </summary>
    public int PlayingInfoInterval { get { return playing_info_interval; } set { playing_info_interval = value; } }

    private int stamina_recovery_point = 20;
    /// <summary>
    /// 全回復に必要な回復ポイント
    /// </summary>
    public int StaminaRecoveryPoint { get { return stamina_recovery_point; } set { stamina_recovery_point = value; } }

    private int box_expansion_point = 25;
    /// <summary>
    /// ボックス拡張に必要な魔法玉
    /// </summary>
    public int BoxExpansionPoint { get { return box_expansion_point; } set { box_expansion_point = value; } }

    private int box_limit = 250;
    /// <summary>
    /// ボックス最大拡張回数
    /// </summary>
    public int BoxLimit { get { return box_limit; } set { box_limit = value; } }

    private int friend_limit = 20;
    /// <summary>
    /// フレンド登録可能者数
    /// </summary>
    public int FriendLimit { get { return friend_limit; } set { friend_limit = value; } }

    private int continue_point = 20;
    /// <summary>
    /// ダンジョンで救助された際に獲得するポイント
    /// </summary>
    public int ContinuePoint { get { return continue_point; } set { continue_point = value; } }

    private string purchase_history_message = "あなたがこれまでに取得した<br>魔法玉の内訳です";
    /// <summary>
    /// 獲得魔法玉履歴テキスト
    /// </summary>
    public string PurchaseHistoryMessage { get { return purchase_history_message; } set { purchase_history_message = value; } }

    /// <summary>
    /// Common signature for the setters, so they can all sit in one lookup table keyed by variable
    /// name.
    /// </summary>
    private delegate void Parser(IDictionary dict);

    /// <summary>
    /// The lookup table is rebuilt on every call. constants must not be null, because foreach over
    /// a null list throws.
    /// </summary>
    public void ConvertToModel(IList constants)
    {
        var parsingData = new Dictionary<string, Parser>()
        {
            { "playing_info_interval",  new Parser(SetPlayingInfoInterval)      },
            { "stamina_recovery_point", new Parser(SetStaminaRecoveryPoint)     },
            { "box_expansion_point",    new Parser(SetBoxExpansionPoint)        },
            { "box_limit",              new Parser(SetBoxLimit)                 },
            { "purchase_history_message", new Parser(SetPurchaseHistoryName)    },
            { "friend_limit", new Parser(SetFriendLimit)  },
            { "continue_point", new Parser(SetContinuePoint)  },
        };

        foreach (IDictionary item in constants)
        {
            string name = WWWReceivedBaseModel.GetString(item, "variable_name");
            // Entries without a name are skipped before the lookup, so an empty name never reaches
            // the table.
            if (!string.IsNullOrEmpty(name))
            {
                if (parsingData.ContainsKey(name))
                {
                    parsingData[name].Invoke(item);
                }
            }
        }
    }

    /// <summary>
    /// Integer form of variable_value, used by every numeric setter.
    /// </summary>
    private int GetValue(IDictionary dict)
    {
        return WWWReceivedBaseModel.GetInteger(dict, VariableValueTag);
    }

    private void SetPlayingInfoInterval(IDictionary dict)
    {
        playing_info_interval = GetValue(dict);
    }

    private void SetStaminaRecoveryPoint(IDictionary dict)
    {
        stamina_recovery_point = GetValue(dict);
    }

    private void SetBoxExpansionPoint(IDictionary dict)
    {
        box_expansion_point = GetValue(dict);
    }

    private void SetBoxLimit(IDictionary dict)
    {
        box_limit = GetValue(dict);
    }

    private void SetFriendLimit(IDictionary dict)
    {
        friend_limit = GetValue(dict);
    }

    private void SetContinuePoint(IDictionary dict)
    {
        continue_point = GetValue(dict);
    }

    /// <summary>
    /// Unlike the integer setters, this keeps the current message when the received text is null or
    /// empty, so the default survives a blank value.
    /// </summary>
    private void SetPurchaseHistoryName(IDictionary dict)
    {
        string message = WWWReceivedBaseModel.GetString(dict, VariableValueTag);
        if (!string.IsNullOrEmpty(message))
        {
            purchase_history_message = message;
        }
    }
}
