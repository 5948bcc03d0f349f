/*
 * Resolves two layer numbers in Awake into static fields that other code reads, and moves
 * Ball-tagged colliders entering the trigger onto the Ball layer.
 */
using UnityEngine;

public class PinballFilter : MonoBehaviour {
	public static int BallLayer;
	public static int DefaultLayer;

	void Awake() {
		BallLayer = LayerMask.NameToLayer("Ball");
		DefaultLayer = LayerMask.NameToLayer("Ignore Raycast");
	}
	public void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Ball") {
			other.gameObject.layer = BallLayer;
		}
	}
}
