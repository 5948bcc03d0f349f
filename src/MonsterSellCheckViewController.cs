/*
 * Confirmation panel for selling a batch of inventory monsters. The caller passes the selection to
 * SetSellMonster, which fills the icon slots, notes whether any monster has rarity 3 or more or a
 * plus value, and shows the total price. Pressing the positive button either posts the sale at
 * once through Retry, or first shows a warning dialog whose confirm button calls Retry. On Success
 * the player's gold and inventory are updated and saved, and once the player acknowledges,
 * OnSuccessedSell runs and the panel hides. Button colliders are switched off in Hide and only
 * switched back on when the show animation finishes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MonsterSellCheckViewController : UIConnectionViewController
{
	[SerializeField]
	private tk2dButtonPhysics2D positiveButton = null;
	
	[SerializeField]
	private tk2dButtonPhysics2D negativeButton = null;
	
	[SerializeField]
	private UISubViewPrefabList sellMonsterList = null;
	
	[SerializeField]
	private tk2dTextMesh sellPriceText = null;

	/// <summary>
	/// Invoked after the player dismisses the success dialog and before this panel hides; the sell
	/// screen uses it to clear its selection and refresh the box.
	/// </summary>
	public System.Action OnSuccessedSell;
	
	// Components.
	private AnimatorStateChecker animatorStateChecker = null;
	/// <summary>
	/// One controller per slot instance of sellMonsterList, in list order; SetSellMonster pairs
	/// slot i with monster i.
	/// </summary>
	private List<MonsterIconAndOptionsController> iconControllerList = null;
	private AnimatorPlayer animatorPlayer;

	// Instances.
	private InventoryModel[] sellMonsters = null;

	// Flags.
	private bool rareExists = false;
	/// <summary>
	/// Both flags are recomputed by SetSellMonster and read by OnPressedPositive to decide which
	/// warning, if any, comes before the sale request.
	/// </summary>
	private bool plusExists = false;

	// Messages.
	protected override void Awake()
	{
		iconControllerList = new List<MonsterIconAndOptionsController>();
		animatorStateChecker = gameObject.ReliableGetComponent<AnimatorStateChecker>();
		
		// Slots are collected once, so the number of instances in sellMonsterList fixes how many
		// icons this panel can show.
		foreach (var instance in sellMonsterList.InstanceList)
		{
			iconControllerList.Add(instance.GetComponent<MonsterIconAndOptionsController>());
		}
		animatorPlayer = gameObject.GetComponent<AnimatorPlayer>();

		positiveButton.ButtonPressedEvent += OnPressedPositive;
		negativeButton.ButtonPressedEvent += OnPressedNegative;

		base.Awake();
	}

	// Interfaces.
	public void SetSellMonster(InventoryModel[] monsters)
	{
		// Reset on every call so a rare or plus monster from an earlier selection cannot trigger a
		// warning for this one.
		rareExists = false;
		plusExists = false;
		// Kept for Retry, which posts the IDs of this whole array. The price below is also
		// computed over the whole array, even if it holds more monsters than there are slots.
		sellMonsters = monsters;
		for (int i = 0; i < iconControllerList.Count; i++)
		{
			MonsterIconAndOptionsController iconController = iconControllerList[i];
			// For example, with 4 slots and 2 monsters, slots 0 and 1 show monsters 0 and 1, and
			// slots 2 and 3 are hidden.
			if (i < monsters.Length)
			{
				iconController.SetMonsterData(monsters[i].Instance);
				iconController.gameObject.SetActive(true);
				
				MonsterModelMaster monster = PlayerManager.GetMonsterMaster(monsters[i].MonsterID);
				if (3 <= monster.Rare)
				{
					rareExists = true;
				}
				if (monsters[i].Plus >= 1)
				{
					plusExists = true;
				}
			}
			else
			{
				iconController.gameObject.SetActive(false);
			}
		}
		// 売却額計算
		sellPriceText.text = GameDefines.GetGoldString(GameDefines.CalcSellPrice(monsters));
	}

	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		animatorPlayer.Play(0);
		// The animator's completion handler is replaced on each Show or Hide, so it runs the
		// finish step of whichever transition started last.
		animatorStateChecker.OnFinishedEvent = () =>
		{
		    EnableButtonCollider();
			ShowFinish();
		};
		
		base.Show(finishedEvent, hashTag);
	}
	
	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		// Input is turned off before the hide animation starts, so the buttons cannot be pressed
		// again while the panel closes.
		DisableButtonCollider();
		
		animatorPlayer.Play(1);
		animatorStateChecker.OnFinishedEvent = () =>
		{
			HideFinish();
		};
		
		base.Hide(finishedEvent, hashTag);
	}

	private void OnPressedPositive(tk2dButtonPhysics2D button)
	{
		AbstractManager<SoundManager>.GetInstance().PlayDecide();
		// The rare warning takes precedence: a selection with both rare and plus monsters shows
		// only the rare message, and a single confirmation then posts the sale.
		if (rareExists)
		{
			ShowWarningDialog(LocalizedTextManager.GetLocalizedText("SELL_RARE_MATERIALS"));
		}
		else if (plusExists)
		{
			ShowWarningDialog(LocalizedTextManager.GetLocalizedText("SELL_PLUS_MATERIALS"));
		}
		else
		{
			Retry();
		}
	}

	private void ShowWarningDialog(string text)
	{
		var builder = new DialogBuilder();
		builder.SetMessage(text);
		builder.SetPositiveButton(
			LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), 
			() =>
			{
				Retry();
			});
		// The negative button has no action, so declining just closes the dialog and no request is
		// sent.
		builder.SetNegativeButton(LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"), null);
		AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
	}
	
	private void OnPressedNegative(tk2dButtonPhysics2D button)
	{
		AbstractManager<SoundManager>.GetInstance().PlayCancel();
		Hide(null);
	}

	protected override void Retry()
	{
		var postData = new MonsterSellPost();
		postData.OnReceivedResponseEvent = OnReceivedPostResult;
		// Only the PrimaryID of each monster captured by the last SetSellMonster call is sent.
		postData.SetSellMonsterIds(sellMonsters.Select(a => a.PrimaryID).ToArray());
		
		WWWPost(postData, postData);
	}
	
	protected override void Success(WWWReceivedBaseModel received)
	{
		var received_postData = received as MonsterSellReceived;
		// Gold, the inventory list and the saved player data are all updated before the success
		// sound and dialog.
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.Gold = received_postData.Gold;
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.UpdateInventoryMonsterList(received_postData.MonsterList, true);
		AbstractManager<PlayerManager>.GetInstance().Save();		
		
		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE1222, false);
		
		var builder = new DialogBuilder();
		builder.SetMessage(AbstractManager<LocalizedTextManager>.GetInstance().GetText("MONSTER_SELL_SUCCESS_TEXT"));
		builder.SetPositiveButton(AbstractManager<LocalizedTextManager>.GetInstance().GetText("POSITIVE_TEXT"), () =>
		{
			OnSuccessedSell();
			Hide(null);
		});
		AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
	}
	
	protected override void Cancel()
	{ 
		Hide(null);
	}

	private void EnableButtonCollider()
	{
		if (positiveButton.collider2D != null)
		{
		    positiveButton.collider2D.enabled = true;
		}
		if (negativeButton.collider2D != null)
		{
		    negativeButton.collider2D.enabled = true;
		}
	}
	
	private void DisableButtonCollider()
	{
		if (positiveButton.collider2D != null)
		{
		    positiveButton.collider2D.enabled = false;
		}
		if (negativeButton.collider2D != null)
		{
		    negativeButton.collider2D.enabled = false;
		}
	}
}
