/*
 * Data-only component: a target object, a wait time and a start flag.
 */
using UnityEngine;

public class WaitGimmickScript : MonoBehaviour
{
	public GameObject TargetObject;
	public float WaitTime;

	private bool isStart;
	public bool IsStart {
		get{ return isStart;}
		set{ isStart = value;}
	}


}
