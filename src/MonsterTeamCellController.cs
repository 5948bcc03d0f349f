/*
 * Shows one team in the team list. SetTeamIndex picks the team and sets its one-based label, and
 * OnEnable fills four member slots from the player's team list at that index, wiring each member's
 * touch check and callbacks back to this cell. Member presses go through ToOrganize, which drops
 * them while touch is disabled, and info requests are forwarded to OpenMonsterInfoTab. Because
 * slots are filled only on enable, SetTeamIndex has to run before the cell is enabled for the
 * slots to match the label.
 */
using UnityEngine;

/// <summary>
/// チーム構成画面の中に表示する、チームのセルを動かすコントローラ。
/// </summary>
public class MonsterTeamCellController : UIScrollCellController
{
	[SerializeField]
	private UISubViewPrefabList layouter;	// チーム編成時、モンスターを配置する親ビュー

	[SerializeField]
	private tk2dTextMesh teamName;	// チーム名を表示するテキスト

	[SerializeField]
	private GameObject dummyObjecet;	// ダミー座標用ゲームオブジェクト

	private AnimatorPlayer animatorPlayer;	// アニメーションプレイヤー

	public System.Action<int> OnPressedMonster;	// モンスターのアイコンを押した時のイベント

	public System.Action<MonsterModel> OpenMonsterInfoTab;	// モンスタ編集画面にボタンが押された時のイベント

	private int pageIndex;	// セルが示すチームのインデックス

	protected override void Awake()
	{
		base.Awake();
		animatorPlayer = gameObject.GetComponent<AnimatorPlayer>();
		// The base class's position key is replaced by the dummy object's key.
		positionKey = dummyObjecet.GetComponent<PositionAnimationKey>();
	}

	protected override void Start()
	{
		base.Start();
	}

	void OnEnable()
	{
		var playerModelmaster = AbstractManager<PlayerManager>.GetInstance().PlayerModel;
		// Without loaded player data the slots are left as they were.
		if(playerModelmaster == null || playerModelmaster.TeamList == null)
		{
			return;
		}
		// モンスターを全て配置する
		TeamInventoryModel tmi = AbstractManager<PlayerManager>.GetInstance().PlayerModel.TeamList [pageIndex];
		PlayerModelMaster pm = AbstractManager<PlayerManager>.GetInstance().PlayerModel;
		// Exactly four slots are filled, so the layouter and the team's ID list each need at least
		// four entries.
		for (int j = 0; j < 4; j++)
		{
			var instance = layouter.InstanceList [j];
			var component = instance.GetComponent<MonsterTeamMemberController>();
			component.IsTouchEnabled = IsScrollingView;
			component.OpenOrganaizeView = ToOrganize;
			component.OpenMonsterInfoTab = OpenMonsterInfo;
			var id = tmi.PrimaryIds [j];
			// An ID not found in the inventories leaves that slot empty.
			if (pm.Inventories.ContainsKey (id)) {
				component.SetMonster (pm.Inventories [id].Instance);
			} else {

				component.SetMonster (null);
			}
		}
	}


	/// <summary>
	/// ビューがスクロール中かどうか
	/// </summary>
	private bool IsScrollingView()
	{
		return IsScrolliTouchEnabled();
	}

	/// <summary>
	/// モンスターの詳細ページへ遷移
	/// </summary>
	/// <param name="monster">Monster.</param>
	private void OpenMonsterInfo(MonsterModel monster)
	{
		if(OpenMonsterInfoTab!=null)
		{
			OpenMonsterInfoTab(monster);
		}
	}

	/// <summary>
	/// セルが示すチームを決める
	/// </summary>
	/// <param name="index">Index.</param>
	public void SetTeamIndex(int index)
	{
		pageIndex = index;
		// Example: index 0 shows "チーム1".
		teamName.text = "チーム"+(pageIndex+1);
	}

	/// <summary>
	/// チームのアイコンを押したときのイベント
	/// </summary>
	/// <param name="tagID">Tag I.</param>
	public void ToOrganize(int tagID)
	{
		// Presses while the view's touch is not enabled (scrolling) are dropped, so a scroll does not open organize.
		if(!IsScrolliTouchEnabled())
		{
			return;
		}
		if(OnPressedMonster!=null)
		{
			// The sound plays only when a listener exists to receive the press.
			AbstractManager<SoundManager>.GetInstance().PlayDecide();
			OnPressedMonster(tagID);
		}
	}

	/// <summary>
	/// 表示座標を作るためのダミーを動かす。
	/// </summary>
	public void SetDummyPosition(int index)
	{
	}

	public override void Show()
	{
		base.Show();
		animatorPlayer.Play(0);
	}

	public override void Hide()
	{
		animatorPlayer.Play(1);
		base.Hide();
	}
}
