/*
 * Base for end conditions. Each subclass supplies an ID and decides in IsEnd whether a timing
 * finishes it, and the counting subclasses compare a count against Arg. Serialize writes the ID
 * and Arg and then lets subclasses append their state. Deserialize restores Arg and then calls
 * DeserializeParameters, so both overrides must use Variables in the same order.
 */
using System;
using UnityEngine;


public abstract class RequireEndSkillComponent : ICloneable
{
    public enum eEndTiming
    {
        None,
        Instant,
        Stage,
        Turn,
        Time,
        Ball,
        Damaged,
        Attacked,
        JustBeforeAttack,
        Cycle
    }

	public class RequireEndSkillParams
	{
		public int BallCount;
		public int TurnCount;
		public int CycleCount;
	}

	public int Arg;
	
	public abstract int ID { get; }

	public abstract bool IsEnd(eEndTiming timing);

	protected RequireEndSkillComponent()
	{
	}
	
	public object Clone()
	{
		// MemberwiseClone makes a shallow copy, so a clone starts with the source's counters at
		// their current values.
		return this.MemberwiseClone();
	}
	
	public virtual void Update()
	{}

	public MonsterEndConditionObject Serialize()
	{
		MonsterEndConditionObject obj = new MonsterEndConditionObject();
		obj.EndComponentID = this.ID;
		obj.Arg = this.Arg;
		
		SerializeParameters(obj);
		
		return obj;
	}
	
	protected virtual void SerializeParameters(MonsterEndConditionObject obj)
	{
	}
	
	public virtual void Deserialize(MonsterEndConditionObject obj)
	{
		Arg = obj.Arg;
		
		DeserializeParameters(obj);
	}	
	
	protected virtual void DeserializeParameters(MonsterEndConditionObject obj)
	{
	}
}
