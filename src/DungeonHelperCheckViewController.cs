/*
 * Confirms one chosen helper before a quest: SetHelperData fills in the helper's leader monster
 * and friend name, and Show and Hide play animator states 0 and 1, finishing when the state
 * checker reports the animation done. Either button plays a sound, hides the view and then passes
 * true (decide) or false (back) with the stored helper to SelectedHandler.
 */
using System;
using UnityEngine;

/// <summary>
/// クエスト出発前のヘルパー確認画面.
/// </summary>
public class DungeonHelperCheckViewController : UIViewController
{
	[SerializeField] UISubViewPrefab helperSubView = null;
	[SerializeField] tk2dButtonPhysics2D decideButton = null;
	[SerializeField] tk2dButtonPhysics2D backButton = null;
	[SerializeField] tk2dTextMesh friendName = null;

	/// <summary>
	/// Receives the choice together with the helper from SetHelperData; it is invoked without a
	/// null check, so it must be assigned before either button is pressed.
	/// </summary>
	public Action<bool, FriendMaster> SelectedHandler;

	private AnimatorPlayer animatorPlayer;
	private AnimatorStateChecker stateChecker;

	private FriendMaster targetHelper;

	private MonsterTeamMemberController helperMonster;

	protected override void Awake()
	{
		base.Awake();
		this.animatorPlayer = this.GetComponent<AnimatorPlayer>();
		this.stateChecker = this.gameObject.ReliableGetComponent<AnimatorStateChecker>();
		this.helperMonster = this.helperSubView.Instance.GetComponent<MonsterTeamMemberController>();
	}

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps one handler per button across repeated
	/// activations.
	/// </summary>
	private void OnEnable()
	{
		this.decideButton.ButtonPressedEvent += OnDecide;
		this.backButton.ButtonPressedEvent += OnBack;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		this.decideButton.ButtonPressedEvent -= OnDecide;
		this.backButton.ButtonPressedEvent -= OnBack;
	}

	private void OnDecide(tk2dButtonPhysics2D button)
	{
		AbstractManager<SoundManager>.GetInstance().PlayDecide();
		// The handler call is passed as the hide's finished event rather than made at once.
		this.Hide(() => this.SelectedHandler(true, this.targetHelper));
	}

	private void OnBack(tk2dButtonPhysics2D button)
	{
		AbstractManager<SoundManager>.GetInstance().PlayCancel();
		this.Hide(() => this.SelectedHandler(false, this.targetHelper));
	}

	public void SetCamera(Camera _camera)
	{
		this.decideButton.viewCamera = _camera;
		this.backButton.viewCamera = _camera;
	}

	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);
		this.animatorPlayer.Play(0);
		// This replaces any earlier callback, so only the most recent Show or Hide decides which
		// finish method runs.
		this.stateChecker.OnFinishedEvent = () => this.ShowFinish();
	}

	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);
		this.animatorPlayer.Play(1);
		this.stateChecker.OnFinishedEvent = () => this.HideFinish();
	}

	public void SetHelperData(FriendMaster helper)
	{
		this.targetHelper = helper;
		this.helperMonster.SetMonster(helper.Leader.Instance);
		this.helperMonster.gameObject.SetActive(true);
		this.friendName.text = helper.Name;
	}
}
