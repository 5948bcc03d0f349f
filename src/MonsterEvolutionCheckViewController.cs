/*
 * Shows the confirmation screen for an evolution: the current monster, a preview of the evolved
 * monster, up to five material icons and the price. Yes and No taps go to handlers that the caller
 * supplies. Awake fetches the two status controllers from their sub-view prefabs, copies layers,
 * hooks the buttons and silences the particle emitter. SetEvolutionData must run after Awake, and
 * it sets the base monster first because the evolution preview reads from it. Show and Hide play
 * animator states 0 and 1 and finish only when the state checker reports that the animation has
 * ended.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterEvolutionCheckViewController : UIViewController
{
	/// <summary>今回の進化図鑑部Prefab</summary>
	[SerializeField]
	private UISubViewPrefab baseMonsterStatus;
	/// <summary>進化後の進化図鑑部Prefab</summary>
	[SerializeField]
	private UISubViewPrefab evolutionMonsterStatus;
	
	/// <summary>素材のレイアウター</summary>
	[SerializeField]
	private UISubViewPrefabList materialLayouter;
	
	/// <summary>値段</summary>
	[SerializeField]
	private tk2dTextMesh priceText;
	
	/// <summary>「する」ボタン</summary>
	[SerializeField]
	private tk2dButtonPhysics2D positiveButton;
	/// <summary>「しない」ボタン</summary>
	[SerializeField]
	private tk2dButtonPhysics2D negativeButton;
	
	/// <summary>
	/// Particle effect that is on only while the view is showing: Awake and Hide turn it off and
	/// clear it, and Show turns it on.
	/// </summary>
	[SerializeField]
	private ParticleSystem evolutionMonsterEmmiter;

	/// <summary>アニメーションプレイヤー</summary>
	[SerializeField]
	private AnimatorPlayer animatorPlayer;
	/// <summary>アニメーションステートチェッカー</summary>
	[SerializeField]
	private AnimatorStateChecker animatorStateChecker;
	
	/// <summary>今回の進化の図鑑部</summary>
	private MonsterTeamMemberController baseMonsterController;
	/// <summary>今回の進化表示部の図鑑</summary>
	private MonsterTeamMemberController evolutionMonsterController;
	
	/// <summary>今回の進化モンスターの図鑑</summary>
	private InventoryModel baseMonster;
	/// <summary>進化先モンスターの図鑑</summary>
	private InventoryModel evolutionMonster;
	
	/// <summary>Yesボタンタップハンドラ</summary>
	private System.Action OnPressedPositiveButtonHandler;
	/// <summary>Noボタンタップハンドラ</summary>
	private System.Action OnPressedNegativeButtonHandler;
	
	/// <summary>Awake</summary>
	protected override void Awake()
	{
		// コントローラを抽出
		this.baseMonsterController = this.baseMonsterStatus.Instance.GetComponent<MonsterTeamMemberController>();
		// Only the GetComponent result from each prefab instance is kept; both controllers are
		// needed by SetBaseMonster and SetEvolutionMonster.
		this.evolutionMonsterController = this.evolutionMonsterStatus.Instance.GetComponent<MonsterTeamMemberController>();
		// Each instance root takes its holder's layer; unlike the material layouter below, its
		// children are not changed.
		this.baseMonsterController.gameObject.layer = this.baseMonsterStatus.gameObject.layer;
		this.evolutionMonsterController.gameObject.layer = this.evolutionMonsterStatus.gameObject.layer;
		
		// タップハンドラを登録
		this.positiveButton.ButtonUpEvent += OnPressedPositiveButton;
		// Awake runs once per object, so each button gets a single subscription.
		this.negativeButton.ButtonUpEvent += OnPressedNegativeButton;
		
		// Pushes the layouter's layer down to every material icon beneath it.
		ChangeLayerRecursively(materialLayouter.transform);
		
		// Without this, particles could be visible before the first Show.
		ClearEmitter();
		
		// ベースAwake
		base.Awake();
	}
	
	/// <summary>
	/// Depth-first walk that sets each child to its direct parent's layer. The parent is always set
	/// before its children are visited, so the root's layer reaches every descendant. For example,
	/// with a root on layer 5, each child becomes 5 and then each grandchild copies that 5.
	/// </summary>
	private void ChangeLayerRecursively(Transform root)
	{
		foreach(Transform child in root)
		{
			child.gameObject.layer = root.gameObject.layer;
			if(child.transform.childCount > 0)
			{
				ChangeLayerRecursively(child);
			}
		}
	}
	
	/// <summary>進化データをセットする</summary>
	/// <param name="baseModel">ベースモデル</param>
	/// <param name="evolutionID">進化後モンスターID</param>
	/// <param name="master">進化マスター</param>
	/// <param name="materialPraimaryIDs">素材モンスターのIDリスト</param>
	public void SetEvolutionData(InventoryModel baseModel, int evolutionID, EvolutionMaster master, List<InventoryModel> materialPraimaryIDs, int price)
	{
		// ベースをセット
		SetBaseMonster(baseModel);
		// 進化先をセット
		SetEvolutionMonster(evolutionID);
		// 進化素材をセット
		SetMaterialMonsters(master, materialPraimaryIDs);
		// 値段表示をセット
		SetPriceText(price);
	}
	
	/// <summary>進化ベースモンスターのセット</summary>
	/// <param name="monster">進化ベースモンスターのモデル</param>
	private void SetBaseMonster(InventoryModel monster)
	{
		// Must be stored before SetEvolutionMonster, which reads the base monster's Level, Plus,
		// BP, SkillRank and AttributeLevel.
		baseMonster = monster;
		baseMonsterController.SetMonster(baseMonster.Instance);
	}
	
	/// <summary>進化モンスターのセット</summary>
	/// <param name="monsterID">進化モンスターID</param>
	private void SetEvolutionMonster(int monsterID)
	{
		MonsterModelMaster monsterMaster = PlayerManager.GetMonsterMaster(monsterID);
		// The total exp for the next level of the target ID at the base's current level, so the
		// preview keeps the base's level position.
		var monsterNextLevelExp = MonsterFactory.GetInstance().GetNextLevelTotalExp(monsterID, baseMonster.Instance.Level);
		
		// Plus, BP, skill rank and attribute level carry over from the base unchanged.
		MonsterModel monster = MonsterModel.Factory(monsterMaster, monsterNextLevelExp, baseMonster.Plus, baseMonster.BP, baseMonster.SkillRank, baseMonster.AttributeLevel);
		evolutionMonsterController.SetMonster(monster);
	}
	
	/// <summary>素材モンスターのセット</summary>
	/// <param name="master">進化マスター</param>
	/// <param name="materialPrimaryIDs">素材モンスターのIDリスト</param>
	private void SetMaterialMonsters(EvolutionMaster master, List<InventoryModel> materialPrimaryIDs)
	{
		// One (material monster ID, matched primary ID) pair per slot, where 0 means unmatched. It
		// is a list rather than a dictionary so that a repeated material ID gets a separate slot.
		// The y.Value assignment below sticks inside foreach only because Pair is a reference
		// type.
		var dict = new List<Pair<int, int>>(); 
		dict.Add(new Pair<int, int>(master.Material1, 0));
		dict.Add(new Pair<int, int>(master.Material2, 0));
		dict.Add(new Pair<int, int>(master.Material3, 0));
		dict.Add(new Pair<int, int>(master.Material4, 0));
		dict.Add(new Pair<int, int>(master.Material5, 0));
		
		// Greedy match: each supplied material fills the first unmatched slot with the same
		// monster ID, and the break stops it from filling a second slot. For example, if slots 1
		// and 2 both need ID 42 and the materials have primary IDs 7 and 9, slot 1 gets 7 and slot
		// 2 gets 9. Materials with no matching slot are dropped.
		foreach(var x in materialPrimaryIDs)
		{
			foreach(var y in dict)
			{
				if(y.Value == 0 && y.Key == x.MonsterID)
				{
					y.Value = x.PrimaryID;
					break;
				};
			}
		}
		
		foreach(GameObject obj in materialLayouter.InstanceList)
		{
			obj.SetActive(false);
		}
		
		// Counts only the non-empty slots, so the icons pack to the front: if Material2 is 0,
		// slots 1 and 3 fill instances 0 and 1. InstanceList needs at least as many entries as
		// there are non-zero materials.
		int index = 0;
		foreach(Pair<int, int> p in dict)
		{
			// IDがないスロットならスキップ
			if(p.Key == 0)
			{
				continue;
			}
			
			GameObject instance = materialLayouter.InstanceList[index];
			instance.SetActive(true);
			
			MonsterIconAndOptionsController controller = instance.GetComponent<MonsterIconAndOptionsController>();
			// 素材モンスターのプライマリIDが0、もしくは所持していないIDなら
			if((p.Value == 0) || !PlayerManager.GetInstance().PlayerModel.Inventories.ContainsKey(p.Value))
			{
				MonsterModel model = MonsterFactory.GetInstance().BuildMonsterModel(p.Key, 0, 0, 0, 1, 0);
				controller.SetMonsterData(model);
				controller.Disable();
				controller.SetLevelTextEnabled(false);
				controller.SetUnfocusedEnabled(true);
			}
			else
			{
				// Owned materials show their real inventory model, undimmed.
				MonsterModel model = PlayerManager.GetInstance().PlayerModel.Inventories[p.Value].Instance;
				controller.SetMonsterData(model);
				controller.SetUnfocusedEnabled(false);
			}
			
			index++;
		}
	}

	/// <summary>値段をセットする</summary>
	/// <param name="price">値段</param>
	private void SetPriceText(int price)
	{
		priceText.text = GameDefines.GetGoldString(price);
	}
	
	/// <summary>Yesボタンタップハンドラをセットする</summary>
	/// <param name="handler">ハンドラ</param>
	public void SetPressedPositiveButtonHandler(System.Action handler)
	{
		// Replaces any earlier handler. When it is null, a tap still plays the sound but nothing
		// else happens.
		OnPressedPositiveButtonHandler = handler;
	}

	/// <summary>Noボタンタップハンドラをセットする</summary>
	/// <param name="handler">ハンドラ</param>
	public void SetPressedNegativeButtonHandler(System.Action handler)
	{
		OnPressedNegativeButtonHandler = handler;
	}

	/// <summary>Yesボタンタップ時</summary>
	/// <param name="button">タップしたボタン</param>
	private void OnPressedPositiveButton(tk2dButtonPhysics2D button)
	{
		// The sound plays before the handler and even when there is no handler.
		SoundManager.GetInstance().PlayDecide();
		if(OnPressedPositiveButtonHandler != null)
		{
			OnPressedPositiveButtonHandler.Invoke();
		}
	}
	
	/// <summary>Noボタンタップ時</summary>
	/// <param name="button">タップしたボタン</param>
	private void OnPressedNegativeButton(tk2dButtonPhysics2D button)
	{
		SoundManager.GetInstance().PlayCancel();
		if(OnPressedNegativeButtonHandler != null)
		{
			OnPressedNegativeButtonHandler.Invoke();
		}
	}
	
	/// <summary>Show開始(オーバーライド可)</summary>
	/// <param name="finishedEvent">終了コールバック</param>
	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		// Overwriting OnFinishedEvent means only the latest Show or Hide receives the finish
		// callback.
		base.Show(finishedEvent, hashTag);
		
		// アニメーション開始
		// tk2dSpriteのAlpha変更アニメーションと、BG以外にカラーフェード
		this.animatorPlayer.Play(0);

		// アニメーション終了イベント通知受け取りの設定
		this.animatorStateChecker.OnFinishedEvent = OnFinishedShowAnimation;
		
		evolutionMonsterEmmiter.enableEmission = true;
	}
	
	/// <summary>Show終了時のアニメーション</summary>
	private void OnFinishedShowAnimation()
	{
		// Show終了
		ShowFinish();
	}
	
	/// <summary>Hide開始(オーバーライド可)</summary>
	/// <param name="finishedEvent">終了コールバック</param>
	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);

		// アニメーション開始
		// tk2dSpriteのAlpha変更アニメーションと、BG以外にカラーフェード
		this.animatorPlayer.Play(1);
		
		// アニメーション終了イベント通知受け取りの設定
		this.animatorStateChecker.OnFinishedEvent = OnFinishedHideAnimation;
		
		// Particles stop as soon as hiding starts, not when the hide animation ends.
		ClearEmitter();
	}
	
	/// <summary>
	/// Disabling emission stops new particles, and Clear removes the ones already alive.
	/// </summary>
	private void ClearEmitter()
	{
		evolutionMonsterEmmiter.enableEmission = false;
		evolutionMonsterEmmiter.Clear();
	}

	/// <summary>Hide終了時のアニメーション</summary>
	private void OnFinishedHideAnimation()
	{
		// Hide終了
		HideFinish();
	}
}
