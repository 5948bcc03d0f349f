/*
 * Stores whether the gate starts open and attaches OpenGateController on wake.
 */
using UnityEngine;

public class OpenGateModel : GimmickBaseModel {
	public bool IsOpenStart = true;

	protected override void Awake()
	{
		base.Awake();

		gameObject.AddComponent<OpenGateController>();
	}
}
