/*
 * Each LateUpdate, in edit mode too, moves this object's local position onto one of nine anchor
 * points on the bounds of the sliced sprite's main mesh. The point comes from the bounds' center,
 * with the extents added or subtracted on each axis. The Anchor property changes which point is
 * used from the next LateUpdate on.
 */
using UnityEngine;

[ExecuteInEditMode]
public class tk2dSlicedSpriteAnchor : MonoBehaviour
{
	/// <summary>
	/// Must be set in the inspector, because LateUpdate reads it without a null check.
	/// </summary>
	[SerializeField] tk2dSlicedSprite slicedSprite = null;
	Transform thisTransform;
	
	[SerializeField] tk2dBaseSprite.Anchor anchorPoint = tk2dBaseSprite.Anchor.MiddleCenter;
		
	void Awake()
	{
		// Cached in Awake so LateUpdate does not fetch the transform every frame.
		thisTransform=gameObject.transform;
	}
	
	void OnEnable()
	{
	}
	
	void LateUpdate()
	{
		// Example: with center (0,0) and extents (50,20), LowerLeft gives (−50,−20), UpperCenter
		// (0,20) and MiddleRight (50,0). z is always 0 because each case uses the two-argument
		// Vector3 constructor.
		var bounds=slicedSprite.MainMesh.bounds;
		// An anchor value that matches none of these cases leaves the position unchanged.
		switch(anchorPoint)
		{
			case tk2dBaseSprite.Anchor.LowerLeft:
				Vector3 localPositionLowerLeft = new Vector3(bounds.center.x-bounds.extents.x,bounds.center.y-bounds.extents.y);
				thisTransform.localPosition = localPositionLowerLeft;
				break;
			case tk2dBaseSprite.Anchor.LowerCenter:
				Vector3 localPositionLowerCenter = new Vector3(bounds.center.x,bounds.center.y-bounds.extents.y);
				thisTransform.localPosition = localPositionLowerCenter;
				break;
			case tk2dBaseSprite.Anchor.LowerRight:
				Vector3 localPositionLowerRight = new Vector3(bounds.center.x+bounds.extents.x,bounds.center.y-bounds.extents.y);
				thisTransform.localPosition = localPositionLowerRight;
				break;
			case tk2dBaseSprite.Anchor.MiddleLeft:
				Vector3 localPositionMiddleLeft = new Vector3(bounds.center.x-bounds.extents.x,bounds.center.y);
				thisTransform.localPosition = localPositionMiddleLeft;
				break;
			case tk2dBaseSprite.Anchor.MiddleCenter:
				Vector3 localPositionMiddleCenter = new Vector3(bounds.center.x,bounds.center.y);
				thisTransform.localPosition = localPositionMiddleCenter;
				break;
			case tk2dBaseSprite.Anchor.MiddleRight:
				Vector3 localPositionMiddleRight = new Vector3(bounds.center.x+bounds.extents.x,bounds.center.y);
				thisTransform.localPosition = localPositionMiddleRight;
				break;
			case tk2dBaseSprite.Anchor.UpperLeft:
				Vector3 localPositionUpperLeft = new Vector3(bounds.center.x-bounds.extents.x,bounds.center.y+bounds.extents.y);
				thisTransform.localPosition = localPositionUpperLeft;
				break;
			case tk2dBaseSprite.Anchor.UpperCenter:
				Vector3 localPositionUpperCenter = new Vector3(bounds.center.x,bounds.center.y+bounds.extents.y);
				thisTransform.localPosition = localPositionUpperCenter;
				break;		
			case tk2dBaseSprite.Anchor.UpperRight:
				Vector3 localPositionUpperRight = new Vector3(bounds.center.x+bounds.extents.x,bounds.center.y+bounds.extents.y);
				thisTransform.localPosition = localPositionUpperRight;
				break;
		}
	}
	
	public tk2dBaseSprite.Anchor Anchor
	{
		get { return anchorPoint; }
		set { anchorPoint = value; }
	}
}
