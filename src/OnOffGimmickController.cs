/*
 * Toggles between an on object and an off object each time a ball hits the gimmick, and keeps the
 * current state in the model's OnOff field. Awake shows whichever object matches the model's
 * starting state, and either object may be left unset.
 */
using UnityEngine;

public class OnOffGimmickController : GimmickBaseController {

	private OnOffGimmickModel onOffModel;
	private GameObject onObject;
	private GameObject offObject;
//------------
	protected override void Awake () 
	{
		base.Awake();

		onOffModel = gimmickModel as OnOffGimmickModel;
		onObject = onOffModel.OnObject;
		offObject = onOffModel.OffObject;

		// Any value other than Off is treated as On.
		if(onOffModel.OnOff == OnOffGimmickModel.eOnOff.Off)
		{
			if(onObject != null)		onObject.SetActive(false);
			if(offObject != null)		offObject.SetActive(true);
		}
		else
		{
			if(onObject != null)		onObject.SetActive(true);
			if(offObject != null)		offObject.SetActive(false);
		}
	}
//------
	protected override void OnCollisionBall(BallController ballController)
	{
		if(onOffModel.OnOff == OnOffGimmickModel.eOnOff.On)
		{
			if(onObject != null)		onObject.SetActive(false);
			if(offObject != null)		offObject.SetActive(true);
			
			onOffModel.OnOff = OnOffGimmickModel.eOnOff.Off;
		}
		else
		{
			if(onObject != null)		onObject.SetActive(true);
			if(offObject != null)		offObject.SetActive(false);

			onOffModel.OnOff = OnOffGimmickModel.eOnOff.On;
		}

		// The base hit handling runs after the model's state has already flipped.
		base.OnCollisionBall(ballController);
	}

}
