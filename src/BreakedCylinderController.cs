/*
 * Each ball hit lowers the model's breakEndurance; once it reaches zero it is held at zero and
 * hideObject is turned off. With the default of 3, the third hit hides the object.
 */
using UnityEngine;

public class BreakedCylinderController : GimmickBaseController {

	private BreakedCylinderModel cylinder;

	protected override void Awake()
	{
		cylinder = gimmickModel as BreakedCylinderModel;
		base.Awake();
	}

	protected override void OnCollisionBall(BallController ballController)
	{
		cylinder.breakEndurance --;

		if(cylinder.breakEndurance <= 0)
		{
			cylinder.breakEndurance = 0;
			cylinder.hideObject.SetActive(false);
		}

		base.OnCollisionBall(ballController);
	}
}
