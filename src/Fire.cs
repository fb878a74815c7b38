/*
 * Fire patch that damages every tower collider within radius every delay seconds, starting at
 * once. Its removal after liveTime also ends the loop, so with delay 1 and liveTime 3 it deals
 * about three ticks.
 */
using UnityEngine;
using System.Collections;

public class Fire : MonoBehaviour {

	public int damage = 1;
	public float radius = 0.5f;
	public float delay = 1;
	public float liveTime = 3;

	void Start () 
	{
		StartCoroutine("Damage");
		Destroy(gameObject, liveTime);
	}

	IEnumerator Damage()
	{
		while(true)
		{
			Collider[] cols = Physics.OverlapSphere(transform.position, radius);

			foreach(var col in cols)
			{
				if(col.CompareTag("tower"))
				{
					col.GetComponent<Building>().TakeDamage(damage);
				}
			}

			yield return new WaitForSeconds(delay);
		}
	}
}
