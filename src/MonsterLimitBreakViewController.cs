/*
 * A view controller whose Awake, Show and Hide only call the UIViewController base, adding no
 * behavior of their own.
 */
using UnityEngine;

/// <summary>
/// モンスター限界突破ビューコントローラ.
/// </summary>
public class MonsterLimitBreakViewController : UIViewController
{
	protected override void Awake()
	{
		base.Awake();
	}

	public override void Show(UIViewController.FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);
	}

	public override void Hide(UIViewController.FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);
	}
}
