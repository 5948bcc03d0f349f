/*
 * A trail stop whose Delay is a fixed wait set in the inspector.
 */
using UnityEngine;

public class TrailPoint : MonoBehaviour 
{
	[SerializeField] private float delayTime = 1.0f;
	public float Delay{ get{ return delayTime;}}
}
