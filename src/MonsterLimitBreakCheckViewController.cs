/*
 * Shows the confirmation screen for a limit break: the base monster's details, one material icon
 * per required copy, and the price. Yes and No taps play a sound and then call handlers set by the
 * caller. SetLimitBreakData must run after Awake and sets the base first, because
 * SetMaterialMonsters removes the base from each candidate list. Show and Hide play animator
 * states 0 and 1 and finish when the state checker fires.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MonsterLimitBreakCheckViewController : UIViewController
{
	/// <summary>現在の限界突破部Prefab</summary>
	[SerializeField]
	private UISubViewPrefab baseMonsterStatus;

	/// <summary>素材のレイアウター</summary>
	[SerializeField]
	private UISubViewPrefabList materialLayouter;
	
	/// <summary>「する」ボタン</summary>
	[SerializeField]
	private tk2dButtonPhysics2D positiveButton;
	/// <summary>「しない」ボタン</summary>
	[SerializeField]
	private tk2dButtonPhysics2D negativeButton;

	[SerializeField]
	private tk2dTextMesh priceText;
	
	/// <summary>アニメーションプレイヤー</summary>
	[SerializeField]
	private AnimatorPlayer animatorPlayer;
	/// <summary>アニメーションステートチェッカー</summary>
	[SerializeField]
	private AnimatorStateChecker animatorStateChecker;
	
	/// <summary>ベースのモンスター詳細コントローラ</summary>
	private MonsterDescriptionViewController baseDescription;
	
	/// <summary>ベースモンスター</summary>
	private InventoryModel baseMonster;
	
	/// <summary>Yesボタンタップハンドラ</summary>
	private System.Action OnPressedPositiveButtonHandler;
	/// <summary>Noボタンタップハンドラ</summary>
	private System.Action OnPressedNegativeButtonHandler;
	
	/// <summary>Awake</summary>
	protected override void Awake()
	{
		// コントローラを抽出
		this.baseDescription = baseMonsterStatus.Instance.GetComponent<MonsterDescriptionViewController>();

		// Gives every icon under the layouter the layouter's own layer.
		ChangeLayerRecursivery(this.materialLayouter.transform);

		// タップハンドラを登録
		this.positiveButton.ButtonUpEvent += OnPressedPositiveButton;
		this.negativeButton.ButtonUpEvent += OnPressedNegativeButton;
		
		// ベースAwake
		base.Awake();
	}
	
	/// <summary>
	/// Sets each child to its parent's layer before recursing, so the root's layer reaches all
	/// descendants.
	/// </summary>
	private void ChangeLayerRecursivery(Transform root)
	{
		foreach (Transform child in root)
		{
			child.gameObject.layer = root.gameObject.layer;
			if (child.transform.childCount > 0)
			{
				ChangeLayerRecursivery(child);
			}
		}
	}
	
	/// <summary>限界突破データをセットする</summary>
	/// <param name="baseModel">ベースモデル</param>
	/// <param name="materialIds">素材モンスターのIDリスト</param>
	public void SetLimitBreakData(InventoryModel baseModel, int[] materialIds, int price)
	{
		// ベースをセット
		SetBaseMonster(baseModel);
		// 素材をセット
		SetMaterialMonsters(materialIds);
		// 値段表示をセット
		SetPriceText(price);
	}
	
	/// <summary>ベースモンスターのセット</summary>
	/// <param name="monster">ベースモンスターのモデル</param>
	private void SetBaseMonster(InventoryModel monster)
	{
		baseMonster = monster;
		baseDescription.SetMonster(baseMonster.Instance);
	}

	/// <summary>素材モンスターのセット</summary>
	/// <param name="materialIDs">素材モンスターのIDリスト</param>
	private void SetMaterialMonsters(int[] materialIDs)
	{
		// Maps each material ID to how many copies it requires, skipping 0. The ContainsKey check
		// means each distinct ID is counted once: [3, 3, 8, 0] gives {3: 2, 8: 1}.
		Dictionary<int, int> dict = new Dictionary<int, int>();
		foreach(int i in materialIDs)
		{
			if (i != 0)
			{
				int id = i;
				if(!dict.ContainsKey(id))
				{
					int count = materialIDs.Count(p => p == id);
					dict.Add(id, count);
				};
			}
		}
		
		foreach(GameObject obj in this.materialLayouter.InstanceList)
		{
			obj.SetActive(false);
		}
		
		int index = 0;
		foreach(KeyValuePair<int, int> kvp in dict)
		{
			// The candidates for this ID, minus the base monster so the base can never count as
			// its own material.
			var list = PlayerManager.GetInstance().GetUsableMaterialMonsterList(kvp.Key);
			list.Remove(baseMonster);	//ベースモンスターがあれば消す

			var num = list.Count;
			
			// One icon per required copy. The first num copies, where num is how many the player
			// can use, are undimmed and the rest stay dimmed. For example, needing 3 with 2 owned
			// leaves icons 0 and 1 bright and icon 2 dim.
			for (int i = 0; i < kvp.Value; i++)
			{
				MonsterModel model = MonsterFactory.GetInstance().BuildMonsterModel(kvp.Key, 0, 0, 0, 1, 0);
				// The index runs across all IDs, so InstanceList needs at least as many entries as
				// the total required count.
				GameObject instance = materialLayouter.InstanceList[index];
				instance.SetActive(true);
				MonsterIconAndOptionsController controller = instance.GetComponent<MonsterIconAndOptionsController>();
				controller.SetMonsterData(model);
				controller.Disable();
				controller.SetLevelTextEnabled(false);
				// Every icon starts dimmed; the check below undims the copies that are covered.
				controller.SetUnfocusedEnabled(true);
				
				//所持数未満はリリース対象にしておく
				if (i < num)
				{
					controller.SetUnfocusedEnabled(false);
				}

				index++;
			}
		}
	}

	/// <summary>値段をセットする</summary>
	/// <param name="price">値段</param>
	private void SetPriceText(int price)
	{
		// Formatting is left to GameDefines.GetGoldString.
		priceText.text = GameDefines.GetGoldString(price);
	}
	
	/// <summary>Yesボタンタップハンドラをセットする</summary>
	/// <param name="handler">ハンドラ</param>
	public void SetPressedPositiveButtonHandler(System.Action handler)
	{
		// Replaces any earlier handler; with null, a tap only plays the sound.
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
		// The sound plays whether or not a handler is set.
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
		base.Show(finishedEvent, hashTag);
		
		// アニメーション開始
		// tk2dSpriteのAlpha変更アニメーションと、BG以外にカラーフェード
		this.animatorPlayer.Play(0);

		// アニメーション終了イベント通知受け取りの設定
		this.animatorStateChecker.OnFinishedEvent = OnFinishedShowAnimation;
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
	}
	
	/// <summary>Hide終了時のアニメーション</summary>
	private void OnFinishedHideAnimation()
	{
		// Hide終了
		HideFinish();
	}
}
