/*
 * Parses the "request_list" array of the denial response into FriendMaster models.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DenialFriendRequestReceived : WWWReceivedBaseModel
{
    private List<FriendMaster> request_list;

    /// <summary>
    /// 友達申請のプレイヤーリストを返却する
    /// </summary>
    public List<FriendMaster> RequestList { get { return this.request_list; } }

    protected override void ConvertToModel(IDictionary body)
    {
        // Created before the lookup, so RequestList is an empty list, not null, when the body has
        // no request_list.
        this.request_list = new List<FriendMaster>();
        IList friend_request_list = GetList(body, "request_list");
        if (friend_request_list == null)
        {
            return;
        }
        for (int i = 0; i < friend_request_list.Count; i++)
        {
            // Entries that are not dictionaries are skipped; three entries with one number among
            // them give two models.
            IDictionary data = friend_request_list[i] as IDictionary;
            if (data == null)
            {
                continue;
            }
            var model = new FriendMaster();
            model.ConvertToModel(data);
            this.request_list.Add(model);
        }
    }
}
