/*
 * Forwards a given instance to the upper background's SetBG and also exposes EnemyTeam.
 */
using UnityEngine;
using Eclair;

public class UpperController : MonoBehaviour
{
	public GameObject EnemyTeam;
	public BGController UpperBG;

	private tk2dBaseSprite sprite;

	public void ChangeBGSprite( GameObject instance )
	{
		UpperBG.SetBG( instance );
	}
}
