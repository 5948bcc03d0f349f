/*
 * Shows one localized tip from the keys UNDER_TEXT_001 to UNDER_TEXT_250, picked at random without
 * repeats. A tip is taken out of the pool when picked, and the pool refills once it is empty. A
 * new tip is picked only in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnderBarController : MonoBehaviour {

	[SerializeField]
	tk2dTextMesh mainText;

	const int MAX_TEXT = 250;

	List<int> showIndicies;
	void Awake() {
		ResetList();
	}

	void Start() {
		UpdateText();
	}

	void ResetList() {
		showIndicies = new List<int>();
		for(int i = 0;i < MAX_TEXT;++i) {
			showIndicies.Add(i+1);
		}
	}

	void UpdateText() {
		int i = Random.Range(0, showIndicies.Count);

		int index = showIndicies[i];
		showIndicies.RemoveAt(i);

		if(showIndicies.Count <= 0) {
			ResetList();
		}

		// The index is zero-padded to three digits, so 7 becomes UNDER_TEXT_007.
		string key = string.Format("UNDER_TEXT_{0:000}", index);
		mainText.text = LocalizedTextManager.GetLocalizedText(key);
	}


}
