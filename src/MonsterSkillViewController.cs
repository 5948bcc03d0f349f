using UnityEngine;

/// <summary>
/// Skill page of a team member card: the monster's skill name, its cost at the monster's skill
/// rank and its description, or the no-skill text when the monster has none.
/// </summary>
public class MonsterSkillViewController : MonoBehaviour
{
	[SerializeField]
	private tk2dTextMesh skillNameText = null;

	[SerializeField]
	private tk2dTextMesh skillCostText = null;

	[SerializeField]
	private tk2dTextMesh skillInfoText = null;

	public void SetMonster(MonsterModel monster)
	{
		SkillModelMaster skillModel = AbstractFactory<SkillFactory>.GetInstance().GetSkillMaster(monster.SkillID);
		if (skillModel != null)
		{
			skillNameText.text = skillModel.Name;
			skillCostText.text = MonsterSkillRankMaster.GetSkillCost(skillModel.Cost, monster.SkillRank, skillModel.SkillRank).ToString();
			skillInfoText.text = AbstractManager<MessageManager>.GetInstance().GetSkillMessage(skillModel.MessageID).Replace("<br>", string.Empty);
		}
		else
		{
			skillNameText.text = AbstractManager<LocalizedTextManager>.GetInstance().GetText("SKILL_NONE");
			skillCostText.text = string.Empty;
			skillInfoText.text = string.Empty;
		}
	}
}
