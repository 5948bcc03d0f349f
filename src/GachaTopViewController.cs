/*
 * Runs the gacha screen. On show it fetches the server's active-gacha list, or reuses a cached
 * one, and fills a scroll view with pooled cells for rare and ticket gachas; it also wires the
 * mission and friend buttons. Every draw follows the same path: a button handler checks
 * CanLottery, a confirm dialog stores the chosen GachaEventMaster in a field, an OnRetry method
 * posts the request, and its success handler updates the player model and hands the result to
 * ShowGachaEffect. The four event-master fields act as a shared busy flag that OnCancelGacha
 * clears on cancel, when the result flow ends, or on Hide. SetGachaEffectView must be called
 * before any draw completes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Eclair;
using UnityEngine;

public class GachaTopViewController : UIViewController
{
    private const int MissionGachaPoint = 3;            // ミッションガチャの1回あたりに必要なポイント
    private const int FriendGachaPoint = 200;           // フレンドガチャの1回あたりに必要なポイント
    /// <summary>
    /// Also caps the number of ticket draws sent in one multi ticket request, not only the mission
    /// and friend batch sizes.
    /// </summary>
    private const int GetGachaListInterval = 10;        // ガチャを引くときの1度の最大ガチャ回数

    [SerializeField] private tk2dButtonPhysics2D missionGachaButton;
    [SerializeField] private tk2dButtonPhysics2D friendGachaButton;
    [SerializeField] private GameObject gachaCellPrefab;
    [SerializeField] private UISubViewPrefab badgePrefab;
    [SerializeField] private UISubViewPrefab helperBadgePrefab;
    [SerializeField] private UIScrollViewController scrollView;
    [SerializeField] private GameObject checkBoxPrefab;
    [SerializeField] private GameObject ticketPrefab;
    [SerializeField] private GameObject checkBoxAndTicketPrefab;

    [SerializeField] private GachaMonsterListController gachaMonsterList;

    /// <summary>
    /// Replaced with a fresh client on every OnRetryMissionGacha call, retries included.
    /// </summary>
    private ConnectionClient missionClient;
    /// <summary>
    /// Shared by single and multi rare draws; each OnRetryRareGacha or OnRetryRareMultiGacha call
    /// replaces it.
    /// </summary>
    private ConnectionClient rareClient;
    private ConnectionClient multiRareClient;

    private GachaEffectViewController gachaEffectViewController;

    private CellScheduler scheduler;

    /// <summary>
    /// Priority-sorted copy of gachaLists that was added to the scroll view. Hide returns these to
    /// the pool, and OnSuccessTicketGacha walks them to consume tickets.
    /// </summary>
    private List<UIScrollCellController> cells = new List<UIScrollCellController>();
    /// <summary>
    /// Cells built by SetRareGachas and then SetTicketGachas, in creation order and before sorting.
    /// Show clears it before each rebuild.
    /// </summary>
    private List<GachaCellViewController> gachaLists = new List<GachaCellViewController>();

    /// <summary>
    /// Number of draws sent by the mission, friend and ticket posts. Each confirm button sets it
    /// just before its OnRetry call, and retries resend it unchanged.
    /// </summary>
    private int lotteryCount;

    /// <summary>
    /// Non-null while a draw of that kind is pending. CanLottery refuses any new draw while one of
    /// the four is set.
    /// </summary>
    private GachaEventMaster missionGachaEventMaster;
    private GachaEventMaster friendGachaEventMaster;
    private GachaEventMaster rareGachaEventMaster;
    private GachaEventMaster ticketGachaEventMaster;

    private BadgeController missionBadgeController;
    private BadgeController helperBadgeController;

    private UIScrollCellController[] defaultCells; // 外からアイテム登録はしないけど、画面遷移の幅調整はして欲しい

    /// <summary>
    /// Last GetGachaList response, kept across Show calls. GetActiveGacha reads it, so price and
    /// ticket visibility checks need it to be set first.
    /// </summary>
    private GetGachaListReceived gachaListReceived;
    private DateTime latestUpdateDate = new DateTime(1970, 1, 1); // 1970 開始で、10分更新

    protected override void Awake()
    {
        base.Awake();

        // The button events are wired once here. The rare and ticket cell callbacks are instead
        // assigned each time a cell is taken from the pool.
        missionGachaButton.ButtonPressedEvent += OnPressedMissionButton;
        friendGachaButton.ButtonPressedEvent += OnPressedFriendButton;
        // These two badge controllers feed UpdateBadges: the first shows mission points, the
        // helper one shows friend points.
        missionBadgeController = badgePrefab.Instance.GetComponent<BadgeController>();
        helperBadgeController = helperBadgePrefab.Instance.GetComponent<BadgeController>();

        scheduler = gameObject.ReliableGetComponent<CellScheduler>();

        defaultCells = gameObject.GetComponentsInChildren<UIScrollCellController>();

        // プールの作成
        PoolManager.GetInstance().AddPool(PoolManager.ePoolTags.GachaCell, gachaCellPrefab, 2);
    }

    /// <summary>
    /// Every success handler calls a Set*Gacha method on this controller, and ShowGachaEffect
    /// pushes it onto the navigation stack. So this must run before a draw completes; it also
    /// passes this view's navigationController along.
    /// </summary>
    public void SetGachaEffectView(GachaEffectViewController gachaEffect)
    {
        gachaEffectViewController = gachaEffect;
        gachaEffectViewController.SetNavigationController(navigationController);
    }

    /// <summary>
    /// GetGachaList で取得した今引けるガチャ情報
    /// </summary>
    private GetGachaListReceived.ActiveGacha GetActiveGacha(int gachaMastersId)
    {
        // Linear search by master ID that returns the first match. It returns null when the server
        // listed no entry, which callers treat as never drawn; gachaListReceived must already be
        // set.
        foreach (GetGachaListReceived.ActiveGacha gacha in gachaListReceived.ActiveGachaList)
        {
            if (gacha.GachaMastersId == gachaMastersId)
            {
                return gacha;
            }
        }
        return null;
    }


    /// <summary>
    /// ガチャイベントのデータから今引ける価格を求める
    /// </summary>
    /// <param name="isSingle"> true なら1回引く, false なら複数回引く </param>
    /// <param name="gacha"> ガチャのデータ </param>
    private int GetGachaPrice(bool isSingle, GachaEventMaster gacha)
    {
        // Picks one of four master prices. A missing entry or a lottery count of 0 selects the
        // first-time price, and anything else selects the repeat price. For example, with
        // FirstSpendSingle 50 and SpendSingle 100 the first single draw costs 50; once
        // UpdateLotteryCount raises the count to 1, the next costs 100.
        GetGachaListReceived.ActiveGacha ag = GetActiveGacha(gacha.ID);
        if (ag == null || ag.LotteryCount == 0)
        {
            // 初回引く場合
            if (isSingle)
            {
                return gacha.FirstSpendSingle;
            }
            else
            {
                return gacha.FirstSpendContinuity;
            }
        }
        else
        {
            // 2回目以降引く
            if (isSingle)
            {
                return gacha.SpendSingle;
            }
            else
            {
                return gacha.SpendContinuity;
            }
        }
    }

    /// <summary>
    /// レアガチャボタンが押されたとき
    /// </summary>
    private void OnPressedRareButton(GachaEventMaster gacha, UserTicket ticket)
    {
        // Presses are dropped while the list is scrolling or when IsContainScrollArea reports
        // false, so a drag on a cell does not start a draw.
        if (IsScrolling() || !scrollView.IsContainScrollArea())
        {
            return;
        }

        // ガチャを引くことが出来ない
        if (!CanLottery())
        {
            return;
        }

        AbstractManager<SoundManager>.GetInstance().PlayDecide();

        // The price is fixed when the dialog opens and captured by the confirm lambda.
        // OnSuccessedRareGacha recomputes it the same way before raising the lottery count, so
        // both values agree.
        int price = GetGachaPrice(true, gacha);

        DialogBuilder builder = new DialogBuilder();
        builder.SetTitle(LocalizedTextManager.GetLocalizedText("RARE_GACHA"));
        builder.SetMessage(string.Format(LocalizedTextManager.GetLocalizedText("RARE_GACHA_SINGLE"), price));
        builder.SetPositiveButton(AbstractManager<LocalizedTextManager>.GetInstance().GetText("POSITIVE_TEXT"),
            () =>
            {
                // The jewel check runs locally before any request. On shortage only the shop
                // prompt appears and rareGachaEventMaster stays null, so no draw lock is taken.
                if (AbstractManager<PlayerManager>.GetInstance().PlayerModel.Jewel < price)
                {
                    // 金額が足りない
                    DialogBuilder builder2 = new DialogBuilder();
                    builder2.SetMessage(LocalizedTextManager.GetLocalizedText("TO_SHOP"));
                    builder2.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"),
                        () =>
                        {
                            AbstractManager<TitleManager>.GetInstance().MainTabController.Select(3);
                        });
                    builder2.SetNegativeButton(LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"), null);
                    AbstractManager<DialogManager>.GetInstance().ShowDialog(builder2, false);
                }
                else
                {
                    // レアガチャのボタンを押す
                    rareGachaEventMaster = gacha;
                    // rareGachaEventMaster must be set before this call because OnRetryRareGacha
                    // reads its ID. It then stays set as the busy flag until the result flow
                    // clears it.
                    OnRetryRareGacha();
                }
            });
        builder.SetNegativeButton(LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"),
            () =>
            {
                rareGachaEventMaster = null;
                OnCancelGacha();
            });
        AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
    }

    /// <summary>
    /// ガチャ対象がいない
    /// </summary>
    private void RareGachaNotFound()
    {
        // Only informs the player. SetRareGachas keeps going after this and simply builds no rare
        // cells.
        DialogBuilder builder = new DialogBuilder();
        builder.SetMessage(AbstractManager<LocalizedTextManager>.GetInstance().GetText("RARE_GACHA_NOT_FOUND"));
        builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), null);
        AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
    }

    private bool IsScrolling()
    {
        return scrollView.IsScrolling;
    }

    /// <summary>
    /// Same flow as OnPressedRareButton, but priced with the continuous price and sent as a Multi
    /// lottery. The count shown in the title and message comes from gacha.LotteryCount, not from
    /// the lotteryCount field.
    /// </summary>
    private void OnPressedMultiRareButton(GachaEventMaster gacha, UserTicket ticket)
    {
        if (IsScrolling() || !scrollView.IsContainScrollArea())
        {
            return;
        }

        // ガチャを引くことが出来ない
        if (!CanLottery())
        {
            return;
        }

        AbstractManager<SoundManager>.GetInstance().PlayDecide();

        int price = GetGachaPrice(false, gacha);

        DialogBuilder builder = new DialogBuilder();
        builder.SetTitle(string.Format(LocalizedTextManager.GetLocalizedText("RARE_GACHA_MULTI_TITLE"), gacha.LotteryCount));
        builder.SetMessage(string.Format(LocalizedTextManager.GetLocalizedText("RARE_GACHA_MULTI"), price, gacha.LotteryCount));
        builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"),
            () =>
            {
                if (AbstractManager<PlayerManager>.GetInstance().PlayerModel.Jewel < price)
                {
                    // 金額が足りない
                    DialogBuilder builder2 = new DialogBuilder();
                    builder2.SetMessage(LocalizedTextManager.GetLocalizedText("TO_SHOP"));
                    builder2.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"),
                        () =>
                        {
                            AbstractManager<TitleManager>.GetInstance().MainTabController.Select(3);
                        });
                    builder2.SetNegativeButton(LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"), null);
                    AbstractManager<DialogManager>.GetInstance().ShowDialog(builder2, false);
                }
                else
                {
                    rareGachaEventMaster = gacha;
                    OnRetryRareMultiGacha();
                }
            });

        // チェックボックスにリスナの処理を追加する
        builder.SetExtensionPrefab(checkBoxPrefab);
        // CheckPaidSkipListener binds the attached check box to IsSkipRareGacha once the dialog
        // has been built.
        builder.OnFinishSetupHandler = CheckPaidSkipListener;
        builder.SetNegativeButton(LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"),
            () =>
            {
                // Declining clears only rareGachaEventMaster. On this path it is set only on
                // confirmation, so nothing else is held at this point.
                rareGachaEventMaster = null;
            });

        AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
    }

    /// <summary>
    /// Raises the cached server count locally, so the next GetGachaPrice for this gacha returns the
    /// repeat price without refetching the list. A gacha missing from the list is left alone and
    /// keeps its first-time price.
    /// </summary>
    private void UpdateLotteryCount(int gachaMastersId)
    {
        GetGachaListReceived.ActiveGacha ag = GetActiveGacha(gachaMastersId);
        if (ag != null)
        {
            // 回した数を加算しておく
            ag.Lot();
        }
    }

    /// <summary>
    /// レアガチャが成功したとき
    /// </summary>
    private void OnSuccessedRareGacha(WWWReceivedBaseModel received)
    {
        // MonsterList is used to update the inventory, while GetMonsterList drives the effect and
        // skip decisions.
        GetGachaRareReceived rareReceived = received as GetGachaRareReceived;

        AbstractManager<PlayerManager>.GetInstance().PlayerModel.UpdateInventoryMonsterList(rareReceived.MonsterList, true);

        PlayerModelMaster playerModel = AbstractManager<PlayerManager>.GetInstance().PlayerModel;
        // The price must be read before UpdateLotteryCount below. After the count rises, the
        // repeat price would be deducted instead of the first-time price that was charged.
        int price = GetGachaPrice(true, rareGachaEventMaster);
        playerModel.Jewel -= price;

        // Saved after both the inventory and jewel changes, so one save covers both.
        AbstractManager<PlayerManager>.GetInstance().Save();

        UpdateLotteryCount(rareGachaEventMaster.ID);

        // SetRareGacha must come before ShowGachaEffect, which reads IsRare to choose the skip
        // setting.
        gachaEffectViewController.SetRareGacha();
        ShowGachaEffect(rareReceived.GetMonsterList, rareReceived.Bonus);
        AbstractManager<AdManager>.GetInstance().Ltv(16);
    }

    /// <summary>有効なレアガチャのMasterID一覧を返す</summary>
    private List<GachaEventMaster> GetRaraGachaIDs()
    {
        // Returns only rare masters open at the game time, with OpenDate inclusive and CloseDate
        // exclusive.
        return GetGachaIds(GachaEventMaster.eGachaType.Rare, false);
    }

    /// <summary>
    /// Filters all gacha event masters by type. The date window applies only when isTicket is
    /// false, so ticket gachas come back regardless of dates and SetTicketGachas checks their
    /// periods itself.
    /// </summary>
    private List<GachaEventMaster> GetGachaIds(GachaEventMaster.eGachaType type, bool isTicket)
    {
        // サーバ時刻を取得する
        var now = UnixTime.UnixTimeToDateTime(AbstractManager<PlayerManager>.GetInstance().PlayerModel.GameTimeFromUnixTime);

        if (!isTicket)
        {
            // 通常のガチャ
            return AbstractManager<PlayerManager>
                .GetInstance()
                .OtherMasters
                .GachaEventMasters
                .Values
                .Where(a => a.Type == (int)type)
                .Where(a => a.OpenDate <= now && now < a.CloseDate)
                .ToList();
        }

        return AbstractManager<PlayerManager>
            .GetInstance()
            .OtherMasters
            .GachaEventMasters
            .Values
            .Where(a => a.Type == (int)type)
            .ToList();
    }

    /// <summary>
    /// レアガチャを試行する
    /// </summary>
    private void OnRetryRareGacha()
    {
        // This method is also the retry handler, so a retry rebuilds the post from
        // rareGachaEventMaster; that field must not change while the request is pending.
        // Cancelling routes to OnCancelGacha, which releases the draw lock.
        rareClient = new ConnectionClient();
        rareClient.OnSuccessEvent = OnSuccessedRareGacha;
        rareClient.OnRetryEvent = OnRetryRareGacha;
        rareClient.OnCancelEvent = OnCancelGacha;

        GetGachaRarePost post = new GetGachaRarePost();
        post.SetGachaMastersID(rareGachaEventMaster.ID);
        post.SetLotteryType(GetGachaRarePost.eGachaType.Single);
        post.OnReceivedResponseEvent = rareClient.OnReceivedPostResult;

        rareClient.WWWPost(post, post);
    }

    /// <summary>
    /// ガチャを回すのをキャンセルする
    /// </summary>
    private void OnCancelGacha()
    {
        // Clears all four fields at once because CanLottery treats any of them as a pending draw.
        // Callers include dialog buttons, connection cancels, the end of the result flow and Hide.
        rareGachaEventMaster = null;
        friendGachaEventMaster = null;
        missionGachaEventMaster = null;
        ticketGachaEventMaster = null;
    }

    /// <summary>
    /// ガチャを引くことが出来るかどうか
    /// </summary>
    /// <returns></returns>
    private bool CanLottery()
    {
        // Any non-null event master means a draw is in progress, so a second press is refused
        // silently with no dialog.
        if (rareGachaEventMaster != null
            || friendGachaEventMaster != null
            || missionGachaEventMaster != null
            || ticketGachaEventMaster != null)
        {
            return false;
        }

        // モンスターの所持数が多過ぎるなら出来ない
        int limit = AbstractManager<PlayerManager>.GetInstance().OtherMasters.ClientConstantMasters.BoxLimit + 110;
        if (limit <= AbstractManager<PlayerManager>.GetInstance().PlayerModel.Inventories.Count)
        {
            DialogBuilder builder = new DialogBuilder();
            builder.SetMessage(LocalizedTextManager.GetLocalizedText("MONSTER_OVERFLOW"));
            builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("MONSTER_OVERFLOW_TO_MONSTER"),
                () =>
                {
                    // モンスターのタブに切り替える
                    AbstractManager<TitleManager>.GetInstance().MainTabController.Select(2);
                });
            builder.SetNegativeButton(LocalizedTextManager.GetLocalizedText("MONSTER_OVERFLOW_TO_SHOP"),
                () =>
                {
                    // ショップのタブに切り替える
                    AbstractManager<TitleManager>.GetInstance().MainTabController.Select(3);
                });
            AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
            // Returns false after showing its own dialog, so callers simply return without a
            // message.
            return false;
        }

        return true;
    }

    /// <summary>
    /// レアガチャ複数回を成功したとき
    /// </summary>
    private void OnSuccessedRareMultiGacha(WWWReceivedBaseModel received)
    {
        GetGachaRareReceived rareReceived = received as GetGachaRareReceived;

        AbstractManager<PlayerManager>.GetInstance().PlayerModel.UpdateInventoryMonsterList(rareReceived.MonsterList, true);

        PlayerModelMaster playerModel = AbstractManager<PlayerManager>.GetInstance().PlayerModel;
        // Uses the continuous price, read before UpdateLotteryCount, so a first multi draw is
        // charged FirstSpendContinuity.
        int price = GetGachaPrice(false, rareGachaEventMaster);
        playerModel.Jewel -= price;

        AbstractManager<PlayerManager>.GetInstance().Save();

        UpdateLotteryCount(rareGachaEventMaster.ID);

        gachaEffectViewController.SetRareGacha();
        ShowGachaEffect(rareReceived.GetMonsterList, rareReceived.Bonus);
        AbstractManager<AdManager>.GetInstance().Ltv(17);
    }

    /// <summary>
    /// 新規モンスター取得エフェクトへの遷移
    /// </summary>
    private void ShowGachaEffect(List<int> monsterIds, GachaBonus gachaBonus)
    {
        // The skip choice follows the kind already set on gachaEffectViewController. Rare and
        // ticket draws read IsSkipRareGacha; mission and friend draws read IsSkipFreeGacha.
        bool skip = false;
        if (gachaEffectViewController.IsRare)
        {
            skip = AbstractManager<PlayerManager>.GetInstance().PlayerModel.IsSkipRareGacha;
        }
        else
        {
            skip = AbstractManager<PlayerManager>.GetInstance().PlayerModel.IsSkipFreeGacha;
        }

        // レアガチャで1体の場合はスキップしない
        if (monsterIds.Count == 1 && gachaEffectViewController.IsRare)
        {
            skip = false;
        }

        // Badges are refreshed here, after the success handler has already deducted mission or
        // friend points.
        UpdateBadges();

        if (skip)
        {
            // Skip path: fade to black over 0.125 seconds, fill and show the compact monster list,
            // then fade back in. The draw lock stays held until OnFinishSkipEffect runs after the
            // list closes.
            AbstractManager<TitleManager>.GetInstance().MainTabController.TitleFadeController.FadeOut(Color.black, 0.125f,
                () =>
                {
                    gachaMonsterList.SetGachaMonsters(monsterIds);
                    gachaMonsterList.Show(
                        () =>
                        {
                            OnFinishSkipEffect(gachaBonus);
                        });

                    AbstractManager<TitleManager>.GetInstance().MainTabController.TitleFadeController.FadeIn(Color.black, 0.125f, null);
                });
        }
        else
        {
            // Full path: the effect view receives the monsters and a callback that shows the bonus
            // when it finishes, and is then pushed. The draw lock is released right after the
            // push, not when the effect ends.
            gachaEffectViewController.SetMonsterList(monsterIds, () =>
            {
                ShowGachaBonus(gachaBonus);
            });
            navigationController.Push(gachaEffectViewController);

            OnCancelGacha();
        }
    }

    private void ShowGachaBonus(GachaBonus bonus)
    {
        // A null bonus, or one that is not Enabled, shows nothing; otherwise a single OK dialog
        // appears.
        if (bonus == null || !bonus.Enabled)
        {
            return;
        }

        DialogBuilder builder = new DialogBuilder();
        builder.SetMessage(LocalizedTextManager.GetLocalizedText("GET_GACHA_BONUS"));
        builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), null);
        AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
    }

    private void OnFinishSkipEffect(GachaBonus gachaBonus)
    {
        // Mirrors the opening transition: fade out, hide the list, fade in. Only then does it show
        // the bonus and release the draw lock, so no new draw can start mid-transition.
        AbstractManager<TitleManager>.GetInstance().MainTabController.TitleFadeController.FadeOut(Color.black, 0.125f,
            () =>
            {
                gachaMonsterList.Hide(() =>
                {
                    AbstractManager<TitleManager>.GetInstance().MainTabController.TitleFadeController.FadeIn(Color.black, 0.125f,
                        () =>
                        {
                            ShowGachaBonus(gachaBonus);
                            OnCancelGacha();
                        });
                });
            });
    }


    /// <summary>
    /// レアガチャ複数回を試行する
    /// </summary>
    private void OnRetryRareMultiGacha()
    {
        // Same as OnRetryRareGacha except for the Multi lottery type and success handler; it
        // shares the rareClient field.
        rareClient = new ConnectionClient();
        rareClient.OnSuccessEvent = OnSuccessedRareMultiGacha;
        rareClient.OnRetryEvent = OnRetryRareMultiGacha;
        rareClient.OnCancelEvent = OnCancelGacha;

        GetGachaRarePost post = new GetGachaRarePost();
        post.SetGachaMastersID(rareGachaEventMaster.ID);
        post.SetLotteryType(GetGachaRarePost.eGachaType.Multi);
        post.OnReceivedResponseEvent = rareClient.OnReceivedPostResult;

        rareClient.WWWPost(post, post);
    }

    /// <summary>
    /// 通常ガチャの有効なIDを取得する
    /// </summary>
    private GachaEventMaster GetNormalGachaID(GachaEventMaster.eGachaType type)
    {
        // Returns the first mission or friend master whose period strictly contains the game time,
        // in the dictionary's enumeration order. Returns null when none is open.
        GachaEventMaster[] gachaEventMasters = AbstractManager<PlayerManager>.GetInstance()
            .OtherMasters
            .GachaEventMasters
            .Values
            .Where(a => a.Type == (int)type)
            .ToArray();

        if (gachaEventMasters != null)
        {
            DateTime now = UnixTime.UnixTimeToDateTime(AbstractManager<PlayerManager>.GetInstance().PlayerModel.GameTimeFromUnixTime);
            foreach (GachaEventMaster gacha in gachaEventMasters)
            {
                if (gacha.OpenDate < now && now < gacha.CloseDate)
                {
                    return gacha;
                }
            }
        }

        return null;
    }

    private void OnPressedMissionButton(tk2dButtonPhysics2D button)
    {
        // ガチャを引くことが出来ない
        if (!CanLottery())
        {
            return;
        }

        AbstractManager<SoundManager>.GetInstance().PlayDecide();

        // Setting this takes the draw lock before the dialog opens. So every exit from the dialogs
        // below must call OnCancelGacha, which the back, OK and not-found buttons do.
        missionGachaEventMaster = GetNormalGachaID(GachaEventMaster.eGachaType.Mission);
        if (missionGachaEventMaster != null)
        {
            DialogBuilder builder = new DialogBuilder();
            builder.SetTitle(LocalizedTextManager.GetLocalizedText("MISSION_COIN_GACHA"));
            int point = AbstractManager<PlayerManager>.GetInstance().PlayerModel.MissionPoint;
            // Number of affordable draws, capped at GetGachaListInterval. For example, 25 points
            // give Math.Min(8, 10) = 8, 40 points give 10, and 2 points give 0.
            int count = Math.Min(point / MissionGachaPoint, GetGachaListInterval);

            string text = LocalizedTextManager.GetLocalizedText("NORMAL_GACHA_MSG");
            builder.SetMessage(string.Format(text, point));
            builder.SetNegativeButton(LocalizedTextManager.GetLocalizedText("BACK"), OnCancelGacha);
            // The batch button appears only when at least two draws are affordable; with exactly
            // one, only the single button is offered.
            if (1 < count)
            {
                builder.SetNeutralButton(string.Format(LocalizedTextManager.GetLocalizedText("NORMAL_GACHA_LOTTERY_COUNT"), count),
                    () =>
                    {
                        // 10体まとめて引く
                        lotteryCount = count;
                        OnRetryMissionGacha();
                    });

                // チェックボックスにリスナの処理を追加する
                builder.SetExtensionPrefab(checkBoxPrefab);
                builder.OnFinishSetupHandler = CheckFreeSkipListener;
            }

            // 単発
            builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("NORMAL_GACHA_LOTTERY"),
                () =>
                {
                    // ポイント不足
                    if (count == 0)
                    {
                        // With zero affordable draws the single button shows a shortage dialog
                        // instead of sending a request, and its OK releases the lock.
                        DialogBuilder builder2 = new DialogBuilder();
                        builder2.SetMessage(LocalizedTextManager.GetLocalizedText("ENOUGH_MISSION_COIN"));
                        builder2.SetPositiveButton(AbstractManager<LocalizedTextManager>.GetInstance().GetText("OK_TEXT"), OnCancelGacha);
                        AbstractManager<DialogManager>.GetInstance().ShowDialog(builder2, false);
                    }
                    else
                    {
                        lotteryCount = 1;
                        OnRetryMissionGacha();
                    }
                });

            AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
        }
        else
        {
            // 現在のノーマルガチャが存在しないのでアップデートしてくださいメッセージ
            DialogBuilder builder = new DialogBuilder();
            builder.SetMessage(AbstractManager<LocalizedTextManager>.GetInstance().GetText("NORMAL_GACHA_NOT_FOUND"));
            builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), OnCancelGacha);
            AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
        }
    }

    /// <summary>
    /// ミッションガチャを引いたとき
    /// </summary>
    private void OnSuccessedMissionGacha(WWWReceivedBaseModel received)
    {
        GetGachaNormalReceived normalReceived = received as GetGachaNormalReceived;

        // Points are deducted per monster actually returned, not per lotteryCount requested. For
        // example, 8 monsters cost 8 × 3 = 24 points.
        AbstractManager<PlayerManager>.GetInstance().PlayerModel.MissionPoint -= MissionGachaPoint * normalReceived.GetMonsterList.Count;
        AbstractManager<PlayerManager>.GetInstance().PlayerModel.UpdateInventoryMonsterList(normalReceived.MonsterList, true);
        AbstractManager<PlayerManager>.GetInstance().Save();

        gachaEffectViewController.SetMissionGacha();
        ShowGachaEffect(normalReceived.GetMonsterList, normalReceived.Bonus);
    }

    /// <summary>
    /// ミッションガチャを試行する
    /// </summary>
    private void OnRetryMissionGacha()
    {
        // The master ID and lotteryCount are read from fields on each attempt, so a retry resends
        // the same request.
        missionClient = new ConnectionClient();
        missionClient.OnSuccessEvent = OnSuccessedMissionGacha;
        missionClient.OnRetryEvent = OnRetryMissionGacha;
        missionClient.OnCancelEvent = OnCancelGacha;

        GetGachaNormalPost post = new GetGachaNormalPost();
        post.SetGachaMastersID(missionGachaEventMaster.ID);
        post.SetLotteryCount(lotteryCount);
        post.OnReceivedResponseEvent = missionClient.OnReceivedPostResult;

        missionClient.WWWPost(post, post);
    }

    /// <summary>
    /// Same flow as the mission button, using FriendPoint at 200 per draw. For example, 450 points
    /// give Math.Min(2, 10) = 2 draws, so the batch button offers two, while 199 points give 0.
    /// </summary>
    private void OnPressedFriendButton(tk2dButtonPhysics2D button)
    {
        // ガチャを引くことが出来ない
        if (!CanLottery())
        {
            return;
        }

        AbstractManager<SoundManager>.GetInstance().PlayDecide();

        friendGachaEventMaster = GetNormalGachaID(GachaEventMaster.eGachaType.Friend);
        if (friendGachaEventMaster != null)
        {
            DialogBuilder builder = new DialogBuilder();
            builder.SetTitle(LocalizedTextManager.GetLocalizedText("FRIEND_GACHA"));
            int point = AbstractManager<PlayerManager>.GetInstance().PlayerModel.FriendPoint;
            int count = Math.Min(point / FriendGachaPoint, GetGachaListInterval);

            string text = LocalizedTextManager.GetLocalizedText("FRIEND_GACHA_MSG");
            builder.SetMessage(string.Format(text, point));
            builder.SetNegativeButton(LocalizedTextManager.GetLocalizedText("BACK"), OnCancelGacha);
            if (1 < count)
            {
                builder.SetNeutralButton(string.Format(LocalizedTextManager.GetLocalizedText("NORMAL_GACHA_LOTTERY_COUNT"), count),
                    () =>
                    {
                        // 10体まとめて引く
                        lotteryCount = count;
                        OnRetryFriendGacha();
                    });

                // チェックボックスにリスナの処理を追加する
                builder.SetExtensionPrefab(checkBoxPrefab);
                builder.OnFinishSetupHandler = CheckFreeSkipListener;
            }

            // 単発
            builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("NORMAL_GACHA_LOTTERY"),
                () =>
                {
                    // ポイント不足
                    if (count == 0)
                    {
                        DialogBuilder builder2 = new DialogBuilder();
                        builder2.SetMessage(LocalizedTextManager.GetLocalizedText("ENOUGH_FRIEND_POINT"));
                        builder2.SetPositiveButton(AbstractManager<LocalizedTextManager>.GetInstance().GetText("OK_TEXT"), OnCancelGacha);
                        AbstractManager<DialogManager>.GetInstance().ShowDialog(builder2, false);
                    }
                    else
                    {
                        lotteryCount = 1;
                        OnRetryFriendGacha();
                    }
                });

            AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
        }
        else
        {
            // 現在のノーマルガチャが存在しないのでアップデートしてくださいメッセージ
            DialogBuilder builder = new DialogBuilder();
            builder.SetMessage(AbstractManager<LocalizedTextManager>.GetInstance().GetText("FRIEND_GACHA_NOT_FOUND"));
            builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), OnCancelGacha);
            AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
        }
    }


    /// <summary>
    /// チェックボックスで無料ガチャのスキップを選んだとき
    /// </summary>
    private void CheckFreeSkipListener(DialogController dialog)
    {
        // Runs once the dialog is set up and its extension instance exists. It shows the stored
        // IsSkipFreeGacha state and writes each change straight back to the player model.
        UICheckBoxController checkBoxController = dialog.ExtensionInstance.GetComponent<UICheckBoxController>();
        checkBoxController.OnUpdateSelectedHandler =
            (bool selected) =>
            {
                AbstractManager<PlayerManager>.GetInstance().PlayerModel.IsSkipFreeGacha = selected;
            };
        checkBoxController.SetEnabled(AbstractManager<PlayerManager>.GetInstance().PlayerModel.IsSkipFreeGacha);
    }

    /// <summary>
    /// チェックボックスで有料ガチャのスキップを選んだとき
    /// </summary>
    private void CheckPaidSkipListener(DialogController dialog)
    {
        // Same as CheckFreeSkipListener, but bound to IsSkipRareGacha. The multi ticket dialog
        // also calls it from its own setup handler.
        UICheckBoxController checkBoxController = dialog.ExtensionInstance.GetComponent<UICheckBoxController>();
        checkBoxController.OnUpdateSelectedHandler =
            (bool selected) =>
            {
                AbstractManager<PlayerManager>.GetInstance().PlayerModel.IsSkipRareGacha = selected;
            };
        checkBoxController.SetEnabled(AbstractManager<PlayerManager>.GetInstance().PlayerModel.IsSkipRareGacha);
    }

    /// <summary>
    /// フレンドガチャを引いたとき
    /// </summary>
    private void OnSuccessedFriendGacha(WWWReceivedBaseModel received)
    {
        GetGachaFriendReceived friendReceived = received as GetGachaFriendReceived;

        // As in the mission case, the deduction follows the returned monster count: 2 monsters
        // cost 400 friend points.
        AbstractManager<PlayerManager>.GetInstance().PlayerModel.FriendPoint -= FriendGachaPoint * friendReceived.GetMonsterList.Count;
        AbstractManager<PlayerManager>.GetInstance().PlayerModel.UpdateInventoryMonsterList(friendReceived.MonsterList, true);
        AbstractManager<PlayerManager>.GetInstance().Save();

        gachaEffectViewController.SetFriendGacha();
        ShowGachaEffect(friendReceived.GetMonsterList, friendReceived.Bonus);
    }

    /// <summary>
    /// フレンドガチャを試行する
    /// </summary>
    private void OnRetryFriendGacha()
    {
        // Unlike the mission and rare paths, this client is kept in a local variable rather than a
        // field.
        ConnectionClient client = new ConnectionClient();
        client.OnSuccessEvent = OnSuccessedFriendGacha;
        client.OnRetryEvent = OnRetryFriendGacha;
        client.OnCancelEvent = OnCancelGacha;

        GetGachaFriendPost post = new GetGachaFriendPost();
        post.SetGachaMastersID(friendGachaEventMaster.ID);
        post.SetLotteryCount(lotteryCount);
        post.OnReceivedResponseEvent = client.OnReceivedPostResult;

        client.WWWPost(post, post);
    }


    private void OnPressedTicketGacha(GachaEventMaster gacha, UserTicket ticket)
    {
        if (IsScrolling() || !scrollView.IsContainScrollArea())
        {
            return;
        }

        // ガチャを引くことが出来ない
        if (!CanLottery())
        {
            return;
        }

        AbstractManager<SoundManager>.GetInstance().PlayDecide();

        // A single ticket draw costs gacha.SpendSingle tickets; the first-time price and the
        // server lottery count play no part here.
        int useCount = gacha.SpendSingle;

        DialogBuilder builder = new DialogBuilder();
        builder.SetTitle(LocalizedTextManager.GetLocalizedText("TICKET_GACHA"));
        builder.SetMessage(string.Format(LocalizedTextManager.GetLocalizedText("TICKET_GACHA_SINGLE"), useCount));
        builder.SetExtensionPrefab(ticketPrefab);
        builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"),
            () =>
            {
                // A missing ticket counts as none held, so the shortage dialog shows.
                // ticketGachaEventMaster is set only once enough tickets are confirmed.
                if (ticket == null || ticket.HasCount < useCount)
                {
                    DialogBuilder builder2 = new DialogBuilder();
                    builder2.SetMessage(LocalizedTextManager.GetLocalizedText("NOT_ENOUGH_RARE_GACHA_TICKET"));
                    builder2.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), OnCancelGacha);
                    AbstractManager<DialogManager>.GetInstance().ShowDialog(builder2, false);
                }
                else
                {
                    ticketGachaEventMaster = gacha;
                    lotteryCount = 1;
                    OnRetryTicketGacha();
                }
            });
        // Fills the ticket panel in the extension prefab with the held ticket, or with a zero
        // count when there is none.
        builder.OnFinishSetupHandler =
            (DialogController dc) =>
            {
                TicketWindowController twc = dc.ExtensionInstance.GetComponent<TicketWindowController>();
                if (ticket == null)
                {
                    twc.SetGachaTicket(0);
                }
                else
                {
                    twc.SetTicket(ticket);
                }
            };
        builder.SetNegativeButton(LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"), OnCancelGacha);

        AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
    }

    private void OnPressedMultiTicketGacha(GachaEventMaster gacha, UserTicket ticket)
    {
        if (IsScrolling() || !scrollView.IsContainScrollArea())
        {
            return;
        }

        // ガチャを引くことが出来ない
        if (!CanLottery())
        {
            return;
        }

        AbstractManager<SoundManager>.GetInstance().PlayDecide();

        int lot = 1;

        // 持っているガチャチケット回数から計算する、何も持っていない場合は1回
        if (ticket != null)
        {
            // Batch size is tickets held divided by the per-draw cost, clamped to
            // 1..GetGachaListInterval. For example, 7 tickets at 2 each give 3 draws using 6
            // tickets, 30 at 2 give 10, and 1 at 2 gives 0, raised to 1.
            lot = UnityEngine.Mathf.Clamp(ticket.HasCount / gacha.SpendSingle, 1, GetGachaListInterval);
        }

        // 必要なチケット回数
        int useCount = lot * gacha.SpendSingle;

        DialogBuilder builder = new DialogBuilder();
        builder.SetTitle(LocalizedTextManager.GetLocalizedText("TICKET_GACHA"));
        builder.SetMessage(string.Format(LocalizedTextManager.GetLocalizedText("TICKET_GACHA_MULTI"), useCount, lot));
        builder.SetExtensionPrefab(checkBoxAndTicketPrefab);
        builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"),
            () =>
            {
                // Because lot is at least 1, a player short of even one draw still sees this
                // dialog but gets the shortage message on confirm; for example, 1 ticket against a
                // useCount of 2 fails.
                if (ticket == null || ticket.HasCount < useCount)
                {
                    DialogBuilder builder2 = new DialogBuilder();
                    builder2.SetMessage(LocalizedTextManager.GetLocalizedText("NOT_ENOUGH_RARE_GACHA_TICKET"));
                    builder2.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), OnCancelGacha);
                    AbstractManager<DialogManager>.GetInstance().ShowDialog(builder2, false);
                }
                else
                {
                    ticketGachaEventMaster = gacha;
                    lotteryCount = lot;
                    OnRetryTicketGacha();
                }
            });
        builder.OnFinishSetupHandler =
            (DialogController dc) =>
            {
                TicketWindowController twc = dc.ExtensionInstance.GetComponent<TicketWindowController>();
                if (ticket == null)
                {
                    twc.SetGachaTicket(0);
                }
                else
                {
                    twc.SetTicket(ticket);
                }

                // The combined prefab carries both the ticket panel and the skip check box, so the
                // rare skip listener is bound here as well.
                CheckPaidSkipListener(dc);
            };
        builder.SetNegativeButton(LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"), OnCancelGacha);

        AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
    }

    /// <summary>
    /// 引くチケットガチャのIDからチケットのIDをさがしてくる
    /// </summary>
    private Optional<int> GetTicketMastersIdFromGachaMastersId(int gachaMastersId)
    {
        // Returns a valid Optional only when a held ticket master of the rare gacha ticket type
        // maps to ticketGachaEventMaster's ID, and the first match wins. ticketGachaEventMaster
        // must be set before calling.
        Optional<int> ret = new Optional<int>();

        var list = AbstractManager<PlayerManager>.GetInstance()
            .HasTicketMasters()
            .Where(a => a.MastersId == ticketGachaEventMaster.ID)
            .Where(a => (int)TicketMaster.eTicketType.RareGachaTicket == a.TicketType)
            .ToList();

        if (list != null && 0 < list.Count)
        {
            ret.Value = list[0].Id;
            ret.Valid();
        }

        return ret;
    }

    /// <summary>
    /// チケットガチャを試行する
    /// </summary>
    private void OnRetryTicketGacha()
    {
        // A ticket draw is requested by ticket master ID rather than gacha ID, so the lookup runs
        // again on every attempt, retries included.
        ConnectionClient client = new ConnectionClient();
        client.OnSuccessEvent = OnSuccessTicketGacha;
        client.OnRetryEvent = OnRetryTicketGacha;
        client.OnCancelEvent = OnCancelGacha;

        GetGachaTicketPost post = new GetGachaTicketPost();
        post.OnReceivedResponse = client.OnReceivedPostResult;

        Optional<int> ticketMastersId = GetTicketMastersIdFromGachaMastersId(ticketGachaEventMaster.ID);
        if (ticketMastersId.IsValid)
        {
            post.SetTicketMastersId(ticketMastersId.Value);
            post.SetLotteryCount(lotteryCount);

            client.WWWPost(post, post);
        }
        else
        {
            // 通信できない状態に見えるので、エラーメッセージ
            DialogBuilder builder = new DialogBuilder();
            // With no matching ticket master no request is sent. An error dialog appears, and its
            // button releases the draw lock.
            builder.SetErrorMessage();
            builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), OnCancelGacha);
            AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
        }
    }

    /// <summary>
    /// チケットガチャが成功したとき
    /// </summary>
    private void OnSuccessTicketGacha(WWWReceivedBaseModel received)
    {
        // Ticket responses are read as GetGachaRareReceived, the same type used for rare draws.
        GetGachaRareReceived rareReceived = received as GetGachaRareReceived;

        // ガチャで手に入れたモンスターの情報を更新する
        AbstractManager<PlayerManager>.GetInstance().PlayerModel.UpdateInventoryMonsterList(rareReceived.MonsterList, true);

        PlayerModelMaster playerModel = AbstractManager<PlayerManager>.GetInstance().PlayerModel;

        // すでに引いているか調べる
        GachaLottedMaster lotted = null;
        // Records that this ticket gacha has been drawn. A GachaLottedMaster is added only if its
        // ID is not yet listed, so repeated draws add no duplicates.
        foreach (GachaLottedMaster data in playerModel.GachaLottedIDs)
        {
            if (data.ID == ticketGachaEventMaster.ID)
            {
                lotted = data;
                break;
            }
        }

        if (lotted == null)
        {
            // 引いていない場合追加で保持しておく
            lotted = new GachaLottedMaster();
            lotted.ID = ticketGachaEventMaster.ID;
            playerModel.GachaLottedIDs.Add(lotted);
        }

        // Tickets are deducted on each matching cell rather than from the player's ticket list.
        // For example, 3 draws at SpendSingle 2 use 6 tickets, and then the cell's buttons are
        // refreshed for the new count.
        foreach (GachaCellViewController gachaCell in cells)
        {
            if (gachaCell.CurrentTicket != null && gachaCell.CurrentTicket.CurrentTicket.MastersId == ticketGachaEventMaster.ID)
            {
                // チケットを消費する
                gachaCell.CurrentTicket.UseTicket(lotteryCount * ticketGachaEventMaster.SpendSingle);
                // ボタンの情報を更新しておく
                gachaCell.UpdateLotteryButtons();
            }
        }

        // SetRareGacha makes ShowGachaEffect apply the paid skip setting to ticket draws too.
        gachaEffectViewController.SetRareGacha();
        ShowGachaEffect(rareReceived.GetMonsterList, rareReceived.Bonus);
        AbstractManager<AdManager>.GetInstance().Ltv(16);
    }



    /// <summary>
    /// Each badge shows how many draws the current points buy, such as 3 for 10 mission points or 2
    /// for 450 friend points; zero disables the badge.
    /// </summary>
    private void UpdateBadges()
    {
        // バッジ数を更新する
        var enableCnt = AbstractManager<PlayerManager>.GetInstance().PlayerModel.MissionPoint / MissionGachaPoint;
        if (0 < enableCnt)
        {
            missionBadgeController.Enable(enableCnt);
        }
        else
        {
            missionBadgeController.Disable();
        }

        enableCnt = AbstractManager<PlayerManager>.GetInstance().PlayerModel.FriendPoint / FriendGachaPoint;
        if (0 < enableCnt)
        {
            helperBadgeController.Enable(enableCnt);
        }
        else
        {
            helperBadgeController.Disable();
        }
    }


    /// <summary>
    /// Fetches the active-gacha list and is its own retry handler. Cancelling does nothing, so the
    /// scroll view stays empty until the next Show.
    /// </summary>
    private void GetGachaListRetry()
    {
        ConnectionClient client = new ConnectionClient();
        var post = new GetGachaListPost();
        post.OnReceivedResponseEvent = client.OnReceivedPostResult;
        client.OnSuccessEvent = GetGachaListSuccess;
        client.OnRetryEvent = GetGachaListRetry;
        client.OnCancelEvent = GetGachaListCancel;
        client.WWWPost(post, post);
    }

    private void GetGachaListCancel()
    {
    }

    /// <summary>
    /// Handles both fresh responses and, from Show, the cached one. It rebuilds every cell from the
    /// stored list and current master data.
    /// </summary>
    private void GetGachaListSuccess(WWWReceivedBaseModel received)
    {
        gachaListReceived = received as GetGachaListReceived;
        SetRareGachas();
        SetTicketGachas();

        // 状態を初期化する
        IOrderedEnumerable<GachaCellViewController> a = gachaLists.OrderBy(a1 => a1.Priority);
        // Cells are added in ascending Priority. OrderBy is stable, so equal priorities keep rare
        // cells ahead of ticket cells, each group in creation order.
        foreach (GachaCellViewController item in a)
        {
            cells.Add(item);
            scrollView.AddCell(item);
        }

        // The scheduler starts on the sorted cells, and ShowTask then steps it once per frame.
        scheduler.Scheduling(cells, 0);

        StartCoroutine(ShowTask());
    }

    /// <summary>
    /// Polls UpdateCells once per frame until it reports completion.
    /// </summary>
    IEnumerator ShowTask()
    {
        while (!scheduler.UpdateCells())
        {
            yield return 0;
        }
    }

    /// <summary>
    /// Every Show tears down and rebuilds the cell list. The network fetch is skipped when a cached
    /// list exists and no more than 600 seconds of server time have passed since latestUpdateDate.
    /// </summary>
    public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
    {
        base.Show(finishedEvent, hashTag);

        // 出てきたカードを隠しておく
        gachaMonsterList.Hide(null, 0);

        // Cleared before the fetch so that GetGachaListSuccess starts from empty lists.
        cells.Clear();
        gachaLists.Clear();
        scrollView.RemoveAll();

        // ガチャ情報の取得
        DateTime now = AbstractManager<PlayerManager>.GetInstance().PlayerModel.ServerTimeFromDateTime;
        TimeSpan passTimeSpan = now - latestUpdateDate;
        if (gachaListReceived == null || TimeSpan.FromSeconds(600) < passTimeSpan)
        {
            GetGachaListRetry();
        }
        else
        {
            GetGachaListSuccess(gachaListReceived);
        }

        // Badges are refreshed from the current points whether or not the list is refetched.
        UpdateBadges();
    }

    /// <summary>
    /// Builds one pooled cell per open rare gacha and wires its single and multi presses to the
    /// rare handlers. The second SetGacha argument is true here and false for ticket cells.
    /// </summary>
    private void SetRareGachas()
    {
        // 引けるレアガチャのIDを取得
        List<GachaEventMaster> rareGachaIds = GetRaraGachaIDs();
        if (rareGachaIds.Count == 0)
        {
            RareGachaNotFound();
        }

        AllOtherMasters otherMasters = AbstractManager<PlayerManager>.GetInstance().OtherMasters;

        // 表示グループにレアガチャのセルを詰める
        foreach (GachaEventMaster gacha in rareGachaIds)
        {
            // キャンペーン対象ガチャならキャンペーンの開催状態を確認する
            if (gacha.CampaignTargetMastersId != 0 && !otherMasters.CheckCampaignEnabled(gacha.CampaignTargetMastersId))
            {
                // Skipped when the gacha is tied to a campaign (a non-zero ID) that
                // CheckCampaignEnabled reports closed; ID 0 bypasses the check.
                continue;
            }

            // プールの取得
            UnityEngine.GameObject obj = AbstractManager<PoolManager>.GetInstance().GetPoolingObject(PoolManager.ePoolTags.GachaCell);

            GachaCellViewController gachaCell = obj.GetComponent<GachaCellViewController>();
            gachaCell.OnPressedSingleGacha = OnPressedRareButton;
            gachaCell.OnPressedMultiGacha = OnPressedMultiRareButton;
            gachaCell.SetGacha(gacha, true, null);
            gachaLists.Add(gachaCell);
        }
    }

    /// <summary>
    /// Builds pooled cells for ticket gachas. Each is paired with the player's rare gacha ticket
    /// whose master MastersId equals the gacha ID, or with null if there is none.
    /// </summary>
    private void SetTicketGachas()
    {
        List<UserTicket> ticketList = AbstractManager<PlayerManager>.GetInstance().HasTickets;

        PlayerManager playerManager = AbstractManager<PlayerManager>.GetInstance();

        // チケットガチャのIDを取得
        List<GachaEventMaster> ticketGachaIds = GetGachaIds(GachaEventMaster.eGachaType.Ticket, true);

        AllOtherMasters otherMasters = AbstractManager<PlayerManager>.GetInstance().OtherMasters;

        var now = AbstractManager<PlayerManager>.GetInstance().PlayerModel.ServerTimeFromDateTime;

        // 表示グループにガチャのセルを詰める
        foreach (GachaEventMaster gacha in ticketGachaIds)
        {
            // gacha に交換対象になるか調べる
            UserTicket ticket = null;
            foreach (UserTicket userTicket in ticketList)
            {
                TicketMaster ticketMaser = playerManager.GetTicket(userTicket.TicketMastersId);
                if ((int)TicketMaster.eTicketType.RareGachaTicket != ticketMaser.TicketType)
                {
                    continue;
                }

                // The first matching ticket wins; later tickets for the same gacha are ignored.
                if (gacha.ID == ticketMaser.MastersId)
                {
                    ticket = userTicket;
                    break;
                }
            }

            // ガチャの開催期間を調べて表示ができるか調べる
            bool enableToOpen = false;
            // Non-campaign gachas show only within their own period, with both ends inclusive.
            if (gacha.CampaignTargetMastersId == 0)
            {
                //　キャンペーン対象ではない場合
                if (gacha.OpenDate <= now && now <= gacha.CloseDate)
                {
                    enableToOpen = true;
                }
            }
            else
            {
                //　キャンペーン対象だった場合
                DateTime open = otherMasters.GetCampaignOpenDateTime(gacha.CampaignTargetMastersId);
                DateTime close = otherMasters.GetCampaignCloseDateTime(gacha.CampaignTargetMastersId);
                GetGachaListReceived.ActiveGacha activeGacha = GetActiveGacha(gacha.ID);
                bool lotted = activeGacha != null && 0 < activeGacha.LotteryCount;
                bool enableOpen = open <= now && now <= close;
                bool hasTicket = ticket != null && 0 < ticket.HasCount;

                // Campaign gachas use the campaign period instead. For example, a campaign gacha
                // drawn once (LotteryCount 1) with 0 tickets left stays hidden even inside the
                // period. With 2 tickets it shows even after the period closes.
                if (hasTicket)
                {
                    // キャンペーンガチャはチケットを持っていたら表示する
                    enableToOpen = true;
                }
                else if (enableOpen && !lotted)
                {
                    // 回して無いガチャはガチャ開催期間に表示する
                    enableToOpen = true;
                }
            }

            if (!enableToOpen)
            {
                continue;
            }

            // プールの取得
            UnityEngine.GameObject obj = AbstractManager<PoolManager>.GetInstance().GetPoolingObject(PoolManager.ePoolTags.GachaCell);

            GachaCellViewController gachaCell = obj.GetComponent<GachaCellViewController>();
            gachaCell.OnPressedSingleGacha = OnPressedTicketGacha;
            gachaCell.OnPressedMultiGacha = OnPressedMultiTicketGacha;
            // The matched ticket, which may be null, is handed to the cell; OnSuccessTicketGacha
            // later reads it back through CurrentTicket.
            gachaCell.SetGacha(gacha, false, ticket);
            gachaLists.Add(gachaCell);
        }
    }

    protected override void ShowUpdate(float deltaTime)
    {
        base.ShowUpdate(deltaTime);
    }

    public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
    {
        // Only GachaCellViewController cells go back to the pool. The list and scroll view are
        // then emptied and any pending draw lock is released before the base hide.
        foreach (var item in cells)
        {
            if (item is GachaCellViewController)
            {
                item.Hide();
                AbstractManager<PoolManager>.GetInstance().ReturnPoolingObject(256, item.gameObject);
            }
        }

        cells.Clear();
        scrollView.RemoveAll();
        OnCancelGacha();

        base.Hide(finishedEvent, hashTag);
    }

    protected override void HideUpdate(float deltaTime)
    {
        base.HideUpdate(deltaTime);

        // HideFinish follows the base update directly, with no condition.
        HideFinish();
    }
}
