/*
 * Runs one battle enemy. It counts down the enemy's turns, picks a skill from its think scripts,
 * and plays the attack with trailing effects before damage lands. It also fades the sprites in and
 * out and drops a treasure box on death. Start reads monsterGraphic and the option controller, so
 * SetMonsterGraphic and SetEnemyTurnController have to run before it. In each cycle, Think sets
 * isAction and execSkill, and Action plays and clears execSkill. ResetTurn clears isAction and
 * restarts the countdown. The enemyColors array is shared by Hide, AppearanceEffect and the
 * ExitEffect/LateUpdate fade-out, which all write its alpha.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EnemyController : MonsterController
{
	private const float EffectTime = 0.5f;

	/// <summary>
	/// Raised from Update with this enemy's team index when its touch box is just tapped.
	/// </summary>
	public Action<int> OnSelectTarget;

	/// <summary>
	/// Raised by DeadTask one second after death, after the defeat effect has started and before
	/// the exit fade.
	/// </summary>
	public Action<EnemyController> OnDeadEvent;

	private GameObject dropObject;

	private BoxCollider2D targetBox;

	private Camera viewCamera;

	private Uni2DColor[] enemyColors;

	/// <summary>
	/// Filled by the monster factory in Setup and walked in order by Think. When null, Think marks
	/// the enemy as acted but picks nothing.
	/// </summary>
	private EnemyThink[] thinkScripts;

	/// <summary>
	/// Chosen by Think and cleared by Action. Null at attack time means a direct attack.
	/// </summary>
	private MonsterSkillBase execSkill;

	private int thinkScriptCounter;

	private EnemyOptionController enemyOptionController;

	/// <summary>
	/// Set by Think and cleared by ResetTurn. While set, UpdateTurn stops counting down and
	/// IsAction returns false, so the enemy acts once per cycle.
	/// </summary>
	private bool isAction;

	/// <summary>
	/// Reused buffer of player team indices. ShowDirectEffects reads what DirectAttack left here,
	/// so clearing it in between changes which targets get effects.
	/// </summary>
	private List<int> targetIndices;

	private bool isAngry;

	private GameObject monsterGraphic;

	private int elapsedTotalTurn;

	/// <summary>
	/// Limits positive turn delays to one per cycle. ResetTurn clears it.
	/// </summary>
	private bool isAppendedAttackCount;

	private Animator enemyAnimator;

	/// <summary>
	/// Set by ExitEffect. LateUpdate fades the sprites out over hiddenRemainingTime and clears the
	/// flag when done.
	/// </summary>
	private bool isHidden;

	private float hiddenRemainingTime;

	public MonsterSkillBase ExecSkill
	{
		get
		{
			return execSkill;
		}
	}

	public int ThinkScriptCounter
	{
		get
		{
			return thinkScriptCounter;
		}
		set
		{
			thinkScriptCounter = value;
		}
	}

	public bool IsAngry
	{
		get
		{
			return isAngry;
		}
		set
		{
			isAngry = value;
		}
	}

	public int ElapsedTotalTurn
	{
		get
		{
			return elapsedTotalTurn;
		}
	}

	public bool IsAppendedAttackCount
	{
		get
		{
			return isAppendedAttackCount;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		isAction = false;
		isAttacking = false;
		base.gameObject.layer = LayerMask.NameToLayer("UpperBG");
		targetIndices = new List<int>(4);
		thinkScriptCounter = 0;
		elapsedTotalTurn = 0;
	}

	public void AppendTotalTurn()
	{
		elapsedTotalTurn++;
	}

	protected override void Start()
	{
		// Activated so base Start and the GetComponentInChildren lookups see active children. It
		// is deactivated again below so the enemy stays hidden until shown.
		base.gameObject.SetActive(true);
		base.Start();
		// Reuses a BoxCollider2D from the children, or adds one, so Update always has a box to
		// hit-test touches against.
		if (targetBox == null)
		{
			targetBox = base.gameObject.GetComponentInChildren<BoxCollider2D>();
			if (targetBox == null)
			{
				targetBox = base.gameObject.AddComponent<BoxCollider2D>();
			}
		}
		enemyAnimator = monsterGraphic.GetComponentInChildren<Animator>();
		// This camera is used by Update to test touches against targetBox.
		viewCamera = base.gameObject.GetComponentInParent<Camera>();
		base.gameObject.SetActive(false);
		EnemyModel enemyModel = ((statusParam is EnemyModel) ? (statusParam as EnemyModel) : null);
		enemyOptionController.SetTurnCount(enemyModel.RestTurnCount);
	}

	private void OnDestroy()
	{
		// Hands the drop object back to the effect factory. The factory is checked for null
		// because it may be unavailable during teardown.
		if (dropObject != null)
		{
			EffectFactory instance = AbstractFactory<EffectFactory>.GetInstance();
			if (instance != null)
			{
				instance.ReleaseJewelEffect(dropObject);
			}
		}
	}

	public void DisableHPs()
	{
		enemyOptionController.Disable();
	}

	private void OnEnable()
	{
		// Unity stops coroutines when an object is deactivated, so the angry effect loop is
		// started again on re-enable.
		if (isAngry)
		{
			StartCoroutine(AngryMode());
		}
	}

	/// <summary>
	/// Restores a saved enemy. Status factors and conditions are cleared first, so each saved
	/// condition's statistics are applied exactly once. The HP gauge and condition icons are then
	/// refreshed from the restored values.
	/// </summary>
	public void GameRecovery(GameTemporaryMaster.EnemyMonsterData _enemy)
	{
		Status.RuntimeStatus.HP = _enemy.HP;
		damagedCount = _enemy.DamagedCount;
		damagedValue = _enemy.DamagedValue;
		DeadCount = _enemy.DeadCount;
		elapsedTotalTurn = _enemy.ElapsedTotalTurn;
		thinkScriptCounter = _enemy.ThinkScriptCounter;
		isAngry = _enemy.IsAngry;
		isAppendedAttackCount = _enemy.IsAppendedAttackCount;
		EnemyModel enemyModel = statusParam as EnemyModel;
		enemyModel.SetTurn(_enemy.Turn);
		enemyOptionController.SetTurnCount(enemyModel.RestTurnCount);
		statusFactor.Reset();
		Status.StatusConditions.Clear();
		foreach (MonsterStatusObject statistic in _enemy.Statistics)
		{
			RuntimeStatusCondition runtimeStatusCondition = new RuntimeStatusCondition();
			runtimeStatusCondition.Deserialize(statistic);
			runtimeStatusCondition.AttachMethod = (MonsterSkillComponent.eAttachMethodType)statistic.AttachMethodType;
			runtimeStatusCondition.AttachTiming = (Ability.eExecTiming)statistic.AttachTiming;
			Status.StatusConditions.Add(runtimeStatusCondition);
			runtimeStatusCondition.Statistics.Apply(this);
		}
		hpGauge.Gauge.SetGaugeValue(enemyModel.RuntimeStatus.HP, enemyModel.MasterStatus.HP);
		UpdateConditionEffects();
	}

	/// <summary>
	/// The anchor for attack, angry and defeat effects is an EnemyTarget child if one exists,
	/// otherwise this object.
	/// </summary>
	protected override void SetMonsterBasePosition()
	{
		EnemyTarget componentInChildren = base.gameObject.GetComponentInChildren<EnemyTarget>();
		if (componentInChildren != null)
		{
			monsterBasePositionObject = componentInChildren.gameObject;
		}
		else
		{
			monsterBasePositionObject = base.gameObject;
		}
	}

	/// <summary>
	/// Parents the graphic under this enemy and gives each Uni2DSprite a Uni2DColor. Everything
	/// starts fully transparent white. The graphic is active only while its sprites are collected.
	/// </summary>
	public void SetMonsterGraphic(GameObject obj)
	{
		obj.AdoptedChild(base.gameObject);
		monsterGraphic = obj;
		obj.SetActive(true);
		Uni2DSprite[] componentsInChildren = obj.GetComponentsInChildren<Uni2DSprite>();
		enemyColors = new Uni2DColor[componentsInChildren.Length];
		Color white = Color.white;
		white.a = 0f;
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			enemyColors[i] = componentsInChildren[i].gameObject.ReliableGetComponent<Uni2DColor>();
			enemyColors[i].VertexColor = white;
			componentsInChildren[i].VertexColor = white;
		}
		obj.SetActive(false);
	}

	public void SetEnemyTurnController(EnemyOptionController optionController)
	{
		enemyOptionController = optionController;
	}

	/// <summary>
	/// Egg drops look up the monster master by DropCount and show its rarity. All other drop types
	/// show rarity 1 with no egg flag.
	/// </summary>
	protected override void Setup()
	{
		AbstractFactory<MonsterFactory>.GetInstance().SetThinkScripts(statusParam.ID, out thinkScripts);
		EnemyModel enemyModel = statusParam as EnemyModel;
		if (enemyModel.DropType != EnemyModel.eDropType.Egg)
		{
			enemyOptionController.SetRareColor(1, false);
		}
		else
		{
			MonsterModelMaster monsterMaster = PlayerManager.GetMonsterMaster(enemyModel.DropCount);
			enemyOptionController.SetRareColor(monsterMaster.Rare, enemyModel.DropType == EnemyModel.eDropType.Egg);
		}
		enemyOptionController.SetTribe((int)enemyModel.Tribe.Tribe);
		// Leaves the sprites transparent until AppearanceEffect fades them in.
		Hide();
	}

	protected override void Update()
	{
		base.Update();
		if (Physics2DHelper.IsContainsJustTouch(targetBox, viewCamera, true) && OnSelectTarget != null)
		{
			OnSelectTarget(teamIndex);
		}
	}

	public void UpdateTurn()
	{
		// Stunned enemies, and enemies that have already acted this cycle, do not count down.
		if (!isAction && !isStun)
		{
			EnemyModel enemyModel = statusParam as EnemyModel;
			enemyModel.UpdateTurn();
			enemyOptionController.SetTurnCount(enemyModel.RestTurnCount);
		}
	}

	public bool IsAction()
	{
		EnemyModel enemyModel = statusParam as EnemyModel;
		return enemyModel.IsAction() && !isAction;
	}

	/// <summary>
	/// Restarts the countdown, adding the status factor's turn bonus. For example, a reset count of
	/// 3 with AppendTurnCount -5 gives -2, which is raised to 1. An enemy always needs at least one
	/// turn.
	/// </summary>
	public void ResetTurn()
	{
		isAction = false;
		EnemyModel enemyModel = statusParam as EnemyModel;
		enemyModel.ResetTurnCount();
		int appendTurnCount = statusFactor.AppendTurnCount;
		int turnCount = enemyModel.RestTurnCount + appendTurnCount;
		if (turnCount <= 0)
		{
			turnCount = 1;
		}
		enemyModel.SetTurn(turnCount);
		enemyOptionController.SetTurnCount(enemyModel.RestTurnCount);
		isAppendedAttackCount = false;
	}

	/// <summary>
	/// Negative or zero counts are always applied. A positive delay is applied once per cycle and
	/// never while a delay barrier is active. For example, two +1 delays in one cycle push the
	/// count only once.
	/// </summary>
	public void AppendTurn(int appendCount)
	{
		if (appendCount > 0)
		{
			if (isAppendedAttackCount || statusFactor.IsEnableDelayBarrier)
			{
				return;
			}
			isAppendedAttackCount = true;
		}
		EnemyModel enemyModel = statusParam as EnemyModel;
		enemyModel.AppendTurn(appendCount);
		enemyOptionController.SetTurnCount(enemyModel.RestTurnCount);
	}

	public int RemainningTurn()
	{
		EnemyModel enemyModel = statusParam as EnemyModel;
		return enemyModel.RestTurnCount;
	}

	/// <summary>
	/// Walks the scripts from index 0, and the first script whose IsAction passes decides the move.
	/// With an after-care and a JumpIndex above 0, evaluation continues at that index, and a later
	/// match can replace execSkill. Otherwise the walk stops. Out-of-range indices, null entries or
	/// more than 100 steps also end the walk, so jump cycles terminate. If nothing matches,
	/// execSkill stays null and the enemy attacks directly.
	/// </summary>
	public void Think(PlayerTeamController playerTeam, EnemyTeamController enemyTeam)
	{
		isAction = true;
		if (thinkScripts == null)
		{
			return;
		}
		int loopCount = 0;
		execSkill = null;
		int scriptIndex = 0;
		while (scriptIndex < thinkScripts.Length)
		{
			loopCount++;
			if (loopCount > 100)
			{
				break;
			}
			if (scriptIndex < 0 || thinkScripts.Length <= scriptIndex)
			{
				break;
			}
			EnemyThink enemyThink = thinkScripts[scriptIndex];
			if (enemyThink == null)
			{
				break;
			}
			if (enemyThink.IsAction(playerTeam, enemyTeam, this))
			{
				// SkillID 99999 switches on angry mode instead of picking a skill. Once angry, the
				// same ID goes to the skill factory like any other.
				if (enemyThink.SkillID == 99999 && !isAngry)
				{
					isAngry = true;
					StartCoroutine(AngryMode());
				}
				else
				{
					execSkill = AbstractFactory<SkillFactory>.GetInstance().GetEnemySkill(enemyThink.SkillID);
				}
				IAfterCare afterCare = AbstractFactory<SkillFactory>.GetInstance().GetAfterCare(enemyThink.AfterCareID);
				if (afterCare != null)
				{
					afterCare.Exec(this);
					if (0 < enemyThink.JumpIndex)
					{
						scriptIndex = enemyThink.JumpIndex;
						continue;
					}
				}
				break;
			}
			scriptIndex++;
		}
	}

	/// <summary>
	/// Plays the angry sound and shows the effect at the base position. It then polls each frame
	/// until anger is cleared or the enemy dies, and releases the effect.
	/// </summary>
	private IEnumerator AngryMode()
	{
		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE1256, false);
		GameObject angryEffect = AbstractFactory<EffectFactory>.GetInstance().GetAngryEffect();
		angryEffect.AdoptedChild(monsterBasePositionObject);
		angryEffect.SetActive(true);
		while (true)
		{
			yield return 0;
			if (!isAngry || IsDead())
			{
				break;
			}
		}
		AbstractFactory<EffectFactory>.GetInstance().ReleaseAngryEffect(angryEffect);
	}

	/// <summary>
	/// The attack effect returns itself to the factory when its animator finishes. Action waits for
	/// the attack plus one second only when playerTeam.IsHelp() is true. Otherwise the attack keeps
	/// running and Action returns after two frames.
	/// </summary>
	public IEnumerator Action(PlayerTeamController playerTeam, EnemyTeamController enemyTeam)
	{
		GameObject attackEffect = AbstractFactory<EffectFactory>.GetInstance().GetEnemyAttackEffect();
		attackEffect.transform.parent = MonsterBasePosition.transform;
		attackEffect.transform.Reset();
		attackEffect.SetActive(true);
		AnimatorStateChecker checker = attackEffect.GetComponent<AnimatorStateChecker>();
		checker.OnFinishedEvent = delegate
		{
			AbstractFactory<EffectFactory>.GetInstance().ReleaseEnemyAttackEffect(attackEffect);
		};
		Coroutine attackTask = null;
		if (execSkill != null)
		{
			attackTask = StartCoroutine(SkillAttack(execSkill, playerTeam, enemyTeam));
		}
		else
		{
			attackTask = StartCoroutine(DirectAttack(playerTeam, enemyTeam));
		}
		if (playerTeam.IsHelp())
		{
			yield return attackTask;
			yield return new WaitForSeconds(1f);
		}
		// The attack coroutine already received the skill as an argument, so clearing the field
		// here does not affect it.
		execSkill = null;
		shakeAnimationPlayer.Play(1);
		yield return 0;
		yield return 0;
	}

	/// <summary>
	/// After a 0.5 s wind-up, runs the skill and then ends conditions with instant end timing.
	/// </summary>
	private IEnumerator SkillAttack(MonsterSkillBase skill, PlayerTeamController playerTeam, EnemyTeamController enemyTeam)
	{
		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE_PM_014a, false);
		yield return new WaitForSeconds(0.5f);
		skill.Exec(this, enemyTeam, playerTeam);
		UpdateConditions(RequireEndSkillComponent.eEndTiming.Instant);
	}

	public void ShowAttackEffect(eAttackRange range, MonsterTeamController enemyTeam, MonsterTeamController playerTeam, int targetIndex)
	{
		StartCoroutine(ShowAttackEffectsExec(range, enemyTeam, playerTeam, targetIndex));
	}

	/// <summary>
	/// With range All, targets every living player monster; otherwise only targetIndex. It sends
	/// one trail effect per target and waits for the trigger event of the last one spawned before
	/// calling Damage. With no living targets, damage is applied at once.
	/// </summary>
	public IEnumerator ShowAttackEffectsExec(eAttackRange skillRange, MonsterTeamController enemyTeam, MonsterTeamController playerTeam, int targetIndex)
	{
		eAttackRange range = skillRange;
		targetIndices.Clear();
		if (range == eAttackRange.All)
		{
			foreach (MonsterController mc in playerTeam.GetControllers())
			{
				if (mc != null && !mc.IsDead())
				{
					targetIndices.Add(mc.GetTeamIndex());
				}
			}
		}
		else
		{
			targetIndices.Add(targetIndex);
		}
		if (0 < targetIndices.Count)
		{
			GameObject summonMinion = null;
			for (int i = 0; i < targetIndices.Count; i++)
			{
				summonMinion = AbstractFactory<EffectFactory>.GetInstance().GetEnemySummonMinionEffect();
				summonMinion.SetActive(true);
				DamageTrailer componentInChildren = summonMinion.GetComponentInChildren<DamageTrailer>();
				componentInChildren.SourcePosition = MonsterBasePosition;
				MonsterCardController monsterCardController = playerTeam.GetController(targetIndices[i]) as MonsterCardController;
				componentInChildren.TargetPosition = monsterCardController.Parent;
				componentInChildren.StartSimulate();
				GameObject minionEffect = summonMinion;
				minionEffect.GetComponent<AnimatorStateChecker>().OnFinishedEvent = delegate
				{
					AbstractFactory<EffectFactory>.GetInstance().ReleaseEnemySummonMinionEffect(minionEffect);
				};
			}
			bool isWait = true;
			AnimatorStateChecker checker = summonMinion.GetComponent<AnimatorStateChecker>();
			checker.OnTriggerEvent = delegate(string tag)
			{
				isWait = false;
			};
			while (isWait)
			{
				yield return 0;
			}
		}
		playerTeam.Damage(targetIndex, range);
	}

	/// <summary>
	/// Skips targets already set to die this turn, using IsWillDeterminateDead rather than IsDead.
	/// ShowDirectEffects is started rather than yielded, so this coroutine ends before the damage
	/// lands.
	/// </summary>
	private IEnumerator DirectAttack(PlayerTeamController playerTeam, EnemyTeamController enemyTeam)
	{
		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE_PM_014a, false);
		yield return new WaitForSeconds(0.5f);
		EnemyModel thisStatus = statusParam as EnemyModel;
		// Captured here and restored around the damage call in ShowDirectEffects, so the damage
		// uses this range even if AttackRange changes during the animation.
		eAttackRange preRange = AttackRange;
		int targetIndex = enemyTeam.Selecter.GetTargetIndex(this);
		targetIndices.Clear();
		if (preRange == eAttackRange.All)
		{
			foreach (MonsterController mc in playerTeam.GetControllers())
			{
				if (mc != null && !mc.IsWillDeterminateDead())
				{
					targetIndices.Add(mc.GetTeamIndex());
				}
			}
		}
		else
		{
			targetIndices.Add(targetIndex);
		}
		if (0 < targetIndices.Count)
		{
			OnPreDamageEvent((MonsterController)this, targetIndex);
			StartCoroutine(ShowDirectEffects(playerTeam, preRange, targetIndex));
		}
	}

	/// <summary>
	/// Runs only when DirectAttack found targets, so summonMinion is set when the wait begins. The
	/// wait is on the last effect's trigger only.
	/// </summary>
	private IEnumerator ShowDirectEffects(PlayerTeamController _playerTeam, eAttackRange _preRange, int _targetIndex)
	{
		GameObject summonMinion = null;
		for (int i = 0; i < targetIndices.Count; i++)
		{
			summonMinion = AbstractFactory<EffectFactory>.GetInstance().GetEnemySummonMinionEffect();
			summonMinion.SetActive(true);
			DamageTrailer trailer = summonMinion.GetComponentInChildren<DamageTrailer>();
			trailer.SourcePosition = MonsterBasePosition;
			MonsterCardController target = _playerTeam.GetController(targetIndices[i]) as MonsterCardController;
			trailer.TargetPosition = target.Parent;
			trailer.StartSimulate();
			GameObject minionEffect = summonMinion;
			minionEffect.GetComponent<AnimatorStateChecker>().OnFinishedEvent = delegate
			{
				AbstractFactory<EffectFactory>.GetInstance().ReleaseEnemySummonMinionEffect(minionEffect);
			};
		}
		bool isWait = true;
		AnimatorStateChecker checker = summonMinion.GetComponent<AnimatorStateChecker>();
		checker.OnTriggerEvent = delegate(string tag)
		{
			isWait = false;
		};
		while (isWait)
		{
			yield return 0;
		}
		eAttackRange saveRange = AttackRange;
		AttackRange = _preRange;
		OnDamageEvent((MonsterController)this, _targetIndex);
		AttackRange = saveRange;
	}

	/// <summary>
	/// Shows nothing until DropTreasureBox has created a box. Gold shows the count, Egg shows the
	/// soul of the master's rarity, and type 0 or InScout shows a monster.
	/// </summary>
	public void ShowDrop(GameUIController uiController)
	{
		if (!(dropObject != null))
		{
			return;
		}
		TreasureBoxController component = dropObject.GetComponent<TreasureBoxController>();
		EnemyModel enemyModel = (EnemyModel)statusParam;
		if (enemyModel.DropType == EnemyModel.eDropType.Gold)
		{
			component.ShowGold(enemyModel.DropCount);
			return;
		}
		if (enemyModel.DropType == EnemyModel.eDropType.Egg)
		{
			MonsterModelMaster monsterMaster = PlayerManager.GetMonsterMaster(enemyModel.DropCount);
			component.ShowSoul(monsterMaster.Rare);
			return;
		}
		if ((int)enemyModel.DropType == 0 || enemyModel.DropType == EnemyModel.eDropType.InScout)
		{
			component.ShowMonster();
		}
	}

	public void Hide()
	{
		Color white = Color.white;
		white.a = 0f;
		Uni2DColor[] array = enemyColors;
		foreach (Uni2DColor uni2DColor in array)
		{
			uni2DColor.VertexColor = white;
		}
	}

	/// <summary>
	/// Fades linearly from 1 to 0 over 0.5 s. For example, with 0.3 s remaining the alpha is 0.6.
	/// At the end it forces alpha to 0, disables the animator and clears isHidden, which releases
	/// ExitEffect.
	/// </summary>
	private void LateUpdate()
	{
		if (isHidden)
		{
			if (0f < hiddenRemainingTime)
			{
				hiddenRemainingTime -= Time.deltaTime;
				float alpha = hiddenRemainingTime / 0.5f;
				Uni2DColor[] array = enemyColors;
				foreach (Uni2DColor uni2DColor in array)
				{
					uni2DColor.VertexColor.a = alpha;
				}
			}
			else
			{
				Uni2DColor[] array2 = enemyColors;
				foreach (Uni2DColor uni2DColor2 in array2)
				{
					uni2DColor2.VertexColor.a = 0f;
				}
				enemyAnimator.enabled = false;
				isHidden = false;
			}
		}
	}

	/// <summary>
	/// Ramps the alpha from 0 to 1 over 0.5 s, then forces exactly 1, since the last frame's rate
	/// can overshoot.
	/// </summary>
	public IEnumerator AppearanceEffect()
	{
		monsterGraphic.SetActive(true);
		enemyAnimator.enabled = true;
		float elapsedTime = 0f;
		while (elapsedTime < 0.5f)
		{
			elapsedTime += Time.deltaTime;
			float rate = elapsedTime / 0.5f;
			Uni2DColor[] array = enemyColors;
			foreach (Uni2DColor uni2DColor in array)
			{
				uni2DColor.VertexColor.a = rate;
			}
			yield return 0;
		}
		Uni2DColor[] array2 = enemyColors;
		foreach (Uni2DColor uni2DColor2 in array2)
		{
			uni2DColor2.VertexColor.a = 1f;
		}
	}

	public IEnumerator ExitEffect()
	{
		isHidden = true;
		hiddenRemainingTime = 0.5f;
		while (isHidden)
		{
			yield return 0;
		}
		Uni2DColor[] array = enemyColors;
		foreach (Uni2DColor uni2DColor in array)
		{
			uni2DColor.VertexColor.a = 0f;
		}
	}

	/// <summary>
	/// Effect size follows Status.Size. The box drops 0.5 s in, and the effect is released one
	/// second later.
	/// </summary>
	private IEnumerator DefeatTask(bool defeatEnabled)
	{
		GameObject defeat = null;
		if (defeatEnabled)
		{
			defeat = AbstractFactory<EffectFactory>.GetInstance().GetDefeatedEffect(Status.Size);
			defeat.AdoptedChild(monsterBasePositionObject);
			defeat.SetActive(true);
			AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE_PM_010, false);
		}
		yield return new WaitForSeconds(0.5f);
		DropTreasureBox();
		yield return new WaitForSeconds(1f);
		if (defeatEnabled && defeat != null)
		{
			AbstractFactory<EffectFactory>.GetInstance().ReleaseDefeatedEffect(Status.Size, defeat);
		}
	}

	public void DropTreasureBox()
	{
		EnemyModel enemyModel = statusParam as EnemyModel;
		if (enemyModel != null && enemyModel.DropType != EnemyModel.eDropType.None)
		{
			dropObject = AbstractFactory<EffectFactory>.GetInstance().GetJewelEffect();
			dropObject.SetActive(true);
			// The box is parented to the enemy's parent rather than the enemy itself.
			dropObject.transform.parent = base.gameObject.transform.parent;
			dropObject.transform.Reset();
			TreasureBoxController component = dropObject.GetComponent<TreasureBoxController>();
			component.Drop();
		}
	}

	protected override void ShowDamageEffect(DamageCache cache)
	{
		// Negative RealDamage is shown as a heal and skips the turn push on damage.
		if (cache.RealDamage < 0)
		{
			cache.DamageType = DamageEffectController.eDamageEffectType.Heal;
		}
		else
		{
			ExecDamagedStatus();
		}
		GameObject damageEffect = AbstractFactory<EffectFactory>.GetInstance().GetDamageEffect(cache.DamageType);
		damageEffect.transform.parent = MonsterBasePosition.transform;
		damageEffect.SetActive(true);
		DamageEffectController component = damageEffect.GetComponent<DamageEffectController>();
		component.SetDamage(cache.RealDamage, cache.SourceDamage, cache.DamageType);
		damageEffect.transform.Reset();
		// A random offset within x -0.7..0.7 and y 0..1.5 keeps successive numbers from
		// overlapping.
		float x = UnityEngine.Random.Range(-0.7f, 0.7f);
		float y = UnityEngine.Random.Range(0f, 1.5f);
		component.transform.SetX(x);
		component.transform.SetY(y);
	}

	/// <summary>
	/// Pushes the turn count by AppendTurnCountAtDamaged, trimmed so the result stays within 1..99.
	/// For example, 98 with +3 gives 101, clamped to 99, so appendCount = 3 - 101 + 99 = 1.
	/// Positive results still pass AppendTurn's once-per-cycle rule.
	/// </summary>
	private void ExecDamagedStatus()
	{
		if (statusFactor.AppendTurnCountAtDamaged != 0)
		{
			EnemyModel enemyModel = statusParam as EnemyModel;
			int nextTurn = enemyModel.RestTurnCount + statusFactor.AppendTurnCountAtDamaged;
			int clampedTurn = Mathf.Clamp(nextTurn, 1, 99);
			int appendCount = statusFactor.AppendTurnCountAtDamaged - nextTurn + clampedTurn;
			AppendTurn(appendCount);
		}
	}

	protected override void PreDamagedEvent(DamageCache cache)
	{
		base.PreDamagedEvent(cache);
		// Keeps the largest single hit for the KPI. MissionAchiever checks it against the damage
		// thresholds.
		AbstractManager<GameManager>.GetInstance().KPI.MaxDamageValue = Mathf.Max(AbstractManager<GameManager>.GetInstance().KPI.MaxDamageValue, cache.RealDamage);
	}

	/// <summary>
	/// Order: wait one second, start the defeat effect alongside, raise OnDeadEvent, wait for the
	/// fade-out, hide status effects, then one second later hide the graphic and the turn UI.
	/// </summary>
	protected override IEnumerator DeadTask(bool defeatEnabled)
	{
		yield return new WaitForSeconds(1f);
		StartCoroutine(DefeatTask(defeatEnabled));
		if (OnDeadEvent != null)
		{
			OnDeadEvent(this);
		}
		yield return StartCoroutine(ExitEffect());
		HideStatusEffects();
		yield return new WaitForSeconds(1f);
		monsterGraphic.SetActive(false);
		enemyOptionController.gameObject.SetActive(false);
	}

	public int GetLayoutPosition()
	{
		EnemyModel enemyModel = statusParam as EnemyModel;
		return enemyModel.PositionID;
	}

	protected override void CreateConditionEffect()
	{
		base.CreateConditionEffect();
		// Condition icons live under the option controller's icon root, not on the enemy graphic.
		conditionEffectInstance.AdoptedChild(enemyOptionController.ConditionIconsRoot);
	}

	public void RewindConditionEffectAnimation()
	{
		if (!(conditionEffectInstance == null))
		{
			Animation component = conditionEffectInstance.GetComponent<Animation>();
			if (component != null)
			{
				component.Rewind();
			}
		}
	}
}
