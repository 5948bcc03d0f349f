/*
 * End condition that ends on whatever timing it is checked with.
 */
using UnityEngine;


public class RequireEndTime : RequireEndSkillComponent
{
	public override int ID { get { return 4; } }

	public override bool IsEnd (eEndTiming timing)
	{
		return true;
	}
}
