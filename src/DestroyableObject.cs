/*
 * Base for anything with health. Start fills currentHealth from maxHealth, and TakeDamage
 * subtracts from it. A hit leaving any health plays a random damage clip and hit particles, while
 * a hit down to zero or below calls Kill. Kill plays a death clip and removes the object after
 * destroyTime. Subclasses override these hooks and call the base versions.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class DestroyableObject : MonoBehaviour {

	public int maxHealth;
	protected int currentHealth;
	public float destroyTime;
	public AudioClip[] damageClips;
	public AudioClip[] deathClips;
	public GameObject hitParticles;

	
	protected virtual void Start () 
	{
		currentHealth = maxHealth;
	}
	

	protected virtual void Update () 
	{
	
	}


	public virtual void TakeDamage(int damage)
	{
		currentHealth -= damage;
		if(currentHealth <= 0)
		//!alive
		{
			Kill();
			// Clamping to zero keeps overkill from leaving a negative value.
			currentHealth = 0;
		}else 
		//alive
		{
			Damage();
		}
	}

	public virtual void Damage()
	{
		if(damageClips.Length > 0)
		{
			// The upper bound of the int Random.Range is exclusive, so any index in the array can
			// be picked.
			AudioClip a = damageClips[Random.Range(0, damageClips.Length)];
			if(a)
			{
				SoundPlayer.PlaySound(a.name);
			}
		}
		if(hitParticles)
		{
			var particles = (GameObject)Instantiate(hitParticles, transform.position, transform.rotation);
			Destroy(particles, 1);
		}
	}

	public virtual void Kill()
	{
		if(deathClips.Length > 0)
		{
			AudioClip a = deathClips[Random.Range(0, deathClips.Length)];
			if(a)
			{
				SoundPlayer.PlaySound(a.name);
			}
		}
		Destroy(gameObject, destroyTime);
	}

	public void AddHealth(int count)
	{
		// Heals without going past maxHealth: with max 10, current 7 and count 5, 7 < 5 is false,
		// so health becomes 10.
		if(currentHealth < (maxHealth - count))
		{
			currentHealth += count;
		}else
		{
			currentHealth = maxHealth;
		}
	}
}
