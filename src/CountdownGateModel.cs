/*
 * Stores the gate's open and close waits in seconds and attaches CountdownGateController on wake.
 */
using UnityEngine;

public class CountdownGateModel : GimmickBaseModel {

	public float OpenTime = 1.5f;
	public float CloseTime = 0.5f;
	
	protected override void Awake ()
	{
		base.Awake ();
		gameObject.AddComponent<CountdownGateController>();
	}
}
