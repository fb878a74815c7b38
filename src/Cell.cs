/*
 * Clickable grid cell. In the menu a click spawns lightning particles, and in the Game state it
 * asks Builder to place the selected building here, but only when no tower or enemy collider is
 * within 0.9 units.
 */
using UnityEngine;

public class Cell : MonoBehaviour {

	public GameObject lightingParticles;


	void Start () 
	{
	}
	

	void Update ()
	{
	}

	void OnMouseDown()
	{
		if(isEmpty ())
		{
			if(PVZ.Instance.isMenu)
			{
				Instantiate(lightingParticles, transform.position, transform.rotation);
			}else
			if(NGameMenu.Instance.State == NGameMenu.StateType.Game)
			{
				Builder.Instance.Build(this.gameObject);
			}
		}

	}

	public bool isEmpty()
	{
		bool empty = true;
		// Any tower or enemy collider in a 0.9 radius marks the cell as taken.
		Collider[] cols = Physics.OverlapSphere(transform.position, 0.9f);
		foreach(Collider col in cols)
		{
			if(col.gameObject.CompareTag("tower") || col.gameObject.CompareTag("enemy"))
			{
				empty = false;
			}
		}
		return empty;
	}
}
