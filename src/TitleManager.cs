/*
 * Polls the server for playing info and passes each result to subscribers. GetTaskStart starts
 * CheckPlayingInfoTask once and on later calls only re-sends the cached result. The coroutine
 * posts a request, waits for its handler, sends a friend invite through URLSchemeReceiver, then
 * sleeps for the interval held in the client constant masters. On resume from pause the coroutine
 * restarts and the player's server time is set from the local clock. Stop keeps the loop running
 * but skips the requests.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Title状態を管理するマネージャー
/// </summary>
public class TitleManager : AbstractManager<TitleManager>
{
	[HideInInspector]
	public HomeTabController MainTabController;

	private bool isConnectPlayingInfo = false;
	private bool isConnectFriendList = false;

	private bool isMaintenance = false;

	private GetPlayingInfoReceived playingInfoHolder = null;
	private URLSchemeReceiver schemeReceiver = null;

	private Coroutine getPlayingInfoTask = null;

	/// <summary>
	/// プレイ情報が更新された時のイベント
	/// </summary>
	public event Action<GetPlayingInfoReceived> OnUpdatePlayingInfoEvents;

	/// <summary>
	/// フレンドリストが更新された時のイベント
	/// </summary>
	public event Action OnUpdateFriendListEvenets;

	void Awake()
	{
		// The ApplicationManager instance must already exist when this Awake runs.
		var go = AbstractManager<ApplicationManager>.GetInstance().gameObject;
		this.schemeReceiver = go.ReliableGetComponent<URLSchemeReceiver>();
	}

	#region Interface

	public void GetTaskStart()
	{
		if (this.getPlayingInfoTask == null)
		{
			this.getPlayingInfoTask = StartCoroutine(this.CheckPlayingInfoTask());
		}
		else
		{
			this.RePushPlayingInfo();
		}
	}

	/// <summary>
	/// Sceneを跨いだ後に，解放が行われない場合を考慮してDestroyに解放を登録しておく
	/// </summary>
	public override void OnDestroy()
	{
		base.OnDestroy();

		OnUpdatePlayingInfoEvents = null;
		OnUpdateFriendListEvenets = null;
	}

	#endregion

	#region OnApplice

	void OnApplicationPause(bool result)
	{
		if (result == false)
		{
			if (this.getPlayingInfoTask != null)
			{
				this.StopCoroutine(this.getPlayingInfoTask);
			}
			this.getPlayingInfoTask = null;
			this.GetTaskStart();

			DateTime now = DateTime.Now;
			var unixNow = Eclair.UnixTime.Now();
			AbstractManager<PlayerManager>.GetInstance().PlayerModel.ServerTime = unixNow;
		}
	}

	#endregion

	#region Coroutine

	IEnumerator CheckPlayingInfoTask()
	{
		// The first request goes out two seconds after the task starts.
		yield return new WaitForSeconds(2);

		while (this.enabled)
		{
			if (this.enabled == true && this.isMaintenance == false)
			{
				GetPlayingInfoPost playing = new GetPlayingInfoPost();
				ConnectionClient client = new ConnectionClient();

				playing.OnReceivedResponseEvent = client.OnReceivedPostResult;
				client.OnSuccessEvent = this.OnSuccessGetPlayingInfo;
				// A retry posts the same request object again, so its response handler stays wired
				// to this client.
				client.OnRetryEvent = delegate() { client.WWWPost(playing, playing); };
				client.OnCancelEvent = delegate() { this.isConnectPlayingInfo = false; };

				client.WWWPost(playing, playing);
				this.isConnectPlayingInfo = true;

				// The loop waits until the success handler, or a failure's cancel, clears the flag.
				while (this.isConnectPlayingInfo)
				{
					yield return 0;
				}

				// This runs after a cancel as well as after a success, because the cancel handler
				// also clears the flag.
				this.schemeReceiver.SendFriendInvite();

			}

			var time = AbstractManager<PlayerManager>.GetInstance().OtherMasters.ClientConstantMasters.PlayingInfoInterval;

			yield return new WaitForSeconds(time);
		}
	}

	#endregion

	#region Receive Private

	private void OnSuccessGetPlayingInfo(WWWReceivedBaseModel received)
	{
		this.isConnectPlayingInfo = false;
		this.playingInfoHolder = received as GetPlayingInfoReceived;
		// MainTabController must be set before the first response arrives.
		this.MainTabController.BonusKey.UpdateKey();

		this.RePushPlayingInfo();
	}

	#endregion

	public void RePushFriendList()
	{
		if (this.OnUpdateFriendListEvenets != null)
		{
			this.OnUpdateFriendListEvenets();
		}
	}

	public void SubtractionMailCount()
	{
		if (this.playingInfoHolder != null)
		{
			// Only the cached copy changes; subscribers see it at the next RePushPlayingInfo.
			playingInfoHolder.MailUnReadCount --;
		}
	}

	public void RePushPlayingInfo()
	{
		if (this.playingInfoHolder != null && this.OnUpdatePlayingInfoEvents != null)
		{
			this.OnUpdatePlayingInfoEvents(this.playingInfoHolder);
		}
	}
	
	public void Stop()
	{
		this.isMaintenance = true;
	}
}
