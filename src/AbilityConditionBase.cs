/*
 * Base for trigger conditions: Initialize loads Arg from the master's TriggerArgument, and each
 * subclass's IsSuccess tests it against the battle state.
 */
using System;

public abstract class AbilityConditionBase : ICloneable
{
	protected int arg;

	public abstract int ID { get; }

	public int Arg
	{
		get
		{
			return this.arg;
		}
		set
		{
			this.arg = value;
		}
	}

	public abstract bool IsSuccess(MonsterController actor, PlayerTeamController playerTeam, MonsterTeamController enemyTeam);

	public void Initialize(AbilityParameterMaster ability)
	{
		this.arg = ability.TriggerArgument;
	}

	public object Clone()
	{
		// MemberwiseClone copies the int arg, so a clone can be re-initialized without changing
		// the original.
		return base.MemberwiseClone();
	}

	public AbilityConditionBase CastClone()
	{
		return (AbilityConditionBase)this.Clone();
	}
}
