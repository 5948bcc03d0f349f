/*
 * Holds WaitTime, the seconds the gate stays open, and adds an OpenGateOnTimeController in Awake;
 * CopyParams copies WaitTime and then the shared fields.
 */
using UnityEngine;

public class OpenGateOnTimeModel : GimmickBaseModel
{

	public float WaitTime = 1.0f;

	protected override void Awake()
	{
		base.Awake();
		gameObject.AddComponent<OpenGateOnTimeController>();
	}

	public override void CopyParams(GimmickBaseModel source)
	{
		OpenGateOnTimeModel mod = source as OpenGateOnTimeModel;
		WaitTime = mod.WaitTime;
		base.CopyParams(source);
	}
}
