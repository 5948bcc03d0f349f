/*
 * End condition that ends on the first Attacked timing and ignores every other timing.
 */
using UnityEngine;
 
 
public class RequireEndAttacked : RequireEndSkillComponent
{
	public override int ID { get { return 7; } }

	public override bool IsEnd (eEndTiming timing)
	{
		if (timing == eEndTiming.Attacked) {
			return true;
		}

		return false;
	}
}
