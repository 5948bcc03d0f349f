/*
 * Sell screen where the player taps cells in a monster box to build an ordered selection of up to
 * SellMonsterMax inventory monsters. Each selected monster is marked on its cell with a number and
 * shown as an icon in a row of slots, with a running count and price. The order of selectMonsters
 * decides both numbers and slots: entry i has cell number i + 1 and sits in slot i. Taps, sorts
 * and reshows all keep this in step. Pressing sell hands the selection to the confirmation
 * subview, whose OnSuccessedSell callback empties the selection and redisplays the box.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class MonsterSellViewController : UIViewController
{
	/// <summary>
	/// Limits the selection in OnPressedMonster and is shown as the denominator of the count text.
	/// </summary>
	private const int SellMonsterMax = 10;
	
	[SerializeField]
	private UISubViewPrefab monsterBoxMiniSubView = null;
	
	[SerializeField]
	private UISubViewPrefab sellCheckedSubView = null;
	
	[SerializeField]
	private tk2dButtonPhysics2D sellButton = null;
	
	[SerializeField]
	private UISubViewPrefabList sellMonsterList = null;
	
	[SerializeField]
	private tk2dTextMesh sellCountText = null;
	
	[SerializeField]
	private tk2dTextMesh sellPriceText = null;
	
	private MonsterBoxViewController monsterBoxViewController = null;
	private MonsterSellCheckViewController sellCheckViewController = null;
	
	/// <summary>
	/// Ordered selection that Show does not clear, so it survives hiding and showing again; it is
	/// emptied only by ResetSelectList or a completed sale.
	/// </summary>
	private List<InventoryModel> selectMonsters = null;
	private List<MonsterIconController> monsterIconControllers = null;

	protected override void Awake()
	{
		monsterBoxViewController = monsterBoxMiniSubView.Instance.GetComponent<MonsterBoxViewController>();
		monsterBoxViewController.ButtonUpEvent = OnPressedMonster;
		monsterBoxViewController.SortFinishedEvent = OnFinishedSortMonsterBox;
		sellButton.ButtonPressedEvent += OnPressedSell;
		sellButton.viewCamera = monsterBoxViewController.RenderCamera;

		sellCheckViewController = sellCheckedSubView.Instance.GetComponent<MonsterSellCheckViewController>();
		sellCheckViewController.OnSuccessedSell = OnSuccessSell;

		selectMonsters = new List<InventoryModel>();
		monsterIconControllers = new List<MonsterIconController>();
		// OnPressedMonster indexes these slots up to SellMonsterMax - 1, so the list needs at
		// least that many instances.
		for (int i = 0; i < sellMonsterList.InstanceList.Count; i++)
		{
			monsterIconControllers.Add(sellMonsterList.InstanceList[i].GetComponent<MonsterIconController>());
			monsterIconControllers[i].gameObject.SetActive(false);
		}

		base.Awake();
	}

	private void OnFinishedSortMonsterBox()
	{
		// A sort can rebuild or reorder cells, so the unsellable cells are dimmed again and
		// selection numbers are reapplied.
		UnfocusMonsterIcon();
		RenumberedSelectedMonster();
	}

	private void UnfocusMonsterIcon()
	{
		foreach (var monster in monsterBoxViewController.CellDictByInventoryIDs.Values)
		{
			// Cells whose monster the player manager reports as not sellable are dimmed; this loop
			// never undims a cell.
			if (!AbstractManager<PlayerManager>.GetInstance().CanSelectSellMonster(monster.CellMonster.PrimaryID))
			{
				monster.UnfocusedEnabled();
			}
		}
	}

	public void ResetSelectList()
	{
		selectMonsters.Clear();
	}

	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		monsterBoxViewController.Show(finishedEvent, 0);
		// Clear hides every slot and cell number; the loop below then shows again the slots of any
		// selection kept from before.
		Clear();
		// リストが復元されていたら選択済みを復元
		for (int i = 0; i < selectMonsters.Count; i++)
		{
			monsterIconControllers[i].SetIcon(selectMonsters[i].MonsterID, 0);
			monsterIconControllers[i].gameObject.SetActive(true);
		}
		// チェック番号振りなおし
		RenumberedSelectedMonster();

		SetSellCountText(selectMonsters.Count);
		
		base.Show(finishedEvent, hashTag);
		// Finishes at once, without waiting for the box's show to complete.
		ShowFinish();
	}
	
	private void OnSuccessSell()
	{
		selectMonsters.Clear();
		Clear();
		monsterBoxViewController.Show(null, 0);
	}

	private void Clear()
	{
		foreach (var monster in monsterBoxViewController.CellDictByInventoryIDs.Values)
		{
			monster.DisableSelectIndex();
		}
		SetSellCountText(0);

		foreach (var iconController in monsterIconControllers)
		{
			iconController.gameObject.SetActive(false);
		}
		UnfocusMonsterIcon();
	}

	private void OnPressedMonster(int tagID, MonsterCellController monster)
	{
		var cellMonster = monster.CellMonster;
		if (!AbstractManager<PlayerManager>.GetInstance().CanSelectSellMonster(cellMonster.PrimaryID))
		{
			return;
		}

		// Tapping a selected monster deselects it; tapping an unselected one adds it if there is
		// room.
		if (selectMonsters.Contains(cellMonster))
		{
			AbstractManager<SoundManager>.GetInstance().PlayCancel();
			selectMonsters.Remove(cellMonster);
			monster.DisableSelectIndex();
			// After the removal the count has dropped, so this hides the last used slot. For
			// example, with 3 selected and the second removed, the count becomes 2 and slot 2 is
			// hidden; renumbering then writes the two remaining monsters into slots 0 and 1.
			monsterIconControllers[selectMonsters.Count].gameObject.SetActive(false);
			RenumberedSelectedMonster();
		}
		else
		{
			// With SellMonsterMax already selected, further taps on unselected monsters do nothing
			// and play no sound.
			if (selectMonsters.Count < SellMonsterMax)
			{
				AbstractManager<SoundManager>.GetInstance().PlayDecide();
				selectMonsters.Add(cellMonster);
				// The cell number is the count after adding, so the first pick shows 1 and fills
				// slot 0.
				monster.EnableSelectIndex(selectMonsters.Count);
				monsterIconControllers[selectMonsters.Count - 1].SetIcon(monster.CellMonster.MonsterID, 0);
				monsterIconControllers[selectMonsters.Count - 1].gameObject.SetActive(true);
			}
		}
		SetSellCountText(selectMonsters.Count);
	}

	private void RenumberedSelectedMonster()
	{
		for (int i = 0; i < selectMonsters.Count; i++)
		{
			// A selected monster with no cell in the box is skipped, so its cell number and slot
			// icon are not rewritten.
			if (monsterBoxViewController.CellDictByInventoryIDs.ContainsKey(selectMonsters[i].PrimaryID))
			{
				var monster = monsterBoxViewController.CellDictByInventoryIDs[selectMonsters[i].PrimaryID];
				monster.EnableSelectIndex(i + 1);
				monsterIconControllers[i].SetIcon(selectMonsters[i].MonsterID, 0);
			}
		}
	}
	
	private void OnPressedSell(tk2dButtonPhysics2D button)
	{
		AbstractManager<SoundManager>.GetInstance().PlayDecide();
		if (0 < selectMonsters.Count)
		{
			sellCheckViewController.SetSellMonster(selectMonsters.ToArray());
			sellCheckViewController.Show(null, 0);
		}
		else
		{
			// Scrolling stays disabled while the empty-selection notice is open and is enabled
			// again from its OK button.
			monsterBoxViewController.DisableScroll();
			var manager = AbstractManager<LocalizedTextManager>.GetInstance();
			var builder = new DialogBuilder();
			builder.SetMessage(manager.GetText("SELL_NO_SELECT_MONSTER"));
			builder.SetPositiveButton(manager.GetText("OK_TEXT"), () =>
			{ 	monsterBoxViewController.EnableScroll();
			});
			AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
		}
	}

	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		// If the confirmation panel is open, it is hidden first and the box afterwards, and
		// HideFinish runs only after both.
		if (sellCheckViewController.gameObject.activeInHierarchy)
		{
			sellCheckViewController.Hide(() =>
			{
				monsterBoxViewController.Hide(()=>{HideFinish();});
			});
		}
		else
		{
			monsterBoxViewController.Hide(()=>{HideFinish();});
		}
		
		base.Hide(finishedEvent, hashTag);
	}

	private void SetSellCountText(int selectCount)
	{
		// The localized format receives the count and the maximum, for example 3 and 10.
		sellCountText.text = string.Format(AbstractManager<LocalizedTextManager>.GetInstance().GetText("SELL_SELECT_COUNT"), selectCount, SellMonsterMax);
		if (0 < selectCount)
		{
			// The price uses the same CalcSellPrice as the confirmation panel; an empty selection
			// shows a zero price without calling it.
			sellPriceText.text = GameDefines.GetGoldString(GameDefines.CalcSellPrice(selectMonsters.ToArray()));
		}
		else
		{
			sellPriceText.text = GameDefines.GetGoldString(0);
		}
	}
}
