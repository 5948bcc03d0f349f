/*
 * A monster card on a team that reports button presses, attacks, damage, death and ball-count
 * changes through public callbacks. Setup attaches an attack icon effect and its chain controller,
 * then Rebuild draws the tribe, gauge, skill counter and knockout icon. OnAttack stores a target
 * and starts the icon animation. When the animation finishes, ExecAttack raises OnAttackCardEvent
 * and unfocuses the card. Trade swaps a card's contents with another card and rebuilds both.
 * DeadTask waits one unscaled second, shows the knockout icon and raises OnDeadEvent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MonsterCardController : MonsterController
{
	private const int DefaultLife = 12;

	[SerializeField]
	private tk2dTextMesh skillPointText;

	[SerializeField]
	private GameObject effectTargetObject;

	[SerializeField]
	private GameObject conditionIconsRoot;

	[SerializeField]
	private LerpedGauge lerpedGauge;

	[SerializeField]
	private AnimatorPlayer skillEffects;

	[SerializeField]
	private tk2dBaseSprite tribeSprite;

	[SerializeField]
	private GameObject knockedOutIcon;

	[SerializeField]
	private GameObject activeEffect;

	[SerializeField]
	private GameObject helperEffectRoot;

	[SerializeField]
	private UISubViewPrefab fieldAttributeEffect;

	public Action<int> OnPressedCardEvent;

	public Action<MonsterController, int> OnAttackCardEvent;

	public Func<MonsterController, MonsterController> GetTargetMonster;

	public Action<DamageEffectController.eDamageEffectType, int> OnDamagedEvent;

	public Action<MonsterCardController> OnDeadEvent;

	public Action<int, IMonsterStatus, bool> OnChangeBallCountHandler;

	private int chargedEnergy;

	private int index;

	private GameObject cardTarget;

	private Ability abilitySkill;

	protected MonsterTeamController playerTeamController;

	private MonsterTeamController enemyTeamController;

	protected AttackEffectController attackEffectController;

	private ChainController chainController;

	private Optional<int> attackTarget;

	private bool isPlayingAttack;

	private int skillPoint;

	protected DamageTrailer trailer;

	private int life = DefaultLife;

	protected GameObject defaultParent;

	protected GameObject parent;

	public GameObject EffectTargetObject
	{
		get
		{
			return effectTargetObject;
		}
	}

	public int ChargedEnergy
	{
		get
		{
			return chargedEnergy;
		}
	}

	public AttackEffectController AttackEffect
	{
		get
		{
			return attackEffectController;
		}
	}

	public bool IsPlayingAttack
	{
		get
		{
			return isPlayingAttack;
		}
	}

	/// <summary>
	/// A forced count above zero wins. Otherwise the cost is added to each append condition in
	/// order, each step limited through GetReallyAppendBallCount so the running total stays within
	/// 1–99.
	/// </summary>
	public int TotalBallCount
	{
		get
		{
			if (statusFactor.ForceBallCount > 0)
			{
				return statusFactor.ForceBallCount;
			}
			int num = Status.Cost;
			if (Status.StatusConditions != null)
			{
				List<MonsterStatusAppendBallCount> list = (from s in Status.StatusConditions.Select(delegate(RuntimeStatusCondition s)
				{
					return s.Statistics as MonsterStatusAppendBallCount;
				})
					where s != null
					select s).ToList();
				foreach (MonsterStatusAppendBallCount item in list)
				{
					num += GetReallyAppendBallCount(num, item);
				}
			}
			return num;
		}
	}

	public int SkillPoint
	{
		get
		{
			return skillPoint;
		}
		set
		{
			skillPoint = value;
		}
	}

	/// <summary>
	/// The value is clamped both on write and on read, so it always stays within 1–99.
	/// </summary>
	public int Life
	{
		get
		{
			return Mathf.Clamp(life, 1, 99);
		}
		set
		{
			life = Mathf.Clamp(value, 1, 99);
		}
	}

	public float TrailDuration
	{
		get
		{
			return trailer.Duration;
		}
	}

	public GameObject Parent
	{
		get
		{
			return parent;
		}
	}

	protected override void Awake()
	{
		isPlayingAttack = false;
		attackTarget = new Optional<int>();
		trailer = base.gameObject.ReliableGetComponent<DamageTrailer>();
		// The icon controllers are captured here, and the field attribute object stays hidden
		// until ShowFieldAttributeEffect.
		attributes = fieldAttributeEffect.Instance.GetComponents<FieldAttributeIconController>();
		fieldAttributeEffect.Instance.SetActive(false);
		base.Awake();
	}

	protected override void Setup()
	{
		hpGauge = lerpedGauge;
		tk2dButtonPhysics2D component = base.gameObject.GetComponent<tk2dButtonPhysics2D>();
		// The button tag carries the team index so the press handler can report which card was
		// pressed. OnPressedCardEvent is invoked without a null check, so it must be set before
		// the player can press.
		component.TagID = teamIndex;
		component.ButtonPressedEvent += delegate(tk2dButtonPhysics2D b)
		{
			OnPressedCardEvent(b.TagID);
		};
		index = teamIndex;
		statusParam.CopyRuntimeStatusFromMaster();
		GameObject attackIcon = AbstractFactory<EffectFactory>.GetInstance().GetAttackIcon();
		attackEffectController = attackIcon.GetComponent<AttackEffectController>();
		GameObjectExtension.AdoptedChild(attackIcon, base.gameObject);
		attackEffectController.gameObject.SetActive(true);
		attackEffectController.StopAnimation();
		chainController = attackEffectController.ChainControllerInst;
		isPlayingAttack = false;
		// The card's parent is remembered because Focus moves that parent and attacks are played
		// relative to it.
		defaultParent = base.gameObject.transform.parent.gameObject;
		parent = defaultParent;
		attackEffectController.SetMonsterID(statusParam.ID);
		SetAbility(statusParam.AbilityID);
		Rebuild();
	}

	private void Rebuild()
	{
		tribeSprite.spriteId = tribeSprite.GetSpriteIdByName(statusParam.Tribe.GetSpriteName());
		Focus(false);
		ResetGauge();
		skillEffects.gameObject.SetActive(false);
		// There are three skill states. With no skill, the counter is hidden. When the skill is
		// ready, the counter is hidden and the ready effect plays. Otherwise the counter is shown,
		// and HealSkillPoint with zero rewrites it as the points still needed.
		if (statusParam.SkillInstance == null)
		{
			skillPointText.gameObject.SetActive(false);
		}
		else if (IsExecSkill())
		{
			skillPointText.gameObject.SetActive(false);
			skillPointText.text = skillPoint.ToString();
			skillEffects.gameObject.SetActive(true);
			skillEffects.Play(0);
		}
		else
		{
			skillPointText.gameObject.SetActive(true);
			skillPointText.text = skillPoint.ToString();
			HealSkillPoint(0, false);
		}
		SetKnockoutEnable(IsDead());
	}

	public void RefleshIcon()
	{
		attackEffectController.SetMonsterID(statusParam.ID);
	}

	/// <summary>
	/// Model, unique index, status factors, ability, skill points and attack range are exchanged
	/// pairwise. The team index and slot index stay, so each slot keeps its place while its
	/// contents move. Both cards are rebuilt afterwards.
	/// </summary>
	public virtual void Trade(MonsterCardController _card)
	{
		MonsterModel monsterModel = statusParam;
		statusParam = _card.statusParam;
		_card.statusParam = monsterModel;
		int num = uniqueIndex;
		uniqueIndex = _card.uniqueIndex;
		_card.uniqueIndex = num;
		MonsterStatusFactors monsterStatusFactors = statusFactor;
		statusFactor = _card.statusFactor;
		_card.statusFactor = monsterStatusFactors;
		Ability ability = abilitySkill;
		abilitySkill = _card.abilitySkill;
		_card.abilitySkill = ability;
		int num2 = skillPoint;
		skillPoint = _card.skillPoint;
		_card.skillPoint = num2;
		eAttackRange eAttackRange = AttackRange;
		AttackRange = _card.AttackRange;
		_card.AttackRange = eAttackRange;
		Rebuild();
		_card.Rebuild();
	}

	public void NotificateBallCountChanged(IMonsterStatus status, bool isAppend)
	{
		if (OnChangeBallCountHandler != null)
		{
			OnChangeBallCountHandler(index, status, isAppend);
		}
	}

	/// <summary>
	/// Empty here; the helper card restores its own state by overriding this.
	/// </summary>
	public virtual void GameRecovery(GameTemporaryMaster temporary)
	{
	}

	/// <summary>
	/// The IsDead check runs before HP is restored, so it uses the current HP. Factors and
	/// conditions are cleared, then each saved condition is deserialized, added and applied to this
	/// card before HP and counters are restored. The redraw runs last.
	/// </summary>
	public void GameRecovery(GameTemporaryMaster.PlayerMonsterData _monster)
	{
		if (IsDead())
		{
			SetKnockoutEnable(true);
		}
		StatusFactor.Reset();
		Status.StatusConditions.Clear();
		foreach (MonsterStatusObject statistic in _monster.Statistics)
		{
			RuntimeStatusCondition runtimeStatusCondition = new RuntimeStatusCondition();
			runtimeStatusCondition.Deserialize(statistic);
			Status.StatusConditions.Add(runtimeStatusCondition);
			runtimeStatusCondition.Statistics.Apply(this);
			runtimeStatusCondition.AttachMethod = (MonsterSkillComponent.eAttachMethodType)statistic.AttachMethodType;
			runtimeStatusCondition.AttachTiming = (Ability.eExecTiming)statistic.AttachTiming;
		}
		Status.RuntimeStatus.HP = _monster.HP;
		SkillPoint = _monster.SkillPoint;
		uniqueIndex = _monster.UniqueIndex;
		damagedCount = _monster.DamagedCount;
		damagedValue = _monster.DamagedValue;
		DeadCount = _monster.DeadCount;
		UpdateConditionEffects();
		Rebuild();
	}

	public void SetAbility(int abilityID)
	{
		abilitySkill = AbstractFactory<SkillFactory>.GetInstance().GetAbility(abilityID);
	}

	public void PreCheckAbility()
	{
		if (abilitySkill != null)
		{
			abilitySkill.PreCheck(this, playerTeamController);
		}
	}

	public void SetCardTarget(GameObject target)
	{
		cardTarget = target;
	}

	public void SetPlayerAndEnemyTeam(MonsterTeamController playerTeam, MonsterTeamController enemyTeam)
	{
		playerTeamController = playerTeam;
		enemyTeamController = enemyTeam;
	}

	protected override void SetMonsterBasePosition()
	{
		monsterBasePositionObject = effectTargetObject;
	}

	public void Focus(bool isFocus)
	{
		// Focus lifts the parent by 0.2 units. The active effect appears only if the monster is
		// alive.
		GameObject gameObject = base.gameObject.transform.parent.gameObject;
		if (isFocus)
		{
			gameObject.transform.localPosition = new Vector3(0f, 0.2f, 0f);
			if (IsAlive())
			{
				activeEffect.SetActive(true);
			}
		}
		else
		{
			gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
			activeEffect.SetActive(false);
		}
		SetFocus(isFocus);
	}

	public void ChargeEnergy()
	{
		chargedEnergy++;
	}

	public void ChargeEnergy(int charge)
	{
		// The energy is floored at zero. For example, 2 plus −5 gives 0.
		chargedEnergy = Mathf.Max(chargedEnergy + charge, 0);
	}

	public void OnAttack(int attackTarget, GameObject target)
	{
		// The energy is spent even when the card is dead, in which case it only unfocuses.
		chargedEnergy = 0;
		if (IsDead())
		{
			Focus(false);
			return;
		}
		this.attackTarget.Value = attackTarget;
		this.attackTarget.Valid();
		// ExecAttack is hooked as the finish callback before the animation starts.
		// GetTargetMonster must be set because it is called without a check.
		attackEffectController.OnFinishAttack = ExecAttack;
		attackEffectController.Attack(this, target, GetTargetMonster(this), parent);
		isPlayingAttack = true;
	}

	public override void Recovery()
	{
		// Death is read before the base restore, since only a revive from zero HP triggers the
		// Revive ability.
		bool wasDead = Status.RuntimeStatus.HP <= 0;
		base.Recovery();
		SetKnockoutEnable(false);
		if (wasDead)
		{
			PlayerTeamController playerTeamController = this.playerTeamController as PlayerTeamController;
			ExecAbility(Ability.eExecTiming.Revive, playerTeamController, enemyTeamController);
		}
	}

	private void ExecAttack()
	{
		if (attackTarget.IsValid)
		{
			OnAttackCardEvent(this, attackTarget.Value);
		}
		// The target is invalidated after use so a repeated finish callback cannot raise the
		// attack twice.
		attackTarget.Invalide();
		Focus(false);
		isPlayingAttack = false;
	}

	/// <summary>
	/// Returns and stores how much of the append really applies once the total is clamped to 1–99.
	/// For example, a count of 3 with an append of −5 gives −2, which clamps to 1. The overflow is
	/// −3, so the real append is −2.
	/// </summary>
	public int GetReallyAppendBallCount(int nowBallCount, MonsterStatusAppendBallCount status)
	{
		int total = nowBallCount + status.AppendBallCount;
		int clamped = Mathf.Clamp(total, 1, 99);
		int overflow = total - clamped;
		return status.ReallyAppendCount = status.AppendBallCount - overflow;
	}

	public void HealSkillPoint(int healPoint, bool isShowEffect = true)
	{
		if (statusParam.SkillInstance == null)
		{
			return;
		}
		if (isShowEffect && MonsterBasePosition != null)
		{
			GameObject damageEffect = AbstractFactory<EffectFactory>.GetInstance().GetDamageEffect(DamageEffectController.eDamageEffectType.ManaHeal);
			if (damageEffect != null)
			{
				damageEffect.transform.parent = MonsterBasePosition.transform;
				DamageEffectController component = damageEffect.GetComponent<DamageEffectController>();
				component.SetDamage(healPoint, healPoint, DamageEffectController.eDamageEffectType.ManaHeal);
				TransformExtension.Reset(damageEffect.transform);
				float x = UnityEngine.Random.Range(-0.4f, 0.4f);
				float y = UnityEngine.Random.Range(0f, 1f);
				TransformExtension.SetX(component.transform, x);
				TransformExtension.SetY(component.transform, y);
				damageEffect.SetActive(true);
			}
		}
		// Points change only while below the skill cost, and they are capped at it. For example,
		// cost 5, points 3 and heal 4 give 5, the text shows 0 and the ready effect plays.
		if (skillPoint < statusParam.SkillInstance.Cost)
		{
			skillPoint += healPoint;
			if (statusParam.SkillInstance.Cost < skillPoint)
			{
				skillPoint = statusParam.SkillInstance.Cost;
			}
			skillPointText.text = (statusParam.SkillInstance.Cost - skillPoint).ToString();
			if (IsExecSkill())
			{
				skillPointText.gameObject.SetActive(false);
				skillEffects.gameObject.SetActive(true);
				skillEffects.Play(0);
			}
		}
	}

	public void ConsumeSkillPoint(int consumePoint, bool isShow)
	{
		if (statusParam.SkillInstance == null)
		{
			return;
		}
		if (isShow && MonsterBasePosition != null)
		{
			GameObject damageEffect = AbstractFactory<EffectFactory>.GetInstance().GetDamageEffect(DamageEffectController.eDamageEffectType.ManaDamage);
			if (damageEffect != null)
			{
				damageEffect.transform.parent = MonsterBasePosition.transform;
				DamageEffectController component = damageEffect.GetComponent<DamageEffectController>();
				component.SetDamage(-consumePoint, -consumePoint, DamageEffectController.eDamageEffectType.ManaDamage);
				TransformExtension.Reset(damageEffect.transform);
				float x = UnityEngine.Random.Range(-0.4f, 0.4f);
				float y = UnityEngine.Random.Range(0f, 1f);
				TransformExtension.SetX(component.transform, x);
				TransformExtension.SetY(component.transform, y);
				damageEffect.SetActive(true);
			}
		}
		// Points are floored at zero. After any consume, the counter is shown and the ready effect
		// is hidden.
		skillPoint -= consumePoint;
		if (skillPoint < 0)
		{
			skillPoint = 0;
		}
		skillPointText.text = (statusParam.SkillInstance.Cost - skillPoint).ToString();
		skillPointText.gameObject.SetActive(true);
		skillEffects.gameObject.SetActive(false);
	}

	public bool IsExecSkill()
	{
		if (statusParam.SkillInstance == null)
		{
			return false;
		}
		// A skill with ID −1 counts as no skill.
		if (statusParam.SkillInstance.ID == -1)
		{
			return false;
		}
		if (statusParam.SkillInstance.Cost <= skillPoint)
		{
			return true;
		}
		return false;
	}

	public bool HasSkill()
	{
		if (statusParam.SkillInstance == null)
		{
			return false;
		}
		if (statusParam.SkillInstance.ID != -1)
		{
			return true;
		}
		return false;
	}

	public bool ExecAbility(Ability.eExecTiming timing, PlayerTeamController playerTeam, MonsterTeamController enemyTeam)
	{
		// The result stays false whether or not an ability runs.
		bool result = false;
		if (abilitySkill == null)
		{
			return result;
		}
		abilitySkill.Exec(timing, this, playerTeam, enemyTeam);
		return result;
	}

	protected override void ShowDamageEffect(DamageCache cache)
	{
		// A negative real damage is shown as a heal number.
		if (cache.RealDamage < 0)
		{
			cache.DamageType = DamageEffectController.eDamageEffectType.Heal;
		}
		else
		{
			cache.DamageType = DamageEffectController.eDamageEffectType.Player;
		}
		GameObject damageEffect = AbstractFactory<EffectFactory>.GetInstance().GetDamageEffect(cache.DamageType);
		damageEffect.transform.parent = MonsterBasePosition.transform;
		damageEffect.SetActive(true);
		DamageEffectController component = damageEffect.GetComponent<DamageEffectController>();
		component.SetDamage(cache.RealDamage, cache.SourceDamage, cache.DamageType);
		TransformExtension.Reset(damageEffect.transform);
		float x = UnityEngine.Random.Range(-0.4f, 0.4f);
		float y = UnityEngine.Random.Range(0f, 1f);
		TransformExtension.SetX(component.transform, x);
		TransformExtension.SetY(component.transform, y);
		if (OnDamagedEvent != null)
		{
			OnDamagedEvent(cache.DamageType, teamIndex);
		}
	}

	protected override IEnumerator DeadTask(bool defaatEnabled)
	{
		// The wait ignores time scale. OnDeadEvent is invoked without a null check, so it must be
		// subscribed.
		WaitForSecondsIgnoreTimeScale s = new WaitForSecondsIgnoreTimeScale();
		yield return StartCoroutine(s.WaitForSeconds(1f));
		SetKnockoutEnable(true);
		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE_PM_012, false);
		HideStatusEffects();
		OnDeadEvent(this);
	}

	public void SetKnockoutEnable(bool _enable)
	{
		knockedOutIcon.SetActive(_enable);
	}

	public void Trail(GameObject src, GameObject target, AttackEffectController.eEffectType type)
	{
		trailer.SourcePosition = src;
		trailer.TargetPosition = target;
		// The attack icon itself is the object moved along the trail.
		trailer.TrailObject = attackEffectController.gameObject;
		PlayAttackEffectAnimation(type);
		trailer.StartSimulate();
	}

	public void PlayAttackEffectAnimation(AttackEffectController.eEffectType type)
	{
		attackEffectController.Play(type);
	}

	public override string ToString()
	{
		return base.ToString();
	}

	public void ShowAttackEffect(MonsterController target)
	{
		StartCoroutine(ShowAttackEffectExec(target));
	}

	private IEnumerator ShowAttackEffectExec(MonsterController target)
	{
		GameObject attack = AbstractFactory<EffectFactory>.GetInstance().GetAttackEffect();
		if (target != null)
		{
			GameObjectExtension.AdoptedChild(attack, target.MonsterBasePosition);
			attack.SetActive(true);
		}
		// The effect is released after half a second even when there was no target to attach it
		// to.
		yield return new WaitForSeconds(0.5f);
		AbstractFactory<EffectFactory>.GetInstance().ReleaseAttackEffect(attack);
	}

	public void SetHelperVisible(bool _visible)
	{
		helperEffectRoot.SetActive(_visible);
	}

	protected override void CreateConditionEffect()
	{
		base.CreateConditionEffect();
		// Condition icons are reparented under this card's own icon root.
		GameObjectExtension.AdoptedChild(conditionEffectInstance, conditionIconsRoot);
	}

	private FieldAttributeIconController[] attributes;

	public void ShowFieldAttributeEffect()
	{
		// The effect object is shown before the null check, so it becomes visible even without
		// icon controllers.
		fieldAttributeEffect.Instance.SetActive(true);
		if (attributes == null)
		{
			return;
		}
		foreach (FieldAttributeIconController fieldAttributeIconController in attributes)
		{
			fieldAttributeIconController.SetAttribute(Status.Attribute);
		}
	}
}
