/*
 * Requests the dungeon helper list and passes a GetHelperListReceived, sorted by
 * FriendMaster.HelperListComparer, to OnReceivedResponseHandler. The handler field has a different
 * name from the OnReceivedResponseEvent used by the other posts, so callers must subscribe to this
 * name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using P31RestKit;


public class GetHelperListPost : WWWPostBaseModel, IWWWOperator
{
    public WWWPostBaseModel.ResponseHandler OnReceivedResponseHandler;

    public GetHelperListPost():base(){}

    public override string ApiName
    {
        get
        {
            return "dungeon/get_helper_list.php";
        }
    }
     
    public string RequestURL
    {
        get { return ApiName; }
    }

    public void Response(HttpTransaction transaction, WWW www)
    {
        // Created even on failure, in which case the handler gets a model with an empty Helpers
        // list.
        var model = new GetHelperListReceived();

        if (transaction.State == HttpTransaction.TransactionState.SUCCESS)
        {
            model.ConvertToModel(www.text, true);
        }

        if (OnReceivedResponseHandler != null)
        {
            OnReceivedResponseHandler(transaction, model);
        }

        www.Dispose();
    }

    public void Progress(float p)
    {
    }
}

public class GetHelperListReceived : WWWReceivedBaseModel
{
    /// <summary>
    /// フレンドリスト
    /// </summary>
    private List<FriendMaster> friends = new List<FriendMaster>();

    /// <summary>
    /// フレンドリストを返却する。
    /// </summary>
    public List<FriendMaster> Helpers { get { return friends; } }

    /// <summary>
    /// フレンドモデル
    /// </summary>
    /// <param name="body"></param>
    protected override void ConvertToModel(IDictionary body)
    {
        var ja = GetList(body, "helper_list");
        // helper_list must be present and hold only dictionaries, since the foreach casts every
        // element and has no null check.
        foreach (IDictionary data in ja)
        {
            var model = new FriendMaster();
            model.ConvertToModel(data);
            friends.Add(model);
        }
        // Because friends is created with the object and never cleared, a second conversion
        // appends and then re-sorts the combined list.
        friends.Sort(new FriendMaster.HelperListComparer());
    }
}
