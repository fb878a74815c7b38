using UnityEngine;

public class LoadingIndicator : MonoBehaviour {
	public float speed;
	private Transform tform;
	// Use this for initialization
	void Start () {
		tform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Spins about its own forward axis at speed degrees per second.
		tform.Rotate(tform.forward, Time.deltaTime * speed, Space.Self);
	}
}
