/*
 * Applies force to rigidbodies inside this gimmick's trigger. Active periods of MagneticTime
 * alternate with idle periods of WaitTime, and Update tracks them. The force points from this
 * object's position toward the other object. It is scaled by Power and by a distance factor based
 * on length, which Start takes from the CircleCollider2D radius when one exists. Particle systems
 * and AnimationPlayers under MagneticBase start and stop with the active phase and with pause.
 */
using UnityEngine;
using System.Collections.Generic;

public class MagneticController : GimmickBaseController
{
	private MagneticModel model = null;
	private List<ParticleSystem> particleSystemList = null;
	private List<AnimationPlayer> animationPlayerList = null;
	Vector2 vec = Vector2.zero;

	private Transform base_transform;
	private Transform magnet_transform;

	float time = 0;
	float length = 0;
	/// <summary>
	/// Starts in the active phase unless a seek offset moves it into the idle phase.
	/// </summary>
	bool magnetic_Enable = true;	//磁石の効果が有効か
	float magnetic_ColliderBasic = 1;		//磁石の範囲の基礎値
	float magnetic_ParticleSpeed = 0;
	float magnetic_ParticleMinSpeed = 0;
	
	
	protected override void Awake()
	{
		base.Awake();
		model = gimmickModel as MagneticModel;
		base_transform = model.gameObject.transform;
		magnet_transform = model.MagneticBase.transform;

		ParticleSystem[] par_m        = model.MagneticBase.GetComponentsInChildren<ParticleSystem>();	
		AnimationPlayer[]  animation_m = model.MagneticBase.GetComponentsInChildren<AnimationPlayer>();
		particleSystemList = new List<ParticleSystem>(par_m);
		animationPlayerList = new List<AnimationPlayer>(animation_m);

		SeekTimeScript seek = gameObject.GetComponent<SeekTimeScript>();
		if (seek != null)
		{
			float seekTime = seek.SeekTime[0];
			// An offset past MagneticTime starts idle with the excess already counted. For
			// example, MagneticTime 3 and seek 5 start idle with time 2. Offsets beyond one full
			// cycle are not wrapped.
			if (model.MagneticTime < seekTime )
			{
				time = seekTime - model.MagneticTime;
				magnetic_Enable = false;
			}
			else
			{
				time = seekTime;
				magnetic_Enable = true;
			}
		}

	}

	protected override void Start()
	{
		base.Start();

		// 中心座標との距離
		vec = (Vector2)base_transform.position - (Vector2)magnet_transform.position;
		// Default reach is twice MagneticBase's local distance from this object. vec is reset to
		// zero right after, so the difference computed above is not kept.
		length = Vector2.Distance(Vector2.zero, magnet_transform.localPosition) * 2;
		vec = Vector2.zero;
		
		// 磁石の範囲が全画面になっているのでCircelColliderに変更
		if (model.gameObject.GetComponent<CircleCollider2D>() != null)
		{
			CircleCollider2D col = model.gameObject.GetComponent<CircleCollider2D>();
			// Making the collider a trigger lets the OnTrigger callbacks below fire, and its
			// radius, in collider units, becomes the reach.
			col.isTrigger = true;
			length = col.radius;
			
			if (particleSystemList.Count != 0)
			{
				foreach (ParticleSystem par in particleSystemList)
				{
					
				}
			}
		}
	}

	protected override void PauseOn()
	{
		base.PauseOn();
		StopMagneticAnime();
	}
	protected override void PauseOff()
	{
		base.PauseOff();
		PlayMagneticAnime();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (!magnetic_Enable)
			// 引力チェック
			return;
		
		// While paused no force is applied, even in the active phase.
		if (isPauseOn)
			return;
		
		AddForce(other);
	}

	void OnTriggerStay2D(Collider2D other)
	{
		if (!magnetic_Enable)
			// 引力チェック
			return;
		
		if (isPauseOn)
			return;
		
		AddForce(other);
	}

	void AddForce(Collider2D other)
	{
		float power = model.Power;
		float dist = Vector2.Distance(magnet_transform.position, other.transform.position);

		float p_rate = 0;
		if (length != 0)
		{
			// p_rate = 2 − dist / length: it is 2 at the magnet, 1 at dist = length, 0 at twice
			// length, and negative beyond. For example, length 2 and dist 1 give 1.5, so the force
			// is 1.5 × Power.
			p_rate =  1f + ((length - dist) / length);
		}
		else
		{
			// A zero length would divide by zero, so no force is applied.
			return ;
		}

		// 吸い込む力が弱すぎて仕事をしていないので吸い込まないように
		if (p_rate < 0)
		{
			return;
		}

		power *= p_rate;
		//同じ座標では力の向きを算出できなくなったのと
		if (base_transform.position != other.transform.position)
		{
			vec = (Vector2)(other.transform.position) - (Vector2)base_transform.position;
			vec.Normalize();
		}
		else
		{
			vec = Vector2.zero;
		}

		if (vec != Vector2.zero)
		{
			vec.Normalize();
			// Assumes the other object has a Rigidbody2D.
			other.gameObject.rigidbody2D.AddForce(vec * power);
		}
	}

	void Update()
	{
		if (isPauseOn)
			return;

		// time counts the current phase. When it reaches that phase's length, the phase flips and
		// time resets to 0, so the frame's overshoot is dropped.
		time += Time.deltaTime;
		// 元々は曖昧になっている＝引力しかないっぽいので、ここで表現
		if (this.magnetic_Enable)
		{
			if (model.MagneticTime <= this.time)
			{
				this.magnetic_Enable = false;
				time = 0;
				StopMagneticAnime();
			}
		}
		else if (model.WaitTime <= this.time)
		{
			this.magnetic_Enable = true;
			time = 0;
			PlayMagneticAnime();
		}
	}

	void PlayMagneticAnime()
	{
		if (particleSystemList.Count != 0)
		{
			foreach (ParticleSystem par in particleSystemList)
			{
				par.Play();
			}
		}
		if (animationPlayerList.Count != 0)
		{
			foreach (AnimationPlayer ani in animationPlayerList)
			{
				ani.Play(0);
			}
		}
	}

	void StopMagneticAnime()
	{
		if (particleSystemList.Count != 0)
		{
			foreach (ParticleSystem par in particleSystemList)
			{
				par.Stop();
			}
		}
		if (animationPlayerList.Count != 0)
		{
			foreach (AnimationPlayer ani in animationPlayerList)
			{
				ani.Stop();
			}
		}
	}

}
