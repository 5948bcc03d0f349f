/*
 * End condition that returns false for every timing, so it never ends by itself.
 */
using UnityEngine;


public class RequireEndAlways : RequireEndSkillComponent
{
	public override int ID { get { return 0; } }

	public override bool IsEnd (eEndTiming timing)
	{
		return false;
	}
}
