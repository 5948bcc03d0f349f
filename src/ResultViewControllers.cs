/*
 * Plays the step-by-step reveal views of the dungeon result: scout additions, the reward text, the
 * target frame, the team level-up and the dropped monsters. Each view is filled in Initialize or
 * Start, and then Show starts a coroutine that either reveals items one every 0.5 seconds or waits
 * fixed times. ShowFinish is called at the end, in several views only after a press read through
 * Input.GetMouseButtonDown(0). The level-up view runs one coroutine per team cell and counts their
 * completion callbacks before it accepts the closing press.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 交換追加リスト View コントローラ.
/// </summary>
public class ExchangeAddedListViewController : UIViewController
{
	[SerializeField] UISubViewPrefabList dropLayouter;
	[SerializeField] tk2dButtonPhysics2D baseButton;
	[SerializeField] tk2dButtonPhysics2D scoutButton;
	/// <summary>
	/// Stays false until every scout icon has been revealed, so both buttons ignore presses during
	/// the reveal.
	/// </summary>
	bool touchEnabled = false;


	protected override void Awake()
	{
		base.Awake();
		baseButton.ButtonPressedEvent += OnPressedBaseButton;
		scoutButton.ButtonPressedEvent += OnPressedScoutButton;
	}


    public void Initialize(DungeonResultReceived dungeonResult)
	{
		// With a null scout list, no icons are created.
		if (dungeonResult.ScoutMonsterIDs == null)	return;

		// One icon is made per scout id, and each is set up and hidden so that Show can reveal
		// them in order.
		dropLayouter.Create(dungeonResult.ScoutMonsterIDs.Count);
		var layouts = dropLayouter.InstanceList;
		for (int i=0; i<dungeonResult.ScoutMonsterIDs.Count; ++i)
		{
			var obj = layouts[i];
			MonsterIconAndTribeController mi = obj.GetComponent<MonsterIconAndTribeController>();
			var monsterModel = PlayerManager.GetMonsterMaster(dungeonResult.ScoutMonsterIDs[i]);
			mi.SetMonster(monsterModel);
			obj.SetActive(false);
		}
	}

	void OnPressedBaseButton(tk2dButtonPhysics2D button)
	{
		if (touchEnabled) {
			// The base button ends this view, which lets ResultDropViewController finish its
			// chain.
			ShowFinish();
		}
	}

	void OnPressedScoutButton(tk2dButtonPhysics2D button)
	{
		// The scout button switches the main tab but does not call ShowFinish.
		if (touchEnabled) {
			// スカウトタブへ
			AbstractManager<TitleManager>.GetInstance().MainTabController.Select((int)eTitleMainTabID.Scout);
		}
	}


    public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
    {
        base.Show(finishedEvent, hashTag);
        // The call without arguments picks the iterator overload of ShowUpdate, not the
        // ShowUpdate(float) override.
        StartCoroutine(ShowUpdate());
    }
	protected override void ShowUpdate(float deltaTime)
	{
	}

    /// <summary>
    /// 演出
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowUpdate()
	{
		var layouts = dropLayouter.InstanceList;
		for (int i=0; i<layouts.Count; ++i) {
			AbstractManager<SoundManager>.GetInstance().PlayCancel();
			layouts[i].SetActive(true);
			// One icon appears every 0.5 s, each with a sound. For example, 3 icons take about 1.5
			// s, and touch is enabled one frame later.
			yield return new WaitForSeconds(0.5f);
		}
		yield return 0;
		touchEnabled = true;
	}


	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);
	}

	protected override void HideUpdate(float deltaTime)
	{
	}
}

/// <summary>
/// リザルト狩竜報酬画面.
/// </summary>
public class ResultRewardController : UIViewController
{
	[SerializeField] tk2dTextMesh rewardText;
	[SerializeField] tk2dTextMesh jewelText;

	public void Initialize(int reward, int jewel)
	{
		// For example, a reward of 500 gives "500G", and the jewel count fills {0} of the
		// localized text.
		rewardText.text = reward + "G";
		var textJewel = AbstractManager<LocalizedTextManager>.GetInstance().GetText("RESULT_FIRST_CLEAR_JEWEL");
		jewelText.text = string.Format(textJewel, jewel);
	}

    public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
    {
        base.Show(finishedEvent, hashTag);
        StartCoroutine(WaitTask());
    }
	protected override void ShowUpdate(float deltaTime)
	{
	}

    IEnumerator WaitTask()
    {
		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE_PM_005, false);
        // Presses in the first half second after the sound do not close the view. After that, the
        // first frame with a mouse button 0 press ends it.
        yield return new WaitForSeconds(0.5f);
        while (!Input.GetMouseButtonDown(0))
        {
            yield return 0;
        }
        ShowFinish();
    }


	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);
		HideFinish();
	}

	protected override void HideUpdate(float deltaTime)
	{
	}
}

/// <summary>
/// リザルト狩竜画面.
/// </summary>
public class ResultTargetCrushingController : UIViewController
{
	[SerializeField] UISubViewPrefab rewardTarget;
	/// <summary>
	/// The delay before the sound, set in the inspector. With the default 2.0 s, the view finishes
	/// about 4.5 s after Show (2.0 + 2.5).
	/// </summary>
	[SerializeField] float waitTime = 2.0f;

	public void Initialize(AreaModelMaster areaMaster)
	{
		var targetCell = rewardTarget.Instance.GetComponent<TargetCellController>();
		targetCell.SetArea(areaMaster);
		// The area cell is shown without its new mark.
		targetCell.SetNewMarkVisible(false);
	}

    public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
    {
        base.Show(finishedEvent, hashTag);
        StartCoroutine(WaitTask());
    }
	protected override void ShowUpdate(float deltaTime)
	{
	}


    IEnumerator WaitTask()
    {
        yield return new WaitForSeconds(waitTime);

        AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE_PM_010, false);
        yield return new WaitForSeconds(2.5f);

        ShowFinish();
    }


	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);
	}

	protected override void HideUpdate(float deltaTime)
	{
	}
}

/// <summary>
/// リザルトのレベルアップビューコントローラ.
/// </summary>
public class LevelUpViewController : UIViewController
{
	/// <summary>
	/// ビューレイアウター.
	/// </summary>
	[SerializeField] UISubViewPrefabList layouter;

	/// <summary>
	/// 経験値カウンタ.
	/// </summary>
	[SerializeField] DamageCounter expCounter;

	/// <summary>
	/// スキップボタン.
	/// </summary>
	[SerializeField] tk2dButtonPhysics2D skipButton;

	/// <summary>
	/// レベルアップのイベント終了数.
	/// </summary>
	private int finishedLevelUpEventCount = 0;

	/// <summary>
	/// モンスターセルのリスト.
	/// </summary>
	private List<ResultMonsterCellController> cells;

	/// <summary>
	/// リザルト情報.
	/// </summary>
    private DungeonResultReceived dungeonResult;


    /// <summary>
    /// Awake
    /// </summary>
    protected override void Awake()
	{
		// The list is created here so that it exists before Start fills it and before Skip or
		// GetExp reads it.
		cells = new List<ResultMonsterCellController>();
		base.Awake();
		skipButton.ButtonPressedEvent += Skip;
    }

    protected override void Start()
    {
		// アクティブチームを取得してきて、設定する
		var activeTeam = AbstractManager<PlayerManager>.GetInstance().ActiveTeam;
		// Exactly four cells are taken, so the layouter must hold at least four instances and
		// PrimaryIds at least four ids. A slot whose inventory lookup returns null still keeps its
		// cell in the list, but gets no monster.
		for (int i = 0; i < 4; i++)
		{
			var cellObj = layouter.InstanceList[i];
			var cell = cellObj.GetComponent<ResultMonsterCellController>();
			cells.Add(cell);
			int monsterId = activeTeam.PrimaryIds[i];
            var inventory = AbstractManager<PlayerManager>.GetInstance().GetInventoryMonster(monsterId);
			if (inventory != null) {
				cell.SetMonster(inventory);
			}
		}
		base.Start();
	}

   public void Initialize(DungeonResultReceived drr)
	{
		// WaitTask reads MonsterExp from this result, so Initialize must come before Show.
		dungeonResult = drr;
	}


	/// <summary>
	/// レベルアップのスキップ処理.
	/// </summary>
	/// <param name="button"></param>
	private void Skip(tk2dButtonPhysics2D button)
	{
		foreach (var cell in cells)
		{
			// Skip calls Break on each cell. The view still closes only through
			// WaitLevelUpEffects.
			cell.Break();
		}
	}


	/// <summary>
	/// 経験値を取得してレベルアップ処理を行う.
	/// </summary>
	/// <param name="exp"></param>
	public void GetExp(int exp)
	{
		// 経験値の演出開始
		expCounter.CounterStart(0, exp);
		
		// レベルアップのイベント終了数をリセットしてから行う
		finishedLevelUpEventCount = 0;
		// Every cell gets the same exp and its own coroutine, and each completion callback adds
		// one to the count, e.g. four cells bring it to 4.
		foreach (var cell in cells)
		{
			// 非同期でレベルアップをはじめて、レベルアップのイベント終了数をカウントする
			StartCoroutine(cell.GetExp(exp, () => { finishedLevelUpEventCount++; }));
		}

		// すべてのレベルアップ処理が終了したかを監視する
		StartCoroutine(WaitLevelUpEffects());
	}

	IEnumerator WaitLevelUpEffects()
	{
		// セルの数分待つ
		while (finishedLevelUpEventCount < cells.Count)
		{
			// Polls once a frame until the count reaches the number of cells. With no cells it
			// passes at once.
			yield return 0;
		}
		// One extra frame passes before presses are read, so the closing press must come in a
		// later frame.
		yield return 0;
		
		// タップされるまで待つ
		while (true)
		{
			if (Input.GetMouseButtonDown(0)) {
				break;
			}
			yield return 0;
		}
		
		// ツリーの強化を更新する
		foreach (int monster in AbstractManager<PlayerManager>.GetInstance().ActiveTeam.PrimaryIds) {
            // After the press, each team monster's inventory entry is rebuilt, using its id as the
            // Inventories key, before ShowFinish.
            AbstractManager<PlayerManager>.GetInstance().PlayerModel.Inventories[monster].Rebuild();
		}
		ShowFinish();
	}


    /// <summary>
    /// Show
    /// </summary>
    /// <param name="finishedEvent"></param>
    /// <param name="hashTag"></param>
    public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
    {
        base.Show(finishedEvent, hashTag);
        elapsedTime = 0.0f;
        StartCoroutine(WaitTask());
    }

	/// <summary>
	/// フェードが終わってから、レベルアップ演出をはじめる.
	/// </summary>
	/// <returns></returns>
	private IEnumerator WaitTask()
	{
		// ポップアップのフェードが終わるまで待つ
		while (AbstractManager<FadeManager>.GetInstance().IsFading())
		{
			// The level-up starts only once FadeManager reports no fade in progress.
			yield return 0;
		}

		// フェードが終わって始まる感じにしたいので、ここでレベルアップを開始する
		GetExp(this.dungeonResult.MonsterExp);
	}

	protected override void ShowUpdate(float deltaTime)
	{
	}


	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);
	}


	protected override void HideUpdate(float deltaTime)
	{
		HideFinish();
	}
}

/// <summary>
/// ドロップモンスター表示View.
/// </summary>
public class MonsterDropViewController : UIViewController
{
	/// <summary>
	/// レイアウト.
	/// </summary>
	[SerializeField] UISubViewPrefabList dropLayouter;

	/// <summary>
	/// ダンジョンリザルト.
	/// </summary>
    private DungeonResultReceived dungeonResultReceived;


	/// <summary>
	/// ドロップモンスターを初期化する.
	/// </summary>
	/// <param name="dungeonResult">Dungeon result.</param>
	public void Initialize(DungeonResultReceived dungeonResult)
    {
        this.dungeonResultReceived = dungeonResult;

        if (dungeonResult.DropMonsterIDs == null) return;
        dropLayouter.Create(dungeonResult.DropMonsterIDs.Count);
		var layouts = dropLayouter.InstanceList;
        for (int i = 0; i < dungeonResult.DropMonsterIDs.Count; i++)
        {
			var obj = layouts[i];
            MonsterIconAndTribeController mi = obj.GetComponent<MonsterIconAndTribeController>();
            // Drop entries carry a MonsterID field, while the scout entries in
            // ExchangeAddedListViewController are used as ids directly.
            var monsterModel = PlayerManager.GetMonsterMaster(dungeonResult.DropMonsterIDs[i].MonsterID);
            mi.SetMonster(monsterModel);
			obj.SetActive(false);
		}
    }


    /// <summary>
    /// Show
    /// </summary>
    /// <param name="finishedEvent"></param>
    public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);
        // Starts the iterator overload of ShowUpdate defined below.
        StartCoroutine(ShowUpdate());
	}

    /// <summary>
    /// 演出
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowUpdate()
    {
		var layouts = dropLayouter.InstanceList;
        for (int i = 0; i < layouts.Count; ++i)
		{
			AbstractManager<SoundManager>.GetInstance().PlayCancel();
			layouts[i].SetActive(true);
			// One icon appears every 0.5 s, each with a sound.
			yield return new WaitForSeconds(0.5f);
		}
		yield return 0;
		while (true)
		{
			// Unlike the scout list, this view has no buttons and ends on the first press after
			// the reveal.
			if( Input.GetMouseButtonDown(0) ) break;
			yield return 0;
		}

        ShowFinish();
    }

    

	protected override void ShowUpdate(float deltaTime)
	{
	}


	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);
	}

	protected override void HideUpdate(float deltaTime)
	{
	}
}
