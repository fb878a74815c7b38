/*
 * A Building that casts a 1000-unit ray from point every fireDelay seconds. If anything tagged
 * enemy is hit, it fires a random bullet prefab with an impulse, plays the shoot and then reload
 * animations, and plays a sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tower : Building {
	public Transform point;
	public GameObject[] bullets;


	private GameObject bullet;
	private Ray ray;
	public float fireDelay = 1f;
	public float fireForce = 50f;
	private Animation anime;
	public AnimationClip shootAnim;
	public AnimationClip reloadAnim;

	public AudioClip shootSound;


	void Awake()
	{

	}

	//Start is called once
	protected override void Start()
	{
		base.Start();

		// The first detection pass runs inside StartCoroutine before anime is set, so a shot on
		// that pass plays no animation.
		StartCoroutine(Detecting());

		anime = GetComponentInChildren<Animation>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	IEnumerator Detecting(){//detecting target

		while(true){
			ray = new Ray(point.position, point.forward * 1000);
			RaycastHit[] hits = Physics.RaycastAll(ray, 1000);
			List<RaycastHit> targets = new List<RaycastHit>();
			foreach(RaycastHit hit in hits){
				if(hit.collider.CompareTag("enemy")){

					targets.Add(hit);
				}
			}

			if(targets.Count > 0){
				Attack();
			}

			yield return new WaitForSeconds(fireDelay);
		}

	}

	void Attack(){
		bullet = bullets[Random.Range(0, bullets.Length)];
		GameObject go = Instantiate(bullet, point.position, point.rotation) as GameObject;
		// Each bullet prefab needs a Rigidbody to take the impulse.
		go.rigidbody.AddForce(point.forward * fireForce, ForceMode.Impulse);

		if(anime && shootAnim){
			anime.Play(shootAnim.name);
			if(reloadAnim){
				StartCoroutine(Reload());
			}
		}

		SoundPlayer.Instance.Play(shootSound);

	}

	IEnumerator Reload()
	{
		// Waits for the shoot clip's length so the reload clip follows it.
		yield return new WaitForSeconds(anime[shootAnim.name].length);
		anime.Play(reloadAnim.name);
	}


}
