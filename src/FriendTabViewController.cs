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

	private FriendViewController friendViewController;

	protected override void Awake()
	{
		base.Awake();
		this.friendViewController = this.friendView.Instance.GetComponent<FriendViewController>();
		this.friendViewController.SetNavigationController(this.navigationController);
	}

	public override void Show(UIViewController.FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);
		if (this.navigationController.ActiveViewController == null) {
			this.navigationController.SetRoot(this.friendViewController, true);
		} else {
			this.navigationController.ActiveViewController.Show(null);
		}
	}
}
