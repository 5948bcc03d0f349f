using UnityEngine;
using System.Collections;

/// <summary>
/// Takes the sortie view controller from a prefab instance, then after 0.4 seconds sets normal
/// dungeon data on it and shows it.
/// </summary>
public class SoriteTest : MonoBehaviour {
	
	[SerializeField]
	UISubViewPrefab prefab;

	SortieToDungeonViewController sortie;

	// Use this for initialization
	void Start () {
		sortie = prefab.Instance.GetComponent<SortieToDungeonViewController>();
		StartCoroutine(t());

	}

	IEnumerator t() {
		yield return new WaitForSeconds(0.4f);
		sortie.SetDungeonData(eDungeonTypeMaster.Normal, 1, 0);
		sortie.Show(null);
	}
}
