/*
 * Multiplies the velocity and gravity scale of whatever touches the gimmick by the model's two
 * factors, on solid contacts and on trigger entries alike. Each contact multiplies again, so two
 * entries with VelocityScale 0.5 leave a quarter of the speed.
 */
using UnityEngine;

public class ChangeVelocityController : GimmickBaseController
{
	private ChangeVelocityModel cv_model;
	
	protected override void Awake()
	{
		base.Awake();
		cv_model = gameObject.GetComponent<ChangeVelocityModel>();
	}
	
	protected override void Start()
	{
		base.Start ();
	}
	
	// 衝突時
	void OnCollisionEnter2D(Collision2D other)
	{	
	    other.gameObject.rigidbody2D.velocity = cv_model.VelocityScale * other.gameObject.rigidbody2D.velocity;
	    other.gameObject.rigidbody2D.gravityScale = cv_model.GravityScale * other.gameObject.rigidbody2D.gravityScale;
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{	
	    other.gameObject.rigidbody2D.velocity = cv_model.VelocityScale * other.gameObject.rigidbody2D.velocity;
	    other.gameObject.rigidbody2D.gravityScale = cv_model.GravityScale * other.gameObject.rigidbody2D.gravityScale;
	}
}
