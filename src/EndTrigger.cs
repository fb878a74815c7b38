using UnityEngine;
using System.Collections;

/// <summary>
/// Trigger at the end of the path. The first enemy to enter turns off the collider so the sequence
/// runs once. It then moves the camera to cameraPoint, points LookAtTarget at that enemy and turns
/// the enemy toward enemyTarget. After time seconds it reports a loss to NGameMenu.
/// </summary>
public class EndTrigger : MonoBehaviour {

	LookAtTarget lt;
	private Transform target;
	public Transform enemyTarget;
	public float time;
	private Transform camera;
	public Transform cameraPoint;

	void Start () 
	{
		lt = FindObjectOfType<LookAtTarget>().GetComponent<LookAtTarget>();
		camera = Camera.main.transform;
	}
	
	void Update () 
	{
	}

	IEnumerator GameOver()
	{
		collider.enabled = false;
		camera.transform.position = cameraPoint.position;
		lt.target = target;
		lt.enabled = true;
		target.LookAt(enemyTarget);
		yield return new WaitForSeconds(time);
		NGameMenu.Instance.OnLost();
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.CompareTag("enemy"))
		{
			target = col.transform;
			StartCoroutine(GameOver());
		}
	}
}
