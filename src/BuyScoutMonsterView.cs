/*
 * Sends a scout-monster purchase request for one scout cell and reports the outcome through a
 * single callback. BuyMonster stores the cell and the callback, then calls Retry, which builds the
 * post from that stored cell, so both fields must be set before Retry runs. Success passes true
 * with the parsed response to the callback, and Cancel passes false with null.
 */
using System;
using UnityEngine;

public class BuyScoutMonsterView : UIConnectionViewController
{
    [SerializeField]
    private UISubViewPrefab scoutSubView;

    private ScoutDialogController scoutDialogController;

    private ScoutCellController billingScoutMonster;

    /// <summary>
    /// Receives the success flag, the cell being bought and the response, which is null on cancel.
    /// </summary>
    private Action<bool, ScoutCellController, ScoutMonsterReceived> onResponseEvent;

    public ScoutDialogController ScoutDialogController
    {
        get
        {
            return this.scoutDialogController;
        }
    }

    protected override void Awake()
    {
        this.scoutDialogController = this.scoutSubView.Instance.GetComponent<ScoutDialogController>();
        base.Awake();
        base.gameObject.SetActive(true);
        this.firstRequest = true;
    }

    protected override void Retry()
    {
        ScoutMonsterPost scoutMonsterPost = new ScoutMonsterPost();
        scoutMonsterPost.SetScoutMonsterID(this.billingScoutMonster.ScoutMonster.ScoutID);
        scoutMonsterPost.OnReceivedResponseEvent = base.OnReceivedPostResult;
        this.WWWPost(scoutMonsterPost, scoutMonsterPost);
    }

    protected override void Cancel()
    {
        this.onResponseEvent(false, this.billingScoutMonster, null);
    }

    public override void Show(UIViewController.FinishedShowDelegate finishedEvent, int hashTag = 0)
    {
        base.Show(finishedEvent, hashTag);
    }

    public override void Hide(UIViewController.FinishedHideDelegate finishedEvent, int hashTag = 0)
    {
        base.Hide(finishedEvent, hashTag);
    }

    protected override void Success(WWWReceivedBaseModel received)
    {
        // The as cast yields null when the response is of another type, and that null is passed on
        // unchanged.
        ScoutMonsterReceived arg = received as ScoutMonsterReceived;
        this.onResponseEvent(true, this.billingScoutMonster, arg);
        AbstractManager<AdManager>.GetInstance().Ltv(21);
    }

    public void BuyMonster(ScoutCellController scoutCell, Action<bool, ScoutCellController, ScoutMonsterReceived> onFinishedEvent)
    {
        this.onResponseEvent = onFinishedEvent;
        this.billingScoutMonster = scoutCell;
        this.Retry();
    }
}
