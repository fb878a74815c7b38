/*
 * Projectile that damages an enemy it touches, through the DestroyableObject on the enemy's root,
 * then destroys itself; otherwise it expires after liveTime.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	public float liveTime;
	public int damage;

	void Start () 
	{
		Destroy(gameObject, liveTime);
	}
	

	void Update () {
	
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.CompareTag("enemy"))
		{
			DestroyableObject target = col.transform.root.GetComponent<DestroyableObject>();
			target.TakeDamage(damage);
			Destroy(gameObject);
		}
	}

	void OnDestroy()
	{

	}


}
