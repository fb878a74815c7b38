/*
 * Projectile that spins around its forward axis and damages every enemy it touches through the
 * DestroyableObject on the enemy's root. It stays alive after a hit and is removed after liveTime
 * seconds.
 */
using UnityEngine;

public class BigBullet : MonoBehaviour {

	public float liveTime;
	public int damage;

	void Start () 
	{
		Destroy(gameObject, liveTime);
	}
	

	void Update () {
		transform.Rotate(transform.forward * 5 * Time.deltaTime);	
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.CompareTag("enemy"))
		{
			DestroyableObject target = col.transform.root.GetComponent<DestroyableObject>();
			target.TakeDamage(damage);
		}
	}
}
