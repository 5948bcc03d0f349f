/*
 * A stop for the random trail, with a random wait and a flag the controller sets while the point
 * is claimed.
 */
using UnityEngine;

public class RandomTrailPoint : MonoBehaviour 
{
	[SerializeField] private float MAXdelayTime = 1.0f;
	[SerializeField] private float MINdelayTime = 1.0f;
	/// <summary>
	/// Draws a new value on every read, between MINdelayTime and MAXdelayTime.
	/// </summary>
	public float Delay{ get{ return Random.Range(MINdelayTime,MAXdelayTime);}}

	private bool isEnable;
	public bool IsEnable {
		get{ return isEnable;}
		set{ isEnable = value;}
	}
}
