/*
 * Bubble that grows from startSize to endSize and, on touching an enemy, takes it as a child and
 * rises with it. It is destroyed after liveTime seconds, and the captured enemy goes with it as
 * its child.
 */
using UnityEngine;
using System.Collections;

public class Bubble : MonoBehaviour {

	public float upSpeed = 2;
	public float liveTime = 5;
	public Vector3 startSize = new Vector3(0.1f, 0.1f, 0.1f);
	public Vector3 endSize = new Vector3(2.5f, 2.5f, 2.5f);

	void Start () 
	{
		transform.localScale = startSize;	
	}
	

	void Update () 
	{
		// MoveTowards moves each component by up to 10 per second, so growing from 0.1 to 2.5
		// takes about 0.24 s.
		transform.localScale = Vector3.MoveTowards(transform.localScale, endSize, 10*Time.deltaTime);
	}

	void OnTriggerEnter(Collider col)
	{
		Debug.Log(col.gameObject.tag);
		if(col.gameObject.CompareTag("enemy"))
		{
			transform.localScale = endSize;
			col.gameObject.transform.parent = transform;
			// Turning the trigger off keeps the bubble from capturing a second enemy.
			collider.enabled = false;
			rigidbody.velocity = Vector3.zero;
			StartCoroutine(FlyUp());
			Destroy(gameObject, liveTime);
		}
	}

	IEnumerator FlyUp()
	{
		while(true)
		{
			transform.Translate(transform.up * upSpeed * Time.deltaTime);
			yield return new WaitForFixedUpdate();
		}
	}
}
