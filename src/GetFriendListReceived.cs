/*
 * Parses the "friend_list" array into FriendMaster models and sorts them with
 * FriendMaster.FriendMasterComparer; ToString gives a readable dump of each friend.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GetFriendListReceived : WWWReceivedBaseModel
{
    /// <summary>
    /// れすぽんすたふ
    /// </summary>
    private List<FriendMaster> friend_list;

    /// <summary>
    /// フレンドリスト
    /// </summary>
    public List<FriendMaster> FriendList { get { return friend_list; } }

    /// <summary>
    /// データ変換
    /// </summary>
    /// <param name="body"></param>
    protected override void ConvertToModel(IDictionary body)
    {
        // A fresh list is made on each conversion, so FriendList is empty rather than null when
        // the array is missing.
        this.friend_list = new List<FriendMaster>();

        IList friend_masters = GetList(body, "friend_list");
        if (friend_masters != null)
        {
            for (int i = 0; i < friend_masters.Count; i++)
            {
                IDictionary data = friend_masters[i] as IDictionary;
                if (data == null)
                {
                    continue;
                }
                // マスター
                FriendMaster model = new FriendMaster();
                model.ConvertToModel(data);
                this.friend_list.Add(model);
            }
        }
        // Sorting runs on an empty list too; the order comes entirely from FriendMasterComparer.
        friend_list.Sort(new FriendMaster.FriendMasterComparer());
    }

    public override string ToString()
    {
        // Before conversion the field is null, and the text "null" is returned.
        if (this.friend_list == null)
        {
            return "null";
        }


        string ret_str = "Friends\n";
        foreach (FriendMaster model in this.friend_list)
        {
            // The Avator line prints the friend's MonsterID.
            ret_str += string.Format("ID:{0}\nName:{1}\nAvator:{2}\n", model.UserId, model.Name, model.MonsterID);
        }
        return ret_str;
    }
}
