/*
 * End condition that reports an end for JustBeforeAttack and for no other timing.
 */
using UnityEngine;


public class RequireEndJustBeforeAttack : RequireEndSkillComponent
{
	public override int ID { get { return 8; } }
	
	public override bool IsEnd (eEndTiming timing)
	{
		if (timing == eEndTiming.JustBeforeAttack) {
			return true;
		}

		return false;
	}
}
