using UnityEngine;

/// <summary>
/// Shows a monster's plus (改造) value as "+N"; the display is hidden when the monster has no
/// plus.
/// </summary>
public class MonsterPlusController : MonoBehaviour
{
	[SerializeField]
	private GameObject plusRoot = null;

	[SerializeField]
	private tk2dTextMesh plusText = null;

	public void SetMonster(MonsterModel monster)
	{
		if (0 < monster.Plus)
		{
			plusRoot.SetActive(true);
			plusText.text = "+" + monster.Plus;
		}
		else
		{
			plusRoot.SetActive(false);
		}
	}
}
