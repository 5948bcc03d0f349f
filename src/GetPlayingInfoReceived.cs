/*
 * Reads the friend request count, unread mail count, mission modification time and latest notice
 * ID, and pushes the same body into PlayerManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GetPlayingInfoReceived : WWWReceivedBaseModel
{
	private int friend_request_count;
	private int mail_unread_count;
	private DateTime mission_modified;
	private int		latest_notice_id;

	public int FriendRequestCount { get { return friend_request_count; } }
	/// <summary>
	/// Unlike the other properties this one is settable, so the unread count can be changed after
	/// parsing.
	/// </summary>
	public int MailUnReadCount { get { return mail_unread_count; } set { mail_unread_count = value; } }
	public DateTime MissionModified { get { return mission_modified; } }
	public int LatestNoticeId{ get{ return latest_notice_id; }}



	protected override void ConvertToModel(IDictionary body)
	{
		friend_request_count = GetInteger(body, "friend_request_count" );
		mail_unread_count = GetInteger(body, "mail_unread_count" );
		mission_modified = GetDateTime(body, "mission_modified");
		latest_notice_id = GetInteger( body, "latest_notice_id");

		// The bonus and campaign masters are updated from this body first. The bonus masters are
		// applied next, and the manager is saved last, so the save follows both updates and the
		// apply.
		AbstractManager<PlayerManager>.GetInstance().UpdateBonusMasters(body);
		AbstractManager<PlayerManager>.GetInstance().UpdateCampaignMasters(body);
		AbstractManager<PlayerManager>.GetInstance().ApplyBonusMasters();
		AbstractManager<PlayerManager>.GetInstance().Save();
	}
}
