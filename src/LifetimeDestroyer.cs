/*
 * Destroys its object once accumulated frame time exceeds LifeTime seconds.
 */
using UnityEngine;

public class LifetimeDestroyer : MonoBehaviour {
	public float LifeTime;
	private float timer;

	void Update () {
		if(timer>LifeTime)
			Destroy(this.gameObject);
		else
			timer+=Time.deltaTime;
		
	}
}
