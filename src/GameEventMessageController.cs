/*
 * A message popup that also shows a monster icon and calls a stored callback when its animation
 * finishes.
 */
using System;
using UnityEngine;

public class GameEventMessageController : MonsterMessageController
{
	[SerializeField]
	private tk2dBaseSprite iconSprite;

	[SerializeField]
	private GameObject iconParent;

	private Action onFinishedEvent;

	public void Show(Action onFinished)
	{
		this.onFinishedEvent = onFinished;
	}

	private void Start()
	{
		this.stateChecker = base.gameObject.GetComponent<AnimatorStateChecker>();
		// Points the state checker's finish handler at the Show callback; the base class's
		// SetMessage and HideAnimation assign over this handler.
		this.stateChecker.OnFinishedEvent = new Action(this.OnFinishedScallingAnimation);
	}

	private void OnFinishedScallingAnimation()
	{
		if (this.onFinishedEvent != null)
		{
			this.onFinishedEvent();
		}
	}

	public void SetText(string text)
	{
		this.message.text = text;
	}

	public void SetMonsterID(int monsterID, int sheetID)
	{
		bool active = AbstractFactory<MonsterIconFactory>.GetInstance().BuildIcon(monsterID, sheetID, this.iconSprite);
		// The icon parent is shown only when the icon could be built.
		this.iconParent.SetActive(active);
	}
}
