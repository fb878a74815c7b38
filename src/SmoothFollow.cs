using UnityEngine;

public class SmoothFollow : MonoBehaviour {
	public Transform Target;
	
	public float Distance = 10.0f;
	public float Height = 5.0f;
	public float HeightDamping = 2.0f;
	public float RotationDamping = 3.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(Target==null)
			return;
		
		// Only the target's yaw is followed; its pitch and roll are ignored.
		var wantedRotationAngle = Target.eulerAngles.y;
		var wantedHeight = Target.position.y + Height;
		
		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, RotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, HeightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position += Target.position - transform.position;
		// Snaps to the target, then backs off Distance along the damped yaw.
		transform.position -= currentRotation * Vector3.forward * Distance;
		
		// Set the height of the camera
		transform.position =new Vector3(transform.position.x,currentHeight, transform.position.z);
		

		transform.LookAt (Target);
	}
}
