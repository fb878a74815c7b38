/*
 * Plays one random clip from extinguishSounds on its AudioSource at start, so the array needs at
 * least one clip.
 */
using UnityEngine;

public class SmokeParticles : MonoBehaviour {

	public AudioClip[] extinguishSounds;
	
	void Start () 
	{
		GetComponent<AudioSource>().clip = extinguishSounds[Random.Range(0, extinguishSounds.Length)];
		GetComponent<AudioSource>().Play();
	}
	

}
