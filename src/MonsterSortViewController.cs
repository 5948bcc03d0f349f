using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Monster sort dialog.
/// </summary>
public class MonsterSortViewController : UIViewController
{
	/// <summary>
	/// Serialized references assigned in the inspector; Awake and the collider toggles dereference
	/// every one, so all thirteen must be set.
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
	private tk2dButtonPhysics2D favoriteButton = null;
	[SerializeField]
	private tk2dButtonPhysics2D levelButton = null;
	[SerializeField]
	private tk2dButtonPhysics2D rarityButton = null;
	[SerializeField]
	private tk2dButtonPhysics2D plusButton = null;
	[SerializeField]
	private tk2dButtonPhysics2D tribeButton = null;
	[SerializeField]
	private tk2dButtonPhysics2D inventoryButton = null;
	[SerializeField]
	private tk2dButtonPhysics2D closeButton = null;
	[SerializeField]
	private tk2dButtonPhysics2D attributeButton = null;
	[SerializeField]
	private tk2dButtonPhysics2D evolutionButton = null;
	[SerializeField]
	private tk2dButtonPhysics2D couplingButton = null;


	/// <summary>
	/// Receives the chosen sort type one frame after the press; holds at most one handler, and a
	/// later SetPressedButtonHandler replaces it.
	/// </summary>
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
		favoriteButton.ButtonUpEvent += OnPressedFavoriteButton;
		levelButton.ButtonUpEvent += OnPressedLevelButton;
		rarityButton.ButtonUpEvent += OnPressedRarityButton;
		plusButton.ButtonUpEvent += OnPressedPlusButton;
		tribeButton.ButtonUpEvent += OnPressedTribeButton;
		inventoryButton.ButtonUpEvent += OnPressedInventoryButton;
		attributeButton.ButtonUpEvent += OnPressedAttributeButton;
		evolutionButton.ButtonUpEvent += OnPressedEvolutionButton;
		couplingButton.ButtonUpEvent += OnPressedCouplingButton;
		closeButton.ButtonUpEvent += OnPressedCloseButton;

		// The animator components are taken from the dialog root, not from this object; without
		// them Show and Hide throw.
		this.animatorStateChecker = this.sortDialogRoot.GetComponent<AnimatorStateChecker>();
		this.animatorPlayer = this.sortDialogRoot.GetComponent<AnimatorPlayer>();

		// Handlers are attached before the base Awake runs.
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
	/// Raises the pressed favorite button event.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedFavoriteButton(tk2dButtonPhysics2D button)
	{
		this.PressedButton(eMonsterSortType.Favorite);
	}


	/// <summary>
	/// Raises the pressed level button event.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedLevelButton(tk2dButtonPhysics2D button)
	{
		this.PressedButton(eMonsterSortType.Level);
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
	/// Raises the pressed plus button event.
	/// </summary>
	/// <param name="button">Button.</param>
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
	/// Raises the pressed inventory button event.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedInventoryButton(tk2dButtonPhysics2D button)
	{
		// The inventory button sorts by GetIndex, not by a field named after the button.
		this.PressedButton(eMonsterSortType.GetIndex);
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
	/// Raises the pressed evolution button event.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedEvolutionButton(tk2dButtonPhysics2D button)
	{
		this.PressedButton(eMonsterSortType.Evolution);
	}


	/// <summary>
	/// Raises the pressed coupling button event.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedCouplingButton(tk2dButtonPhysics2D button)
	{
		this.PressedButton(eMonsterSortType.Coupling);
	}


	/// <summary>
	/// Raises the pressed close button event.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedCloseButton(tk2dButtonPhysics2D button)
	{
		// Close sends eMonsterSortType.Count with the cancel sound; the handler must treat Count
		// as a close with no sort chosen.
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
		// A one-frame delay lets the press event and sound finish before the handler can change or
		// hide this dialog.
		yield return null;
		
		if (this.onPressedButtonHandler != null) {
			this.onPressedButtonHandler(sortType);
		}
	}


	/// <summary>
	/// Enables the button collider.
	/// </summary>
	private void EnableButtonCollider()
	{
		// Every button added to this dialog must also be added here and in DisableButtonCollider,
		// or it stays clickable during the animations or dead after opening.
		hpButton.collider2D.enabled = true;
		attackButton.collider2D.enabled = true;
		idButton.collider2D.enabled = true;
		favoriteButton.collider2D.enabled = true;
		levelButton.collider2D.enabled = true;
		rarityButton.collider2D.enabled = true;
		plusButton.collider2D.enabled = true;
		tribeButton.collider2D.enabled = true;
		inventoryButton.collider2D.enabled = true;
		attributeButton.collider2D.enabled = true;
		evolutionButton.collider2D.enabled = true;
		couplingButton.collider2D.enabled = true;
		closeButton.collider2D.enabled = true;
	}


	/// <summary>
	/// Disables the button collider.
	/// </summary>
	private void DisableButtonCollider()
	{
		hpButton.collider2D.enabled = false;
		attackButton.collider2D.enabled = false;
		idButton.collider2D.enabled = false;
		favoriteButton.collider2D.enabled = false;
		levelButton.collider2D.enabled = false;
		rarityButton.collider2D.enabled = false;
		plusButton.collider2D.enabled = false;
		tribeButton.collider2D.enabled = false;
		inventoryButton.collider2D.enabled = false;
		attributeButton.collider2D.enabled = false;
		evolutionButton.collider2D.enabled = false;
		couplingButton.collider2D.enabled = false;
		closeButton.collider2D.enabled = false;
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
		// The single finish callback is overwritten on each Show and Hide, so only the transition
		// started last reports completion.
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

		// Input is cut before the close animation so no further sort choice can be sent while
		// hiding.
		this.DisableButtonCollider();

		// アニメーション開始.
		this.animatorPlayer.Play(1);
		// HideFinish waits for the closing animation to end.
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
