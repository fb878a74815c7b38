/*
 * Flickering fire light. Smooth Perlin noise varies its intensity and jitters it around one unit
 * above its parent. Extinguish ends the flicker and switches the light off.
 */
using UnityEngine;

public class FireLight : MonoBehaviour {
	
	
	private float rnd;
	private bool burning = true;	
	
	void Start () 
	{
		// A random offset into the noise keeps several fires from flickering in step.
		rnd = Random.value * 100;
	}
	

	void Update ()
	{
		if(burning)
		{
			// Perlin output is about 0 to 1, so intensity stays near 0 to 2 and each offset near
			// -0.5 to 0.5.
			light.intensity = 2.0f * Mathf.PerlinNoise(rnd + Time.time, rnd + 1 + Time.time * 1.0f);
			float rndx = Mathf.PerlinNoise(rnd + Time.time * 2, rnd + 1 + Time.time * 2) - 0.5f;
			float rndy = Mathf.PerlinNoise(rnd + 2 + Time.time * 2, rnd + 3 + Time.time * 2) - 0.5f;
			float rndz = Mathf.PerlinNoise(rnd + 4 + Time.time * 2, rnd + 5 + Time.time * 2) - 0.5f;
			transform.localPosition = Vector3.up + new Vector3(rndx, rndy, rndz) * 1.0f;
		}	
	}

	public void Extinguish()
	{
		this.burning = false;
		light.enabled = false;
	}
}
