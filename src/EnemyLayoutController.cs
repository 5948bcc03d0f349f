/*
 * Maps a one-based id to a parent object: ids up to 6 use Alignment, higher ids use HalfAlignment.
 */
using UnityEngine;

public class EnemyLayoutController : MonoBehaviour
{
	private const int ShiftIndex = 6;
	
	public GameObject[] Alignment;
	public GameObject[] HalfAlignment;

	public GameObject GetParentObject( int id )
	{
		id = Mathf.Max( 0, id = id - 1 );
		if( id < ShiftIndex ){ return Alignment[ id ]; }

		return HalfAlignment[ id - ShiftIndex ];
	}
}
