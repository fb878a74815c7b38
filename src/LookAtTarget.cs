using UnityEngine;

/// <summary>
/// Turns this object toward target every frame.
/// </summary>
public class LookAtTarget : MonoBehaviour {

	public Transform target;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(target);
	}
}
