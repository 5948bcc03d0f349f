/*
 * Holds four per-turn base markers plus a list of specific turns with their markers, and attaches
 * the turn controller on Awake.
 */
using UnityEngine;

public class UpdateTurnModel : GimmickBaseModel
{
	public GameObject[] base_GimmickObjects = new GameObject[4];
	public int[] set_Turn;
	public GameObject[] turn_GimmickObject;

	protected override void Awake ()
	{
		base.Awake ();
		gameObject.AddComponent<UpdateTurnController>();
	}
	
		public override void CopyParams ( GimmickBaseModel source )
	{
		UpdateTurnModel parm = source as UpdateTurnModel;
		// These fields are assigned before base.CopyParams runs.
		base_GimmickObjects = parm.base_GimmickObjects;
		set_Turn = parm.set_Turn;
		turn_GimmickObject = parm.turn_GimmickObject;
		base.CopyParams (source);
	}
}
