/*
 * Lets the player pick the base monster for a limit break from a monster box sub-view. After each
 * sort, monsters that PlayerManager says cannot be limit-broken are darkened, and tapping an
 * eligible one hands it to the partner select view and pushes that view. On the first visit the
 * help opens and a flag is saved; on later visits, a dialog appears when no eligible monster
 * exists. SetPartnerSelectViwe must be called before any tap.
 */
using UnityEngine;

public class MonsterLimitBreakBaseSelectViewController : UIViewController
{
	[SerializeField]
	private UISubViewPrefab monsterBoxView;

	[SerializeField]
	private HelpButtonController helpButton;
	
	private MonsterBoxViewController monsterBox;
	private MonsterLimitBreakPartnerSelectViewController partnerSelectController;

	/// <summary>
	/// Recomputed after each sort; ShowUpdate reads the value from the most recent one.
	/// </summary>
	private bool exists;
	
	protected override void Awake()
	{
		monsterBox = monsterBoxView.Instance.GetComponent<MonsterBoxViewController>();
		monsterBox.ButtonUpEvent = OnPressedMonster;
		monsterBox.SortFinishedEvent = OnFinishedSortMonsterBox;
		
		base.Awake();
	}

	public void SetPartnerSelectViwe(MonsterLimitBreakPartnerSelectViewController _partner)
	{
		partnerSelectController = _partner;
	}

	private void OnPressedMonster(int tagID, MonsterCellController monster)
	{
		// Taps on ineligible monsters are ignored, with no sound.
		if (!PlayerManager.GetInstance().CanSelectLimitBreakBaseMonster(monster.CellMonster.PrimaryID))
		{
			return;
		}
		
		SoundManager.GetInstance().PlayDecide();
		partnerSelectController.SetBaseMonster(monster.CellMonster);
		navigationController.Push(partnerSelectController, null, 0);
	}
	
	private void OnFinishedSortMonsterBox()
	{
		UnfocusMonsterIcon();
	}

	private void UnfocusMonsterIcon()
	{
		exists = false;

		foreach (var monster in monsterBox.CellDictByInventoryIDs.Values)
		{
			if (PlayerManager.GetInstance().CanSelectLimitBreakBaseMonster(monster.CellMonster.PrimaryID))
			{
				exists = true;
				monster.UnfocusedDisabled();
			}
			else
			{
				monster.UnfocusedEnabledDarker();
			}
		}
	}

	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		monsterBox.Show(finishedEvent, hashTag);
		base.Show(finishedEvent, hashTag);
	}

	protected override void ShowUpdate(float deltaTime)
	{
		ShowFinish();

		if (!PlayerManager.GetInstance().PlayerModel.IsShowLimitBreakView)
		{
			// Opening the help replaces the no-candidate dialog on that first visit; the saved
			// flag means it opens only once.
			helpButton.ButtonUp(null);
			PlayerManager.GetInstance().PlayerModel.IsShowLimitBreakView = true;
			PlayerManager.GetInstance().Save();
		}
		else if (!exists)
		{
			var builder = new DialogBuilder();
			builder.SetMessage(LocalizedTextManager.GetLocalizedText("DONT_EXISTS_LIMIT_BREAK"));
			builder.SetPositiveButton("OK", null);
			
			DialogManager.GetInstance().ShowDialog(builder, false);
		}
	}

	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		// Passes hashTag 0 instead of the given value, and finishes only when the monster box's
		// own hide reports completion.
		base.Hide(finishedEvent, 0);
		
		monsterBox.Hide(
			delegate()
			{
				HideFinish();
			}, 0);
	}
}
