/*
 * End condition that ends only when given the Instant timing.
 */
using UnityEngine;


public class RequireEndInstant : RequireEndSkillComponent
{
	public override int ID { get { return 1; } }

	public override bool IsEnd (eEndTiming timing)
	{
		if (timing == eEndTiming.Instant) {
			return true;
		}

		return false;
	}
}
