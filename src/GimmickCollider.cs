/*
 * Forwards collisions and trigger entries on this object's 2D collider to the
 * GimmickBaseController on GimmickRoot, which Start looks up, so child colliders can feed one
 * gimmick.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class GimmickCollider : MonoBehaviour
{

	public GameObject GimmickRoot;
	GimmickBaseController gimmickBase;


	// Use this for initialization
	void Start()
	{
		gimmickBase = GimmickRoot.GetComponent<GimmickBaseController>();
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		gimmickBase.OnCollisionEvent(other.gameObject);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		gimmickBase.OnCollisionEvent(other.gameObject);
	}
}
