/*
 * Instantiates a given prefab at this object's position and rotation on request.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {

	private Transform tform;

	void Awake()
	{
	}


	// Use this for initialization
	void Start () {
	
	

	}
	
	public void Spawn(GameObject bot){
		Instantiate(bot, transform.position, transform.rotation);

	}

}
