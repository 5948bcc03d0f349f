/*
 * End condition that counts Ball timings and ends once the count reaches Arg; with Arg 3 the third
 * Ball ends it.
 */
using UnityEngine;


public class RequireEndBallCount : RequireEndSkillComponent
{
	public override int ID { get { return 5; } }

	private int stockCount;
	
	public override bool IsEnd (eEndTiming timing)
	{
		if (timing == eEndTiming.Ball) {
			stockCount++;
			if( this.Arg <= stockCount ) {
				return true;
			}
		}
		return false;
	}
	
	protected override void SerializeParameters (MonsterEndConditionObject obj)
	{
		// The counter is written before any base data, so it is always read back from
		// Variables[0].
		obj.Variables.Add(stockCount);
		base.SerializeParameters (obj);
	}
	
	protected override void DeserializeParameters (MonsterEndConditionObject obj)
	{
		stockCount = obj.Variables[0];
		base.DeserializeParameters (obj);
	}	
}
