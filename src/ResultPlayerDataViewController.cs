/*
 * Shows the gold and player experience earned in a dungeon and animates the experience gauge
 * through any rank-ups. Initialize must run while the player model still holds the pre-result
 * gold, experience and rank, because it derives the gained gold and the starting gauge from them.
 * Show starts ShowTask, which adds the gold, runs ShowRankup to step the gauge rank by rank, waits
 * for a click and an optional rank-up tutorial, and then calls ShowFinish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResultPlayerDataViewController : UIViewController
{
    [SerializeField]
    private DamageCounter getGoldText;

    [SerializeField]
    private DamageCounter getExpText;

    [SerializeField]
    private DamageCounter restExpText;

    [SerializeField]
    private LerpedGauge expGauge;

    [SerializeField]
    private ResultRankupController rankupObject;

    private int getGold;

    private int getExp;

    private bool isRankup;

    public void Initialize(DungeonResultReceived result)
    {
        // Gold gained is the server's new total minus the local total, e.g. 1500 - 1200 = 300, and
        // it can be zero or negative.
        this.getGold = result.PlayerHasGold - AbstractManager<PlayerManager>.GetInstance().PlayerModel.Gold;
        this.getGoldText.SetMaxValue(this.getGold);
        this.getExp = result.PlayerExp;
        this.getExpText.SetMaxValue(result.PlayerExp);
        this.isRankup = result.IsLevelUp;
        AllOtherMasters otherMasters = AbstractManager<PlayerManager>.GetInstance().OtherMasters;
        int exp = AbstractManager<PlayerManager>.GetInstance().PlayerModel.Exp;
        int rank = AbstractManager<PlayerManager>.GetInstance().PlayerModel.Rank;
        int currentNeedExp = otherMasters.PlayerRankCalcMasters[rank].NeedExp;
        int nextNeedExp = currentNeedExp;
        // At the top rank there is no next entry, so nextNeedExp stays equal to currentNeedExp and
        // the gauge maximum becomes 0.
        if (otherMasters.PlayerRankCalcMasters.ContainsKey(rank + 1))
        {
            nextNeedExp = otherMasters.PlayerRankCalcMasters[rank + 1].NeedExp;
        }
        // Example: rank 3 needs 100, rank 4 needs 250 and the player has 180, so the gauge shows
        // 80 of 150.
        int needExpInRank = nextNeedExp - currentNeedExp;
        int haveExpInRank = exp - currentNeedExp;
        this.expGauge.Gauge.SetGaugeValue(haveExpInRank, needExpInRank);
        this.rankupObject.gameObject.SetActive(false);
    }

    public override void Show(UIViewController.FinishedShowDelegate finishedEvent, int hashTag = 0)
    {
        base.Show(finishedEvent, hashTag);
        base.StartCoroutine(this.ShowTask());
    }

    private IEnumerator ShowTask()
    {
        // The gold is added at once, and only the counter depends on its sign: a gain of zero or
        // less just shows 0 without waiting.
        AbstractManager<PlayerManager>.GetInstance().PlayerModel.Gold += this.getGold;
        if (0 < this.getGold)
        {
            this.getGoldText.CounterStart(0, this.getGold);
            AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE1222, false);
            yield return new WaitForSeconds(this.getGoldText.Duration);
        }
        else
        {
            this.getGoldText.Text.text = "0";
        }
        this.getExpText.CounterStart(0, this.getExp);
        yield return StartCoroutine(this.ShowRankup(this.getExp));
        // Holds the screen after the experience animation until the left mouse button is pressed
        // in some frame.
        while (!Input.GetMouseButtonDown(0))
        {
            yield return 0;
        }
        if (this.isRankup)
        {
            int rank = AbstractManager<PlayerManager>.GetInstance().PlayerModel.Rank;
            RankupTutorialController rankup = new RankupTutorialController();
            if (rankup.IsExistsRankupTutorial(rank))
            {
                yield return StartCoroutine(rankup.ShowTutorialTask(rank));
            }
        }
        this.ShowFinish();
        yield break;
    }

    private IEnumerator ShowRankup(int getExp)
    {
        // The final total is computed up front and written back after the loop, so stored
        // experience ends at the old value plus getExp whatever the steps add.
        int result = AbstractManager<PlayerManager>.GetInstance().PlayerModel.Exp + getExp;
        int remainingExp = getExp;
        AllOtherMasters others = AbstractManager<PlayerManager>.GetInstance().OtherMasters;
        AbstractManager<PlayerManager>.GetInstance().PlayerModel.UpdatePlayerRank();
        while (true)
        {
            int startExp = AbstractManager<PlayerManager>.GetInstance().PlayerModel.Exp;
            int rank = AbstractManager<PlayerManager>.GetInstance().PlayerModel.Rank;
            int currentNeedExp = others.PlayerRankCalcMasters[rank].NeedExp;
            int nextNeedExp = currentNeedExp;
            if (others.PlayerRankCalcMasters.ContainsKey(rank + 1))
            {
                nextNeedExp = others.PlayerRankCalcMasters[rank + 1].NeedExp;
            }
            else
            {
                this.expGauge.Gauge.SetGaugeValue(1, 1);
                break;
            }
            int needExpInRank = nextNeedExp - currentNeedExp;
            int haveExpInRank = startExp - currentNeedExp;
            // Experience still needed to leave this rank. Example: with thresholds 100 and 250 and
            // 180 owned, 150 - 80 = 70, so with 200 to give the first branch fills the gauge,
            // leaves 130 and counts the rest text from 70 to 0.
            int getExpInRank = needExpInRank - haveExpInRank;
            bool rankup = false;
            if (getExpInRank <= remainingExp)
            {
                remainingExp -= getExpInRank;
                AbstractManager<PlayerManager>.GetInstance().PlayerModel.Exp += getExpInRank;
                this.expGauge.StartGaugeAnimation(needExpInRank, haveExpInRank, needExpInRank);
                rankup = true;
                this.restExpText.CounterStart(getExpInRank, 0);
            }
            else
            {
                AbstractManager<PlayerManager>.GetInstance().PlayerModel.Exp += remainingExp;
                // Partial fill: the gauge moves from haveExpInRank to haveExpInRank +
                // remainingExp, and the rest text counts from what was needed down to what is
                // still missing.
                this.expGauge.StartGaugeAnimation(haveExpInRank + remainingExp, haveExpInRank, needExpInRank);
                this.restExpText.CounterStart(getExpInRank, getExpInRank - remainingExp);
                remainingExp = 0;
            }
            yield return new WaitForSeconds(0.6f);
            // Rank-up effects show only when the gauge filled and the server reported a level-up.
            // In that case the loop goes on even with no experience left, and the next pass ends
            // it through the else branch.
            if (rankup && this.isRankup)
            {
                this.rankupObject.gameObject.SetActive(true);
                int nextStamina = others.PlayerRankCalcMasters[AbstractManager<PlayerManager>.GetInstance().PlayerModel.Rank].Stamina;
                bool isMission = 0 != others.PlayerRankCalcMasters[AbstractManager<PlayerManager>.GetInstance().PlayerModel.Rank].MissionID;
                int prevStamina = AbstractManager<PlayerManager>.GetInstance().PlayerModel.MaxStamina;
                AbstractManager<PlayerManager>.GetInstance().PlayerModel.MaxStamina = nextStamina;
                // Current stamina is raised to the new maximum only when it is below it, and a
                // value at or above it is kept.
                if (AbstractManager<PlayerManager>.GetInstance().PlayerModel.NowStamina < AbstractManager<PlayerManager>.GetInstance().PlayerModel.MaxStamina)
                {
                    AbstractManager<PlayerManager>.GetInstance().PlayerModel.NowStamina = nextStamina;
                }
                AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.JIN_PM_02, false);
                this.rankupObject.SetStaminaAndMissionText(prevStamina, isMission);
            }
            else
            {
                if (remainingExp == 0)
                {
                    break;
                }
            }
            yield return 0;
        }
        AbstractManager<PlayerManager>.GetInstance().PlayerModel.Exp = result;
        AbstractManager<PlayerManager>.GetInstance().Save();
        yield break;
    }

    public override void Hide(UIViewController.FinishedHideDelegate finishedEvent, int hashTag = 0)
    {
        base.Hide(finishedEvent, hashTag);
        // HideFinish follows straight after base.Hide, so hiding does not wait for any animation.
        this.HideFinish();
    }
}
