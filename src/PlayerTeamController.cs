/*
 * Runs the player's side of a battle. It builds four regular card controllers and an optional
 * helper card from the player's active team and routes every card event to its own handlers. Each
 * frame it turns touch or auto input into OnShootEvent, and it counts the balls left in a turn.
 * ToNextMonster picks the card and sets its ball count, LateUpdate shoots, ShootBall and
 * ConsumeBall count down, and WaitLastBallTask locks input when balls run out. Fire then runs
 * AttackTask and WaitPlayerTurn, which ends the turn. The host must assign the Func/Action fields
 * and call SetEnemyTeam before Initialize, because cards receive whatever enemy team is set at
 * binding time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerTeamController : MonsterTeamController
{
	/// <summary>
	/// Slot anchors: indices 0-3 hold the regular cards and HelperIndex holds the helper. The same
	/// objects give each card its shake player and serve as the trail endpoints in TradeTask.
	/// </summary>
	[SerializeField]
	private GameObject[] cardsObject;

	[SerializeField]
	private TouchPointHandleController handle;

	[SerializeField]
	private GameObject cardPrefab;

	[SerializeField]
	private GameObject helperPrefab;

	/// <summary>
	/// Per-slot target objects, indexed the same way as cardsObject.
	/// </summary>
	[SerializeField]
	private GameObject[] cardTargets;

	/// <summary>
	/// While true, LateUpdate requests a shot every frame without a touch. CheckAutoButton toggles
	/// it.
	/// </summary>
	[SerializeField]
	public bool isAutoShoot;

	[SerializeField]
	private GameObject useSkillEffectPrefab;

	[SerializeField]
	private GameObject showDamage;

	[SerializeField]
	private GameObject showHeal;

	/// <summary>
	/// Shows remainingBallCount. UpdateTurnText rewrites it after every change to the count.
	/// </summary>
	[SerializeField]
	private tk2dTextMesh turnCount;

	/// <summary>
	/// Tap area of the auto button, tested against renderCamera in CheckAutoButton.
	/// </summary>
	[SerializeField]
	private BoxCollider2D boxCollider;

	[SerializeField]
	private tk2dBaseSprite handleSprite;

	/// <summary>
	/// Receives the active member and the power rate that LateUpdate computed.
	/// </summary>
	public Action<MonsterController, float> OnShootEvent;

	public Action<MonsterController, int> OnPressedMonsterCardEvent;

	/// <summary>
	/// GetTargetMonster forwards each card's target request here.
	/// </summary>
	public Func<MonsterController, MonsterController> GetTargetHandler;

	/// <summary>
	/// Supplies a grave stone object. A null result means CreateGraveStone tracks nothing.
	/// </summary>
	public Func<GimmickGraveStoneController> GetGraveStone;

	public Action<GimmickGraveStoneController> OnReleaseGraveStone;

	public Func<bool> IsFeverChanceTime;

	public Func<bool> IsFeverTime;

	public Func<bool> IsBonusTime;

	public Func<float> GetFeverStockRate;

	public Func<int> GetFeverPoint;

	public Action FinishedPlayerTurn;

	public Func<GameObject, DropItemModel.eDropItemType, bool> CreateItemBox;

	public Func<int> DestroyAllDropItem;

	public Action<int> DestroyDropItem;

	public Action<DropItemController, DropItemModel.eDropItemType> OnChangeDropItemType;

	public Func<int> GetRemainingBallCount;

	public Action<int> OnChargeFeverPoint;

	public Action<int> OnAddFeverThreshold;

	public Func<List<DropItemController>> GetEnableDropItemList;

	/// <summary>
	/// Index into cards (0-3). The helper is never the active card.
	/// </summary>
	private int activeIndex;

	private MonsterCardController[] cards;

	private HelperMonsterCardController helperCard;

	private MonsterTeamController enemyTeamController;

	/// <summary>
	/// The four regular cards in slot order, then the helper at HelperIndex if one exists.
	/// GameRecovery reads the saved PlayerMonsters in this same order.
	/// </summary>
	private List<MonsterCardController> allCards = new List<MonsterCardController>();

	private GameObject useSkillEffectInstance;

	private AnimationPlayer showDamagePlayer;

	private AnimationPlayer showHealPlayer;

	private Camera renderCamera;

	/// <summary>
	/// Blocks shooting and card presses. It is set by WaitDestroyBall and WaitLastBallTask and
	/// cleared only by Unlock.
	/// </summary>
	private bool isLock;

	/// <summary>
	/// Set by Fire so the attack runs once per turn. While it is set, TargetCard points at the next
	/// living card.
	/// </summary>
	private bool isFire;

	/// <summary>
	/// True while AttackTask plays hits. WaitPlayerTurn and TradeTask wait for it to clear.
	/// </summary>
	private bool isPlayingAttackAnim;

	private List<GimmickGraveStoneController> graveStoneList;

	private int remainingBallCount;

	/// <summary>
	/// Set when ShootBall brings the count to exactly 0, so IsHelperBall stays false for the rest
	/// of the turn. ToNextMonster resets it.
	/// </summary>
	private bool isShootedHelperBall;

	/// <summary>
	/// Set in Trade before the coroutine starts, so AttackTask sees a pending swap at once.
	/// </summary>
	private bool isTrading;

	/// <summary>
	/// Marks a turn in which the helper went back out, which blocks the helper ball until
	/// ToNextMonster.
	/// </summary>
	private bool isHelperReturnTurn;

	private const int WaitTimeFromSec = 3;

	/// <summary>
	/// Slot of the helper in cardsObject, cardTargets and allCards.
	/// </summary>
	private const int HelperIndex = 4;

	/// <summary>
	/// Raised after the last ball only when no fever chance is running and the turn has not fired.
	/// </summary>
	public event Action OnShootChuckerEffect;

	/// <summary>
	/// Reports the target card's charged energy.
	/// </summary>
	public event Action<int> OnChargedChuckerPoint;

	public int ActiveIndex
	{
		get
		{
			return this.activeIndex;
		}
		set
		{
			this.activeIndex = value;
		}
	}

	public HelperMonsterCardController Helper
	{
		get
		{
			return this.helperCard;
		}
	}

	public List<GimmickGraveStoneController> GraveStoneList
	{
		get
		{
			return this.graveStoneList;
		}
	}

	public TutorialController Tutorial { get; set; }

	public int RemainingBallCount
	{
		get
		{
			return this.remainingBallCount;
		}
	}

	public List<MonsterCardController> AllCards
	{
		get
		{
			return this.allCards;
		}
	}

	public bool IsTrading
	{
		get
		{
			return this.isTrading;
		}
	}

	/// <summary>
	/// The member array holds only the four regular cards. The helper lives in helperCard and is
	/// added to allCards instead.
	/// </summary>
	protected override void Awake()
	{
		this.memberControllers = new MonsterController[4];
		this.graveStoneList = new List<GimmickGraveStoneController>();
		base.Awake();
	}

	/// <summary>
	/// The parent camera is used for every touch test. The handle starts hidden and locked until
	/// UnLockHandle and SetHandleTargetVisible are called.
	/// </summary>
	private void Start()
	{
		this.renderCamera = base.gameObject.GetComponentInParent<Camera>();
		this.handle.SetVisible(false);
		this.handle.Lock();
	}

	/// <summary>
	/// For each slot, a card prefab is placed under its anchor, takes the anchor's AnimationPlayer
	/// for shaking, and is registered in cards, memberControllers and allCards in the same order.
	/// The helper is created only when the player has a HelperMaster. After that the team model is
	/// built and bound, and the overlays are created hidden.
	/// </summary>
	public override void Initialize()
	{
		this.cards = new MonsterCardController[4];
		for (int i = 0; i < this.cards.Length; i++)
		{
			GameObject cardObject = UnityEngine.Object.Instantiate(this.cardPrefab) as GameObject;
			AnimationPlayer component = this.cardsObject[i].GetComponent<AnimationPlayer>();
			cardObject.AdoptedChild(this.cardsObject[i]);
			this.cards[i] = cardObject.GetComponent<MonsterCardController>();
			this.cards[i].ShakeAnimationPlayer = component;
			this.cards[i].SetHelperVisible(false);
			this.memberControllers[i] = this.cards[i];
			this.allCards.Add(this.cards[i]);
		}
		if (AbstractManager<PlayerManager>.GetInstance().PlayerModel.HelperMaster != null)
		{
			GameObject helperObject = UnityEngine.Object.Instantiate(this.helperPrefab) as GameObject;
			helperObject.AdoptedChild(this.cardsObject[HelperIndex]);
			this.helperCard = helperObject.GetComponent<HelperMonsterCardController>();
			this.allCards.Add(this.helperCard);
		}
		this.BuildPlayerTeam();
		this.SetTeamModel(this.team);
		this.useSkillEffectInstance = (UnityEngine.Object.Instantiate(this.useSkillEffectPrefab) as GameObject);
		this.useSkillEffectInstance.AdoptedChild(base.gameObject);
		this.useSkillEffectInstance.SetActive(false);
		this.showDamagePlayer = this.showDamage.GetComponent<AnimationPlayer>();
		this.showHealPlayer = this.showHeal.GetComponent<AnimationPlayer>();
		this.showDamage.SetActive(false);
		this.showHeal.SetActive(false);
		this.graveStoneList.Clear();
		// The first turn's ball count comes from card 0.
		this.remainingBallCount = this.cards[0].TotalBallCount;
		this.UpdateTurnText();
		// Until the AppendHelper tutorial step is achieved, the helper object stays hidden.
		// ShowHelper reveals it.
		if (!AbstractManager<TutorialManager>.GetInstance().IsAchievedGameTutorial(TutorialManager.eGameTutorialStep.AppendHelper))
		{
			this.helperCard.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Creates a monster model for each id in the active team and puts it in the same slot. An id
	/// with no inventory entry leaves its slot empty, and SetCardInfo then skips it. num tracks the
	/// highest rarity, starting at 1: rarities 3, 5 and 4 report MaxRare 5, and an empty team
	/// reports 1. The helper's model is built from HelperMaster.Leader and bound directly to the
	/// helper card at HelperIndex; it is not placed in the team model.
	/// </summary>
	public MonsterTeamModel BuildPlayerTeam()
	{
		int num = 1;
		PlayerModelMaster playerModel = AbstractManager<PlayerManager>.GetInstance().PlayerModel;
		TeamInventoryModel activeTeam = AbstractManager<PlayerManager>.GetInstance().ActiveTeam;
		this.team = new MonsterTeamModel();
		for (int i = 0; i < activeTeam.PrimaryIds.Length; i++)
		{
			InventoryModel inventoryModel = AbstractManager<PlayerManager>.GetInstance().GetInventoryMonster(activeTeam.PrimaryIds[i]).CastClone();
			if (inventoryModel != null)
			{
				inventoryModel.Rebuild();
				MonsterModelMaster monsterMaster = PlayerManager.GetMonsterMaster(inventoryModel.MonsterID);
				MonsterModel monsterModel = MonsterModel.Factory(monsterMaster, inventoryModel.Exp, inventoryModel.Plus, inventoryModel.BP, inventoryModel.SkillRank, inventoryModel.AttributeLevel);
				monsterModel.CopyAndAppendPlusStatus(inventoryModel.Instance);
				this.team.SetStatus(i, monsterModel);
				num = Math.Max(num, monsterMaster.Rare);
			}
		}
		if (playerModel.HelperMaster != null)
		{
			playerModel.HelperMaster.Leader.Rebuild();
			MonsterModelMaster monsterMaster2 = PlayerManager.GetMonsterMaster(playerModel.HelperMaster.MonsterID);
			MonsterModel model = MonsterModel.Factory(monsterMaster2, playerModel.HelperMaster.Leader.Exp, playerModel.HelperMaster.Leader.Plus, playerModel.HelperMaster.Leader.BP, playerModel.HelperMaster.Leader.SkillRank, playerModel.HelperMaster.Leader.AttributeLevel);
			model.CopyAndAppendPlusStatus(playerModel.HelperMaster.Leader.Instance);
			this.helperCard.Focus(false);
			this.helperCard.OnDamagedEvent = new Action<DamageEffectController.eDamageEffectType, int>(this.OnDamaged);
			// Delegate.Combine adds this handler to any already attached, unlike the plain
			// assignments around it.
			this.helperCard.OnAttackCardEvent = (Action<MonsterController, int>)Delegate.Combine(this.helperCard.OnAttackCardEvent, new Action<MonsterController, int>(this.OnAttackPlayerMonster));
			this.helperCard.GetTargetMonster = new Func<MonsterController, MonsterController>(this.GetTargetMonster);
			this.helperCard.OnDeadEvent = new Action<MonsterCardController>(this.OnDeadMonster);
			this.helperCard.OnChangeBallCountHandler = new Action<int, IMonsterStatus, bool>(this.OnChangeBallCountEvent);
			this.helperCard.OnPressedCardEvent = new Action<int>(this.OnPressedCard);
			this.helperCard.SetCardTarget(this.cardTargets[HelperIndex]);
			this.helperCard.Initialize(model, null, HelperIndex, MonsterController.eSide.Player);
			this.helperCard.SetPlayerAndEnemyTeam(this, this.enemyTeamController);
			this.helperCard.SetHelperVisible(true);
		}
		AbstractManager<GameManager>.GetInstance().KPI.MaxRare = num;
		return this.team;
	}

	/// <summary>
	/// Only a change on the active card, while balls remain, alters the ball count.
	/// </summary>
	private void OnChangeBallCountEvent(int cardIndex, IMonsterStatus status, bool isAppend)
	{
		if (this.activeIndex == cardIndex && this.IsRemainningBall())
		{
			this.AppendSkillBallCount(status, isAppend);
		}
	}

	/// <summary>
	/// Restores play from saved data. If the helper was supporting, the swap into the saved slot is
	/// redone and the helper markers are moved before each card restores its own data. Saved
	/// entries are read by allCards position, so the saved list must follow the same order.
	/// </summary>
	public override void GameRecovery(GameTemporaryMaster temporary)
	{
		GameTemporaryMaster.PlayerData player = temporary.Player;
		this.activeIndex = player.ActiveIndex;
		if (this.helperCard != null)
		{
			if (player.HelperIsSupport)
			{
				this.helperCard.Trade(this.allCards[player.HelperTradeIndex]);
				this.helperCard.RefleshIcon();
				this.allCards[player.HelperTradeIndex].RefleshIcon();
				this.helperCard.SetHelperVisible(false);
				this.allCards[player.HelperTradeIndex].SetHelperVisible(true);
				this.allCards[player.HelperTradeIndex].PreCheckAbility();
			}
			else if (AbstractManager<GameManager>.GetInstance().KPI.SupportCount > 0)
			{
				this.helperCard.PreCheckAbility();
			}
		}
		// All cards must be restored before the next loop checks IsDead.
		for (int i = 0; i < this.allCards.Count; i++)
		{
			GameTemporaryMaster.PlayerMonsterData playerMonsterData = player.PlayerMonsters[i];
			this.allCards[i].GameRecovery(playerMonsterData);
		}
		// Rebuilds grave stones for dead cards. Life is set to the saved grave life only for the
		// CreateGraveStone call and then put back, so the stone gets its endurance while the card
		// keeps its restored life.
		for (int j = 0; j < this.allCards.Count; j++)
		{
			GameTemporaryMaster.PlayerMonsterData playerMonsterData2 = player.PlayerMonsters[j];
			if (this.allCards[j].IsDead())
			{
				if (player.HelperIsSupport)
				{
					// A dead helper in support means the supported slot's card owns the stone. Its
					// UniqueIndex is also set to the slot index during the call and then restored.
					if (this.allCards[j] is HelperMonsterCardController)
					{
						int tradeCardIndex = player.HelperTradeIndex;
						int life = this.allCards[tradeCardIndex].Life;
						int uniqueIndex = this.allCards[tradeCardIndex].UniqueIndex;
						this.allCards[tradeCardIndex].UniqueIndex = player.HelperTradeIndex;
						this.allCards[tradeCardIndex].Life = playerMonsterData2.GraveStoneLife;
						this.CreateGraveStone(this.allCards[tradeCardIndex], this.allCards[tradeCardIndex].Life);
						this.allCards[tradeCardIndex].Life = life;
						this.allCards[tradeCardIndex].UniqueIndex = uniqueIndex;
					}
					else
					{
						int life2 = this.allCards[j].Life;
						this.allCards[j].Life = playerMonsterData2.GraveStoneLife;
						this.CreateGraveStone(this.allCards[j], this.allCards[j].Life);
						this.allCards[j].Life = life2;
					}
				}
				else if (this.helperCard == null || this.allCards[j].UniqueIndex != this.helperCard.UniqueIndex)
				{
					int life3 = this.allCards[j].Life;
					this.allCards[j].Life = playerMonsterData2.GraveStoneLife;
					this.CreateGraveStone(this.allCards[j], this.allCards[j].Life);
					this.allCards[j].Life = life3;
				}
			}
		}
		if (this.helperCard != null)
		{
			this.helperCard.GameRecovery(temporary);
		}
		this.UpdateTurnText();
	}

	/// <summary>
	/// Touches only the four regular cards; the helper's focus is left alone.
	/// </summary>
	public void AllDeFocus()
	{
		foreach (MonsterCardController monsterCardController in this.cards)
		{
			monsterCardController.Focus(false);
		}
	}

	/// <summary>
	/// Binds all four slots. Slots whose model is null stay unbound.
	/// </summary>
	public override void SetTeamModel(MonsterTeamModel teamModel)
	{
		base.SetTeamModel(teamModel);
		for (int i = 0; i < 4; i++)
		{
			this.SetCardInfo(this.cards[i], teamModel.Monsters[i], i);
		}
	}

	public void ExecPreCheckAbility()
	{
		foreach (MonsterCardController monsterCardController in this.cards)
		{
			monsterCardController.PreCheckAbility();
		}
	}

	/// <summary>
	/// Every card's JoinTeam ability runs before any status recovery, so each recovery already sees
	/// the whole team's join effects.
	/// </summary>
	public void ExecBattleStartAbility()
	{
		foreach (MonsterCardController monsterCardController in this.cards)
		{
			monsterCardController.ExecAbility(Ability.eExecTiming.JoinTeam, this, this.enemyTeamController);
		}
		foreach (MonsterCardController monsterCardController2 in this.cards)
		{
			monsterCardController2.Status.Recovery();
		}
	}

	/// <summary>
	/// Returns false as soon as a member is alive or holds a revive-all count. Otherwise the helper
	/// still counts as standing only when it is enabled, not in support and active.
	/// </summary>
	public override bool IsAnnihilation()
	{
		foreach (MonsterController monsterController in this.memberControllers)
		{
			if (monsterController != null && monsterController.IsAlive())
			{
				return false;
			}
			if (0 < monsterController.StatusFactor.ReviveAllCount)
			{
				return false;
			}
		}
		return (!this.HelperEnabled() || this.helperCard.IsSupport || !this.helperCard.IsActive) && true;
	}

	/// <summary>
	/// Like IsAnnihilation, but a living member that is already marked to die counts as fallen.
	/// </summary>
	public override bool IsWillAnnihilation()
	{
		foreach (MonsterController monsterController in this.memberControllers)
		{
			if (monsterController != null && monsterController.IsAlive() && !monsterController.IsWillDeterminateDead())
			{
				return false;
			}
			if (0 < monsterController.StatusFactor.ReviveAllCount)
			{
				return false;
			}
		}
		return (!this.HelperEnabled() || this.helperCard.IsSupport || !this.helperCard.IsActive) && true;
	}

	public void SetEnemyTeam(EnemyTeamController team)
	{
		this.enemyTeamController = team;
	}

	/// <summary>
	/// Binds one card to this controller's handlers, its slot target and its model.
	/// </summary>
	private void SetCardInfo(MonsterCardController card, MonsterModel monster, int index)
	{
		if (monster == null)
		{
			return;
		}
		card.Focus(false);
		card.OnDamagedEvent = new Action<DamageEffectController.eDamageEffectType, int>(this.OnDamaged);
		card.OnAttackCardEvent = (Action<MonsterController, int>)Delegate.Combine(card.OnAttackCardEvent, new Action<MonsterController, int>(this.OnAttackPlayerMonster));
		card.GetTargetMonster = new Func<MonsterController, MonsterController>(this.GetTargetMonster);
		card.OnDeadEvent = new Action<MonsterCardController>(this.OnDeadMonster);
		card.OnChangeBallCountHandler = new Action<int, IMonsterStatus, bool>(this.OnChangeBallCountEvent);
		card.OnPressedCardEvent = new Action<int>(this.OnPressedCard);
		card.SetCardTarget(this.cardTargets[index]);
		card.Initialize(monster, null, index, MonsterController.eSide.Player);
		card.SetPlayerAndEnemyTeam(this, this.enemyTeamController);
	}

	public MonsterCardController ActiveCard()
	{
		return this.cards[this.activeIndex];
	}

	/// <summary>
	/// After Fire, charges go to the next living card after the active one, wrapping around. For
	/// example, with active 3, card 0 dead and card 1 alive, the result is 1. If no other card
	/// lives, the active card is returned.
	/// </summary>
	public MonsterCardController TargetCard()
	{
		if (this.isFire)
		{
			int num = (this.activeIndex + 1) % this.cards.Length;
			while (num != this.activeIndex && !this.cards[num].IsAlive())
			{
				num = (num = (num + 1) % this.cards.Length);
			}
			return this.cards[num];
		}
		return this.cards[this.activeIndex];
	}

	/// <summary>
	/// During the game tutorial, a tap forces auto off and shows the explanation dialog once.
	/// </summary>
	private void CheckAutoButton()
	{
		if (Physics2DHelper.IsContainsJustTouch(this.boxCollider, this.renderCamera, true))
		{
			if (AbstractManager<TutorialManager>.GetInstance().IsGameTutorial())
			{
				this.isAutoShoot = false;
				this.handleSprite.SetSprite(this.handleSprite.GetSpriteIdByName("dui_handle_off"));
				if (!AbstractManager<TutorialManager>.GetInstance().IsAchievedGameTutorial(TutorialManager.eGameTutorialStep.AutoButton))
				{
					AbstractManager<TutorialManager>.GetInstance().AchieveGameTutorial(TutorialManager.eGameTutorialStep.AutoButton);
					DialogBuilder dialogBuilder = new DialogBuilder();
					dialogBuilder.SetMessage(LocalizedTextManager.GetLocalizedText("TUTO_AUTOBUTTON"));
					dialogBuilder.SetPositiveButton("OK", null);
					AbstractManager<DialogManager>.GetInstance().ShowDialog(dialogBuilder, false);
				}
			}
			else
			{
				this.isAutoShoot = !this.isAutoShoot;
				if (this.isAutoShoot)
				{
					this.handleSprite.SetSprite(this.handleSprite.GetSpriteIdByName("dui_handle_auto"));
				}
				else
				{
					this.handleSprite.SetSprite(this.handleSprite.GetSpriteIdByName("dui_handle_off"));
				}
			}
		}
	}

	public void OffAutoButton()
	{
		this.isAutoShoot = false;
		this.handleSprite.SetSprite(this.handleSprite.GetSpriteIdByName("dui_handle_off"));
	}

	/// <summary>
	/// The auto button is checked first, so it still toggles while shooting is blocked. The guards
	/// then stop a shot when locked, out of balls, the active card is dead or stunned, or time is
	/// paused.
	/// </summary>
	private void LateUpdate()
	{
		bool wantsShot = false;
		this.CheckAutoButton();
		if (this.isLock)
		{
			return;
		}
		if (this.cards != null && !this.IsRemainningBall())
		{
			return;
		}
		if (this.ActiveCard().IsDead())
		{
			return;
		}
		if (this.ActiveCard().IsStun)
		{
			return;
		}
		if (Utility.FloatEqual(Time.timeScale, 0f))
		{
			return;
		}
		float num = this.handle.HandlePowerRate;
		if (this.Tutorial != null)
		{
			if (this.Tutorial.IsShow)
			{
				return;
			}
			// The tutorial replaces the handle's power with fixed rates. With HandlePowerRateMax
			// 10, left gives 2 and right gives 11.
			if (this.Tutorial.LeftEnabled())
			{
				num = 0.1f * this.handle.HandlePowerRateMax + 1f;
			}
			if (this.Tutorial.RightEnabled())
			{
				num = 1f * this.handle.HandlePowerRateMax + 1f;
			}
		}
		if (this.isAutoShoot)
		{
			wantsShot = true;
		}
		if (Physics2DHelper.IsContainsTouch(this.handle.collider2D, this.renderCamera, true))
		{
			wantsShot = true;
		}
		// A shot needs positive handle power and either auto mode or a touch on the handle.
		if (0f < this.handle.HandlePower && wantsShot && this.OnShootEvent != null)
		{
			this.OnShootEvent(this.memberControllers[this.activeIndex], num);
		}
	}

	/// <summary>
	/// Ignored while locked.
	/// </summary>
	private void OnPressedCard(int tagID)
	{
		if (this.isLock)
		{
			return;
		}
		// A live card in the helper's slot has no place among the four whose skills a press calls;
		// a fallen one there shows its grave's help.
		if (tagID == HelperIndex && !this.allCards[tagID].IsDead())
		{
			return;
		}
		this.OnPressedMonsterCardEvent(this.allCards[tagID], tagID);
	}

	/// <summary>
	/// The flag is raised before the coroutine yields, so a waiting AttackTask cannot slip in
	/// first.
	/// </summary>
	private void Trade(MonsterCardController inCard, MonsterCardController outCard, bool isJoinHelper)
	{
		this.isTrading = true;
		base.StartCoroutine(this.TradeTask(inCard, outCard, isJoinHelper));
	}

	/// <summary>
	/// Swaps inCard into outCard's slot. It waits until no attack is playing and outCard's attack
	/// effect is done. Then both cards trail between the helper anchor and outCard's anchor, which
	/// takes 0.733 s.
	/// </summary>
	private IEnumerator TradeTask(MonsterCardController inCard, MonsterCardController outCard, bool isJoinHelper)
	{
		bool playingAttack = outCard.IsPlayingAttack || inCard.IsPlayingAttack || this.isPlayingAttackAnim;
		while (playingAttack || !outCard.AttackEffect.IsFinish)
		{
			yield return 0;
			playingAttack = (outCard.IsPlayingAttack || inCard.IsPlayingAttack || this.isPlayingAttackAnim);
		}
		if (!AbstractManager<TutorialManager>.GetInstance().IsAchievedGameTutorial(TutorialManager.eGameTutorialStep.Trade))
		{
			AbstractManager<TutorialManager>.GetInstance().AchieveGameTutorial(TutorialManager.eGameTutorialStep.Trade);
			SequenceMessageModelExMaster tutorialMessage = this.Tutorial.GetSequenceMessage(TutorialManager.eGameTutorialStep.Trade);
			yield return base.StartCoroutine(this.Tutorial.ShowUpperText(tutorialMessage));
		}
		GameObject inSource = this.cardsObject[HelperIndex];
		GameObject outSource = this.cardsObject[outCard.GetTeamIndex()];
		if (inCard.IsDead())
		{
			inCard.Trail(inSource, outSource, AttackEffectController.eEffectType.Dead);
		}
		else
		{
			inCard.Trail(inSource, outSource, AttackEffectController.eEffectType.Alived);
		}
		if (outCard.IsDead())
		{
			outCard.Trail(outSource, inSource, AttackEffectController.eEffectType.Dead);
		}
		else
		{
			outCard.Trail(outSource, inSource, AttackEffectController.eEffectType.Alived);
		}
		yield return new WaitForSeconds(0.733f);
		// Undoes the conditions outCard applied and every member's join-team effects before the
		// swap, so they can be reapplied for the new line-up.
		foreach (MonsterController monster2 in this.memberControllers)
		{
			monster2.RevertCondition(outCard.Side, outCard.UniqueIndex);
		}
		outCard.RevertConditionFlat();
		foreach (MonsterController actor in this.memberControllers)
		{
			foreach (MonsterController monster in this.memberControllers)
			{
				monster.RevertJoinTeamAbility(actor.Side, actor.UniqueIndex);
			}
		}
		inCard.Trade(outCard);
		// isJoinHelper true means the helper enters the slot. False means it leaves: the helper
		// returns, and that turn loses its helper ball.
		if (isJoinHelper)
		{
			outCard.SetHelperVisible(true);
			inCard.SetHelperVisible(false);
		}
		else
		{
			outCard.SetHelperVisible(false);
			inCard.SetHelperVisible(true);
			this.isHelperReturnTurn = true;
			this.helperCard.Return();
		}
		inCard.RefleshIcon();
		outCard.RefleshIcon();
		inCard.AttackEffect.ResetTrailPosition();
		outCard.AttackEffect.ResetTrailPosition();
		inCard.PlayAttackEffectAnimation(AttackEffectController.eEffectType.LandingIn);
		outCard.PlayAttackEffectAnimation(AttackEffectController.eEffectType.LandingIn);
		yield return new WaitForSeconds(0.1f);
		// The first support in a game, when SupportCount is 1, runs the pre-check for the card now
		// in the slot.
		if (isJoinHelper && AbstractManager<GameManager>.GetInstance().KPI.SupportCount == 1)
		{
			outCard.PreCheckAbility();
		}
		// Join-team abilities are reapplied only for living cards, and the condition effects are
		// then refreshed.
		foreach (MonsterController monster3 in this.memberControllers)
		{
			MonsterCardController mcc = monster3 as MonsterCardController;
			if (mcc != null && mcc.IsAlive())
			{
				mcc.ExecAbility(Ability.eExecTiming.JoinTeam, this, this.enemyTeamController);
			}
		}
		foreach (MonsterController monster4 in this.memberControllers)
		{
			monster4.UpdateConditionEffects();
		}
		inCard.UpdateConditionEffects();
		if (!AbstractManager<TutorialManager>.GetInstance().IsAchievedGameTutorial(TutorialManager.eGameTutorialStep.TradeAfter))
		{
			AbstractManager<TutorialManager>.GetInstance().AchieveGameTutorial(TutorialManager.eGameTutorialStep.TradeAfter);
			SequenceMessageModelExMaster tutorialMessage2 = this.Tutorial.GetSequenceMessage(TutorialManager.eGameTutorialStep.TradeAfter);
			yield return base.StartCoroutine(this.Tutorial.ShowUpperText(tutorialMessage2));
		}
		this.isTrading = false;
		yield break;
	}

	/// <summary>
	/// A grave stone is made unless the fallen card is the slot the helper is supporting. Its
	/// endurance is Life plus AppendGraveStoneEndurance, clamped to 1..99: 3 + 2 gives 5, and 0 + 0
	/// gives 1.
	/// </summary>
	private void OnDeadMonster(MonsterCardController card)
	{
		if (!(this.HelperEnabled() && this.helperCard.IsSupport && card.GetTeamIndex() == this.helperCard.TradeCardIndex))
		{
			int endurance = Mathf.Clamp(card.Life + card.StatusFactor.AppendGraveStoneEndurance, 1, 99);
			this.CreateGraveStone(card, endurance);
		}
		foreach (MonsterController monster in this.memberControllers)
		{
			monster.RevertCondition(card.Side, card.UniqueIndex);
		}
		if (this.HelperEnabled())
		{
			this.helperCard.RevertCondition(card.Side, card.UniqueIndex);
		}
		card.ExecAbility(Ability.eExecTiming.Dead, this, this.enemyTeamController);
		// If the supported slot fell, the helper goes back out. Otherwise a helper ready to help
		// fills the fallen slot.
		if (this.HelperEnabled())
		{
			if (this.helperCard.IsSupport && card.GetTeamIndex() == this.helperCard.TradeCardIndex)
			{
				this.Trade(this.helperCard, card, false);
			}
			else if (this.helperCard.IsHelp)
			{
				this.helperCard.TryHelp();
				this.Trade(this.helperCard, card, true);
			}
		}
		if (!AbstractManager<TutorialManager>.GetInstance().IsAchievedGameTutorial(TutorialManager.eGameTutorialStep.GraveStone))
		{
			AbstractManager<TutorialManager>.GetInstance().AchieveGameTutorial(TutorialManager.eGameTutorialStep.GraveStone);
			SequenceMessageModelExMaster tutorialMessage = this.Tutorial.GetSequenceMessage(TutorialManager.eGameTutorialStep.GraveStone);
			base.StartCoroutine(this.Tutorial.ShowUpperText(tutorialMessage));
		}
	}

	/// <summary>
	/// The stone is wired back to ReleaseGraveStone and tracked in graveStoneList.
	/// </summary>
	private void CreateGraveStone(MonsterCardController card, int endurance)
	{
		GimmickGraveStoneController gimmickGraveStoneController = this.GetGraveStone();
		if (gimmickGraveStoneController != null)
		{
			gimmickGraveStoneController.gameObject.SetActive(true);
			gimmickGraveStoneController.SetTargetCard(card, endurance);
			gimmickGraveStoneController.OnReleaseEvent = new Action<GimmickGraveStoneController>(this.ReleaseGraveStone);
			this.graveStoneList.Add(gimmickGraveStoneController);
		}
	}

	/// <summary>
	/// If the stone was on the helper's supported slot, the helper returns and swaps back out.
	/// Otherwise every join-team effect is reverted and then re-executed for living cards.
	/// </summary>
	private void ReleaseGraveStone(GimmickGraveStoneController g)
	{
		this.graveStoneList.Remove(g);
		this.OnReleaseGraveStone(g);
		if (this.HelperEnabled() && this.helperCard.IsSupport && this.helperCard.TradeCardIndex == g.TargetCard.GetTeamIndex())
		{
			this.helperCard.Return();
			this.isHelperReturnTurn = true;
			this.Trade(this.helperCard, g.TargetCard, false);
		}
		else
		{
			foreach (MonsterController monster in this.memberControllers)
			{
				foreach (MonsterController monster2 in this.memberControllers)
				{
					monster2.RevertJoinTeamAbility(monster.Side, monster.UniqueIndex);
				}
			}
			foreach (MonsterController monster3 in this.memberControllers)
			{
				MonsterCardController mcc = monster3 as MonsterCardController;
				if (mcc != null && mcc.IsAlive())
				{
					mcc.ExecAbility(Ability.eExecTiming.JoinTeam, this, this.enemyTeamController);
				}
			}
		}
	}

	public int GetGraveStoneCount()
	{
		return this.graveStoneList.Count;
	}

	/// <summary>
	/// Every stone whose target has this unique index loses endurance.
	/// </summary>
	public void DestroyGraveStone(int uniqueIndex)
	{
		foreach (GimmickGraveStoneController gimmickGraveStoneController in this.graveStoneList)
		{
			if (gimmickGraveStoneController.TargetUniqueIndex == uniqueIndex)
			{
				gimmickGraveStoneController.LostEndurance();
			}
		}
	}

	/// <summary>
	/// Looks each living member up by team index.
	/// </summary>
	public void ConsumeSkillPointAll(int consumePoint)
	{
		foreach (MonsterController monsterController in this.memberControllers)
		{
			if (monsterController != null && monsterController.IsAlive())
			{
				this.ConsumeSkillPoint(monsterController.GetTeamIndex(), consumePoint, true);
			}
		}
	}

	public void ConsumeSkillPoint(int actorIndex, int consumePoint, bool isShow = true)
	{
		MonsterCardController monsterCardController = this.GetController(actorIndex) as MonsterCardController;
		if (monsterCardController != null && monsterCardController.IsAlive())
		{
			monsterCardController.ConsumeSkillPoint(consumePoint, isShow);
		}
	}

	/// <summary>
	/// Searches allCards, so the helper can be matched too.
	/// </summary>
	public void ConsumeSkillPointUniqueIndex(int uniqueIndex, int consumePoint, bool isShow = true)
	{
		foreach (MonsterCardController monsterCardController in this.allCards)
		{
			if (monsterCardController.UniqueIndex == uniqueIndex && monsterCardController != null && monsterCardController.IsAlive())
			{
				monsterCardController.ConsumeSkillPoint(consumePoint, isShow);
			}
		}
	}

	/// <summary>
	/// Indexes the regular cards only (0-3).
	/// </summary>
	public bool HasSkill(int actorIndex)
	{
		return this.cards[actorIndex].HasSkill();
	}

	public bool IsSkillPointEnough(int actorIndex)
	{
		return this.cards[actorIndex].IsExecSkill();
	}

	public void HealSkillPoint(int actorIndex, int healPoint)
	{
		this.cards[actorIndex].HealSkillPoint(healPoint, true);
	}

	/// <summary>
	/// Also reaches the helper through allCards.
	/// </summary>
	public void HealSkillPointUniqueIndex(int uniqueIndex, int healPoint)
	{
		foreach (MonsterCardController monsterCardController in this.allCards)
		{
			if (monsterCardController.UniqueIndex == uniqueIndex)
			{
				monsterCardController.HealSkillPoint(healPoint, true);
			}
		}
	}

	/// <summary>
	/// Heals the four regular cards, dead or alive.
	/// </summary>
	public void HealSkillPointAll(int healPoint)
	{
		foreach (MonsterCardController monsterCardController in this.cards)
		{
			if (!(monsterCardController == null))
			{
				monsterCardController.HealSkillPoint(healPoint, true);
			}
		}
	}

	/// <summary>
	/// After forwarding, a regular card that attacked while not active loses focus. The helper's
	/// index 4 fails the range check, so its focus is kept.
	/// </summary>
	private void OnAttackPlayerMonster(MonsterController monster, int targetIndex)
	{
		this.OnAttackEvent(monster, targetIndex);
		int teamIndex = monster.GetTeamIndex();
		if (this.activeIndex != teamIndex && 0 <= teamIndex && teamIndex < this.cards.Length)
		{
			this.cards[teamIndex].Focus(false);
		}
	}

	/// <summary>
	/// Reaching exactly 0 spends the helper ball for the turn. With no balls left and no fever
	/// chance, the end-of-balls wait starts.
	/// </summary>
	public void ShootBall()
	{
		this.remainingBallCount--;
		if (this.remainingBallCount == 0)
		{
			this.isShootedHelperBall = true;
		}
		this.UpdateTurnText();
		if (!this.IsRemainningBall() && !this.IsFeverChanceTime())
		{
			base.StartCoroutine(this.WaitLastBallTask());
		}
		this.OnTutorialShootBall();
	}

	/// <summary>
	/// True only when exactly one ball is left and the helper is enabled, not in support, alive and
	/// not returned this turn. With 3 balls, the shot taken at count 1 is the helper ball.
	/// </summary>
	public bool IsHelperBall()
	{
		if (this.helperCard == null)
		{
			return false;
		}
		if (!this.HelperEnabled())
		{
			return false;
		}
		if (this.helperCard.IsSupport)
		{
			return false;
		}
		if (this.isShootedHelperBall)
		{
			return false;
		}
		if (this.helperCard.IsDead())
		{
			return false;
		}
		if (this.isHelperReturnTurn)
		{
			return false;
		}
		if (this.remainingBallCount == 1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Each shot achieves the next of the three steps. The first two also lock input until the
	/// balls in play are gone.
	/// </summary>
	private void OnTutorialShootBall()
	{
		if (!AbstractManager<TutorialManager>.GetInstance().IsAchievedGameTutorial(TutorialManager.eGameTutorialStep.LeftMask))
		{
			AbstractManager<TutorialManager>.GetInstance().AchieveGameTutorial(TutorialManager.eGameTutorialStep.LeftMask);
			base.StartCoroutine(this.WaitDestroyBall(TutorialManager.eGameTutorialStep.RightMask));
		}
		else if (!AbstractManager<TutorialManager>.GetInstance().IsAchievedGameTutorial(TutorialManager.eGameTutorialStep.RightMask))
		{
			AbstractManager<TutorialManager>.GetInstance().AchieveGameTutorial(TutorialManager.eGameTutorialStep.RightMask);
			base.StartCoroutine(this.WaitDestroyBall(TutorialManager.eGameTutorialStep.BetweenTree));
		}
		else if (!AbstractManager<TutorialManager>.GetInstance().IsAchievedGameTutorial(TutorialManager.eGameTutorialStep.BetweenTree))
		{
			AbstractManager<TutorialManager>.GetInstance().AchieveGameTutorial(TutorialManager.eGameTutorialStep.BetweenTree);
		}
	}

	/// <summary>
	/// Stays locked until the host reports no balls left, shows the next step's text unless the
	/// step is None, then unlocks.
	/// </summary>
	private IEnumerator WaitDestroyBall(TutorialManager.eGameTutorialStep nextPhase)
	{
		this.isLock = true;
		while (0 < this.GetRemainingBallCount())
		{
			yield return 0;
		}
		if (nextPhase != TutorialManager.eGameTutorialStep.None)
		{
			SequenceMessageModelExMaster tutorialMessage = this.Tutorial.GetSequenceMessage(nextPhase);
			yield return base.StartCoroutine(this.Tutorial.ShowUpperText(tutorialMessage));
		}
		this.Unlock();
		yield break;
	}

	/// <summary>
	/// The count can go below zero, for example 2 minus 3 gives -1. WaitLastBallTask then sets it
	/// back to 0.
	/// </summary>
	public void ConsumeBall(int consume)
	{
		this.remainingBallCount -= consume;
		this.UpdateTurnText();
		if (!this.IsRemainningBall() && !this.IsFeverChanceTime())
		{
			base.StartCoroutine(this.WaitLastBallTask());
		}
	}

	public bool IsRemainningBall()
	{
		return 0 < this.remainingBallCount;
	}

	/// <summary>
	/// Outside fever time, it waits up to 3 s of game time. If a ball is regained during the wait,
	/// the loop ends and nothing else happens. Fever time skips the wait.
	/// </summary>
	private IEnumerator WaitLastBallTask()
	{
		if (!this.IsFeverTime())
		{
			float remainingTime = 3f;
			while (0f < remainingTime)
			{
				yield return 0;
				if (this.IsRemainningBall())
				{
					remainingTime = 0f;
				}
				remainingTime -= Time.deltaTime;
			}
		}
		// Input is locked here, and only Unlock clears it.
		if (!this.IsRemainningBall())
		{
			this.isLock = true;
			this.remainingBallCount = 0;
			this.UpdateTurnText();
			if (AbstractManager<TutorialManager>.GetInstance().IsAchievedGameTutorial(TutorialManager.eGameTutorialStep.AppendHelperAfter) && !AbstractManager<TutorialManager>.GetInstance().IsAchievedGameTutorial(TutorialManager.eGameTutorialStep.HelperBall))
			{
				SequenceMessageModelExMaster tutorialMessage = this.Tutorial.GetSequenceMessage(TutorialManager.eGameTutorialStep.HelperBall);
				yield return base.StartCoroutine(this.Tutorial.ShowUpperText(tutorialMessage));
				AbstractManager<TutorialManager>.GetInstance().AchieveGameTutorial(TutorialManager.eGameTutorialStep.HelperBall);
			}
			if (!this.IsFeverChanceTime() && !this.isFire)
			{
				this.OnShootChuckerEffect();
			}
		}
		yield break;
	}

	/// <summary>
	/// Runs only once per turn, and not when the enemy team is already wiped out.
	/// </summary>
	public void Fire()
	{
		if (!this.isFire && !this.enemyTeamController.IsAnnihilation())
		{
			this.AttackCard();
			this.isFire = true;
		}
	}

	/// <summary>
	/// The charge goes to TargetCard, which after Fire is the next living card, and then runs its
	/// BallInChucker abilities. A helper ball also charges the helper by its cost power.
	/// </summary>
	public void OnChargeEnergy(BallController ball)
	{
		MonsterCardController monsterCardController = this.TargetCard();
		monsterCardController.ChargeEnergy();
		monsterCardController.ExecAbility(Ability.eExecTiming.BallInChucker, this, this.enemyTeamController);
		this.ResetChuckerPoint();
		if (ball.BallType == BallFactory.eBallTag.HelperBall && this.HelperEnabled())
		{
			HelperBallController helperBallController = ball as HelperBallController;
			this.helperCard.Charge(helperBallController.CostPower);
		}
	}

	public void ResetChuckerPoint()
	{
		MonsterCardController monsterCardController = this.TargetCard();
		if (this.OnChargedChuckerPoint != null)
		{
			this.OnChargedChuckerPoint(monsterCardController.ChargedEnergy);
		}
	}

	/// <summary>
	/// WaitPlayerTurn always starts, so the turn ends even when the active card is dead.
	/// </summary>
	private void AttackCard()
	{
		if (this.cards[this.activeIndex].IsAlive())
		{
			base.StartCoroutine(this.AttackTask());
		}
		base.StartCoroutine(this.WaitPlayerTurn());
	}

	/// <summary>
	/// The target is picked before waiting out a trade. Attack is 0 below AttackQuota; otherwise it
	/// is Attack times (1 + 0.5 × (energy - 1)), rounded up. For example, Attack 100 with 3 energy
	/// gives 200, and with 1 energy gives 100.
	/// </summary>
	private IEnumerator AttackTask()
	{
		int attackTarget = this.targetSelecter.GetTargetIndex(this.cards[this.activeIndex]);
		MonsterController target = this.enemyTeamController.GetController(attackTarget);
		while (this.isTrading)
		{
			yield return 0;
		}
		MonsterCardController activeCard = this.ActiveCard();
		activeCard.UpdateConditions(RequireEndSkillComponent.eEndTiming.JustBeforeAttack);
		activeCard.ExecAbility(Ability.eExecTiming.Attack, this, this.enemyTeamController);
		AbstractManager<GameManager>.GetInstance().KPI.InChuckerHistories.Add(activeCard.ChargedEnergy);
		AbstractManager<GameManager>.GetInstance().KPI.MaxTotalInChuckerCountInTurn = Mathf.Max(activeCard.ChargedEnergy, AbstractManager<GameManager>.GetInstance().KPI.MaxTotalInChuckerCountInTurn);
		AbstractManager<GameManager>.GetInstance().KPI.TotalInChuckerCountInTurn = 0u;
		MonsterStatusAttackValue msp = new MonsterStatusAttackValue();
		if (activeCard.ChargedEnergy < activeCard.StatusFactor.AttackQuota)
		{
			msp.AttackValue = 0;
		}
		else
		{
			int factor = (int)Utility.RoundUp((float)activeCard.Status.RuntimeStatus.Attack + (float)activeCard.Status.RuntimeStatus.Attack * 0.5f * (float)(activeCard.ChargedEnergy - 1), 3);
			msp.AttackValue = factor;
		}
		this.cards[this.activeIndex].ApplyCondition(this.cards[this.activeIndex], msp, false);
		this.isPlayingAttackAnim = true;
		// Plays AttackCount hits. Each hit waits for the previous animation, stops if the enemies
		// are gone, and retargets a living enemy when the target is dead or marked to die.
		int i = 0;
		while (i < this.ActiveCard().StatusFactor.AttackCount)
		{
			while (this.ActiveCard().IsPlayingAttack)
			{
				yield return null;
			}
			if (this.enemyTeamController.IsAnnihilation())
			{
				break;
			}
			if (target.IsWillDeterminateDead() || target.IsDead())
			{
				attackTarget = this.targetSelecter.PlayerTargettingWillAlived();
				target = this.enemyTeamController.GetController(attackTarget);
			}
			this.OnPreDamageEvent(this.cards[this.activeIndex], attackTarget);
			this.cards[this.activeIndex].OnAttack(attackTarget, this.cards[this.activeIndex].EffectTargetObject);
			i++;
		}
		// A standby helper adds one follow-up hit after the active card's hits.
		if (this.HelperEnabled() && this.helperCard.IsStandby() && !this.enemyTeamController.IsAnnihilation())
		{
			while (this.ActiveCard().IsPlayingAttack)
			{
				yield return 0;
			}
			if (target.IsWillDeterminateDead() || target.IsDead())
			{
				attackTarget = this.targetSelecter.PlayerTargettingWillAlived();
				target = this.enemyTeamController.GetController(attackTarget);
			}
			this.helperCard.Attack();
			this.OnPreDamageEvent(this.helperCard, attackTarget);
			this.helperCard.OnAttack(attackTarget, this.helperCard.EffectTargetObject);
			while (this.helperCard.IsPlayingAttack)
			{
				yield return 0;
			}
			this.helperCard.Reset();
		}
		this.isPlayingAttackAnim = false;
		this.cards[this.activeIndex].UpdateConditions(RequireEndSkillComponent.eEndTiming.Instant);
		if (this.HelperEnabled())
		{
			this.helperCard.UpdateConditions(RequireEndSkillComponent.eEndTiming.Instant);
		}
		yield break;
	}

	/// <summary>
	/// Waits for the attack animations, then 2 s, then any tutorial text. After that the active
	/// card's after-attack abilities run, and OnEndTurnEvent hands over the turn.
	/// </summary>
	private IEnumerator WaitPlayerTurn()
	{
		while (this.isPlayingAttackAnim)
		{
			yield return null;
		}
		yield return new WaitForSeconds(2f);
		if (!AbstractManager<TutorialManager>.GetInstance().IsAchievedGameTutorial(TutorialManager.eGameTutorialStep.PresentBox))
		{
			yield return new WaitForSeconds(1f);
			AbstractManager<TutorialManager>.GetInstance().AchieveGameTutorial(TutorialManager.eGameTutorialStep.PresentBox);
			SequenceMessageModelExMaster tutorialMessage = this.Tutorial.GetSequenceMessage(TutorialManager.eGameTutorialStep.PresentBox);
			List<DropItemController> items = this.GetEnableDropItemList();
			if (0 < items.Count)
			{
				this.Tutorial.SetArrow(items[0].gameObject);
			}
			yield return base.StartCoroutine(this.Tutorial.ShowUpperText(tutorialMessage));
		}
		else if (!AbstractManager<TutorialManager>.GetInstance().IsAchievedGameTutorial(TutorialManager.eGameTutorialStep.EnemyTurn))
		{
			AbstractManager<TutorialManager>.GetInstance().AchieveGameTutorial(TutorialManager.eGameTutorialStep.EnemyTurn);
			SequenceMessageModelExMaster tutorialMessage2 = this.Tutorial.GetSequenceMessage(TutorialManager.eGameTutorialStep.EnemyTurn);
			yield return base.StartCoroutine(this.Tutorial.ShowUpperText(tutorialMessage2));
		}
		if (this.ActiveCard() != null && this.ActiveCard().IsAlive())
		{
			this.ActiveCard().ExecAbility(Ability.eExecTiming.AttackAfter, this, this.enemyTeamController);
			this.ActiveCard().UpdateConditions(RequireEndSkillComponent.eEndTiming.Attacked);
		}
		this.OnEndTurnEvent();
		yield break;
	}

	/// <summary>
	/// Any damage above zero first runs Damaged abilities on the single target or on every member.
	/// The living count is compared before and after the base call; if it drops and the helper is
	/// enabled, the helper is asked to help.
	/// </summary>
	public override void PreDamage(int sourceDamage, int attributeDamage, eAttributeType attribute, int target, eAttackRange range, bool isPenetrate)
	{
		if (0 < sourceDamage)
		{
			if (range == eAttackRange.Single)
			{
				MonsterController obj = this.memberControllers[target];
				MonsterCardController monsterCardController = obj as MonsterCardController;
				monsterCardController.ExecAbility(Ability.eExecTiming.Damaged, this, this.enemyTeamController);
			}
			else
			{
				foreach (MonsterController obj2 in this.memberControllers)
				{
					MonsterCardController monsterCardController2 = obj2 as MonsterCardController;
					monsterCardController2.ExecAbility(Ability.eExecTiming.Damaged, this, this.enemyTeamController);
				}
			}
		}
		int count = this.WillAlivedMonsterList.Count;
		base.PreDamage(sourceDamage, attributeDamage, attribute, target, range, isPenetrate);
		foreach (MonsterController monsterController in this.memberControllers)
		{
			monsterController.UpdateConditions(RequireEndSkillComponent.eEndTiming.Instant);
		}
		if (this.WillAlivedMonsterList.Count < count && this.HelperEnabled())
		{
			this.helperCard.Help(this);
		}
	}

	/// <summary>
	/// Clearing isFire lets the next turn's Fire attack again.
	/// </summary>
	public void Unlock()
	{
		this.isLock = false;
		this.isFire = false;
	}

	/// <summary>
	/// Advances the active slot, wrapping 3 to 0, and focuses it. A dead or stunned card gets focus
	/// but no ball count or unlock, so input stays locked.
	/// </summary>
	public void ToNextMonster()
	{
		this.activeIndex = (this.activeIndex + 1) % this.cards.Length;
		this.AllDeFocus();
		this.cards[this.activeIndex].Focus(true);
		if (this.cards[this.activeIndex].IsAlive() && !this.cards[this.activeIndex].IsStun)
		{
			this.cards[this.activeIndex].ExecAbility(Ability.eExecTiming.StartTurn, this, this.enemyTeamController);
			this.remainingBallCount = this.cards[this.activeIndex].TotalBallCount;
			// In this tutorial phase the turn gets one ball. The count is always at least 1.
			if (!AbstractManager<TutorialManager>.GetInstance().IsAchievedGameTutorial(TutorialManager.eGameTutorialStep.AttackHelper) && AbstractManager<TutorialManager>.GetInstance().IsAchievedGameTutorial(TutorialManager.eGameTutorialStep.AppendHelperAfterFirstAttack))
			{
				this.remainingBallCount = 1;
			}
			this.isShootedHelperBall = false;
			this.isHelperReturnTurn = false;
			if (this.remainingBallCount < 1)
			{
				this.remainingBallCount = 1;
			}
			this.UpdateTurnText();
			this.Unlock();
		}
	}

	private void UpdateTurnText()
	{
		this.turnCount.text = this.remainingBallCount.ToString();
	}

	/// <summary>
	/// Clamps to 1..99: 98 + 5 gives 99. The effect shows the requested amount, not the clamped
	/// change.
	/// </summary>
	public void AppendBallCount(int ballCount)
	{
		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE1206, false);
		this.remainingBallCount = Mathf.Clamp(this.remainingBallCount + ballCount, 1, 99);
		AbstractManager<GameManager>.GetInstance().KPI.MaxHaveBallCount = Math.Max(AbstractManager<GameManager>.GetInstance().KPI.MaxHaveBallCount, this.remainingBallCount);
		this.UpdateTurnText();
		this.ShowAppendBallCountEffect(ballCount);
	}

	/// <summary>
	/// A positive ForceBallCount caps the count: 5 balls with force 2 becomes 2, and the effect
	/// shows -3. Otherwise an append-ball status adds the card's real append amount, or on removal
	/// subtracts ReallyAppendCount, clamped to 1..99.
	/// </summary>
	public void AppendSkillBallCount(IMonsterStatus status, bool isAppend)
	{
		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE1206, false);
		int num = this.remainingBallCount;
		if (this.cards[this.activeIndex].StatusFactor.ForceBallCount > 0)
		{
			if (this.remainingBallCount > this.cards[this.activeIndex].StatusFactor.ForceBallCount)
			{
				this.remainingBallCount = this.cards[this.activeIndex].StatusFactor.ForceBallCount;
			}
		}
		else if (status is MonsterStatusAppendBallCount)
		{
			MonsterStatusAppendBallCount monsterStatusAppendBallCount = status as MonsterStatusAppendBallCount;
			if (isAppend)
			{
				this.remainingBallCount += this.cards[this.activeIndex].GetReallyAppendBallCount(this.remainingBallCount, monsterStatusAppendBallCount);
			}
			else
			{
				int num2 = this.remainingBallCount - monsterStatusAppendBallCount.ReallyAppendCount;
				this.remainingBallCount = Mathf.Clamp(num2, 1, 99);
			}
		}
		AbstractManager<GameManager>.GetInstance().KPI.MaxHaveBallCount = Math.Max(AbstractManager<GameManager>.GetInstance().KPI.MaxHaveBallCount, this.remainingBallCount);
		this.UpdateTurnText();
		this.ShowAppendBallCountEffect(this.remainingBallCount - num);
	}

	/// <summary>
	/// Negative changes use the Curse effect type; zero and positive changes use Eisele. The effect
	/// is attached to the turn counter.
	/// </summary>
	private void ShowAppendBallCountEffect(int ballCount)
	{
		DamageEffectController.eDamageEffectType eDamageEffectType = (ballCount < 0) ? DamageEffectController.eDamageEffectType.Curse : DamageEffectController.eDamageEffectType.Eisele;
		GameObject gameObject = AbstractFactory<EffectFactory>.GetInstance().GetDamageEffect(eDamageEffectType);
		if (gameObject != null)
		{
			DamageEffectController component = gameObject.GetComponent<DamageEffectController>();
			component.SetDamage(ballCount, ballCount, eDamageEffectType);
			gameObject.AdoptedChild(this.turnCount.gameObject);
			gameObject.transform.SetZ(-0.5f);
			gameObject.SetActive(true);
		}
	}

	private MonsterController GetTargetMonster(MonsterController mc)
	{
		return this.GetTargetHandler(mc);
	}

	public void ShowSkillEffect(MonsterController mc)
	{
		this.useSkillEffectInstance.transform.position = mc.MonsterBasePosition.transform.position;
		this.useSkillEffectInstance.SetActive(true);
	}

	public void HideSkillEffect()
	{
		this.useSkillEffectInstance.SetActive(false);
	}

	/// <summary>
	/// A heal plays the heal overlay. Any other type plays the damage overlay and runs DamagedAfter
	/// abilities for the regular card at teamIndex.
	/// </summary>
	private void OnDamaged(DamageEffectController.eDamageEffectType type, int teamIndex)
	{
		if (type == DamageEffectController.eDamageEffectType.Heal)
		{
			this.showHealPlayer.gameObject.SetActive(true);
			this.showHealPlayer.RePlay(0);
		}
		else
		{
			this.showDamagePlayer.gameObject.SetActive(true);
			this.showDamagePlayer.RePlay(0);
			MonsterController controller = this.GetController(teamIndex);
			MonsterCardController monsterCardController = controller as MonsterCardController;
			if (monsterCardController != null)
			{
				monsterCardController.ExecAbility(Ability.eExecTiming.DamagedAfter, this, this.enemyTeamController);
				monsterCardController.UpdateConditions(RequireEndSkillComponent.eEndTiming.Instant);
			}
		}
	}

	public GameObject GetTurnObject()
	{
		return this.turnCount.gameObject;
	}

	public void ChargeFeverPoint(int charge)
	{
		if (this.OnChargeFeverPoint != null)
		{
			this.OnChargeFeverPoint(charge);
		}
	}

	public void ChangeDropItemType(DropItemController item, DropItemModel.eDropItemType type)
	{
		if (this.OnChangeDropItemType != null)
		{
			this.OnChangeDropItemType(item, type);
		}
	}

	public bool IsHelp()
	{
		return !(this.helperCard == null) && this.helperCard.IsHelp;
	}

	/// <summary>
	/// The helper takes part only once it exists and the AppendHelper tutorial step is achieved.
	/// </summary>
	private bool HelperEnabled()
	{
		return !(this.helperCard == null) && AbstractManager<TutorialManager>.GetInstance().IsAchievedGameTutorial(TutorialManager.eGameTutorialStep.AppendHelper);
	}

	public void ShowHelper()
	{
		this.helperCard.gameObject.SetActive(true);
	}

	/// <summary>
	/// Returns the first card in allCards with this unique index, including the helper, or null if
	/// none matches.
	/// </summary>
	public MonsterCardController GetControllerFromActiveCards(int uid)
	{
		foreach (MonsterCardController monsterCardController in this.allCards)
		{
			if (monsterCardController.UniqueIndex == uid)
			{
				return monsterCardController;
			}
		}
		return null;
	}

	public void LockHandle()
	{
		this.handle.Lock();
	}

	public void UnLockHandle()
	{
		this.handle.UnLock();
	}

	public void SetHandleTargetVisible(bool visible)
	{
		this.handle.SetVisible(visible);
	}
}
