/*
 * A stop on the hit trail, holding an enabled flag and a randomized hit requirement.
 */
using UnityEngine;

public class HitTrailPoint : MonoBehaviour {

	private bool isEnable;

	public int HitCount{
		get{
			// The +1 makes MAXHitCount inclusive, because the integer Random.Range excludes its
			// upper bound.
			return Random.Range( MINHitCount, MAXHitCount + 1 );
		}
	}

	[SerializeField]
	private int MAXHitCount = 1;

	[SerializeField]
	private int MINHitCount = 1;
	
	public bool IsEnable{
		get{ return isEnable; }
		set{ isEnable = value; }
	}

}
