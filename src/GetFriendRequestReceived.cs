/*
 * Turns the friend-request list in a response into FriendMaster entries and can print them as ID
 * and name lines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// フレンド申請一覧取得APIの受信モデル
/// </summary>
public class GetFriendRequestReceived : WWWReceivedBaseModel
{
	// 申請してくれたフレンドのリスト
	private List<FriendMaster> request_list;

	public GetFriendRequestReceived()
	{
	}

	public List<FriendMaster> RequestList { get { return this.request_list; } }
	
	/* WWWReceivedBaseModelのオーバーライド *******************/
	protected override void ConvertToModel(IDictionary body)
	{
		// The list is created before the key check, so RequestList is empty rather than null when
		// request_list is absent.
		this.request_list = new List<FriendMaster>();
		IList request_list_body = (IList)GetList(body, "request_list");
		if (request_list_body == null) return;
		for( int i=0; i<request_list_body.Count; i++)
		{
			IDictionary friendDict = request_list_body[i] as IDictionary;
			// Entries that are not dictionaries are skipped instead of failing the whole parse.
			if (friendDict == null) continue;
			var friend = new FriendMaster();
			friend.ConvertToModel(friendDict);
			this.request_list.Add(friend);
		}
	}

	public override string ToString()
	{
		// Returns "null" before any parse; with two requests it returns the header followed by two
		// ID/Name line pairs.
		if (this.request_list == null) return "null";
		string ret = "FriendRequests\n";
		foreach(var t in this.request_list)
		{
			ret += string.Format("ID:{0}\nName:{1}\n", t.UserId, t.Name);
		}
		return ret;
	}
}
