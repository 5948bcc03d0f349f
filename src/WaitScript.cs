/*
 * Data-only component holding a start wait, a loop flag, a delay and a wait time.
 */
using UnityEngine;

public class WaitScript : MonoBehaviour
{
	public float StartWaitTime;
	public bool IsLoop;
	public float DelayTime;
	public float WaitTime;
}
