/*
 * When Rotate is called, tilts the object about its forward axis in a short wobble (left by Angle,
 * then right past Angle, then back to zero) and then stops.
 */
using UnityEngine;

public class CameraRotator : MonoBehaviour {
	private bool enable = false;
	public float Speed = 0.5f;
	public float Angle = 2f;
	public float Treshold = 1f;
	
	private int mode = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(!enable)
			return;
		Vector3 rotVector = Vector3.forward;
		// Mode 1 turns negatively until z wraps below 360 - Angle. Mode 2 turns positively until z
		// lies between Angle and 180. Mode 3 turns back until z reaches 0 or wraps to 180 or more.
		// Mode 4 disables.
		switch(mode)
		{
		case 1:// rotate left
			transform.Rotate(rotVector, - Speed * Time.deltaTime);
			if(transform.rotation.eulerAngles.z < 360 - Angle)
			{
				mode = 2;
			}
			break;
		case 2:// rotate right
			transform.Rotate (rotVector, Speed * Time.deltaTime);
			if(transform.rotation.eulerAngles.z < 180f)
			{
				if(transform.rotation.eulerAngles.z > Angle)
				{
					mode = 3;
				}
			}
			break;
		case 3:
			if(	transform.rotation.eulerAngles.z > 0){
				if(transform.rotation.eulerAngles.z < 180f)
				{
				transform.Rotate (rotVector, -Speed * Time.deltaTime);
				}
				else
				{
					mode = 4;
				}
			}
			else
			{
				mode = 4;
			}
			break;
		case 4:
			enable = false;
			break;
		}

	}

	public void Rotate()
	{
		enable = true;
		mode = 1;
		Handheld.Vibrate();

	}
}
