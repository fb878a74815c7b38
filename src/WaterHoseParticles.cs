/*
 * Handles collisions of a water particle system. For each collision event it pushes the hit
 * rigidbody and broadcasts Extinguish to the hit object and its children, which FireLight and
 * ExtinguishableParticleSystem answer.
 */
using UnityEngine;
 
public class WaterHoseParticles : MonoBehaviour {
	/// <summary>
	/// Static, so one time is shared by all hoses and updated at most every 0.2 s.
	/// </summary>
	public static float lastSoundTime;
 
	ParticleSystem.CollisionEvent[] collisionEvents = new ParticleSystem.CollisionEvent[16];
	public float force = 1.0f;
				
	void OnParticleCollision(GameObject other) 
	{
		int safeLength = particleSystem.safeCollisionEventSize;

		if (collisionEvents.Length < safeLength) 
		{
			// The buffer grows to the size the particle system reports, so GetCollisionEvents has
			// room for every event.
			collisionEvents = new ParticleSystem.CollisionEvent[safeLength];
		}

		int numCollisionEvents = particleSystem.GetCollisionEvents(other, collisionEvents);
 		
		int i = 0;
		while (i < numCollisionEvents) 
		{
			if (Time.time > lastSoundTime + 0.2f)
			{
				lastSoundTime = Time.time;
			}
			
			Collider colliderinstance = collisionEvents[i].collider;
			
			//Does this Collider have a rigidbody component attached?
			if (colliderinstance.attachedRigidbody != null)
			{
				Vector3 velocity = collisionEvents[i].velocity;
				// The particle's velocity times force is applied as an impulse, so faster water
				// pushes harder.
				colliderinstance.attachedRigidbody.AddForce(velocity * force, ForceMode.Impulse);
			}

			// DontRequireReceiver lets the message reach objects that have no Extinguish method
			// without raising an error.
			other.BroadcastMessage("Extinguish", SendMessageOptions.DontRequireReceiver);
 		
			//next event
			i++;
			
		}
		
	}
	 
}
