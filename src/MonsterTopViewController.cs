/*
 * Builds a menu page whose child cells, each carrying a button TagID, open other pages on the
 * navigation stack when pressed. Awake collects the cells, sorts them by TagID, routes each cell's
 * press to PressedCell and stores the tag as the cell's index. PressedCell casts that index to the
 * page enum and pushes the matching controller, which must first be assigned through the
 * write-only Set properties. Show hands the cells to the scheduler and sets the two campaign
 * marks, ShowUpdate finishes once the scheduler reports the cells done, and hiding finishes on the
 * first HideUpdate.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Monster top view controller.
/// </summary>
public class MonsterTopViewController : UIViewController
{
	/// <summary>
	/// ページタイプ.
	/// </summary>
	private enum eMonsterTopPageTypes
	{
		/// <summary>
		/// Values are matched against each button's TagID in PressedCell: TagID 0 opens Team, 5
		/// opens Box, 6 opens LimitBreak.
		/// </summary>
		Team = 0,	// チーム編成.
		Powerup,	// 強化.
		Evolution,	// 進化.
		Coupling,	// 合成.
		Sell,       // 売る.
        Box,        // モンスターBox.
        LimitBreak, // 限界突破

		Count,
	}


	[SerializeField]
	private CellScheduler scheduler = null;
	[SerializeField]
	private UnityEngine.GameObject trainingCampaignMark = null;
	[SerializeField]
	private UnityEngine.GameObject couplingCampaignMark = null;


	/// <summary>
	/// These fields are assigned only through the setters below; a page whose setter was never
	/// called is pushed as null when its cell is pressed.
	/// </summary>
	private UIViewController monsterBoxController = null;
	private UIViewController monsterTeamViweController = null;
	private UIViewController monsterTrainingBaseSelectViewController = null;
	private UIViewController monsterEvolutionBaseSelectViewController = null;
	private UIViewController monsterCouplingFirstSelectViewController = null;
	private MonsterSellViewController monsterSellViewController = null;	// 売るページのもの.
	private MonsterLimitBreakBaseSelectViewController monsterLimitBreakViewController = null;	// 限界突破のもの.

	private List<UIScrollCellController> cells;


	// 外部から設定し参照する.
	public UIViewController SetMonsterBoxController { set { this.monsterBoxController = value; } }
	public UIViewController SetMonsterTeamViewController { set { this.monsterTeamViweController = value; } }
	public UIViewController SetMonsterTrainingBaseSelectViewController { set { this.monsterTrainingBaseSelectViewController = value; } }
	public UIViewController SetMonsterEvolutionBaseSelectViewController { set { this.monsterEvolutionBaseSelectViewController = value; } }
	public UIViewController SetMonsterCouplingFirstSelectViewController { set { this.monsterCouplingFirstSelectViewController = value; } }
	public MonsterSellViewController SetMonsterSellViewController { set { this.monsterSellViewController = value; } }
	public MonsterLimitBreakBaseSelectViewController SetMonsterLimitBreakViewController { set { this.monsterLimitBreakViewController = value; } }
	

	/// <summary>
	/// 初期化.
	/// </summary>
	protected override void Awake()
	{
		// Sorts ascending by TagID, so tags 3, 0, 5 become 0, 3, 5, and the scheduler later
		// receives the cells in that order; every cell is expected to carry a tk2dButtonPhysics2D.
		this.cells = new List<UIScrollCellController>(base.gameObject.GetComponentsInChildren<UIScrollCellController>().OrderBy(a => { 
			tk2dButtonPhysics2D b = a.GetComponent<tk2dButtonPhysics2D>();
			return b.TagID; 
		}).ToArray());

		foreach (UIScrollCellController c in this.cells) {
			// 押下時のコールバックが登録されるのだが、
			// 基底クラスにてコールバックの初期化処理が行われているので、後に生成されたものをアサインする.
			c.OnUpHandler = this.PressedCell;

			// ボタンの設定からTAG情報を取得する.
			tk2dButtonPhysics2D button = c.GetComponent<tk2dButtonPhysics2D>();
			// This tag is what PressedCell reads back as TagIndex to choose the page.
			c.SetTagIndex(button.TagID);
		}

		base.Awake();
	}


	/// <summary>
	/// セルが押下されたときの処理.
	/// </summary>
	/// <param name="index">Cell.</param>
	private void PressedCell(UIScrollCellController index)
	{
		AbstractManager<SoundManager>.GetInstance().PlayDecide();

		// Count (7) or any tag outside the cases matches nothing, so the press only plays the
		// decide sound.
		switch ((eMonsterTopPageTypes)index.TagIndex)
		{
			case eMonsterTopPageTypes.Team:
				this.navigationController.Push(this.monsterTeamViweController);
				break;

			case eMonsterTopPageTypes.Box:
				this.navigationController.Push(this.monsterBoxController);
				break;

			case eMonsterTopPageTypes.Powerup:
				this.navigationController.Push(this.monsterTrainingBaseSelectViewController);
				break;

			case eMonsterTopPageTypes.Evolution:
				this.navigationController.Push(this.monsterEvolutionBaseSelectViewController);
				break;

			case eMonsterTopPageTypes.Coupling:
				this.navigationController.Push(this.monsterCouplingFirstSelectViewController);
				break;

			case eMonsterTopPageTypes.Sell:
				// The sell page's selection list is reset on every entry, before the page is
				// pushed.
				this.monsterSellViewController.ResetSelectList();
				this.navigationController.Push(this.monsterSellViewController);
				break;

            case eMonsterTopPageTypes.LimitBreak:
                this.navigationController.Push(this.monsterLimitBreakViewController);
                break;


		}
	}


	/// <summary>
	/// Show the specified finishedEvent and hashTag.
	/// </summary>
	/// <param name="finishedEvent">Finished event.</param>
	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);

		// ボタンをスケジューリングする.
		this.scheduler.Scheduling(cells);

		// キャンペーン判定.
		CampaignMaster master = AbstractManager<PlayerManager>.GetInstance().ActiveCampaigns;
		// A null master or null list hides the mark; it shows only when at least one training
		// campaign exists, and the coupling check below follows the same rule.
		if (master != null && master.TrainingCampaigns != null && 0 < master.TrainingCampaigns.Count) {
			this.trainingCampaignMark.SetActive(true);
		} else {
			this.trainingCampaignMark.SetActive(false);
		}

		if (master != null && master.CouplingCampaings != null && 0 < master.CouplingCampaings.Count) {
			this.couplingCampaignMark.SetActive(true);
		} else {
			this.couplingCampaignMark.SetActive(false);
		}
	}


	/// <summary>
	/// Shows the update.
	/// </summary>
	protected override void ShowUpdate(float deltaTime)
	{
		// ボタンが表示されたら、遷移完了.
		if (this.scheduler.UpdateCells()) {
			// The scheduler is polled on each ShowUpdate call, and the show completes the first
			// time UpdateCells returns true.
			this.ShowFinish();
		}
	}


	/// <summary>
	/// Hide the specified finishedEvent and hashTag.
	/// </summary>
	/// <param name="finishedEvent">Finished event.</param>
	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);
	}


	/// <summary>
	/// Hides the update.
	/// </summary>
	protected override void HideUpdate(float deltaTime)
	{
		// No hide animation runs, so the transition completes on the first update.
		this.HideFinish();
	}
}
