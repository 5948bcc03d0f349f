/*
 * On each turn update, the controller spawns a ball from the factory at a marker object. It spawns
 * once at the base marker chosen by turn count modulo 4, and once more at every extra marker whose
 * configured turn equals the count. Each marker is activated before the ball is placed on it.
 */
using UnityEngine;
using System.Collections;

public class UpdateTurnController : GimmickBaseController
{
	UpdateTurnModel model;
	
	protected override void Awake ()
	{
		base.Awake ();
		model = gimmickModel as UpdateTurnModel;
		
	}
	public override void UpdateTurn (int turnCount)
	{
		// Example: turn 6 uses base marker 2; an empty slot spawns nothing.
		int turn = turnCount % 4;
		if (model.base_GimmickObjects[turn] != null)
		{
			GimmickAction (model.base_GimmickObjects[turn]);
		}
		
		// set_Turn and turn_GimmickObject are paired by index, and each matching entry spawns its
		// own ball.
		for(int i=0; i<model.set_Turn.Length; i++) {
			if(model.set_Turn[i] == turnCount) {
				GimmickAction (model.turn_GimmickObject[i]);
			}
		}
		base.UpdateTurn (turnCount);
	}
	
	private IEnumerator ActiveGimmick (GameObject base_obj)
	{
		base_obj.SetActive (true);
		GameObject obj;
		obj = AbstractFactory<BallFactory>.GetInstance().GetBall (1);
		obj.SetActive (true);
		obj.transform.position = base_obj.transform.position;
		// Sets gravity on for the spawned ball.
		obj.rigidbody2D.gravityScale = 1;

		yield return 0;

		base_obj.SetActive (false);
	}
	
	private void GimmickAction (GameObject base_obj)
	{
		base_obj.SetActive (true);
		
		GameObject obj;
		obj = AbstractFactory<BallFactory>.GetInstance().GetBall (1);
		obj.SetActive (true);
		obj.transform.position = base_obj.transform.position;
		obj.rigidbody2D.gravityScale = 1;
	}
}
