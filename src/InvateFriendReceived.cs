/*
 * Holds the invite reply: a mission success flag and the invite URL.
 */
using UnityEngine;
using System.Collections;

public class InvateFriendReceived : WWWReceivedBaseModel 
{
	// アイテム付加が成功したら「１」
	private int mission_success_flag;

	// 招待URL(自分のuid登録無し)
	private string inviteUrl = string.Empty;

	public InvateFriendReceived()
	{
	}

	/// <summary>
	/// True only when the flag is exactly 1; any other value, including the default 0 before
	/// parsing, reads as false.
	/// </summary>
	public bool IsMissionSuccess { get { return this.mission_success_flag == 1; } }
	public string InviteURL {get { return this.inviteUrl; }}
	
	/* WWWReceivedBaseModelのオーバーライド *******************/
	protected override void ConvertToModel(IDictionary body)
	{
		this.mission_success_flag = GetInteger(body, "mission_success_flag");
		this.inviteUrl = GetString(body, "invite_url");
	}
}
