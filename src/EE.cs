/*
 * Empty component; Start and Update do nothing.
 */
using UnityEngine;

public class EE : MonoBehaviour {
	
	void Start () 
	{
	}
	

	void Update () 
	{
	}
}
