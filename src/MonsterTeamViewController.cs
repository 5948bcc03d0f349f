/*
 * Pages through five team cells and opens the organize view for the tapped team. Cells are created
 * in Awake, wired and added to the page view in Start, and brought in through a CellScheduler on
 * Show. The first page shown is the saved active team index, and the page in view on Hide becomes
 * the new active index and is saved. SetMonsterViewController must be called before Start, because
 * Start binds the info-tab callback from it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MonsterTeamViewController : UIViewController
{
    private const int PageCount = 5;

    [SerializeField]
    private UISubViewPrefabList teamCellLayouter;

    [SerializeField]
    private UIPageViewController pageView;

    private CellScheduler schesuler;

    private List<UIScrollCellController> teamCells;

    private MonsterTeamOrganizeController teamOrganizeView;

    private MonsterViewController monsterViewController;

    protected override void Awake()
    {
        this.schesuler = base.gameObject.ReliableGetComponent<CellScheduler>();
        // Creates 5 cells, the same count as PageCount.
        this.teamCellLayouter.Create(5);
        base.Awake();
    }

    protected override void Start()
    {
        this.teamCells = new List<UIScrollCellController>();
        for (int i = 0; i < this.teamCellLayouter.InstanceList.Count; i++)
        {
            GameObject gameObject = this.teamCellLayouter.InstanceList[i];
            // Each cell is moved under this view and deactivated so that the scheduler can bring
            // it in on Show.
            gameObject.transform.parent = this.gameObject.transform;
            MonsterTeamCellController monsterTeamCellController = gameObject.GetComponent<MonsterTeamCellController>();
            monsterTeamCellController.SetTeamIndex(i);
            monsterTeamCellController.OnPressedMonster = new Action<int>(this.OnPressedMonsterCell);
            monsterTeamCellController.OpenMonsterInfoTab = new Action<MonsterModel>(this.monsterViewController.OpenMonsterInfoTab);
            this.teamCells.Add(monsterTeamCellController);
            gameObject.SetActive(false);
        }
        for (int j = 0; j < this.teamCells.Count; j++)
        {
            this.pageView.AddCell(this.teamCells[j]);
        }
        base.Start();
    }

    public void SetMonsterTeamOrganizeController(MonsterTeamOrganizeController organize)
    {
        this.teamOrganizeView = organize;
    }

    public void SetMonsterViewController(MonsterViewController monster)
    {
        this.monsterViewController = monster;
    }

    public override void Show(UIViewController.FinishedShowDelegate finishedEvent, int hashTag = 0)
    {
        base.Show(finishedEvent, hashTag);
        for (int i = 0; i < this.teamCells.Count; i++)
        {
            MonsterTeamCellController monsterTeamCellController = this.teamCells[i] as MonsterTeamCellController;
            monsterTeamCellController.SetDummyPosition(i);
        }
        // Only the active page is enabled while the scheduler runs; ShowUpdate enables all pages
        // once UpdateCells reports it is done.
        this.pageView.EnableActivePageOnly();
        this.pageView.ResetScrollPosition(AbstractManager<PlayerManager>.GetInstance().PlayerModel.ActiveTeamIndex);
        this.schesuler.Scheduling(this.teamCells, 0);
    }

    protected override void ShowUpdate(float deltaTime)
    {
        if (this.schesuler.UpdateCells(true))
        {
            this.ShowFinish();
            this.pageView.EnableAllPage();
            this.pageView.ResetAllCellPosition();
        }
    }

    public override void Hide(UIViewController.FinishedHideDelegate finishedEvent, int hashTag = 0)
    {
        this.schesuler.Scheduling(this.teamCells, 0);
        // The page in view when hiding is stored as the active team and saved.
        AbstractManager<PlayerManager>.GetInstance().PlayerModel.ActiveTeamIndex = this.pageView.PageIndex;
        AbstractManager<PlayerManager>.GetInstance().Save();
        base.Hide(finishedEvent, hashTag);
    }

    protected override void HideUpdate(float deltaTime)
    {
        this.HideFinish();
    }

    private void OnPressedMonsterCell(int monsterIndex)
    {
        int pageIndex = this.pageView.PageIndex;
        this.teamOrganizeView.SetTeamIndex(pageIndex);
        // Sets the team and the slot before pushing; monsterIndex 0 becomes -1, which clears the
        // slot selection, and 1 selects slot 0.
        this.teamOrganizeView.SetSelectIndex(monsterIndex - 1);
        this.navigationController.Push(this.teamOrganizeView, null, 0);
    }

    public void OnLongPressedMonster(int monsterID, MonsterModel monster)
    {
    }
}
