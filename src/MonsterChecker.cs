/*
 * Subscribes to the tk2dButton's press event on Awake; the handler does nothing.
 */
using UnityEngine;

public class MonsterChecker : MonoBehaviour {


	[SerializeField]
	tk2dButton button;

	private void Awake() {
		button.ButtonPressedEvent += OnPressedButton;
	}

	void OnPressedButton(tk2dButton button) {

	}
	
}
