/*
 * Base MonoBehaviour for a battle monster. It holds the monster's model, its status factors, its
 * list of active conditions and a queue of pending damage. Damage is handled in two stages:
 * PreDamage queues a DamageCache after applying the no-heal and barrier rules and the endurance
 * roll, and Damage dequeues one entry to change HP, drive the gauge, count hits and start the
 * death coroutine. Conditions are applied through a static template that PushExecSkill sets and
 * PopExecSkill clears. UpdateConditions and the Revert variants remove conditions through the
 * shared revertedStatistics list. Initialize must run before any of this, since it supplies the
 * model and the gauge.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// モンスターの基礎部分.
/// </summary>
public abstract class MonsterController : MonoBehaviour
{
	/// <summary>
	/// どちらに属している敵か.
	/// </summary>
	public enum eSide : int
	{
		/// <summary>
		/// Used both for this monster's side and, on conditions, for the side of the monster that
		/// applied them. RevertCondition matches on it.
		/// </summary>
		Player,
		Enemy,
	}


	/// <summary>
	/// ダメージを受ける前のイベント.
	/// </summary>
	public System.Action<MonsterController, int> OnPreDamageEvent;
	/// <summary>
	/// ダメージを受けた際のイベント.
	/// </summary>
	public System.Action<MonsterController, int> OnDamageEvent;
	/// <summary>
	/// 会心の一撃の発生.
	/// </summary>
	public event Action OnCriticalEvent; 


	/// <summary>
	/// モンスターのステータスを取得する
	/// </summary>
	public MonsterModel Status
	{
		get { return this.statusParam; }
	}

	/// <summary>
	/// 戦闘中のステータス補正を得る.
	/// </summary>
	public MonsterStatusFactors StatusFactor
	{
		get { return this.statusFactor; }
	}

	/// <summary>
	/// 敵がどの範囲を攻撃するか.
	/// </summary>
	public eAttackRange AttackRange
	{
		get { return this.attackRange; }
		set { this.attackRange = value; }
	}


	/// <summary>
	/// 何番目に攻撃するキャラクターかを返す.
	/// </summary>
	/// <returns></returns>
	public int GetTeamIndex()
	{
		return this.teamIndex;
	}


	/// <summary>
	/// ダメージを受けた回数を返す.
	/// </summary>
	public int DamagedCount
	{
		get { return this.damagedCount; }
	}


	/// <summary>
	/// ダメージを受けた量.
	/// </summary>
	public int DamagedValue
	{
		get { return this.damagedValue; }
	}


	/// <summary>
	/// 死亡したカウント数.
	/// </summary>
	public int DeadCount { get; protected set; }


	/// <summary>
	/// スタンしているか
	/// </summary>
	public bool IsStun
	{
		get { return this.isStun; }
	}


	/// <summary>
	/// ダメージ、回復の音や表示位置のベース地点.
	/// </summary>
	public GameObject MonsterBasePosition
	{
		get { return this.monsterBasePositionObject; }
	}


	/// <summary>
	/// 受けているダメージ情報を取得する.
	/// </summary>
	public DamageCache ReceivingDamage { get; private set; }


	/// <summary>
	/// 状態異常スキルエフェクト
	/// </summary>
	public MonsterConditionsController ConditionEffectController
	{
		get { return this.conditionEffectController; }
	}


	/// <summary>
	/// モンスター全体に適用するシェイクアニメーション.
	/// </summary>
	public AnimationPlayer ShakeAnimationPlayer
	{
		get { return this.shakeAnimationPlayer; }
		set { this.shakeAnimationPlayer = value; }
	}


	/// <summary>
	/// プレイヤ側の敵か、エネミー側の敵かを識別する.
	/// </summary>
	public MonsterController.eSide Side
	{
		get { return this.side; }
	}


	/// <summary>
	/// モンスターをユニークに判別する記号.
	/// </summary>
	protected int uniqueIndex;

	/// <summary>
	/// モンスターをユニークに判別する記号.
	/// </summary>
	public int UniqueIndex
	{
		get { return this.uniqueIndex; }
		set { this.uniqueIndex = value; }
	}

	/// <summary>
	/// モンスターの処理優先度.
	/// </summary>
	private static readonly int[] priorityTable = 
	{
		10000,
		4000,
		2000,
		1000,
	};

	/// <summary>
	/// モンスターの処理優先度.
	/// </summary>
	public int Priority
	{
		// Indexed directly by teamIndex: index 0 gives 10000 and index 3 gives 1000. Only team
		// indices 0 to 3 are valid here; any other value throws IndexOutOfRangeException.
		get { return priorityTable[this.teamIndex]; }
	}


	/// <summary>
	/// 状態異常の適用を剥がしたものリスト.
	/// </summary>
	private List<RuntimeStatusCondition> revertedStatistics = new List<RuntimeStatusCondition>();
	// 即時終了する状態異常の既定インスタンス.
	protected RuntimeStatusCondition instantConditionInstance;
	// 状態異常エフェクトのインスタンス.
	protected GameObject conditionEffectInstance;
	// 状態異常エフェクト.
	protected MonsterConditionsController conditionEffectController;
	// ダメージ予約キュー.
	protected Queue<DamageCache> damageQueue = new Queue<DamageCache>();
	// モンスターコントローラーの基礎ステータス.
	protected MonsterModel statusParam;
	// 戦闘中のステータス補正値.
	protected MonsterStatusFactors statusFactor;
	// 攻撃可能範囲.
	private eAttackRange attackRange;
	// チーム内の行動順.
	protected int teamIndex;
	// ダメージを受けた回数.
	protected int damagedCount;
	// ダメージを受けた量.
	protected int damagedValue;
	// スタン判定.
	protected bool isStun;
	// モンスター全体を選択した際のベース地点座標.
	protected GameObject monsterBasePositionObject;
	// ダメージを受けたときのシェイクアニメーション.
	protected AnimationPlayer shakeAnimationPlayer;
	// 攻撃中か.
	protected bool isAttacking;
	// 注視中か.
	protected bool isFocused;
	// ゲージ.
	protected LerpedGauge hpGauge;
	// 死亡演技の実行中コルーチン.
	protected IEnumerator runningDeadTask;
	// 使用中のスキルエフェクト　全モンスターで共通して書き換わる.
	protected static RuntimeStatusCondition activeRuntimeStatusConditionInstance;
	// 所属陣営.
	protected eSide side;


	/// <summary>
	/// 死亡演技を行う.
	/// </summary>
	/// <param name="defeatEnabled">倒れる演技を行うか.</param>
	protected abstract IEnumerator DeadTask(bool defeatEnabled);

	/// <summary>
	/// ダメージ、回復の表示位置のベース地点を決める.
	/// </summary>
	protected abstract void SetMonsterBasePosition();

	/// <summary>
	/// ダメージエフェクトを表示する.
	/// </summary>
	protected abstract void ShowDamageEffect(DamageCache cache);

	/// <summary>
	/// 派生クラス固有の初期化.
	/// </summary>
	protected abstract void Setup();


	/// <summary>
	/// Creates the default condition template with a RequireEndInstant end component.
	/// ApplyCondition falls back to it when no skill has been pushed through PushExecSkill.
	/// </summary>
	protected virtual void Awake()
	{
		this.isFocused = false;
		this.isAttacking = false;
		this.statusFactor = new MonsterStatusFactors();
		this.instantConditionInstance = new RuntimeStatusCondition();
		this.instantConditionInstance.EndComponent = new RequireEndInstant();
	}


	/// <summary>
	/// 初期化処理.
	/// </summary>
	/// <param name="gauge">対象モンスターが持つ体力ゲージ.</param>
	/// <param name="teamIndex">対象モンスターの、行動順番.</param>
	/// <param name="_side">対象モンスターの所属陣営.</param>
	public void Initialize(MonsterModel masterStatus, LerpedGauge gauge, int teamIndex, eSide _side)
	{
		// The fields are assigned before Setup so that the derived Setup can read the model, the
		// gauge and the side. uniqueIndex starts equal to teamIndex and can be changed later
		// through UniqueIndex.
		this.hpGauge = gauge;
		this.statusParam = masterStatus;
		this.teamIndex = teamIndex;
		this.uniqueIndex = teamIndex;
		this.side = _side;
		this.Setup();
		this.CreateConditionEffect();
	}


	protected virtual void Start()
	{
		// The base position is normally set here. UpdateConditionEffects computes it earlier if a
		// condition arrives first.
		this.SetMonsterBasePosition();
	}


	/// <summary>
	/// 注視状態にする.
	/// </summary>
	/// <param name="focus">注視状態にするかどうか.</param>
	protected void SetFocus(bool focus)
	{
		this.isFocused = focus;
	}
	
	
	protected virtual void Update()
	{
	}


	/// <summary>
	/// 状態異常を更新する
	/// </summary>
	public void UpdateConditions(RequireEndSkillComponent.eEndTiming timing)
	{
		// Expired entries are collected first and removed in a second loop, because removing from
		// the list while iterating it with foreach would throw InvalidOperationException.
		foreach (RuntimeStatusCondition statisticInstanceIterator in this.statusParam.StatusConditions)
		{
			if (statisticInstanceIterator == null)
			{
				this.revertedStatistics.Add(statisticInstanceIterator);
				continue;
			}

			// 状態異常の持続時間を更新する.
			if (statisticInstanceIterator.Statistics.Update() == false)
			{
				this.revertedStatistics.Add(statisticInstanceIterator);
				continue;
			}

			// 終了条件を持たないスキルコンポーネントは常駐する.
			if (statisticInstanceIterator.EndComponent == null)
			{
				continue;
			}

			// The end component advances first and is then asked whether it ends at this timing.
			// For example, a component that ends on Damaged is removed only when Damage calls this
			// method with that timing.
			statisticInstanceIterator.EndComponent.Update();
			if (statisticInstanceIterator.EndComponent.IsEnd(timing))
			{
				this.revertedStatistics.Add(statisticInstanceIterator);
				continue;
			}
		}

		// 切れた状態異常を元に戻す.
		foreach (RuntimeStatusCondition statisticInstanceIterator in this.revertedStatistics)
		{
			statisticInstanceIterator.Statistics.Revert(this);
			this.statusParam.StatusConditions.Remove(statisticInstanceIterator);
		}

		// 更に要素が1つ以上あるなら、見た目のアニメーションを更新する.
		if (0 < this.revertedStatistics.Count)
		{
			// The visuals are refreshed only when something was removed.
			this.UpdateConditionEffects();
		}

		// The list is shared with Revert, so it is emptied to keep the next pass from reverting
		// stale entries.
		this.revertedStatistics.Clear();
	}


	/// <summary>
	/// モンスターに状態異常を適用する.
	/// </summary>
	/// <param name="actor">状態異常を適用するキャラクター</param>
	/// <param name="status">適用する状態異常ステータス</param>
	/// <param name="isAwake">発動に必要な処理を通過する状態異常か</param>
	public void ApplyCondition(MonsterController actor, IMonsterStatus status, bool isAwake = false)
	{
		// 状態異常の適用に使うインスタンスがなければ既定のものを使う.
		if (null == MonsterController.activeRuntimeStatusConditionInstance)
		{
			// With no skill pushed, the monster's own instant-ending template is installed in the
			// static slot. It stays there for later calls until PushExecSkill or PopExecSkill
			// replaces it.
			MonsterController.activeRuntimeStatusConditionInstance	= this.instantConditionInstance;
		}

		// Stamps the applier's side and uniqueIndex onto the template before the CastClone calls
		// below. RevertCondition and RevertJoinTeamAbility later match entries against these
		// fields.
		MonsterController.activeRuntimeStatusConditionInstance.ActorSide = actor.Side;
		MonsterController.activeRuntimeStatusConditionInstance.ActorSideTeamIndex = actor.uniqueIndex;
		MonsterController.activeRuntimeStatusConditionInstance.IsAwake = isAwake;

		// 状態異常に対する耐性を持っていれば、効果を受付ない.
		if (null != this.statusFactor.ProtectStatusIdList)
		{
			// eStatusTag.Count in the protect list acts as a wildcard for every tag. The
			// protection stops only statuses whose IsBad is true; good statuses with a protected
			// tag still apply.
			foreach (eStatusTag protectTag in this.statusFactor.ProtectStatusIdList)
			{
				if (protectTag == eStatusTag.Count || protectTag == status.Tag)
				{
					// デバフに耐性を持っている状態.
					if (status.IsBad())
					{
						return;
					}
				}
			}
		}
		
		// 状態異常が多重にかかる設定になっていれば、コンポーネント個々が独立して持続時間を持つ.
		if (status.IsMultiple())
		{
			// Multiple-type statuses add a new entry every time, so applying the same one twice
			// leaves two entries, each timed separately and each applied.
			RuntimeStatusCondition timer = MonsterController.activeRuntimeStatusConditionInstance.CastClone();
			timer.Statistics = status;
			this.statusParam.StatusConditions.Add(timer);
			status.Apply(this);
		}
		else
		{
			// 状態異常が単一コンポーネントで管理されていれば、要素が多重にかかることはない.
			int pastCondition = this.statusParam.StatusConditions.FindIndex((rsc) =>
			{
				// A non-multiple status is matched only by tag, so a new status replaces the
				// timing of any existing one with the same tag.
				if (rsc.Statistics.Tag == status.Tag)
				{
					return true;
				}
				return false;
			});

			// Only the first application calls Apply. Later ones call Reset on the existing entry,
			// so the effect is not stacked.
			if (-1 == pastCondition) {
				RuntimeStatusCondition timer = MonsterController.activeRuntimeStatusConditionInstance.CastClone();
				timer.Statistics = status;
				this.statusParam.StatusConditions.Add(timer);
				status.Apply(this);
			} else {
				// 過去の状態異常が残っている場合は、状態異常をもう一度適用するのではなく、過去の状態異常を更新する.
				this.statusParam.StatusConditions[pastCondition].Statistics.Reset(status);
			}
		}

		// Runs even when the status was blocked earlier? No: a protected bad status returns before
		// this, so only accepted statuses refresh the visuals.
		this.UpdateConditionEffects();
	}


	/// <summary>
	/// キャラクターの状態を示すエフェクトを現在の状態にあった表示に切り替える.
	/// </summary>
	public void UpdateConditionEffects()
	{
		// まだ基準点が決まらない場合は、算出する.
		if (this.MonsterBasePosition == null)
		{
			// Covers conditions applied before Start has run SetMonsterBasePosition.
			this.SetMonsterBasePosition();
		}

		this.conditionEffectController.ShowConditionEffects(this);
	}


	/// <summary>
	/// 状態異常を表示する為の機能を生成する.
	/// </summary>
	protected virtual void CreateConditionEffect()
	{
		// The effect object is parented under this monster and its MonsterConditionsController is
		// cached. UpdateConditionEffects and HideStatusEffects use that cached controller.
		this.conditionEffectInstance = AbstractFactory<EffectFactory>.GetInstance().GetMonsterConditionEffect();
		this.conditionEffectInstance.AdoptedChild(this.gameObject);
		this.conditionEffectInstance.SetActive(true);
		this.conditionEffectController = this.conditionEffectInstance.GetComponent<MonsterConditionsController>();
	}


	/// <summary>
	/// 良い状態異常にかかっているか
	/// </summary>
	/// <returns>良い状態異常にかかっていれば true .</returns>
	public bool IsGoodCondition()
	{
		// Stops at the first good entry. An empty condition list returns false.
		foreach (RuntimeStatusCondition item in this.statusParam.StatusConditions)
		{
			if (item.Statistics.IsGood())
			{
				return true;
			}
		}

		return false;
	}


	/// <summary>
	/// 悪い状態異常にかかっているか
	/// </summary>
	/// <returns>悪い状態異常にかかっていれば true .</returns>
	public bool IsBadCondition()
	{
		foreach (RuntimeStatusCondition item in this.statusParam.StatusConditions)
		{
			if (item.Statistics.IsBad())
			{
				return true;
			}
		}

		return false;
	}


	/// <summary>
	/// 特定の状態異常にかかっているか.
	/// </summary>
	/// <param name="tag">検証する状態異常.</param>
	public bool IsSicked(eStatusTag tag)
	{
		// Counts every entry with the tag. Any count of one or more means the monster is affected.
		return (0 < this.statusParam.StatusConditions.Where(a => a.Statistics.Tag == tag).Count());
	}


	/// <summary>
	/// 状態異常エフェクトをすべて非表示にする.
	/// </summary>
	protected void HideStatusEffects()
	{
		// Skips hiding when no effect controller has been created yet.
		if (this.conditionEffectController != null)
		{
			this.conditionEffectController.HideAllEffects();
		}
	}


	/// <summary>
	/// すべての状態異常を元の状態に戻す.
	/// </summary>
	public void RevertConditionAll()
	{
		List<RuntimeStatusCondition> conditions = this.statusParam.StatusConditions;
		// Passes the live list itself. Revert copies every entry into revertedStatistics before
		// removing any, so enumerating the list is not disturbed.
		this.Revert(conditions);
	}


	/// <summary>
	/// 死亡時に解除される状態異常はすべて元の状態に戻す.
	/// </summary>
	public void RevertConditionDead()
	{
		// Among stage-bound conditions, only those whose Arg is AppliedLives are removed. Every
		// condition with any other end component is removed. The Where is lazy and is evaluated
		// inside Revert's first loop.
		IEnumerable<RuntimeStatusCondition> conditions =
			this.statusParam.StatusConditions.Where(
				a =>{
					if (a.EndComponent is RequireEndStage)
					{
						RequireEndStage.eStatusContinueType continueType = (RequireEndStage.eStatusContinueType)(a.EndComponent.Arg);
						return continueType == RequireEndStage.eStatusContinueType.AppliedLives;
					}
					return true;
				}
		);
		this.Revert(conditions);
		this.HideStatusEffects();
	}


	/// <summary>
	/// 撤退時に解除される状態異常をすべて元の状態に戻す
	/// </summary>
	public void RevertConditionFlat()
	{
		// Removes all stage-bound conditions except Permanent ones, plus every condition with a
		// different end component.
		IEnumerable<RuntimeStatusCondition> conditions =
			this.statusParam.StatusConditions.Where(
				a =>{
					if (a.EndComponent is RequireEndStage)
					{
						RequireEndStage.eStatusContinueType continueType = (RequireEndStage.eStatusContinueType)(a.EndComponent.Arg);
						return continueType != RequireEndStage.eStatusContinueType.Permanent;
					}
					return true;
				}
		);
		this.Revert(conditions);
		this.HideStatusEffects();
	}


	/// <summary>
	/// 特定キャラクターが状態異常の適用者である状態異常を優先的に剥がす
	/// </summary>
	/// <param name="_actorSide"></param>
	/// <param name="_actorIndex"></param>
	public void RevertCondition(MonsterController.eSide _actorSide, int _actorIndex)
	{
		// The opposite filter to the other Revert variants. It removes only Permanent stage-bound
		// entries whose stamped side and index match the given actor, and keeps everything else.
		IEnumerable<RuntimeStatusCondition> conditions =
			this.statusParam.StatusConditions.Where(
				a =>{
					if (a.EndComponent is RequireEndStage)
					{
						RequireEndStage.eStatusContinueType continueType = (RequireEndStage.eStatusContinueType)(a.EndComponent.Arg);
						return (continueType == RequireEndStage.eStatusContinueType.Permanent)
							&& ( a.ActorSide == _actorSide && a.ActorSideTeamIndex == _actorIndex);
					}
					return false;

				}
			);
		this.Revert(conditions);
	}


	/// <summary>
	/// ジョイントするタイミングで適用された能力を特定のユニットから剥がす
	/// </summary>
	/// <param name="_actorSide"></param>
	/// <param name="_actorIndex"></param>
	public void RevertJoinTeamAbility(MonsterController.eSide _actorSide, int _actorIndex)
	{
		// Narrows the actor filter further to entries that an Ability attached at the JoinTeam
		// timing.
		IEnumerable<RuntimeStatusCondition> conditions =
			this.statusParam.StatusConditions.Where(
				a =>{
					if (a.EndComponent is RequireEndStage)
					{
						RequireEndStage.eStatusContinueType continueType = (RequireEndStage.eStatusContinueType)(a.EndComponent.Arg);
						return (continueType == RequireEndStage.eStatusContinueType.Permanent)
							&& ( a.ActorSide == _actorSide && a.ActorSideTeamIndex == _actorIndex)
							&& (a.AttachMethod == MonsterSkillComponent.eAttachMethodType.Ability)
							&& (a.AttachTiming == Ability.eExecTiming.JoinTeam);
					}
					return false;

				}
			);
		this.Revert(conditions);
	}


	/// <summary>
	/// フィルターに引っかかる状態異常を剥がす
	/// </summary>
	public void RevertCondition(Predicate<IMonsterStatus> isRevert)
	{
		// Stage-bound conditions are never removed here, whatever the predicate returns. Only the
		// other entries are tested.
		IEnumerable<RuntimeStatusCondition> conditions =
			this.statusParam.StatusConditions.Where(a =>
				{
					if (a.EndComponent is RequireEndStage)
					{
						return false;
					}
	
					return isRevert(a.Statistics);
				}
			);
		this.Revert(conditions);
	}


	/// <summary>
	/// 状態異常を剥がす.
	/// </summary>
	/// <param name="removeConditions"></param>
	protected void Revert(IEnumerable<RuntimeStatusCondition> removeConditions)
	{
		// 状態異常をすべて剥がしていくが、
		// 永続化した状態異常も無条件で剥がしていく。
		foreach (RuntimeStatusCondition removeCondition in removeConditions)
		{
			// This loop forces the lazy query before the list is modified. Removing while the
			// Where still enumerated the same list would throw.
			this.revertedStatistics.Add(removeCondition);
		}

		// 更新した状態異常を元に戻す.
		foreach (RuntimeStatusCondition statisticInstanceIterator in this.revertedStatistics)
		{
			// Each entry undoes its effect on this monster before it leaves the list.
			statisticInstanceIterator.Statistics.Revert(this);
			this.statusParam.StatusConditions.Remove(statisticInstanceIterator);
		}

		// 剥がし終わった要素一覧を空にする.
		this.revertedStatistics.Clear();

		// 見た目を更新する.
		this.UpdateConditionEffects();
	}


	/// <summary>
	/// （注意）本メソッドはあまり参照しない方がよい
	/// </summary>
	/// <param name="condition"></param>
	/// <returns></returns>
	public bool ContainsRevertedStatistics(RuntimeStatusCondition condition)
	{
		// Both UpdateConditions and Revert clear this list at the end of a pass, so this returns
		// true only while one of those passes is running.
		if (null == revertedStatistics)
		{
			return false;
		}
		return this.revertedStatistics.Contains(condition);
	}


	/// <summary>
	/// 会心の一撃が発生しているかチェックする.
	/// </summary>
	public void CheckCritical()
	{
		// CriticalFactor works as a percentage against an integer roll of 0 to 99. A factor of 25
		// hits on rolls 0 to 24, which is 25%. A negative factor is clamped to 0 and never hits,
		// and a factor of 100 or more always hits.
		float criticalFactor = Mathf.Max(this.statusFactor.CriticalFactor, 0);
		bool isCritical = UnityEngine.Random.Range(0,100) < criticalFactor;
		if (isCritical)
		{
			AbstractManager<GameManager>.GetInstance().KPI.CriticalHit = true;
			MonsterStatusPowerupByCritical statusFactor = new MonsterStatusPowerupByCritical();
			statusFactor.Factor = 2.0f;

			// The crit applies a power-up with a factor of 2 to the monster itself, through the
			// normal condition path, so its lifetime follows the active template.
			this.ApplyCondition(this, statusFactor, false);
			this.statusFactor.IsCriticalAttack = true;

			if (this.OnCriticalEvent != null)
			{
				this.OnCriticalEvent();
			}
		}
	}


	/// <summary>
	/// 各パラメータを元に戻す.
	/// </summary>
	public virtual void Recovery()
	{
		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE1257, false);

		// ダメージキューを空にして、HPを全快状態に戻す.
		this.damageQueue.Clear();
		this.statusParam.Recovery();

		// Stops any running death coroutine so the revived monster is not knocked down afterwards.
		// The gauge is then animated from 0 up to full master HP.
		if (this.runningDeadTask != null)
		{
			StopCoroutine(this.runningDeadTask);
			this.runningDeadTask = null;
		}

		// ゲージを現在の値に整合させる.
		this.hpGauge.StartGaugeAnimation(this.statusParam.MasterStatus.HP, 0.0f, this.statusParam.MasterStatus.HP);

		// 状態異常の表示を更新する.
		this.UpdateConditionEffects();
	}


	/// <summary>
	/// ゲージをリセットする.
	/// </summary>
	public void ResetGauge()
	{
		// Snaps the gauge to the current runtime HP without animation, and does nothing if the
		// gauge or its inner Gauge is missing.
		if (hpGauge != null && hpGauge.Gauge != null)
		{
			this.hpGauge.SetGaugeValue(this.statusParam.RuntimeStatus.HP, this.statusParam.MasterStatus.HP);
		}
	}


	/// <summary>
	/// ダメージを受けた数をリセットする
	/// </summary>
	public void ResetDamageCount(int _value)
	{
		this.damagedCount = _value;
	}


	/// <summary>
	/// ダメージを受けた量をリセットする
	/// </summary>
	public void ResetDamagedValue(int _value)
	{
		this.damagedValue = _value;
	}


	/// <summary>
	/// ダメージを受ける予約をする。一度完全に受ける.
	/// </summary>
	/// <param name="realDamage">HPを減らす値</param>
	/// <param name="type">ダメージエフェクト表示の影響を受けるDamageEffectController.eDamageEffectTypeの値</param>
	public void PreDamage(int realDamage, DamageEffectController.eDamageEffectType type)
	{
		// A single-stage hit shows the same number that it subtracts.
		this.PreDamage(realDamage, realDamage, type);
	}


	/// <summary>
	/// ダメージを受ける予約をする。二段ダメージ可.
	/// </summary>
	/// <param name="realDamage">HPを減らす値</param>
	/// <param name="sourceDamage">ダメージウィンドウの表示内容に作用する値</param>
	/// <param name="type">ダメージエフェクト表示の影響を受けるDamageEffectController.eDamageEffectTypeの値</param>
	public void PreDamage(int realDamage, int sourceDamage, DamageEffectController.eDamageEffectType type)
	{
		// A negative realDamage is a heal. While CanNotHeal is set the heal is dropped entirely
		// and never queued. For damage, a LesserDamageBarrierThreshold of 100 turns a hit of 80
		// into 1, and a GreaterDamageBarrierThreshold of 500 turns a hit of 700 into 1. A greater
		// threshold of 0 turns that rule off. A hit of 0 also becomes 1 whenever the lesser
		// threshold is positive.
		DamageCache cache = new DamageCache();
		cache.RealDamage = realDamage;
		cache.SourceDamage = sourceDamage;
		cache.DamageType = type;

		// 回復
		if (0 > realDamage)
		{
			// 回復封印の状態異常にかかっている場合.
			if (this.statusFactor.CanNotHeal == true)
			{
				return;
			}
		}
		else	// ダメージカット
		{
			// 閾値未満のダメージを1扱いにする　或いは、閾値以上のダメージを1扱いにする　状態異常にかかっている場合.
			// 前者をLesserDamageBarrier、後者をGreaterDamageBarrierと呼称.
			bool isGreaterOn = 0 < this.statusFactor.GreaterDamageBarrierThreshold;
			if ( (realDamage < this.statusFactor.LesserDamageBarrierThreshold)
				|| ( isGreaterOn && (realDamage >= this.statusFactor.GreaterDamageBarrierThreshold)) ) 
			{
				cache.RealDamage = 1;
				cache.SourceDamage = 1;
			}
		}

		// Enqueued before the lethality check so that this hit counts in IsWillDeterminateDead.
		this.damageQueue.Enqueue(cache);

		// ダメージ予約の中で一回でも死ぬことがわかっている場合は、気合で耐える可能性を測る.
		if (this.IsWillDeterminateDead())
		{
			// The roll of 0 to 99 scales to 0.00 to 0.99, so a NatureFactor of 0.3 gives a 30%
			// chance. Only the newest entry gets the flag, and only when the queued total would
			// kill.
			int randomValue = UnityEngine.Random.Range(0, 100);
			float randomTestValue = randomValue * 0.01f;
			cache.IsNature = randomTestValue < this.statusFactor.NatureFactor;
		}
	}


	/// <summary>
	/// 本人の意思を無視して、倒れる演技をする.
	/// </summary>
	public void Death()
	{
		// A forced kill throws away pending hits and removes the runtime HP in full. It skips the
		// endurance and invincibility checks that Damage makes, and plays no fall animation.
		this.damageQueue.Clear();
		++this.DeadCount;

		// ゲージ減少.
		this.statusParam.Damage(this.statusParam.RuntimeStatus.HP);

		// 死亡によって解除される状態異常を回復する.
		this.RevertConditionDead();

		// 倒れる演技は行わずに死亡演技を始める.
		runningDeadTask = this.DeadTask(false);
		this.StartCoroutine(runningDeadTask);
	}


	/// <summary>
	/// ダメージを受ける
	/// </summary>
	public void Damage()
	{
		// Handles one queued hit per call. With an empty queue the call does nothing.
		if (this.damageQueue.Count < 1)
		{
			return;
		}

		//受けるダメージを確定する.
		DamageCache damageCache = this.damageQueue.Dequeue();
		// ReceivingDamage is visible to PreDamagedEvent and ShowDamageEffect during this call and
		// is cleared at its end.
		this.ReceivingDamage = damageCache;
		this.PreDamagedEvent(damageCache);

		// A negative RealDamage raises HP here. Heals are neither counted nor added to
		// damagedValue.
		int newHealthPower = this.statusParam.RuntimeStatus.HP - damageCache.RealDamage;	// 実際にHPを増減する値
		int sourceHitPoint = damageCache.RealDamage;		// HPバーが消費する分量.
		
		// ダメージを受けた回数と量を記録する.
		if (0 < damageCache.RealDamage)
		{
			++this.damagedCount;
			this.damagedValue += damageCache.RealDamage;
		}

		// ダメージ処理の結果、体力が残っていなければ死亡、戦闘不能演技を始める.
		if (newHealthPower <= 0)
		{
			// A lethal hit resets the hit count and drops any remaining queued hits, including
			// ones that would not have been lethal.
			this.damagedCount = 0;
			this.damageQueue.Clear();

			// 気合で耐える状態異常によるフォースストップ.
			if (damageCache.IsNature)
			{
				// Endurance leaves 1 HP: with 50 HP, a lethal hit consumes 49.
				newHealthPower = 1;
				sourceHitPoint = this.statusParam.RuntimeStatus.HP - newHealthPower;
			}
			else
			{
				// Invincible is checked before RevertConditionDead, which may remove it. An
				// invincible monster runs DeadTask(false) and skips the fall animation.
				++this.DeadCount;
				newHealthPower = 0;

				// 必死の覚悟（HPを0にしない）かを検証、まだ生き延びる可能性を測る.
				bool isInvincible = this.IsSicked(eStatusTag.Invincible);

				// 死亡によって解除される状態異常を回復する.
				this.RevertConditionDead();

				// 戦闘不能演技を始める.
				this.runningDeadTask = this.DeadTask(!isInvincible);
				this.StartCoroutine(this.runningDeadTask);
			}
		}

		// ゲージ減少.
		this.hpGauge.StartGaugeAnimation(newHealthPower, this.statusParam.RuntimeStatus.HP, this.statusParam.MasterStatus.HP);
		// The gauge reads the runtime HP before the model is reduced, so it animates from the old
		// value to the new one. The model is reduced by sourceHitPoint, which differs from
		// RealDamage only in the endurance case.
		this.statusParam.Damage(sourceHitPoint);

		// ダメージエフェクト.
		this.ShowDamageEffect(damageCache);

		// 回復.
		if (damageCache.RealDamage < 0)
		{
			// Heals spawn a pooled effect under the base position, which WaitHealEffect returns
			// after about a second.
			GameObject healInstance = AbstractFactory<EffectFactory>.GetInstance().GetHealEffect();
			healInstance.AdoptedChild(this.monsterBasePositionObject);
			healInstance.SetActive(true);
			this.StartCoroutine(this.WaitHealEffect(healInstance));
		}
		else	// ダメージアクション.
		{
			if (this.shakeAnimationPlayer != null)
			{
				// Only non-heal hits shake the monster and expire conditions that end on Damaged.
				this.shakeAnimationPlayer.RePlay(0);
			}
			this.UpdateConditions(RequireEndSkillComponent.eEndTiming.Damaged);
		}

		this.ReceivingDamage = null;
	}


	/// <summary>
	/// ダメージを受ける直前の処理. 派生クラスで上書きする.
	/// </summary>
	/// <param name="cache"></param>
	protected virtual void PreDamagedEvent(DamageCache cache)
	{
		return;
	}


	/// <summary>
	/// 回復エフェクトの表示を待ってから解放する.
	/// </summary>
	/// <returns></returns>
	private IEnumerator WaitHealEffect(GameObject healInstance)
	{
		// Counts one second of accumulated frame time, yielding once per frame, before handing the
		// effect back to the factory.
		float remainingTime = 1.0f;
		while (0 < remainingTime)
		{
			remainingTime -= Time.deltaTime;
			yield return 0;
		}

		AbstractFactory<EffectFactory>.GetInstance().ReleaseHealEffect(healInstance);
	}


	/// <summary>
	/// 自身のキューの中身のすべてを捌ききったら、死亡する判定がでるかを返す.
	/// </summary>
	/// <returns>死亡判定が出るときは true </returns>
	public bool IsWillDeterminateDead()
	{
		// Sums the queue in order and reports death at the first point where HP minus the running
		// total reaches 0 or less. For example, HP 100 with hits of 60 then 50 gives true at the
		// second hit. Entries flagged IsNature still add to the total but cannot by themselves
		// trigger true.
		int estimateDamage = 0;

		foreach (DamageCache cache in damageQueue)
		{
			estimateDamage += cache.RealDamage;
			if ((this.statusParam.RuntimeStatus.HP - estimateDamage <= 0) && (cache.IsNature == false))
			{
				return true;
			}
		}

		return false;
	}


	/// <summary>
	/// 死んだと認識されているかを返す.
	/// </summary>
	/// <returns>死んでいるとき true </returns>
	public bool IsDead()
	{
		// A deactivated GameObject also counts as dead whatever its HP.
		if (this.statusParam.RuntimeStatus.HP <= 0)
		{
			return true;
		}

		if (this.gameObject.activeInHierarchy == false)
		{
			return true;
		}
		
		return false;
	}


	/// <summary>
	/// 生きていると認識されているかを返す.
	/// </summary>
	/// <returns>生きているとき true </returns>
	public bool IsAlive()
	{
		return !this.IsDead();
	}


	/// <summary>
	/// スキルエフェクトをリセットする.
	/// </summary>
	public void ResetSkillEffects()
	{
		// Returns the attack range to Single and resets all battle factors in one step.
		this.attackRange = eAttackRange.Single;

		this.statusFactor.Reset();
	}


	/// <summary>
	/// スタン状態を発生させる
	/// </summary>
	public void Stun()
	{
		this.isStun = true;
	}


	/// <summary>
	/// スタン状態を回復する
	/// </summary>
	public void RecoveryStun()
	{
		this.isStun = false;
	}


	/// <summary>
	/// 状態異常を適用するスキルを使用したときに呼ぶ
	/// </summary>
	/// <param name="skill">状態異常スキルコンポーネント</param>
	public void PushExecSkill(MonsterSkillComponent skill)
	{
		// Each skill gets a fresh template. AttachTiming is set only when the skill is a
		// MonsterAbilityComponent; otherwise it keeps its default value.
		MonsterController.activeRuntimeStatusConditionInstance = new RuntimeStatusCondition();
		MonsterController.activeRuntimeStatusConditionInstance.AttachMethod = skill.MethodType;
		if (skill as MonsterAbilityComponent != null)
		{
			MonsterController.activeRuntimeStatusConditionInstance.AttachTiming = (skill as MonsterAbilityComponent).ExecTiming;
		}

		// 終了条件要素をスキルのものと共有すると、スキル側の終了条件の変更が即座に適用されてしまい、
		// 死亡時に効果が剥がれないなどの不都合があるため、終了条件項目だけ新規インスタンスを作成する.
		MonsterController.activeRuntimeStatusConditionInstance.EndComponent = AbstractFactory<SkillFactory>.GetInstance().GetRequireEndSkillComponent(skill.EndComponent.ID);
		MonsterController.activeRuntimeStatusConditionInstance.EndComponent.Arg = skill.EndComponent.Arg;
	}


	/// <summary>
	/// 終了条件適用の残留防止.
	/// </summary>
	public void PopExecSkill()
	{
		// After this, the next ApplyCondition installs the applying monster's own instant template
		// instead of reusing this skill's end condition.
		MonsterController.activeRuntimeStatusConditionInstance = null;
	}
}
