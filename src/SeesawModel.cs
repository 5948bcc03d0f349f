/*
 * Settings for the seesaw: starting direction, the board and shadow objects, and the initial tilt.
 * Awake adds its controller.
 */
using UnityEngine;

public class SeesawModel : GimmickBaseModel {

	/// <summary>
	/// The direction of the seesaw.
	/// </summary>
	public enum eDirection
	{
		ToLeft = 0,
		ToRight,
	}
	public eDirection Direction;
	public GameObject SeesawObject;
	public GameObject SeesawShadowObject;

	public float firstRotate = 30.0f;

	protected override void Awake ()
	{
		base.Awake ();
		gameObject.AddComponent<SeesawController>();
	}
	/// <summary>
	/// gimmickDataから値をセット.
	/// </summary>
	/// <param name="source">Source.</param>
	public override void CopyParams (GimmickBaseModel source)
	{
		var m = source as SeesawModel;
		// Only Direction is copied here; firstRotate and the objects keep this instance's values.
		Direction = m.Direction;
		base.CopyParams (source);
	}
}
