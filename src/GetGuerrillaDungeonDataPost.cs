/*
 * Builds the start request for a guerrilla dungeon, with dungeon, team, friend, client key, stone
 * and helper parameters, always sent to one fixed path. Its response uses the
 * GetDungeonDataReceived format shared with GetDungeonDataPost, so consumers read waves, bonus
 * rounds and stamina the same way. The parsed model and the transaction go to
 * OnReceivedResponseEvent.
 */
using UnityEngine;
using P31RestKit;

public class GetGuerrillaDungeonDataPost : WWWPostBaseModel, IWWWOperator
{
    /// <summary>
    /// イベントハンドラ
    /// </summary>
    public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;

    public GetGuerrillaDungeonDataPost()
        : base()
    {
    }

    public override string ApiName
    {
        get
        {
            return "dungeon/get_guerrilla_dungeon_data.php";
        }
    }

    public string RequestURL
    {
        get { return ApiName; }
    }

    /// <summary>
    /// ダンジョンIDをパラメータに追加します
    /// </summary>
    public void SetDungeonId(int dungeonId)
    {
        AddParam("dungeon_id", dungeonId);
    }

    /// <summary>
    /// 出撃チームのIDをパラメータに追加します
    /// </summary>
    public void SetTeamId(int teamId)
    {
        AddParam("team_id", teamId);
    }

    /// <summary>
    /// フレンドIDをパラメータに追加します
    /// </summary>
    public void SetFriendId(int friendId)
    {
        // Sent as friend_id, a separate key from the helper_data that SetHelperData adds.
        AddParam("friend_id", friendId);
    }

    /// <summary>
    /// Sets the client key param.
    /// </summary>
    /// <param name="hash">クエスト進行状況からは掛け合わせたハッシュ</param>
    public void SetClientKey(string hash)
    {
        AddParam("client_key", hash);
    }


    /// <summary>
    /// Sets the stone count param.
    /// </summary>
    /// <param name="stone">Stone.</param>
    public void SetStoneCount(int stone)
    {
        AddParam("stone", stone);
    }

    public void SetHelperData(FriendMaster helper)
    {
        // A null helper adds no helper_data key.
        if (helper != null)
        {
            AddParam("helper_data", helper.GetHelperJson());
        }
    }

    /// <summary>
    /// レスポンスデリゲート
    /// </summary>
    /// <param name="transaction">トランザクション</param>
    /// <param name="www">ロードデータ</param>
    public void Response(HttpTransaction transaction, WWW www)
    {
        // Created before the state check, so a failed request reaches the handler with NormalRound
        // and BonusRounds still null.
        GetDungeonDataReceived model = new GetDungeonDataReceived();

        if (transaction.State == HttpTransaction.TransactionState.SUCCESS)
        {
            model.ConvertToModel(www.text, true);
        }

        // イベントがセットされていれば
        if (OnReceivedResponseEvent != null)
        {
            // イベントを発生
            OnReceivedResponseEvent(transaction, model);
        }

        www.Dispose();
    }

    public void Progress(float p)
    {
    }
}
