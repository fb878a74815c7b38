using UnityEngine;
using System.Collections;

/// <summary>
/// Bot whose attack also lights a fire on the target. Like the base damage, the fire comes 0.5 s
/// after the attack.
/// </summary>
public class FireBot : Bot {

	public ParticleSystem ps;
	public GameObject firePrefab;

	protected override void Start()
	{
		base.Start();
		ps = GetComponentInChildren<ParticleSystem>();
	}

	protected override void Attack (GameObject target)
	{
		base.Attack (target);
		StartCoroutine(Fire(target));
	}

	IEnumerator Fire(GameObject target)
	{
		yield return new WaitForSeconds(0.5f);
		ps.Play(true);
		if(!CheckForFire(target))
		{
			GameObject fire = Instantiate(firePrefab, target.transform.position, target.transform.rotation) as GameObject;
			// Parenting makes the fire move with the target and get destroyed along with it.
			fire.transform.parent = target.transform;
		}
	}

	bool CheckForFire(GameObject target)
	{
		// Returns true when any Fire-tagged collider is within 0.5 of the target, so fires don't
		// stack on one building.
		bool flag = false;
		Collider[] cols = Physics.OverlapSphere(target.transform.position, 0.5f);
		foreach(var col in cols)
		{
			if(col.CompareTag("Fire"))
			{
				Debug.Log(col.gameObject.name);
				flag = true;
			}
		}
		return flag;
	}





}
