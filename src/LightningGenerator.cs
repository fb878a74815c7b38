using UnityEngine;
using System.Collections;

/// <summary>
/// Every delay seconds it picks a random point within spread of this object on x and z, at the same
/// height. There it drops a 1-second particle burst and an energy object and plays a sound.
/// </summary>
public class LightningGenerator : MonoBehaviour {

	public GameObject lightingParticles;
	public GameObject energy;
	public float delay = 10f;
	public float spread;
	public AudioClip lSound;
	void Start () 
	{
		StartCoroutine(Generate());	
	}
	
	IEnumerator Generate()
	{
		while(true)
		{
			yield return new WaitForSeconds(delay);
			Vector3 pos = new Vector3(transform.position.x + Random.Range(-spread, spread), transform.position.y, transform.position.z + Random.Range(-spread, spread));
			GameObject particles = Instantiate(lightingParticles, pos, transform.rotation) as GameObject;
			// The energy is not destroyed here, so it stays until something else removes it.
			Instantiate(energy, pos, transform.rotation);
			SoundPlayer.Instance.Play(lSound);
			Destroy(particles, 1);
		}
	}
}
