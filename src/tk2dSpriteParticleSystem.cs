/*
 * Disables this object's MeshRenderer in Awake; if the object has no MeshRenderer, that assignment
 * throws.
 */
using UnityEngine;


[RequireComponent(typeof(ParticleSystem))]
[RequireComponent(typeof(tk2dBaseSprite))]
public class tk2dSpriteParticleSystem : MonoBehaviour
{

	void Awake()
	{
		MeshRenderer mr = GetComponent<MeshRenderer>();

		mr.enabled = false;


		ParticleSystem ps = particleSystem;

		ParticleEmitter pe = particleEmitter;

	}

}
