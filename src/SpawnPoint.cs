/*
 * Caches its 2D position on wake and hides its child tk2d sprites. GetPosition returns that cached
 * value with z 0, so later moves of the object do not show up.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
	private Vector2 position;

	private	void Awake()
	{
		position = (Vector2)gameObject.transform.position;
		var sprites = gameObject.GetComponentsInChildren<tk2dBaseSprite>();
		foreach(var sprite in sprites)
			sprite.gameObject.SetActive(false);
	}

	public Vector3 GetPosition() { return position; }
}
