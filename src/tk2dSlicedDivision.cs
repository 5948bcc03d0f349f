/*
 * Every frame, sets the dimensions of the tk2dSlicedSprite on the same object to the public x and
 * y values.
 */
using UnityEngine;

public class tk2dSlicedDivision : MonoBehaviour
{
	public float x,y;
	tk2dSlicedSprite sprite;

	void Start ()
	{
		sprite = gameObject.GetComponent<tk2dSlicedSprite>();
	}

	void Update ()
	{
		sprite.dimensions = new Vector2(x,y);
	}
}
