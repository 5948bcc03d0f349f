/*
 * Holds the warp target Pair and attaches the one-way warp controller.
 */
using UnityEngine;

public class WarpChuckerModel : GimmickBaseModel
{
	public GameObject Pair;

	protected override void Awake ()
	{
		base.Awake ();
		gameObject.AddComponent<WarpChuckerController>();
	}
}
