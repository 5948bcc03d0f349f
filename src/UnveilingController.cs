/*
 * Shows a monster's name, a row of blocks equal to its rarity, and an effect prefab chosen by that
 * rarity under rareParent. Each call to SetMonster replaces the previous effect. Disable destroys
 * the objects in disableList and sets a flag. After that, SetMonster only removes the old effect.
 */
using UnityEngine;

public class UnveilingController : MonoBehaviour {

	[SerializeField]
	UISubViewPrefabList list;

	[SerializeField]
	GameObject[] rareEffect;

	[SerializeField]
	GameObject rareParent;

	[SerializeField]
	tk2dTextMesh monsterName;

	[SerializeField]
	GameObject[] disableList;

	GameObject instance;

	bool isExecDisable = false;
	LayouterScheduller layouterScheduller;

	void Awake() {
		layouterScheduller = GetComponent<LayouterScheduller> ();
	}

	/// <summary>
	/// Rarity picks the effect: 5 or more uses rareEffect[3], 4 uses [2], 3 uses [1], and anything
	/// lower uses [0]. So rareEffect needs at least four entries.
	/// </summary>
	public void SetMonster(int rare, string name) {
		if(instance != null) {
			Destroy(instance);
		}

		if (isExecDisable) {
			return;		// こいつ事態が消えるから
		}

		if(monsterName != null) {
			monsterName.text = name;
		}

		if(list != null) {
			list.blockCount = rare;
			list.Clear();
			list.Create(rare);
		}

		if(5 <= rare) {
			instance = Instantiate(rareEffect[3]) as GameObject;
		} else if(4 <= rare) {
			instance = Instantiate(rareEffect[2]) as GameObject;
		} else if(3 <= rare) {
			instance = Instantiate(rareEffect[1]) as GameObject;
		} else {
			instance = Instantiate(rareEffect[0]) as GameObject;
		}
		instance.AdoptedChild(rareParent);
	}

	public void Disable() {

		// With no disableList, the flag is not set, so SetMonster keeps working.
		if (disableList == null) {
			return;
		}

		isExecDisable = true;
		foreach (GameObject go in disableList) {
			Destroy (go);
		}
	}
}
