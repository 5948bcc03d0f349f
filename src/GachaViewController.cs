/*
 * Tab view that hosts a navigation stack of gacha screens. Awake takes the top and effect
 * controllers from their sub-view prefabs and hands the effect view to the top view. Show either
 * roots the stack at the top screen or shows again whichever screen is active. Hide finishes only
 * after the active screen has hidden.
 */
using UnityEngine;

public class GachaViewController : UITabViewController {

	[SerializeField]
	private UISubViewPrefab gachaTopView;

	[SerializeField]
	private UISubViewPrefab rareGachaView;

	private GachaTopViewController gachaTopViewController;
	private GachaEffectViewController gachaEffectViewController;

	protected override void Awake() {
		base.Awake();

		this.gachaTopViewController = gachaTopView.Instance.GetComponent<GachaTopViewController>();
		this.gachaTopViewController.SetNavigationController(this.navigationController);

		this.gachaEffectViewController = rareGachaView.Instance.GetComponent<GachaEffectViewController>();
		this.gachaTopViewController.SetGachaEffectView(this.gachaEffectViewController);
	}

	public override void Show(UIViewController.FinishedShowDelegate finishedEvent, int hashTag = 0) {
		base.Show(finishedEvent, hashTag);
	
		// 先頭のガチャ画面から開始
		if(this.navigationController.ActiveViewController == null) {
			navigationController.SetRoot(this.gachaTopViewController, true);
		} else {
			this.navigationController.ActiveViewController.Show(finishedEvent, hashTag);
		}

		ShowFinish();
	}

	public override void Hide(UIViewController.FinishedHideDelegate finishedEvent, int hashTag = 0) {
		base.Hide(finishedEvent, hashTag);

		// HideFinish waits for the active screen's hide callback, so this tab's hide completes
		// only after that screen's hide does.
		this.navigationController.ActiveViewController.Hide(() => {
			HideFinish();
		}, hashTag);
	}
}
