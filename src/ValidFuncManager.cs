/*
 * Asks the server which optional features are on and records one flag per feature tag. CheckValid
 * stores a finishing callback and posts a server-time request through Retry; the client's retry
 * handler calls Retry again and its cancel handler calls Failed. Success first clears every flag,
 * then sets each one whose tag appears in the response with a version that passes CheckVersion,
 * and reports true. Failed reports false, and in both cases the callback is dropped after it runs.
 */
using UnityEngine;
using System;

public class ValidFuncManager : AbstractManager<ValidFuncManager>
{
	private const string InviteTag = "invite";
	private const string SerialTagIOS = "serial_ios";
	private const string SerialTagAndroid = "serial_android";
	private const string FriendInviteTagIOS = "friend_invite_ios";
	private const string FriendInviteTagAndroid = "friend_invite_android";
	private const string AppBankStoreTag = "appbank_store";
	private const string AppBankTipsTag = "appbank_tips";
	private const string AppReviewAndroid = "app_review_android";
	private const string AppReviewIOS = "app_review_ios";

	private bool inviteEnabled = false;
	private bool serialEnabledIOS = false;
	private bool serialEnabledAndroid = false;
	private bool friendInviteEnabledAndroid = false;
	private bool friendInviteEnabledIOS = false;
	private bool appBankStoreEnabled = false;
	private bool appBankTipsEnabled = false;
	private bool androidReviewEnabled = false;
	private bool iosReviewEnabled = false;
	
	private Action<bool> onFinishedEvent = null;

	private bool isForce;

	public bool InviteEnabled
	{
		get { return this.inviteEnabled; }
	}

	public bool SerialEnabled
	{
		get {
			return serialEnabledAndroid;
		}
	}

	public bool FriendInviteEnabled
	{
		get { return this.friendInviteEnabledAndroid; }
	}

	public bool AppBankStoreEnabled
	{
		get { return this.appBankStoreEnabled; }
	}

	public bool AppBankTipsEnabled
	{
		get { return this.appBankTipsEnabled; }
	}

	public bool ReviewEnabled
	{
		get
		{
			return androidReviewEnabled;
		}
	}

	public void CheckValid(Action<bool> onFinish, bool _isForce)
	{
		this.onFinishedEvent = onFinish;
		// The latest call's callback and force flag replace any earlier ones, and retries reuse
		// them.
		this.isForce = _isForce;
		this.Retry();
	}

	private void Retry()
	{
		ConnectionClient client = new ConnectionClient();
		client.OnSuccessEvent = this.Success;
		client.OnRetryEvent = this.Retry;
		client.OnCancelEvent = this.Failed;
		GetServerTimePost post = new GetServerTimePost();
		post.OnReceivedResponseEvent = client.OnReceivedPostResult;
		client.WWWPost(post, post, isForce);
	}

	private void Success(WWWReceivedBaseModel r)
	{
		GetServerTimeReceived rec = r as GetServerTimeReceived;

		// All flags reset first, so a feature missing from the latest response is off even if an
		// earlier check enabled it.
		this.inviteEnabled = false;
		this.serialEnabledIOS = false;
		this.serialEnabledAndroid = false;
		this.friendInviteEnabledIOS = false;
		this.friendInviteEnabledAndroid = false;
		this.appBankStoreEnabled = false;
		this.appBankTipsEnabled = false;
		this.androidReviewEnabled = false;
		this.iosReviewEnabled = false;

		foreach (GetServerTimeReceived.ValidFunction v in rec.ValidifyList)
		{
			// An entry with a missing or too-low version is skipped even when its name matches.
			if (!this.CheckVersion(v.Version))
			{
				continue;
			}

			if (v.Name == InviteTag)
			{
				this.inviteEnabled = true;
			}
			else if(v.Name == SerialTagIOS)
			{
				this.serialEnabledIOS = true;
			}
			else if(v.Name == SerialTagAndroid)
			{
				this.serialEnabledAndroid = true;
			}
			else if (v.Name == FriendInviteTagIOS)
			{
				this.friendInviteEnabledIOS = true;
			}
			else if (v.Name == FriendInviteTagAndroid)
			{
				this.friendInviteEnabledAndroid = true;
			}
			else if (v.Name == AppBankStoreTag)
			{
				this.appBankStoreEnabled = true;
			}
			else if (v.Name == AppBankTipsTag)
			{
				this.appBankTipsEnabled = true;
			}
			else if (v.Name == AppReviewAndroid)
			{
				this.androidReviewEnabled = true;
			}
			else if (v.Name == AppReviewIOS)
			{
				this.iosReviewEnabled = true;
			}
		}

		if (this.onFinishedEvent != null)
		{
			this.onFinishedEvent(true);
		}
		// Cleared so that a later Success or Failed does not call it again.
		this.onFinishedEvent = null;
	}

	private bool CheckVersion(string versionCode)
	{
		if (string.IsNullOrEmpty(versionCode) == true)
		{
			return false;
		}

		var persers = versionCode.Split('.');

		if (persers.Length != 3)
		{
			return false;
		}

		int version;
		int.TryParse(persers[0], out version);
		int major;
		int.TryParse(persers[1], out major);
		int minor;
		int.TryParse(persers[2], out minor);

		// The parts are weighted 10000, 100 and 1. "1.2.3" gives 10203, below 40202, so it returns
		// false; "5.0.0" gives 50000 and passes. A part of 100 or more spills into the next
		// weight, so "4.1.102" also gives 40202.
		int code = version * 10000 + major * 100 + minor;
		int now = 40202;

		if (code < now)
		{
			return false;
		}

		return true;
	}

	private void Failed()
	{
		if (this.onFinishedEvent != null)
		{
			this.onFinishedEvent(false);
		}
		this.onFinishedEvent = null;
	}

	public override string ToString()
	{
		string allFlags = string.Empty;

		// Returns an empty string; no flag is written into it.
		return allFlags;
	}
}
