/*
 * Each frame, writes the name and position of every spawn point from the sibling PinballController
 * into a text mesh built in Awake.
 */
using UnityEngine;

[RequireComponent(typeof(PinballController))]
public class TestSpawnController : MonoBehaviour {

	PinballController pin;
	tk2dTextMesh text;
	// Use this for initialization
	void Awake () {
		pin = GetComponent<PinballController>();

		// The text mesh sits on a new, separate GameObject, with a 1000 character limit and
		// FontManager's LittleFont.
		GameObject o = new GameObject();
		text =o.gameObject.AddComponent<tk2dTextMesh>();
		text.maxChars = 1000;
		text.font = FontManager.GetInstance().LittleFont;
	}
	
	// Update is called once per frame
	void Update () {
		string str = string.Empty;
		
		foreach (SpawnPoint sp in pin.SpawnController.PointLists) {
			str += sp.name+":"+sp.GetPosition()+"\n";
		}

		text.text = str;		
	}
}
