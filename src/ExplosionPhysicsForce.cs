/*
 * Explosion that pushes nearby rigidbodies. It waits one frame, then reads multiplier from
 * ParticleSystemMultiplier to scale both the radius and the force.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ExplosionPhysicsForce : MonoBehaviour {
	public float explosionForce = 4.0f;
	
	IEnumerator Start () {

		yield return null;

		float multiplier = GetComponent<ParticleSystemMultiplier>().multiplier;

		// With multiplier 1.5 the radius is 15, the impulse is 6 and the upward modifier is 1.5.
		float r = 10 * multiplier;
		var cols = Physics.OverlapSphere(transform.position, r);
		var rigidbodies = new List<Rigidbody>();
		foreach (var col in cols)
		{
		    // One body with several colliders is collected once, so it gets only one impulse.
		    if(col.attachedRigidbody != null && !rigidbodies.Contains(col.attachedRigidbody))
		    {
		        rigidbodies.Add(col.attachedRigidbody);
		    }
		} 
		foreach(var rb in rigidbodies)
		{
		    rb.AddExplosionForce(explosionForce * multiplier, transform.position, r, 1.0F * multiplier, ForceMode.Impulse);
		}
	}
}
