/*
 * Routes the friend list's three navigation events to pushes on this tab's navigation controller,
 * so each page the list opens stacks above it. Awake takes the four page controllers from their
 * sub-view prefab instances before wiring the events. Show makes the list the root the first time
 * and afterwards shows again whichever page was on top when the tab was left.
 */
using UnityEngine;

/// <summary>
/// フレンドタブ (the home's tab 5). Its first page is the friend list; the pages the list opens
/// (search, introduce, a friend's event dungeons) are pushed on this tab's navigation, so the tab's
/// back (OnTabBack) returns to the list.
/// </summary>
public class FriendTabViewController : UITabViewController
{
	[SerializeField]
	private UISubViewPrefab friendView;

	[SerializeField]
	private UISubViewPrefab friendRequestView;

	[SerializeField]
	private UISubViewPrefab friendIntroduceView;

	[SerializeField]
	private UISubViewPrefab friendDungeonView;

	private FriendViewController friendViewController;
	private FriendRequestViewController friendRequestViewController;
	private FriendIntroduceViewController friendIntroduceViewController;
	private FriendDungeonViewController friendDungeonViewController;

	protected override void Awake()
	{
		base.Awake();
		this.friendViewController = this.friendView.Instance.GetComponent<FriendViewController>();
		this.friendRequestViewController = this.friendRequestView.Instance.GetComponent<FriendRequestViewController>();
		this.friendIntroduceViewController = this.friendIntroduceView.Instance.GetComponent<FriendIntroduceViewController>();
		this.friendDungeonViewController = this.friendDungeonView.Instance.GetComponent<FriendDungeonViewController>();
		// The list calls these events with no null check, so they have to be assigned here before
		// any of its buttons can be pressed.
		this.friendViewController.ToSearchViewEvent = () => this.PushPage(this.friendRequestViewController);
		this.friendViewController.ToIntroduceViewEvent = () => this.PushPage(this.friendIntroduceViewController);
		this.friendViewController.ToFriendDungeonViewEvent = friend => {
			// The friend is stored on the dungeon page before the push, so the page already holds
			// its data when it is pushed.
			this.friendDungeonViewController.SetFriendMaster(friend);
			this.PushPage(this.friendDungeonViewController);
		};
	}

	private void PushPage(UIViewController page)
	{
		// Every page opened from the list plays the decide sound first.
		AbstractManager<SoundManager>.GetInstance().PlayDecide();
		this.navigationController.Push(page, null, 0);
	}

	public override void Show(UIViewController.FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);
		// With no active page the stack is empty, so the list becomes the root. Otherwise the page
		// left on top is shown again, so leaving the tab on the search page and coming back keeps
		// the search page open.
		if (this.navigationController.ActiveViewController == null) {
			this.navigationController.SetRoot(this.friendViewController, true);
		} else {
			this.navigationController.ActiveViewController.Show(null);
		}
	}
}
