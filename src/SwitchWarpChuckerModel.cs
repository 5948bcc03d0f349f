/*
 * Holds the two warp targets and attaches the alternating warp controller on Awake.
 */
using UnityEngine;

public class SwitchWarpChuckerModel : GimmickBaseModel
{
	public GameObject Pair1;
	public GameObject Pair2;
	
	protected override void Awake ()
	{
		base.Awake ();
		gameObject.AddComponent<SwitchWarpChuckerController>();
	}
}
