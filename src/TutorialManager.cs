/*
 * Tracks tutorial progress at two levels and sets up the scripted first battle. eTutorialFlag bits
 * are stored in the player's TutorialFlag, saved and reported to the server. eGameTutorialStep
 * bits live only in tutorialStep, for one in-game tutorial run. ToGameTutorial builds a dungeon
 * from embedded JSON and adds a preset team with negative ids to the player model. It then loads
 * the tutorial asset bundle and the enemy graphics before switching to the Game scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class TutorialManager : AbstractManager<TutorialManager>
{
	/// <summary>
	/// Each step is one bit, and AppendHelperAfter uses bit 28, out of sequence with its
	/// neighbours. All is 0xffff, bits 0 to 15, so it covers Phase5 through Targetting only. Debug
	/// is the first eleven steps, value 2047.
	/// </summary>
	[System.Flags]
	public enum eGameTutorialStep
	{
		None = 0

		, Phase5 = 1								// 初回5部屋
		, PresentBox = 2							// プレゼント獲得
		, EnemyTurn = 4								// 敵のターン
		, Damaged = 8								// ダメージを受けた
		, GraveStone = 16							// 墓石を発見
		, LeftMask = 32								// 左部屋のマスク
		, RightMask = 64							// 右部屋のマスク
		, BetweenTree = 128							// ツリーの間
		, PreSkill = 256							// 北イベントの
		, AfterSkill = 512							// 北イベントの
		, ExecSkill = 1024							// 北イベントの
		, FeverChance = 2048						// フィーバードロップ発生
		, FeverFailed = 4096						// フィーバー失敗
		, FeverSuccess = 8192						// フィーバー成功
		, AutoButton = 16384						// オートボタンを押した
		, Targetting = 32768						// ターゲットを合わせた
		, BreakedGraveStone = 65536					// 墓石を打ち壊した
		, AppendHelper = 131072						// 助っ人の加入
		, AppendHelperAfter = 268435456
		, AppendHelperAfterFirstAttack = 262144		// 助っ人の加入後の最初の攻撃
		, HelperBall = 524288						// 助っ人のボール発射
		, AttackHelper = 1048576					// 助っ人の攻撃
		, Trade = 2097152							// トレード
		, TradeAfter = 4194304

		, Debug = Phase5 | PresentBox | EnemyTurn | Damaged | GraveStone | LeftMask | RightMask | BetweenTree | PreSkill | AfterSkill | ExecSkill

		, All = 0xffff
	}

	/// <summary>
	/// All sets every named flag plus 1 &lt;&lt; 11, which has no member of its own.
	/// </summary>
	[System.Flags]
	public enum eTutorialFlag
	{
		None = 0

		, Prologue = 1 << 0
		, FirstGameClear = 1 << 1
		, Epilogue = 1 << 2

		, FirstHome = 1 << 4
		, FirstScout = 1 << 5

		, Training = 1 << 12
		, Evolution = 1 << 13
		, Coupling = 1 << 14

		, Friend = 1 << 16
		, Gacha = 1 << 17
		, FirstSortieCheck = 1 << 18

		, All = Training | Evolution | Coupling | Prologue | FirstGameClear | Epilogue | FirstHome | FirstScout | Friend | Gacha | FirstSortieCheck | (1 << 11)
	}

	#region Variable

	/// <summary>
	/// Cleared by ToGameTutorial, filled by AchieveGameTutorial and never saved.
	/// </summary>
	private eGameTutorialStep tutorialStep = eGameTutorialStep.None;

	#region Tutorial On/Off

	/// <summary>
	/// Set by ToGameTutorial to force the tutorial even after Epilogue is achieved; Clear resets
	/// it.
	/// </summary>
	private bool isRetry = false;

	#endregion

	#endregion

	void Awake()
	{
	}

	#region TutorialFlag

	public bool IsAchieve(eTutorialFlag flag)
	{
		int achieveFlag = AbstractManager<PlayerManager>.GetInstance().PlayerModel.TutorialFlag;
		// True when any bit of the argument is stored, so a combined value counts as achieved once
		// one of its flags is. None always gives false.
		if (0 < (achieveFlag & (int)flag))
		{
			return true;
		}
		return false;
	}

    /// <summary>
    /// チュートリアルを終了する
    /// </summary>
    /// <param name="playedFlag"> 終了するチュートリアル</param>
	public void SetPlayedFlag(eTutorialFlag playedFlag)
	{
		int achieveFlag = AbstractManager<PlayerManager>.GetInstance().PlayerModel.TutorialFlag;

		// 達成フラグを更新
		achieveFlag |= (int)playedFlag;
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.TutorialFlag = achieveFlag;

		// 保存
		AbstractManager<PlayerManager>.GetInstance().Save();

		// サーバログ
		ConnectionClient client = new ConnectionClient();
		SetTutorialPositionPost post = new SetTutorialPositionPost();
        post.SetPosition((int)playedFlag);
		// The log post is sent with IsDontRetry and AllowFailure set, and nothing waits for it;
		// the flag has already been saved before it goes out.
		client.IsDontRetry = true;
		client.AllowFailure = true;
		// No connection dialog: the post reads no reply, so nothing would close it.
		client.WWWPost(post, post, false);

		this.CheckAd(playedFlag);
    }

    /// <summary>
    /// チュートリアルの進行状態によって広告を表示させる
    /// </summary>
    /// <param name="playedFlag">今進行しているチュートリアル</param>
	private void CheckAd(eTutorialFlag playedFlag)
	{
	}

	public bool IsGameTutorial()
	{
		// チュートリアルエピローグを見ていない場合は，チュートリアルを開始
		return this.IsAchieve(eTutorialFlag.Epilogue) == false || this.isRetry == true;
	}

	public bool IsAchievedGameTutorial(eGameTutorialStep step)
	{
		// Outside the tutorial every step counts as achieved, so checks gated on a step pass.
		if (this.IsGameTutorial() == false)
		{
			return true;
		}

		// This is the same any-bit test as IsAchieve: checking PreSkill | AfterSkill returns true
		// once either one is achieved.
		if (0 < ((int)this.tutorialStep & (int)step))
		{
			return true;
		}

		return false;
	}

	public void AchieveGameTutorial(eGameTutorialStep step)
	{
		// Bits are only ever added; the step set restarts only through ToGameTutorial.
		this.tutorialStep |= step;
	}

	#endregion

	#region GameSceneController Interface

	public void Clear()
	{
		this.isRetry = false;
	}
	
	public void ToGameTutorial()
	{
		this.isRetry = true;
		// Setting isRetry makes IsGameTutorial true, and clearing the steps replays each of them
		// from the start, even for a player who has seen the epilogue.
		this.tutorialStep = eGameTutorialStep.None;

		string json = @"{
		    ""res"": 0,
		    ""servertime"": 1412515974,
		    ""msg"": """",
		    ""master_update"": 2014100300,
		    ""dungeon_id"": 1,
		    ""wave_count"": 1,
		    ""waves"": 
		    [
		        [
		            {
		                ""plus"": 0,
		                ""monster_id"": 990011,
		                ""position_id"": 8,
		                ""level"": 1,
		                ""selif_start_id"": 1,
		                ""selif_clear_id"": 2,
		                ""drop_value"": 0,
		                ""drop_type"": 3,
		                ""attack"": 200,
		                ""defence"": 0,
		                ""hp"": 35000
		            },
		            {
		                ""plus"": 0,
		                ""monster_id"": 990012,
		                ""position_id"": 4,
		                ""level"": 1,
		                ""selif_start_id"": 0,
		                ""selif_clear_id"": 0,
		                ""drop_value"": 0,
		                ""drop_type"": 3,
		                ""attack"": 75,
		                ""defence"": 0,
		                ""hp"": 4500
		            }
		        ]
		    ],
		    ""is_bonus"": 0,
		    ""bonus_type"": 0,
		    ""bonus_waves"": [],
		    ""stamina"": 8,
		    ""previous_recovery_time"": 1412515704,
		    ""bonus_round_count"": 0,
		    ""dungeon_key"": ""641723d748a5cc472b44434820af215c"",
		    ""is_bonus_update"": 0,
		    ""is_bonus_reset"": 0
		}";

		// 編成
		GetDungeonDataReceived r = new GetDungeonDataReceived();
		// The model built from the JSON above becomes the active dungeon and is also passed to
		// LoadEnemyGraphicTask below.
		r.ConvertToModel(json, true);
		AbstractFactory<DungeonFactory>.GetInstance().ActiveDungeon = r;

		InventoryModel q = new InventoryModel();
		q.DebugSet(-1, 990001);
		InventoryModel w = new InventoryModel();
		w.DebugSet(-2, 990002);
		InventoryModel e = new InventoryModel();
		e.DebugSet(-3, 990003);
		InventoryModel a = new InventoryModel();
		a.DebugSet(-4, 990004);

		FriendMaster m = new FriendMaster();
		m.Leader = new InventoryModel();
		m.Leader.DebugSet(-5, 102512, 800000);

		// Each model is keyed by its PrimaryID, and team 0 below lists -1 to -4, the first values
		// passed to DebugSet.
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.Inventories.Add(q.PrimaryID, q);
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.Inventories.Add(w.PrimaryID, w);
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.Inventories.Add(e.PrimaryID, e);
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.Inventories.Add(a.PrimaryID, a);

		//チーム
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.HelperMaster = m;
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.TeamList[0].PrimaryIds = new int[]{-1,-2,-3,-4};
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.ActiveTeamIndex = 0;

		this.StartCoroutine(this.LoadAssetTask(r));
	}

	IEnumerator LoadAssetTask(GetDungeonDataReceived r)
	{
		// The prefabs and the fade finish first, then the enemy graphics load, and the scene
		// changes only after both.
		yield return this.StartCoroutine(this.LoadDungeonData());
		yield return this.StartCoroutine(AbstractFactory<DungeonFactory>.GetInstance().LoadEnemyGraphicTask(r));
		
		AbstractManager<SceneManager>.GetInstance().ChangeScene(SceneManager.eSceneType.Game);
	}

	IEnumerator LoadDungeonData()
	{
		string url = FileManager.GetStreamingPath() + "Tutorial.unity3d";

		// LoadFromCacheOrDownload needs the cache system ready, so this waits frame by frame until
		// it is.
		while(!Caching.ready)
		{
			yield return 0;
		}

		WWW www = WWW.LoadFromCacheOrDownload( url, 0 );
		yield return www;

		GameObject dungeon = UnityEngine.Object.Instantiate( www.assetBundle.Load("AreaTutorial_01") ) as GameObject;
		GameObject upper = UnityEngine.Object.Instantiate( www.assetBundle.Load("Upper") ) as GameObject;
		GameObject lower = UnityEngine.Object.Instantiate( www.assetBundle.Load("Lower") ) as GameObject;
		// Unload(false) releases the bundle but leaves the assets already loaded, and the three
		// instances, in place.
		www.assetBundle.Unload(false);
		
		AbstractFactory<DungeonFactory>.GetInstance().LoadTutorialDungeonData(dungeon, upper, lower);
		
		dungeon.SetActive(false);

		bool isWait = true;
		// If the screen is already faded out, the wait ends at once. Otherwise the fade to black
		// over 0.125 seconds clears isWait in its callback.
		if (AbstractManager<FadeManager>.GetInstance().IsFadeOut() == false)
		{
			AbstractManager<FadeManager>.GetInstance().FadeOut(Color.black, 0.125f, 
				()=>
				{
					isWait = false;
				});
		}
		else
		{
			isWait = false;
		}
		
		while(isWait)
		{
			yield return 0;
		}
	}

	#endregion
}
