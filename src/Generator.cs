using UnityEngine;
using System.Collections;

/// <summary>
/// Building that launches a notify object with particles and a sound: first after 1 s, then every
/// delay seconds.
/// </summary>
public class Generator : Building {

	public GameObject notify;
	public GameObject particles;

	public int count = 25;			
	public float delay = 5.0f;
	public AudioClip genSound;

	protected override void Start()
	{
		// Started before base.Start, so the coroutine is running before health is set.
		StartCoroutine("AddEnergy");
		base.Start();
	}

	IEnumerator AddEnergy()
	{
		yield return new WaitForSeconds(1);
		while(true)
		{
			if(notify != null)
			{
				GameObject _notify = Instantiate(notify, transform.position, Quaternion.identity) as GameObject;
				GameObject p = Instantiate(particles, transform.position, Quaternion.identity) as GameObject;
				Destroy(p, 1);
				// With int arguments Random.Range gives -5 to 4 for x, so the object flies up and
				// a little sideways.
				Vector3 direction = new Vector3(Random.Range(-5, 5), 5, 0);
				_notify.GetComponent<Rigidbody>().AddForce(direction, ForceMode.Impulse);
				if(genSound)
				{
					SoundPlayer.Instance.Play(genSound);
				}
			}
			// The wait happens even when notify is null, so the loop keeps its timing.
			yield return new WaitForSeconds(delay);
		}
	}
}
