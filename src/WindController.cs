/*
 * Pushes bodies inside this object's trigger collider with force on a cycle: WindTime blowing,
 * then WaitTime off, run by a coroutine. The push points from the wind base toward the model's
 * position. When the wind base sits exactly on that position, the wind switches to a magnetic mode
 * that pushes each body straight away from the center. The force falls off with distance from the
 * model's position. Pausing stops the coroutine and effects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WindController : GimmickBaseController
{
	WindModel model;
	
	private List<ParticleSystem> particleSystemList;
	private List<AnimationPlayer> animationPlayerList;

	private Vector2 vec = Vector2.zero;
	private bool wind_Enable = true;
	
	/// <summary>
	/// Kept so StopCoroutine can stop this exact running instance; PauseOff replaces it with a
	/// fresh one.
	/// </summary>
	IEnumerator wind_coroutine;
	/// <summary>
	/// Set in Start when the wind base sits on the model's position; AddForce then aims vec at each
	/// body separately.
	/// </summary>
	private bool IsMagnetic = false;
	
	float Wind_ParticleSpeed = 10.0f;
	float Wind_ParticleMinSpeed = 7.0f;
	float Wind_ColliderBasic = 1.6f;
	/// <summary>
	/// Reference distance for the falloff; the force drops to zero at twice this distance from the
	/// model's position.
	/// </summary>
	float length = 0.0f;
	Transform baseTransform;
	
	protected override void Awake ()
	{
		base.Awake ();
		model = gimmickModel as WindModel;

		// Created here but started only at the end of Start.
		wind_coroutine = WindTask ();
		
		ParticleSystem[] ps = model.WindBase.GetComponentsInChildren<ParticleSystem>();
		AnimationPlayer[] ap = model.WindBase.GetComponentsInChildren<AnimationPlayer>();
		
		particleSystemList = new List<ParticleSystem>(ps);
		animationPlayerList = new List<AnimationPlayer>(ap);
	}
	
	protected override void Start ()
	{
		base.Start ();

		baseTransform = model.gameObject.transform;
		vec = (Vector2)baseTransform.position - (Vector2)model.WindBase.transform.position;
		// Twice the wind base's local offset; for example, a local position of (0,2) gives 4. A
		// zero value falls back to a collider size below.
		length = Vector2.Distance (Vector2.zero, (Vector2)model.WindBase.transform.localPosition) * 2.0f;
		
		// The circle radius is used first; the box width is used only if length is still zero.
		if (model.gameObject.GetComponent<CircleCollider2D> () != null) {
			CircleCollider2D circle = model.gameObject.GetComponent<CircleCollider2D>();
			circle.isTrigger = true;
			if(length == 0.0f) {
				length = circle.radius;
			}
		}
		
		BoxCollider2D box = null;
		if( model.gameObject.GetComponent<BoxCollider2D> () != null) {
			box = model.gameObject.GetComponent<BoxCollider2D>();
			box.isTrigger = true;
			if(length == 0.0f) {
				length = box.size.x;
			}
		}
		
		if (baseTransform.position != model.WindBase.transform.position) {
			vec.Normalize();
		} else {
			IsMagnetic = true;
			vec = Vector2.zero;
		}

		if (IsMagnetic == false) {
			if (0 < particleSystemList.Count) {
				float ParticleSpeed = 7.0f;
				// Example: a box height of 1.6 gives 10, and a height of 0.8 gives 5, which is
				// raised to 7. Since this reads box.size.y, a non-magnetic wind with particles
				// needs a BoxCollider2D.
				ParticleSpeed = Wind_ParticleSpeed * box.size.y / Wind_ColliderBasic;
				if( ParticleSpeed < Wind_ParticleMinSpeed ) {
					ParticleSpeed = Wind_ParticleMinSpeed;
				}
				
				foreach(ParticleSystem item in particleSystemList) {
					item.startSpeed = ParticleSpeed;
				}
			}
		}
		StartCoroutine (wind_coroutine);
	}
	
	protected override void PauseOn ()
	{
		base.PauseOn ();
		// PauseOff starts a fresh cycle after this stop.
		StopCoroutine (wind_coroutine);
		if (0 < particleSystemList.Count) {
			foreach(ParticleSystem item in particleSystemList) {
				item.Stop();
			}
		}
		if (0 < animationPlayerList.Count) {
			foreach(AnimationPlayer item in animationPlayerList) {
				item.Stop();
			}
		}
	}
	
	protected override void PauseOff ()
	{
		base.PauseOff ();
		// Stops the old instance even if it is still running, so two cycles never overlap.
		StopCoroutine (wind_coroutine);
		wind_coroutine = WindTask ();
		StartCoroutine (wind_coroutine);
		if (0 < particleSystemList.Count) {
			foreach(ParticleSystem item in particleSystemList) {
				item.Play();
			}
		}
		if (0 < animationPlayerList.Count) {
			foreach(AnimationPlayer item in animationPlayerList) {
				item.Play(0);
			}
		}
	}
	
	private void OnTriggerEnter2D ( Collider2D other )
	{
		// Enter and Stay both push, so a body is pushed on every physics step it stays inside.
		if( wind_Enable == false || isPauseOn ) {
			return;
		}
		AddForce(other);
	}
	
	private void OnTriggerStay2D ( Collider2D other )
	{
		if( wind_Enable == false || isPauseOn ) {
			return;
		}
		AddForce(other);
	}
	
	private void AddForce(Collider2D other) 
	{
		float power = model.Power;
		float length2 = Vector2.Distance ((Vector2)baseTransform.position, (Vector2)other.transform.position);
		float magnetForce = 0.0f;
		if (length != 0.0f) {
			// This equals 2 minus distance over length: 2 at the center, 1 at length and 0 at
			// twice length. For example, length 4 and distance 2 give 1.5.
			magnetForce = 1.0f + (length - length2) / length;
		} else {
			return;
		}
		
		if (magnetForce < 0.0f) {
			return;
		}
		
		power *= magnetForce;
		
		if (IsMagnetic == true) {
			if (baseTransform.position != other.transform.position) {
				// In magnetic mode vec is rewritten on each contact, so it keeps the direction of
				// the last body handled.
				vec = (Vector2)other.transform.position- (Vector2)baseTransform.position;
				vec.Normalize();
			} else {
				// A body exactly at the center gets no push.
				vec = Vector2.zero;
			}
		}
		if (vec != Vector2.zero) {
			other.gameObject.rigidbody2D.AddForce (vec * power);
		}
	}
	
	private IEnumerator WindTask ()
	{
		while (true) {
			if (isPauseOn == true) {
				yield return null;
				continue;
			}
			// Blow phase: triggers push and effects play for WindTime; then both stop for
			// WaitTime.
			wind_Enable = true;
			if (0 < particleSystemList.Count) {
				foreach(ParticleSystem item in particleSystemList) {
					item.Play();
				}
			}
			if (0 < animationPlayerList.Count) {
				foreach(AnimationPlayer item in animationPlayerList) {
					item.Play(0);
				}
			}
			yield return new WaitForSeconds (model.WindTime);
			if ( 0 < particleSystemList.Count ) {
				foreach(ParticleSystem item in particleSystemList) {
					item.Stop();
				}
			}
			if ( 0 < animationPlayerList.Count ) {
				foreach(AnimationPlayer item in animationPlayerList) {
					item.Stop();
				}
			}
			wind_Enable = false;
			yield return new WaitForSeconds( model.WaitTime );
		}
	}
}
