/*
 * End condition that ends on the Stage timing; Arg holds one of the continue types below.
 */
using UnityEngine;


public class RequireEndStage : RequireEndSkillComponent
{
	public enum eStatusContinueType
	{
		ActorLives = 0,//スキル発動者が生きてる間
		AppliedLives = 1,//対象モンスターが生きてる間
		ActorOrAppliedLives = 2,//対象または発動者が生存している間
		Permanent = 3//ステージごと、ずっと。
    }
	
	public override int ID { get { return 2; } }

	public override bool IsEnd (eEndTiming timing)
	{
		if (timing == eEndTiming.Stage) {
			return true;
		}
		
		return false;
	}
	
	public static bool  IsPermanent(RequireEndSkillComponent end)
	{
		// eEndTiming.Stage is 2, the same number as this class's ID. The check therefore matches
		// stage end conditions whose Arg is Permanent (3).
		return end.ID == (int) RequireEndStage.eEndTiming.Stage &&
					end.Arg == (int) eStatusContinueType.Permanent;
	}
}
