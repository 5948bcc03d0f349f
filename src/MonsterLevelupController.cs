/*
 * Shows the gains from a level-up as signed text; example: SetParams(2, 30, 15) shows "+2", "+30"
 * and "+15".
 */
using UnityEngine;

public class MonsterLevelupController : MonoBehaviour
{
	[SerializeField] tk2dTextMesh levelText;
	[SerializeField] tk2dTextMesh hpText;
	[SerializeField] tk2dTextMesh attackText;

	public void SetParams(int plusLevel, int plusHP, int plusAttack)
	{
		levelText.text = "+" + plusLevel;
		hpText.text = "+" + plusHP;
		attackText.text = "+" + plusAttack;
	}
}
