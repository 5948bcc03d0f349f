/*
 * Shows the player's friend list as pooled cells in a scroll view and keeps it in step with the
 * server. Each Show requests the list, and ShowUpdate holds the show open until Success or Cancel
 * clears isLoading. Success rebuilds every cell from the response and records the group IDs of
 * confirmed friends on the player model. Each cell action posts through its own ConnectionClient,
 * and that client's success requests the whole list again, so after an action the screen shows the
 * server's list rather than a patched cell.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// フレンド一覧. get_friend_list gives friends, requests sent and requests received, told apart by
/// their FriendType; each cell's buttons release a friend, take back a request, or approve or deny
/// one received, and the list is asked for again after each. The search, introduce and a friend's
/// event dungeons are opened from here.
/// </summary>
public class FriendViewController : UIConnectionViewController
{
	[SerializeField]
	private GameObject friendCellPrefab;

	[SerializeField]
	private UIScrollViewController scrollView;

	[SerializeField]
	private Camera renderCamera;

	[SerializeField]
	private tk2dButtonPhysics2D searchButton;

	[SerializeField]
	private tk2dButtonPhysics2D introduceButton;

	// The tab pushes the pages these open (as HomeViewController does for the home's top).
	public System.Action ToSearchViewEvent;
	public System.Action ToIntroduceViewEvent;
	public System.Action<FriendMaster> ToFriendDungeonViewEvent;

	/// <summary>
	/// Every cell taken from the pool for the current list. Clear returns each one, both before a
	/// rebuild and on hide.
	/// </summary>
	private List<UIScrollCellController> friendList = new List<UIScrollCellController>();
	/// <summary>
	/// Set from a list request until its success or cancel. ShowUpdate does not finish the show
	/// while it is set.
	/// </summary>
	private bool isLoading;

	// 操作中のセル
	private FriendCellController targetCell;

	protected override void Awake()
	{
		// The cell pool is registered here, before any Show, so that Success can take cells from
		// it.
		AbstractManager<PoolManager>.GetInstance().AddPool(PoolManager.ePoolTags.FriendCell, this.friendCellPrefab, 10);
		this.searchButton.ButtonPressedEvent += button => this.ToSearchViewEvent();
		this.introduceButton.ButtonPressedEvent += button => this.ToIntroduceViewEvent();
		base.Awake();
	}

	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);
		// Each show fetches a fresh list, because Hide already returned the previous cells to the
		// pool.
		this.Retry();
	}

	protected override void ShowUpdate(float deltaTime)
	{
		// The show finishes on the first frame after loading ends, whether the request succeeded
		// or was cancelled.
		if (!this.isLoading) {
			this.ShowFinish();
		}
	}

	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);
		// Cells go back to the pool on every hide, so an off-screen list holds none of them.
		this.Clear();
		this.HideFinish();
	}

	private void Clear()
	{
		// The scroll view lets go of its cells before the same objects are handed back to the
		// pool.
		this.scrollView.RemoveAll();
		foreach (var cell in this.friendList) {
			AbstractManager<PoolManager>.GetInstance().ReturnPoolingObject(PoolManager.ePoolTags.FriendCell, cell.gameObject);
		}
		this.friendList.Clear();
	}

	protected override void Retry()
	{
		// Retry is also the success handler of every cell action (see CellClient), so each
		// release, cancel, approve or deny ends with this request.
		this.isLoading = true;
		var post = new GetFriendListPost();
		post.OnReceivedResponseEvent = this.OnReceivedPostResult;
		this.WWWPost(post, post);
	}

	protected override void Cancel()
	{
		// Clearing the flag on cancel lets ShowUpdate finish the show with whatever cells are
		// already there, possibly none.
		this.isLoading = false;
	}

	protected override void Success(WWWReceivedBaseModel received)
	{
		var friends = (received as GetFriendListReceived).FriendList;
		// Earlier cells are returned first, so the list is always rebuilt from scratch instead of
		// merged.
		this.Clear();
		var groupIds = AbstractManager<PlayerManager>.GetInstance().PlayerModel.FriendGroupIds;
		// The group IDs are rebuilt on every response, so a friend released since the last list no
		// longer adds a group.
		groupIds.Clear();
		for (int i = 0; i < friends.Count; i++) {
			var cell = AbstractManager<PoolManager>.GetInstance().GetPoolingObject(PoolManager.ePoolTags.FriendCell).GetComponent<FriendCellController>();
			// The tag index is the cell's position in the server's response.
			cell.SetTagIndex(i);
			cell.SetFriendData(friends[i]);
			cell.SetRenderCamera(this.renderCamera);
			cell.OnUpDeleteButtonHandler = this.OnRelease;
			cell.OnUpCancelButtonHandler = this.OnCancelRequest;
			cell.OnUpApprovalButtonHandler = this.OnApprove;
			cell.OnUpRejectionButtonHandler = this.OnDeny;
			cell.OnUpGuerillaButtonHandler = this.OnFriendDungeon;
			this.scrollView.AddCell(cell);
			this.friendList.Add(cell);
			cell.Show();
			// ゲリラダンジョン通知用 (HomeTopViewController.GetFriendList)
			if (friends[i].FriendType == (int)FriendCellController.eFriendType.Friend && !groupIds.Contains(friends[i].GroupId)) {
				// Only confirmed friends count, and each group ID is added once: friends in groups
				// 2, 2 and 5 give the set {2, 5}.
				groupIds.Add(friends[i].GroupId);
			}
		}
		// The flag is cleared only after every cell is in place, so the show finishes on a full
		// list.
		this.isLoading = false;
		AbstractManager<TitleManager>.GetInstance().RePushFriendList();
	}

	private void OnFriendDungeon(FriendCellController cell)
	{
		this.ToFriendDungeonViewEvent(cell.Friend);
	}

	private void OnRelease(FriendCellController cell)
	{
		// The cell is kept in a field because the retry callback takes no arguments and must post
		// again for the same friend.
		this.targetCell = cell;
		this.RetryRelease();
	}

	private void RetryRelease()
	{
		var post = new ReleaseFriendPost();
		// The request names the friend by their user ID from the cell's data, not by the cell.
		post.SetReleaseTargetUserId(this.targetCell.Friend.UserId);
		var client = this.CellClient(this.RetryRelease);
		post.OnReceivedResponseEvent = client.OnReceivedPostResult;
		client.WWWPost(post, post);
	}

	private void OnCancelRequest(FriendCellController cell)
	{
		this.targetCell = cell;
		this.RetryCancelRequest();
	}

	private void RetryCancelRequest()
	{
		var post = new ReleaseApplyPost();
		post.SetReleaseTargetUserId(this.targetCell.Friend.UserId);
		var client = this.CellClient(this.RetryCancelRequest);
		post.OnReceivedResponseEvent = client.OnReceivedPostResult;
		client.WWWPost(post, post);
	}

	private void OnApprove(FriendCellController cell)
	{
		this.targetCell = cell;
		this.RetryApprove();
	}

	private void RetryApprove()
	{
		var post = new ApproveFriendPost();
		post.SetApproveTargetUserId(this.targetCell.Friend.UserId);
		var client = this.CellClient(this.RetryApprove);
		post.OnReceivedResponseEvent = client.OnReceivedPostResult;
		client.WWWPost(post, post);
	}

	private void OnDeny(FriendCellController cell)
	{
		this.targetCell = cell;
		this.RetryDeny();
	}

	private void RetryDeny()
	{
		var post = new DenialFriendRequestPost();
		post.SetRequestTargetUserId(this.targetCell.Friend.UserId);
		var client = this.CellClient(this.RetryDeny);
		post.OnReceivedResponseEvent = client.OnReceivedPostResult;
		client.WWWPost(post, post);
	}

	// セルの操作の通信: 成功したら一覧を取り直す
	private ConnectionClient CellClient(System.Action retry)
	{
		// A new client for each action, so a retry reposts only that action. A success of any
		// action triggers one full list request.
		var client = new ConnectionClient();
		client.OnRetryEvent = retry;
		client.OnSuccessEvent = received => this.Retry();
		return client;
	}
}
