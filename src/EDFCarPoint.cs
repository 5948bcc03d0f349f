/*
 * Marker component that exposes a left or right car direction, set in the inspector, as read-only.
 */
using UnityEngine;

public class EDFCarPoint : MonoBehaviour {
	public enum eCarDirection
	{
		Left,
		Right
	}

	[SerializeField]
	eCarDirection carDirection;

	public eCarDirection Direction { get { return carDirection;} }
}
