/*
 * Each ball hit spawns a ball of the same type from BallFactory at the hit ball's position. The
 * copy gets the same gravity scale and the hit ball's velocity with x negated, and its x scale is
 * flipped. The copy's ID is kept in collideBallIDList until the copy is released.
 */
using UnityEngine;
using System.Collections.Generic;


/*
	鏡
	ボールは鏡に左右反対で反射します
	 * */
public class MirrorController : GimmickBaseController
{
	private MirrorModel model;

	protected override void Awake()
	{
		base.Awake();
		model = gimmickModel as MirrorModel;
	}

	protected override void Start()
	{
		base.Start();
	}

	protected override void OnCollisionBall(BallController ballController)
	{
		base.OnCollisionBall(ballController);

		// ボールを複製して、反射方向を調整する
		GameObject g = AbstractFactory<BallFactory>.GetInstance().GetBall((int)ballController.BallType);
		BallController copyBallController = g.GetComponent<BallController>();
		g.SetActive(true);

		// 反射させるオブジェクトの上に
		g.transform.localPosition = ballController.gameObject.transform.position;
		// The copy is parented to MirrerPoint only briefly and detached again before the method
		// ends.
		g.transform.parent = model.MirrerPoint.gameObject.transform;

		// 重力
		g.rigidbody2D.gravityScale = ballController.gameObject.rigidbody2D.gravityScale;
		
		// 左右反転
		Vector3 scale = model.MirrerPoint.transform.localScale;
		scale.x *= -1;

		// 左右反転させて移動させる
		Vector2 velocity = ballController.gameObject.rigidbody2D.velocity;
		velocity.x *= -1;
		
		g.rigidbody2D.velocity = velocity;
		// MirrerPoint's negated x scale is written back and kept, so its sign alternates with each
		// hit.
		model.MirrerPoint.transform.localScale = scale;

		// The entry is removed by OnReleaseBall, which ties its lifetime to the copy.
		collideBallIDList.Add(copyBallController.InstanceId);
		copyBallController.OnReleaseBall = (int ballID) =>
		{
			collideBallIDList.Remove(ballID);
		};
		
		g.transform.parent = null;
		scale = g.transform.localScale;
		scale.x *= -1;
		g.transform.localScale = scale;
	}
}
