using UnityEngine;

public class ParticleSystemMultiplier : MonoBehaviour {

	public float multiplier = 1.0f;
	void Start ()
	{
		var systems = GetComponentsInChildren<ParticleSystem>();
		foreach(var system in systems)
		{
			// With multiplier 3, size and speed are tripled and lifetime doubled.
			system.startSize *= multiplier;
			system.startSpeed *= multiplier;
			system.startLifetime *= Mathf.Lerp(multiplier, 1.0f, 0.5f);		//use partial multiplier because higher speed makes life shorter
			// Clear and replay so particles emitted with the old settings are dropped.
			system.Clear();
			system.Play();
		}
	
	}
}
