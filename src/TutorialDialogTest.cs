/*
 * On Awake, instantiates each sample container, builds its PrefabContainer and keeps them in
 * order. Show, run from the inspector menu, opens a tutorial dialog for the container at index
 * page with an empty callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialDialogTest : MonoBehaviour {

	[SerializeField]
	GameObject[] sampleContaineres;

	[SerializeField]
	int page;

	List<PrefabContainer> instances = new List<PrefabContainer>();

	private void Awake() {
		foreach (GameObject go in sampleContaineres) {
			GameObject o = Instantiate(go) as GameObject;
			PrefabContainer p = o.GetComponent<PrefabContainer>();
			p.Build();
			instances.Add(p);
		}
	}
	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(2);
	}
	
	[ContextMenu("Show")]
	public void Show() {
		// page must lie between 0 and the number of instances minus one, or the list index throws.
		DialogManager.GetInstance().ShowTutorialDialog(instances[page], () => {
			
			
		});
	}


}
