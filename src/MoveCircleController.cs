/*
 * Moves MoveObject along an ellipse in its parent's space, recomputing its local position each
 * FixedUpdate from two phase timers with separate x and y periods. IsRight negates y and, when
 * Radius_X is positive, also the x angle. If DirectionObject is set, the object is also turned
 * toward it each step.
 */
using UnityEngine;
using System;

/*
	円で移動	
*/

public class MoveCircleController : GimmickBaseController
{
	private MoveCircleModel model;

	private Transform moveTransform;
	private Transform dirTransform;

	float time_x = 0;
	float time_y = 0;
	Vector3 pos = Vector3.zero;

	protected override void Awake()
	{
		base.Awake();
		model = gimmickModel as MoveCircleModel;

		// Angle 0 places the object at (Radius_X, 0) before the first step.
		float x = model.Radius_X * Mathf.Cos(0 * Mathf.Deg2Rad);
		float y = model.Radius_Y * Mathf.Sin(0 * Mathf.Deg2Rad);
		pos.x = x;
		if (model.IsRight)
		{
			y = y * -1;
		}
		pos.y = y;
		moveTransform = model.MoveObject.transform;
		moveTransform.localPosition = pos;

		if (model.DirectionObject != null)
		{
			dirTransform = model.DirectionObject.transform;
		}

		SeekTimeScript seek = gameObject.GetComponent<SeekTimeScript>();
		if (seek != null)
		{
			// SeekTime must hold at least two entries: the x phase first, then the y phase.
			this.time_x = seek.SeekTime[0];
			this.time_y = seek.SeekTime[1];
		}
	}

	protected override void Start()
	{
		base.Start();
		// Placing the object once here means it is positioned before the first FixedUpdate.
		MoveCalc();
	}

	void FixedUpdate()
	{
		if (isPauseOn)
		return;
		MoveCalc();
	}

	void MoveCalc()
	{
		if (isPauseOn)
			return;
		
		pos = moveTransform.localPosition;
		// For example, X_RotationTime 2 and time_x 0.5 give an angle of 90°.
		float angle = Mathf.Lerp(0, 360, time_x / model.X_RotationTime);
		if (model.IsRight && 0.0f < model.Radius_X)
		{
			angle = angle * -1;
		}
		
		// 指定方向に傾ける
		if (model.DirectionObject != null)
		{
			Vector3 direction = dirTransform.position - moveTransform.position;
			direction.Normalize();
			Quaternion q = Quaternion.FromToRotation(Vector3.up, direction);
			q.x = 0;
			q.y = 0;
			moveTransform.localRotation = q;
		}

		float x1 = model.Radius_X * Mathf.Cos(angle * Mathf.Deg2Rad);
		float y1 = model.Radius_Y * Mathf.Sin(Mathf.Lerp(0, 360, time_y / model.Y_RotationTime) * Mathf.Deg2Rad);
		pos.x = x1;
		if (model.IsRight)
		{
			y1 = y1 * -1;
		}
		pos.y = y1;
		moveTransform.localPosition = pos;

		// Subtracting the period instead of zeroing keeps the overshoot, so the motion does not
		// drift.
		time_x += Time.deltaTime;
		time_y += Time.deltaTime;
		if (model.X_RotationTime < time_x)
		{
			time_x -= model.X_RotationTime;
		}
		if (model.Y_RotationTime < time_y)
		{
			time_y -= model.Y_RotationTime;
		}
	}
}
