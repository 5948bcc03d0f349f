/*
 * Sets to zero the velocity of any body that collides with or enters this object's collider. It
 * acts on every contact, not only balls, and has no pause check.
 */
using UnityEngine;

public class ZeroVelocityController : GimmickBaseController
{
	ZeroVelocityModel model;
		
	protected override void Awake ()
	{
		base.Awake ();
		model = gimmickModel as ZeroVelocityModel;
	}
	
	protected override void Start ()
	{
		base.Start ();
	}
	
	private void OnCollisionEnter2D ( Collision2D other )
	{
		// The other object must carry a Rigidbody2D.
		other.gameObject.rigidbody2D.velocity = Vector2.zero;
	}
	
	private void OnTriggerEnter2D ( Collider2D other )
	{
		other.gameObject.rigidbody2D.velocity = Vector2.zero;
	}
}
