/*
 * Pickup worth count money. A click in the Game state adds it to Builder, plays an effect and
 * sound, and removes the pickup.
 */
using UnityEngine;

public class Energy : MonoBehaviour {

	public int count;
	public GameObject particles;
	public AudioClip pickupSound;

	void Start () 
	{
	}
	

	void Update () 
	{
	}

	void OnMouseDown()
	{
		if(NGameMenu.Instance.State == NGameMenu.StateType.Game)
		{
			Builder.Instance.money += count;
			GameObject obj = Instantiate(particles, transform.position, transform.rotation) as GameObject;
			if(pickupSound)
				SoundPlayer.Instance.Play(pickupSound);
			Destroy(obj, 1);
			Destroy(gameObject);
		}
	}
}
