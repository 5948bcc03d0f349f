/*
 * End condition that counts Damaged timings and ends when the count reaches Arg, so Arg 1 ends on
 * the first hit. The count is carried through serialization in Variables[0].
 */
using UnityEngine;


class RequireEndDamaged : RequireEndSkillComponent
{
	public override int ID { get { return 6; } }
	
	private int damagedCount;
	
	public override bool IsEnd (eEndTiming timing)
	{
		if (timing == eEndTiming.Damaged) {
			damagedCount++;
			if( this.Arg <= damagedCount ) {
				return true;
			}
		}
		return false;
	}

	protected override void SerializeParameters (MonsterEndConditionObject obj)
	{
		obj.Variables.Add(damagedCount);
		base.SerializeParameters (obj);
	}
	
	protected override void DeserializeParameters (MonsterEndConditionObject obj)
	{
		damagedCount = obj.Variables[0];
		base.DeserializeParameters (obj);
	}
}
