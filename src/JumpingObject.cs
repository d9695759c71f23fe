/*
 * Launches a rigidbody in a diagonal arc, then after delay seconds puts it back at its start
 * position and launches it again, repeating without end.
 */
using UnityEngine;
using System.Collections;

public class jumpingObject : MonoBehaviour {


	private Vector3 startPos;  
	public bool ToLeft;

	public int delay=4;

	void Start () 
	{
		startPos = transform.position;
		fishJump ();
	}

	private IEnumerator restore()
	{
		yield return  new WaitForSeconds(delay);
		// Velocity is cleared so the next push starts from rest.
		rigidbody.velocity=Vector3.zero;
		transform.position = startPos;
		fishJump ();
	}

	void fishJump()
	{
		if(!ToLeft)
			rigidbody.AddForce(new Vector3(1000,2400,0));
		else
			rigidbody.AddForce(new Vector3(-1000,2400,0));
		
		StartCoroutine (restore());

	}


}
