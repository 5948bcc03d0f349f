/*
 * A tab page backed by a UINavigationController on the same object: Pop, ShowTabTopPage and
 * BackToTop work on that stack before the tab itself is shown. Its show and hide finish on the
 * first update frame, so a tab switch has no animation, and a hide also deactivates the object.
 */
using UnityEngine;

public class UITabViewController : UIViewController 
{
	public int TabID;
	protected UITabController tabController;
	public UIViewController.FinishedShowDelegate tabShowFinishedEvent;

	protected override void Awake()
	{
		// The navigation controller is fetched before base.Awake, which only resets the show and
		// hide callbacks and the timer.
		this.navigationController = gameObject.ReliableGetComponent<UINavigationController>();
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
	}

	public void SetTabController(UITabController tab)
	{
		this.tabController = tab;
	}

	public virtual void ReShow()
	{
		this.gameObject.SetActive(true);
	}

	public virtual void Pop()
	{
		// Popping is skipped when the stack is empty.
		if(0 < navigationController.ViewCount())
		{
			navigationController.Pop();
		}
	}

	/// <summary>
	/// スタックの最初までページを戻して表示
	/// </summary>
	public virtual void ShowTabTopPage()
	{
		navigationController.ClearStack();
		this.Show(tabShowFinishedEvent);
	}

	public void BackToTop()
	{
		if (0 < navigationController.ViewCount())
		{
			// Only a tab with pages on its stack reacts. The active page is hidden first, and its
			// hide callback clears the stack and shows the tab again with no finish callback.
			navigationController.ActiveViewController.Hide(() => {
				// 最後に戻るのはScrollの場合がおおいから、スタックをクリア
				navigationController.ClearStack();
				this.Show(null);
			});
		}
	}

	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);
	}

	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);
	}

	protected override void ShowUpdate(float deltaTime)
	{
		ShowFinish();
	}

	protected override void HideUpdate(float deltaTime)
	{
		HideFinish();
		this.gameObject.SetActive(false);	
	}

	public void TabSelect(int tabID)
	{
		this.tabController.Select(tabID);
	}
}
