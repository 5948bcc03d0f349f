/*
 * Switches two object lists by quality level. High enables both lists, Normal keeps only lowList
 * on, and Low disables both, so normalList objects appear only at High.
 */
using UnityEngine;

public class GameObjectQuality : QualityLevel
{
	[SerializeField]
	private GameObject[] normalList;

	[SerializeField]
	private GameObject[] lowList;

	protected override void SetHighQuality()
	{
		foreach(var v in normalList)
		{
			v.SetActive(true);
		}
		foreach(var v in lowList)
		{
			v.SetActive(true);
		}
	}
	
	protected override void SetNormalQuality()
	{
		foreach(var v in normalList)
		{
			v.SetActive(false);
		}		
		foreach(var v in lowList)
		{
			v.SetActive(true);
		}
	}
	
	protected override void SetLowQuality()
	{
		foreach(var v in normalList)
		{
			v.SetActive(false);
		}		
		foreach(var v in lowList)
		{
			v.SetActive(false);
		}
	}
}
