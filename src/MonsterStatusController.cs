/*
 * Shows a monster's name and its HP as runtime over master value on two tk2d text meshes.
 */
using UnityEngine;

public class MonsterStatusController : MonoBehaviour {
	[SerializeField]
	tk2dTextMesh nameText;

	[SerializeField]
	tk2dTextMesh hpText;

	public void Initialize(MonsterController mc) {
		nameText.text = mc.Status.Name;
		SetHPText(mc);
	}

	void SetHPText(MonsterController mc) {
		// For example, runtime HP 35 and master HP 120 display as "35/120".
		hpText.text = string.Format("{0}/{1}", mc.Status.RuntimeStatus.HP, mc.Status.MasterStatus.HP);
	}


}
