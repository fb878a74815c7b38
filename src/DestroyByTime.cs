using UnityEngine;

/// <summary>
/// Removes its object liveTime seconds after Start.
/// </summary>
public class DestroyByTime : MonoBehaviour {

	public float liveTime = 3f;

	// Use this for initialization
	void Start () {
		Destroy(gameObject, liveTime);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
