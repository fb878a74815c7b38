/*
 * Eases this object's x and y toward the target each physics step with SmoothDamp, keeping a
 * separate velocity per axis; damperX and damperY are smoothing times.
 */
using UnityEngine;

public class SmoothFollow2D : MonoBehaviour {
	public Transform target;
	float curVelX;
	float curVelY;
	public float damperX;
	public float damperY;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void FixedUpdate ()
	{
		transform.position = new Vector3( Mathf.SmoothDamp (transform.position.x, target.position.x, ref curVelX, damperX),
		                                 Mathf.SmoothDamp (transform.position.y, target.position.y, ref curVelY, damperY),
		                                 transform.position.z
		                                 );
	}
}
