/*
 * Runs one battle scene in which a pinball board drives turn-based fights between a player team
 * and waves of enemies. Start gathers the scene controllers, wires their callbacks back into this
 * class and either resumes a saved game or begins a fresh one. Play moves through waves and rounds
 * indexed by GameManager's TemporaryGameData: player turns, enemy turns, fever turns, drop items,
 * skills, and then a wave clear, a bonus game, a clear or a game over. Game over can lead to a
 * paid or ticketed continue flow that talks to the server. Progress is written to
 * GameTemporaryMaster at each turn update, so a later Start can restore it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameController : MonoBehaviour {

  private const int DefaultManaCount = 0;
  /// <summary>
  /// Exposed through GetGameGift; GameClear sets its escape reason to DungeonClear before it leaves
  /// for the title scene.
  /// </summary>
  private GameGift gameGift = new GameGift();

  [SerializeField]
  public GameObject UpperObject;
  private UpperController upperController;

  [SerializeField]
  public GameObject BonusEffectObject;
  private BonusGameController bonusGameController;

  
  /// <summary>
  /// ドロップちゃんボタンを押した際のスポーンポイント.
  /// </summary>
  [SerializeField]
  public GameObject MinionParent;

  // ダンジョン情報
  private GetDungeonDataReceived activeDungeon;

  [SerializeField]
  public GameObject PlayerTeamObject;
  private PlayerTeamController playerTeamController;

  [SerializeField]
  public GameObject EnemyTeamObject;

  [SerializeField]
  public GameObject GameUIControllerObject;

  private EnemyTeamController enemyTeamController;
  private GameMenuController gameMenuController;
  private GameUIController gameUIController;
  private PinballController pinballController;
  /// <summary>
  /// The round whose waves are being played. It starts as the dungeon's normal round and is
  /// switched to a bonus round by RecoveryDungeonData, WaveClearTask and ToBonusGame.
  /// </summary>
  private GetDungeonDataReceived.Round activeRound;
  private bool isGameOver = false;
  private bool isGameClear = false;
  private FeverController feverController;

  private bool isBonus = false;

  private GameTemporaryMaster gameTemporary = null;
  /// <summary>
  /// Chain bonus shared by every drop item's heal callback. AppendChainPoint caps it at 3, and
  /// EndPlayerTurn resets it to 0.
  /// </summary>
  private int dropChainCount = 0;
  /// <summary>
  /// Counts every drop-item heal in the current player turn without a cap. EndPlayerTurn folds its
  /// maximum into KPI.BreakedBoxCountInTurn and then resets it.
  /// </summary>
  private int totalDropChainCountInTurn = 0;

  /// <summary>
  /// Latch that makes WaveClear run once per wave; SetupNextWave clears it when the next wave is
  /// built.
  /// </summary>
  private bool isWaveClear = false;

  /// <summary>
  /// Set by WaitContinueTask and cleared only by ContinueSuccess, so a pending enemy-turn callback
  /// waits here until a continue succeeds.
  /// </summary>
  private bool isShowingContinueMenu = false;

  /// <summary>
  /// Chosen in ShowContinueMessage and read later by ContinueRequest and ContinueSuccess to pick
  /// the ticket or stone endpoint and the result type. The continue menu must be shown first.
  /// </summary>
  private bool isUseContinueTicket = false;

  private tk2dTextMesh debugText;
  private tk2dTextMesh remainingBall;

  /// <summary>
  /// Every live heart, mana and ball item. Items are added when created and removed by their
  /// release or break callbacks. PlayerTeamController reaches this list through GetDropItemList,
  /// DestroyAllDropItem and DestroyDropItem.
  /// </summary>
  private List<DropItemController> dropItemList = new List<DropItemController>();

  public GameGift GetGameGift {
    get {
      return gameGift;
    }
  }

  /// <summary>
  /// 開始処理.
  /// </summary>
  private void Start() {
    // ゲームオーバー状態をリセット.
    isGameOver = false;
    // ボーナスゲーム状態をリセット.
    isBonus = false;

    // Clears the shared GameManager state first, so nothing from an earlier battle leaks into this
    // one before the indices below are reset.
    AbstractManager<GameManager>.GetInstance().Clear();

    // エフェクトのセットアップ.
    AbstractFactory<EffectFactory>.GetInstance().Setup();

    // Fills the gimmick and ball pools before the map and drop items are created. OnDestroy
    // releases the same pools.
    AbstractFactory<GimmickFactory>.GetInstance().SetUpGimmickPool();
    AbstractFactory<BallFactory>.GetInstance().SetupBallPool();

    // Round and wave start at 0. A resumed game overwrites them later in RecoveryDungeonData.
    AbstractManager<GameManager>.GetInstance().TemporaryGameData.RoundIndex = 0;
    AbstractManager<GameManager>.GetInstance().TemporaryGameData.WaveIndex = 0;

    //クライアントミッション情報クリア
    AbstractManager<PlayerManager>.GetInstance().PlayerModel.ClientMission.Clear();

    // 各オブジェクトの取得・スクリプト設定.
    gameUIController = GameUIControllerObject.GetComponent<GameUIController>();
    this.pinballController = gameUIController.PinballObject.GetComponent<PinballController>();
    // The serialized MinionParent is replaced with the pinball controller's own spawn parent, so a
    // value set in the inspector is not used.
    MinionParent = pinballController.MinionParent;
    this.playerTeamController = PlayerTeamObject.GetComponent<PlayerTeamController>();
    this.feverController = PlayerTeamObject.GetComponent<FeverController>();
    this.enemyTeamController = EnemyTeamObject.GetComponent<EnemyTeamController>();
    this.upperController = UpperObject.GetComponent<UpperController>();
    this.bonusGameController = BonusEffectObject.GetComponent<BonusGameController>();
    this.gameMenuController = gameUIController.GameMenu;
    // The menu asks this delegate before opening; it refuses once the game is cleared or over.
    gameMenuController.IsMenuEnable = IsMenuEnable;

    // ダンジョンデータ取得.
    activeDungeon = AbstractFactory<DungeonFactory>.GetInstance().ActiveDungeon;

    // 背景の表示.
    AbstractFactory<DungeonFactory>.GetInstance().UpperHolder.SetActive(true);
    AbstractFactory<DungeonFactory>.GetInstance().LowerHolder.SetActive(true);
    upperController.ChangeBGSprite(AbstractFactory<DungeonFactory>.GetInstance().UpperHolder);
    pinballController.ChangeBGSprite(AbstractFactory<DungeonFactory>.GetInstance().LowerHolder);

    // テンポラリ取得.
    gameTemporary = AbstractManager<TemporaryManager>.GetInstance().GetGameTemporary();

    // モンスターのセットアップ.
    SetupPlayerTeam();
    SetupEnemyTeam();

    // フィーバーのセットアップ.
    SetupFever();

    SetupGameBGM();

    // Forces a collection and unloads assets after the heavy setup and before the map is created.
    System.GC.Collect();
    Resources.UnloadUnusedAssets();

    // ダンジョン情報の設定.
    if (AbstractManager<TutorialManager>.GetInstance().IsGameTutorial()) {
      // The tutorial has no dungeon or area master, so only a fixed title is shown.
      gameMenuController.SetDungeonData(null, "チュートリアル");
    } else {
      int dungeonType = AbstractManager<PlayerManager>.GetInstance().PlayerModel.SelectedDungeonType;
      int dungeonId = AbstractManager<PlayerManager>.GetInstance().PlayerModel.SelectedDungeonId;
      // Looks up the selected dungeon master by the player's chosen type and id, then the area it
      // belongs to, for the menu header.
      DungeonModelMaster dungeon = AbstractManager<PlayerManager>.GetInstance().GetDungeon((eDungeonTypeMaster)dungeonType, dungeonId);
      AreaModelMaster area = AbstractManager<PlayerManager>.GetInstance().GetArea(dungeon.AreaMastersID, dungeon.DungeonType);
      gameMenuController.SetDungeonData(area, dungeon.Name);
    }
    pinballController.CreateNormalMap(this.playerTeamController, this.enemyTeamController, this.feverController);

    // Must be set before InitializeTask starts. A coroutine runs synchronously up to its first
    // yield, so RecoveryDungeonData and SetupNextWave read activeRound while Start is still
    // running.
    activeRound = activeDungeon.NormalRound;
    pinballController.UpdateTurn(0);

    StartCoroutine(InitializeTask());
  }

  /// <summary>
  /// Chooses the resume path or the fresh path. Both build the current wave with SetupNextWave and
  /// wait for the black fade-in to end before gameplay begins. Resume restores state and starts the
  /// pinball directly. Fresh play runs the active card's StartTurn abilities and hands off to
  /// GameStartTask.
  /// </summary>
  private IEnumerator InitializeTask() {

    // A temporary record marked InGame means the previous session ended mid-battle.
    // SetupPlayerTeam uses the same test to skip battle-start abilities.
    bool isRecovery = gameTemporary != null && gameTemporary.InGame;
    if (isRecovery) {
      isGameClear = gameTemporary.IsGameClear;
      isGameOver = gameTemporary.IsGameOver;
      isBonus = gameTemporary.IsBonusGame;

      AbstractManager<PlayerManager>.GetInstance().PlayerModel.BonusEffectStone = gameTemporary.BonusStone;

      // Must run before SetupNextWave, because it sets WaveIndex, RoundIndex, isBonus and
      // activeRound, and those choose which wave is built.
      RecoveryDungeonData();
      SetupNextWave();

      // ゲームステータスのテンポラリ情報復帰.
      AbstractManager<GameManager>.GetInstance().Recovery(gameTemporary.KPIModel);

      // プレイヤー/敵/フィーバーのテンポラリ情報復帰.
      playerTeamController.GameRecovery(gameTemporary);
      enemyTeamController.GameRecovery(gameTemporary);
      feverController.GameRecovery(gameTemporary);

      // UIを更新.
      pinballController.UpdateTurn(gameTemporary.KPIModel.ElapsedGameTurn);

      AbstractManager<FadeManager>.GetInstance().FadeIn(Color.black, 0.125f, null);

      while (AbstractManager<FadeManager>.GetInstance().IsFadeOut()) {
        // Yields one frame at a time until the fade-in has finished.
        yield return 0;
      }

      yield return StartCoroutine(enemyTeamController.AppearanceEffects());

      StartPinball();

      // Moves to the next monster. If that card is dead or stunned, the enemy acts at once, as at
      // the end of a normal turn.
      playerTeamController.ToNextMonster();

      if (playerTeamController.ActiveCard().IsDead() ||
          playerTeamController.ActiveCard().IsStun) {
        UpdateEnemyTurn();
      }

      gameMenuController.IsEnableFieldAttributeButton = true;
    } else {
      SetupNextWave();

      AbstractManager<FadeManager>.GetInstance().FadeIn(Color.black, 0.125f, null);

      while (AbstractManager<FadeManager>.GetInstance().IsFadeOut()) {
        yield return 0;
      }

      // 最初の出てきた時点を1ターン目相当とする.
      playerTeamController.ActiveCard().ExecAbility(Ability.eExecTiming.StartTurn, playerTeamController, enemyTeamController);
      StartCoroutine(GameStartTask());
    }
  }

  /// <summary>
  /// Rebuilds dungeon progress from the temporary record: indices, normal or bonus mode, the active
  /// bonus round and the saved drop-item boxes. A saved wave index past the last normal wave means
  /// the normal round was finished, so play resumes in the bonus game at wave 0.
  /// </summary>
  private void RecoveryDungeonData() {
    AbstractManager<GameManager>.GetInstance().TemporaryGameData.WaveIndex = gameTemporary.WaveIndex;
    AbstractManager<GameManager>.GetInstance().TemporaryGameData.RoundIndex = gameTemporary.RoundIndex;

    // Example: a normal round of 3 waves with saved WaveIndex 3 means 3 <= 3, so isBonus becomes
    // true and WaveIndex becomes 0.
    if (!isBonus && activeRound.Waves.Count <= AbstractManager<GameManager>.GetInstance().TemporaryGameData.WaveIndex) {
      isBonus = true;
      AbstractManager<GameManager>.GetInstance().TemporaryGameData.WaveIndex = 0;
    }
    if (isBonus) {
      isBonus = true;

      LoadBonusGameBG();
      // A finished bonus round moves on to the next one at wave 0. The round index is clamped to
      // the last bonus round. Example: with 2 bonus rounds, RoundIndex 1 and its waves all done,
      // RoundIndex becomes 2, is clamped back to 1, and that round replays from wave 0.
      if (AbstractManager<GameManager>.GetInstance().TemporaryGameData.RoundIndex < activeDungeon.BonusRounds.Count) {
        activeRound = activeDungeon.BonusRounds[AbstractManager<GameManager>.GetInstance().TemporaryGameData.RoundIndex];
        if (activeRound.Waves.Count <= AbstractManager<GameManager>.GetInstance().TemporaryGameData.WaveIndex) {
          AbstractManager<GameManager>.GetInstance().TemporaryGameData.RoundIndex++;
          AbstractManager<GameManager>.GetInstance().TemporaryGameData.WaveIndex = 0;


          if (activeDungeon.BonusRounds.Count <= AbstractManager<GameManager>.GetInstance().TemporaryGameData.RoundIndex) {
            AbstractManager<GameManager>.GetInstance().TemporaryGameData.RoundIndex = activeDungeon.BonusRounds.Count - 1;
            activeRound = activeDungeon.BonusRounds[AbstractManager<GameManager>.GetInstance().TemporaryGameData.RoundIndex];
          } else {
            activeRound = activeDungeon.BonusRounds[AbstractManager<GameManager>.GetInstance().TemporaryGameData.RoundIndex];
          }
        }
      } else {
        // A saved round index beyond the list also falls back to the last bonus round at wave 0.
        activeRound = activeDungeon.BonusRounds[activeDungeon.BonusRounds.Count - 1];
        AbstractManager<GameManager>.GetInstance().TemporaryGameData.RoundIndex = activeDungeon.BonusRounds.Count - 1;
        AbstractManager<GameManager>.GetInstance().TemporaryGameData.WaveIndex = 0;

      }

      bonusGameController.ShowOpen();
      // The door is drawn half closed on the round's final wave, which matches SetupNextWave.
      if (AbstractManager<GameManager>.GetInstance().TemporaryGameData.WaveIndex == activeRound.Waves.Count - 1) {
        bonusGameController.HalfClose();
      }

      feverController.BonusFever();
    }

    // Each saved box takes a fresh spawn point and is recreated at once, without targeting an
    // enemy. Its endurance is then raised by the saved value minus one.
    foreach (GameTemporaryMaster.BoxData data in gameTemporary.Layouts.Boxes) {
      SpawnPoint point = pinballController.SpawnController.GetPoint();

      DropItemController dropController = null;
      // Saved types other than Mana, Ball and Heart create nothing, and their endurance is
      // skipped.
      switch ((DropItemModel.eDropItemType)data.Type) {
        case DropItemModel.eDropItemType.Mana:
          dropController = DropManaObject(point, null, true);
          break;

        case DropItemModel.eDropItemType.Ball:
          dropController = DropBallObject(point, null, true);
          break;

        case DropItemModel.eDropItemType.Heart:
          dropController = DropHeartObject(point, null, true);
          break;
      }

      if (dropController != null) {
        dropController.HealEndurance(data.Endurance - 1);
      }
    }
  }

  /// <summary>
  /// プレイヤーパーティのセットアップ.
  /// </summary>
  private void SetupPlayerTeam() {
    // The enemy team link is set before Initialize so that the pre-check and battle-start
    // abilities below can see the enemy team.
    playerTeamController.SetEnemyTeam(enemyTeamController);
    playerTeamController.Initialize();

    bool isRecovery = gameTemporary != null && gameTemporary.InGame;
    playerTeamController.ExecPreCheckAbility();
    // Battle-start abilities run only in a fresh game; a resumed game already holds their effects
    // in its saved status.
    if (!isRecovery) {
      playerTeamController.ExecBattleStartAbility();
    }

    // Wires the team's events and queries to this class, the fever controller and the pinball
    // controller. The team holds no direct reference to any of them; it works only through these
    // delegates.
    playerTeamController.OnShootEvent = this.OnShootBall;
    playerTeamController.OnPressedMonsterCardEvent = this.OnPressedCard;
    playerTeamController.OnPreDamageEvent = this.OnPreActionPlayer;
    playerTeamController.OnAttackEvent = this.OnActionPlayer;

    playerTeamController.GetTargetHandler = this.GetTargetEnemyPosition;
    playerTeamController.OnEndTurnEvent = this.EndPlayerTurn;
    playerTeamController.IsFeverChanceTime = this.feverController.IsFeverChanceTime;
    playerTeamController.IsFeverTime = this.feverController.IsFeverTime;
    playerTeamController.IsBonusTime = this.IsBonus;
    playerTeamController.GetFeverStockRate = this.feverController.GetFeverStockRate;
    playerTeamController.GetFeverPoint = this.feverController.FeverStockCount;
    playerTeamController.CreateItemBox = this.CreateItem;
    playerTeamController.DestroyAllDropItem = this.DestroyAllDropItem;
    playerTeamController.DestroyDropItem = this.DestroyDropItem;
    playerTeamController.OnChangeDropItemType = this.ChangeDropItemType;

    playerTeamController.GetRemainingBallCount = this.pinballController.GetRemainingBallCount;
    playerTeamController.GetEnableDropItemList = this.GetDropItemList;
    playerTeamController.Tutorial = gameUIController.Tutorial;

    playerTeamController.GetGraveStone = this.pinballController.GetGraveStone;
    playerTeamController.OnReleaseGraveStone = this.pinballController.ReleaseGraveStone;
  }

  /// <summary>
  /// 敵パーティのセットアップ.
  /// </summary>
  private void SetupEnemyTeam() {
    enemyTeamController.Initialize();

    // Enemy attacks come back through OnPreActionEnemy and OnActionEnemy. The end of the enemy
    // turn is wired to EndEnemyTurn, which restarts the player turn.
    enemyTeamController.OnAttackEvent = this.OnActionEnemy;
    enemyTeamController.OnPreDamageEvent = this.OnPreActionEnemy;
    enemyTeamController.OnEndTurnEvent = this.EndEnemyTurn;
    enemyTeamController.Tutorial = gameUIController.Tutorial;
    enemyTeamController.OnSkillTutorial = this.SkillTutorial;
    enemyTeamController.SetTapModeVisibleHandler = gameUIController.SetTapModeVisibility;
  }

  /// <summary>
  /// フィーバーのセットアップ.
  /// </summary>
  private void SetupFever() {
    feverController.SetPlayerTeamController(playerTeamController);
    feverController.SetEnemyTeamController(enemyTeamController);

    // When the fever system closes, only the fever state is saved; the full record is not written.
    feverController.OnCloseFeverSystemHandler = this.UpdateFeverTemporary;
    feverController.GetRemainingBallCount = this.GetRemainingBallCount;
  }

  private void SetupGameBGM() {
    // Uses the active dungeon's id with the selected dungeon type. If no master is found, BGM id 0
    // is used.
    DungeonModelMaster dungeon = AbstractManager<PlayerManager>.GetInstance().GetDungeon((eDungeonTypeMaster)AbstractManager<PlayerManager>.GetInstance().PlayerModel.SelectedDungeonType, activeDungeon.DungeonID);
    int bgmID = 0;
    if (dungeon != null) {
      bgmID = dungeon.BGMID;
    }

    SoundManager.eBGMTable bgmTable = SoundManager.GetGameBGMId(bgmID);
    // Table tracks play directly. The download type uses the audio source on the dungeon factory's
    // BGMHolder, and a fixed table track is the fallback when that holder is missing.
    if (bgmTable != SoundManager.eBGMTable.BGM_Download) {
      AbstractManager<SoundManager>.GetInstance().PlayBGM(bgmTable);
      return;
    }

    if (AbstractFactory<DungeonFactory>.GetInstance().BGMHolder != null) {
      AudioSource audio = AbstractFactory<DungeonFactory>.GetInstance().BGMHolder.GetComponent<AudioSource>();
      AbstractManager<SoundManager>.GetInstance().PlayBGM(audio);
      return;
    }

    AbstractManager<SoundManager>.GetInstance().PlayBGM(SoundManager.eBGMTable.BGM_PM_02);
  }

  private bool IsMenuEnable() {
    if (isGameClear) {
      return false;
    }
    if (isGameOver) {
      return false;
    }

    return true;
  }

  /// <summary>
  /// Snapshots the whole battle into the temporary record and saves it. UpdatePlayerTurn calls it
  /// each player turn and GameClear calls it once. It does nothing when no record exists.
  /// </summary>
  private void UpdateTemporary() {
    if (gameTemporary != null) {
      gameTemporary.SetInGame(true);
      gameTemporary.WaveIndex = AbstractManager<GameManager>.GetInstance().TemporaryGameData.WaveIndex;
      gameTemporary.RoundIndex = AbstractManager<GameManager>.GetInstance().TemporaryGameData.RoundIndex;
      // The saved clear flag is true when the game was already cleared or when IsGameClear finds
      // every wave and round done.
      bool isClear = isGameClear;
      if (IsGameClear()) {
        isClear = true;
      }
      if (playerTeamController.IsAnnihilation()) {
        // Also sets the isGameOver field, not only the saved value, when the player team is wiped
        // out.
        isGameOver = true;
      }
      gameTemporary.SetPlayerStatus(playerTeamController);
      // A wiped enemy team saves a reset enemy status rather than its defeated controllers.
      if (enemyTeamController.IsAnnihilation()) {
        gameTemporary.ResetEnemyStatus();
      } else {
        gameTemporary.SetEnemyStatus(enemyTeamController);
      }
      gameTemporary.BonusStone = AbstractManager<PlayerManager>.GetInstance().PlayerModel.BonusEffectStone;
      gameTemporary.SetFeverStatus(feverController);
      gameTemporary.KPIModel = AbstractManager<GameManager>.GetInstance().KPI;
      // ゲーム進行状況の保存
      gameTemporary.SetGameStatus(isGameOver, isClear, isBonus, feverController.FeverStockCount());
      gameTemporary.Save();
    }
  }

  private void UpdateFeverTemporary() {
    if (gameTemporary != null) {
      gameTemporary.SetFeverStatus(feverController);
      gameTemporary.Save();
    }
  }

  private void OnDestroy() {
    // Each factory or manager instance is null-checked before its pool or state is released.
    EffectFactory ef = AbstractFactory<EffectFactory>.GetInstance();
    if (ef != null) {
      ef.Clear();
    }

    BallFactory bf = AbstractFactory<BallFactory>.GetInstance();
    if (bf != null) {
      bf.ReleasePool();
    }

    GimmickFactory gf = AbstractFactory<GimmickFactory>.GetInstance();
    if (gf != null) {
      gf.DisposeGimmickPool();
    }

    TutorialManager tm = AbstractManager<TutorialManager>.GetInstance();
    if (tm != null) {
      tm.Clear();
    }

    Resources.UnloadUnusedAssets();
    System.GC.Collect();
  }

  /// <summary>
  /// プレイヤーターン終了.
  /// </summary>
  private void EndPlayerTurn() {

    // このターンにドロップしたアイテム数の最大値を記録しておく
    AbstractManager<GameManager>.GetInstance().KPI.BreakedBoxCountInTurn = Math.Max(AbstractManager<GameManager>.GetInstance().KPI.BreakedBoxCountInTurn, totalDropChainCountInTurn);

    AbstractManager<GameManager>.GetInstance().KPI.ElapsedGameTurn++;

    // Chain state is per turn, so the next player turn starts with no chain bonus.
    this.dropChainCount = 0;
    this.totalDropChainCountInTurn = 0;

    this.feverController.ResetBonus();

    // 敵が全滅したらWaveクリア時のイベントのためここで分岐.
    bool isEnemyAnnihilation = enemyTeamController.WillAlivedMonsterList.Count == 0;
    if (isEnemyAnnihilation) {
      CheckEnemyAnnihilation();
    }

    // チャンスタイム or 敵が生存中の場合はターン移行させない.
    if (!this.isGameClear && this.feverController.IsChallengeFever() && !isEnemyAnnihilation) {
      this.feverController.LetsFeverChanceTime(this.pinballController.Attacker.gameObject, this.pinballController.SpawnController);
    } else if (!this.feverController.IsFeverTime()) {
      // フィーバーチャンス以外は敵ターンを継続.
      UpdateEnemyTurn();
    } else if (!playerTeamController.IsAnnihilation()) {
      // フィーバー中は「プレイヤーのターン」のみ.
      // 強制的にプレイヤーターンを2連続で発生させる.
      do {
        UpdatePlayerTurn();

        foreach (var ec in enemyTeamController.GetControllers()) {
          if (ec != null && ec.IsAlive()) {
            ec.UpdateConditions(RequireEndSkillComponent.eEndTiming.Turn);
          }
        }
      } while (playerTeamController.ActiveCard().IsDead()
          || playerTeamController.ActiveCard().IsStun); // 生存するモンスターがいないままループしてしまうと無限ループになるので注意.
    } else {
      // フィーバーチャンス時にプレイヤー全滅
      GameOver();
    }
  }

  /// <summary>
  /// 敵ターン終了.
  /// </summary>
  private void EndEnemyTurn() {
    // Runs the annihilation check first, so enemies killed during their own turn, for example by
    // counter damage, still clear the wave.
    CheckEnemyAnnihilation();

    // ターン経過した際の状態更新.
    foreach (var ec in enemyTeamController.GetControllers()) {
      if (ec != null && ec.IsAlive()) {
        ec.UpdateConditions(RequireEndSkillComponent.eEndTiming.Turn);
      }
    }

    if (playerTeamController.IsAnnihilation() && !isGameOver) {
      GameOver();
    }

    // When the player was wiped out and the game is over, the next player turn waits in
    // WaitContinueTask until a continue succeeds. If the new active card cannot act, the enemy
    // goes again.
    StartCoroutine(WaitContinueTask(() => {
      UpdatePlayerTurn();
      if (playerTeamController.ActiveCard().IsDead() ||
          playerTeamController.ActiveCard().IsStun) {
        UpdateEnemyTurn();
      }
    }));
  }

  /// <summary>
  /// Runs finishEvent at once unless the player team is wiped out and the game is over. In that
  /// case it sets isShowingContinueMenu and polls each frame until ContinueSuccess clears it.
  /// </summary>
  private IEnumerator WaitContinueTask(Action finishEvent) {
    if (playerTeamController.IsAnnihilation() && isGameOver) {
      isShowingContinueMenu = true;
      while (isShowingContinueMenu) {
        yield return null;
      }
    }
    finishEvent();
  }

  /// <summary>
  /// Starts a player turn. It unlocks the handle, ticks turn-based conditions on every player
  /// controller (dead ones included), saves the temporary record, picks the next monster and
  /// refreshes the turn counter UI.
  /// </summary>
  private void UpdatePlayerTurn() {
    playerTeamController.UnLockHandle();

    foreach (var mc in playerTeamController.GetControllers()) {
      if (mc != null) {
        mc.UpdateConditions(RequireEndSkillComponent.eEndTiming.Turn);
      }
    }

    UpdateTemporary();

    playerTeamController.ToNextMonster();

    pinballController.UpdateTurn(AbstractManager<GameManager>.GetInstance().KPI.ElapsedGameTurn);
  }

  /// <summary>
  /// In wait mode the shot handle stays locked for the whole enemy turn. UnLockHandle in
  /// UpdatePlayerTurn releases it.
  /// </summary>
  private void UpdateEnemyTurn() {
    if (GameSettings.Instance.IsWaitMode) {
      playerTeamController.LockHandle();
    }

    // Only controllers that are EnemyController instances have their total turn count increased.
    foreach (var ec in enemyTeamController.GetControllers()) {
      EnemyController enemy = ec as EnemyController;
      if (enemy != null) {
        enemy.AppendTotalTurn();
      }
    }

    StartCoroutine(enemyTeamController.UpdateTurn());
  }

  public List<DropItemController> GetDropItemList() {
    return this.dropItemList;
  }

  /// <summary>
  /// ドロップさせるアイテム葉を取得する.
  /// </summary>
  private DropItemModel.eDropItemType GetDropType(MonsterController actor) {
    if (actor.StatusFactor.DropItemBoxType != DropItemModel.eDropItemType.None) {
      return actor.StatusFactor.DropItemBoxType;
    }
    switch (actor.Status.Tribe.Tribe) 
    {
    case eMonsterTribe.Animal:
      if (UnityEngine.Random.Range(0, 100) < 50) {
        return DropItemModel.eDropItemType.Heart;
      }
      return DropItemModel.eDropItemType.Mana;

    case eMonsterTribe.Fish:
      return DropItemModel.eDropItemType.Mana;

    case eMonsterTribe.Wizard:
      return DropItemModel.eDropItemType.Ball;

    case eMonsterTribe.Eat:
      return DropItemModel.eDropItemType.Heart;

    default:
      return DropItemModel.eDropItemType.None;
    }
  }

  /// <summary>
  /// Works out how many items an attack drops and creates them at the target's position. Example: a
  /// non-helper rolls 2 items (70%) or 3, then each append entry whose roll passes adds its count.
  /// The loop stops at the first item that cannot be created.
  /// </summary>
  private void CreateDropItem(MonsterController actor, GameObject targetEnemy) {
    int point = UnityEngine.Random.Range(0, 100) < 70 ? 2 : 3;

    if (actor is HelperMonsterCardController) {
      // A helper drops 0 or 1 item on an even or odd roll. A Dragon helper drops nothing and
      // charges 10 fever points instead.
      point = UnityEngine.Random.Range(0, 100) % 2 == 0 ? 0 : 1;

      if (actor.Status.Tribe.Tribe == eMonsterTribe.Dragon) {
        point = 0;
        playerTeamController.ChargeFeverPoint(10);
      }
    }

    List<MonsterStatusFactors.ItemBoxAppendParam> itemList = actor.StatusFactor.itemBoxAppendParam;
    for (int i = 0; i < itemList.Count; ++i) {
      // The roll is 0.00 to 0.99 in steps of 0.01. Example: AppendRate 0.3 passes on rolls 0 to
      // 29, a 30% chance.
      float rate = UnityEngine.Random.Range(0, 100) * 0.01f;
      if (rate < itemList[i].AppendRate) {
        point += itemList[i].AppendCount;
      }
    }

    bool isCreate = false;
    // Each item rolls its own type, so one attack can drop mixed types. The sound plays once, and
    // only if at least one item was made.
    for (int n = 0; n < point; ++n) {
      DropItemModel.eDropItemType itemType = GetDropType(actor);
      if (!CreateItem(targetEnemy, itemType)) {
        break;
      }
      isCreate = true;      
    }
    if (isCreate) {
      AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE1275);
    }
  }

  private bool CreateItem(GameObject targetEnemy, DropItemModel.eDropItemType type) {
    // Refuses to create an item unless the spawn controller reports at least six free points, so
    // the board always keeps some room.
    if (pinballController.SpawnController.Counts < 6) {
      return false;
    }

    if (type == DropItemModel.eDropItemType.None ||
        type == DropItemModel.eDropItemType.Fever) {
      return false;
    }

    SpawnPoint point = pinballController.SpawnController.GetPoint();
    if (point == null) {
      return false;
    }

    // Random becomes an integer from 1 to 3 cast to the enum; Range's upper bound is exclusive.
    if (type == DropItemModel.eDropItemType.Random) {
      int randomType = UnityEngine.Random.Range(1, 4);
      type = (DropItemModel.eDropItemType)randomType;
    }

    switch (type) {
      case DropItemModel.eDropItemType.Heart:
        DropHeartObject(point, targetEnemy);
        break;

      case DropItemModel.eDropItemType.Mana:
        DropManaObject(point, targetEnemy);
        break;

      case DropItemModel.eDropItemType.Ball:
        DropBallObject(point, targetEnemy);
        break;
    }

    // Returns true once a spawn point has been taken, which lets CreateDropItem keep going.
    return true;
  }

  private void ChangeDropItemType(DropItemController item, DropItemModel.eDropItemType type) {

    // Keeps the old item's spawn point. It is removed from the free list after the old item is
    // destroyed, so the replacement can take the same spot even if destroying the old item
    // released it.
    SpawnPoint point = item.Point;
    item.DestroyGimmick();
    pinballController.SpawnController.PointLists.Remove(point);

    if (type == DropItemModel.eDropItemType.Random) {
      int randomType = UnityEngine.Random.Range(1, 4);
      type = (DropItemModel.eDropItemType)randomType;
    }

    switch (type) {
      case DropItemModel.eDropItemType.Heart:
        DropHeartObject(point, null, true);
        break;

      case DropItemModel.eDropItemType.Mana:
        DropManaObject(point, null, true);
        break;

      case DropItemModel.eDropItemType.Ball:
        DropBallObject(point, null, true);
        break;
    }
  }

  /// <summary>
  /// スピリットを生成する.
  /// </summary>
  /// <returns>The heart object.</returns>
  /// <param name="spawnPoint">Spawn point.</param>
  private DropItemController DropHeartObject(SpawnPoint spawnPoint, GameObject targetEnemy, bool isImmediately = false) {
    GameObject hearObject = AbstractFactory<GimmickFactory>.GetInstance().GetHeartObject();
    hearObject.SetActive(true);

    DropHeartController heartController = hearObject.GetComponent<DropHeartController>();
    heartController.Show(targetEnemy, spawnPoint, playerTeamController, isImmediately);
    heartController.OnBreakedEvent = this.DropItemBreakedEvent;

    bool first = true;
    int appendFactor = 0;
    heartController.OnHealEvent = (int rate, int target) => {
      if (first) {
        first = false;
        appendFactor = dropChainCount * 2;
        AppendChainPoint();
      }
      int n = rate + appendFactor;

      MonsterController mc = playerTeamController.GetController(target);
      if (mc != null) {
        n += mc.StatusFactor.AppendHealHpRate;
        int hp = (int)(mc.Status.MasterStatus.HP * (n * 0.01f));
        if (hp <= 0) {
          hp = 1;
        }

        // Negative pre-damage heals, and Damage then applies the pending value to that single
        // target.
        playerTeamController.PreDamage(-hp, target, eAttackRange.Single, true);
        playerTeamController.Damage(target, eAttackRange.Single);
      }
    };
    // On release the spawn point goes back to the free pool and the heart leaves dropItemList,
    // which frees room for CreateItem's six-point check.
    heartController.OnReleaseEvent = (DropItemController i) => {
      pinballController.SpawnController.AddPoints(spawnPoint);
      dropItemList.Remove(heartController);
    };

    dropItemList.Add(heartController);
    return heartController;
  }

  /// <summary>
  /// スピリットを生成する.
  /// </summary>
  /// <returns>The heart object.</returns>
  /// <param name="spawnPoint">Spawn point.</param>
  private DropItemController DropManaObject(SpawnPoint spawnPoint, GameObject targetEnemy = null, bool isImmediately = false) {
    GameObject manaObject = AbstractFactory<GimmickFactory>.GetInstance().GetManaObject();
    manaObject.SetActive(true);

    DropManaController manaController = manaObject.GetComponent<DropManaController>();
    manaController.Show(targetEnemy, spawnPoint, playerTeamController, isImmediately);
    manaController.OnBreakedEvent = this.DropItemBreakedEvent;

    int skillPoint = this.dropChainCount;
    manaController.OnHealEvent = (int point, int target) => {

      point += dropChainCount;
      int n = playerTeamController.GetController(target).StatusFactor.AppendHealSkillPoint;
      point += n;
      point = Mathf.Max(point, 1);
      AppendChainPoint();
      AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE_PM_009);
      playerTeamController.HealSkillPoint(target, point);
    };
    manaController.OnReleaseEvent = (DropItemController i) => {
      pinballController.SpawnController.AddPoints(spawnPoint);
      dropItemList.Remove(manaController);
    };

    dropItemList.Add(manaController);
    return manaController;
  }

  /// <summary>
  /// ボールアイテムを作成する.
  /// </summary>
  /// <returns>The ball object.</returns>
  private DropItemController DropBallObject(SpawnPoint spawnPoint, GameObject targetEnemy, bool isImmediately = false) {
    // ボールの生成.
    GameObject ballObject = AbstractFactory<GimmickFactory>.GetInstance().GetBallObject();
    ballObject.SetActive(true);

    DropBallController dropController = ballObject.GetComponent<DropBallController>();
    dropController.Show(targetEnemy, spawnPoint, playerTeamController, isImmediately);
    dropController.OnBreakedEvent = this.DropItemBreakedEvent;
    dropController.OnHealEvent = (int point, int target) => {
      AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE1215);

      int num = point + dropChainCount;
      if (num > 5) {
        num = 5;
      }

      var monster = playerTeamController.GetController(target) as MonsterController;
      int plus = monster.StatusFactor.AppendHealBallCount;
      num += plus;
      num = Mathf.Max(num, 1);

      // A forced ball count adds none here; the spirit object disappeared when reaching the final wave.
      if ( monster.StatusFactor.ForceBallCount > 0 ) {
        num = 0;
      }

      playerTeamController.AppendBallCount(num);
      AppendChainPoint();
    };
    dropController.OnReleaseEvent = (DropItemController i) => {
      pinballController.SpawnController.AddPoints(spawnPoint);
      dropItemList.Remove(dropController);
    };

    dropItemList.Add(dropController);
    return dropController;
  }

  /// <summary>
  /// Raises the per-turn chain bonus with a ceiling of 3, while the turn total keeps counting.
  /// Example: chain 3 stays 3, and the total goes from 7 to 8.
  /// </summary>
  private void AppendChainPoint() {
    dropChainCount = Math.Min(3, dropChainCount += 1);
    totalDropChainCountInTurn++;
  }

  private void DropItemBreakedEvent(DropItemController breakedItem) {
    AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE1217);

    // Breaking a box charges the fever gauge only outside fever time.
    if (!feverController.IsFeverTime()) {
      feverController.ChargeFromBreakedBox();
    }

    dropItemList.Remove(breakedItem);
  }

  /// <summary>
  /// The count is read before the loop and returned to the caller. Each pass destroys whatever item
  /// is first in the list at that moment.
  /// </summary>
  private int DestroyAllDropItem() {
    int count = dropItemList.Count;

    for (int i = 0; i < count; ++i) {
      dropItemList[0].DestroyGimmick();
    }
    return count;
  }

  private void DestroyDropItem(int index) {
    // An index out of range does nothing.
    if (index < 0 || index >= dropItemList.Count) {
      return;
    }

    dropItemList[index].DestroyGimmick();
  }

  /// <summary>
  /// Raises the player action event.
  /// </summary>
  private void OnPreActionPlayer(MonsterController monster, int targetIndex) {
    if (enemyTeamController.IsAnnihilation()) {
      return;
    }
    monster.CheckCritical();
    int attack = (int)(monster.Status.RuntimeStatus.Attack * monster.StatusFactor.AttackFactor * monster.StatusFactor.AttackFactorByCritical);
    enemyTeamController.PreDamage(attack, monster.StatusFactor.AttributePower, monster.StatusFactor.AppendAttribute, targetIndex, monster.AttackRange, monster.StatusFactor.IsPenetrate);

    if (monster.StatusFactor.lifeStealParam.isLifeSteal) {
      int chance = UnityEngine.Random.Range(0, 100);
      // The roll gives 0.00 to 0.99, so a rate of 0.25 succeeds on rolls 0 to 24.
      if ((chance * 0.01f) < monster.StatusFactor.lifeStealParam.rate) {
        MonsterController target = enemyTeamController.GetController(targetIndex);

        int damage = Utility.CalculateDamage(attack, target.Status.RuntimeStatus.Defence, target.StatusFactor.DefenseFactor, monster.StatusFactor.IsPenetrate);
        // The heal is the estimated damage times the steal factor, passed through Utility.RoundUp
        // with 3. It is queued only when positive.
        int healHp = (int)Utility.RoundUp(damage * monster.StatusFactor.lifeStealParam.factor, 3);
        if (0 < healHp) {
          monster.PreDamage(-healHp, DamageEffectController.eDamageEffectType.Heal);
        }
      }
    }

    // Removes the critical power-up condition after this attack, so a critical boost applies to
    // one attack only.
    monster.RevertCondition((s) => {
      return s is MonsterStatusPowerupByCritical;
    });

  }

  private void OnActionPlayer(MonsterController monster, int targetIndex) {

    // Applies the damage queued in OnPreActionPlayer. For life steal, monster.Damage applies the
    // queued heal to the attacker.
    enemyTeamController.Damage(targetIndex, monster.AttackRange);

    if (monster.StatusFactor.lifeStealParam.isLifeSteal) {
      monster.Damage();
    }

    // 敵全滅チェック
    CheckEnemyAnnihilation();

    // Drops are created only while the pinball is enabled. They start at the targeted enemy's base
    // position.
    if (pinballController.enabled) {
      CreateDropItem(monster, enemyTeamController.GetController(targetIndex).MonsterBasePosition);
    }
  }

  /// <summary>
  /// エネミー全滅処理.
  /// </summary>
  private void CheckEnemyAnnihilation() {
    // A wiped-out enemy team stops play and clears the wave; WaveClear's latch makes repeated
    // calls harmless.
    if (enemyTeamController.IsAnnihilation()) {
      StopPinball();

      playerTeamController.Selecter.UnSelect();
      WaveClear();
    } else {
      // プレイヤー攻撃後に全滅するとスキルを実行出来ないためダミーにしてないモンスターを解除.
      Optional<int> activeTargetIndex = playerTeamController.Selecter.ActiveSlotIndex;
      if (activeTargetIndex.IsValid &&
          !enemyTeamController.IsAlived(activeTargetIndex.Value)) {
        playerTeamController.Selecter.UnSelect();
      }
    }
  }

  /// <summary>
  /// A tap on a card is ignored while a skill dialog is open or the pinball is disabled. Dead cards
  /// show help from their grave stone, and living cards open the skill dialog.
  /// </summary>
  private void OnPressedCard(MonsterController monster, int index) {
    if (AbstractManager<DialogManager>.GetInstance().IsShowSkillDialog) {
      return;
    }
    if (!pinballController.enabled) {
      return;
    }

    if (monster.IsDead()) {
      // 墓のヘルプを表示
      foreach (var g in playerTeamController.GraveStoneList) {
        if (g.TargetUniqueIndex == monster.UniqueIndex) {
          g.ShowHelp(monster.Status.ID);
          break;
        }
      }
      return;


    } else {
      // No skill dialog while the game is paused (time scale 0) or while the enemy team is acting.
      if (Utility.FloatEqual(Time.timeScale, 0)) {
        return;
      }
      if (enemyTeamController.IsAction) {
        return;
      }

      // スキル実行
      bool isEnoughPoint = playerTeamController.IsSkillPointEnough(index);

      DialogBuilder builder = new DialogBuilder();
      string message = string.Empty;
      string skillName = string.Empty;
      int skillCost = 0;
      // Cards without a skill open the dialog with an empty message and cost 0.
      if (playerTeamController.HasSkill(index)) {
        skillName = monster.Status.SkillInstance.Name;
        message = AbstractManager<MessageManager>.GetInstance().GetSkillMessage(monster.Status.SkillInstance.MessageID);
        skillCost = monster.Status.SkillInstance.Cost;
      }
      builder.SetMessage(message);
      builder.SetTitle(this.name);
      // Skill points are spent only when the player confirms. If points are short, the positive
      // button has no label and no action.
      if (isEnoughPoint) {
        builder.SetPositiveButton(AbstractManager<LocalizedTextManager>.GetInstance().GetText("SKILL_EXEC"), () => {
          playerTeamController.ConsumeSkillPoint(index, monster.Status.SkillInstance.Cost);
          StartCoroutine(SkillEffectTask(monster));
        });
      } else {
        builder.SetPositiveButton(string.Empty, null);
      }
      builder.SetNegativeButton(AbstractManager<LocalizedTextManager>.GetInstance().GetText("BACK"), null);
      AbstractManager<DialogManager>.GetInstance().ShowSkillDialog(builder, skillCost, monster);
    }
  }

  private void SkillTutorial() {
    gameUIController.Tutorial.SetSkillMask(true);
    playerTeamController.HealSkillPoint(3, 100);
  }

  /// <summary>
  /// Runs a skill with game time frozen. Time scale 0 pauses physics and WaitForSeconds, so the
  /// presentation waits in real time with WaitForSecondsIgnoreTimeScale. The skill runs only if the
  /// chosen enemy slot holds a controller. Afterwards time resumes, and the game checks for a game
  /// over or a wave clear.
  /// </summary>
  private IEnumerator SkillEffectTask(MonsterController actor) {
    // Using any skill fails the no-skill mission and adds to the skill count missions.
    AbstractManager<GameManager>.GetInstance().KPI.DontUseSkill = false;
    AbstractManager<GameManager>.GetInstance().KPI.UseSkillCount++;

    Time.timeScale = 0;
    WaitForSecondsIgnoreTimeScale wait = new WaitForSecondsIgnoreTimeScale();
    playerTeamController.ShowSkillEffect(actor);
    yield return StartCoroutine(wait.WaitForSeconds(0.5f));
    playerTeamController.HideSkillEffect();

    pinballController.Stop();

    MonsterSkill skill = actor.Status.SkillInstance;
    bool isSet = false;
    Optional<int> resultTargetIndex = playerTeamController.Selecter.ActiveSlotIndex;
    // チャレンジャーや狙われてないモンスターはダミー攻撃になるのでランダム抽出.
    if (!resultTargetIndex.IsValid) {
      // isSet records that a target was picked here, so the enemy selection is cleared after the
      // skill.
      isSet = true;
      int target = playerTeamController.Selecter.GetTargetIndex(actor);
      resultTargetIndex.Value = target;
      resultTargetIndex.Valid();
    }

    GameObject attack = AbstractFactory<EffectFactory>.GetInstance().GetAttackEffect();

    MonsterController enemy = enemyTeamController.GetController(resultTargetIndex.Value);
    if (enemy != null) {
      yield return StartCoroutine(wait.WaitForSeconds(0.5f));
      actor.Status.SkillInstance.Exec(actor, playerTeamController, enemyTeamController);
      // Every living card with abilities gets its UsedSkill abilities after the skill runs. The
      // actor's Instant conditions then expire.
      foreach (MonsterController mc in playerTeamController.AlivedMonsterList) {
        MonsterCardController mcc = mc as MonsterCardController;
        if (mcc != null) {
          mcc.ExecAbility(Ability.eExecTiming.UsedSkill, playerTeamController, enemyTeamController);
        }
      }
      actor.UpdateConditions(RequireEndSkillComponent.eEndTiming.Instant);
      CheckEnemyAnnihilation();
    }

    if (isSet) {
      enemyTeamController.Selecter.UnSelect();
    }
    pinballController.Play();
    // Time scale is restored after the pinball resumes, so the following WaitForSeconds counts in
    // game time again.
    Time.timeScale = 1;

    yield return new WaitForSeconds(0.5f);

    AbstractFactory<EffectFactory>.GetInstance().ReleaseAttackEffect(attack);

    if (playerTeamController.IsAnnihilation()) {
      GameOver();
    } else {
      CheckEnemyAnnihilation();
    }

    // After the tutorial's first skill, this runs the follow-up messages and helper introduction,
    // then marks both helper steps achieved.
    if (gameUIController.Tutorial.IsEnableSkillMask()) {
      gameUIController.Tutorial.SetSkillMask(false);
      var message = gameUIController.Tutorial.GetSequenceMessage(TutorialManager.eGameTutorialStep.ExecSkill);
      yield return StartCoroutine(gameUIController.Tutorial.ShowUpperText(message));

      message = gameUIController.Tutorial.GetSequenceMessage(TutorialManager.eGameTutorialStep.AppendHelper);
      yield return StartCoroutine(gameUIController.Tutorial.ShowUpperText(message));
      yield return StartCoroutine(gameUIController.Tutorial.ShowHelper(playerTeamController));

      message = gameUIController.Tutorial.GetSequenceMessage(TutorialManager.eGameTutorialStep.AppendHelperAfter);
      yield return StartCoroutine(gameUIController.Tutorial.ShowUpperText(message));
      AbstractManager<TutorialManager>.GetInstance().AchieveGameTutorial(TutorialManager.eGameTutorialStep.AppendHelper);
      AbstractManager<TutorialManager>.GetInstance().AchieveGameTutorial(TutorialManager.eGameTutorialStep.AppendHelperAfter);
    }
  }

  /// <summary>
  /// Raises the enemy action event.
  /// </summary>
  private void OnPreActionEnemy(MonsterController actor, int targetIndex) {

    // Enemy attack times its factor times the player team's defence factor, truncated. Example:
    // 200 × 1.0 × 0.8 gives 160.
    float attack = actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor;
	attack *= playerTeamController.StatusFactors.DefenseFactor;
    playerTeamController.PreDamage((int)attack, actor.StatusFactor.AttributePower, actor.StatusFactor.AppendAttribute, targetIndex, actor.AttackRange, actor.StatusFactor.IsPenetrate);

  }

  private void OnActionEnemy(MonsterController actor, int targetIndex) {

    playerTeamController.Damage(targetIndex, actor.AttackRange);

    // The isGameOver check keeps GameOver from running twice when several hits land after the team
    // is already wiped out.
    if (playerTeamController.IsAnnihilation() && !isGameOver) {
      GameOver();
    }
  }

  /// <summary>
  /// True only when no waves remain in the current round and, in bonus mode, no bonus rounds
  /// remain. A normal round that is finished still returns false while the dungeon has bonus rounds
  /// pending.
  /// </summary>
  private bool IsGameClear() {
    int waveIndex = AbstractManager<GameManager>.GetInstance().TemporaryGameData.WaveIndex;
    int roundIndex = AbstractManager<GameManager>.GetInstance().TemporaryGameData.RoundIndex;

    if (enemyTeamController.IsAnnihilation()) {
    }

    if (isBonus) {
      if (roundIndex < activeDungeon.BonusRounds.Count) {
        return false;
      }
      if (waveIndex < activeRound.Waves.Count) {
        return false;
      }
    } else {
      if (waveIndex < activeRound.Waves.Count) {
        return false;
      }
      if (activeDungeon.IsBonus && activeDungeon.BonusRounds != null) {
        // ボーナス遷移待機
        return false;
      }
    }
    return true;
  }

  #region ゲームオーバー処理

  /// <summary>
  /// Deletes the saved battle, so the next Start begins fresh. If the first-clear tutorial flag is
  /// not yet achieved, it fades out, sets the prologue and first-clear flags, and moves to the
  /// tutorial scene.
  /// </summary>
  private void SaveGameOverData() {
    GameTemporaryMaster.Delete();

    if (AbstractManager<TutorialManager>.GetInstance().IsAchieve(TutorialManager.eTutorialFlag.FirstGameClear) == false) {
      AbstractManager<FadeManager>.GetInstance().FadeOut(Color.black, 0.125f, () => {
        AbstractManager<TutorialManager>.GetInstance().SetPlayedFlag(TutorialManager.eTutorialFlag.Prologue | TutorialManager.eTutorialFlag.FirstGameClear);
        AbstractManager<SceneManager>.GetInstance().ChangeScene(SceneManager.eSceneType.Tutorial);
      });
    }
   }

  /// <summary>
  /// ゲームオーバー処理(全滅した場合実行).
  /// チャンスタイムスタートで全滅
  /// </summary>
  private void GameOver() {
    // Fever is finished before the board stops, so the fever state does not outlive the game over.
    if (feverController.IsFeverTime()) {
      feverController.Finish(false);
    }

    StopPinball();

    isGameOver = true;

    // The second callback stops the pinball again while the game over display runs.
    gameUIController.ShowGameOver(OnFinishedGameOver, () => {
      StopPinball();
    });
    
  }

  /// <summary>
  /// The tutorial and dungeons without continues go straight to the defeat dialog; the others get
  /// the continue menu. It is also the cancel handler of the server requests, so cancelling returns
  /// to this choice.
  /// </summary>
  private void OnFinishedGameOver() {
    if (AbstractManager<TutorialManager>.GetInstance().IsGameTutorial() ||
        CanContinue() == false) {
      SaveGameOverData();
      StartCoroutine(ShowGameOverMessageTask(ShowGameOverMessage));
    } else {
      StartCoroutine(ShowGameOverMessageTask(ShowContinueMessage));
    }
  }

  /// <summary>
  /// Waits one frame before showing the chosen dialog.
  /// </summary>
  private IEnumerator ShowGameOverMessageTask(Action showMessageMethod) {
    yield return 0;
    showMessageMethod();
  }

  /// <summary>
  /// ゲームオーバーメッセージ表示.
  /// </summary>
  private void ShowGameOverMessage() {
    DialogBuilder builder = new DialogBuilder();
    builder.SetTitle(LocalizedTextManager.GetLocalizedText("PLAYER_DEFEAT"));
    builder.SetMessage(AbstractManager<LocalizedTextManager>.GetInstance().GetText("RETURN_TO_HOME"));
    builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), () => {
      ShowGameTips();
    });

    AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
  }

  /// <summary>
  /// With no tips, it goes straight home. When the feature flag is on, the tips dialog gets an
  /// extra line and a positive button that opens a web page built from the dungeon's area id and
  /// type before going home.
  /// </summary>
  private void ShowGameTips() {
    GameTipsController controller = new GameTipsController();
    string tips = controller.GetTips();
    if (string.IsNullOrEmpty(tips) == false) {
      DialogBuilder builder = new DialogBuilder();
      builder.SetTitle("TIPS");
      if (AbstractManager<ValidFuncManager>.GetInstance().AppBankTipsEnabled) {
        tips += LocalizedTextManager.GetLocalizedText("ELDARIX_TIPS");
        builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), () => {
          int dungeonType = AbstractManager<PlayerManager>.GetInstance().PlayerModel.SelectedDungeonType;
          int dungeonId = AbstractManager<PlayerManager>.GetInstance().PlayerModel.SelectedDungeonId;
          DungeonModelMaster dungeon = AbstractManager<PlayerManager>.GetInstance().GetDungeon((eDungeonTypeMaster)dungeonType, dungeonId);
          Application.OpenURL(string.Format("http://tips.example/redirect.php?area_id={0}&type={1}", dungeon.AreaMastersID, dungeonType));

          ReturnToHome();
        });
        builder.SetNegativeButton(LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"), () => {
          ReturnToHome();
        });

      } else {
        builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), () => {
          ReturnToHome();
        });
      }
      builder.SetMessage(tips);
      AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
    } else {
      ReturnToHome();
    }
  }

  /// <summary>
  /// Saves settings, then after the fade clears the selected dungeon and the saved battle. The
  /// tutorial returns to the boot scene and normal play to the title scene.
  /// </summary>
  private void ReturnToHome() {
    GameSettings.Save();
    AbstractManager<FadeManager>.GetInstance().FadeOut(Color.black, 0.125f, () => {
      AbstractManager<PlayerManager>.GetInstance().PlayerModel.ResetDungeonData();
      GameTemporaryMaster.Delete();

      if (AbstractManager<TutorialManager>.GetInstance().IsGameTutorial()) {
        AbstractManager<SceneManager>.GetInstance().ChangeScene(SceneManager.eSceneType.Boot);
      } else {
        AbstractManager<SceneManager>.GetInstance().ChangeScene(SceneManager.eSceneType.Title);
      }
    });
  }

  /// <summary>
  /// コンティニューが選択出来るかのフラグ.
  /// 現状回復薬ダンジョンのみコンティニュー出来ない.
  /// </summary>
  private bool CanContinue() {
    bool canContinue = true;
    DungeonModelMaster dungeon = AbstractManager<PlayerManager>.GetInstance().GetDungeon((eDungeonTypeMaster)AbstractManager<PlayerManager>.GetInstance().PlayerModel.SelectedDungeonType, AbstractManager<PlayerManager>.GetInstance().PlayerModel.SelectedDungeonId);
    if (dungeon != null) {
      var conditions = AbstractManager<PlayerManager>.GetInstance().GetDungeonLimitMaster(dungeon.DungeonType);
      if (conditions != null) {
        var eableConditionLists = conditions.Where((limit) => {
          // 回復薬ダンジョン制限.
          return limit.AreaMastersId == dungeon.AreaMastersID && limit.LimitType == (int)DungeonLimitMaster.eLimitType.OnlyParts;
        });

        if (0 < eableConditionLists.Count()) {
          canContinue = false;
        }
      }
    }

    return canContinue;
  }

  #region コンティニュー関連

  /// <summary>
  /// Sends the continue request for a ticket or for stones, depending on isUseContinueTicket. Retry
  /// sends it again, cancel returns to OnFinishedGameOver, and success goes to ContinueSuccess.
  /// </summary>
  private void ContinueRequest() {
    ConnectionClient client = new ConnectionClient();
    client.OnSuccessEvent = ContinueSuccess;
    client.OnRetryEvent = ContinueRequest;
    client.OnCancelEvent = OnFinishedGameOver;
    client.DontCheckMasterVersion = true;

    if (isUseContinueTicket) {

      DungeonContinueTicketPost post = new DungeonContinueTicketPost();
      post.OnReceivedResponse = client.OnReceivedPostResult;
      client.WWWPost(post, post, true, 1f);
    } else {
      GetDungeonContinuePost post = new GetDungeonContinuePost();
      post.OnReceivedResponseEvent = client.OnReceivedPostResult;
      client.WWWPost(post, post, true, 1f);
    }
  }

  /// <summary>
  /// コンティニューメニューを表示.
  /// </summary>
  private void ShowContinueMessage() {
    // The stone cost of a continue comes from the client constant masters.
    int continueStoneCount = AbstractManager<PlayerManager>.GetInstance().OtherMasters.ClientConstantMasters.ContinuePoint;
    DialogBuilder builder = new DialogBuilder();
    builder.SetTitle(LocalizedTextManager.GetLocalizedText("CONTINUE"));

    int addTicketCount = 0;
    // Adds up HasCount over every continue ticket held; any ticket at all switches the menu to
    // ticket mode.
    List<UserTicket> tickets = AbstractManager<PlayerManager>.GetInstance().GetHasTickets(TicketMaster.eTicketType.Continue);
    foreach (var ticket in tickets) {
      addTicketCount += ticket.HasCount;
    }
    isUseContinueTicket = addTicketCount > 0;
    if (isUseContinueTicket) {
      // The ticket message shows a cost of 1 and the total number of tickets.
      builder.SetMessage(string.Format(AbstractManager<LocalizedTextManager>.GetInstance().GetText("CONTINUE_TICKET_MESSAGE"), 1, addTicketCount));
      builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), () => {
        ShowContinueConfirm();
      });
    } else {
      builder.SetMessage(string.Format(AbstractManager<LocalizedTextManager>.GetInstance().GetText("CONTINUE_MESSAGE"), continueStoneCount, AbstractManager<PlayerManager>.GetInstance().PlayerModel.Jewel));
      builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), () => {
        // With enough stones the confirm dialog follows; otherwise the purchase flow starts.
        if (AbstractManager<PlayerManager>.GetInstance().PlayerModel.Jewel >= continueStoneCount) {
          ShowContinueConfirm();
        } else {
          ShowPurchaseConfirm();
        }
      });
    }
    builder.SetNegativeButton(LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"), () => {
      ShowGiveUpConfirm();
    });
    AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
  }

  private void ShowContinueConfirm() {
    DialogBuilder builder = new DialogBuilder();
    builder.SetTitle(LocalizedTextManager.GetLocalizedText("CONTINUE"));
    builder.SetMessage(AbstractManager<LocalizedTextManager>.GetInstance().GetText("CONTINUE_CONFILM"));
    builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), () => {
      ContinueRequest();
    });
    builder.SetNegativeButton(LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"), () => {
      ShowContinueMessage();
    });

    AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
  }

  private void ShowGiveUpConfirm() {
    DialogBuilder builder = new DialogBuilder();
    builder.SetTitle(LocalizedTextManager.GetLocalizedText("CONTINUE"));
    builder.SetMessage(AbstractManager<LocalizedTextManager>.GetInstance().GetText("GIVE_UP_CONFIRM"));
    builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), () => {
      SaveGameOverData();
      ShowGameOverMessage();
    });
    builder.SetNegativeButton(LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"), () => {
      ShowContinueMessage();
    });

    AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
  }

  private void ShowPurchaseConfirm() {
    DialogBuilder builder = new DialogBuilder();
    builder.SetMessage(LocalizedTextManager.GetLocalizedText("CONTINUE_CONFILM_PURCHASE_LIST"));
    builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), () => {
      RequestGetMonthlyPaid();
    });
    builder.SetNegativeButton(LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"), () => {
      OnFinishedGameOver();
    });

    AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
  }

  /// <summary>
  /// Finishes a continue. The first continue ticket is spent locally, or the stone balance is taken
  /// from the server reply. Then it saves the player, clears the game over and continue-menu flags
  /// so a waiting WaitContinueTask runs, clears graves, restores the helper, re-runs JoinTeam
  /// abilities and restarts play.
  /// </summary>
  private void ContinueSuccess(WWWReceivedBaseModel received) {
    if (isUseContinueTicket) {
      DungeonContinueTicketReceived received1 = received as DungeonContinueTicketReceived;
      List<UserTicket> tickets = AbstractManager<PlayerManager>.GetInstance().GetHasTickets(TicketMaster.eTicketType.Continue);
      tickets[0].UseTicket(1);
    } else {
      GetDungeonContinueReceived received2 = received as GetDungeonContinueReceived;
      AbstractManager<PlayerManager>.GetInstance().PlayerModel.Jewel = received2.PlayerStone;
    }
    AbstractManager<PlayerManager>.GetInstance().Save();

    isGameOver = false;
    isShowingContinueMenu = false;

    gameUIController.HidePurchaseShop();
    DialogBuilder builder = new DialogBuilder();
    builder.SetMessage("ゲームを再開します");
    builder.SetPositiveButton("OK", null);

    // 墓を全て破棄
    foreach (var g in playerTeamController.GraveStoneList) {
      playerTeamController.DestroyGraveStone(g.TargetUniqueIndex);
    }

    // チャレンジャーカードの体力回復.
    if (playerTeamController.Helper != null) {
      playerTeamController.Helper.Recovery();
      playerTeamController.Helper.Standby();
    }

    // 教会スキルはやり直しても消えないのですでに接続中のモンスターが持っている復活効果は再実行.
    foreach (var mc in playerTeamController.GetControllers()) {
      var mcc = mc as MonsterCardController;
      if (mcc != null && mcc.IsAlive()) {
        mcc.ExecAbility(Ability.eExecTiming.JoinTeam, playerTeamController, enemyTeamController);
      }
    }

    StartPinball();

    gameUIController.HideGameOver();
    playerTeamController.OffAutoButton();
    AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
  }

  /// <summary>
  /// Fetches this month's payment total before the purchase shop, for the spending limit check in
  /// OnSelectTier.
  /// </summary>
  private void RequestGetMonthlyPaid() {
    ConnectionClient client = new ConnectionClient();
    GetMonthlyPaidPost post = new GetMonthlyPaidPost();
    post.OnReceivedResponseEvent = client.OnReceivedPostResult;
    client.OnSuccessEvent = MonthlyPaidSuccess;
    client.OnRetryEvent = RequestGetMonthlyPaid;
    client.OnCancelEvent = OnFinishedGameOver;
    client.WWWPost(post, post, true, 1f);
  }

  private void MonthlyPaidSuccess(WWWReceivedBaseModel received) {
    GetMonthlyPaidReceived MonthlyPaidReceived = received as GetMonthlyPaidReceived;
    int payments = MonthlyPaidReceived.Payments;

    AbstractManager<PlayerManager>.GetInstance().PlayerModel.PaidPerMonthly = payments;
    // The age check reports the chosen tier through OnSelectTier.
    gameUIController.OnSelectTierEvent = this.OnSelectTier;
    gameUIController.ShowAgeCheck();
  }

  private void OnSelectTier(GameDefines.eTier tier) {
    int payments = AbstractManager<PlayerManager>.GetInstance().PlayerModel.PaidPerMonthly;
    AbstractManager<PlayerManager>.GetInstance().PlayerModel.UserTier = tier;
    // Tier1 is blocked at 5000 or more already paid this month, Tier2 at 20000 or more; other
    // tiers always reach the shop. Example: Tier2 with 12000 paid opens the shop.
    if (tier == GameDefines.eTier.Tier1 && 5000 <= payments) {
      ShowCanNotPurchaseMessage();
    } else if (tier == GameDefines.eTier.Tier2 && 20000 <= payments) {
      ShowCanNotPurchaseMessage();
    } else {
      gameUIController.OnFinishedPurcahse = (isSuccess) => {
        if (isSuccess) {
          // A successful purchase sends the continue request. The ticket flag is false on this
          // path, so it uses the stone endpoint.
          ContinueRequest();
        } else {
          gameUIController.HidePurchaseShop();
          OnFinishedGameOver();
        }
      };
      gameUIController.ShowPurchaseShop();
    }
  }

  private void ShowCanNotPurchaseMessage() {
    DialogBuilder builder = new DialogBuilder();
    builder.SetMessage("あなたは既に<br>今月課金できる金額まで<br>課金しています<br>現在は課金できません。<br><br>※課金金額制限は<br>来月の1日にリセットされます");

    builder.SetPositiveButton("OK", () => {
      // Closes the age check, then returns to the game over choice.
      gameUIController.HideAgeCheck(OnFinishedGameOver);
    });

    AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
  }

  #endregion

  #endregion

  /// <summary>
  /// Builds enemy controllers for one wave. Each enemy's slot index is its position in the wave
  /// list. Runtime status is copied from the master before building, so every wave starts from
  /// master values. Enemies in the bonus game have their HP display turned off.
  /// </summary>
  private void SetupEnemyTeam(GetDungeonDataReceived.Wave wave) {
    List<EnemyModel> monsters = wave.Monsters;

    MonsterTeamModel enemyTeamModel = new MonsterTeamModel();
    int i = 0;

    foreach (EnemyModel model in monsters) {
      model.CopyRuntimeStatusFromMaster();
      EnemyController monster = AbstractFactory<MonsterFactory>.GetInstance().BuildEnemyMonster(model, i);
      // Tapping an enemy sets the player's attack target through SetTargetIndex.
      monster.OnSelectTarget = SetTargetIndex;
      enemyTeamModel.SetStatus(i, model);
      enemyTeamController.SetMonsterController(monster, i);

      i++;

      if (isBonus) {
        monster.DisableHPs();
      }
    }

    enemyTeamController.SetTeamModel(enemyTeamModel);

    // The selection target is set only after all slots are filled, so it sees the complete team.
    playerTeamController.Selecter.SetTargetTeam(enemyTeamController, true);
    enemyTeamController.SetPlayerTeam(playerTeamController);
    enemyTeamController.ShowEnemyMessage = gameUIController.ShowEnemyMessage;
    enemyTeamController.HideEnmeyMessage = gameUIController.HideEnmeyMessage;

    monsters = null;
    enemyTeamModel = null;
  }

  #region Waveクリア

  /// <summary>
  /// Advances WaveIndex before deciding. Example: in a 3-wave round, index 1 becomes 2 and the next
  /// wave follows; index 2 becomes 3, 3 &lt;= 3, and the clear sequence runs.
  /// </summary>
  private void WaveClear() {
    if (isWaveClear) {
      return;
    }
    isWaveClear = true;

    int waveIndex = AbstractManager<GameManager>.GetInstance().TemporaryGameData.WaveIndex + 1;
    AbstractManager<GameManager>.GetInstance().TemporaryGameData.WaveIndex++;
    if (activeRound.Waves.Count <= waveIndex) {
      StartCoroutine(WaveClearTask());
    } else {
      // Between waves, the running fever task is stopped; GameStartTask replays it once the next
      // wave starts.
      feverController.StopFeverTask();
      StartCoroutine(WaitEnemyHideTask());
    }
  }

  /// <summary>
  /// Runs after a round's last wave. In the bonus game it opens the next bonus round or closes the
  /// door and clears. In normal play it runs once (guarded by isGameClear): fever ends, the clear
  /// effect and end events play, then it decides whether a bonus game follows.
  /// </summary>
  private IEnumerator WaveClearTask() {
    StopPinball();

    yield return new WaitForSeconds(3.0f);

    yield return StartCoroutine(enemyTeamController.ShowDrop(gameUIController));

    if (isBonus) {
      // ボーナスゲームの場合、ボーナスが終了したかどうか
      AbstractManager<GameManager>.GetInstance().TemporaryGameData.RoundIndex++;
      enemyTeamController.ShutDown(MinionParent);
      if (AbstractManager<GameManager>.GetInstance().TemporaryGameData.RoundIndex < activeDungeon.BonusRounds.Count) {
        // 次のボーナスセット開錠
        yield return StartCoroutine(bonusGameController.ReOpen());
        AbstractManager<GameManager>.GetInstance().TemporaryGameData.WaveIndex = 0;
        activeRound = activeDungeon.BonusRounds[AbstractManager<GameManager>.GetInstance().TemporaryGameData.RoundIndex];
        SetupNextWave();
        yield return StartCoroutine(GameStartTask());

      } else {
        // ボーナスセット終了
        yield return StartCoroutine(bonusGameController.Close());
        GameClear();
      }
    } else if (!isGameClear) {
      // フィーバー終了
      if (feverController.IsFeverTime()) {
        // The fever-clear mission records whether fever was still running when the last wave fell.
        AbstractManager<GameManager>.GetInstance().KPI.ClearInFever = true;
      }
      feverController.Finish(false);
      AbstractManager<SoundManager>.GetInstance().StopBGM();

      isGameClear = true;

      // ゲームクリアエフェクト.
      yield return StartCoroutine(gameUIController.GameClearEffectTask());

      yield return StartCoroutine(AfterGameEvent());

      //ボーナスゲームに入るかどうかのチェック
      bool isChallengBonusGame = IsChallengeDummyBonus();

      // A dungeon with bonus rounds always enters the bonus game with the door set open. Otherwise
      // a dummy-enemy lottery win enters it with the door set closed.
      if (activeDungeon.IsBonus && activeDungeon.BonusRounds != null) {
        // 敵パーティが全員倒された場合.
        bonusGameController.SetIsOpen(true);
        isBonus = true;
      } else if (isChallengBonusGame) {
        // ダミー敵を倒した場合.
        bonusGameController.SetIsOpen(false);
        isBonus = true;
      }

      enemyTeamController.ShutDown(MinionParent);

      if (isBonus) {
        StartCoroutine(ToBonusGame());
      } else {
        GameClear();
      }
    }
  }

  /// <summary>
  /// ダミー敵を倒した時にボーナスゲームにするかどうか
  /// </summary>
  /// <returns>The challenge dummy bonus.</returns>
  private bool IsChallengeDummyBonus() {
    // ストーンが４個以上あって、２０％の抽選に当たったらボーナスに入る
    if (4 <= AbstractManager<PlayerManager>.GetInstance().PlayerModel.BonusStone) {
      int random = UnityEngine.Random.Range(0, 100);
      if (random < 20) {
        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// 次のWaveへの準備をする.
  /// </summary>
  private void SetupNextWave() {
    // Stops play and clears the previous enemies before building the wave at the current
    // WaveIndex. It resets the wave clear latch so this wave can clear.
    StopPinball();

    enemyTeamController.ShutDown(MinionParent);

    int waveIndex = AbstractManager<GameManager>.GetInstance().TemporaryGameData.WaveIndex;
    SetupEnemyTeam(activeRound.Waves[waveIndex]);

    isWaveClear = false;

    if (isBonus && waveIndex == activeRound.Waves.Count - 1) {
      bonusGameController.HalfClose();
    }
  }

  /// <summary>
  /// Plays the wave intro events, waits half a second, focuses the active card and resumes fever
  /// and the pinball. With no balls left, the player gets one ball and the team is unlocked, so a
  /// turn can always start.
  /// </summary>
  private IEnumerator GameStartTask() {

    yield return StartCoroutine(BeforeGameStartEvent());

    yield return new WaitForSeconds(0.5f);


    playerTeamController.AllDeFocus();
    playerTeamController.ActiveCard().Focus(true);

    if (playerTeamController.RemainingBallCount == 0) {
      playerTeamController.AppendBallCount(1);
      playerTeamController.Unlock();
    }

    feverController.ReplayFeverTask();

    StartPinball();
  }

  /// <summary>
  /// Applies the dungeon area's field abilities once to every team member, helper included, whose
  /// attribute matches. The description animation runs at the same time and is awaited afterwards.
  /// KPI stores how many distinct members were affected, with the helper counted as -1 in the index
  /// list.
  /// </summary>
  private IEnumerator ExecFieldAbilityTask() {
    int areaType = AbstractManager<PlayerManager>.GetInstance().PlayerModel.SelectedDungeonType;
    int dungeonID = AbstractManager<PlayerManager>.GetInstance().PlayerModel.SelectedDungeonId;
    DungeonModelMaster dungeonMaser = AbstractManager<PlayerManager>.GetInstance().GetDungeon((eDungeonTypeMaster)areaType, dungeonID);
    if (dungeonMaser == null) {
      yield break;
    }
    List<FieldAbility> fieldAbilityList = AbstractFactory<SkillFactory>.GetInstance().GetFieldAbilityList(areaType, dungeonMaser.AreaMastersID);
    if (fieldAbilityList == null || fieldAbilityList.Count == 0) {
      yield break;
    }

    // Started without waiting, so ability effects play while the description is on screen.
    Coroutine messageTask = StartCoroutine(gameMenuController.ShowFieldAbilityDescription(true, false, false));
    List<int> execCount = new List<int>();
    List<string> abilityDescriptions = new List<string>();
    foreach (var fieldAbility in fieldAbilityList) {
      if (fieldAbility == null) {
        continue;
      }
      foreach (var mc in playerTeamController.GetControllers()) {
        if (mc.Status.Attribute == fieldAbility.TargetAttribute) {
          MonsterCardController card = mc as MonsterCardController;
          card.ShowFieldAttributeEffect();
          fieldAbility.Exec(Ability.eExecTiming.JoinTeamOnce, mc, playerTeamController, enemyTeamController);
          if (!execCount.Contains(card.GetTeamIndex())) {
            execCount.Add(card.GetTeamIndex());
          }
        }
      }
      if (playerTeamController.Helper != null) {
        HelperMonsterCardController helper = playerTeamController.Helper;
        if (helper != null && helper.Status.Attribute == fieldAbility.TargetAttribute) {
          helper.ShowFieldAttributeEffect();
          fieldAbility.Exec(Ability.eExecTiming.JoinTeamOnce, helper, playerTeamController, enemyTeamController);
          if (!execCount.Contains(-1)) {
            execCount.Add(-1);
          }
        }
      }
      abilityDescriptions.Add(fieldAbility.Description);
    }
    yield return messageTask;

    gameMenuController.HideFieldAbilityDescription();

    AbstractManager<GameManager>.GetInstance().KPI.ExecFieldAbilityCount = execCount.Count;
    if (0 < execCount.Count) {
      yield return new WaitForSeconds(0.1f);
    }
  }

  /// <summary>
  /// Between waves of a round: waits 3 seconds, shows enemy drops, plays the finished wave's end
  /// events, then builds and starts the next wave.
  /// </summary>
  private IEnumerator WaitEnemyHideTask() {
    yield return new WaitForSeconds(3.0f);

    yield return StartCoroutine(enemyTeamController.ShowDrop(gameUIController));

    // 死んだ際に発生する敵アビリティ.
    yield return StartCoroutine(AfterGameEvent());

    SetupNextWave();
    StartCoroutine(GameStartTask());
  }

  /// <summary>
  /// ゲームクリアするときの初期化処理.
  /// </summary>
  private void GameClear() {
    // Returns while a fade is running, so a clear that arrives during a transition does nothing.
    if (AbstractManager<FadeManager>.GetInstance().IsFading()) {
      return;
    }

    GameSettings.Save();

    UpdateTemporary();

    // After the one-second fade, an unfinished first-clear tutorial or the game tutorial redirects
    // to its own scene. Otherwise missions are checked, the record is saved as cleared, and the
    // title scene is loaded with the dungeon-clear reason.
    AbstractManager<FadeManager>.GetInstance().FadeOut(Color.black, 1.0f, () => {
      if (AbstractManager<TutorialManager>.GetInstance().IsAchieve(TutorialManager.eTutorialFlag.FirstGameClear) == false) {
        AbstractManager<TutorialManager>.GetInstance().SetPlayedFlag(TutorialManager.eTutorialFlag.Prologue | TutorialManager.eTutorialFlag.FirstGameClear);
        AbstractManager<SceneManager>.GetInstance().ChangeScene(SceneManager.eSceneType.Tutorial);
        return;
      }

      if (AbstractManager<TutorialManager>.GetInstance().IsGameTutorial()) {
        AbstractManager<SceneManager>.GetInstance().ChangeScene(SceneManager.eSceneType.Boot);
        return;
      }

      CheckIsClearClientMission();
      if (gameTemporary == null) {
        gameTemporary = new GameTemporaryMaster();
      }
      // Creates a record if none exists, so the cleared state is always saved; fever stock is
      // saved as 0.
      gameTemporary.SetGameStatus(false, true, true, 0);
      gameTemporary.Save();

      gameGift.EscapeReason = GameGift.eEscapeReason.DungeonClear;
      AbstractManager<SceneManager>.GetInstance().ChangeScene(SceneManager.eSceneType.Title);
    });
  }

  #endregion

  #region クライアントミッション

  /// <summary>
  /// どのクライアントミッションを達成したか確認.
  /// </summary>
  private void CheckIsClearClientMission() {
    // Rebuilds the cleared list from scratch on each clear. Thresholds add every tier reached, so
    // MaxDamageValue 6000 adds both the 1000 and 5000 missions.
    AbstractManager<PlayerManager>.GetInstance().PlayerModel.ClearedClientMissionList.Clear();

    KPIModel kpi = AbstractManager<GameManager>.GetInstance().KPI;
    PlayerModelMaster playerModelMaster = AbstractManager<PlayerManager>.GetInstance().PlayerModel;


    //ダミーを倒さずゲームをクリアする
    if (kpi.DontChucker) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.HitAll);
    }

    //スキルを一切使わずゲームをクリアする
    if (kpi.DontUseSkill) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.NoSkill);
    }

    //合計割り込み回数１００超過
    if (100 <= kpi.TotalInChuckerCount) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Total100);
    }

    //合計割り込み回数２００超過
    if (200 <= kpi.TotalInChuckerCount) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Total200);
    }

    //合計割り込み回数４００超過
    if (400 <= kpi.TotalInChuckerCount) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Total400);
    }

    //フィーバー回数１超過
    if (1 <= kpi.FeverCount) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Fever1);
    }

    //フィーバー回数２超過
    if (2 <= kpi.FeverCount) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Fever2);
    }

    //フィーバー回数３超過
    if (3 <= kpi.FeverCount) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Fever3);
    }

    //ターン内合計割り込み回数７超過
    if (7 <= kpi.MaxTotalInChuckerCountInTurn) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.TurnTotal7);
    }

    //ターン内合計割り込み回数１０超過
    if (10 <= kpi.MaxTotalInChuckerCountInTurn) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.TurnTotal10);
    }

    //ターン内合計割り込み回数１２超過
    if (12 <= kpi.MaxTotalInChuckerCountInTurn) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.TurnTotal12);
    }

    //ターン内合計割り込み回数１５超過
    if (15 <= kpi.MaxTotalInChuckerCountInTurn) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.TurnTotal15);
    }

    //ターン内合計割り込み回数１８超過
    if (18 <= kpi.MaxTotalInChuckerCountInTurn) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.TurnTotal18);
    }

    //ターン内合計割り込み回数２０超過
    if (20 <= kpi.MaxTotalInChuckerCountInTurn) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.TurnTotal20);
    }

    //ターン内合計割り込み回数２５超過
    if (25 <= kpi.MaxTotalInChuckerCountInTurn) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.TurnTotal25);
    }

    //沈黙中に客に入った回数１超過
    if (1 <= kpi.BreakedGraveStoneCount) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Grave1);
    }

    //沈黙中に客に入った回数２超過
    if (2 <= kpi.BreakedGraveStoneCount) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Grave2);
    }

    //沈黙中に客に入った回数４超過
    if (4 <= kpi.BreakedGraveStoneCount) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Grave4);
    }

    //カプセル３個以上
    if (3 <= kpi.BreakedBoxCountInTurn) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Capsule3);
    }

    //カプセル５個以上
    if (5 <= kpi.BreakedBoxCountInTurn) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Capsule5);
    }

    //カプセル７個以上
    if (7 <= kpi.BreakedBoxCountInTurn) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Capsule7);
    }

    //カプセル９個以上
    if (9 <= kpi.BreakedBoxCountInTurn) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Capsule9);
    }

    //カプセル１２個以上
    if (12 <= kpi.BreakedBoxCountInTurn) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Capsule12);
    }

    //御利益１０００超過
    if (1000 <= kpi.MaxDamageValue) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Profit1000);
    }

    //御利益５０００超過
    if (5000 <= kpi.MaxDamageValue) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Profit5000);
    }

    //御利益２００００超過
    if (20000 <= kpi.MaxDamageValue) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Profit20000);
    }

    //御利益１０００００超過
    if (100000 <= kpi.MaxDamageValue) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Profit100000);
    }

    //御利益３０００００超過
    if (300000 <= kpi.MaxDamageValue) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Profit300000);
    }

    //スキル使用数１超過
    if (1 <= kpi.UseSkillCount) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Skill1);
    }

    //スキル使用数２超過
    if (2 <= kpi.UseSkillCount) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Skill2);
    }

    //スキル使用数３超過
    if (3 <= kpi.UseSkillCount) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Skill3);
    }

    //スキル使用数５超過
    if (5 <= kpi.UseSkillCount) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Skill5);
    }

    //スキル使用数８超過
    if (8 <= kpi.UseSkillCount) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Skill8);
    }

    //死んだモンスターがいない状態でダンジョンをクリアする
    if (kpi.IsCreatedGraveStone == false) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Graveless);
    }

    //フィーバーのまま最後までいった事
    if (kpi.ClearInFever) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Fever4);
    }

    //クリティカルを与えた事
    if (kpi.CriticalHit) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Critical3);
    }

    //所持ボール数が１５以上になった
    if (15 <= kpi.MaxHaveBallCount) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Spirit15);
    }
    //所持ボール数が３０以上になった
    if (30 <= kpi.MaxHaveBallCount) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Spirit30);
    }

    //１ターンの平均割り込み回数が５以上
    int avgInChucker = 0;
    // The average is truncated to an int, and 0 is used when there is no history. Example:
    // histories 4, 5 and 7 average 5.33, giving 5, so only TurnAverage5 is added.
    if (0 < kpi.InChuckerHistories.Count) {
      avgInChucker = (int)kpi.InChuckerHistories.Average();
    }

    if (5 <= avgInChucker) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.TurnAverage5);
    }

    //１ターンの平均割り込み回数が７以上
    if (7 <= avgInChucker) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.TurnAverage7);
    }

    //１ターンの平均割り込み回数が９以上
    if (9 <= avgInChucker) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.TurnAverage9);
    }

    //１ターンの平均割り込み回数が１２以上
    if (12 <= avgInChucker) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.TurnAverage12);
    }

    //１ターンの平均割り込み回数が１５以上
    if (15 <= avgInChucker) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.TurnAverage15);
    }

    //ターン数１６以内で終了した
    if (kpi.ElapsedGameTurn <= 16) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Turn16);
    }
    //ターン数１２以内で終了した
    if (kpi.ElapsedGameTurn <= 12) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Turn12);
    }
    //ターン数８以内で終了した
    if (kpi.ElapsedGameTurn <= 8) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Turn8);
    }
    //ターン数４以内で終了した
    if (kpi.ElapsedGameTurn <= 4) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Turn4);
    }
    //ターン数１以内でクリアする
    if (kpi.ElapsedGameTurn <= 1) {
      playerModelMaster.ClearedClientMissionList.Add((int)PlayerModelMaster.eClientMissionType.Turn1);
    }

    //クライアントミッションチェック
    MissionAchiever achiever = new MissionAchiever();
    // Mission ids from MissionAchiever are appended after the fixed checks.
    int[] missionIds = achiever.Achieve(kpi);

    foreach (int missionId in missionIds) {
      playerModelMaster.ClearedClientMissionList.Add(missionId);
    }
  }

  #endregion

  #region ボーナスゲーム

  /// <summary>
  /// ボーナスゲーム用の背景.
  /// </summary>
  private void LoadBonusGameBG() {
    // Creates new instances of the bonus background prefabs and hands them to the upper and lower
    // views.
    GameObject upperObject = Instantiate(bonusGameController.upperPrefab) as GameObject;
    GameObject lowerObject = Instantiate(bonusGameController.lowerPrefab) as GameObject;
    upperController.ChangeBGSprite(upperObject);
    pinballController.ChangeBGSprite(lowerObject);
  }

  /// <summary>
  /// Waits a frame, fades to black and polls until the fade's callback fires. It then swaps
  /// backgrounds, resets to bonus round 0 wave 0, builds that wave and fades back in. The door
  /// callback starts the bonus game or clears the game.
  /// </summary>
  private IEnumerator ToBonusGame() {
    yield return 0;
    bool isBonusWait = true;
    AbstractManager<FadeManager>.GetInstance().FadeOut(Color.black, 0.125f, () => {
      isBonusWait = false;
    });

    while (isBonusWait) {
      yield return 0;
    }

    DungeonFactory dungeonFactory = AbstractFactory<DungeonFactory>.GetInstance();

    LoadBonusGameBG();

    AbstractManager<GameManager>.GetInstance().TemporaryGameData.WaveIndex = 0;
    AbstractManager<GameManager>.GetInstance().TemporaryGameData.RoundIndex = 0;

    if (activeDungeon.BonusRounds != null && 0 < activeDungeon.BonusRounds.Count) {
      activeRound = activeDungeon.BonusRounds[AbstractManager<GameManager>.GetInstance().TemporaryGameData.RoundIndex];
      SetupNextWave();
    }

    AbstractManager<FadeManager>.GetInstance().FadeIn(Color.black, 0.125f, null);

    StopPinball();

    AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE1229);
    bonusGameController.ShowDoor((isOpen) => {
      if (isOpen == true) {
        AbstractManager<SoundManager>.GetInstance().PlayBGM(SoundManager.eBGMTable.BGM_PM_07);

        // Clears isGameClear so the bonus waves can reach the clear logic again.
        isGameClear = false;
        AbstractManager<FadeManager>.GetInstance().FadeIn(Color.black, 0.0f, null);
        StartCoroutine(GameStartTask());
        feverController.BonusFever();
      } else {
        GameClear();
      }
    });
  }

  /// <summary>
  /// Given to PlayerTeamController as its IsBonusTime query.
  /// </summary>
  public bool IsBonus() {
    return isBonus;
  }

  #endregion 

  #region Pinball API

  /// <summary>
  /// ピンボールの再生を停止する.
  /// </summary>
  private void StopPinball() {
    // GameManager.Enabled mirrors the pinball running state; the debug attack checks it.
    AbstractManager<GameManager>.GetInstance().Enabled = false;
    pinballController.Stop();
  }

  /// <summary>
  /// ピンボールの再生をする.
  /// </summary>
  private void StartPinball() {
    AbstractManager<GameManager>.GetInstance().Enabled = true;
    pinballController.Play();

    playerTeamController.SetHandleTargetVisible(true);
    playerTeamController.UnLockHandle();
  }

  private void OnShootBall(MonsterController generatedMonster, float handlePower) {
    // The long-go shot applies only during fever, and only when the mouse button went down this
    // frame. Fever shots use 0.75 power instead of 1.0.
    bool useLongGoButton = Input.GetMouseButtonDown(0) && feverController.IsFeverTime();
    float power = feverController.IsFeverTime() ? 0.75f : 1.0f;
    BallFactory.eBallTag ballType = GetBallType();
    bool success = pinballController.ShootBall(ballType, handlePower, power, useLongGoButton, generatedMonster, OnBallCollideEvent);
    // The team's shot bookkeeping and the KPI shot count change only when the pinball accepted the
    // shot.
    if (success) {
      playerTeamController.ShootBall();
      AbstractManager<GameManager>.GetInstance().KPI.TotalShootedBallCount++;
    }
  }

  /// <summary>
  /// Ball collision timings run the active card's abilities with both teams.
  /// </summary>
  private void OnBallCollideEvent(Ability.eExecTiming timing) {
    playerTeamController.ActiveCard().ExecAbility(timing, playerTeamController, enemyTeamController);
  }

  /// <summary>
  /// ショット時のボールの種類を取得する.
  /// </summary>
  private BallFactory.eBallTag GetBallType() {
    // Fever chance and fever time always shoot the anti-minion ball; next comes the helper ball,
    // then the active card's own ball type.
    if (this.feverController.IsFeverChanceTime() || this.feverController.IsFeverTime()) {
      return BallFactory.eBallTag.AntiMinionBall;
    }

    if (playerTeamController.IsHelperBall()) {
      return BallFactory.eBallTag.HelperBall;
    }
    return playerTeamController.ActiveCard().StatusFactor.BallType;
  }


  private int GetRemainingBallCount() {
    return pinballController.GetRemainingBallCount();
  }

  #endregion

  #region player-enemy comminucation

  private int GetTargetIndex(MonsterController attackedMonster) {
    return playerTeamController.Selecter.GetTargetIndex(attackedMonster);
  }

  /// <summary>
  /// Returns the enemy controller the selecter targets for this monster, not a position.
  /// </summary>
  private MonsterController GetTargetEnemyPosition(MonsterController mc) {
    int enemyTeamIndex = playerTeamController.Selecter.GetTargetIndex(mc);
    return enemyTeamController.GetController(enemyTeamIndex);
  }

  private void SetTargetIndex(int enemyTeamIndex) {
    playerTeamController.Selecter.SetTargetIndex(enemyTeamIndex);
  }

  #endregion player-enemy comminucation

  #region GameEvent関連

  /// <summary>
  /// ゲーム開始イベント.
  /// </summary>
  private IEnumerator BeforeGameStartEvent() {
    // The -1 ids stay in the bonus game, so a message is looked up only when a normal wave's enemy
    // has one.
    int gameStartMessageID = -1;
    int messageMasterID = -1;

    if (isBonus == false) {
      int waveIndex = AbstractManager<GameManager>.GetInstance().TemporaryGameData.WaveIndex;

      if (activeDungeon.NormalRound.Waves[waveIndex] != null) {
        // The first enemy in wave order with a positive TurnStart message id provides the intro
        // text.
        for (int j = 0; j < activeDungeon.NormalRound.Waves[waveIndex].Monsters.Count; ++j) {
          if (activeDungeon.NormalRound.Waves[waveIndex].Monsters[j] == null) {
            continue;
          }

          if (0 < activeDungeon.NormalRound.Waves[waveIndex].Monsters[j].MessageIDs[(int)EnemyModel.eMessageType.TurnStart]) {
            gameStartMessageID = activeDungeon.NormalRound.Waves[waveIndex].Monsters[j].MessageIDs[(int)EnemyModel.eMessageType.TurnStart];
            messageMasterID = activeDungeon.NormalRound.Waves[waveIndex].Monsters[j].ID;
            break;
          }
        }
      }
    }
    SequenceMessageModelMaster messageMaster = AbstractManager<MessageManager>.GetInstance().GetEnemyBattleText(gameStartMessageID);
    if (messageMaster != null) {
      string[] sequenceTexts = messageMaster.Texts.ToArray();
      string tag = MetaCommandHelper.GetMetaCommand(ref sequenceTexts[0], "meta", "tag");
      // A hidden tag plays the text before the enemies appear, with no speaking monster id.
      // Otherwise the enemies appear first and the text names the speaking monster.
      bool isHideMonster = tag == "hidden";
      if (isHideMonster) {
        yield return StartCoroutine(gameUIController.GameEventTask(sequenceTexts, enemyTeamController.GetController(0).gameObject, 0, 0));
        yield return StartCoroutine(enemyTeamController.AppearanceEffects());
      } else {
        yield return StartCoroutine(enemyTeamController.AppearanceEffects());
        yield return StartCoroutine(gameUIController.GameEventTask(sequenceTexts, enemyTeamController.GetController(0).gameObject, messageMasterID, 0));
      }
    } else {
      yield return StartCoroutine(enemyTeamController.AppearanceEffects());
    }

    // 最初のWaveのみフィールド属性スキルを発動する.
    if (AbstractManager<GameManager>.GetInstance().TemporaryGameData.WaveIndex == 0) {
      if (isBonus) {
        // ボーナスフィールド開始演出表示
        gameUIController.ShowBonusRound(AbstractManager<GameManager>.GetInstance().TemporaryGameData.RoundIndex + 1);
      } else {
        yield return StartCoroutine(ExecFieldAbilityTask());

        playerTeamController.SetHandleTargetVisible(true);
        playerTeamController.UnLockHandle();

        yield return StartCoroutine(gameUIController.GameStartEffectTask());
      }
    }

    // フィールド属性演出後のチュートリアル.
    if (!AbstractManager<TutorialManager>.GetInstance().IsAchievedGameTutorial(TutorialManager.eGameTutorialStep.Phase5)) {
      AbstractManager<TutorialManager>.GetInstance().AchieveGameTutorial(TutorialManager.eGameTutorialStep.Phase5);
      var message = gameUIController.Tutorial.GetSequenceMessage(TutorialManager.eGameTutorialStep.Phase5);
      yield return StartCoroutine(gameUIController.Tutorial.ShowUpperText(message));
    }

    StartPinball();
    playerTeamController.AllDeFocus();
    playerTeamController.ActiveCard().Focus(true);
    gameMenuController.IsEnableFieldAttributeButton = true;
  }

  /// <summary>
  /// ゲーム終了イベント.
  /// </summary>
  private IEnumerator AfterGameEvent() {
    // Plays the end-of-wave message of the wave just cleared; WaveIndex was already advanced by
    // WaveClear, hence the minus one. Nothing plays in the bonus game.
    int gameStartMessageID = -1;
    int messageMasterIndex = -1;

    if (isBonus == false) {
      int waveIndex = AbstractManager<GameManager>.GetInstance().TemporaryGameData.WaveIndex - 1;

      if (waveIndex < activeDungeon.NormalRound.Waves.Count && activeDungeon.NormalRound.Waves[waveIndex] != null) {
        for (int j = 0; j < activeDungeon.NormalRound.Waves[waveIndex].Monsters.Count; ++j) {
          if (activeDungeon.NormalRound.Waves[waveIndex].Monsters[j] == null) {
            continue;
          }

          if (0 < activeDungeon.NormalRound.Waves[waveIndex].Monsters[j].MessageIDs[(int)EnemyModel.eMessageType.TurnEnd]) {
            gameStartMessageID = activeDungeon.NormalRound.Waves[waveIndex].Monsters[j].MessageIDs[(int)EnemyModel.eMessageType.TurnEnd];
            // Stores the enemy's slot index so its controller can be found for the appearance and
            // exit effects.
            messageMasterIndex = j;
            break;
          }
        }
      }

    }
    SequenceMessageModelMaster messageMaster = AbstractManager<MessageManager>.GetInstance().GetEnemyBattleText(gameStartMessageID);
    if (messageMaster != null) {
      string[] sequenceTexts = messageMaster.Texts.ToArray();
      string tag = MetaCommandHelper.GetMetaCommand(ref sequenceTexts[0], "meta", "tag");
      EnemyController enemy = enemyTeamController.GetController(messageMasterIndex) as EnemyController;
      int monsterID = 0;
      int sheetID = 0;
      if (enemy != null) {
        monsterID = enemy.Status.ID;
        sheetID = enemy.Status.SheetID;
      }
      bool isHideMonster = tag == "hidden";
      // A hidden speaker skips the appearance and exit effects and sends monster id 0, but keeps
      // the sheet id.
      if (isHideMonster == false) {
        yield return StartCoroutine(enemyTeamController.AppearanceEffectSingle(messageMasterIndex));
      } else {
        monsterID = 0;
      }
      yield return StartCoroutine(gameUIController.GameEventTask(sequenceTexts, enemyTeamController.GetController(messageMasterIndex).gameObject, monsterID, sheetID));
      if (isHideMonster == false) {
        yield return StartCoroutine(enemy.ExitEffect());
      }
    }
  }
  #endregion

  private void Update() {
  }

  private void DebugAttack(eAttackRange range) {
    if (AbstractManager<GameManager>.GetInstance().Enabled) {
      DebugFlags debugFlags = AbstractManager<DebugFlags>.GetInstance();
      int attack = 100000000;
      if (debugFlags != null && debugFlags.NoDamageEnemy) {
        attack = 1;
      }
      enemyTeamController.PreDamage(attack, 0, range, false);
      enemyTeamController.Damage(0, range);

      if (pinballController.enabled) {
        CreateDropItem(playerTeamController.GetController(0), enemyTeamController.GetController(0).MonsterBasePosition);
      }

      if (enemyTeamController.IsAnnihilation()) {
        StopPinball();

        playerTeamController.Selecter.UnSelect();
        WaveClear();
      }
    }
  }
}
