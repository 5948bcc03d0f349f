/*
 * Shows the mission page: each Show sends a GetMissionListPost, and Success fills
 * currentMissionList. Success also compares the missions with the list saved on the player model
 * to mark new ones and count badges per category. UpdateCategory and UpdateMissionList then
 * rebuild pooled cells for one category, and the ShowObjects coroutine reveals them once the
 * CellScheduler is done. Pressing a reportable cell sends a reward request through a separate
 * ConnectionClient. OnReportSuccess then applies the reward to the player, lowers that category's
 * badge, returns the cell to the pool and opens result dialogs. Awake registers four category
 * badges, and every loop over the category enum indexes them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 「ミッション」ページ
/// </summary>
public class MissionViewController : UIConnectionViewController
{
    /// <summary>
    /// Prefab for mission cells; Awake registers it in the pool under the MissionCell tag with 10
    /// objects.
    /// </summary>
    [SerializeField]
    GameObject missionCellPrefab;
    [SerializeField]
    UIScrollViewController scrollView;
    [SerializeField]
    tk2dToggleButton stepupButton;
    [SerializeField]
    tk2dToggleButton eventButton;
    [SerializeField]
    tk2dToggleButton targetButton;
    [SerializeField]
    tk2dToggleButton dailyButton;
    /// <summary>
    /// Badge sub-views whose instantiated BadgeController is registered per category in Awake; each
    /// one shows how many missions in its category are new or reportable.
    /// </summary>
    [SerializeField]
    UISubViewPrefab stepupBadge;
    [SerializeField]
    UISubViewPrefab eventBadge;
    [SerializeField]
    UISubViewPrefab targetBadge;
    [SerializeField]
    UISubViewPrefab dailyBadge;
    /// <summary>
    /// Extension prefab placed inside the segment-up dialog; SetSegmentData fills it once that
    /// dialog has finished setting up.
    /// </summary>
    [SerializeField]
    GameObject missionCertificateRankPrefab;

    /// <summary>
    /// Set by OnPressedReport and read by OnReportRetry and OnReportSuccess; OnReportSuccess sets
    /// it back to null once the cell has been removed.
    /// </summary>
    MissionCellController reportCell;   // レポートを行ったミッションセル
    /// <summary>
    /// Category currently shown; the tab handlers compare against it, so pressing the active tab
    /// does nothing. It holds the enum's default value until the first UpdateCategory call.
    /// </summary>
    GetMissionListReceived.MissionMaster.eMissionCategory missionCategory;

    // 見えているCell
    CellScheduler cellScheduler;
    /// <summary>
    /// Cells currently taken from the pool for the shown category; Clear returns each one to the
    /// pool and ShowObjects activates them.
    /// </summary>
    List<UIScrollCellController> missionCellList;

    // 最初のデータ受け取りは通常通信の仕様と変える(直前で通信した記録が無いといけないので)
    bool isLoading;

    /// <summary>
    /// Every mission from the latest list response, across all categories; UpdateMissionList
    /// filters it by category and OnReportSuccess removes the reported entry.
    /// </summary>
    List<GetMissionListReceived.MissionMaster> currentMissionList = new List<GetMissionListReceived.MissionMaster>();
    Dictionary<GetMissionListReceived.MissionMaster.eMissionCategory, BadgeController> badges = new Dictionary<GetMissionListReceived.MissionMaster.eMissionCategory, BadgeController>();
    /// <summary>
    /// Per-category count of missions that are new or reportable; Show and Success reset every key
    /// to zero first, so the += in Success always finds its key.
    /// </summary>
    Dictionary<GetMissionListReceived.MissionMaster.eMissionCategory, int> badgeCount = new Dictionary<GetMissionListReceived.MissionMaster.eMissionCategory, int>();

    // レポート報酬受け取り通信
    ConnectionClient reportClient;

    protected override void Awake()
    {
        // 通信クラス初期化
        this.reportClient = new ConnectionClient();

        // セル準備
        this.cellScheduler = this.gameObject.ReliableGetComponent<CellScheduler>();
        // Preloads 10 cells; UpdateMissionList takes cells from this pool, and Clear and
        // OnReportSuccess give them back.
        AbstractManager<PoolManager>.GetInstance().AddPool(PoolManager.ePoolTags.MissionCell, this.missionCellPrefab, 10);
        this.missionCellList = new List<UIScrollCellController>();

        // セルを押したときのハンドラを設定
        this.scrollView.OnUpCellHandler = this.OnPressedReport;

        // One BadgeController per category. Show and Success index this dictionary for each enum
        // value, so a category without an entry here would throw on the first Show.
        this.badges.Add(GetMissionListReceived.MissionMaster.eMissionCategory.Stepup, this.stepupBadge.Instance.GetComponent<BadgeController>());
        this.badges.Add(GetMissionListReceived.MissionMaster.eMissionCategory.Event, this.eventBadge.Instance.GetComponent<BadgeController>());
        this.badges.Add(GetMissionListReceived.MissionMaster.eMissionCategory.Target, this.targetBadge.Instance.GetComponent<BadgeController>());
        this.badges.Add(GetMissionListReceived.MissionMaster.eMissionCategory.Daily, this.dailyBadge.Instance.GetComponent<BadgeController>());

        base.Awake();
    }

    /// <summary>
    /// Subscribes the four tab handlers each time the view is enabled; OnDisable removes the same
    /// delegates, so there is one subscription per enable cycle.
    /// </summary>
    void OnEnable()
    {
        // イベントハンドラを設定
        this.stepupButton.Button.ButtonPressedEvent += this.OnPressedStepupButton;
        this.eventButton.Button.ButtonPressedEvent += this.OnPressedEventButton;
        this.targetButton.Button.ButtonPressedEvent += this.OnPressedTargetButton;
        this.dailyButton.Button.ButtonPressedEvent += this.OnPressedDailyButton;
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        // イベントハンドラを削除
        this.stepupButton.Button.ButtonPressedEvent -= this.OnPressedStepupButton;
        this.eventButton.Button.ButtonPressedEvent -= this.OnPressedEventButton;
        this.targetButton.Button.ButtonPressedEvent -= this.OnPressedTargetButton;
        this.dailyButton.Button.ButtonPressedEvent -= this.OnPressedDailyButton;
    }

    /// <summary>
    /// Ignores a press on the tab already shown, so the list is not rebuilt and the decide sound
    /// does not play again. The other three handlers below follow the same pattern.
    /// </summary>
    void OnPressedStepupButton(tk2dButtonPhysics2D button)
    {
        // ステップアップへ切り替え
        if (this.missionCategory == GetMissionListReceived.MissionMaster.eMissionCategory.Stepup)
        {
            return;
        }

        this.UpdateCategory(GetMissionListReceived.MissionMaster.eMissionCategory.Stepup);
    }

    void OnPressedEventButton(tk2dButtonPhysics2D button)
    {
        // イベントへ切り替え
        if (this.missionCategory == GetMissionListReceived.MissionMaster.eMissionCategory.Event)
        {
            return;
        }

        this.UpdateCategory(GetMissionListReceived.MissionMaster.eMissionCategory.Event);
    }

    void OnPressedTargetButton(tk2dButtonPhysics2D button)
    {
        // ターゲットへ切り替え
        if (this.missionCategory == GetMissionListReceived.MissionMaster.eMissionCategory.Target)
        {
            return;
        }

        this.UpdateCategory(GetMissionListReceived.MissionMaster.eMissionCategory.Target);
    }

    void OnPressedDailyButton(tk2dButtonPhysics2D button)
    {
        // デイリーへ切り替え
        if (this.missionCategory == GetMissionListReceived.MissionMaster.eMissionCategory.Daily)
        {
            return;
        }

        this.UpdateCategory(GetMissionListReceived.MissionMaster.eMissionCategory.Daily);
    }

    // カテゴリ入れ替え時の共通処理
    void UpdateCategory(GetMissionListReceived.MissionMaster.eMissionCategory category)
    {
        // 決定音を鳴らす
        AbstractManager<SoundManager>.GetInstance().PlayDecide();

        // ボタンの切り替え
        this.missionCategory = category;

        // At most one flag turns true; a category outside the four cases leaves all four toggles
        // with Enable false.
        var isStepupButton = false;
        var isEventButton = false;
        var isTargetButton = false;
        var isDailyButton = false;

        switch (category)
        {
            case GetMissionListReceived.MissionMaster.eMissionCategory.Stepup:
                isStepupButton = true;
                break;
            case GetMissionListReceived.MissionMaster.eMissionCategory.Target:
                isTargetButton = true;
                break;
            case GetMissionListReceived.MissionMaster.eMissionCategory.Event:
                isEventButton = true;
                break;
            case GetMissionListReceived.MissionMaster.eMissionCategory.Daily:
                isDailyButton = true;
                break;
        }

        // All four toggles are written, so the one that was active before is switched off.
        this.stepupButton.Enable = isStepupButton;
        this.dailyButton.Enable = isDailyButton;
        this.eventButton.Enable = isEventButton;
        this.targetButton.Enable = isTargetButton;

        // ミッションリストの作りなおし
        this.UpdateMissionList(this.missionCategory);
    }

    /// <summary>
    /// Fetches the whole mission list, with every category in one request. Show calls this each
    /// time the page opens, and Success processes the response.
    /// </summary>
    protected override void Retry()
    {
        // 最初のデータ受け取り
        this.isLoading = true;

        GetMissionListPost post = new GetMissionListPost();
        post.OnReceivedResponseEvent = this.OnReceivedPostResult;
        this.WWWPost(post, post);
    }

    protected override void Cancel()
    {
    }

    /// <summary>
    /// Used when the response holds no missions; the OK button pops this page off the navigation
    /// stack.
    /// </summary>
    void ShowDontExistsMission()
    {
        // 初期状態ではここに来ないUIのため設計未定
        var builder = new DialogBuilder();
        builder.SetMessage(AbstractManager<LocalizedTextManager>.GetInstance().GetText("MISSION_NOT_FOUND"));
        builder.SetPositiveButton(AbstractManager<LocalizedTextManager>.GetInstance().GetText("OK_TEXT"), () =>
        {
            this.navigationController.Pop();
        });
        AbstractManager<DialogManager>.GetInstance().ShowDialog(builder);
    }

    /// <summary>
    /// 通信成功ハンドラ
    /// </summary>
    protected override void Success(WWWReceivedBaseModel received)
    {
        // 時間取得時にサーバーの現在時間を更新するが、ここでも更新しておく
        AbstractManager<PlayerManager>.GetInstance().PlayerModel.latestUpdateMissionDate = AbstractManager<PlayerManager>.GetInstance().PlayerModel.ServerTimeFromDateTime;

        // 各種情報をアップデート
        GetMissionListReceived missionReceived = received as GetMissionListReceived;
        // An empty list skips the badge, saved-list and cell rebuilding; the player data is still
        // saved at the end.
        if (missionReceived.MissionList.Count == 0)
        {
            this.ShowDontExistsMission();
        }
        else
        {
            // バッジ表示を初期化
            foreach (var category in (GetMissionListReceived.MissionMaster.eMissionCategory[])System.Enum.GetValues(typeof(GetMissionListReceived.MissionMaster.eMissionCategory)))
            {
                // Resets every category before counting, so counts from a previous response do not
                // carry over.
                this.badges[category].Disable();
                this.badgeCount[category] = 0;
            }

            this.currentMissionList.Clear();

            // 以前のセーブデータを取得
            var missionLists = AbstractManager<PlayerManager>.GetInstance().PlayerModel.HasMissionList;

            // Example: a saved list with ids 5 and 7 and a Daily response of 5 (reportable), 7
            // (not reportable) and 9. Id 9 is absent, so it is marked new and counted. Id 5 is
            // counted because it is reportable, giving a Daily badge of 2. With no saved list,
            // IsNew is left as received and nothing is counted.
            for (var i = 0; i < missionReceived.MissionList.Count; i++)
            {
                var missionMaster = missionReceived.MissionList[i];

                // 表示用のデータを更新
                if(missionLists != null)
                {
                    // 取り出した内容を更新する
                    if(!missionLists.ContainsKey(missionMaster.UserMissionMastersID))
                    {
                        missionMaster.IsNew = true;
                        this.badgeCount[missionMaster.Category] += 1;
                    }
                    else
                    {
                        missionMaster.IsNew = false;
                        if (missionMaster.IsReport)
                        {
                            this.badgeCount[missionMaster.Category] += 1;
                        }
                    }
                }

                this.currentMissionList.Add(missionMaster);
            }

            foreach (var category in (GetMissionListReceived.MissionMaster.eMissionCategory[])System.Enum.GetValues(typeof(GetMissionListReceived.MissionMaster.eMissionCategory)))
            {
                // Only categories with a positive count show a badge; the others stay disabled
                // from the reset above.
                if (0 < this.badgeCount[category])
                    this.badges[category].Enable(this.badgeCount[category]);
            }

            // 今回の内容を反映したリストを作り直し
            missionLists = new SerializableDictionary<int, GetMissionListReceived.MissionMaster>();
            foreach(GetMissionListReceived.MissionMaster tmp in missionReceived.MissionList)
            {
                missionLists.Add(tmp.UserMissionMastersID, tmp);
            }
            AbstractManager<PlayerManager>.GetInstance().PlayerModel.HasMissionList = missionLists;

            // メニューボタンの通知を更新
            AbstractManager<TitleManager>.GetInstance().RePushPlayingInfo();

            // ミッションのリストを表示する準備が整う
            this.isLoading = false;

            // 初期は「ステップアップ」を表示
            this.UpdateCategory(GetMissionListReceived.MissionMaster.eMissionCategory.Stepup);
        }

        // プレイヤーデータを保存
        AbstractManager<PlayerManager>.GetInstance().Save();
    }

    // 対象のデータから作成
    void UpdateMissionList(GetMissionListReceived.MissionMaster.eMissionCategory type)
    {
        // 既存のセルを削除
        this.Clear();

        // データからセルを作り直す
        foreach (var missionMaster in this.currentMissionList)
        {
            // Only missions of the requested category get cells, in the order of the response.
            if (missionMaster.Category != type)
            {
                continue;
            }

            // Cells go back to the pool in Clear, or in OnReportSuccess when a single mission is
            // reported.
            var missionObject = AbstractManager<PoolManager>.GetInstance().GetPoolingObject(PoolManager.ePoolTags.MissionCell);

            // masterデータから情報を取得・表示
            var missionCell = missionObject.GetComponent<MissionCellController>();
            missionCell.SetMissionData(missionMaster);

            // IsNew was decided in Success by comparing with the saved list.
            if (missionMaster.IsNew)
            {
                missionCell.EnableNewMark();
            }

            // 一度外に移動
            missionCell.OutOfView();

            // スケジューラに登録するまでは非表示
            missionCell.gameObject.SetActive(false);

            // The cell is added while inactive and out of view; ShowObjects activates it after the
            // scheduler finishes.
            this.scrollView.AddCell(missionCell);

            this.missionCellList.Add(missionCell);
        }

        // 登録が終わったら全体の表示を予約
        this.cellScheduler.Scheduling(this.missionCellList);

        // シーケンスが表示中なら停止(すでに表示されているものも居るため)
        this.StopAllCoroutines();
        // StopAllCoroutines stops a ShowObjects still running from an earlier switch, so only one
        // coroutine drives the scheduler and activates the rebuilt list.
        this.StartCoroutine(this.ShowObjects());
    }

    /// <summary>
    /// 「レポート」押したときの処理
    /// </summary>
    void OnPressedReport(UIScrollCellController cell)
    {
        // Keeps the pressed cell so the reward callbacks know which mission to apply and remove;
        // OnReportRetry sends nothing for a mission that is not reportable.
        MissionCellController MissionCell = cell as MissionCellController;

        this.reportCell = MissionCell;
        this.OnReportRetry();
    }

    // OnReceivedSuccessで特殊処理(ダイアログを追加＆差分のみ取り出す形にしたいため通信部分は丸々コピペ)
    void OnReportSuccess(WWWReceivedBaseModel received)
    {
        // Each positive amount replaces the stored total rather than adding to it. Example:
        // holding 5000 gold, a response Gold of 0 keeps 5000, while 5200 sets 5200.
        GetMissionRewardReceived rewardReceived = received as GetMissionRewardReceived;

        var player = AbstractManager<PlayerManager>.GetInstance();

        // 数量, モンスターの更新
        player.PlayerModel.Jewel = 0 < rewardReceived.StoneNum ? rewardReceived.StoneNum : player.PlayerModel.Jewel;
        player.PlayerModel.Gold = 0 < rewardReceived.Gold ? rewardReceived.Gold : player.PlayerModel.Gold;
        player.PlayerModel.MissionPoint = 0 < rewardReceived.MissionPoint ? rewardReceived.MissionPoint : player.PlayerModel.MissionPoint;
        player.PlayerModel.UpdateInventoryMonsterList(rewardReceived.MonsterList, true);

        // A ticket is added only when both the ticket id and the amount are positive.
        if (0 < rewardReceived.GetTicketMastersId && 0 < rewardReceived.GetTicketValue)
        {
            player.AddTicket(rewardReceived.GetTicketMastersId, rewardReceived.GetTicketValue);
        }

        // 当該バッジカウントを減らしてなくなったら非表示
        badgeCount[reportCell.MissionMaster.Category] -= 1;
        // Example: a Daily badge at 2 drops to 1 and shows 1; at 1 it drops to 0 and is hidden.
        if(badgeCount[reportCell.MissionMaster.Category] <= 0)
        {
            badges[reportCell.MissionMaster.Category].Disable();
        } else {
            badges[reportCell.MissionMaster.Category].Enable(badgeCount[reportCell.MissionMaster.Category]);
        }

        // 保留情報の更新
        player.Save();

        // セルを削除
        this.scrollView.Remove(this.reportCell);
        // The cell leaves the scroll view and returns to the pool. Both lists then drop it, so a
        // later category switch will not recreate it.
        AbstractManager<PoolManager>.GetInstance().ReturnPoolingObject(PoolManager.ePoolTags.MissionCell, this.reportCell.gameObject);

        // このクラスが持っているセル情報を更新
        this.missionCellList.Remove(this.reportCell);
        this.currentMissionList.Remove(this.reportCell.MissionMaster);

        // Cleared so the next press sets a new target.
        this.reportCell = null;

        // ミッションのセーブデータ(報酬受け取りしたことを保存しておく)
        AbstractManager<PlayerManager>.GetInstance().PlayerModel.latestUpdateMissionDate = AbstractManager<PlayerManager>.GetInstance().PlayerModel.ServerTimeFromDateTime;
        // The segment id is stored before saving, so SetSegmentData reads the new value when the
        // segment-up dialog opens.
        AbstractManager<PlayerManager>.GetInstance().PlayerModel.MissionSegment = rewardReceived.SegmentId;

        // プレイヤーデータを上書き保存
        player.Save();

        var builder = new DialogBuilder();
        builder.SetMessage(AbstractManager<LocalizedTextManager>.GetInstance().GetText("MISSION_REPORT_SUCCESS"));
        builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), () =>
        {
            // The segment-up dialog opens only after the first dialog's positive button. Its own
            // button calls Show(null), which resets the badges and fetches the list again.
            if (rewardReceived.IsSegmentUp)
            {
                var segmentDialogBuilder = new DialogBuilder();

                segmentDialogBuilder.SetExtensionPrefab(this.missionCertificateRankPrefab);
                segmentDialogBuilder.OnFinishSetupHandler = this.SetSegmentData;

                segmentDialogBuilder.SetMessage(LocalizedTextManager.GetLocalizedText("MISSOIN_SEGMENT_UP_TEXT"));
                segmentDialogBuilder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), () =>
                {
                    // 再表示
                    this.Show(null);
                });

                // SEを鳴らす
                AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.JIN_PM_02, false);

                AbstractManager<DialogManager>.GetInstance().ShowDialog(segmentDialogBuilder);
            }
        });
        AbstractManager<DialogManager>.GetInstance().ShowDialog(builder);
    }

    /// <summary>
    /// Runs as OnFinishSetupHandler after the dialog has instantiated its extension prefab; it
    /// reads the MissionSegment stored in OnReportSuccess.
    /// </summary>
    void SetSegmentData(DialogController dc)
    {
        var MissionCertificate = dc.ExtensionInstance.GetComponent<MissionCertificateController>();
        MissionCertificate.SetSegmentName(AbstractManager<PlayerManager>.GetInstance().PlayerModel.MissionSegment);

        dc.ChangeAnchor(tk2dBaseSprite.Anchor.UpperCenter);
    }

    // ConnectionControllerからコードを複製して特殊処理を入れる
    void OnReportRetry()
    {
        // Each call reassigns the client's success and retry events. OnRetryEvent points back
        // here, so a retry resends the request for the same reportCell.
        if (this.reportCell.MissionMaster.IsReport)
        {
            GetMissionRewardPost post = new GetMissionRewardPost();
            post.SetClearedMissionID(this.reportCell.MissionMaster.UserMissionMastersID);
            post.OnReceivedResponseEvent = this.reportClient.OnReceivedPostResult;
            this.reportClient.OnSuccessEvent = this.OnReportSuccess;
            this.reportClient.OnRetryEvent = this.OnReportRetry;
            this.reportClient.WWWPost(post, post);
        }
    }

    /// <summary>
    /// Badges are reset first, then base.Show runs and Retry starts the fetch. ShowFinish is called
    /// right away, without waiting for the response.
    /// </summary>
    public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
    {
        // ここでバッジ表示を初期化
        foreach (var category in (GetMissionListReceived.MissionMaster.eMissionCategory[])System.Enum.GetValues(typeof(GetMissionListReceived.MissionMaster.eMissionCategory)))
        {
            this.badges[category].Disable();
            this.badgeCount[category] = 0;
        }


        base.Show(finishedEvent, hashTag);

        this.Retry();

        this.ShowFinish();
    }

    // 裏でNewマークを確認してセル内に履歴は保存できるが、表画面から戻ってきたときのため再作成が必要
    IEnumerator ShowObjects()
    {
        // フレームを一度飛ばさないとひとつ前の画面でセルの移動が終わってしまう
        yield return 0;

        // UpdateCells returns true once scheduling is complete; until then the coroutine waits one
        // frame per loop.
        while (!this.cellScheduler.UpdateCells())
        {
            yield return 0;
        }

        // Activates the cells hidden in UpdateMissionList and sets their sprite and text colors to
        // white when they have a color changer.
        foreach (var cell in this.missionCellList)
        {
            cell.gameObject.SetActive(true);

            var colorChanger = cell.GetComponent<tk2dSpriteAndTextColor>();
            if (colorChanger != null)
            {
                colorChanger.SpriteColor = Color.white;
                colorChanger.TextColor = Color.white;
            }
        }
    }

    /// <summary>
    /// Leaving the page returns all cells to the pool; the fetch started in the next Show rebuilds
    /// them.
    /// </summary>
    public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
    {
        base.Hide(finishedEvent, hashTag);

        this.Clear();

        this.HideFinish();
    }

    // 取り除く・メモリにしまう
    void Clear()
    {
        // The scroll view is emptied first, then every cell goes back to the pool.
        this.scrollView.RemoveAll();

        // 使いまわしスタックに入れる
        foreach (var cell in this.missionCellList)
        {
            AbstractManager<PoolManager>.GetInstance().ReturnPoolingObject(PoolManager.ePoolTags.MissionCell, cell.gameObject);
        }

        // 生成したオブジェクトをクリア
        this.missionCellList.Clear();
    }

}
