/*
 * Wraps the user_data dictionary of a profile reply in a single FriendMaster and can print it
 * under a header.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ユーザー情報受信モデル
/// </summary>
public class GetUserInfoReceived : WWWReceivedBaseModel
{
	// ユーザー情報
	private FriendMaster user_data;

	public GetUserInfoReceived()
	{
	}

	public FriendMaster Friends { get { return this.user_data; } }
	
	/* WWWReceivedBaseModelのオーバーライド *******************/
	protected override void ConvertToModel(IDictionary body)
	{
		IDictionary user_dict = GetDictionary(body, "user_data");
		// A new FriendMaster is built whatever GetDictionary returns; handling of a missing
		// user_data is left to ConvertToModelFromGetUserData.
		this.user_data = new FriendMaster();
		this.user_data.ConvertToModelFromGetUserData(user_dict);
	}

	public override string ToString()
	{
		string ret = "Users\n";
		if (user_data != null)
		{
			ret += user_data.ToString();
			return ret;
		}
		return "null";
	}
}
