using UnityEngine;

/// <summary>
/// Turns this object toward the main camera every frame; Camera.main must exist at Start.
/// </summary>
public class LookAtCamera : MonoBehaviour {

	private Transform camera;

	// Use this for initialization
	void Start () {
		camera = Camera.main.transform;
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(camera);
	}
}
