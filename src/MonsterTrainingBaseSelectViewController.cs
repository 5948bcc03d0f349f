/*
 * Lets the player pick a base monster for training from the shared box view. Monsters the player
 * manager rejects as training bases are shown unfocused after each sort, and presses on them are
 * ignored. An accepted press hands its PrimaryID to the training view and pushes that view, so
 * SetTrainingViewController must be called first.
 */
using System;
using UnityEngine;

public class MonsterTrainingBaseSelectViewController : UIViewController
{
    [SerializeField]
    private UISubViewPrefab monsterBoxView;

    private MonsterBoxViewController monsterBoxViewController;

    private MonsterTrainingViewController trainingViewController;

    protected override void Awake()
    {
        this.monsterBoxViewController = this.monsterBoxView.Instance.GetComponent<MonsterBoxViewController>();
        this.monsterBoxViewController.ButtonUpEvent = new Action<int, MonsterCellController>(this.OnPressedMonster);
        this.monsterBoxViewController.SortFinishedEvent = new Action(this.OnFinishedSortMonsterBox);
        base.Awake();
    }

    public void SetTrainingViewController(MonsterTrainingViewController trainingView)
    {
        this.trainingViewController = trainingView;
    }

    protected override void Start()
    {
        base.Start();
    }

    private void OnFinishedSortMonsterBox()
    {
        this.UnfocusMonsterIcon();
    }

    private void UnfocusMonsterIcon()
    {
        // Only rejected cells are changed; accepted cells keep their current look.
        foreach (MonsterCellController current in this.monsterBoxViewController.CellDictByInventoryIDs.Values)
        {
            if (!AbstractManager<PlayerManager>.GetInstance().CanSelectTrainingBaseMonster(current.CellMonster.PrimaryID))
            {
                current.UnfocusedEnabled();
            }
        }
    }

    private void OnPressedMonster(int tagID, MonsterCellController monster)
    {
        int primaryID = monster.CellMonster.PrimaryID;
        if (!AbstractManager<PlayerManager>.GetInstance().CanSelectTrainingBaseMonster(primaryID))
        {
            return;
        }
        AbstractManager<SoundManager>.GetInstance().PlayDecide();
        this.trainingViewController.SetBaseMonsterPrimaryID(primaryID);
        this.navigationController.Push(this.trainingViewController, null, 0);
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
        // Hiding finishes through the box view's hide callback, so HideUpdate stays empty; hashTag
        // is not forwarded, and 0 is passed instead.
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
