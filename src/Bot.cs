/*
 * Enemy that walks forward with its CharacterController and looks ahead with a ray every
 * attackDelay seconds. When a tower is in reach it plays the attack animation, and 0.5 s later it
 * damages that Building. Any hit other than the End marker halts it, and a clear ray lets it walk
 * again. Kill and a bubble capture both stop the detection loop and turn off movement and
 * collision.
 */
using UnityEngine;
using System.Collections;

public class Bot : DestroyableObject {

	public float moveSpeed = 1.0f;
	private CharacterController cc;
	private Animator anime;
	public float attackDelay = 1.0f;
	public float attackDistance = 2.0f;
	public int damage = 1;
	private Ray ray;
	private RaycastHit hit;
	private bool move = true;
	private bool isAlive = true;
	public AudioClip attackSound;
	private Collider col;

	

	protected override void Start()
	{
		base.Start();
		cc = GetComponent<CharacterController>();
		col = GetComponent<CapsuleCollider>();
		anime = GetComponentInChildren<Animator>();
		// Started by name so that Kill and the bubble capture can stop it with StopCoroutine using
		// the same string.
		StartCoroutine("Detecting");
	}

	void Update()
	{
		// Movement runs in the menu scene, or in a level only while the menu is in the Game state.
		if (!PVZ.Instance.isMenu && NGameMenu.Instance.State != NGameMenu.StateType.Game) {
			return;
		}

		anime.SetBool("Walk", move);
		if(move && isAlive)
		{
			Vector3 moveDirection = transform.forward * moveSpeed;
			cc.Move(moveDirection * Time.deltaTime);
		}
	} 
		
			
	public override void Kill()
	{
		move = false;
		if(anime)
		{
			anime.SetTrigger("Death");	
		}
		StopCoroutine("Detecting");
		base.Kill();
		isAlive = false;
		cc.enabled = false;
		col.enabled = false;
	}

	public override void TakeDamage(int damage)
	{
		base.TakeDamage(damage);
	}

	IEnumerator Detecting()
	{
		while(true)
		{
			ray = new Ray(transform.position, transform.forward * attackDistance);
			if(Physics.Raycast(ray, out hit, attackDistance))
			{
				if(hit.collider.CompareTag("tower"))
				{
					Attack(hit.collider.gameObject);
				}
				// A hit on an End object leaves move unchanged, so the bot keeps walking into the
				// end trigger.
				if(!hit.collider.CompareTag("End"))
				{
					move = false;
				}
			}else{
				move = true;
			}
			yield return new WaitForSeconds(attackDelay);
		}
	}

	protected virtual void Attack(GameObject target)
	{
		if(anime)
		{
			anime.SetTrigger("Attack");	
		}
		StartCoroutine(Damage(target));
	}

	IEnumerator Damage(GameObject target)
	{
		// Sound and damage land half a second after the attack trigger, so the hit follows the
		// animation.
		yield return new WaitForSeconds(0.5f);
		if(attackSound)
		{
			SoundPlayer.Instance.Play(attackSound);
		}
		target.GetComponent<Building>().TakeDamage(damage);
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.CompareTag("Bubble"))
		{
			StopCoroutine("Detecting");
			transform.position = col.transform.position;
			if(anime)
			{
				anime.SetTrigger("Bubble");
			}
			// Clearing isAlive stops Update from moving the bot while the bubble carries it.
			isAlive = false;
			cc.enabled = false;
			this.col.enabled = false;
		}
	}
}
