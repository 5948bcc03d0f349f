/*
 * Hosts a monster box and switches it to monster-house mode, so a tap on a monster opens its info
 * screen; showing and hiding are passed on to the box.
 */
using System;

using UnityEngine;

public class MonsterHouseViewController : UIViewController {

	[SerializeField] private UISubViewPrefab monsterBoxView;
	public Action<MonsterModel> OpenMonsterInfoTab;
	private MonsterBoxViewController monsterBoxViewController;

	protected override void Awake ()
	{
		this.monsterBoxViewController = this.monsterBoxView.Instance.GetComponent<MonsterBoxViewController>();
		this.monsterBoxViewController.SetMonsterHouse();

		base.Awake();
	}

	public override void Show(UIViewController.FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);
		this.monsterBoxViewController.Show(finishedEvent, hashTag);
	}

	protected override void ShowUpdate(float deltaTime)
	{
		this.ShowFinish();
	}

	public override void Hide(UIViewController.FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		// The box's hide callback is what finishes this view's own hide.
		this.monsterBoxViewController.Hide(() =>this.HideFinish());
		base.Hide(finishedEvent);
	}
}
