/*
 * Pressing A calls an empty CheckNG; the word list starts empty with room reserved for 60000
 * entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class NGTest : MonoBehaviour {

	List<string>ngWords= new List<string>(60000);

	public string name = "ゲンナマ";
	void Start() {
		
	}
	
	void Update() {
		if (Input.GetKeyDown(KeyCode.A)) {
			CheckNG();
		}
	}

	void CheckNG() {
	}
}
