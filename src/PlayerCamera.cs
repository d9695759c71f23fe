/*
 * Turns the camera each frame toward target by closing a smooth1·deltaTime fraction of the
 * rotation gap, without moving it.
 */
using UnityEngine;

public class PlayerCamera : MonoBehaviour
{
	public Transform target;
	public float distance = 15f,
				 height = 5f,
				 heightDamping = 3f,
				 rotationDamping = 3f,
				 smooth1 = 6.0f;
	
	void Start () {

	}
	
	void Update ()
	{
		if (target)
		{
			SmoothLookAt ();
		}
	}
	
	void SmoothLookAt ()
	{
		
		Vector3 relPlayerPosition = target.position - transform.position;
		Quaternion lookAtRotation = Quaternion.LookRotation(relPlayerPosition, Vector3.up);
		// With smooth1 at 6 and 60 fps, each frame closes about 10% of the remaining angle.
		transform.rotation = Quaternion.Lerp(transform.rotation, lookAtRotation, smooth1*Time.deltaTime);
		
	}
}
