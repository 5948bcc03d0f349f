/*
 * Shows a panel with three buttons that each report a tier to the code that opened it. Show and
 * Hide start the SHOW or HIDE animation and leave the finish step to the AnimatorStateChecker
 * callback. Button handlers are added while the object is enabled and removed when it is disabled.
 */
using System;
using UnityEngine;

public class PurchaseAgeCheckViewController : UIViewController 
{
	public Action<GameDefines.eTier> OnSelectTierEvent;

	[SerializeField]
	private tk2dButtonPhysics2D tier1;
	
	[SerializeField]
	private tk2dButtonPhysics2D tier2;

	[SerializeField]
	private tk2dButtonPhysics2D tier3;

	[SerializeField]
	private AnimatorPlayer animatorPlayer;

	private AnimatorStateChecker checker;

	protected override void Awake()
	{
		base.Awake();
		animatorPlayer = GetComponent<AnimatorPlayer>();
		checker = gameObject.ReliableGetComponent<AnimatorStateChecker>();
	}

	/// <summary>
	/// Subscribed here and removed in OnDisable, so re-enabling the panel never stacks duplicate
	/// handlers and a disabled panel ignores presses.
	/// </summary>
	private void OnEnable()
	{
		tier1.ButtonPressedEvent += OnSelectTier1;
		tier2.ButtonPressedEvent += OnSelectTier2;
		tier3.ButtonPressedEvent += OnSelectTier3;
	}

	protected override void OnDisable()
	{
		tier1.ButtonPressedEvent -= OnSelectTier1;
		tier2.ButtonPressedEvent -= OnSelectTier2;
		tier3.ButtonPressedEvent -= OnSelectTier3;
		base.OnDisable();
	}

	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);
		// The show completes only when the checker reports the animation done; replacing
		// OnFinishedEvent here discards any pending Hide completion.
		animatorPlayer.Play((int)eAnimUIHash.SHOW);
		checker.OnFinishedEvent = () => {
			ShowFinish();
		};
	}

	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);
		animatorPlayer.Play((int)eAnimUIHash.HIDE);
		checker.OnFinishedEvent = () => {
			HideFinish();
		};
	}

	private void OnSelectTier1(tk2dButtonPhysics2D button)
	{
		OnSelectTier(GameDefines.eTier.Tier1);
	}

	private void OnSelectTier2(tk2dButtonPhysics2D button)
	{
		OnSelectTier(GameDefines.eTier.Tier2);
	}

	private void OnSelectTier3(tk2dButtonPhysics2D button)
	{
		OnSelectTier(GameDefines.eTier.Tier3);
	}

	/// <summary>
	/// Hide starts before listeners run, so a listener that opens another view finds this one
	/// already leaving; without listeners the choice is simply dropped.
	/// </summary>
	private void OnSelectTier(GameDefines.eTier tier)
	{
		Hide(null, 0);
		if(OnSelectTierEvent != null) OnSelectTierEvent.Invoke(tier);
	}
}
