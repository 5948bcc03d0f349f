/*
 * End condition that counts Cycle timings and ends once the count reaches Arg, for example on the
 * second Cycle when Arg is 2. The counter is carried through serialization in Variables[0].
 */
using UnityEngine;


public class RequireEndCycle : RequireEndSkillComponent
{
	public override int ID { get { return 9; } }
	
	private int cycleCount;
	
	public override bool IsEnd (eEndTiming timing)
	{
		if (timing == eEndTiming.Cycle) {
			cycleCount++;
			if (cycleCount >= this.Arg) {
				return true;
			}
		}
		return false;
	}

	protected override void SerializeParameters (MonsterEndConditionObject obj)
	{
		obj.Variables.Add(cycleCount);
		base.SerializeParameters (obj);
	}

	protected override void DeserializeParameters (MonsterEndConditionObject obj)
	{
		cycleCount = obj.Variables[0];
		base.DeserializeParameters (obj);
	}
}
