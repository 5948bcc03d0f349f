/*
 * End condition that counts Turn timings and ends once turnCount reaches Arg, so Arg 2 ends on the
 * second Turn. turnCount is public and is carried through serialization in Variables[0].
 */
using UnityEngine;


public class RequireEndTurn : RequireEndSkillComponent
{
	public override int ID { get { return 3; } }

	public int turnCount;
	
	public override bool IsEnd (eEndTiming timing)
	{
		if (timing == eEndTiming.Turn) {
			turnCount++;
			if (turnCount >= this.Arg) {
				return true;
			}
		}
		return false;
	}

	protected override void SerializeParameters (MonsterEndConditionObject obj)
	{
		obj.Variables.Add(turnCount);
		base.SerializeParameters (obj);
	}

	protected override void DeserializeParameters (MonsterEndConditionObject obj)
	{
		turnCount = obj.Variables[0];
		base.DeserializeParameters (obj);
	}
}
