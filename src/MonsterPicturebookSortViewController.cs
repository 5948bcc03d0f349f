using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Monster picturebook sort view controller.
/// </summary>
public class MonsterPicturebookSortViewController : UIViewController
{
	/// <summary>
	/// Serialized references assigned in the inspector; Awake dereferences every one, so any left
	/// null throws there.
	/// </summary>
	[SerializeField]
	private GameObject sortDialogRoot = null;
	[SerializeField]
	private tk2dButtonPhysics2D hpButton = null;
	[SerializeField]
	private tk2dButtonPhysics2D attackButton = null;
	[SerializeField]
	private tk2dButtonPhysics2D idButton = null;
	[SerializeField]
	private tk2dButtonPhysics2D rarityButton = null;
	[SerializeField]
	private tk2dButtonPhysics2D tribeButton = null;
	[SerializeField]
	private tk2dButtonPhysics2D closeButton = null;
	[SerializeField]
	private tk2dButtonPhysics2D attributeButton = null;
	[SerializeField]
	private tk2dButtonPhysics2D bpButton = null;


	private Action<eMonsterSortType> onPressedButtonHandler = null;


	private AnimatorStateChecker animatorStateChecker = null;
	private AnimatorPlayer animatorPlayer = null;


	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected override void Awake()
	{
		hpButton.ButtonUpEvent += OnPressedHpButton;
		attackButton.ButtonUpEvent += OnPressedAttackButton;
		idButton.ButtonUpEvent += OnPressedIdButton;
		rarityButton.ButtonUpEvent += OnPressedRarityButton;
		tribeButton.ButtonUpEvent += OnPressedTribeButton;
		attributeButton.ButtonUpEvent += OnPressedAttributeButton;
		closeButton.ButtonUpEvent += OnPressedCloseButton;
		bpButton.ButtonUpEvent += OnPressedBPButton;

		// Both animator components must sit on the dialog root itself; GetComponent does not
		// search children, so moving them leaves these null and Show throws.
		this.animatorStateChecker = this.sortDialogRoot.GetComponent<AnimatorStateChecker>();
		this.animatorPlayer = this.sortDialogRoot.GetComponent<AnimatorPlayer>();

		// The base Awake runs only after the handlers are attached and the components are looked
		// up.
		base.Awake();
	}


	/// <summary>
	/// Start this instance.
	/// </summary>
	protected override void Start()
	{
		base.Start();
	}


	/// <summary>
	/// Sets the pressed button handler.
	/// </summary>
	/// <param name="handler">Handler.</param>
	public void SetPressedButtonHandler(Action<eMonsterSortType> handler)
	{
		this.onPressedButtonHandler = handler;
	}


	/// <summary>
	/// Raises the pressed Hp button event.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedHpButton(tk2dButtonPhysics2D button)
	{
		this.PressedButton(eMonsterSortType.HP);
	}


	/// <summary>
	/// Raises the pressed attack button event.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedAttackButton(tk2dButtonPhysics2D button)
	{
		this.PressedButton(eMonsterSortType.Attack);
	}


	/// <summary>
	/// Raises the pressed id button event.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedIdButton(tk2dButtonPhysics2D button)
	{
		this.PressedButton(eMonsterSortType.MonsterID);
	}


	/// <summary>
	/// Raises the pressed rarity button event.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedRarityButton(tk2dButtonPhysics2D button)
	{
		this.PressedButton(eMonsterSortType.Rarity);
	}


	/// <summary>
	/// Has no button wired to it in Awake, so nothing in this dialog raises a Plus sort.
	/// </summary>
	private void OnPressedPlusButton(tk2dButtonPhysics2D button)
	{
		this.PressedButton(eMonsterSortType.Plus);
	}


	/// <summary>
	/// Raises the pressed tribe button event.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedTribeButton(tk2dButtonPhysics2D button)
	{
		this.PressedButton(eMonsterSortType.Tribe);
	}


	/// <summary>
	/// Raises the pressed attribute button event.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedAttributeButton(tk2dButtonPhysics2D button)
	{
		this.PressedButton(eMonsterSortType.Attribute);
	}


	/// <summary>
	/// Raises the pressed BP button event.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedBPButton(tk2dButtonPhysics2D button)
	{
		this.PressedButton(eMonsterSortType.MaxBP);
	}


	/// <summary>
	/// Raises the pressed close button event.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedCloseButton(tk2dButtonPhysics2D button)
	{
		// Close reports eMonsterSortType.Count rather than a real sort type, so the handler must
		// treat Count as "closed without choosing" and not sort by it.
		this.PressedButton(eMonsterSortType.Count, false);
	}


	/// <summary>
	/// Pressed the button.
	/// </summary>
	/// <param name="sortType">Sort type.</param>
	/// <param name="isPlayDecideSE">is Play Decide SE.</param>
	private void PressedButton(eMonsterSortType sortType, bool isPlayDecideSE = true)
	{
		// 音楽再生.
		if (isPlayDecideSE == true) {
			AbstractManager<SoundManager>.GetInstance().PlayDecide();
		} else {
			AbstractManager<SoundManager>.GetInstance().PlayCancel();
		}

		// 遅延させて呼ぶ.
		this.StartCoroutine(PressedButtonTask(sortType));
	}


	/// <summary>
	/// Pressed the button task.
	/// </summary>
	/// <returns>The button task.</returns>
	/// <param name="sortType">Sort type.</param>
	private IEnumerator PressedButtonTask(eMonsterSortType sortType)
	{
		// Waiting one frame lets the decide or cancel sound start and the button's own up event
		// finish before the handler runs, which may hide or swap this dialog.
		yield return null;

		// With no handler set, a press only plays a sound and is otherwise ignored.
		if (this.onPressedButtonHandler != null) {
			this.onPressedButtonHandler(sortType);
		}
	}


	/// <summary>
	/// Enables the button collider.
	/// </summary>
	private void EnableButtonCollider()
	{
		hpButton.collider2D.enabled = true;
		attackButton.collider2D.enabled = true;
		idButton.collider2D.enabled = true;
		rarityButton.collider2D.enabled = true;
		tribeButton.collider2D.enabled = true;
		attributeButton.collider2D.enabled = true;
		closeButton.collider2D.enabled = true;
		bpButton.collider2D.enabled = true;
	}


	/// <summary>
	/// Disables the button collider.
	/// </summary>
	private void DisableButtonCollider()
	{
		hpButton.collider2D.enabled = false;
		attackButton.collider2D.enabled = false;
		idButton.collider2D.enabled = false;
		rarityButton.collider2D.enabled = false;
		tribeButton.collider2D.enabled = false;
		attributeButton.collider2D.enabled = false;
		closeButton.collider2D.enabled = false;
		bpButton.collider2D.enabled = false;
	}


	/// <summary>
	/// Show the specified finishedEvent and hashTag.
	/// </summary>
	/// <param name="finishedEvent">Finished event.</param>
	/// <param name="hashTag">Hash tag.</param>
	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);

		// アニメーション開始.
		this.animatorPlayer.Play(0);
		// The finish callback is replaced rather than added to, so only the latest Show or Hide
		// completion fires; Hide later overwrites this one.
		this.animatorStateChecker.OnFinishedEvent = DialogShowFinish;

		// アクティブにする.
		this.gameObject.SetActive(true);
	}


	/// <summary>
	/// Dialogs the show finish.
	/// </summary>
	private void DialogShowFinish()
	{
		// 遷移完了.
		this.EnableButtonCollider();
		// Colliders are enabled before ShowFinish so the buttons accept input as soon as the
		// dialog reports itself shown, and not while the opening animation is still running.
		this.ShowFinish();
	}


	/// <summary>
	/// Shows the update.
	/// </summary>
	/// <param name="deltaTime">Delta time.</param>
	protected override void ShowUpdate(float deltaTime)
	{
		// 特に何もしない.
	}


	/// <summary>
	/// Hide the specified finishedEvent and hashTag.
	/// </summary>
	/// <param name="finishedEvent">Finished event.</param>
	/// <param name="hashTag">Hash tag.</param>
	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);

		// Colliders go off before the closing animation starts so a second press cannot queue
		// another handler call while the dialog is leaving.
		this.DisableButtonCollider();

		// アニメーション開始.
		this.animatorPlayer.Play(1);
		// HideFinish is reported only when the closing animation ends, not when Hide returns.
		animatorStateChecker.OnFinishedEvent = DialogHideFinish;
	}


	/// <summary>
	/// Dialogs the hide finish.
	/// </summary>
	private void DialogHideFinish()
	{
		// 遷移完了.
		this.HideFinish();
	}


	/// <summary>
	/// Hides the update.
	/// </summary>
	/// <param name="deltaTime">Delta time.</param>
	protected override void HideUpdate(float deltaTime)
	{
		// 特に何もしない.
	}
}
