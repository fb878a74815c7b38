/*
 * Collects the child particle systems at Start and stops their emission when an Extinguish message
 * arrives.
 */
using UnityEngine;

public class ExtinguishableParticleSystem : MonoBehaviour {
	
	ParticleSystem[] systems;
	
	public float multiplier = 1.0f;
	
	void Start ()
	{
		systems = GetComponentsInChildren<ParticleSystem>();
	}

	public void Extinguish()
	{
		foreach (var ps in systems)
		{
			ps.enableEmission = false;
		}
	}
}
