/*
 * Builds the request that starts a dungeon run. The setters add dungeon, team, client key, stone,
 * helper and ticket parameters, and SetGetDungeonType picks which of five endpoints ApiName
 * returns. The response is parsed into GetDungeonDataReceived and given to OnReceivedResponseEvent
 * with the transaction. SetGetDungeonType has to be called before RequestURL is read, because the
 * path comes from apiName.
 */
using UnityEngine;
using P31RestKit;

public class GetDungeonDataPost : WWWPostBaseModel, IWWWOperator
{
    /// <summary>
    /// イベントハンドラ
    /// </summary>
    public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;

    /// <summary>
    /// 取得するダンジョン種別によって、RequestPathが異なる為判定用
    /// </summary>
    private string apiName = "dungeon/get_dungeon_data.php";

    public GetDungeonDataPost()
        : base()
    {
    }

    public override string ApiName
    {
        get
        {
            // Returns the path chosen by SetGetDungeonType, or the normal dungeon path if that
            // method was never called.
            return apiName;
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

    /// <summary>
    /// Sets the helper param.
    /// </summary>
    /// <param name="helper">Helper.</param>
    public void SetHelperData(FriendMaster helper)
    {
        // A null helper adds no helper_data parameter at all, rather than an empty one.
        if (helper != null)
        {
            AddParam("helper_data", helper.GetHelperJson());
        }
    }

    /// <summary>
    /// Sets the ticket masters id param.
    /// </summary>
    /// <param name="ticketMastersId">Ticket masters id.</param>
    public void SetTicketMastersId(int ticketMastersId)
    {
        AddParam("ticket_masters_id", ticketMastersId);
    }

    /// <summary>
    /// ダンジョンの種類を設定する。
    /// </summary>
    public void SetGetDungeonType(eDungeonTypeMaster type)
    {
        // Only these five types change the path; any other value keeps the previous path, and
        // after repeated calls the last matching type wins.
        switch (type)
        {
            case eDungeonTypeMaster.Normal:
                apiName = "dungeon/get_dungeon_data.php";
                break;
            case eDungeonTypeMaster.Weekly:
                apiName = "dungeon/get_weekly_dungeon_data.php";
                break;
            case eDungeonTypeMaster.Special:
                apiName = "dungeon/get_special_dungeon_data.php";
                break;
            case eDungeonTypeMaster.GradeCertification:
                apiName = "dungeon/get_grade_dungeon_data.php";
                break;
            case eDungeonTypeMaster.Ticket:
                apiName = "dungeon/get_ticket_dungeon_data.php";
                break;
        }
    }

    /// <summary>
    /// レスポンスデリゲート
    /// </summary>
    /// <param name="transaction">トランザクション</param>
    /// <param name="www">ロードデータ</param>
    public void Response(HttpTransaction transaction, WWW www)
    {
        // Built before the state check, so a failed transaction reaches the handler with an
        // unconverted model.
        GetDungeonDataReceived model = new GetDungeonDataReceived();

        if (transaction.State == HttpTransaction.TransactionState.SUCCESS)
        {
            model.ConvertToModel(www.text, true);

            model.ToString();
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
