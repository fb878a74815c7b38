using UnityEngine;

public class RotatorScript : MonoBehaviour {
	public bool BoundsCenterMode;
	public float Speed = 1f;
	public Vector3 RotateVector = Vector3.up;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Bounds mode spins around the renderer's center, which needs a Renderer; otherwise around
		// the pivot.
		if(BoundsCenterMode)
			this.transform.RotateAround(this.renderer.bounds.center, RotateVector, Speed*Time.deltaTime);
		else
			this.transform.RotateAround(this.transform.position, RotateVector, Speed*Time.deltaTime);
		
	}
}
