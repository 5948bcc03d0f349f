using UnityEngine;

/// <summary>
/// Request model for sending a cleared dungeon's result; the reply (DungeonResultReceived) carries
/// the rewards, drops and the player's new state.
/// </summary>
public class DungeonResultPost : WWWPostBaseModel, IWWWOperator
{
    public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;

    public DungeonResultPost()
        : base()
    {
    }

    public override string ApiName
    {
        get
        {
            return "dungeon/dungeon_result.php";
        }
    }

    public string RequestURL
    {
        get { return ApiName; }
    }

    /// <summary>
    /// ダンジョンIDをパラメータに追加します
    /// </summary>
    public void SetDungeonID(int dungeonId)
    {
        AddParam("dungeon_id", dungeonId);
    }

    /// <summary>
    /// The key the server gave this run with the dungeon data (GetDungeonDataReceived.DungeonKey).
    /// </summary>
    public void SetDungeonKey(string dungeonKey)
    {
        AddParam("dungeon_key", dungeonKey);
    }

    /// <summary>
    /// ダンジョン種別 (eDungeonTypeMaster)
    /// </summary>
    public void SetDungeonType(int dungeonType)
    {
        AddParam("dungeon_type", dungeonType);
    }

    /// <summary>
    /// The client missions cleared in the run, comma-joined: (1, 4) gives "1,4", none gives "".
    /// </summary>
    public void SetClearMissionIDs(int[] missionIDs)
    {
        AddParam("clear_mission_ids", string.Join(",", missionIDs));
    }

    /// <summary>
    /// The model is handed to the handler even when the transaction failed; only a successful
    /// transaction parses the body.
    /// </summary>
    public void Response(HttpTransaction transaction, WWW www)
    {
        DungeonResultReceived model = new DungeonResultReceived();

        if (transaction.State == eHttpState.Success)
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
