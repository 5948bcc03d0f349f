/*
 * Computes the attack bonus for a plus level by passing a gamma rate and half the base attack to
 * GammaHelper.
 */
using UnityEngine;

public class MonsterPlusHelper
{
	public static int GetPlusAttack( int plus, int srcAttack )
	{
		if ( plus == 0 )
		{
			return 0;
		}
		
		float rate = GammaHelper.GetGammaRate( plus, 300 );
		if ( plus == 1 )
		{
			rate = 0.005f;
		}
		
		int atk = GammaHelper.GetGammaValue( rate, 0.6f, Mathf.CeilToInt( Utility.RoundUp( srcAttack * 0.5f, 1 ) ) );
		// Any nonzero plus yields at least 1.
		if ( atk <= 0 )
		{
			return 1;
		}
		
		return atk;
	}
}
