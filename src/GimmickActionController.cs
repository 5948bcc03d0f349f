/*
 * On each ball collision, runs the base collision handling and then fires the ActionEvent of the
 * GimmickAction found on the model's ActionObject.
 */
using UnityEngine;

public class GimmickActionController : GimmickBaseController
{
	
	private GimmickActionModel actionModel;
	private GimmickAction gAction;

	protected override void Awake()
	{
		base.Awake();
		
		actionModel = gimmickModel as GimmickActionModel;
		// Looked up once here; if ActionObject carries no GimmickAction, collisions only run the
		// base handling.
		gAction = actionModel.ActionObject.GetComponent<GimmickAction>();

		if( gAction != null ){

		}
	}
	
	protected override void Start()
	{
		base.Start();
	}

	protected override void OnCollisionBall( BallController ballController )
	{
		base.OnCollisionBall( ballController );

		if( gAction != null ){
			// A null delegate throws here, so ActionEvent must already be assigned by another
			// component.
			gAction.ActionEvent();
		}
	}
}
