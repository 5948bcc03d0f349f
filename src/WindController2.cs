/*
 * Blows wind from the wind base toward the model's TargetPoint, pushing bodies in this object's
 * trigger collider. It alternates WindTime on and WaitTime off. Timing runs in Update from an
 * accumulated time, not a coroutine, so a SeekTimeScript can start it partway through the cycle.
 * Pausing freezes the timer and stops the effects. The force falls off with distance from the wind
 * base.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WindController2 : GimmickBaseController
{
	WindModel2 model;
	
	private List<ParticleSystem> particleSystemList;
	private List<AnimationPlayer> animationPlayerList;
	
	private Vector2 vec = Vector2.zero;
	private bool wind_Enable = true;
	IEnumerator wind_coroutine;
	
	float Wind_ParticleSpeed = 10.0f;
	float Wind_ParticleMinSpeed = 7.0f;
	float Wind_ColliderBasic = 1.6f;
	float length = 0.0f;
	/// <summary>
	/// Seconds spent in the current phase; Update resets it to 0 on each switch, dropping any
	/// overshoot.
	/// </summary>
	float time = 0.0f;
	Transform baseTransform;
	Transform wind_Transform;
	
	protected override void Awake ()
	{
		base.Awake ();
		model = gimmickModel as WindModel2;
		
		ParticleSystem[] ps = model.WindBase.GetComponentsInChildren<ParticleSystem>();
		AnimationPlayer[] ap = model.WindBase.GetComponentsInChildren<AnimationPlayer>();
		
		particleSystemList = new List<ParticleSystem>(ps);
		animationPlayerList = new List<AnimationPlayer>(ap);
		
		SeekTimeScript seek = gameObject.GetComponent<SeekTimeScript>();
		if (seek != null) {
			float seekTime = seek.SeekTime[0];
			// Example: WindTime 1 and a seek of 1.5 begin the wait phase 0.5 s in; a seek of 0.4
			// begins blowing 0.4 s in. Only one blow and wait are modeled, so a longer seek ends
			// the wait on the first Update.
			if(model.WindTime < seekTime){
				time = seekTime - model.WindTime;
				wind_Enable = false;
			} else {
				time = seekTime;
				wind_Enable = true;
			}
		}
	}
	
	protected override void Start ()
	{
		base.Start ();

		baseTransform = model.TargetPoint.transform;
		wind_Transform = model.WindBase.transform;
		
		vec = (Vector2)baseTransform.position - (Vector2)wind_Transform.position;
		// Twice the distance between the local positions of the target and the wind base; a zero
		// value falls back to a collider size.
		length = Vector2.Distance ((Vector2)baseTransform.localPosition, (Vector2)wind_Transform.localPosition) * 2.0f;
		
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
		
		if (baseTransform.position != wind_Transform.position) {
			vec.Normalize();
		} else {
			vec = Vector2.zero;
		}
		
		if (0 < particleSystemList.Count) {
			float ParticleSpeed = 7.0f;
			// Reads box.size.y, so particles need a BoxCollider2D; a height of 1.6 gives speed 10,
			// and any result under 7 is raised to 7.
			ParticleSpeed = Wind_ParticleSpeed * box.size.y / Wind_ColliderBasic;
			if( ParticleSpeed < Wind_ParticleMinSpeed ) {
				ParticleSpeed = Wind_ParticleMinSpeed;
			}
			
			foreach(ParticleSystem item in particleSystemList) {
				item.startSpeed = ParticleSpeed;
			}
		}
	}
	
	private void Update ()
	{
		// While paused the timer does not advance, so the phase resumes where it stopped.
		if (isPauseOn == true) {
			
			return;
		}
		time += Time.deltaTime;
		if (wind_Enable == true) {
			// Example: WindTime 2 flips to off on the first frame where the accumulated time
			// reaches 2.
			if (model.WindTime <= time) {
				wind_Enable = false;
				time = 0.0f;
				StopWindAnime ();
			}
		} else {
			if (model.WaitTime <= time) {
				wind_Enable = true;
				time = 0.0f;
				PlayWindAnime ();
			}
		}
	}
	
	protected override void PauseOn ()
	{
		base.PauseOn ();
		StopWindAnime ();
	}
	
	protected override void PauseOff ()
	{
		base.PauseOff ();
		PlayWindAnime();
	}
	
	private void OnTriggerEnter2D ( Collider2D other )
	{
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
		float length2 = Vector2.Distance ((Vector2)wind_Transform.position, (Vector2)other.transform.position);
		float magnetForce = 0.0f;
		if (length != 0.0f) {
			// Distance is measured from the wind base: the push is double Power at the base, equal
			// to Power at length, zero at twice length, and skipped beyond that.
			magnetForce = 1.0f + (length - length2) / length;
		} else {
			return;
		}
		
		if (magnetForce < 0.0f) {
			return;
		}
		
		power *= magnetForce;
		
		// Recomputed on each contact, so moving the target or the base turns the wind.
		vec = (Vector2)baseTransform.position - (Vector2)wind_Transform.position;
		vec.Normalize();
		other.gameObject.rigidbody2D.AddForce (vec * power);
	}
	
	private void PlayWindAnime ()
	{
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
	
	private void StopWindAnime ()
	{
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
}
