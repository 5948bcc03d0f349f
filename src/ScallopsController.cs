/*
 * Records the types of balls that hit the gimmick. Once KeepBallCount types are stored, it plays
 * an animation and ejects two new balls of each stored type from VomitPosition.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScallopsController : GimmickBaseController {

	private ScallopsModel scallops;

	private List<BallFactory.eBallTag> ballList
		= new List<BallFactory.eBallTag>();

	private GameObject ballParent;
	private AnimationPlayer animationPlayer;

	protected override void Awake ()
	{
		base.Awake ();
		scallops = gimmickModel as ScallopsModel;
		animationPlayer = gameObject.ReliableGetComponent<AnimationPlayer>();
	}

	protected override void OnCollisionBall (BallController ballController)
	{
		// Hits while the list is full, including during ejection, are not recorded. The list
		// empties only when VomitTask finishes.
		if (ballList.Count < scallops.KeepBallCount) {
			ballList.Add(ballController.BallType);
			if(scallops.KeepBallCount<=ballList.Count){
				// Ejected balls go under the same parent as the ball that filled the list.
				ballParent = ballController.transform.parent.gameObject;
				StartCoroutine(VomitTask());
			}
		}
		base.OnCollisionBall (ballController);
	}

	IEnumerator VomitTask(){
		animationPlayer.Play (0);
		yield return new WaitForSeconds(0.5f);
		foreach(var type in ballList){
			for(var i=0;i<2;i++){
				GameObject vomitBall = BallFactory.GetInstance().GetBall((int)type);
				vomitBall.transform.parent = ballParent.transform;
				vomitBall.transform.position = scallops.VomitPosition.transform.position;
				vomitBall.SetActive(true);
				// The horizontal push is 10 to 20, left or right. The vertical push is 30 times
				// Power.
				float x = Random.Range(10.0f,20.0f);
				float dir = Random.Range(0,100)%2==0 ? 1.0f : -1.0f;
				Vector2 force = new Vector2(x*dir,30.0f*scallops.Power);
				vomitBall.rigidbody2D.gravityScale = 2.0f;
				vomitBall.rigidbody2D.AddForce(force);
				yield return new WaitForSeconds(0.1f);
			}
		}
		ballList.Clear ();
	}

}
