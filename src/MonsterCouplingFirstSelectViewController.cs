using System;
using UnityEngine;

/// <summary>
/// Box screen for choosing the first monster of a coupling. Tapping a monster that has a couple
/// master on either side hands it to the partner select view and pushes that view.
/// </summary>
public class MonsterCouplingFirstSelectViewController : UIViewController
{
    [SerializeField]
    private UISubViewPrefab monsterBoxView;

    private MonsterBoxViewController monsterBoxViewController;

    private MonsterCouplingPartnerSelectViewController partnerSelectViewController;

    protected override void Awake()
    {
        this.monsterBoxViewController = this.monsterBoxView.Instance.GetComponent<MonsterBoxViewController>();
        this.monsterBoxViewController.ButtonUpEvent = new Action<int, MonsterCellController>(this.OnPressedMonster);
        this.monsterBoxViewController.SortFinishedEvent = new Action(this.OnFinishedSortMonsterBox);
        base.Awake();
    }

    public void SetPartnerSelectView(MonsterCouplingPartnerSelectViewController partnerSelectView)
    {
        this.partnerSelectViewController = partnerSelectView;
    }

    private void OnFinishedSortMonsterBox()
    {
        this.UnfocusMonsterIcon();
    }

    /// <summary>
    /// Monsters that have no couple master on either side are greyed out.
    /// </summary>
    private void UnfocusMonsterIcon()
    {
        foreach (MonsterCellController current in this.monsterBoxViewController.CellDictByInventoryIDs.Values)
        {
            if (AbstractManager<PlayerManager>.GetInstance().CanSelectCouplingFirstMonster(current.CellMonster.PrimaryID))
            {
                current.UnfocusedDisabled();
            }
            else
            {
                current.UnfocusedEnabled();
            }
        }
    }

    private void OnPressedMonster(int tagID, MonsterCellController monster)
    {
        // The same check as the greying, so greyed cells ignore taps.
        if (!AbstractManager<PlayerManager>.GetInstance().CanSelectCouplingFirstMonster(monster.CellMonster.PrimaryID))
        {
            return;
        }
        AbstractManager<SoundManager>.GetInstance().PlayDecide();
        // The first monster is set before Push, so the partner view has it when it shows.
        this.partnerSelectViewController.SetCouplingFirstSelectMonster(monster.CellMonster);
        this.navigationController.Push(this.partnerSelectViewController, null, 0);
    }

    public override void Show(UIViewController.FinishedShowDelegate finishedEvent, int hashTag = 0)
    {
        base.Show(finishedEvent, hashTag);
        this.monsterBoxViewController.Show(finishedEvent, hashTag);
    }

    protected override void ShowUpdate(float deltaTime)
    {
        this.ShowFinish();
    }

    public override void Hide(UIViewController.FinishedHideDelegate finishedEvent, int hashTag = 0)
    {
        this.monsterBoxViewController.Hide(delegate
        {
            this.HideFinish();
        }, 0);
        base.Hide(finishedEvent, 0);
    }

    protected override void HideUpdate(float deltaTime)
    {
    }
}
