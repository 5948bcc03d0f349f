using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Flies TrailObject from SourcePosition to TargetPosition in Duration seconds along a curve: a
/// sideways shake and an up or down offset, both picked at random per flight, swell to their
/// peak halfway and die out on arrival. The target is read every frame, so the flight lands on a
/// moving target. OnFinishedSimulateEvent runs on arrival.
/// </summary>
public class DamageTrailer : MonoBehaviour
{
	/// <summary>
	/// Object that flies; this object when none is set.
	/// </summary>
	[SerializeField]
	private GameObject trailObject;

	public GameObject SourcePosition;
	public GameObject TargetPosition;

	/// <summary>
	/// Flight time in seconds.
	/// </summary>
	public float Duration = 0.5f;

	/// <summary>
	/// Largest sideways swing, in either direction.
	/// </summary>
	public float ShakePowerMax;

	/// <summary>
	/// Largest up or down swing is twice this value.
	/// </summary>
	public float OffsetPowerMax;

	public Action OnFinishedSimulateEvent;

	public GameObject TrailObject
	{
		get { return trailObject != null ? trailObject : gameObject; }
		set { trailObject = value; }
	}

	/// <summary>
	/// Starts the flight between SourcePosition and TargetPosition; one already under way stops.
	/// Without a source the flight starts where the trail object is.
	/// </summary>
	public void StartSimulate()
	{
		Vector3 from = SourcePosition != null ? SourcePosition.transform.position : TrailObject.transform.position;
		GameObject target = TargetPosition;
		Vector3 lastTarget = target != null ? target.transform.position : from;
		Simulate(from, () =>
		{
			if (target != null)
			{
				lastTarget = target.transform.position;
			}
			return lastTarget;
		});
	}

	/// <summary>
	/// Starts the flight between two fixed points.
	/// </summary>
	public void StartSimulate(Vector3 source, Vector3 target)
	{
		Simulate(source, () => target);
	}

	/// <summary>
	/// Stops the flight where it is; OnFinishedSimulateEvent does not run.
	/// </summary>
	public void Stop()
	{
		StopAllCoroutines();
	}

	private void Simulate(Vector3 from, Func<Vector3> to)
	{
		StopAllCoroutines();
		TrailObject.transform.position = from;
		StartCoroutine(SimulateTask(from, to));
	}

	private IEnumerator SimulateTask(Vector3 from, Func<Vector3> to)
	{
		Transform trail = TrailObject.transform;
		float shakePower = UnityEngine.Random.Range(-ShakePowerMax, ShakePowerMax);
		float offsetPower = UnityEngine.Random.Range(-OffsetPowerMax * 2.0f, OffsetPowerMax * 2.0f);
		float elapsedTime = 0.0f;
		// The first step waits a frame, so a handler set just after the start is still called.
		yield return 0;
		while (true)
		{
			elapsedTime += Time.deltaTime;
			if (Duration <= elapsedTime)
			{
				break;
			}
			float rate = elapsedTime / Duration;
			float swell = Mathf.Sin(rate * Mathf.PI);
			Vector3 position = Vector3.Lerp(from, to(), rate);
			position.x += swell * shakePower;
			position.y += swell * offsetPower;
			trail.position = position;
			yield return 0;
		}
		trail.position = to();

		Action finished = OnFinishedSimulateEvent;
		if (finished != null)
		{
			finished();
		}
	}
}
