/*
 * Places six child anchor objects at the corners and edge midpoints of a square around this
 * object. It then returns one of them by anchor type, or this object itself for any other type.
 */
using UnityEngine;

public class AreaAnchorPoints : MonoBehaviour
{
	public enum eAnchorType
	{
		LeftTop = 0,
		Top,
		RightTop,
		LeftBottom,
		Bottom,
		RightBottom,

		None,

		Custom,
	}

	/// <summary>
	/// Half-width of the square in local units. Each anchor sits this far from the centre on x, y
	/// or both.
	/// </summary>
	const	float	Length = 3.0f;


	[SerializeField]	GameObject	leftTop		= null;
	[SerializeField]	GameObject	top			= null;
	[SerializeField]	GameObject	rightTop	= null;
	[SerializeField]	GameObject	leftBottom	= null;
	[SerializeField]	GameObject	bottom		= null;
	[SerializeField]	GameObject	rightBottom	= null;


	/// <summary>
	/// Overwrites whatever positions the six objects had in the scene, for example LeftTop goes to
	/// (-3, 3) and Bottom to (0, -3). All six fields must be assigned.
	/// </summary>
	void	Awake()
	{
		leftTop.transform.localPosition		= new Vector3(-Length, Length);
		top.transform.localPosition			= new Vector3(0, Length);
		rightTop.transform.localPosition	= new Vector3(Length, Length);
		leftBottom.transform.localPosition	= new Vector3(-Length, -Length);
		bottom.transform.localPosition		= new Vector3(0, -Length);
		rightBottom.transform.localPosition	= new Vector3(Length, -Length);
	}

	public GameObject GetAnchorPointObject(eAnchorType type)
	{
		switch (type)
		{
			case eAnchorType.LeftTop:
				return leftTop;
			case eAnchorType.Top:
				return top;
			case eAnchorType.RightTop:
				return rightTop;
			case eAnchorType.LeftBottom:
				return leftBottom;
			case eAnchorType.Bottom:
				return bottom;
			case eAnchorType.RightBottom:
				return rightBottom;

			// None, Custom and any other value return this object's own GameObject, which is the
			// square's centre.
			default:
				return gameObject;
		}
	}
}
