/*
 * Fetches the dungeon result from the server once the screen has faded in, applies it to the
 * shared player model, and then plays the result sub-views one after another. At each step a view
 * is shown, its show-finished callback hides it, and its hide-finished callback starts the next
 * view. The order is first-clear, player data, monster level-up, bonus, friend request and drops,
 * and first-clear, bonus and friend request are skipped when their conditions fail. The chain ends
 * by selecting tab 1, which the cancel dialog also does directly after discarding the dungeon
 * data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResultViewController : UITabViewController
{
    [SerializeField]
    private UISubViewPrefab dungeonNameView;

    [SerializeField]
    private UISubViewPrefab firstClearView;

    [SerializeField]
    private UISubViewPrefab goldsAndPlayerExpView;

    [SerializeField]
    private UISubViewPrefab levelupView;

    [SerializeField]
    private UISubViewPrefab dropView;

    [SerializeField]
    private UISubViewPrefab bonusKeyView;

    [SerializeField]
    private UISubViewPrefab helperView;

    private ResultDungeonNameViewController resultDungeonNameViewController;

    private ResultFirstClearViewController firstClearViewController;

    private ResultPlayerDataViewController playerDataViewController;

    private LevelUpViewController levelupViewController;

    private ResultDropViewController resultDropViewController;

    private ResultBonusEffectViewController resultBonusViewController;

    private DungeonResultReceived dungeonResultReceived;

    /// <summary>
    /// Shared by the first request, retries and the cancel dialog, with its success, retry and
    /// cancel events wired to this class in Awake.
    /// </summary>
    private ConnectionClient dungeonResultClient;

    private ResultFriendRequestViewController resultFriendRequestController;

    /// <summary>
    /// Left unchanged when there is no helper, so it then keeps its previous value, which is false
    /// on a fresh instance.
    /// </summary>
    private bool useHelper;

    protected override void Awake()
    {
        base.Awake();
        this.dungeonResultClient = new ConnectionClient();
        this.dungeonResultClient.OnSuccessEvent = new Action<WWWReceivedBaseModel>(this.OnSuccessedDungeonResult);
        this.dungeonResultClient.OnRetryEvent = new Action(this.OnRetryDungeonResult);
        this.dungeonResultClient.OnCancelEvent = new Action(this.OnCancelDungeonResult);
        this.dungeonResultClient.DontCheckMasterVersion = true;
        this.resultDungeonNameViewController = this.dungeonNameView.Instance.GetComponent<ResultDungeonNameViewController>();
        this.firstClearViewController = this.firstClearView.Instance.GetComponent<ResultFirstClearViewController>();
        this.playerDataViewController = this.goldsAndPlayerExpView.Instance.GetComponent<ResultPlayerDataViewController>();
        this.levelupViewController = this.levelupView.Instance.GetComponent<LevelUpViewController>();
        this.resultDropViewController = this.dropView.Instance.GetComponent<ResultDropViewController>();
        this.resultBonusViewController = this.bonusKeyView.Instance.GetComponent<ResultBonusEffectViewController>();
        this.resultFriendRequestController = this.helperView.Instance.GetComponent<ResultFriendRequestViewController>();
    }

    private void OnSuccessedDungeonResult(WWWReceivedBaseModel received)
    {
        this.dungeonResultReceived = (received as DungeonResultReceived);
        PlayerModelMaster playerModel = AbstractManager<PlayerManager>.GetInstance().PlayerModel;
        // The sub-views are initialized before the player model is reset and updated below, so
        // they read the pre-result values; for example, the player data view takes its gold
        // difference from the current gold.
        this.firstClearViewController.Initialize(this.dungeonResultReceived);
        this.levelupViewController.Initialize(this.dungeonResultReceived);
        this.resultDropViewController.Initialize(this.dungeonResultReceived);
        this.playerDataViewController.Initialize(this.dungeonResultReceived);
        this.resultBonusViewController.Initialize(this.dungeonResultReceived);
        this.resultFriendRequestController.SetHelperData(playerModel.HelperMaster, this.dungeonResultReceived.AddedFriendPoint, playerModel.FriendPoint);
        this.ShowFirstView();
        if (this.dungeonResultReceived.IsFirstAreaClear)
        {
            playerModel.ClearedTargetCount++;
        }
        // Drops are skipped when the list is null, and a drop whose PrimaryID is already in the
        // inventory is ignored, so it is never marked new or added to the collection twice.
        if (this.dungeonResultReceived.DropMonsterIDs != null)
        {
            InventoryModel[] dropMonsterIDs = this.dungeonResultReceived.DropMonsterIDs.ToArray();
            for (int i = 0; i < dropMonsterIDs.Length; i++)
            {
                InventoryModel inventoryModel = dropMonsterIDs[i];
                if (!playerModel.Inventories.ContainsKey(inventoryModel.PrimaryID))
                {
                    playerModel.Inventories.Add(inventoryModel.PrimaryID, inventoryModel);
                    playerModel.NewMonsterPrimaryIds.Add(inventoryModel.PrimaryID);
                    AbstractManager<PlayerManager>.GetInstance().AppendMonsterCollection(inventoryModel.MonsterID);
                }
            }
        }
        AbstractManager<PlayerManager>.GetInstance().PlayerModel.ServerTime = received.Header.servertime;
        // Only type 1 dungeons advance the cleared maximum, and Max keeps it from going down, e.g.
        // a maximum of 12 with dungeon 9 stays 12.
        if (playerModel.SelectedDungeonType == 1)
        {
            playerModel.ClearedDungeonMaxId = Mathf.Max(playerModel.ClearedDungeonMaxId, playerModel.SelectedDungeonId);
        }
        if (playerModel.HelperMaster != null)
        {
            // A helper of friend type 2 that earned no friend points skips the friend request
            // view, and any other helper shows it.
            if (playerModel.HelperMaster.FriendType == 2 && this.dungeonResultReceived.AddedFriendPoint == 0)
            {
                this.useHelper = false;
            }
            else
            {
                this.useHelper = true;
            }
        }
        // Dungeon state is reset before the server's recovery time, stamina and jewels are copied
        // in, so the save below stores those values.
        playerModel.ResetDungeonData();
        playerModel.LastRecoveryDate = this.dungeonResultReceived.PreviousRecoveryTime;
        playerModel.LatestResultTime = this.dungeonResultReceived.Header.servertime;
        playerModel.ServerStamina = this.dungeonResultReceived.NowStamina;
        playerModel.Jewel = this.dungeonResultReceived.PlayerHasStone;
        AbstractManager<PlayerManager>.GetInstance().Save();
        GameTemporaryMaster.Delete();
        if (this.dungeonResultReceived.IsLevelUp)
        {
            // Experience has not been increased yet at this point, so the gain is added here, e.g.
            // 180 owned plus 200 gained gives CalcPlayerRank(380); only ranks 5, 10, 15 and 20
            // send a tracking point.
            int rank = AbstractManager<PlayerManager>.GetInstance().PlayerModel.CalcPlayerRank(this.dungeonResultReceived.PlayerExp + playerModel.Exp);
            AdManager.eTrackingPoint trackingPoint = AdManager.eTrackingPoint.None;
            switch (rank)
            {
                case 5:
                    trackingPoint = AdManager.eTrackingPoint.RankTo5;
                    break;
                case 10:
                    trackingPoint = AdManager.eTrackingPoint.RankTo10;
                    break;
                case 15:
                    trackingPoint = AdManager.eTrackingPoint.RankTo15;
                    break;
                case 20:
                    trackingPoint = AdManager.eTrackingPoint.RankTo20;
                    break;
            }
            if (trackingPoint != AdManager.eTrackingPoint.None)
            {
                AbstractManager<AdManager>.GetInstance().Ltv((int)trackingPoint);
            }
        }
    }

    /// <summary>
    /// Serves as both the first request and the retry, and sends the selected dungeon's ID, key and
    /// type along with the cleared client mission IDs.
    /// </summary>
    private void OnRetryDungeonResult()
    {
        DungeonResultPost postModel = new DungeonResultPost();
        PlayerModelMaster playerModel = AbstractManager<PlayerManager>.GetInstance().PlayerModel;
        postModel.SetDungeonID(playerModel.SelectedDungeonId);
        postModel.SetDungeonKey(playerModel.DungeonKey);
        postModel.SetDungeonType(playerModel.SelectedDungeonType);
        postModel.OnReceivedResponseEvent = new WWWPostBaseModel.ResponseHandler(this.dungeonResultClient.OnReceivedPostResult);
        int[] missionIDs = playerModel.ClearedClientMissionList.ToArray();
        postModel.SetClearMissionIDs(missionIDs);
        this.dungeonResultClient.WWWPost(postModel, postModel, true, 1f);
    }

    private void OnCancelDungeonResult()
    {
        DialogBuilder dialogBuilder = new DialogBuilder();
        dialogBuilder.SetMessage(LocalizedTextManager.GetLocalizedText("DUNGEON_RESULT_CANCEL"));
        // Confirming abandons the result: the dungeon data and temporary game data are discarded
        // and the screen jumps to tab 1 without any result views, while declining sends the
        // request again.
        dialogBuilder.SetPositiveButton(AbstractManager<LocalizedTextManager>.GetInstance().GetText("POSITIVE_TEXT"), delegate
        {
            PlayerModelMaster playerModel = AbstractManager<PlayerManager>.GetInstance().PlayerModel;
            playerModel.ResetDungeonData();
            GameTemporaryMaster.Delete();
            this.OnFinishedDropEffects();
        });
        dialogBuilder.SetNegativeButton(AbstractManager<LocalizedTextManager>.GetInstance().GetText("NEGATIVE_TEXT"), new Action(this.OnRetryDungeonResult));
        AbstractManager<DialogManager>.GetInstance().ShowDialog(dialogBuilder, false);
    }

    public override void Show(UIViewController.FinishedShowDelegate finishedEvent, int hashTag = 0)
    {
        base.Show(finishedEvent, hashTag);
        this.resultDungeonNameViewController.Initialize();
        // The dungeon name view is set as the navigation root while the result is loading.
        this.navigationController.SetRoot(this.resultDungeonNameViewController, true);
        base.StartCoroutine(this.WaitFadeIn());
    }

    private IEnumerator WaitFadeIn()
    {
        // Waits frame by frame while the fade manager reports a fade-out, so the request is only
        // sent after the fade ends.
        while (AbstractManager<FadeManager>.GetInstance().IsFadeOut())
        {
            yield return 0;
        }
        this.OnRetryDungeonResult();
        yield break;
    }

    private void ShowFirstView()
    {
        if (this.dungeonResultReceived.IsFirstAreaClear)
        {
            this.firstClearViewController.Show(delegate
            {
                this.firstClearViewController.Hide(new UIViewController.FinishedHideDelegate(this.ShowPlayerRankUpView), 0);
            }, 0);
        }
        else
        {
            this.ShowPlayerRankUpView();
        }
    }

    private void ShowPlayerRankUpView()
    {
        this.playerDataViewController.Show(delegate
        {
            this.playerDataViewController.Hide(new UIViewController.FinishedHideDelegate(this.ShowMonsterLevelUpView), 0);
        }, 0);
    }

    private void ShowMonsterLevelUpView()
    {
        this.levelupViewController.Show(delegate
        {
            this.levelupViewController.Hide(new UIViewController.FinishedHideDelegate(this.OnFinishedLevelUp), 0);
        }, 0);
    }

    private void OnFinishedLevelUp()
    {
        // The bonus view is shown only when its IsShow is true, and otherwise the chain goes
        // straight to the helper step.
        if (this.resultBonusViewController.IsShow)
        {
            this.resultBonusViewController.Show(delegate
            {
                this.resultBonusViewController.Hide(delegate
                {
                    this.ShowHelperView();
                }, 0);
            }, 0);
        }
        else
        {
            this.ShowHelperView();
        }
    }

    private void ShowHelperView()
    {
        if (this.useHelper)
        {
            this.resultFriendRequestController.Show(delegate
            {
                this.resultFriendRequestController.Hide(new UIViewController.FinishedHideDelegate(this.ShowDropView), 0);
            }, 0);
        }
        else
        {
            this.ShowDropView();
        }
    }

    private void ShowDropView()
    {
        this.resultDropViewController.Show(delegate
        {
            this.resultDropViewController.Hide(new UIViewController.FinishedHideDelegate(this.OnFinishedDropEffects), 0);
        }, 0);
    }

    private void OnFinishedDropEffects()
    {
        // Ends the sequence by switching the tab controller to tab 1.
        this.tabController.Select(1);
    }

    protected override void ShowUpdate(float deltaTime)
    {
        // Finishes the show on the first update, so showing this tab does not wait for the result
        // sequence, which runs on its own.
        this.ShowFinish();
    }

    public override void Hide(UIViewController.FinishedHideDelegate finishedEvent, int hashTag = 0)
    {
        base.Hide(finishedEvent, hashTag);
        // The tab's hide finishes only after the active navigation view has hidden, and the title
        // manager's GetTaskStart runs before HideFinish.
        this.navigationController.ActiveViewController.Hide(delegate
        {
            AbstractManager<TitleManager>.GetInstance().GetTaskStart();
            this.HideFinish();
        }, 0);
    }
}
