using UnityEngine;
using System.Collections;

public class LineTest : MonoBehaviour {

	void Start () {
		StartCoroutine(OpenLineTask());
	}
	
	void Update () {
	
	}

	IEnumerator OpenLineTask() {
		while (true) {
			if (Input.GetMouseButtonDown(0)) {
				Application.OpenURL("line://msg/text/");
			}
			yield return 0;
		}

	}
}
