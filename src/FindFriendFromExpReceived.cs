/*
 * Converts the "friend_list" array of the search response into FriendMaster models.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FindFriendFromExpReceived : WWWReceivedBaseModel
{
    /// <summary>
    /// れすぽんすたふ
    /// </summary>
    private List<FriendMaster> friendList = new List<FriendMaster>();

    /// <summary>
    /// フレンドリスト
    /// </summary>
    public List<FriendMaster> FriendList { get { return this.friendList; } }

    /// <summary>
    /// The list is created with the object and not cleared here, so a second conversion appends to
    /// the earlier results; non-dictionary entries are skipped.
    /// </summary>
    protected override void ConvertToModel(IDictionary body)
    {
        IList list = GetList(body, "friend_list");
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                IDictionary data = list[i] as IDictionary;
                if (data == null)
                {
                    continue;
                }
                var model = new FriendMaster();
                model.ConvertToModel(data);
                this.friendList.Add(model);
            }
        }
    }
}
